/*
 * Marker attribute with no members; any meaning comes from code that looks for it.
 */
using System;

namespace Sellerix.Protocol.Http.Client.Attributes
{
    public class PreserveAttribute : Attribute
    {
    }
}
