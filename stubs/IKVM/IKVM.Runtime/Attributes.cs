// Stand-in for IKVM.Runtime's IKVM.Attributes: the attributes by which IKVM records Java metadata (line numbers,
// generic signatures, checked exceptions, Java modifiers) on compiled members. They only carry the values given.
using System;

namespace IKVM.Attributes
{
    /// <summary>Java access and property flags, with the values of the class-file format.</summary>
    [Flags]
    public enum Modifiers : ushort
    {
        Public = 0x0001, Private = 0x0002, Protected = 0x0004, Static = 0x0008, Final = 0x0010, Super = 0x0020,
        Bridge = 0x0040, Interface = 0x0200, Abstract = 0x0400, Synthetic = 0x1000, Enum = 0x4000
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class ModifiersAttribute : Attribute
    {
        public ModifiersAttribute(Modifiers modifiers) { Modifiers = modifiers; }
        public Modifiers Modifiers { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class LineNumberTableAttribute : Attribute
    {
        public LineNumberTableAttribute(ushort lineNumber) { LineNumber = lineNumber; }
        public LineNumberTableAttribute(byte[] table) { Table = table; }
        public ushort LineNumber { get; }
        public byte[] Table { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class SignatureAttribute : Attribute
    {
        public SignatureAttribute(string signature) { Signature = signature; }
        public string Signature { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class ThrowsAttribute : Attribute
    {
        public ThrowsAttribute(params string[] classes) { Classes = classes; }
        public string[] Classes { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class HideFromJavaAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class NameSigAttribute : Attribute
    {
        public NameSigAttribute(string name, string sig) { Name = name; Sig = sig; }
        public string Name { get; }
        public string Sig { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class SourceFileAttribute : Attribute
    {
        public SourceFileAttribute(string file) { File = file; }
        public string File { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class InnerClassAttribute : Attribute
    {
        public InnerClassAttribute(string innerClassName, Modifiers modifiers) { InnerClassName = innerClassName; Modifiers = modifiers; }
        public string InnerClassName { get; }
        public Modifiers Modifiers { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class ImplementsAttribute : Attribute
    {
        public ImplementsAttribute(string[] interfaces) { Interfaces = interfaces; }
        public string[] Interfaces { get; }
    }
}

namespace ikvm.@internal
{
    /// <summary>The class literal <c>T.class</c>; here the CLR type stands for the Java class.</summary>
    public static class ClassLiteral<T>
    {
        /// <summary>
        /// Gives the CLR Type, while IKVM's ClassLiteral&lt;T&gt;.Value is a java.lang.Class.
        /// </summary>
        public static Type Value => typeof(T);
    }
}
