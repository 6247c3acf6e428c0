/*
 * Runs an event client end to end. It registers one event under code 1 and subscribes an event
 * handler plus pre- and post-process handlers on a binding. It then passes the client JSON
 * envelopes built by Envelope. The first two envelopes go to HandleEvent. The third becomes an
 * action that runs only when invoked. The fourth uses code 9, which has no registered event.
 */
using Microsoft.Extensions.Logging;
using Sellerix.Protocol.Http.Events;
using Sellerix.Protocol.Types;
using System;
using System.Text.Json;

namespace Sellerix.Protocol.Http.Client.Example
{
    public static class Program
    {
        public static void Main()
        {
            // Code 1 is the byte that the envelopes below carry, and BaseHttpEvents is given this
            // event so that the code can be looked up.
            var orderUpdated = new BaseHttpEvent<OrderResponse>(1, "OrderUpdated");
            var binding = new BaseHttpEventsHandlerBinding<OrderDTO>();
            binding.EventHandlerSubscribe<OrderResponse>(orderUpdated,
                response => Console.WriteLine($"event: order {response.OrderId} is {response.Status}"));
            // The two-argument form also gets the event action; changed may be null, which
            // Describe prints as none.
            binding.PreProcessHandlerSubscribe((action, changed) => Console.WriteLine($"pre-process: event {action.Code}, changed {Describe(changed)}"));
            binding.PostProcessHandlerSubscribe(changed => Console.WriteLine($"post-process: changed {Describe(changed)}"));

            using (var loggerFactory = LoggerFactory.Create(builder => builder.AddConsole()))
            {
                // The generic arguments match the binding's OrderDTO and BaseHttpEventData, the
                // envelope type that Envelope serializes.
                IHttpEventClient client = new BaseHttpEventClient<OrderDTO, BaseHttpEventData>(
                    new JsonProtocolSerializer(),
                    binding,
                    new BaseHttpEvents(orderUpdated),
                    loggerFactory.CreateLogger<BaseHttpEventClient<OrderDTO, BaseHttpEventData>>());

                client.HandleEvent(Envelope(1, new OrderResponse { OrderId = "A-1", Status = "shipped" }, new OrderDTO { OrderId = "A-1", Quantity = 3 }));
                // A null changed order leaves the envelope's Changed unset, so the process
                // handlers have no order to show.
                client.HandleEvent(Envelope(1, new OrderResponse { OrderId = "A-2", Status = "paid" }, null));

                // This only builds the action, so the message below prints before handle() runs
                // the handlers for A-3.
                var handle = client.GetEventHandlerAction(Envelope(1, new OrderResponse { OrderId = "A-3", Status = "cancelled" }, null));
                Console.WriteLine("action created, nothing handled yet");
                handle();

                // Code 9 matches no registered event; the client tests expect this to be logged as
                // an error with no handler running.
                client.HandleEvent(Envelope(9, new OrderResponse { OrderId = "A-4", Status = "paid" }, null));
            }
        }

        /// <summary>
        /// Builds a two-level envelope: each part is serialized to UTF-8 JSON bytes first, and then
        /// the outer object is serialized, which writes those byte arrays as base64 strings.
        /// </summary>
        private static byte[] Envelope(byte code, OrderResponse response, OrderDTO changed)
        {
            return JsonSerializer.SerializeToUtf8Bytes(new BaseHttpEventData
            {
                Code = code,
                Response = JsonSerializer.SerializeToUtf8Bytes(response),
                Changed = changed == null ? null : JsonSerializer.SerializeToUtf8Bytes(changed)
            });
        }

        private static string Describe(OrderDTO changed)
        {
            return changed == null ? "none" : $"order {changed.OrderId} x{changed.Quantity}";
        }
    }
}
