/*
 * Entry points for turning raw envelope bytes into handler calls, either at once or as a deferred
 * Action.
 */
using System;

namespace Sellerix.Protocol.Http.Client
{
    public interface IHttpEventClient
    {
        void HandleEvent(byte[] bytes);

        Action GetEventHandlerAction(byte[] bytes);
    }
}
