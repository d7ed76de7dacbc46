// Stand-in for protobuf-java's field holders used by generated builders: RepeatedFieldBuilder and
// SingleFieldBuilder (nested messages kept as messages or as live builders) and the lazy string lists
// (repeated string fields kept as strings or as undecoded bytes).
using System.Collections;
using System.Collections.Generic;

namespace com.google.protobuf
{
    /// <summary>A repeated message field whose entries are built messages or builders handed out for editing.</summary>
    public sealed class RepeatedFieldBuilder : java.lang.Object, GeneratedMessage.BuilderParent
    {
        private readonly List<object> entries = new List<object>();
        private GeneratedMessage.BuilderParent parent;

        /// <summary>
        /// isMessagesListMutable and isClean are ignored in this stub, and every change calls
        /// parent.markDirty. protobuf-java reports only the first change after a build: it clears
        /// its clean flag then, and build sets the flag again.
        /// </summary>
        public RepeatedFieldBuilder(java.util.List messages, bool isMessagesListMutable, GeneratedMessage.BuilderParent parent, bool isClean)
        {
            foreach (object message in messages)
            {
                entries.Add(message);
            }
            this.parent = parent;
        }

        public int getCount() { return entries.Count; }

        public bool isEmpty() { return entries.Count == 0; }

        public GeneratedMessage getMessage(int index) { return SingleFieldBuilder.built(entries[index]); }

        public MessageOrBuilder getMessageOrBuilder(int index) { return (MessageOrBuilder)entries[index]; }

        public GeneratedMessage.Builder getBuilder(int index)
        {
            GeneratedMessage.Builder builder = entries[index] as GeneratedMessage.Builder;
            if (builder == null)
            {
                builder = SingleFieldBuilder.newBuilder((GeneratedMessage)entries[index], this);
                entries[index] = builder;
            }
            return builder;
        }

        public RepeatedFieldBuilder setMessage(int index, GeneratedMessage message)
        {
            entries[index] = notNull(message);
            onChanged();
            return this;
        }

        public RepeatedFieldBuilder addMessage(GeneratedMessage message) { return addMessage(entries.Count, message); }

        public RepeatedFieldBuilder addMessage(int index, GeneratedMessage message)
        {
            entries.Insert(index, notNull(message));
            onChanged();
            return this;
        }

        /// <summary>
        /// Elements that come before a null stay added here. protobuf-java checks every element for
        /// null before it adds any of them.
        /// </summary>
        public RepeatedFieldBuilder addAllMessages(java.lang.Iterable values)
        {
            foreach (object message in values)
            {
                entries.Add(notNull(message));
            }
            onChanged();
            return this;
        }

        public GeneratedMessage.Builder addBuilder(GeneratedMessage message) { return addBuilder(entries.Count, message); }

        public GeneratedMessage.Builder addBuilder(int index, GeneratedMessage message)
        {
            GeneratedMessage.Builder builder = SingleFieldBuilder.newBuilder(message, this);
            entries.Insert(index, builder);
            onChanged();
            return builder;
        }

        public void remove(int index)
        {
            entries.RemoveAt(index);
            onChanged();
        }

        public void clear()
        {
            entries.Clear();
            onChanged();
        }

        public void dispose() { parent = null; }

        /// <summary>The entries as messages, builders built partially (required fields are checked by the caller).</summary>
        public java.util.List build() { return getMessageList(); }

        public java.util.List getMessageList()
        {
            java.util.ArrayList list = new java.util.ArrayList(java.util.Collections.emptyList());
            foreach (object entry in entries)
            {
                list.add(SingleFieldBuilder.built(entry));
            }
            return java.util.Collections.unmodifiableList(list);
        }

        /// <summary>
        /// This stub turns every entry into a builder at once. protobuf-java returns a view that
        /// creates each builder only when its index is read.
        /// </summary>
        public java.util.List getBuilderList()
        {
            java.util.ArrayList list = new java.util.ArrayList(java.util.Collections.emptyList());
            for (int i = 0; i < entries.Count; i++)
            {
                list.add(getBuilder(i));
            }
            return java.util.Collections.unmodifiableList(list);
        }

        public java.util.List getMessageOrBuilderList()
        {
            java.util.ArrayList list = new java.util.ArrayList(java.util.Collections.emptyList());
            entries.ForEach(entry => list.add(entry));
            return java.util.Collections.unmodifiableList(list);
        }

        void GeneratedMessage.BuilderParent.markDirty() { onChanged(); }

        private void onChanged() { parent?.markDirty(); }

        private static object notNull(object message)
        {
            if (message == null)
            {
                throw new java.lang.NullPointerException();
            }
            return message;
        }
    }

    /// <summary>A singular message field kept as a message until a builder for it is asked for.</summary>
    public sealed class SingleFieldBuilder : java.lang.Object, GeneratedMessage.BuilderParent
    {
        private GeneratedMessage message;
        private GeneratedMessage.Builder builder;
        private readonly GeneratedMessage.BuilderParent parent;

        /// <summary>
        /// isClean is ignored here too, so every change marks parent dirty. protobuf-java notifies
        /// the parent only while the field is clean.
        /// </summary>
        public SingleFieldBuilder(GeneratedMessage message, GeneratedMessage.BuilderParent parent, bool isClean)
        {
            this.message = message;
            this.parent = parent;
        }

        /// <summary>
        /// Each call builds the builder anew here. protobuf-java keeps the built message until the
        /// builder changes again.
        /// </summary>
        public GeneratedMessage getMessage() { return builder == null ? message : SingleFieldBuilder.built(builder); }

        public GeneratedMessage build() { return getMessage(); }

        public MessageOrBuilder getMessageOrBuilder() { return (MessageOrBuilder)builder ?? (MessageOrBuilder)message; }

        public GeneratedMessage.Builder getBuilder()
        {
            if (builder == null)
            {
                builder = newBuilder(message, this);
            }
            return builder;
        }

        public SingleFieldBuilder setMessage(GeneratedMessage message)
        {
            if (message == null)
            {
                throw new java.lang.NullPointerException();
            }
            this.message = message;
            // The replaced builder is not disposed here. protobuf-java disposes it, which detaches
            // it from this field so that its later edits no longer mark the parent dirty.
            builder = null;
            onChanged();
            return this;
        }

        /// <summary>Merges value into the field; over the default instance value simply takes its place.</summary>
        public SingleFieldBuilder mergeFrom(GeneratedMessage value)
        {
            if (builder == null && message == Dispatch.call(message, "getDefaultInstanceForType"))
            {
                message = value;
            }
            else
            {
                Dispatch.call(getBuilder(), "mergeFrom", value);
            }
            onChanged();
            return this;
        }

        public SingleFieldBuilder clear()
        {
            message = (GeneratedMessage)Dispatch.call((object)builder ?? message, "getDefaultInstanceForType");
            // As in setMessage, the old builder stays attached to this field here, unlike in
            // protobuf-java, which disposes it.
            builder = null;
            onChanged();
            return this;
        }

        void GeneratedMessage.BuilderParent.markDirty() { onChanged(); }

        private void onChanged() { parent?.markDirty(); }

        /// <summary>A builder attached to parent, holding a copy of message.</summary>
        internal static GeneratedMessage.Builder newBuilder(GeneratedMessage message, GeneratedMessage.BuilderParent parent)
        {
            GeneratedMessage.Builder builder = (GeneratedMessage.Builder)Dispatch.call(message, "newBuilderForType", parent);
            Dispatch.call(builder, "mergeFrom", message);
            return builder;
        }

        internal static GeneratedMessage built(object entry)
        {
            return entry is GeneratedMessage.Builder ? (GeneratedMessage)Dispatch.call(entry, "buildPartial") : (GeneratedMessage)entry;
        }
    }

    public interface LazyStringList : java.util.List
    {
        ByteString getByteString(int index);
    }

    /// <summary>A repeated string field whose entries stay undecoded bytes until read as strings.</summary>
    public sealed class LazyStringArrayList : java.lang.Object, LazyStringList
    {
        public static readonly LazyStringList EMPTY = new UnmodifiableLazyStringList(new LazyStringArrayList());

        private readonly List<object> items = new List<object>();

        public LazyStringArrayList() { }

        public LazyStringArrayList(java.util.List from)
        {
            foreach (object o in from)
            {
                items.Add(o);
            }
        }

        /// <summary>The entry as a string; valid UTF-8 bytes are replaced by their decoded string.</summary>
        public object get(int index)
        {
            ByteString bytes = items[index] as ByteString;
            if (bytes == null)
            {
                return items[index];
            }
            string s = bytes.toStringUtf8();
            if (Internal.isValidUtf8(bytes))
            {
                items[index] = s;
            }
            return s;
        }

        public ByteString getByteString(int index)
        {
            string s = items[index] as string;
            if (s == null)
            {
                return (ByteString)items[index];
            }
            ByteString bytes = ByteString.copyFromUtf8(s);
            items[index] = bytes;
            return bytes;
        }

        public int size() { return items.Count; }
        public bool isEmpty() { return items.Count == 0; }
        public bool add(object o) { items.Add(o); return true; }
        public bool addAll(java.util.Collection c) { foreach (object o in c) items.Add(o); return true; }
        public object set(int index, object element) { object old = get(index); items[index] = element; return old; }
        public void add(int index, object element) { items.Insert(index, element); }
        public object remove(int index) { object old = get(index); items.RemoveAt(index); return old; }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < items.Count; i++)
            {
                yield return get(i);
            }
        }
    }

    /// <summary>A read-only view of a lazy string list.</summary>
    public sealed class UnmodifiableLazyStringList : java.lang.Object, LazyStringList
    {
        private readonly LazyStringList list;

        public UnmodifiableLazyStringList(LazyStringList list) { this.list = list; }

        public ByteString getByteString(int index) { return list.getByteString(index); }
        public int size() { return list.size(); }
        public bool isEmpty() { return list.isEmpty(); }
        public object get(int index) { return list.get(index); }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
        /// <summary>
        /// Writes throw System.NotSupportedException here, not
        /// java.lang.UnsupportedOperationException as in protobuf-java, so Java-style catch blocks
        /// do not catch it.
        /// </summary>
        public bool add(object o) { throw new System.NotSupportedException(); }
        public bool addAll(java.util.Collection c) { throw new System.NotSupportedException(); }
        public object set(int index, object element) { throw new System.NotSupportedException(); }
        public void add(int index, object element) { throw new System.NotSupportedException(); }
        public object remove(int index) { throw new System.NotSupportedException(); }
    }
}
