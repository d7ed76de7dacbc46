// Stand-in for IKVM.OpenJDK.Core's java.util: the list interfaces, ArrayList and Collections helpers that
// IKVM-compiled code calls, kept on System.Collections.Generic.List<object>.
using System;
using System.Collections;
using System.Collections.Generic;

namespace java.util
{
    public interface Collection : java.lang.Iterable
    {
        int size();
        bool isEmpty();
        bool add(object o);
        bool addAll(Collection c);
    }

    public interface List : Collection
    {
        object get(int index);
        object set(int index, object element);
        void add(int index, object element);
        object remove(int index);
    }

    /// <summary>A map of keys to values, as returned by the reflection accessors.</summary>
    public interface Map
    {
    }

    public class ArrayList : java.lang.Object, List
    {
        internal readonly List<object> items;

        public ArrayList(Collection c)
        {
            items = new List<object>();
            foreach (object o in c)
            {
                items.Add(o);
            }
        }

        public int size() { return items.Count; }
        public bool isEmpty() { return items.Count == 0; }
        public bool add(object o) { items.Add(o); return true; }
        public bool addAll(Collection c) { int n = items.Count; foreach (object o in c) items.Add(o); return items.Count != n; }
        /// <summary>
        /// An index out of range throws the .NET ArgumentOutOfRangeException from
        /// List&lt;object&gt;, not Java's IndexOutOfBoundsException.
        /// </summary>
        public object get(int index) { return items[index]; }
        public object set(int index, object element) { object old = items[index]; items[index] = element; return old; }
        public void add(int index, object element) { items.Insert(index, element); }
        public object remove(int index) { object old = items[index]; items.RemoveAt(index); return old; }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public static class Collections
    {
        private static readonly List Empty = new UnmodifiableList(null);

        public static List emptyList() { return Empty; }

        public static List unmodifiableList(List list) { return new UnmodifiableList(list); }

        /// <summary>A read-only view of another list: changes to that list show through.</summary>
        private sealed class UnmodifiableList : java.lang.Object, List
        {
            private readonly List inner;

            internal UnmodifiableList(List inner) { this.inner = inner; }

            public int size() { return inner == null ? 0 : inner.size(); }
            public bool isEmpty() { return size() == 0; }
            /// <summary>
            /// On the list from emptyList, inner is null, so get fails with a
            /// NullReferenceException, where Java's empty list throws IndexOutOfBoundsException.
            /// </summary>
            public object get(int index) { return inner.get(index); }
            public IEnumerator GetEnumerator() { return inner == null ? new object[0].GetEnumerator() : inner.GetEnumerator(); }
            /// <summary>
            /// Mutators throw the .NET NotSupportedException here, while Java's
            /// Collections.unmodifiableList throws java.lang.UnsupportedOperationException.
            /// </summary>
            public bool add(object o) { throw new NotSupportedException(); }
            public bool addAll(Collection c) { throw new NotSupportedException(); }
            public object set(int index, object element) { throw new NotSupportedException(); }
            public void add(int index, object element) { throw new NotSupportedException(); }
            public object remove(int index) { throw new NotSupportedException(); }
        }
    }
}
