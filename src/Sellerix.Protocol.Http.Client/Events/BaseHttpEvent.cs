/*
 * Describes one HTTP event: its byte code, a name, and the response type its payload is read as.
 */
using Sellerix.Protocol.BaseNetwork;
using Sellerix.Protocol.RequestAndResponse;
using System;

namespace Sellerix.Protocol.Http.Events
{
    public class BaseHttpEvent<TResponse> : IBaseHttpEvent, INetworkAction<TResponse>
        where TResponse : IBaseResponse
    {
        public byte Code { get; }

        public string CodeName { get; }

        /// <summary>
        /// Gives TResponse as a Type value, so a payload can be deserialized for this event without
        /// its generic argument.
        /// </summary>
        public Type RequestType => typeof(TResponse);

        public BaseHttpEvent(byte code, string codeName)
        {
            Code = code;
            CodeName = codeName;
        }
    }
}
