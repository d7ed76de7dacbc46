// Stand-in for protobuf-java's wire-format classes (CodedInputStream, CodedOutputStream, ByteString,
// UnknownFieldSet) and its exceptions: the Java-named calls are handed on to Google.Protobuf's
// CodedInputStream, CodedOutputStream, ByteString and UnknownFieldSet.
using System.Collections.Generic;
using System.Text;
using GP = Google.Protobuf;

namespace com.google.protobuf
{
    public class ExtensionRegistryLite : java.lang.Object
    {
    }

    /// <summary>
    /// In this stub, ExtensionRegistry holds nothing, unlike protobuf-java's, which has
    /// newInstance, add and getEmptyRegistry; the registries passed to readMessage are only handed
    /// on.
    /// </summary>
    public sealed class ExtensionRegistry : ExtensionRegistryLite
    {
    }

    public class InvalidProtocolBufferException : java.io.IOException
    {
        public InvalidProtocolBufferException(string message) : base(message) { }
    }

    public class UninitializedMessageException : java.lang.Throwable
    {
        public UninitializedMessageException(List<string> missingFields)
            : base("Message missing required fields: " + string.Join(", ", missingFields))
        {
        }

        public InvalidProtocolBufferException asInvalidProtocolBufferException()
        {
            return new InvalidProtocolBufferException(Message);
        }
    }

    public sealed class ByteString : java.lang.Object
    {
        public static readonly ByteString EMPTY = new ByteString(GP.ByteString.Empty);

        internal readonly GP.ByteString value;

        internal ByteString(GP.ByteString value) { this.value = value; }

        public static ByteString copyFromUtf8(string text) { return new ByteString(GP.ByteString.CopyFromUtf8(text)); }

        public string toStringUtf8() { return value.ToStringUtf8(); }
    }

    public static class Internal
    {
        private static readonly Encoding StrictUtf8 = new UTF8Encoding(false, true);

        public static bool isValidUtf8(ByteString byteString)
        {
            try
            {
                StrictUtf8.GetString(byteString.value.ToByteArray());
                return true;
            }
            catch (DecoderFallbackException)
            {
                return false;
            }
        }

        public interface EnumLite
        {
            int getNumber();
        }

        public interface EnumLiteMap
        {
            EnumLite findValueByNumber(int number);
        }
    }

    /// <summary>An enum of a generated message, with descriptors.</summary>
    public interface ProtocolMessageEnum : Internal.EnumLite
    {
    }

    public sealed class CodedInputStream : java.lang.Object
    {
        /// <summary>
        /// Reads go straight to Google.Protobuf, so malformed or truncated input throws
        /// Google.Protobuf.InvalidProtocolBufferException, not this stub's
        /// com.google.protobuf.InvalidProtocolBufferException, which protobuf-java throws.
        /// </summary>
        internal readonly GP.CodedInputStream input;
        private int currentLimit = int.MaxValue;

        internal CodedInputStream(GP.CodedInputStream input) { this.input = input; }

        /// <summary>The next field's tag, or 0 at the end of the input or of the current limit.</summary>
        public int readTag() { return input.Position >= currentLimit ? 0 : (int)input.ReadTag(); }

        public ByteString readBytes() { return new ByteString(input.ReadBytes()); }
        public bool readBool() { return input.ReadBool(); }
        public int readEnum() { return input.ReadEnum(); }
        public int readUInt32() { return (int)input.ReadUInt32(); }
        public long readUInt64() { return (long)input.ReadUInt64(); }
        public long readInt64() { return input.ReadInt64(); }
        public int readFixed32() { return (int)input.ReadFixed32(); }
        public double readDouble() { return input.ReadDouble(); }
        public int readRawVarint32() { return (int)input.ReadUInt32(); }

        /// <summary>Reads a length-delimited field into builder, through that builder's mergeFrom.</summary>
        public void readMessage(MessageLite.Builder builder, ExtensionRegistryLite extensionRegistry)
        {
            // The nested message is parsed from a new stream over its copied bytes, so no nesting
            // depth is counted here, unlike protobuf-java, which throws once messages nest past
            // its recursion limit (100 by default).
            Dispatch.call(builder, "mergeFrom", new CodedInputStream(input.ReadBytes().CreateCodedInput()), extensionRegistry);
        }

        /// <summary>Ends the input byteLimit bytes from here; returns the limit to give back to popLimit.</summary>
        public int pushLimit(int byteLimit)
        {
            // No check is made here, unlike protobuf-java, which throws when byteLimit is negative
            // or reaches past the current limit; the limit here also stops only readTag, while
            // protobuf-java fails any read that crosses it.
            int oldLimit = currentLimit;
            currentLimit = (int)input.Position + byteLimit;
            return oldLimit;
        }

        public void popLimit(int oldLimit) { currentLimit = oldLimit; }

        public int getBytesUntilLimit() { return currentLimit == int.MaxValue ? -1 : currentLimit - (int)input.Position; }
    }

    public sealed class CodedOutputStream : java.lang.Object
    {
        private readonly GP.CodedOutputStream output;

        internal CodedOutputStream(GP.CodedOutputStream output) { this.output = output; }

        private static int tag(int fieldNumber) { return GP.CodedOutputStream.ComputeTagSize(fieldNumber); }

        public static int computeBytesSize(int fieldNumber, ByteString value) { return tag(fieldNumber) + GP.CodedOutputStream.ComputeBytesSize(value.value); }
        public static int computeBoolSize(int fieldNumber, bool value) { return tag(fieldNumber) + 1; }
        public static int computeEnumSize(int fieldNumber, int value) { return tag(fieldNumber) + GP.CodedOutputStream.ComputeEnumSize(value); }
        public static int computeUInt32Size(int fieldNumber, int value) { return tag(fieldNumber) + GP.CodedOutputStream.ComputeUInt32Size((uint)value); }
        public static int computeUInt64Size(int fieldNumber, long value) { return tag(fieldNumber) + GP.CodedOutputStream.ComputeUInt64Size((ulong)value); }
        public static int computeInt64Size(int fieldNumber, long value) { return tag(fieldNumber) + GP.CodedOutputStream.ComputeInt64Size(value); }
        public static int computeFixed32Size(int fieldNumber, int value) { return tag(fieldNumber) + 4; }
        public static int computeDoubleSize(int fieldNumber, double value) { return tag(fieldNumber) + 8; }

        public static int computeMessageSize(int fieldNumber, MessageLite value)
        {
            return tag(fieldNumber) + GP.CodedOutputStream.ComputeLengthSize(value.getSerializedSize()) + value.getSerializedSize();
        }

        private void writeTag(int fieldNumber, GP.WireFormat.WireType type) { output.WriteTag(fieldNumber, type); }

        public void writeBytes(int fieldNumber, ByteString value) { writeTag(fieldNumber, GP.WireFormat.WireType.LengthDelimited); output.WriteBytes(value.value); }
        public void writeBool(int fieldNumber, bool value) { writeTag(fieldNumber, GP.WireFormat.WireType.Varint); output.WriteBool(value); }
        public void writeEnum(int fieldNumber, int value) { writeTag(fieldNumber, GP.WireFormat.WireType.Varint); output.WriteEnum(value); }
        public void writeUInt32(int fieldNumber, int value) { writeTag(fieldNumber, GP.WireFormat.WireType.Varint); output.WriteUInt32((uint)value); }
        public void writeUInt64(int fieldNumber, long value) { writeTag(fieldNumber, GP.WireFormat.WireType.Varint); output.WriteUInt64((ulong)value); }
        public void writeInt64(int fieldNumber, long value) { writeTag(fieldNumber, GP.WireFormat.WireType.Varint); output.WriteInt64(value); }
        public void writeFixed32(int fieldNumber, int value) { writeTag(fieldNumber, GP.WireFormat.WireType.Fixed32); output.WriteFixed32((uint)value); }
        public void writeDouble(int fieldNumber, double value) { writeTag(fieldNumber, GP.WireFormat.WireType.Fixed64); output.WriteDouble(value); }

        public void writeMessage(int fieldNumber, MessageLite value)
        {
            writeTag(fieldNumber, GP.WireFormat.WireType.LengthDelimited);
            output.WriteLength(value.getSerializedSize());
            value.writeTo(this);
        }

        internal void writeUnknownFields(GP.UnknownFieldSet fields) { fields?.WriteTo(output); }
    }

    /// <summary>The fields a parse did not know, kept so that they are written out again.</summary>
    public sealed class UnknownFieldSet : java.lang.Object
    {
        private static readonly UnknownFieldSet DefaultInstance = new UnknownFieldSet(null);

        private readonly GP.UnknownFieldSet fields;

        private UnknownFieldSet(GP.UnknownFieldSet fields) { this.fields = fields; }

        public static UnknownFieldSet getDefaultInstance() { return DefaultInstance; }

        public static Builder newBuilder(UnknownFieldSet copyFrom) { return new Builder().mergeFrom(copyFrom); }

        public int getSerializedSize() { return fields == null ? 0 : fields.CalculateSize(); }

        public void writeTo(CodedOutputStream output) { output.writeUnknownFields(fields); }

        public sealed class Builder : java.lang.Object
        {
            private GP.UnknownFieldSet fields;

            internal Builder() { }

            public UnknownFieldSet build() { return new UnknownFieldSet(GP.UnknownFieldSet.Clone(fields)); }

            public Builder mergeFrom(UnknownFieldSet other)
            {
                fields = GP.UnknownFieldSet.MergeFrom(fields, other.fields);
                return this;
            }

            /// <summary>Adds a varint field, as a parse keeps an enum number that the enum does not know.</summary>
            public Builder mergeVarintField(int number, int value)
            {
                byte[] data = new byte[GP.CodedOutputStream.ComputeTagSize(number) + GP.CodedOutputStream.ComputeInt32Size(value)];
                GP.CodedOutputStream output = new GP.CodedOutputStream(data);
                output.WriteTag(number, GP.WireFormat.WireType.Varint);
                output.WriteInt32(value);
                output.Flush();
                GP.CodedInputStream input = new GP.CodedInputStream(data);
                input.ReadTag();
                fields = GP.UnknownFieldSet.MergeFieldFrom(fields, input);
                return this;
            }

            /// <summary>Reads the field whose tag was just read; false for an end-group tag.</summary>
            internal bool mergeFieldFrom(int tag, CodedInputStream input)
            {
                if (GP.WireFormat.GetTagWireType((uint)tag) == GP.WireFormat.WireType.EndGroup)
                {
                    return false;
                }
                fields = GP.UnknownFieldSet.MergeFieldFrom(fields, input.input);
                return true;
            }
        }
    }
}
