// Stand-in for protobuf-java's message classes (MessageLite, Message, AbstractMessage(Lite), GeneratedMessage and
// their builders). Java interfaces that hold nested Builder types are classes here. Generated classes declare their
// typed methods (mergeFrom, buildPartial, newBuilderForType...) without overriding, as IKVM bridges them; the
// runtime reaches them by name through Dispatch. Fields are read and written by the generated code itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;

namespace com.google.protobuf
{
    public interface MessageLiteOrBuilder
    {
        MessageLite getDefaultInstanceForType();
    }

    public interface MessageOrBuilder : MessageLiteOrBuilder
    {
        new Message getDefaultInstanceForType();
        Descriptors.Descriptor getDescriptorForType();
        java.util.Map getAllFields();
        bool hasField(Descriptors.FieldDescriptor field);
        object getField(Descriptors.FieldDescriptor field);
        int getRepeatedFieldCount(Descriptors.FieldDescriptor field);
        object getRepeatedField(Descriptors.FieldDescriptor field, int index);
        UnknownFieldSet getUnknownFields();
    }

    public abstract class MessageLite : java.lang.Object
    {
        public abstract void writeTo(CodedOutputStream output);
        public abstract int getSerializedSize();
        public abstract bool isInitialized();

        public abstract class Builder : java.lang.Object
        {
            public abstract bool isInitialized();
        }
    }

    public abstract class AbstractMessageLite : MessageLite
    {
        /// <summary>The message in wire format.</summary>
        public byte[] toByteArray()
        {
            byte[] result = new byte[getSerializedSize()];
            Google.Protobuf.CodedOutputStream output = new Google.Protobuf.CodedOutputStream(result);
            writeTo(new CodedOutputStream(output));
            output.Flush();
            output.CheckNoSpaceLeft();
            return result;
        }

        public new abstract class Builder : MessageLite.Builder
        {
            /// <summary>Adds every element of values to list; a null element throws NullPointerException.</summary>
            protected static void addAll(java.lang.Iterable values, java.util.Collection list)
            {
                // Values that come before a null stay in list here. For a Collection,
                // protobuf-java checks every value for null before it adds any.
                foreach (object value in values)
                {
                    if (value == null)
                    {
                        throw new java.lang.NullPointerException();
                    }
                    list.add(value);
                }
            }
        }
    }

    public abstract class Message : AbstractMessageLite
    {
        public new abstract class Builder : AbstractMessageLite.Builder
        {
        }
    }

    public abstract class AbstractMessage : Message
    {
        public new abstract class Builder : Message.Builder
        {
            /// <summary>Merges a message of another class with the same descriptor, through its wire form.</summary>
            public AbstractMessage.Builder mergeFrom(Message other)
            {
                if (((MessageOrBuilder)other).getDescriptorForType() != ((MessageOrBuilder)this).getDescriptorForType())
                {
                    throw new java.lang.IllegalArgumentException("mergeFrom(Message) can only merge messages of the same type.");
                }
                // protobuf-java merges field by field from other.getAllFields() and then merges
                // other's unknown fields. This stub instead serializes other and parses the bytes.
                return mergeFrom(other.toByteArray());
            }

            public AbstractMessage.Builder mergeFrom(CodedInputStream input)
            {
                return mergeFrom(input, null);
            }

            public AbstractMessage.Builder mergeFrom(ByteString data) { return mergeFrom(data, null); }

            public AbstractMessage.Builder mergeFrom(ByteString data, ExtensionRegistryLite extensionRegistry)
            {
                return mergeFrom(new CodedInputStream(data.value.CreateCodedInput()), extensionRegistry);
            }

            public AbstractMessage.Builder mergeFrom(byte[] data) { return mergeFrom(data, null); }

            public AbstractMessage.Builder mergeFrom(byte[] data, ExtensionRegistryLite extensionRegistry)
            {
                return mergeFrom(new CodedInputStream(new Google.Protobuf.CodedInputStream(data)), extensionRegistry);
            }

            public AbstractMessage.Builder mergeFrom(java.io.InputStream input) { return mergeFrom(input, null); }

            public AbstractMessage.Builder mergeFrom(java.io.InputStream input, ExtensionRegistryLite extensionRegistry)
            {
                MemoryStream bytes = new MemoryStream();
                for (int b = input.read(); b != -1; b = input.read())
                {
                    bytes.WriteByte((byte)b);
                }
                return mergeFrom(bytes.ToArray(), extensionRegistry);
            }

            public bool mergeDelimitedFrom(java.io.InputStream input) { return mergeDelimitedFrom(input, null); }

            /// <summary>Reads a varint size and then that many bytes as one message; false at the end of the stream.</summary>
            public bool mergeDelimitedFrom(java.io.InputStream input, ExtensionRegistryLite extensionRegistry)
            {
                int b = input.read();
                if (b == -1)
                {
                    return false;
                }
                int size = 0;
                for (int shift = 0; ; shift += 7)
                {
                    // Here a size varint longer than five bytes throws. protobuf-java's
                    // readRawVarint32 reads up to ten bytes and drops the high bits of a 64-bit
                    // varint.
                    if (b == -1 || shift > 28)
                    {
                        throw new InvalidProtocolBufferException("Malformed or truncated message size.");
                    }
                    size |= (b & 0x7F) << shift;
                    if ((b & 0x80) == 0)
                    {
                        break;
                    }
                    b = input.read();
                }
                byte[] data = new byte[size];
                for (int i = 0; i < size; i++)
                {
                    int next = input.read();
                    if (next == -1)
                    {
                        throw new InvalidProtocolBufferException("While parsing a protocol message, the input ended unexpectedly.");
                    }
                    data[i] = (byte)next;
                }
                mergeFrom(data, extensionRegistry);
                return true;
            }

            private AbstractMessage.Builder mergeFrom(CodedInputStream input, ExtensionRegistryLite extensionRegistry)
            {
                try
                {
                    Dispatch.call(this, "mergeFrom", input, extensionRegistry);
                }
                catch (Google.Protobuf.InvalidProtocolBufferException e)
                {
                    throw new InvalidProtocolBufferException(e.Message);
                }
                return this;
            }

            /// <summary>The exception build throws for a message whose required fields are not all set.</summary>
            protected static UninitializedMessageException newUninitializedMessageException(Message message)
            {
                List<string> missing = new List<string>();
                findMissingFields((GeneratedMessage)message, "", missing);
                return new UninitializedMessageException(missing);
            }

            /// <summary>Adds the paths of the unset required fields of message and of its nested messages.</summary>
            private static void findMissingFields(GeneratedMessage message, string prefix, List<string> missing)
            {
                foreach (Descriptors.FieldDescriptor field in message.getDescriptorForType().fields)
                {
                    if (field.proto.IsRequired && !message.hasField(field))
                    {
                        missing.Add(prefix + field.proto.Name);
                    }
                    else if (field.proto.FieldType == Google.Protobuf.Reflection.FieldType.Message && field.proto.IsRepeated)
                    {
                        for (int i = 0; i < message.getRepeatedFieldCount(field); i++)
                        {
                            findMissingFields((GeneratedMessage)message.getRepeatedField(field, i), prefix + field.proto.Name + "[" + i + "].", missing);
                        }
                    }
                    else if (field.proto.FieldType == Google.Protobuf.Reflection.FieldType.Message && message.hasField(field))
                    {
                        findMissingFields((GeneratedMessage)message.getField(field), prefix + field.proto.Name + ".", missing);
                    }
                }
            }
        }
    }

    public abstract class GeneratedMessage : AbstractMessage, MessageOrBuilder
    {
        /// <summary>When set, builders create nested field builders at once (a test switch of the library).</summary>
        protected static bool alwaysUseFieldBuilders = false;

        private readonly UnknownFieldSet unknownFields;

        protected GeneratedMessage()
        {
            unknownFields = UnknownFieldSet.getDefaultInstance();
        }

        protected GeneratedMessage(Builder builder)
        {
            unknownFields = builder.getUnknownFields();
        }

        protected GeneratedMessage(SerializationInfo info, StreamingContext context)
        {
            unknownFields = UnknownFieldSet.getDefaultInstance();
        }

        protected internal abstract FieldAccessorTable internalGetFieldAccessorTable();

        public virtual Descriptors.Descriptor getDescriptorForType() { return internalGetFieldAccessorTable().descriptor; }
        public UnknownFieldSet getUnknownFields() { return unknownFields; }
        public java.util.Map getAllFields() { return internalGetFieldAccessorTable().getAllFields(this); }
        public bool hasField(Descriptors.FieldDescriptor field) { return internalGetFieldAccessorTable().has(this, field); }
        public object getField(Descriptors.FieldDescriptor field) { return internalGetFieldAccessorTable().get(this, field); }
        public int getRepeatedFieldCount(Descriptors.FieldDescriptor field) { return internalGetFieldAccessorTable().count(this, field); }
        public object getRepeatedField(Descriptors.FieldDescriptor field, int index) { return internalGetFieldAccessorTable().get(this, field, index); }

        /// <summary>Java serialization replaces a message by its wire form.</summary>
        protected internal virtual object writeReplace() { return toByteArray(); }

        Message MessageOrBuilder.getDefaultInstanceForType() { return (Message)Dispatch.call(this, "getDefaultInstanceForType"); }
        MessageLite MessageLiteOrBuilder.getDefaultInstanceForType() { return (MessageLite)Dispatch.call(this, "getDefaultInstanceForType"); }

        /// <summary>Told by a nested builder that it changed.</summary>
        public interface BuilderParent
        {
            void markDirty();
        }

        public new abstract class Builder : AbstractMessage.Builder, MessageOrBuilder, BuilderParent
        {
            /// <summary>
            /// This stub's Builder has no dispose(). In protobuf-java, dispose sets builderParent
            /// to null, and field builders call it when they drop a builder.
            /// </summary>
            private BuilderParent builderParent;
            private bool clean;
            private UnknownFieldSet unknownFields = UnknownFieldSet.getDefaultInstance();

            protected Builder() { }

            protected Builder(BuilderParent builderParent) { this.builderParent = builderParent; }

            protected internal abstract FieldAccessorTable internalGetFieldAccessorTable();

            public virtual Descriptors.Descriptor getDescriptorForType() { return internalGetFieldAccessorTable().descriptor; }
            public UnknownFieldSet getUnknownFields() { return unknownFields; }
            public java.util.Map getAllFields() { return internalGetFieldAccessorTable().getAllFields(this); }
            public bool hasField(Descriptors.FieldDescriptor field) { return internalGetFieldAccessorTable().has(this, field); }
            public object getField(Descriptors.FieldDescriptor field) { return internalGetFieldAccessorTable().get(this, field); }
            public int getRepeatedFieldCount(Descriptors.FieldDescriptor field) { return internalGetFieldAccessorTable().count(this, field); }
            public object getRepeatedField(Descriptors.FieldDescriptor field, int index) { return internalGetFieldAccessorTable().get(this, field, index); }

            public Builder clear()
            {
                unknownFields = UnknownFieldSet.getDefaultInstance();
                onChanged();
                return this;
            }

            public Builder setUnknownFields(UnknownFieldSet unknownFields)
            {
                this.unknownFields = unknownFields;
                onChanged();
                return this;
            }

            public Builder mergeUnknownFields(UnknownFieldSet unknownFields)
            {
                this.unknownFields = UnknownFieldSet.newBuilder(this.unknownFields).mergeFrom(unknownFields).build();
                onChanged();
                return this;
            }

            /// <summary>Keeps a field that the message does not know; false for an end-group tag.</summary>
            protected bool parseUnknownField(CodedInputStream input, UnknownFieldSet.Builder unknownFields, ExtensionRegistryLite extensionRegistry, int tag)
            {
                return unknownFields.mergeFieldFrom(tag, input);
            }

            /// <summary>After a build the builder is clean: its next change is reported to the parent again.</summary>
            protected void onBuilt()
            {
                if (builderParent != null)
                {
                    clean = true;
                }
            }

            protected void onChanged()
            {
                if (clean && builderParent != null)
                {
                    builderParent.markDirty();
                    clean = false;
                }
            }

            protected bool isClean() { return clean; }

            /// <summary>The parent handed to this builder's nested builders: their changes mark this one changed.</summary>
            protected BuilderParent getParentForChildren() { return this; }

            void BuilderParent.markDirty() { onChanged(); }

            Message MessageOrBuilder.getDefaultInstanceForType() { return (Message)Dispatch.call(this, "getDefaultInstanceForType"); }
            MessageLite MessageLiteOrBuilder.getDefaultInstanceForType() { return (MessageLite)Dispatch.call(this, "getDefaultInstanceForType"); }
        }

        /// <summary>Reaches a message's fields through its generated accessors: has/get + the camel-case field name.</summary>
        public sealed class FieldAccessorTable
        {
            internal readonly Descriptors.Descriptor descriptor;
            private readonly string[] camelCaseNames;

            /// <summary>
            /// Unlike protobuf-java, this table takes no message or builder class. It finds
            /// accessors by name through Dispatch on every call.
            /// </summary>
            public FieldAccessorTable(Descriptors.Descriptor descriptor, string[] camelCaseNames)
            {
                this.descriptor = descriptor;
                this.camelCaseNames = camelCaseNames;
            }

            private string name(Descriptors.FieldDescriptor field)
            {
                if (field.containingType != descriptor)
                {
                    throw new java.lang.IllegalArgumentException("FieldDescriptor does not match message type.");
                }
                return camelCaseNames[field.proto.Index];
            }

            internal bool has(object message, Descriptors.FieldDescriptor field)
            {
                // Here a repeated field counts as set when it has entries. For a repeated field,
                // protobuf-java's hasField throws UnsupportedOperationException.
                return field.proto.IsRepeated ? count(message, field) > 0 : (bool)Dispatch.call(message, "has" + name(field));
            }

            internal object get(object message, Descriptors.FieldDescriptor field)
            {
                return Dispatch.call(message, "get" + name(field) + (field.proto.IsRepeated ? "List" : ""));
            }

            internal object get(object message, Descriptors.FieldDescriptor field, int index)
            {
                return Dispatch.call(message, "get" + name(field), index);
            }

            internal int count(object message, Descriptors.FieldDescriptor field)
            {
                return (int)Dispatch.call(message, "get" + name(field) + "Count");
            }

            internal java.util.Map getAllFields(object message)
            {
                // The map here can be modified and keeps the fields in declaration order.
                // protobuf-java returns an unmodifiable map sorted by field number.
                FieldMap result = new FieldMap();
                foreach (Descriptors.FieldDescriptor field in descriptor.fields)
                {
                    if (has(message, field))
                    {
                        result.Add(field, get(message, field));
                    }
                }
                return result;
            }

            private sealed class FieldMap : Dictionary<Descriptors.FieldDescriptor, object>, java.util.Map
            {
            }
        }
    }

    /// <summary>Calls a generated class's own typed method by its Java name, as IKVM's bridge methods would.</summary>
    internal static class Dispatch
    {
        internal static object call(object target, string name, params object[] args)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == name && accepts(method.GetParameters(), args))
                    {
                        try
                        {
                            return method.Invoke(target, args);
                        }
                        catch (TargetInvocationException e)
                        {
                            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                        }
                    }
                }
            }
            throw new MissingMethodException(target.GetType().FullName, name);
        }

        private static bool accepts(ParameterInfo[] parameters, object[] args)
        {
            if (parameters.Length != args.Length)
            {
                return false;
            }
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == null ? parameters[i].ParameterType.IsValueType : !parameters[i].ParameterType.IsInstanceOfType(args[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
