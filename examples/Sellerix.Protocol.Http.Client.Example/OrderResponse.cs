/*
 * Response body the example puts in each event; the OrderUpdated handler prints its id and status.
 */
using Sellerix.Protocol.RequestAndResponse;

namespace Sellerix.Protocol.Http.Client.Example
{
    public class OrderResponse : IBaseResponse
    {
        public string OrderId { get; set; }

        public string Status { get; set; }
    }
}
