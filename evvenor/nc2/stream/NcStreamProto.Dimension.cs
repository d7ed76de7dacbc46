/*
 * Declares the protobuf message for one dimension, with an optional name, length, unlimited flag,
 * variable-length flag and private flag, plus Java-interface forwarding for the sibling Group
 * builder. Each of the five fields has a presence bit in bitField0_ and is written under field
 * numbers 1 to 5, in that order, followed by any unknown fields. The name is stored either as a
 * string or as UTF-8 bytes, and getName and getNameBytes swap between the two forms on demand.
 * Serialized size and the initialization check are each computed once and memoized, with -1
 * meaning not yet computed. Every parse entry point fills a fresh Builder and finishes with
 * Builder.buildParsed.
 */
using com.google.protobuf;
using IKVM.Attributes;
using java.io;
using java.util;
using System.Runtime.CompilerServices;
using Descriptor = com.google.protobuf.Descriptors.Descriptor;
using FieldAccessorTable = com.google.protobuf.GeneratedMessage.FieldAccessorTable;
using FieldDescriptor = com.google.protobuf.Descriptors.FieldDescriptor;

namespace evvenor.nc2.stream
{
    public sealed partial class NcStreamProto : java.lang.Object
    {

        public sealed partial class Group : GeneratedMessage, MessageOrBuilder, MessageLiteOrBuilder, NcStreamProto.GroupOrBuilder
        {

            public sealed partial class Builder : GeneratedMessage.Builder, MessageOrBuilder, MessageLiteOrBuilder, NcStreamProto.GroupOrBuilder
            {

                /// <summary>
                /// Each explicit interface member below forwards to the builder's public method of
                /// the same name, so callers typed as the protobuf interfaces reach the class's own
                /// implementation. Inside an explicit implementation the simple name binds to the
                /// public member and not back to the interface member, so the call does not
                /// recurse.
                /// </summary>
                [HideFromJava]
                Message MessageOrBuilder.getDefaultInstanceForType()
                {
                    return getDefaultInstanceForType();
                }

                [HideFromJava]
                Map MessageOrBuilder.getAllFields()
                {
                    return getAllFields();
                }

                [HideFromJava]
                bool com.google.protobuf.MessageOrBuilder.hasField(FieldDescriptor field)
                {
                    return hasField(field);
                }

                [HideFromJava]
                object com.google.protobuf.MessageOrBuilder.getField(FieldDescriptor field)
                {
                    return getField(field);
                }

                [HideFromJava]
                int com.google.protobuf.MessageOrBuilder.getRepeatedFieldCount(FieldDescriptor field)
                {
                    return getRepeatedFieldCount(field);
                }

                [HideFromJava]
                object com.google.protobuf.MessageOrBuilder.getRepeatedField(FieldDescriptor field, int index)
                {
                    return getRepeatedField(field, index);
                }

                [HideFromJava]
                UnknownFieldSet com.google.protobuf.MessageOrBuilder.getUnknownFields()
                {
                    return getUnknownFields();
                }

                [HideFromJava]
                MessageLite com.google.protobuf.MessageLiteOrBuilder.getDefaultInstanceForType()
                {
                    return getDefaultInstanceForType();
                }
            }
        }

        [System.Serializable]
        [SourceFile("NcStreamProto.java")]
        [InnerClass((string)null, Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        [Implements(new string[] { "evvenor.nc2.stream.NcStreamProto$DimensionOrBuilder" })]
        public sealed partial class Dimension : GeneratedMessage, MessageOrBuilder, MessageLiteOrBuilder, NcStreamProto.DimensionOrBuilder
        {

            // Shared empty message returned by both getDefaultInstance and
            // getDefaultInstanceForType.
            [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
            private static NcStreamProto.Dimension defaultInstance;
            // Presence mask: bit 1 marks the name, 2 the length, 4 isUnlimited, 8 isVlen and 16
            // isPrivate, matching field numbers 1 to 5 in order. getSerializedSize, writeTo and
            // the has methods all read these bits.
            private int bitField0_;
            public const int NAME_FIELD_NUMBER = 1;
            // Holds either a string or a ByteString. getName may replace bytes with the decoded
            // string, and getNameBytes replaces a string with its encoded bytes.
            private object name_;
            public const int LENGTH_FIELD_NUMBER = 2;
            private long length_;
            public const int ISUNLIMITED_FIELD_NUMBER = 3;
            private bool isUnlimited_;
            public const int ISVLEN_FIELD_NUMBER = 4;
            private bool isVlen_;
            public const int ISPRIVATE_FIELD_NUMBER = 5;
            private bool isPrivate_;
            // Stored as a byte, so -1 is kept as 255 and isInitialized casts it back to sbyte to
            // read it as -1.
            private byte memoizedIsInitialized;
            // Cached result of getSerializedSize, where -1 means it has not been computed yet.
            private int memoizedSerializedSize;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(1224)]
            public static NcStreamProto.Dimension.Builder newBuilder()
            {
                return NcStreamProto.Dimension.Builder.create();
            }

            // Decoded text is cached back into name_ only when the bytes are valid UTF-8. Invalid
            // bytes stay as the ByteString, so the exact original bytes are written back on
            // serialization, while each call decodes them again.
            [LineNumberTable(new byte[] { 163, 137, 103, 104, 135, 135, 103, 104, 135 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public string getName()
            {
                object nameRef = name_;
                if (nameRef is string)
                {
                    return (string)nameRef;
                }
                ByteString bytes = (ByteString)nameRef;
                string text = bytes.toStringUtf8();
                if (Internal.isValidUtf8(bytes))
                {
                    name_ = text;
                }
                return text;
            }

            public long getLength()
            {
                return length_;
            }

            public bool getIsPrivate()
            {
                return isPrivate_;
            }

            public bool getIsUnlimited()
            {
                return isUnlimited_;
            }

            public bool getIsVlen()
            {
                return isVlen_;
            }

            // Field values come through the base constructor from the builder; this constructor
            // only resets both memo caches to their not-computed marker.
            [LineNumberTable(new byte[] { 163, 106, 233, 160, 103, 231, 94, 231, 159, 124 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            private Dimension(NcStreamProto.Dimension.Builder builder)
                : base(builder)
            {
                memoizedIsInitialized = unchecked((byte)-1);
                memoizedSerializedSize = -1;
            }

            // Adds the encoded size of each field whose presence bit is set, then the unknown
            // fields, and caches the total. For example, name "x" and length 3 give 3 bytes for
            // the name (tag, length prefix and one byte) plus 2 for the length (tag and one varint
            // byte), 5 in total before unknown fields. A bool field set to either value adds 2
            // bytes. Because the cache is never cleared, the instance is assumed not to change
            // after its first call.
            [LineNumberTable(new byte[] { 163, 241, 103, 134, 98, 107, 175, 107, 175, 107, 
        175, 107, 175, 109, 175, 110, 103 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override int getSerializedSize()
            {
                int size = memoizedSerializedSize;
                if (size != -1)
                {
                    return size;
                }
                size = 0;
                if ((bitField0_ & 1) == 1)
                {
                    size += CodedOutputStream.computeBytesSize(1, getNameBytes());
                }
                if ((bitField0_ & 2) == 2)
                {
                    size += CodedOutputStream.computeUInt64Size(2, length_);
                }
                if ((bitField0_ & 4) == 4)
                {
                    size += CodedOutputStream.computeBoolSize(3, isUnlimited_);
                }
                if ((bitField0_ & 8) == 8)
                {
                    size += CodedOutputStream.computeBoolSize(4, isVlen_);
                }
                if ((bitField0_ & 16) == 16)
                {
                    size += CodedOutputStream.computeBoolSize(5, isPrivate_);
                }
                size = size + base.getUnknownFields().getSerializedSize();
                memoizedSerializedSize = size;
                return size;
            }

            // Encodes a string name once and stores the bytes in name_, so later size and write
            // calls reuse them. A following getName call then decodes those bytes again.
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 163, 151, 103, 104, 140, 103, 130 })]
            private ByteString getNameBytes()
            {
                object nameRef = name_;
                if (nameRef is string)
                {
                    ByteString bytes = ByteString.copyFromUtf8((string)nameRef);
                    name_ = bytes;
                    return bytes;
                }
                return (ByteString)nameRef;
            }

            // Copies the prototype's fields into a new builder through mergeFrom, so the result
            // starts as an editable copy of it.
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(1227)]
            public static NcStreamProto.Dimension.Builder newBuilder(NcStreamProto.Dimension prototype)
            {
                return newBuilder().mergeFrom(prototype);
            }

            // Builder tied to the given parent; the second constructor argument is passed as null.
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 164, 96, 104 })]
            protected internal NcStreamProto.Dimension.Builder newBuilderForType(GeneratedMessage.BuilderParent parent)
            {
                return new NcStreamProto.Dimension.Builder(parent, null);
            }

            // Editable copy of this message; changes to the builder do not alter this instance.
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(1229)]
            public NcStreamProto.Dimension.Builder toBuilder()
            {
                return newBuilder(this);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(1225)]
            public NcStreamProto.Dimension.Builder newBuilderForType()
            {
                return newBuilder();
            }

            public NcStreamProto.Dimension getDefaultInstanceForType()
            {
                return defaultInstance;
            }

            // The noInit argument is not read; only the two memo caches are reset, and no builder
            // is passed to the base class.
            [LineNumberTable(new byte[] { 163, 108, 232, 160, 101, 231, 94, 231, 159, 125 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            private Dimension(bool noInit)
            {
                memoizedIsInitialized = unchecked((byte)-1);
                memoizedSerializedSize = -1;
            }

            // Resets every field to its protobuf default: an empty name, zero length and all three
            // flags false. The presence bits in bitField0_ are left untouched.
            private void initFields()
            {
                name_ = "";
                length_ = 0L;
                isUnlimited_ = false;
                isVlen_ = false;
                isPrivate_ = false;
            }

            public static NcStreamProto.Dimension getDefaultInstance()
            {
                return defaultInstance;
            }

            [LineNumberTable(1003)]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static Descriptor getDescriptor()
            {
                return NcStreamProto.getDimensionDescriptor();
            }

            // Gives the reflection-based accessors used by the base message class their table for
            // this type.
            [LineNumberTable(1008)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected internal override FieldAccessorTable internalGetFieldAccessorTable()
            {
                return NcStreamProto.getDimensionFieldAccessorTable();
            }

            public bool hasName()
            {
                return (bitField0_ & 1) == 1;
            }

            public bool hasLength()
            {
                return (bitField0_ & 2) == 2;
            }

            public bool hasIsUnlimited()
            {
                return (bitField0_ & 4) == 4;
            }

            public bool hasIsVlen()
            {
                return (bitField0_ & 8) == 8;
            }

            public bool hasIsPrivate()
            {
                return (bitField0_ & 16) == 16;
            }

            // Dimension has no required fields, so the check reduces to storing 1 on the first
            // call; every call returns true.
            public sealed override bool isInitialized()
            {
                int memoized = (sbyte)memoizedIsInitialized;
                if (memoized != -1)
                {
                    return memoized == 1;
                }
                memoizedIsInitialized = 1;
                return true;
            }

            // Writes the fields in ascending field-number order, each only when its presence bit
            // is set, and appends unknown fields last. The size is computed first so the memo
            // cache is filled before writing; its value is not used here. A stream failure
            // surfaces as an IOException.
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 163, 220, 103, 107, 141, 107, 141, 107, 141, 107, 
        141, 109, 141, 108 })]
            [Throws(new string[] { "java.io.IOException" })]
            public override void writeTo(CodedOutputStream output)
            {
                getSerializedSize();
                if ((bitField0_ & 1) == 1)
                {
                    output.writeBytes(1, getNameBytes());
                }
                if ((bitField0_ & 2) == 2)
                {
                    output.writeUInt64(2, length_);
                }
                if ((bitField0_ & 4) == 4)
                {
                    output.writeBool(3, isUnlimited_);
                }
                if ((bitField0_ & 8) == 8)
                {
                    output.writeBool(4, isVlen_);
                }
                if ((bitField0_ & 16) == 16)
                {
                    output.writeBool(5, isPrivate_);
                }
                base.getUnknownFields().writeTo(output);
            }

            // Hands Java serialization over to the base class's replacement object.
            [Throws(new string[] { "java.io.ObjectStreamException" })]
            [LineNumberTable(1154)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected internal override object writeReplace()
            {
                return base.writeReplace();
            }

            // The builder is cast to AbstractMessage.Builder to reach the inherited mergeFrom
            // overload, whose result is cast back before buildParsed turns it into a message.
            // Malformed input raises InvalidProtocolBufferException.
            [LineNumberTable(1160)]
            [Throws(new string[] { "com.google.protobuf.InvalidProtocolBufferException" })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static NcStreamProto.Dimension parseFrom(ByteString data)
            {
                return NcStreamProto.Dimension.Builder.buildParsed((NcStreamProto.Dimension.Builder)((AbstractMessage.Builder)newBuilder()).mergeFrom(data));
            }

            // Same path as the single-argument form, with the registry used to resolve extensions
            // while parsing.
            [LineNumberTable(1166)]
            [Throws(new string[] { "com.google.protobuf.InvalidProtocolBufferException" })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static NcStreamProto.Dimension parseFrom(ByteString data, ExtensionRegistryLite extensionRegistry)
            {
                return NcStreamProto.Dimension.Builder.buildParsed((NcStreamProto.Dimension.Builder)((AbstractMessage.Builder)newBuilder()).mergeFrom(data, extensionRegistry));
            }

            // Parses a complete message held in the byte array through a fresh builder.
            [LineNumberTable(1171)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            [Throws(new string[] { "com.google.protobuf.InvalidProtocolBufferException" })]
            public static NcStreamProto.Dimension parseFrom(byte[] data)
            {
                return NcStreamProto.Dimension.Builder.buildParsed((NcStreamProto.Dimension.Builder)((AbstractMessage.Builder)newBuilder()).mergeFrom(data));
            }

            // Byte-array parse that also resolves extensions with the given registry.
            [LineNumberTable(1177)]
            [Throws(new string[] { "com.google.protobuf.InvalidProtocolBufferException" })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static NcStreamProto.Dimension parseFrom(byte[] data, ExtensionRegistryLite extensionRegistry)
            {
                return NcStreamProto.Dimension.Builder.buildParsed((NcStreamProto.Dimension.Builder)((AbstractMessage.Builder)newBuilder()).mergeFrom(data, extensionRegistry));
            }

            // Reads the stream as one undelimited message, so it consumes input up to the end of
            // the stream.
            [LineNumberTable(1182)]
            [Throws(new string[] { "java.io.IOException" })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static NcStreamProto.Dimension parseFrom(InputStream input)
            {
                return NcStreamProto.Dimension.Builder.buildParsed((NcStreamProto.Dimension.Builder)((AbstractMessage.Builder)newBuilder()).mergeFrom(input));
            }

            // Stream parse that also resolves extensions with the given registry; it likewise
            // reads to the end of the stream.
            [LineNumberTable(1188)]
            [Throws(new string[] { "java.io.IOException" })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static NcStreamProto.Dimension parseFrom(InputStream input, ExtensionRegistryLite extensionRegistry)
            {
                return NcStreamProto.Dimension.Builder.buildParsed((NcStreamProto.Dimension.Builder)((AbstractMessage.Builder)newBuilder()).mergeFrom(input, extensionRegistry));
            }

            // Reads one length-prefixed message, so several can be read from the same stream one
            // after another. Returns null when mergeDelimitedFrom reports that no message was
            // available, such as at the end of the stream, instead of building an empty message.
            [Throws(new string[] { "java.io.IOException" })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 164, 55, 102, 105, 137 })]
            public static NcStreamProto.Dimension parseDelimitedFrom(InputStream input)
            {
                NcStreamProto.Dimension.Builder builder = newBuilder();
                if (((AbstractMessage.Builder)builder).mergeDelimitedFrom(input))
                {
                    return NcStreamProto.Dimension.Builder.buildParsed(builder);
                }
                return null;
            }

            // Length-prefixed read with extension resolution; it also returns null when no message
            // was read.
            [Throws(new string[] { "java.io.IOException" })]
            [LineNumberTable(new byte[] { 164, 66, 102, 106, 137 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static NcStreamProto.Dimension parseDelimitedFrom(InputStream input, ExtensionRegistryLite extensionRegistry)
            {
                NcStreamProto.Dimension.Builder builder = newBuilder();
                if (((AbstractMessage.Builder)builder).mergeDelimitedFrom(input, extensionRegistry))
                {
                    return NcStreamProto.Dimension.Builder.buildParsed(builder);
                }
                return null;
            }

            // Parses from an already-open coded stream using the same cast-and-build path as the
            // other overloads.
            [Throws(new string[] { "java.io.IOException" })]
            [LineNumberTable(1214)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static NcStreamProto.Dimension parseFrom(CodedInputStream input)
            {
                return NcStreamProto.Dimension.Builder.buildParsed((NcStreamProto.Dimension.Builder)((AbstractMessage.Builder)newBuilder()).mergeFrom(input));
            }

            // Calls the builder's own mergeFrom overload directly, so no casts are needed before
            // buildParsed.
            [LineNumberTable(1220)]
            [Throws(new string[] { "java.io.IOException" })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static NcStreamProto.Dimension parseFrom(CodedInputStream input, ExtensionRegistryLite extensionRegistry)
            {
                return NcStreamProto.Dimension.Builder.buildParsed(newBuilder().mergeFrom(input, extensionRegistry));
            }
        }
    }
}
