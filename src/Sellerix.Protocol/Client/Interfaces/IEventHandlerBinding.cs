/*
 * Adds no members to IEventHandlers and only names the same contract for binding types.
 */
using Sellerix.Types.Interfaces;

namespace Sellerix.Protocol.Client.Interfaces
{
    public interface IEventHandlerBinding<TChangedDTO> : IEventHandlers<TChangedDTO>
        where TChangedDTO : IBaseDTO
    {
    }
}
