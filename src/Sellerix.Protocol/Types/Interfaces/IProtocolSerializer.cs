/*
 * Turns bytes into objects, either by generic argument or by a runtime Type for payloads known
 * only at run time.
 */
using System;

namespace Sellerix.Protocol.Types.Interfaces
{
    public interface IProtocolSerializer
    {
        T Deserialize<T>(byte[] bytes);

        object Deserialize(byte[] bytes, Type type);
    }
}
