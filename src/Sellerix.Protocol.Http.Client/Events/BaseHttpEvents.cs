/*
 * Table from event code to event, filled once by the constructor and then read by code.
 */
using System.Collections.Generic;

namespace Sellerix.Protocol.Http.Events
{
    public class BaseHttpEvents
    {
        private readonly Dictionary<byte, IBaseHttpEvent> _events = new Dictionary<byte, IBaseHttpEvent>();

        public BaseHttpEvents(params IBaseHttpEvent[] events)
        {
            foreach (var httpEvent in events)
            {
                // Indexer assignment rather than Add, so a later event with the same code replaces
                // an earlier one instead of throwing.
                _events[httpEvent.Code] = httpEvent;
            }
        }

        /// <summary>
        /// Gives false and a null httpEvent for an unknown code.
        /// </summary>
        public bool TryGetOperation(byte code, out IBaseHttpEvent httpEvent)
        {
            return _events.TryGetValue(code, out httpEvent);
        }
    }
}
