/*
 * Order data the example sends as an event's changed part, printed by the pre- and post-process
 * handlers.
 */
using Sellerix.Types.Interfaces;

namespace Sellerix.Protocol.Http.Client.Example
{
    public class OrderDTO : IBaseDTO
    {
        public string OrderId { get; set; }

        public int Quantity { get; set; }
    }
}
