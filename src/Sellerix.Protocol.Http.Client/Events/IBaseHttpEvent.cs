/*
 * Event contract that adds a display name and a payload type to the byte code of a network action.
 */
using Sellerix.Protocol.CustomEvents;
using System;

namespace Sellerix.Protocol.Http.Events
{
    public interface IBaseHttpEvent : IBaseEvent
    {
        string CodeName { get; }

        Type RequestType { get; }
    }
}
