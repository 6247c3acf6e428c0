/*
 * Test changed-data type; Value appears in the pre- and post-process call records.
 */
using Sellerix.Types.Interfaces;

namespace Sellerix.Protocol.Http.Client.Tests
{
    public class Dto : IBaseDTO
    {
        public int Value { get; set; }
    }
}
