/*
 * Empty marker for changed-data types, required of TChangedDTO by the client and handler
 * contracts.
 */
namespace Sellerix.Types.Interfaces
{
    public interface IBaseDTO
    {
    }
}
