/*
 * Empty marker for response types, so handlers and events can constrain on it.
 */
namespace Sellerix.Protocol.RequestAndResponse
{
    public interface IBaseResponse
    {
    }
}
