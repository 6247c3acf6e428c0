/*
 * Shared base for event clients: it holds the serializer, handler set and logger passed in, and
 * runs the handlers for one event in a fixed order. Subclasses pass CallHandler the event together
 * with the changed data and response, already deserialized.
 */
using Microsoft.Extensions.Logging;
using Sellerix.Protocol.Client.Interfaces;
using Sellerix.Protocol.CustomEvents;
using Sellerix.Protocol.RequestAndResponse;
using Sellerix.Protocol.Types.Interfaces;
using Sellerix.Types.Interfaces;

namespace Sellerix.Protocol.Client
{
    public abstract class BaseEventClient<TChangedDTO, TEventData>
        where TChangedDTO : class, IBaseDTO
        where TEventData : class, IEventData
    {
        protected readonly IProtocolSerializer Serializer;
        protected readonly IEventHandlers<TChangedDTO> Handlers;
        protected readonly ILogger Logger;

        protected BaseEventClient(IProtocolSerializer serializer, IEventHandlers<TChangedDTO> handlers, ILogger logger)
        {
            Serializer = serializer;
            Handlers = handlers;
            Logger = logger;
        }

        /// <summary>
        /// Runs pre, then event, then post. Each step is null-conditional, so a missing handler
        /// skips only its own step and the others still run.
        /// </summary>
        protected void CallHandler(IBaseEvent networkEvent, TChangedDTO changed, IBaseResponse response)
        {
            Handlers.PreProcessHandler()?.Invoke(networkEvent, changed);
            Handlers.ProcessEvent(networkEvent)?.Invoke(response);
            Handlers.PostProcessHandler()?.Invoke(networkEvent, changed);
        }
    }
}
