/*
 * Declares the DoesNotReturn attribute internally so methods in this assembly can be marked as
 * never returning.
 */
namespace System.Diagnostics.CodeAnalysis {
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    internal sealed class DoesNotReturnAttribute : Attribute {
        public DoesNotReturnAttribute() { }
    }
}
