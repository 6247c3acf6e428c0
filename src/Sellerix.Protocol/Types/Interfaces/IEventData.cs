/*
 * Envelope contract: the code selects the event, and the two byte arrays hold its unparsed parts.
 */
namespace Sellerix.Protocol.Types.Interfaces
{
    public interface IEventData
    {
        byte Code { get; }

        byte[] GetResponse();

        byte[] GetChanged();
    }
}
