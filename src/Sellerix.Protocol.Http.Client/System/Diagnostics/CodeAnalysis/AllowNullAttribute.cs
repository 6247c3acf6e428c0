/*
 * Declares the AllowNull nullable-analysis attribute internally so fields, parameters and
 * properties here can carry it.
 */
namespace System.Diagnostics.CodeAnalysis {
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property, Inherited = false)]
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    internal sealed class AllowNullAttribute : Attribute {
        public AllowNullAttribute() { }
    }
}
