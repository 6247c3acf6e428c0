/*
 * Marks a network action as an event; handler lookup in IEventHandlers takes this type.
 */
using Sellerix.Protocol.BaseNetwork;

namespace Sellerix.Protocol.CustomEvents
{
    public interface IBaseEvent : INetworkAction
    {
    }
}
