using System.ComponentModel;

namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Marks the attributes below as local to this assembly, so copies in other assemblies don't
    /// clash.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class EmbeddedAttribute : Attribute;
}

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// The compiler finds this attribute by full name, so the namespace and class name must stay
    /// exact; internal keeps it out of the public API.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Class |
        AttributeTargets.Property |
        AttributeTargets.Field |
        AttributeTargets.Event |
        AttributeTargets.Parameter |
        AttributeTargets.ReturnValue |
        AttributeTargets.GenericParameter,
        AllowMultiple = false,
        Inherited = false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Microsoft.CodeAnalysis.Embedded]
    internal sealed class NullableAttribute : Attribute
    {
        /// <summary>
        /// Represents the reference type annotations for all members of a type without this attribute.
        /// </summary>
        public readonly byte[] NullableFlags;

        /// <summary>
        /// Initializes the attribute with a single non-default reference type annotation for all members of a type without this attribute.
        /// </summary>
        public NullableAttribute(byte a) => NullableFlags = new byte[] { a };

        /// <summary>
        /// Initializes the attribute with the reference type annotations for all members of a type without this attribute.
        /// </summary>
        public NullableAttribute(byte[] a) => NullableFlags = a;
    }

    /// <summary>
    /// The same naming rule applies here; this holds one default flag for a whole type or method
    /// instead of per-member arrays.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Class |
        AttributeTargets.Struct |
        AttributeTargets.Method |
        AttributeTargets.Interface |
        AttributeTargets.Delegate,
        AllowMultiple = false,
        Inherited = false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Microsoft.CodeAnalysis.Embedded]
    internal sealed class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// Represents the default reference type annotation for all members of a type without this attribute.
        /// </summary>
        public readonly byte Flag;

        /// <summary>
        /// Initializes the attribute with the specified reference type annotation.
        /// </summary>
        public NullableContextAttribute(byte a) => Flag = a;
    }
}
