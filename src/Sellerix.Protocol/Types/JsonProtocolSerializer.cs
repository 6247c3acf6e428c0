/*
 * Reads UTF-8 JSON bytes with the default System.Text.Json options, which match property names
 * case-sensitively; a JSON null comes back as null for reference types.
 */
using Sellerix.Protocol.Types.Interfaces;
using System;
using System.Text.Json;

namespace Sellerix.Protocol.Types
{
    public class JsonProtocolSerializer : IProtocolSerializer
    {
        public T Deserialize<T>(byte[] bytes)
        {
            return JsonSerializer.Deserialize<T>(bytes);
        }

        public object Deserialize(byte[] bytes, Type type)
        {
            return JsonSerializer.Deserialize(bytes, type);
        }
    }
}
