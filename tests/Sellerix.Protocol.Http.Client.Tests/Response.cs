/*
 * Test response type; Text appears in the event handler call records.
 */
using Sellerix.Protocol.RequestAndResponse;

namespace Sellerix.Protocol.Http.Client.Tests
{
    public class Response : IBaseResponse
    {
        public string Text { get; set; }
    }
}
