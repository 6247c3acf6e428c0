/*
 * Marks a network action as an operation, the kind that success and fail handlers are kept for.
 */
using Sellerix.Protocol.BaseNetwork;

namespace Sellerix.Protocol.CustomOperations
{
    public interface IBaseOperation : INetworkAction
    {
    }
}
