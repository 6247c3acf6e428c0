/*
 * Root contract for events and operations, each identified by one byte code, so 256 distinct codes
 * at most.
 */
namespace Sellerix.Protocol.BaseNetwork
{
    public interface INetworkAction
    {
        byte Code { get; }
    }
}
