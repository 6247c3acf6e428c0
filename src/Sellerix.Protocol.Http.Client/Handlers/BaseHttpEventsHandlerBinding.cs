/*
 * Keeps the subscriber registries for events and operation results. Per-code success, fail and
 * event handlers live in concurrent dictionaries keyed by the byte code of a network action.
 * Single global success and fail delegates and the pre- and post-process chains are held in plain
 * fields. Subscribe and unsubscribe calls change these multicast delegates, and the getters return
 * whatever is currently combined, or null for a code with nothing registered. Pre- and
 * post-process subscribers come in two shapes, which the getters merge into one with-action
 * delegate that is cached until the next subscription change.
 */
using Sellerix.Protocol.BaseNetwork;
using Sellerix.Protocol.Client;
using Sellerix.Protocol.Client.Interfaces;
using Sellerix.Protocol.CustomEvents;
using Sellerix.Protocol.CustomOperations;
using Sellerix.Protocol.Http.Client.Attributes;
using Sellerix.Types.Interfaces;
using System.Collections.Concurrent;

namespace Sellerix.Protocol.Http.Client
{
    [Preserve]
    public class BaseHttpEventsHandlerBinding<TChangedDTO> : IEventHandlerBinding<TChangedDTO>
        where TChangedDTO : IBaseDTO
    {
        /// <summary>
        /// Each value is a multicast delegate holding every handler subscribed for that code;
        /// because codes are bytes, each dictionary holds at most 256 entries.
        /// </summary>
        private readonly ConcurrentDictionary<byte, SuccessHandler> _successHandlers = new ConcurrentDictionary<byte, SuccessHandler>();

        private readonly ConcurrentDictionary<byte, EventHandler> _eventHandlers = new ConcurrentDictionary<byte, EventHandler>();
        private readonly ConcurrentDictionary<byte, FailHandler> _failHandlers = new ConcurrentDictionary<byte, FailHandler>();

        /// <summary>
        /// Plain and with-action subscribers are kept apart and merged by the Generate methods; the
        /// cached field holds that merge until a subscribe or unsubscribe clears it.
        /// </summary>
        private OperationProcessHandler<TChangedDTO> _preProcessHandler;
        private OperationProcessHandlerWithAction<TChangedDTO> _cachedFinalPreProcessHandler;
        private OperationProcessHandlerWithAction<TChangedDTO> _preProcessHandlerWithAction;

        private OperationProcessHandler<TChangedDTO> _postProcessHandler;
        private OperationProcessHandlerWithAction<TChangedDTO> _cachedFinalPostProcessHandler;
        private OperationProcessHandlerWithAction<TChangedDTO> _postProcessHandlerWithAction;

        private SuccessGlobalHandler _successGlobalHandler;
        private FailGlobalHandler _failGlobalHandler;

        public OperationProcessHandlerWithAction<TChangedDTO> PreProcessHandler()
        {
            // Returns the cached merge when one is stored, otherwise builds a new one from the
            // current subscribers.
            return _cachedFinalPreProcessHandler ?? GenerateFinalPreProcessHandler();
        }

        public void PreProcessHandlerSubscribe(OperationProcessHandler<TChangedDTO> operationProcessHandler)
        {
            _preProcessHandler += operationProcessHandler;
            _cachedFinalPreProcessHandler = null;
        }

        public void PreProcessHandlerUnsubscribe(OperationProcessHandler<TChangedDTO> operationProcessHandler)
        {
            _preProcessHandler -= operationProcessHandler;
            _cachedFinalPreProcessHandler = null;
        }

        public void PreProcessHandlerSubscribe(OperationProcessHandlerWithAction<TChangedDTO> operationProcessHandler)
        {
            _preProcessHandlerWithAction += operationProcessHandler;
            _cachedFinalPreProcessHandler = null;
        }

        public void PreProcessHandlerUnsubscribe(OperationProcessHandlerWithAction<TChangedDTO> operationProcessHandler)
        {
            _preProcessHandlerWithAction -= operationProcessHandler;
            _cachedFinalPreProcessHandler = null;
        }

        private OperationProcessHandlerWithAction<TChangedDTO> GenerateFinalPreProcessHandler()
        {
            // Delegate addition runs the with-action subscribers first, then one adapter that
            // drops the action argument and forwards the response to the plain subscribers. The
            // adapter reads _preProcessHandler at call time. Adding to a null left side yields
            // just the adapter, so the result is never null.
            return _preProcessHandlerWithAction + ((action, response) => _preProcessHandler?.Invoke(response));
        }

        public OperationProcessHandlerWithAction<TChangedDTO> PostProcessHandler()
        {
            // Stores the merge on first use; every post-process subscribe or unsubscribe resets it
            // to null, so the next call rebuilds it from the current subscribers.
            return _cachedFinalPostProcessHandler ?? (_cachedFinalPostProcessHandler = GenerateFinalPostProcessHandler());
        }

        public void PostProcessHandlerSubscribe(OperationProcessHandler<TChangedDTO> operationProcessHandler)
        {
            _postProcessHandler += operationProcessHandler;
            _cachedFinalPostProcessHandler = null;
        }

        public void PostProcessHandlerUnsubscribe(OperationProcessHandler<TChangedDTO> operationProcessHandler)
        {
            _postProcessHandler -= operationProcessHandler;
            _cachedFinalPostProcessHandler = null;
        }

        public void PostProcessHandlerSubscribe(OperationProcessHandlerWithAction<TChangedDTO> operationProcessHandler)
        {
            _postProcessHandlerWithAction += operationProcessHandler;
            _cachedFinalPostProcessHandler = null;
        }

        public void PostProcessHandlerUnsubscribe(OperationProcessHandlerWithAction<TChangedDTO> operationProcessHandler)
        {
            _postProcessHandlerWithAction -= operationProcessHandler;
            _cachedFinalPostProcessHandler = null;
        }

        private OperationProcessHandlerWithAction<TChangedDTO> GenerateFinalPostProcessHandler()
        {
            // Same order as the pre-process chain: with-action subscribers run first, then the
            // plain ones through the adapter.
            return _postProcessHandlerWithAction + ((action, response) => _postProcessHandler?.Invoke(response));
        }

        public SuccessHandler SuccessHandler(INetworkAction networkAction)
        {
            // Returns null for a code that never had subscribers or whose last subscriber was
            // removed.
            return !_successHandlers.TryGetValue(networkAction.Code, out var successHandler) ? null : successHandler;
        }

        public void SuccessHandlerSubscribe(INetworkAction networkAction, SuccessHandler operationProcessHandler)
        {
            // The first subscriber for a code is stored as is and later ones are appended to the
            // existing delegate, so a handler added twice runs twice.
            _successHandlers.AddOrUpdate(networkAction.Code, operationProcessHandler,
                (x, inDictionary) => inDictionary + operationProcessHandler);
        }

        public void SuccessHandlerUnsubscribe(INetworkAction networkAction, SuccessHandler operationProcessHandler)
        {
            // Takes the entry out, subtracts the handler and puts the remainder back; if another
            // subscription landed under the same code in between, the update lambda combines it
            // with the remainder. For example, with A+B under code 5, removing B stores A, and
            // then removing A stores null.
            if (!_successHandlers.TryRemove(networkAction.Code, out var removed))
            {
                return;
            }

            removed -= operationProcessHandler;

            _successHandlers.AddOrUpdate(networkAction.Code, removed,
                (x, inDictionary) => inDictionary + removed);
        }

        public SuccessGlobalHandler SuccessGlobalHandler()
        {
            return _successGlobalHandler;
        }

        /// <summary>
        /// Unlike the per-code registries, each global handler is a single delegate field changed
        /// with += and -=.
        /// </summary>
        public void SuccessGlobalHandlerSubscribe(SuccessGlobalHandler operationProcessHandler)
        {
            _successGlobalHandler += operationProcessHandler;
        }

        public void SuccessGlobalHandlerUnsubscribe(SuccessGlobalHandler operationProcessHandler)
        {
            _successGlobalHandler -= operationProcessHandler;
        }

        /// <summary>
        /// Looked up by the event's code, which must match the action code used in
        /// EventHandlerSubscribe.
        /// </summary>
        public EventHandler ProcessEvent(IBaseEvent eventData)
        {
            return !_eventHandlers.TryGetValue(eventData.Code, out var eventHandler) ? null : eventHandler;
        }

        public void EventHandlerSubscribe(INetworkAction networkAction, EventHandler eventHandler)
        {
            _eventHandlers.AddOrUpdate(networkAction.Code, eventHandler,
                (x, inDictionary) => inDictionary + eventHandler);
        }

        /// <summary>
        /// Wraps the typed handler so it fits the untyped registry; a new wrapper is created on
        /// every call.
        /// </summary>
        public void EventHandlerSubscribe<T>(INetworkAction<T> networkAction, EventHandler<T> eventHandler)
        {
            EventHandlerSubscribe(networkAction, new EventHandler(
                new StrongEventHandlerWrapper<T>(eventHandler).Process));
        }

        /// <summary>
        /// Uses the same remove, subtract and re-add sequence as SuccessHandlerUnsubscribe.
        /// </summary>
        public void EventHandlerUnsubscribe(INetworkAction networkAction, EventHandler eventHandler)
        {
            if (!_eventHandlers.TryRemove(networkAction.Code, out var removed))
            {
                return;
            }

            removed -= eventHandler;

            _eventHandlers.AddOrUpdate(networkAction.Code, removed,
                (x, inDictionary) => inDictionary + removed);
        }

        public FailHandler FailHandler(IBaseOperation networkAction)
        {
            return !_failHandlers.TryGetValue(networkAction.Code, out var failHandler) ? null : failHandler;
        }

        public void FailHandlerSubscribe(INetworkAction networkAction, FailHandler operationProcessHandler)
        {
            _failHandlers.AddOrUpdate(networkAction.Code, operationProcessHandler,
                (x, inDictionary) => inDictionary + operationProcessHandler);
        }

        /// <summary>
        /// Uses the same remove, subtract and re-add sequence as the other per-code unsubscribes.
        /// </summary>
        public void FailHandlerUnsubscribe(INetworkAction networkAction, FailHandler operationProcessHandler)
        {
            if (!_failHandlers.TryRemove(networkAction.Code, out var failHandler))
            {
                return;
            }

            failHandler -= operationProcessHandler;

            _failHandlers.AddOrUpdate(networkAction.Code, failHandler,
                (x, inDictionary) => inDictionary + failHandler);
        }

        public FailGlobalHandler FailGlobalHandler()
        {
            return _failGlobalHandler;
        }

        public void FailGlobalHandlerSubscribe(FailGlobalHandler failGlobalHandler)
        {
            _failGlobalHandler += failGlobalHandler;

        }

        public void FailGlobalHandlerUnsubscribe(FailGlobalHandler failGlobalHandler)
        {
            _failGlobalHandler -= failGlobalHandler;
        }

        /// <summary>
        /// Adapts a typed handler to the untyped signature. A payload that is not a T makes Process
        /// throw InvalidCastException, and a null payload passes through only when T is a reference
        /// or nullable type.
        /// </summary>
        private class StrongEventHandlerWrapper<T>
        {
            public readonly EventHandler<T> EventHandler;

            public StrongEventHandlerWrapper(EventHandler<T> handler)
            {
                EventHandler = handler;
            }

            public void Process(object data)
            {
                EventHandler((T)data);
            }
        }
    }
}
