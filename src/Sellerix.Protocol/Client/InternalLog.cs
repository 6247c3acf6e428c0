/*
 * Process-wide logger slot; being static, it is shared, so the client tests set it and then clear
 * it.
 */
using Microsoft.Extensions.Logging;

namespace Sellerix.Protocol.Client
{
    public static class InternalLog
    {
        public static ILogger Logger { get; set; }
    }
}
