/*
 * Delegate shapes for handlers. Per-event handlers take a payload, and process handlers take
 * changed data with or without the action. Success and fail handlers take a response, and the
 * global forms also get the action.
 */
using Sellerix.Protocol.BaseNetwork;
using Sellerix.Protocol.RequestAndResponse;

namespace Sellerix.Protocol.Client
{
    public delegate void EventHandler(object data);

    public delegate void EventHandler<T>(T data);

    public delegate void OperationProcessHandler<TChangedDTO>(TChangedDTO response);

    public delegate void OperationProcessHandlerWithAction<TChangedDTO>(INetworkAction networkAction, TChangedDTO response);

    public delegate void OperationResponseHandler(IBaseResponse response);

    public delegate void SuccessHandler(IBaseResponse response);

    public delegate void FailHandler(IBaseResponse response);

    public delegate void SuccessGlobalHandler(INetworkAction networkAction, IBaseResponse response);

    public delegate void FailGlobalHandler(INetworkAction networkAction, IBaseResponse response);
}
