/*
 * Envelope for one event: a code that picks the event, plus the response and changed parts as raw
 * bytes left for later deserialization. The getters return the same arrays the properties hold.
 */
using Sellerix.Protocol.Types.Interfaces;

namespace Sellerix.Protocol.Http.Events
{
    public class BaseHttpEventData : IEventData
    {
        public byte Code { get; set; }

        public byte[] Response { get; set; }

        public byte[] Changed { get; set; }

        public byte[] GetResponse()
        {
            return Response;
        }

        public byte[] GetChanged()
        {
            return Changed;
        }
    }
}
