/*
 * Tests the HTTP event client with the real JSON serializer and binding, recording each handler
 * call as a string in _calls. xUnit builds a fresh instance per test, so every test starts with
 * the three subscriptions and an empty list. Json nests serialized parts inside a serialized
 * BaseHttpEventData.
 */
using Microsoft.Extensions.Logging;
using Sellerix.Protocol.Client;
using Sellerix.Protocol.Http.Events;
using Sellerix.Protocol.Types;
using System;
using System.Collections.Generic;
using System.Text.Json;
using Xunit;

namespace Sellerix.Protocol.Http.Client.Tests
{
    public class BaseHttpEventClientTests
    {
        private readonly BaseHttpEvent<Response> _event = new BaseHttpEvent<Response>(1, "Updated");
        private readonly BaseHttpEventsHandlerBinding<Dto> _binding = new BaseHttpEventsHandlerBinding<Dto>();
        private readonly List<string> _calls = new List<string>();

        public BaseHttpEventClientTests()
        {
            // changed?.Value turns a missing changed DTO into an empty string, giving entries like
            // "pre " with a trailing space.
            _binding.PreProcessHandlerSubscribe(changed => _calls.Add("pre " + changed?.Value));
            _binding.EventHandlerSubscribe<Response>(_event, response => _calls.Add("event " + response.Text));
            _binding.PostProcessHandlerSubscribe(changed => _calls.Add("post " + changed?.Value));
        }

        /// <summary>
        /// Every level is enabled, so each Log call adds one "Level: message" line.
        /// </summary>
        private class RecordingLogger : ILogger<BaseHttpEventClient<Dto, BaseHttpEventData>>
        {
            public readonly List<string> Lines = new List<string>();

            public IDisposable BeginScope<TState>(TState state)
            {
                return null;
            }

            public bool IsEnabled(LogLevel logLevel)
            {
                return true;
            }

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
            {
                Lines.Add(logLevel + ": " + formatter(state, exception));
            }
        }

        /// <summary>
        /// When no logger is given, null is passed through; UnknownCodeIsLoggedAsError then
        /// captures output through InternalLog.
        /// </summary>
        private IHttpEventClient CreateClient(RecordingLogger logger = null)
        {
            return new BaseHttpEventClient<Dto, BaseHttpEventData>(new JsonProtocolSerializer(), _binding, new BaseHttpEvents(_event), logger);
        }

        private static byte[] Json(object value)
        {
            return JsonSerializer.SerializeToUtf8Bytes(value);
        }

        [Fact]
        public void HandleEventRunsPreEventAndPostHandlers()
        {
            var client = CreateClient();

            client.HandleEvent(Json(new BaseHttpEventData { Code = 1, Response = Json(new Response { Text = "a" }), Changed = Json(new Dto { Value = 5 }) }));
            client.HandleEvent(Json(new BaseHttpEventData { Code = 1, Response = Json(new Response { Text = "b" }) }));

            // The second envelope has no Changed, so pre and post record an empty value after the
            // first envelope's 5.
            Assert.Equal(new[] { "pre 5", "event a", "post 5", "pre ", "event b", "post " }, _calls);
        }

        [Fact]
        public void GetEventHandlerActionRunsNothingUntilInvoked()
        {
            var action = CreateClient().GetEventHandlerAction(Json(new BaseHttpEventData { Code = 1, Response = Json(new Response { Text = "a" }) }));

            Assert.Empty(_calls);
            action();
            Assert.Equal(new[] { "pre ", "event a", "post " }, _calls);
        }

        [Fact]
        public void BadEnvelopesThrow()
        {
            var client = CreateClient();

            // Json(null) gives the JSON literal null, so the envelope itself is null, and
            // HandleEvent is expected to throw ArgumentException.
            Assert.Throws<ArgumentException>(() => client.HandleEvent(Json(null)));
            // Assert.Throws invokes the returned action, so the exception is expected when the
            // action runs, not when it is built; a missing Response and a JSON null Response both
            // count.
            Assert.Throws<InvalidOperationException>(client.GetEventHandlerAction(Json(new BaseHttpEventData { Code = 1 })));
            Assert.Throws<InvalidOperationException>(client.GetEventHandlerAction(Json(new BaseHttpEventData { Code = 1, Response = Json(null) })));
            Assert.Empty(_calls);
        }

        [Fact]
        public void UnknownCodeIsLoggedAsError()
        {
            var logger = new RecordingLogger();
            var unknown = Json(new BaseHttpEventData { Code = 9, Response = Json(new Response { Text = "a" }) });

            CreateClient(logger).HandleEvent(unknown);
            // The second client has no logger of its own, so the same line is expected through the
            // static InternalLog; clearing it afterwards keeps other tests unaffected.
            InternalLog.Logger = logger;
            CreateClient().HandleEvent(unknown);
            InternalLog.Logger = null;

            // The expected text has two spaces before Code and must match exactly.
            var line = "Error: [9] '9' Cannot find event by  Code: 9";
            Assert.Equal(new[] { line, line }, logger.Lines);
            Assert.Empty(_calls);
        }
    }
}
