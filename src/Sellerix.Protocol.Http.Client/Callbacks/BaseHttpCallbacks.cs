/*
 * Bundles an operation-response handler, a fail handler and a success handler into one holder
 * whose readonly fields keep whatever the constructor was given, null included.
 */
using Sellerix.Protocol.Client;
using Sellerix.Protocol.Client.Interfaces;

namespace Sellerix.Protocol.Http.Client
{
    public class BaseHttpCallbacks
    {
        public readonly OperationResponseHandler OperationResponseHandler;
        public readonly FailHandler FailHandler;
		public readonly SuccessHandler SuccessHandler;

        public BaseHttpCallbacks (
            OperationResponseHandler operationResponseHandler,
            FailHandler failHandler,
            SuccessHandler successHandler
        )
        {
            OperationResponseHandler = operationResponseHandler;
            FailHandler = failHandler;
            SuccessHandler = successHandler;
        }
    }
}
