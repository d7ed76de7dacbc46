// Stand-in for IKVM.OpenJDK.Core's java.lang: the root object, the exceptions, enums and boxed integers that
// IKVM-compiled code uses, as plain .NET classes.
using System;
using System.Reflection;

namespace java.lang
{
    public class Object
    {
    }

    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }

        /// <summary>IKVM's hidden helper that asks the next exception not to fill in its stack trace; .NET fills it when thrown.</summary>
        public static void __n350b49d78442d68bfb57f494() { }

        /// <summary>IKVM's hidden helper that maps a Java throwable to the .NET exception to throw: here the same object.</summary>
        public static System.Exception __nb13fd5996ee5e4f6b5d3ea20(System.Exception e) { return e; }
    }

    public class NullPointerException : Throwable
    {
    }

    public class IllegalArgumentException : Throwable
    {
        public IllegalArgumentException(string message) : base(message) { }
    }

    public interface Iterable : System.Collections.IEnumerable
    {
    }

    public abstract class Enum : Object
    {
        private readonly string name;

        protected Enum(string name, int ordinal) { this.name = name; }

        /// <summary>The constant of enum class <paramref name="enumType"/> named <paramref name="name"/>.</summary>
        public static Enum valueOf(Type enumType, string name)
        {
            foreach (FieldInfo f in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                Enum e = f.GetValue(null) as Enum;
                if (e != null && e.name == name)
                {
                    return e;
                }
            }
            throw new IllegalArgumentException("No enum constant " + enumType.FullName + "." + name);
        }
    }

    public sealed class Integer : Object
    {
        private readonly int value;

        private Integer(int value) { this.value = value; }

        public static Integer valueOf(int i) { return new Integer(i); }

        public int intValue() { return value; }
    }
}

namespace java.io
{
    public class IOException : java.lang.Throwable
    {
        public IOException(string message) : base(message) { }
    }

    public abstract class InputStream : java.lang.Object
    {
        /// <summary>The next byte (0-255), or -1 at the end of the stream.</summary>
        public abstract int read();
    }
}
