/*
 * Turns a serialized HTTP event into a deferred handler call. GetEventHandlerAction deserializes
 * the event envelope, looks its code up in the injected event table and hands the match to
 * GetHandlerAction. GetHandlerAction decodes the response as the event's request type and the
 * optional changed payload, then returns a closure that passes both to the base class's
 * CallHandler. HandleEvent builds that closure and runs it at once, while callers of
 * GetEventHandlerAction can hold it and run it later.
 */
using Microsoft.Extensions.Logging;
using Sellerix.Protocol.Client;
using Sellerix.Protocol.Client.Interfaces;
using Sellerix.Protocol.Http.Client.Attributes;
using Sellerix.Protocol.Http.Events;
using Sellerix.Protocol.RequestAndResponse;
using Sellerix.Protocol.Types.Interfaces;
using Sellerix.Types.Interfaces;
using System;

namespace Sellerix.Protocol.Http.Client
{
    [Preserve]
    public class BaseHttpEventClient<TChangedDTO, TEventData> : BaseEventClient<TChangedDTO, TEventData>, IHttpEventClient
        where TChangedDTO : class, IBaseDTO
        where TEventData : class, IEventData
    {
        /// <summary>
        /// Lookup table from event code to event description, set once at construction.
        /// </summary>
        private readonly BaseHttpEvents _httpEvents;
        [Preserve]
        public BaseHttpEventClient(
            IProtocolSerializer serializer,
            IEventHandlers<TChangedDTO> handlers,
            BaseHttpEvents httpEvents,
            ILogger<BaseHttpEventClient<TChangedDTO, TEventData>> logger
        )
            : base(serializer, handlers, logger)
        {
            _httpEvents = httpEvents;
        }

        public void HandleEvent(byte[] bytes)
        {
            GetEventHandlerAction(bytes)();
        }

        /// <summary>
        /// Bytes that cannot be decoded throw here, while the action is being built. An unknown
        /// code instead yields an action that only logs, so that failure appears when the action
        /// runs.
        /// </summary>
        public Action GetEventHandlerAction(byte[] bytes)
        {
            var eventData = Serializer.Deserialize<TEventData>(bytes);

            if (eventData == null)
            {
                throw new ArgumentException($"Can't deserialize {typeof(TEventData)} from given bte array!", nameof(bytes));
            }

            if (!_httpEvents.TryGetOperation(eventData.Code, out var httpEvent))
            {
                // Falls back to the shared internal logger when none was injected; if that is also
                // null, the returned action does nothing.
                if (Logger == null)
				{
					return () => InternalLog.Logger?.LogError("[{0}] '{1}' Cannot find event by  Code: {0}", eventData.Code, eventData.Code, eventData.Code);
				}
				return () => Logger.LogError("[{0}] '{1}' Cannot find event by  Code: {0}", eventData.Code, eventData.Code, eventData.Code);
            }

            return GetHandlerAction(httpEvent, eventData);
        }

        /// <summary>
        /// All decoding happens now and the returned action only delivers the result. Missing or
        /// undecodable response data is turned into an action that throws InvalidOperationException
        /// when it is run.
        /// </summary>
        protected Action GetHandlerAction(IBaseHttpEvent httpEvent, TEventData eventData)
        {
            var response = eventData.GetResponse();
            if (response == null)
            {
                return () =>
                {
                    throw new InvalidOperationException($"Failed to response data is empty for event: {httpEvent.Code}|'{httpEvent.CodeName}'");
                };
            }

            var deserializedResponse = Serializer.Deserialize(response, httpEvent.RequestType);
            if (deserializedResponse == null)
            {
                return () =>
                {
                    throw new InvalidOperationException($"Failed to deserialize response for event: {httpEvent.Code}|'{httpEvent.CodeName}'");
                };
            }

            // This is a hard cast, so a RequestType whose instances do not implement IBaseResponse
            // throws InvalidCastException immediately rather than inside the action.
            var deserializedResponseData = (IBaseResponse)deserializedResponse;

            var changed = eventData.GetChanged();
            // The changed payload is optional; when it is absent, the handler receives null
            // instead of the call failing.
            TChangedDTO changedDTO = changed != null ? Serializer.Deserialize<TChangedDTO>(changed) : default(TChangedDTO);

            return () => CallHandler(httpEvent, changedDTO, deserializedResponseData);
        }
    }
}
