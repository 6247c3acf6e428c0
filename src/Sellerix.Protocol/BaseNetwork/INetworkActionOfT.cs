/*
 * Generic form that only tags an action with a type argument; it adds no members.
 */
namespace Sellerix.Protocol.BaseNetwork
{
    public interface INetworkAction<T> : INetworkAction
    {
    }
}
