/*
 * Tests the binding alone by calling the delegates it returns directly, with no client involved.
 * Each test records calls in _calls. The tests check call order, which subscription survives an
 * unsubscribe, and that lookups for an unregistered code or an emptied global list return null.
 */
using Sellerix.Protocol.Client;
using Sellerix.Protocol.CustomOperations;
using Sellerix.Protocol.Http.Events;
using System.Collections.Generic;
using Xunit;

namespace Sellerix.Protocol.Http.Client.Tests
{
    public class BaseHttpEventsHandlerBindingTests
    {
        /// <summary>
        /// Minimal operation whose code is set per test and used as the key for success and fail
        /// handlers.
        /// </summary>
        private class Operation : IBaseOperation
        {
            public byte Code { get; set; }
        }

        private readonly BaseHttpEventsHandlerBinding<Dto> _binding = new BaseHttpEventsHandlerBinding<Dto>();
        private readonly BaseHttpEvent<Response> _event = new BaseHttpEvent<Response>(1, "Updated");
        private readonly List<string> _calls = new List<string>();

        [Fact]
        public void UnsubscribingOneEventHandlerKeepsTheOther()
        {
            var response = new Response();
            // Kept in a variable so that the same delegate instance can be unsubscribed later.
            EventHandler plain = data => _calls.Add("plain");
            _binding.EventHandlerSubscribe(_event, plain);
            // The typed handler should receive the very object passed to ProcessEvent; "wrong"
            // would be recorded if another arrived.
            _binding.EventHandlerSubscribe<Response>(_event, data => _calls.Add(data == response ? "typed" : "wrong"));
            _binding.EventHandlerUnsubscribe(_event, plain);

            _binding.ProcessEvent(_event)(response);

            Assert.Equal(new[] { "typed" }, _calls);
            // Code 2 has no handlers, so ProcessEvent is expected to return null.
            Assert.Null(_binding.ProcessEvent(new BaseHttpEvent<Response>(2, "Other")));
        }

        [Fact]
        public void PlainAndWithActionProcessHandlersAllRun()
        {
            var dto = new Dto();
            _binding.PreProcessHandlerSubscribe(changed => _calls.Add(changed == dto ? "pre" : "wrong"));
            _binding.PreProcessHandlerSubscribe((action, changed) => _calls.Add(action == _event ? "pre action" : "wrong"));
            _binding.PostProcessHandlerSubscribe(changed => _calls.Add(changed == dto ? "post" : "wrong"));
            _binding.PostProcessHandlerSubscribe((action, changed) => _calls.Add(action == _event ? "post action" : "wrong"));

            _binding.PreProcessHandler()(_event, dto);
            _binding.PostProcessHandler()(_event, dto);

            // For both pre and post, the with-action handler is expected before the plain one,
            // although the plain one was subscribed first.
            Assert.Equal(new[] { "pre action", "pre", "post action", "post" }, _calls);
        }

        [Fact]
        public void SuccessAndFailHandlersAreKeptPerCode()
        {
            var operation = new Operation { Code = 1 };
            _binding.SuccessHandlerSubscribe(operation, response => _calls.Add("success"));
            _binding.FailHandlerSubscribe(operation, response => _calls.Add("fail"));

            _binding.SuccessHandler(operation)(new Response());
            _binding.FailHandler(operation)(new Response());

            Assert.Equal(new[] { "success", "fail" }, _calls);
            // Code 2 has nothing subscribed, so both lookups are expected to be null.
            Assert.Null(_binding.SuccessHandler(new Operation { Code = 2 }));
            Assert.Null(_binding.FailHandler(new Operation { Code = 2 }));
        }

        [Fact]
        public void GlobalHandlersCombineAndUnsubscribe()
        {
            SuccessGlobalHandler first = (action, response) => _calls.Add("success 1");
            _binding.SuccessGlobalHandlerSubscribe(first);
            _binding.SuccessGlobalHandlerSubscribe((action, response) => _calls.Add("success 2"));
            FailGlobalHandler fail = (action, response) => _calls.Add("fail");
            _binding.FailGlobalHandlerSubscribe(fail);

            _binding.SuccessGlobalHandler()(_event, new Response());
            // Removing first leaves only the second handler, so the next call records just
            // "success 2".
            _binding.SuccessGlobalHandlerUnsubscribe(first);
            _binding.SuccessGlobalHandler()(_event, new Response());
            _binding.FailGlobalHandler()(_event, new Response());
            _binding.FailGlobalHandlerUnsubscribe(fail);

            Assert.Equal(new[] { "success 1", "success 2", "success 2", "fail" }, _calls);
            // After its only handler is removed, the fail global handler is expected to be null
            // rather than an empty delegate.
            Assert.Null(_binding.FailGlobalHandler());
        }
    }
}
