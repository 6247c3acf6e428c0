/*
 * Lookup side of a handler set. A client asks it for the pre- and post-process handlers and for
 * one event's handler, and BaseEventClient invokes whichever delegates are not null.
 */
using Sellerix.Protocol.CustomEvents;
using Sellerix.Types.Interfaces;

namespace Sellerix.Protocol.Client.Interfaces
{
    public interface IEventHandlers<TChangedDTO>
        where TChangedDTO : IBaseDTO
    {
        OperationProcessHandlerWithAction<TChangedDTO> PreProcessHandler();

        OperationProcessHandlerWithAction<TChangedDTO> PostProcessHandler();

        EventHandler ProcessEvent(IBaseEvent eventData);
    }
}
