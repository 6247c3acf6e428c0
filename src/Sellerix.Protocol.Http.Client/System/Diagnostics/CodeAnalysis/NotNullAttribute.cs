/*
 * Declares the NotNull attribute internally for fields, parameters, properties and return values
 * in this assembly.
 */
namespace System.Diagnostics.CodeAnalysis {
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.ReturnValue, Inherited = false)]
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    internal sealed class NotNullAttribute : Attribute {
        public NotNullAttribute() { }
    }
}
