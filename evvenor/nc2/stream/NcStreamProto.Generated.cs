/*
 * Defines the ncStream protobuf messages: Attribute, Dimension, Variable, Structure, EnumTypedef,
 * Group, Error, Data and Section, plus their enums and builders. The static constructor turns the
 * embedded descriptor chunks into a file descriptor. NcStreamDescriptorAssigner then stores each
 * message's descriptor and field accessor table in the static fields, and the message classes read
 * them back through the get*Descriptor and get*FieldAccessorTable accessors. Each message has a
 * Builder that gathers fields and presence bits, reads them from a CodedInputStream in a tag loop,
 * and hands them to an immutable message through buildPartial. Messages write their fields in
 * field-number order and cache their computed size. Any descriptor or accessor table read before
 * the static constructor has run is null.
 */
using com.google.protobuf;
using java.util;
using evvenor;

namespace evvenor.nc2.stream
{
	/// <summary>
	/// The generated halves of NcStreamProto that the other files use but do not hold: the file descriptor and its
	/// assigner, the message and builder parts (fields, wire reading and writing, building), the enums and the
	/// OrBuilder interfaces. Field numbers and presence bits follow the other halves.
	/// </summary>
	public sealed partial class NcStreamProto : java.lang.Object
	{
		/// <summary>
		/// Holds the file descriptor. assignDescriptors sets it while the static constructor runs,
		/// and getDescriptor returns it.
		/// </summary>
		internal static Descriptors.FileDescriptor descriptor;
		/// <summary>
		/// Descriptor and accessor-table fields come in pairs per message. assignDescriptors fills
		/// them by message index, and the message classes reach them through the accessors below or
		/// directly.
		/// </summary>
		internal static Descriptors.Descriptor internal_static_evvenor_nc2_stream_Attribute_descriptor;
		internal static GeneratedMessage.FieldAccessorTable internal_static_evvenor_nc2_stream_Attribute_fieldAccessorTable;
		internal static Descriptors.Descriptor internal_static_evvenor_nc2_stream_Dimension_descriptor;
		internal static GeneratedMessage.FieldAccessorTable internal_static_evvenor_nc2_stream_Dimension_fieldAccessorTable;
		internal static Descriptors.Descriptor internal_static_evvenor_nc2_stream_Variable_descriptor;
		internal static GeneratedMessage.FieldAccessorTable internal_static_evvenor_nc2_stream_Variable_fieldAccessorTable;
		/// <summary>
		/// Structure, EnumTypedef, Group and Section keep only an accessor table here.
		/// assignDescriptors discards their descriptors with out _, so these classes use the table
		/// alone.
		/// </summary>
		internal static GeneratedMessage.FieldAccessorTable internal_static_evvenor_nc2_stream_Structure_fieldAccessorTable;
		internal static GeneratedMessage.FieldAccessorTable internal_static_evvenor_nc2_stream_EnumTypedef_fieldAccessorTable;
		internal static GeneratedMessage.FieldAccessorTable internal_static_evvenor_nc2_stream_Group_fieldAccessorTable;
		internal static Descriptors.Descriptor internal_static_evvenor_nc2_stream_Error_descriptor;
		internal static GeneratedMessage.FieldAccessorTable internal_static_evvenor_nc2_stream_Error_fieldAccessorTable;
		internal static Descriptors.Descriptor internal_static_evvenor_nc2_stream_Data_descriptor;
		internal static GeneratedMessage.FieldAccessorTable internal_static_evvenor_nc2_stream_Data_fieldAccessorTable;
		internal static GeneratedMessage.FieldAccessorTable internal_static_evvenor_nc2_stream_Section_fieldAccessorTable;

		/// <summary>
		/// Runs once, before any static member of NcStreamProto is used. That makes it the point
		/// where every descriptor and accessor-table field gets its value.
		/// </summary>
		static NcStreamProto()
		{
			// Serialized FileDescriptorProto of ncStream.proto, one char per byte.
			string[] descriptorData = new string[]
			{
				"\n!evvenor/nc2/stream/ncStream.proto\u0012\u0008ncstream\"\u00BE\u0001\n\u0009Attribute\u0012\u000C\n\u0004name\u0018\u0001 \u0002(\u0009\u0012&\n\u0004type\u0018\u0002 \u0002(\u000E2\u0018.ncstream.Attribute.Type\u0012\u000B\n\u0003len\u0018\u0003 \u0002(\u000D\u0012\u000C\n\u0004data\u0018\u0004 \u0001(\u000C\u0012\u000D\n\u0005sdata\u0018\u0005 \u0003(\u0009\"Q\n\u0004Type\u0012\n\n\u0006STRIN",
				"G\u0010\u0000\u0012\u0008\n\u0004BYTE\u0010\u0001\u0012\u0009\n\u0005SHORT\u0010\u0002\u0012\u0007\n\u0003INT\u0010\u0003\u0012\u0008\n\u0004LONG\u0010\u0004\u0012\u0009\n\u0005FLOAT\u0010\u0005\u0012\n\n\u0006DOUBLE\u0010\u0006\"a\n\u0009Dimension\u0012\u000C\n\u0004name\u0018\u0001 \u0001(\u0009\u0012\u000E\n\u0006length\u0018\u0002 \u0001(\u0004\u0012\u0013\n\u000BisUnlimited\u0018\u0003 \u0001(\u0008\u0012\u000E\n\u0006isVle",
				"n\u0018\u0004 \u0001(\u0008\u0012\u0011\n\u0009isPrivate\u0018\u0005 \u0001(\u0008\"\u00C9\u0001\n\u0008Variable\u0012\u000C\n\u0004name\u0018\u0001 \u0002(\u0009\u0012$\n\u0008dataType\u0018\u0002 \u0002(\u000E2\u0012.ncstream.DataType\u0012\"\n\u0005shape\u0018\u0003 \u0003(\u000B2\u0013.ncstream.Dimension\u0012!\n\u0004atts\u0018\u0004 \u0003(\u000B2\u0013.ncstream.Attribute\u0012",
				"\u0010\n\u0008unsigned\u0018\u0005 \u0001(\u0008\u0012\u000C\n\u0004data\u0018\u0006 \u0001(\u000C\u0012\u0010\n\u0008enumType\u0018\u0007 \u0001(\u0009\u0012\u0010\n\u0008dimIndex\u0018\u0008 \u0003(\u000D\"v\n\u0009Structure\u0012!\n\u0004atts\u0018\u0004 \u0003(\u000B2\u0013.ncstream.Attribute\u0012 \n\u0004vars\u0018\u0005 \u0003(\u000B2\u0012.ncstream.Variable\u0012$\n\u0007structs\u0018\u0006 \u0003(\u000B2\u0013.ncstream",
				".Structure\"\u000D\n\u000BEnumTypedef\"\u00EE\u0001\n\u0005Group\u0012\u000C\n\u0004name\u0018\u0001 \u0001(\u0009\u0012!\n\u0004dims\u0018\u0002 \u0003(\u000B2\u0013.ncstream.Dimension\u0012 \n\u0004vars\u0018\u0003 \u0003(\u000B2\u0012.ncstream.Variable\u0012$\n\u0007structs\u0018\u0004 \u0003(\u000B2\u0013.ncstream.Structure\u0012!\n\u0004atts\u0018\u0005 \u0003(\u000B2\u0013.ncstream.Attribute\u0012\u001F\n\u0006groups\u0018\u0006 ",
				"\u0003(\u000B2\u000F.ncstream.Group\u0012(\n\u0009enumTypes\u0018\u0007 \u0003(\u000B2\u0015.ncstream.EnumTypedef\"\u0018\n\u0005Error\u0012\u000F\n\u0007message\u0018\u0001 \u0002(\u0009\"\u00BD\u0001\n\u0004Data\u0012\u000F\n\u0007varName\u0018\u0001 \u0002(\u0009\u0012$\n\u0008dataType\u0018\u0002 \u0002(\u000E2\u0012.ncstream.DataType\u0012\"\n\u0007sect",
				"ion\u0018\u0003 \u0001(\u000B2\u0011.ncstream.Section\u0012\u0014\n\u0006bigend\u0018\u0004 \u0001(\u0008:\u0004true\u0012\u000F\n\u0007version\u0018\u0005 \u0001(\u000D\u0012$\n\u0008compress\u0018\u0006 \u0001(\u000E2\u0012.ncstream.Compress\u0012\u000D\n\u0005crc32\u0018\u0007 \u0001(\u0007\"\u0009\n\u0007Section*\u00A9\u0001\n\u0008DataType\u0012\u0008\n\u0004CHAR\u0010\u0000\u0012\u0008\n\u0004BYTE\u0010\u0001\u0012\u0009\n\u0005SHORT\u0010\u0002\u0012\u0007\n\u0003INT\u0010\u0003\u0012\u0008\n\u0004LONG\u0010\u0004\u0012\u0009\n\u0005FLOAT\u0010\u0005\u0012\n\n\u0006DOUBLE\u0010\u0006\u0012\n\n\u0006STRING\u0010\u0007\u0012\u000D\n\u0009STRUCTURE\u0010\u0008\u0012\u000C\n\u0008SEQUENCE\u0010\u0009\u0012\u0009\n\u0005ENUM1\u0010\n\u0012\u0009\n\u0005ENUM2\u0010\u000B\u0012\u0009\n\u0005ENUM4\u0010\u000C\u0012\n\n\u0006OPAQUE\u0010\u000D*\u0014\n\u0008Compress\u0012\u0008\n\u0004NONE\u0010\u0000"
			};
			// The empty array means the file depends on no other descriptor file. The library call
			// joins and parses the chunks, then calls back into
			// NcStreamDescriptorAssigner.assignDescriptors with the finished file descriptor.
			Descriptors.FileDescriptor.internalBuildGeneratedFileFrom(descriptorData, new Descriptors.FileDescriptor[0], new NcStreamDescriptorAssigner());
		}

		/// <summary>
		/// Returns the descriptor stored by assignDescriptors, so it only has a value once the
		/// static constructor has finished.
		/// </summary>
		public static Descriptors.FileDescriptor getDescriptor() { return descriptor; }

		/// <summary>
		/// These accessors let the nested message classes read the static fields of the outer
		/// class. Each returns whatever assignDescriptors stored, in pairs of descriptor and field
		/// accessor table.
		/// </summary>
		internal static Descriptors.Descriptor getAttributeDescriptor() { return internal_static_evvenor_nc2_stream_Attribute_descriptor; }
		internal static GeneratedMessage.FieldAccessorTable getAttributeFieldAccessorTable() { return internal_static_evvenor_nc2_stream_Attribute_fieldAccessorTable; }
		internal static Descriptors.Descriptor getDimensionDescriptor() { return internal_static_evvenor_nc2_stream_Dimension_descriptor; }
		internal static GeneratedMessage.FieldAccessorTable getDimensionFieldAccessorTable() { return internal_static_evvenor_nc2_stream_Dimension_fieldAccessorTable; }
		internal static Descriptors.Descriptor getVariableDescriptor() { return internal_static_evvenor_nc2_stream_Variable_descriptor; }
		internal static GeneratedMessage.FieldAccessorTable getVariableFieldAccessorTable() { return internal_static_evvenor_nc2_stream_Variable_fieldAccessorTable; }
		internal static Descriptors.Descriptor getErrorDescriptor() { return internal_static_evvenor_nc2_stream_Error_descriptor; }
		internal static GeneratedMessage.FieldAccessorTable getErrorFieldAccessorTable() { return internal_static_evvenor_nc2_stream_Error_fieldAccessorTable; }

		/// <summary>
		/// These marker interfaces add no members. A message and its Builder both implement the
		/// same one, so code can accept either through one type.
		/// </summary>
		public interface AttributeOrBuilder : MessageOrBuilder, MessageLiteOrBuilder { }
		public interface DimensionOrBuilder : MessageOrBuilder, MessageLiteOrBuilder { }
		public interface VariableOrBuilder : MessageOrBuilder, MessageLiteOrBuilder { }
		public interface StructureOrBuilder : MessageOrBuilder, MessageLiteOrBuilder { }
		public interface EnumTypedefOrBuilder : MessageOrBuilder, MessageLiteOrBuilder { }
		public interface GroupOrBuilder : MessageOrBuilder, MessageLiteOrBuilder { }
		public interface ErrorOrBuilder : MessageOrBuilder, MessageLiteOrBuilder { }
		public interface DataOrBuilder : MessageOrBuilder, MessageLiteOrBuilder { }
		public interface SectionOrBuilder : MessageOrBuilder, MessageLiteOrBuilder { }

		/// <summary>Data type of a variable or of data, as the ncStream format numbers them.</summary>
		public sealed class DataType : java.lang.Enum, Internal.EnumLite
		{
			/// <summary>
			/// Each constant passes the same number as ordinal and wire value. valueOf depends on
			/// that to index enumValues directly by wire number.
			/// </summary>
			public static readonly DataType CHAR = new DataType("CHAR", 0, 0);
			public static readonly DataType BYTE = new DataType("BYTE", 1, 1);
			public static readonly DataType SHORT = new DataType("SHORT", 2, 2);
			public static readonly DataType INT = new DataType("INT", 3, 3);
			public static readonly DataType LONG = new DataType("LONG", 4, 4);
			public static readonly DataType FLOAT = new DataType("FLOAT", 5, 5);
			public static readonly DataType DOUBLE = new DataType("DOUBLE", 6, 6);
			public static readonly DataType STRING = new DataType("STRING", 7, 7);
			public static readonly DataType STRUCTURE = new DataType("STRUCTURE", 8, 8);
			public static readonly DataType SEQUENCE = new DataType("SEQUENCE", 9, 9);
			public static readonly DataType ENUM1 = new DataType("ENUM1", 10, 10);
			public static readonly DataType ENUM2 = new DataType("ENUM2", 11, 11);
			public static readonly DataType ENUM4 = new DataType("ENUM4", 12, 12);
			public static readonly DataType OPAQUE = new DataType("OPAQUE", 13, 13);
			/// <summary>
			/// The array order must match the wire numbers: enumValues[n].getNumber() has to equal
			/// n. For example, valueOf(7) gives STRING, while valueOf(14) and valueOf(-1) fail the
			/// range test and give null.
			/// </summary>
			private static readonly DataType[] enumValues = { CHAR, BYTE, SHORT, INT, LONG, FLOAT, DOUBLE, STRING, STRUCTURE, SEQUENCE, ENUM1, ENUM2, ENUM4, OPAQUE };
			/// <summary>
			/// The wire number returned by getNumber. Writers pass it to writeEnum and
			/// computeEnumSize.
			/// </summary>
			private readonly int value;

			private DataType(string name, int ordinal, int value) : base(name, ordinal) { this.value = value; }

			public int getNumber() { return value; }

			/// <summary>The constant with this wire number, or null for a number the enum does not name.</summary>
			public static DataType valueOf(int value) { return value >= 0 && value < enumValues.Length ? enumValues[value] : null; }
		}

		/// <summary>Compression of data; only the default constant is named by the other halves.</summary>
		public sealed class Compress : java.lang.Enum, Internal.EnumLite
		{
			/// <summary>
			/// NONE, number 0, is the only constant. Data.Builder starts compress_ at NONE.
			/// </summary>
			public static readonly Compress NONE = new Compress("NONE", 0, 0);
			private readonly int value;

			private Compress(string name, int ordinal, int value) : base(name, ordinal) { this.value = value; }

			public int getNumber() { return value; }

			/// <summary>
			/// Only 0 maps to NONE; every other number gives null. Data's parse loop then keeps the
			/// raw number as unknown field 6 instead of setting compress_.
			/// </summary>
			public static Compress valueOf(int value) { return value == NONE.value ? NONE : null; }
		}

		public sealed partial class Attribute : GeneratedMessage, MessageOrBuilder, MessageLiteOrBuilder, AttributeOrBuilder
		{
			/// <summary>
			/// Built with the field initializers below and no presence bits set. Builder.mergeFrom
			/// compares against it by reference and returns early, since merging it would change
			/// nothing.
			/// </summary>
			private static readonly Attribute defaultInstance = new Attribute();
			// Presence bits: 1 name, 2 type, 4 len, 8 data.
			private int bitField0_;
			/// <summary>
			/// Holds a string after setName, or a ByteString after parsing, which stores the raw
			/// bytes from readBytes. It is passed by reference to WireFields.text and
			/// WireFields.bytes, which therefore receive the field itself.
			/// </summary>
			private object name_ = "";
			/// <summary>
			/// Defaults to STRING, the constant numbered 0. getType returns it even when hasType is
			/// false.
			/// </summary>
			private Type type_ = Type.STRING;
			private int len_;
			private ByteString data_ = ByteString.EMPTY;
			/// <summary>
			/// Starts as the shared empty list. Only the builder creates its own list, before it
			/// adds entries.
			/// </summary>
			private LazyStringList sdata_ = LazyStringArrayList.EMPTY;
			/// <summary>
			/// -1 means not yet computed. getSerializedSize fills it on first call, and later calls
			/// return the cached value.
			/// </summary>
			private int memoizedSerializedSize = -1;

			private Attribute() { }

			private Attribute(Builder builder) : base(builder) { }

			public static Attribute getDefaultInstance() { return defaultInstance; }
			public Attribute getDefaultInstanceForType() { return defaultInstance; }
			public static Descriptors.Descriptor getDescriptor() { return getAttributeDescriptor(); }
			protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return getAttributeFieldAccessorTable(); }
			public static Builder newBuilder() { return Builder.create(); }
			internal Builder newBuilderForType(GeneratedMessage.BuilderParent parent) { return new Builder(parent); }

			/// <summary>
			/// Presence is tracked in bitField0_ rather than by comparing values, so a field
			/// explicitly set to its default still counts as present.
			/// </summary>
			public bool hasName() { return (bitField0_ & 1) == 1; }
			public string getName() { return WireFields.text(ref name_); }
			public bool hasType() { return (bitField0_ & 2) == 2; }
			public Type getType() { return type_; }
			public bool hasLen() { return (bitField0_ & 4) == 4; }
			public int getLen() { return len_; }
			public bool hasData() { return (bitField0_ & 8) == 8; }
			public ByteString getData() { return data_; }
			public java.util.List getSdataList() { return sdata_; }
			public int getSdataCount() { return sdata_.size(); }
			public string getSdata(int index) { return (string)sdata_.get(index); }

			/// <summary>
			/// Fields 1 to 3 (name, type, len) must all be present. data and the sdata list are
			/// optional and not checked.
			/// </summary>
			public sealed override bool isInitialized() { return hasName() && hasType() && hasLen(); }

			/// <summary>
			/// Calling getSerializedSize first fills the size cache before writing. Fields go out
			/// in field-number order 1 to 5, then any unknown fields kept from parsing.
			/// </summary>
			public override void writeTo(CodedOutputStream output)
			{
				getSerializedSize();
				if (hasName()) output.writeBytes(1, WireFields.bytes(ref name_));
				if (hasType()) output.writeEnum(2, type_.getNumber());
				if (hasLen()) output.writeUInt32(3, len_);
				if (hasData()) output.writeBytes(4, data_);
				// Each sdata entry becomes its own field-5 record, so three strings produce three
				// tagged records.
				for (int i = 0; i < sdata_.size(); i++) output.writeBytes(5, sdata_.getByteString(i));
				getUnknownFields().writeTo(output);
			}

			/// <summary>
			/// The size adds one term per present field. For example, name "ab" costs 1 tag byte, 1
			/// length byte and 2 data bytes, so 4. A len of 300 costs 1 tag byte plus a two-byte
			/// varint, so 3. A type of DOUBLE (6) costs 2.
			/// </summary>
			public override int getSerializedSize()
			{
				if (memoizedSerializedSize != -1) return memoizedSerializedSize;
				int size = getUnknownFields().getSerializedSize();
				if (hasName()) size += CodedOutputStream.computeBytesSize(1, WireFields.bytes(ref name_));
				if (hasType()) size += CodedOutputStream.computeEnumSize(2, type_.getNumber());
				if (hasLen()) size += CodedOutputStream.computeUInt32Size(3, len_);
				if (hasData()) size += CodedOutputStream.computeBytesSize(4, data_);
				// Every sdata entry adds its own tag and length prefix, matching the separate
				// records that writeTo emits.
				for (int i = 0; i < sdata_.size(); i++) size += CodedOutputStream.computeBytesSize(5, sdata_.getByteString(i));
				return memoizedSerializedSize = size;
			}

			/// <summary>Type of an attribute's values, as the ncStream format numbers them.</summary>
			public sealed class Type : java.lang.Enum, Internal.EnumLite
			{
				/// <summary>
				/// Same layout as DataType, but with STRING at number 0. Attribute's type_ defaults
				/// to STRING for that reason.
				/// </summary>
				public static readonly Type STRING = new Type("STRING", 0, 0);
				public static readonly Type BYTE = new Type("BYTE", 1, 1);
				public static readonly Type SHORT = new Type("SHORT", 2, 2);
				public static readonly Type INT = new Type("INT", 3, 3);
				public static readonly Type LONG = new Type("LONG", 4, 4);
				public static readonly Type FLOAT = new Type("FLOAT", 5, 5);
				public static readonly Type DOUBLE = new Type("DOUBLE", 6, 6);
				/// <summary>
				/// The order must match the wire numbers 0 to 6. Type.valueOf(3) indexes straight
				/// to INT, and 7 or above gives null.
				/// </summary>
				private static readonly Type[] enumValues = { STRING, BYTE, SHORT, INT, LONG, FLOAT, DOUBLE };
				private readonly int value;

				private Type(string name, int ordinal, int value) : base(name, ordinal) { this.value = value; }

				public int getNumber() { return value; }

				public static Type valueOf(int value) { return value >= 0 && value < enumValues.Length ? enumValues[value] : null; }
			}

			public sealed partial class Builder
			{
				// Presence bits as in the message; 16 marks sdata_ as this builder's own copy.
				private int bitField0_;
				/// <summary>
				/// The builder mirrors the message's fields and defaults. buildPartial copies them
				/// across one by one.
				/// </summary>
				private object name_ = "";
				private Type type_ = Type.STRING;
				private int len_;
				private ByteString data_ = ByteString.EMPTY;
				/// <summary>
				/// Starts on the shared empty list. Bit 16 of bitField0_ stays clear until
				/// ensureSdataIsMutable makes a private copy.
				/// </summary>
				private LazyStringList sdata_ = LazyStringArrayList.EMPTY;

				private Builder() { }

				internal Builder(GeneratedMessage.BuilderParent parent) : base(parent) { }

				internal static Builder create() { return new Builder(); }

				public bool hasName() { return (bitField0_ & 1) == 1; }
				public bool hasType() { return (bitField0_ & 2) == 2; }
				public bool hasLen() { return (bitField0_ & 4) == 4; }

				/// <summary>
				/// A null name throws NullPointerException before any state changes. onChanged
				/// tells a parent builder, if there is one, that this builder changed.
				/// </summary>
				public Builder setName(string value)
				{
					if (value == null) throw new java.lang.NullPointerException();
					bitField0_ |= 1;
					name_ = value;
					onChanged();
					return this;
				}

				public Builder setType(Type value)
				{
					if (value == null) throw new java.lang.NullPointerException();
					bitField0_ |= 2;
					type_ = value;
					onChanged();
					return this;
				}

				/// <summary>
				/// Takes any int without a check, and marks the field present.
				/// </summary>
				public Builder setLen(int value)
				{
					bitField0_ |= 4;
					len_ = value;
					onChanged();
					return this;
				}

				public Builder setData(ByteString value)
				{
					if (value == null) throw new java.lang.NullPointerException();
					bitField0_ |= 8;
					data_ = value;
					onChanged();
					return this;
				}

				/// <summary>
				/// A null entry throws before the list is copied. A valid one goes into this
				/// builder's own copy of the list.
				/// </summary>
				public Builder addSdata(string value)
				{
					if (value == null) throw new java.lang.NullPointerException();
					ensureSdataIsMutable();
					sdata_.add(value);
					onChanged();
					return this;
				}

				/// <summary>
				/// Copies the list on the first write after creation or after buildPartial. Setting
				/// bit 16 makes later adds go into that same copy without copying again.
				/// </summary>
				private void ensureSdataIsMutable()
				{
					if ((bitField0_ & 16) != 16)
					{
						sdata_ = new LazyStringArrayList(sdata_);
						bitField0_ |= 16;
					}
				}

				/// <summary>
				/// No required-field check here, so a message missing name, type or len can come
				/// out. The mask 15 keeps only the presence bits 1, 2, 4 and 8, so the own-copy bit
				/// 16 never reaches the message.
				/// </summary>
				public Attribute buildPartial()
				{
					Attribute result = new Attribute(this);
					result.bitField0_ = bitField0_ & 15;
					result.name_ = name_;
					result.type_ = type_;
					result.len_ = len_;
					result.data_ = data_;
					// Once this builder owns the list, it is wrapped read-only and bit 16 is
					// cleared. The message and builder then share the read-only list, and the next
					// addSdata copies it again, leaving the built message unaffected.
					if ((bitField0_ & 16) == 16)
					{
						sdata_ = new UnmodifiableLazyStringList(sdata_);
						bitField0_ &= ~16;
					}
					result.sdata_ = sdata_;
					onBuilt();
					return result;
				}

				/// <summary>
				/// Present scalar fields from other overwrite this builder's values, while sdata
				/// entries are appended. For example, a builder with sdata [a] merged with [b, c]
				/// ends with [a, b, c].
				/// </summary>
				public Builder mergeFrom(Attribute other)
				{
					if (other == getDefaultInstance()) return this;
					if (other.hasName()) setName(other.getName());
					if (other.hasType()) setType(other.getType());
					if (other.hasLen()) setLen(other.getLen());
					if (other.hasData()) setData(other.getData());
					if (!other.sdata_.isEmpty())
					{
						ensureSdataIsMutable();
						sdata_.addAll(other.sdata_);
						onChanged();
					}
					mergeUnknownFields(other.getUnknownFields());
					return this;
				}

				/// <summary>
				/// Reads tagged records until the input ends. Known tags set fields and presence
				/// bits, and everything else is kept in unknownFields, which starts from the
				/// unknown fields this builder already has.
				/// </summary>
				public Builder mergeFrom(CodedInputStream input, ExtensionRegistryLite extensionRegistry)
				{
					UnknownFieldSet.Builder unknownFields = UnknownFieldSet.newBuilder(getUnknownFields());
					while (true)
					{
						// A protobuf tag is field number times 8 plus wire type. readTag gives 0
						// at the end of the input or at the end of an enclosing message's length.
						int tag = input.readTag();
						switch (tag)
						{
							case 0:
								setUnknownFields(unknownFields.build());
								return this;
							// 10 is field 1 with wire type 2 (length-delimited). The name is
							// stored as raw bytes, and is turned into text only when read through
							// WireFields.text.
							case 10:
								bitField0_ |= 1;
								name_ = input.readBytes();
								break;
							// 16 is field 2 as a varint. A number outside Type's range, for
							// example 9, gives null from valueOf. The raw value is then kept as an
							// unknown varint field 2 so that it is written back, and hasType stays
							// false.
							case 16:
								int raw = input.readEnum();
								Type type = Type.valueOf(raw);
								if (type == null)
								{
									unknownFields.mergeVarintField(2, raw);
								}
								else
								{
									bitField0_ |= 2;
									type_ = type;
								}
								break;
							// 24 is field 3 as a varint, read as an unsigned 32-bit value into an
							// int.
							case 24:
								bitField0_ |= 4;
								len_ = input.readUInt32();
								break;
							case 34:
								bitField0_ |= 8;
								data_ = input.readBytes();
								break;
							// 42 is field 5, length-delimited. Each record appends one entry, so
							// repeated records build the list in input order.
							case 42:
								ensureSdataIsMutable();
								sdata_.add(input.readBytes());
								break;
							default:
								// When parseUnknownField returns false, the loop leaves through
								// case 0, storing the unknown fields and returning just as at the
								// end of the input.
								if (!parseUnknownField(input, unknownFields, extensionRegistry, tag)) goto case 0;
								break;
						}
					}
				}
			}
		}

		public sealed partial class Dimension
		{
			/// <summary>
			/// Builds the default instance with the noInit constructor and then calls initFields,
			/// so the default exists before any Dimension or Builder method compares against it.
			/// </summary>
			static Dimension()
			{
				defaultInstance = new Dimension(true);
				defaultInstance.initFields();
			}

			public sealed partial class Builder : GeneratedMessage.Builder, MessageOrBuilder, MessageLiteOrBuilder, DimensionOrBuilder
			{
				// Presence bits: 1 name, 2 length, 4 isUnlimited, 8 isVlen, 16 isPrivate.
				private int bitField0_;
				/// <summary>
				/// Every Dimension field is optional. The builder keeps plain values and presence
				/// bits 1 to 16, and has no lists.
				/// </summary>
				private object name_ = "";
				private long length_;
				private bool isUnlimited_;
				private bool isVlen_;
				private bool isPrivate_;

				private Builder() { }

				/// <summary>
				/// The second parameter only tells this constructor apart from other overloads; it
				/// is never read.
				/// </summary>
				internal Builder(GeneratedMessage.BuilderParent parent, NcStreamDescriptorAssigner unused) : base(parent) { }

				internal static Builder create() { return new Builder(); }

				public Dimension getDefaultInstanceForType() { return getDefaultInstance(); }
				protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return getDimensionFieldAccessorTable(); }
				/// <summary>
				/// Always true, because none of Dimension's fields are required.
				/// </summary>
				public sealed override bool isInitialized() { return true; }

				public bool hasName() { return (bitField0_ & 1) == 1; }
				public string getName() { return WireFields.text(ref name_); }
				public bool hasLength() { return (bitField0_ & 2) == 2; }
				public long getLength() { return length_; }
				public bool hasIsUnlimited() { return (bitField0_ & 4) == 4; }
				public bool getIsUnlimited() { return isUnlimited_; }
				public bool hasIsVlen() { return (bitField0_ & 8) == 8; }
				public bool getIsVlen() { return isVlen_; }
				public bool hasIsPrivate() { return (bitField0_ & 16) == 16; }
				public bool getIsPrivate() { return isPrivate_; }

				public Builder setName(string value)
				{
					if (value == null) throw new java.lang.NullPointerException();
					bitField0_ |= 1;
					name_ = value;
					onChanged();
					return this;
				}

				/// <summary>
				/// Each setter sets its presence bit, so a value equal to the default (0 or false)
				/// is still written.
				/// </summary>
				public Builder setLength(long value) { bitField0_ |= 2; length_ = value; onChanged(); return this; }
				public Builder setIsUnlimited(bool value) { bitField0_ |= 4; isUnlimited_ = value; onChanged(); return this; }
				public Builder setIsVlen(bool value) { bitField0_ |= 8; isVlen_ = value; onChanged(); return this; }
				public Builder setIsPrivate(bool value) { bitField0_ |= 16; isPrivate_ = value; onChanged(); return this; }

				/// <summary>
				/// Throws when the built message is not initialized. The check runs on the message,
				/// not on the builder.
				/// </summary>
				public Dimension build()
				{
					Dimension result = buildPartial();
					if (!result.isInitialized()) throw newUninitializedMessageException(result);
					return result;
				}

				/// <summary>Parsing entry point: a missing required field is a protocol error.</summary>
				internal static Dimension buildParsed(Builder builder)
				{
					// Used when parsing. The same failed check as build becomes an
					// InvalidProtocolBufferException through asInvalidProtocolBufferException.
					Dimension result = builder.buildPartial();
					if (!result.isInitialized()) throw newUninitializedMessageException(result).asInvalidProtocolBufferException();
					return result;
				}

				/// <summary>
				/// All bits are copied unmasked, because every bit in this builder is a presence
				/// bit.
				/// </summary>
				public Dimension buildPartial()
				{
					Dimension result = new Dimension(this);
					result.bitField0_ = bitField0_;
					result.name_ = name_;
					result.length_ = length_;
					result.isUnlimited_ = isUnlimited_;
					result.isVlen_ = isVlen_;
					result.isPrivate_ = isPrivate_;
					onBuilt();
					return result;
				}

				/// <summary>
				/// Takes only the fields present in other and overwrites this builder's values. The
				/// default instance is skipped by reference.
				/// </summary>
				public Builder mergeFrom(Dimension other)
				{
					if (other == getDefaultInstance()) return this;
					if (other.hasName()) setName(other.getName());
					if (other.hasLength()) setLength(other.getLength());
					if (other.hasIsUnlimited()) setIsUnlimited(other.getIsUnlimited());
					if (other.hasIsVlen()) setIsVlen(other.getIsVlen());
					if (other.hasIsPrivate()) setIsPrivate(other.getIsPrivate());
					mergeUnknownFields(other.getUnknownFields());
					return this;
				}

				public Builder mergeFrom(CodedInputStream input, ExtensionRegistryLite extensionRegistry)
				{
					UnknownFieldSet.Builder unknownFields = UnknownFieldSet.newBuilder(getUnknownFields());
					while (true)
					{
						int tag = input.readTag();
						switch (tag)
						{
							case 0:
								setUnknownFields(unknownFields.build());
								return this;
							case 10:
								bitField0_ |= 1;
								name_ = input.readBytes();
								break;
							// 16 is field 2 as a varint, read as an unsigned 64-bit value into the
							// long length_.
							case 16:
								bitField0_ |= 2;
								length_ = input.readUInt64();
								break;
							// Tags 24, 32 and 40 are fields 3, 4 and 5 as varints, each read as a
							// bool with its own presence bit.
							case 24:
								bitField0_ |= 4;
								isUnlimited_ = input.readBool();
								break;
							case 32:
								bitField0_ |= 8;
								isVlen_ = input.readBool();
								break;
							case 40:
								bitField0_ |= 16;
								isPrivate_ = input.readBool();
								break;
							default:
								if (!parseUnknownField(input, unknownFields, extensionRegistry, tag)) goto case 0;
								break;
						}
					}
				}
			}
		}

		public sealed partial class Variable
		{
			/// <summary>
			/// Not assigned by a field initializer. getDefaultInstance returns whatever has been
			/// stored here.
			/// </summary>
			private static Variable defaultInstance;
			// Presence bits: 1 name, 2 dataType, 4 unsigned, 8 data, 16 enumType.
			private int bitField0_;
			private object name_;
			private DataType dataType_;
			private java.util.List shape_;
			private java.util.List atts_;
			private bool unsigned_;
			private ByteString data_;
			private object enumType_;
			private java.util.List dimIndex_;
			private int memoizedSerializedSize = -1;

			/// <summary>
			/// Leaves every field at its language default until initFields runs.
			/// </summary>
			private Variable(bool noInit) { }

			private Variable(Builder builder) : base(builder) { }

			internal Variable(Builder builder, NcStreamDescriptorAssigner unused) : this(builder) { }

			/// <summary>
			/// Sets the defaults that getters return when a field is absent. dataType CHAR has
			/// number 0, and the lists start as shared immutable empty lists.
			/// </summary>
			private void initFields()
			{
				name_ = "";
				dataType_ = DataType.CHAR;
				shape_ = Collections.emptyList();
				atts_ = Collections.emptyList();
				data_ = ByteString.EMPTY;
				enumType_ = "";
				dimIndex_ = Collections.emptyList();
			}

			public static Variable getDefaultInstance() { return defaultInstance; }
			public Variable getDefaultInstanceForType() { return defaultInstance; }
			public static Descriptors.Descriptor getDescriptor() { return getVariableDescriptor(); }
			protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return getVariableFieldAccessorTable(); }
			public static Builder newBuilder() { return Builder.createBuilder(); }
			/// <summary>
			/// Passes null for the second Builder argument.
			/// </summary>
			internal Builder newBuilderForType(GeneratedMessage.BuilderParent parent) { return new Builder(parent, null); }

			public bool hasName() { return (bitField0_ & 1) == 1; }
			public string getName() { return WireFields.text(ref name_); }
			private ByteString getNameBytes() { return WireFields.bytes(ref name_); }
			public bool hasDataType() { return (bitField0_ & 2) == 2; }
			public DataType getDataType() { return dataType_; }
			public java.util.List getShapeList() { return shape_; }
			public java.util.List getAttsList() { return atts_; }
			public int getAttsCount() { return atts_.size(); }
			public Attribute getAtts(int index) { return (Attribute)atts_.get(index); }
			public bool getUnsigned() { return unsigned_; }
			public bool hasData() { return (bitField0_ & 8) == 8; }
			public ByteString getData() { return data_; }
			public string getEnumType() { return WireFields.text(ref enumType_); }
			private ByteString getEnumTypeBytes() { return WireFields.bytes(ref enumType_); }
			public java.util.List getDimIndexList() { return dimIndex_; }

			/// <summary>
			/// name and dataType are required, and every Attribute in atts_ must itself be
			/// initialized. shape_ and dimIndex_ are not checked.
			/// </summary>
			public sealed override bool isInitialized() { return hasName() && hasDataType() && WireFields.initialized(atts_); }

			/// <summary>
			/// Adds one term per present field in field-number order and caches the total, as
			/// Attribute does.
			/// </summary>
			public override int getSerializedSize()
			{
				if (memoizedSerializedSize != -1) return memoizedSerializedSize;
				int size = getUnknownFields().getSerializedSize();
				if (hasName()) size += CodedOutputStream.computeBytesSize(1, getNameBytes());
				if (hasDataType()) size += CodedOutputStream.computeEnumSize(2, dataType_.getNumber());
				// WireFields.size receives the field number and the whole list for the repeated
				// message fields 3 and 4.
				size += WireFields.size(3, shape_) + WireFields.size(4, atts_);
				if (hasUnsigned()) size += CodedOutputStream.computeBoolSize(5, unsigned_);
				if (hasData()) size += CodedOutputStream.computeBytesSize(6, data_);
				if (hasEnumType()) size += CodedOutputStream.computeBytesSize(7, getEnumTypeBytes());
				// Each dimIndex entry is unboxed and counted as a separate field-8 varint. For
				// example, [0, 5] gives 2 × (1 tag + 1 value) = 4 bytes.
				for (int i = 0; i < dimIndex_.size(); i++) size += CodedOutputStream.computeUInt32Size(8, ((java.lang.Integer)dimIndex_.get(i)).intValue());
				return memoizedSerializedSize = size;
			}
		}

		public sealed partial class Structure : GeneratedMessage, MessageOrBuilder, MessageLiteOrBuilder, StructureOrBuilder
		{
			/// <summary>
			/// Built with empty lists, so a Structure with no atts, vars or structs matches it.
			/// </summary>
			private static readonly Structure defaultInstance = new Structure();
			private java.util.List atts_ = Collections.emptyList();
			private java.util.List vars_ = Collections.emptyList();
			private java.util.List structs_ = Collections.emptyList();
			private int memoizedSerializedSize = -1;

			private Structure() { }

			private Structure(Builder builder) : base(builder) { }

			public static Structure getDefaultInstance() { return defaultInstance; }
			public Structure getDefaultInstanceForType() { return defaultInstance; }
			protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return internal_static_evvenor_nc2_stream_Structure_fieldAccessorTable; }
			public static Builder newBuilder() { return new Builder(); }
			internal Builder newBuilderForType(GeneratedMessage.BuilderParent parent) { return new Builder(parent); }

			public java.util.List getAttsList() { return atts_; }
			public int getAttsCount() { return atts_.size(); }
			public Attribute getAtts(int index) { return (Attribute)atts_.get(index); }
			public java.util.List getVarsList() { return vars_; }
			public int getVarsCount() { return vars_.size(); }
			public Variable getVars(int index) { return (Variable)vars_.get(index); }
			public java.util.List getStructsList() { return structs_; }
			public int getStructsCount() { return structs_.size(); }
			public Structure getStructs(int index) { return (Structure)structs_.get(index); }

			/// <summary>
			/// Every nested Attribute, Variable and Structure must be initialized. Structure itself
			/// has no required field.
			/// </summary>
			public sealed override bool isInitialized()
			{
				return WireFields.initialized(atts_) && WireFields.initialized(vars_) && WireFields.initialized(structs_);
			}

			/// <summary>
			/// Writes atts, vars and structs as fields 4, 5 and 6 in that order, then the unknown
			/// fields. Calling getSerializedSize first fills the size cache before writing.
			/// </summary>
			public override void writeTo(CodedOutputStream output)
			{
				getSerializedSize();
				WireFields.write(output, 4, atts_);
				WireFields.write(output, 5, vars_);
				WireFields.write(output, 6, structs_);
				getUnknownFields().writeTo(output);
			}

			/// <summary>
			/// Sums the three list sizes and the unknown fields once, then returns the cached
			/// total.
			/// </summary>
			public override int getSerializedSize()
			{
				if (memoizedSerializedSize == -1)
				{
					memoizedSerializedSize = WireFields.size(4, atts_) + WireFields.size(5, vars_) + WireFields.size(6, structs_) + getUnknownFields().getSerializedSize();
				}
				return memoizedSerializedSize;
			}

			public sealed partial class Builder
			{
				// Bits that mark a list as this builder's own copy: 8 atts, 16 vars, 32 structs.
				private int bitField0_;
				/// <summary>
				/// Each list has a RepeatedFieldBuilder alternative. Once a field builder exists,
				/// the list field is set to null and all access goes through the field builder.
				/// </summary>
				private java.util.List atts_ = Collections.emptyList();
				private RepeatedFieldBuilder attsBuilder_;
				private java.util.List vars_ = Collections.emptyList();
				private RepeatedFieldBuilder varsBuilder_;
				private java.util.List structs_ = Collections.emptyList();
				private RepeatedFieldBuilder structsBuilder_;

				internal Builder() { }

				internal Builder(GeneratedMessage.BuilderParent parent) : base(parent) { }

				public Structure getDefaultInstanceForType() { return defaultInstance; }
				protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return internal_static_evvenor_nc2_stream_Structure_fieldAccessorTable; }

				public sealed override bool isInitialized()
				{
					return WireFields.initialized(getAttsList()) && WireFields.initialized(getVarsList()) && WireFields.initialized(getStructsList());
				}

				/// <summary>
				/// Each count or get uses whichever storage is active: the plain list while the
				/// field builder is null, otherwise the field builder.
				/// </summary>
				public int getAttsCount() { return attsBuilder_ == null ? atts_.size() : attsBuilder_.getCount(); }
				public Attribute getAtts(int index) { return (Attribute)(attsBuilder_ == null ? atts_.get(index) : attsBuilder_.getMessage(index)); }
				public int getVarsCount() { return varsBuilder_ == null ? vars_.size() : varsBuilder_.getCount(); }
				public Variable getVars(int index) { return (Variable)(varsBuilder_ == null ? vars_.get(index) : varsBuilder_.getMessage(index)); }
				public int getStructsCount() { return structsBuilder_ == null ? structs_.size() : structsBuilder_.getCount(); }
				public Structure getStructs(int index) { return (Structure)(structsBuilder_ == null ? structs_.get(index) : structsBuilder_.getMessage(index)); }

				/// <summary>
				/// With a field builder present the value goes straight to it. Otherwise null is
				/// refused and the value is appended to this builder's own copy of the list.
				/// </summary>
				public Builder addAtts(Attribute value)
				{
					if (attsBuilder_ != null) { attsBuilder_.addMessage(value); return this; }
					if (value == null) throw new java.lang.NullPointerException();
					ensureAttsIsMutable();
					atts_.add(value);
					onChanged();
					return this;
				}

				public Builder addVars(Variable value)
				{
					if (varsBuilder_ != null) { varsBuilder_.addMessage(value); return this; }
					if (value == null) throw new java.lang.NullPointerException();
					ensureVarsIsMutable();
					vars_.add(value);
					onChanged();
					return this;
				}

				public Builder addStructs(Structure value)
				{
					if (structsBuilder_ != null) { structsBuilder_.addMessage(value); return this; }
					if (value == null) throw new java.lang.NullPointerException();
					ensureStructsIsMutable();
					structs_.add(value);
					onChanged();
					return this;
				}

				/// <summary>
				/// Copies the list on the first write, and sets the own-copy bit (8 atts, 16 vars,
				/// 32 structs) so later adds use the same copy.
				/// </summary>
				private void ensureAttsIsMutable()
				{
					if ((bitField0_ & 8) != 8) { atts_ = new ArrayList(atts_); bitField0_ |= 8; }
				}

				private void ensureVarsIsMutable()
				{
					if ((bitField0_ & 16) != 16) { vars_ = new ArrayList(vars_); bitField0_ |= 16; }
				}

				private void ensureStructsIsMutable()
				{
					if ((bitField0_ & 32) != 32) { structs_ = new ArrayList(structs_); bitField0_ |= 32; }
				}

				/// <summary>
				/// Hands the current list to a new RepeatedFieldBuilder, with the own-copy bit
				/// telling whether the list may be changed in place, then drops the list field.
				/// </summary>
				private RepeatedFieldBuilder getAttsFieldBuilder()
				{
					if (attsBuilder_ == null)
					{
						attsBuilder_ = new RepeatedFieldBuilder(atts_, (bitField0_ & 8) == 8, getParentForChildren(), isClean());
						atts_ = null;
					}
					return attsBuilder_;
				}

				private RepeatedFieldBuilder getVarsFieldBuilder()
				{
					if (varsBuilder_ == null)
					{
						varsBuilder_ = new RepeatedFieldBuilder(vars_, (bitField0_ & 16) == 16, getParentForChildren(), isClean());
						vars_ = null;
					}
					return varsBuilder_;
				}

				private RepeatedFieldBuilder getStructsFieldBuilder()
				{
					if (structsBuilder_ == null)
					{
						structsBuilder_ = new RepeatedFieldBuilder(structs_, (bitField0_ & 32) == 32, getParentForChildren(), isClean());
						structs_ = null;
					}
					return structsBuilder_;
				}

				/// <summary>
				/// Throws when any nested message is not initialized.
				/// </summary>
				public Structure build()
				{
					Structure result = buildPartial();
					if (!result.isInitialized()) throw newUninitializedMessageException(result);
					return result;
				}

				/// <summary>
				/// WireFields.built gets each list, its field builder and its own-copy bit.
				/// bitField0_ is passed by reference, so the call can update the builder's bits.
				/// </summary>
				public Structure buildPartial()
				{
					Structure result = new Structure(this);
					result.atts_ = WireFields.built(ref atts_, attsBuilder_, ref bitField0_, 8);
					result.vars_ = WireFields.built(ref vars_, varsBuilder_, ref bitField0_, 16);
					result.structs_ = WireFields.built(ref structs_, structsBuilder_, ref bitField0_, 32);
					onBuilt();
					return result;
				}

				/// <summary>
				/// Appends each element of other's lists through the add methods, so the usual null
				/// and field-builder handling applies.
				/// </summary>
				public Builder mergeFrom(Structure other)
				{
					if (other == getDefaultInstance()) return this;
					foreach (Attribute value in other.atts_) addAtts(value);
					foreach (Variable value in other.vars_) addVars(value);
					foreach (Structure value in other.structs_) addStructs(value);
					mergeUnknownFields(other.getUnknownFields());
					return this;
				}

				/// <summary>
				/// Each nested record is read into a fresh builder and added through buildPartial,
				/// with no required-field check at that point. An Attribute missing its name is
				/// still added, and is only caught when isInitialized runs on the outer message.
				/// </summary>
				public Builder mergeFrom(CodedInputStream input, ExtensionRegistryLite extensionRegistry)
				{
					UnknownFieldSet.Builder unknownFields = UnknownFieldSet.newBuilder(getUnknownFields());
					while (true)
					{
						int tag = input.readTag();
						switch (tag)
						{
							case 0:
								setUnknownFields(unknownFields.build());
								return this;
							// 34 is field 4 (atts), length-delimited. readMessage limits the
							// nested builder to the record's length, so its own loop ends there.
							case 34:
								Attribute.Builder att = Attribute.newBuilder();
								input.readMessage(att, extensionRegistry);
								addAtts(att.buildPartial());
								break;
							case 42:
								Variable.Builder var = Variable.newBuilder();
								input.readMessage(var, extensionRegistry);
								addVars(var.buildPartial());
								break;
							// 50 is field 6. It recurses into another Structure builder, so
							// structures can nest to any depth the input holds.
							case 50:
								Builder structure = newBuilder();
								input.readMessage(structure, extensionRegistry);
								addStructs(structure.buildPartial());
								break;
							default:
								if (!parseUnknownField(input, unknownFields, extensionRegistry, tag)) goto case 0;
								break;
						}
					}
				}
			}
		}

		/// <summary>An enum typedef of a group; the other halves name none of its fields, so all of it is kept as unknown fields.</summary>
		public sealed class EnumTypedef : GeneratedMessage, MessageOrBuilder, MessageLiteOrBuilder, EnumTypedefOrBuilder
		{
			/// <summary>
			/// Has no fields of its own, so every instance, including the default, only carries
			/// unknown fields.
			/// </summary>
			private static readonly EnumTypedef defaultInstance = new EnumTypedef();

			private EnumTypedef() { }

			private EnumTypedef(Builder builder) : base(builder) { }

			public static EnumTypedef getDefaultInstance() { return defaultInstance; }
			public EnumTypedef getDefaultInstanceForType() { return defaultInstance; }
			protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return internal_static_evvenor_nc2_stream_EnumTypedef_fieldAccessorTable; }
			public static Builder newBuilder() { return new Builder(null); }
			internal Builder newBuilderForType(GeneratedMessage.BuilderParent parent) { return new Builder(parent); }
			public sealed override bool isInitialized() { return true; }
			/// <summary>
			/// Writes only the unknown fields, so the bytes read in come back out unchanged.
			/// </summary>
			public override void writeTo(CodedOutputStream output) { getUnknownFields().writeTo(output); }
			public override int getSerializedSize() { return getUnknownFields().getSerializedSize(); }

			public sealed class Builder : GeneratedMessage.Builder, MessageOrBuilder, MessageLiteOrBuilder, EnumTypedefOrBuilder
			{
				internal Builder(GeneratedMessage.BuilderParent parent) : base(parent) { }

				public EnumTypedef getDefaultInstanceForType() { return defaultInstance; }
				protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return internal_static_evvenor_nc2_stream_EnumTypedef_fieldAccessorTable; }
				public sealed override bool isInitialized() { return true; }

				public EnumTypedef build() { return buildPartial(); }

				public EnumTypedef buildPartial()
				{
					EnumTypedef result = new EnumTypedef(this);
					onBuilt();
					return result;
				}

				public Builder mergeFrom(EnumTypedef other)
				{
					mergeUnknownFields(other.getUnknownFields());
					return this;
				}

				public Builder mergeFrom(CodedInputStream input, ExtensionRegistryLite extensionRegistry)
				{
					UnknownFieldSet.Builder unknownFields = UnknownFieldSet.newBuilder(getUnknownFields());
					// Stores every record as an unknown field until readTag gives 0 or
					// parseUnknownField returns false. The loop body is empty because the
					// condition does all the work.
					for (int tag = input.readTag(); tag != 0 && parseUnknownField(input, unknownFields, extensionRegistry, tag); tag = input.readTag())
					{
					}
					setUnknownFields(unknownFields.build());
					return this;
				}
			}
		}

		/// <summary>The section of data; the other halves name none of its fields, so all of it is kept as unknown fields.</summary>
		public sealed class Section : GeneratedMessage, MessageOrBuilder, MessageLiteOrBuilder, SectionOrBuilder
		{
			/// <summary>
			/// Built like EnumTypedef: no fields, and everything parsed is kept as unknown fields
			/// and written back unchanged.
			/// </summary>
			private static readonly Section defaultInstance = new Section();

			private Section() { }

			private Section(Builder builder) : base(builder) { }

			public static Section getDefaultInstance() { return defaultInstance; }
			public Section getDefaultInstanceForType() { return defaultInstance; }
			protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return internal_static_evvenor_nc2_stream_Section_fieldAccessorTable; }
			public static Builder newBuilder() { return new Builder(null); }
			internal Builder newBuilderForType(GeneratedMessage.BuilderParent parent) { return new Builder(parent); }
			public sealed override bool isInitialized() { return true; }
			public override void writeTo(CodedOutputStream output) { getUnknownFields().writeTo(output); }
			public override int getSerializedSize() { return getUnknownFields().getSerializedSize(); }

			public sealed class Builder : GeneratedMessage.Builder, MessageOrBuilder, MessageLiteOrBuilder, SectionOrBuilder
			{
				internal Builder(GeneratedMessage.BuilderParent parent) : base(parent) { }

				public Section getDefaultInstanceForType() { return defaultInstance; }
				protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return internal_static_evvenor_nc2_stream_Section_fieldAccessorTable; }
				public sealed override bool isInitialized() { return true; }

				public Section build() { return buildPartial(); }

				public Section buildPartial()
				{
					Section result = new Section(this);
					onBuilt();
					return result;
				}

				public Builder mergeFrom(Section other)
				{
					mergeUnknownFields(other.getUnknownFields());
					return this;
				}

				public Builder mergeFrom(CodedInputStream input, ExtensionRegistryLite extensionRegistry)
				{
					UnknownFieldSet.Builder unknownFields = UnknownFieldSet.newBuilder(getUnknownFields());
					// Same loop as EnumTypedef: every record goes into unknownFields until the
					// input ends or parseUnknownField returns false.
					for (int tag = input.readTag(); tag != 0 && parseUnknownField(input, unknownFields, extensionRegistry, tag); tag = input.readTag())
					{
					}
					setUnknownFields(unknownFields.build());
					return this;
				}
			}
		}

		public sealed partial class Group : GeneratedMessage, MessageOrBuilder, MessageLiteOrBuilder, GroupOrBuilder
		{
			/// <summary>
			/// The default instance has no name and empty lists for all six repeated fields.
			/// </summary>
			private static readonly Group defaultInstance = new Group();
			// Presence bit: 1 name.
			private int bitField0_;
			private object name_ = "";
			private java.util.List dims_ = Collections.emptyList();
			private java.util.List vars_ = Collections.emptyList();
			private java.util.List structs_ = Collections.emptyList();
			private java.util.List atts_ = Collections.emptyList();
			private java.util.List groups_ = Collections.emptyList();
			private java.util.List enumTypes_ = Collections.emptyList();
			private int memoizedSerializedSize = -1;

			private Group() { }

			private Group(Builder builder) : base(builder) { }

			public static Group getDefaultInstance() { return defaultInstance; }
			public Group getDefaultInstanceForType() { return defaultInstance; }
			protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return internal_static_evvenor_nc2_stream_Group_fieldAccessorTable; }
			public static Builder newBuilder() { return Builder.newBuilderInstance(); }
			internal Builder newBuilderForType(GeneratedMessage.BuilderParent parent) { return new Builder(parent, null); }

			/// <summary>
			/// All of these return the same inherited alwaysUseFieldBuilders flag, one per repeated
			/// field.
			/// </summary>
			internal static bool useFieldBuilders() { return alwaysUseFieldBuilders; }
			internal static bool useDimsFieldBuilder() { return alwaysUseFieldBuilders; }
			internal static bool useVarsFieldBuilder() { return alwaysUseFieldBuilders; }
			internal static bool useStructsFieldBuilder() { return alwaysUseFieldBuilders; }
			internal static bool useAttsFieldBuilder() { return alwaysUseFieldBuilders; }
			internal static bool useGroupsFieldBuilder() { return alwaysUseFieldBuilders; }
			internal static bool useEnumTypesFieldBuilder() { return alwaysUseFieldBuilders; }
			/// <summary>
			/// These static accessors give other code the message's own lists directly, not copies.
			/// </summary>
			internal static java.util.List dimsOf(Group group) { return group.dims_; }
			internal static java.util.List varsOf(Group group) { return group.vars_; }
			internal static java.util.List structsOf(Group group) { return group.structs_; }
			internal static java.util.List attsOf(Group group) { return group.atts_; }
			internal static java.util.List groupsOf(Group group) { return group.groups_; }
			internal static java.util.List enumTypesOf(Group group) { return group.enumTypes_; }

			public bool hasName() { return (bitField0_ & 1) == 1; }
			public string getName() { return WireFields.text(ref name_); }
			public java.util.List getDimsList() { return dims_; }
			public int getDimsCount() { return dims_.size(); }
			public Dimension getDims(int index) { return (Dimension)dims_.get(index); }
			public java.util.List getVarsList() { return vars_; }
			public int getVarsCount() { return vars_.size(); }
			public Variable getVars(int index) { return (Variable)vars_.get(index); }
			public java.util.List getStructsList() { return structs_; }
			public int getStructsCount() { return structs_.size(); }
			public Structure getStructs(int index) { return (Structure)structs_.get(index); }
			public java.util.List getAttsList() { return atts_; }
			public int getAttsCount() { return atts_.size(); }
			public Attribute getAtts(int index) { return (Attribute)atts_.get(index); }
			public java.util.List getGroupsList() { return groups_; }
			public int getGroupsCount() { return groups_.size(); }
			public Group getGroups(int index) { return (Group)groups_.get(index); }
			public java.util.List getEnumTypesList() { return enumTypes_; }
			public int getEnumTypesCount() { return enumTypes_.size(); }
			public EnumTypedef getEnumTypes(int index) { return (EnumTypedef)enumTypes_.get(index); }

			/// <summary>
			/// vars, structs, atts and groups must be initialized. dims and enumTypes are not
			/// checked, and their builders report true from isInitialized.
			/// </summary>
			public sealed override bool isInitialized()
			{
				return WireFields.initialized(vars_) && WireFields.initialized(structs_) && WireFields.initialized(atts_) && WireFields.initialized(groups_);
			}

			/// <summary>
			/// Writes name as field 1, then the six lists as fields 2 to 7 in number order, then
			/// the unknown fields.
			/// </summary>
			public override void writeTo(CodedOutputStream output)
			{
				getSerializedSize();
				if (hasName()) output.writeBytes(1, WireFields.bytes(ref name_));
				WireFields.write(output, 2, dims_);
				WireFields.write(output, 3, vars_);
				WireFields.write(output, 4, structs_);
				WireFields.write(output, 5, atts_);
				WireFields.write(output, 6, groups_);
				WireFields.write(output, 7, enumTypes_);
				getUnknownFields().writeTo(output);
			}

			/// <summary>
			/// Sums name, the six list sizes and the unknown fields, then caches the total.
			/// </summary>
			public override int getSerializedSize()
			{
				if (memoizedSerializedSize != -1) return memoizedSerializedSize;
				int size = getUnknownFields().getSerializedSize();
				if (hasName()) size += CodedOutputStream.computeBytesSize(1, WireFields.bytes(ref name_));
				size += WireFields.size(2, dims_) + WireFields.size(3, vars_) + WireFields.size(4, structs_);
				size += WireFields.size(5, atts_) + WireFields.size(6, groups_) + WireFields.size(7, enumTypes_);
				return memoizedSerializedSize = size;
			}

			public sealed partial class Builder
			{
				// Bit 1 marks the name present; 2 dims, 4 vars, 8 structs, 16 atts, 32 groups, 64 enumTypes mark a list as this builder's own copy.
				private int bitField0_;
				private object name_;
				private java.util.List dims_;
				private RepeatedFieldBuilder dimsBuilder_;
				private java.util.List vars_;
				private RepeatedFieldBuilder varsBuilder_;
				private java.util.List structs_;
				private RepeatedFieldBuilder structsBuilder_;
				private java.util.List atts_;
				private RepeatedFieldBuilder attsBuilder_;
				private java.util.List groups_;
				private RepeatedFieldBuilder groupsBuilder_;
				private java.util.List enumTypes_;
				private RepeatedFieldBuilder enumTypesBuilder_;

				public Group getDefaultInstanceForType() { return defaultInstance; }
				protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return internal_static_evvenor_nc2_stream_Group_fieldAccessorTable; }

				public sealed override bool isInitialized()
				{
					return WireFields.initialized(getVarsList()) && WireFields.initialized(getStructsList()) && WireFields.initialized(getAttsList()) && WireFields.initialized(getGroupsList());
				}

				/// <summary>
				/// Presence bit 1 is the only presence bit in this builder. The other bits mark
				/// which lists this builder owns.
				/// </summary>
				public bool hasName() { return (bitField0_ & 1) == 1; }
				public string getName() { return WireFields.text(ref name_); }

				public Builder setName(string value)
				{
					if (value == null) throw new java.lang.NullPointerException();
					bitField0_ |= 1;
					name_ = value;
					onChanged();
					return this;
				}

				/// <summary>
				/// Without a field builder, this returns a read-only view of groups_, so callers
				/// such as isInitialized cannot change the builder's list.
				/// </summary>
				public java.util.List getGroupsList() { return groupsBuilder_ == null ? Collections.unmodifiableList(groups_) : groupsBuilder_.getMessageList(); }

				/// <summary>
				/// The same pattern as Structure's add methods: delegate to the field builder when
				/// there is one, otherwise refuse null and append to this builder's own copy.
				/// </summary>
				public Builder addDims(Dimension value)
				{
					if (dimsBuilder_ != null) { dimsBuilder_.addMessage(value); return this; }
					if (value == null) throw new java.lang.NullPointerException();
					ensureDimsIsMutable();
					dims_.add(value);
					onChanged();
					return this;
				}

				public Builder addVars(Variable value)
				{
					if (varsBuilder_ != null) { varsBuilder_.addMessage(value); return this; }
					if (value == null) throw new java.lang.NullPointerException();
					ensureVarsIsMutable();
					vars_.add(value);
					onChanged();
					return this;
				}

				public Builder addStructs(Structure value)
				{
					if (structsBuilder_ != null) { structsBuilder_.addMessage(value); return this; }
					if (value == null) throw new java.lang.NullPointerException();
					ensureStructsIsMutable();
					structs_.add(value);
					onChanged();
					return this;
				}

				public Builder addAtts(Attribute value)
				{
					if (attsBuilder_ != null) { attsBuilder_.addMessage(value); return this; }
					if (value == null) throw new java.lang.NullPointerException();
					ensureAttsIsMutable();
					atts_.add(value);
					onChanged();
					return this;
				}

				public Builder addGroups(Group value)
				{
					if (groupsBuilder_ != null) { groupsBuilder_.addMessage(value); return this; }
					if (value == null) throw new java.lang.NullPointerException();
					ensureGroupsIsMutable();
					groups_.add(value);
					onChanged();
					return this;
				}

				public Builder addEnumTypes(EnumTypedef value)
				{
					if (enumTypesBuilder_ != null) { enumTypesBuilder_.addMessage(value); return this; }
					if (value == null) throw new java.lang.NullPointerException();
					ensureEnumTypesIsMutable();
					enumTypes_.add(value);
					onChanged();
					return this;
				}

				/// <summary>
				/// The own-copy bits are 2 dims, 4 vars, 8 structs, 16 atts, 32 groups and 64
				/// enumTypes. Each copies its list on the first write only.
				/// </summary>
				private void ensureDimsIsMutable()
				{
					if ((bitField0_ & 2) != 2) { dims_ = new ArrayList(dims_); bitField0_ |= 2; }
				}

				private void ensureVarsIsMutable()
				{
					if ((bitField0_ & 4) != 4) { vars_ = new ArrayList(vars_); bitField0_ |= 4; }
				}

				private void ensureStructsIsMutable()
				{
					if ((bitField0_ & 8) != 8) { structs_ = new ArrayList(structs_); bitField0_ |= 8; }
				}

				private void ensureAttsIsMutable()
				{
					if ((bitField0_ & 16) != 16) { atts_ = new ArrayList(atts_); bitField0_ |= 16; }
				}

				private void ensureGroupsIsMutable()
				{
					if ((bitField0_ & 32) != 32) { groups_ = new ArrayList(groups_); bitField0_ |= 32; }
				}

				private void ensureEnumTypesIsMutable()
				{
					if ((bitField0_ & 64) != 64) { enumTypes_ = new ArrayList(enumTypes_); bitField0_ |= 64; }
				}

				/// <summary>
				/// Throws when a nested var, struct, att or group is not initialized.
				/// </summary>
				public Group build()
				{
					Group result = buildPartial();
					if (!result.isInitialized()) throw newUninitializedMessageException(result);
					return result;
				}

				public Group buildPartial()
				{
					Group result = new Group(this);
					// Only presence bit 1 reaches the message. The own-copy bits are handed to
					// WireFields.built by reference with each list's own mask.
					result.bitField0_ = bitField0_ & 1;
					result.name_ = name_;
					result.dims_ = WireFields.built(ref dims_, dimsBuilder_, ref bitField0_, 2);
					result.vars_ = WireFields.built(ref vars_, varsBuilder_, ref bitField0_, 4);
					result.structs_ = WireFields.built(ref structs_, structsBuilder_, ref bitField0_, 8);
					result.atts_ = WireFields.built(ref atts_, attsBuilder_, ref bitField0_, 16);
					result.groups_ = WireFields.built(ref groups_, groupsBuilder_, ref bitField0_, 32);
					result.enumTypes_ = WireFields.built(ref enumTypes_, enumTypesBuilder_, ref bitField0_, 64);
					onBuilt();
					return result;
				}
			}
		}

		public sealed partial class Error
		{
			/// <summary>
			/// Not assigned by a field initializer here. getDefaultInstance returns whatever has
			/// been stored.
			/// </summary>
			private static Error defaultInstance;
			// Presence bit: 1 message.
			private int bitField0_;
			private object message_;
			private int memoizedSerializedSize = -1;

			private Error(bool noInit) { }

			private Error(Builder builder) : base(builder) { }

			/// <summary>
			/// The empty string is what getMessage returns when no message is present.
			/// </summary>
			private void initFields() { message_ = ""; }

			public static Error getDefaultInstance() { return defaultInstance; }
			public Error getDefaultInstanceForType() { return defaultInstance; }
			public static Descriptors.Descriptor getDescriptor() { return getErrorDescriptor(); }
			protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return getErrorFieldAccessorTable(); }
			public static Builder newBuilder() { return Builder.createBuilder(); }
			public Builder newBuilderForType() { return newBuilder(); }
			internal Builder newBuilderForType(GeneratedMessage.BuilderParent parent) { return new Builder(parent, null); }
			/// <summary>
			/// Makes a new builder holding a copy of this message's present fields and unknown
			/// fields.
			/// </summary>
			public Builder toBuilder() { return newBuilder().mergeFrom(this); }

			public bool hasMessage() { return (bitField0_ & 1) == 1; }
			public string getMessage() { return WireFields.text(ref message_); }

			/// <summary>
			/// The single field, message, is required.
			/// </summary>
			public sealed override bool isInitialized() { return hasMessage(); }

			public override void writeTo(CodedOutputStream output)
			{
				getSerializedSize();
				if (hasMessage()) output.writeBytes(1, WireFields.bytes(ref message_));
				getUnknownFields().writeTo(output);
			}

			/// <summary>
			/// For example, message "oops" costs 1 tag byte, 1 length byte and 4 data bytes, so 6,
			/// plus any unknown fields.
			/// </summary>
			public override int getSerializedSize()
			{
				if (memoizedSerializedSize == -1)
				{
					memoizedSerializedSize = (hasMessage() ? CodedOutputStream.computeBytesSize(1, WireFields.bytes(ref message_)) : 0) + getUnknownFields().getSerializedSize();
				}
				return memoizedSerializedSize;
			}
		}

		public sealed partial class Data
		{
			/// <summary>
			/// Builds the default instance with the noInit constructor and then calls initFields,
			/// as Dimension does.
			/// </summary>
			static Data()
			{
				defaultInstance = new Data(true);
				defaultInstance.initFields();
			}

			public sealed class Builder : GeneratedMessage.Builder, MessageOrBuilder, MessageLiteOrBuilder, DataOrBuilder
			{
				// Presence bits: 1 varName, 2 dataType, 4 section, 8 bigend, 16 version, 32 compress, 64 crc32.
				private int bitField0_;
				/// <summary>
				/// bigend_ starts true and compress_ starts at NONE. getBigend therefore returns
				/// true when the field was never set or read.
				/// </summary>
				private object varName_ = "";
				private DataType dataType_ = DataType.CHAR;
				/// <summary>
				/// Starts as Section's default instance. mergeFrom uses hasSection, not this value,
				/// to decide whether to merge.
				/// </summary>
				private Section section_ = Section.getDefaultInstance();
				private bool bigend_ = true;
				private int version_;
				private Compress compress_ = Compress.NONE;
				private int crc32_;

				private Builder() { }

				internal Builder(GeneratedMessage.BuilderParent parent) : base(parent) { }

				internal static Builder create() { return new Builder(); }

				public Data getDefaultInstanceForType() { return defaultInstance; }
				protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return internal_static_evvenor_nc2_stream_Data_fieldAccessorTable; }

				/// <summary>
				/// varName and dataType are required, and section_ must be initialized. Section
				/// always reports true, so in practice the first two decide.
				/// </summary>
				public sealed override bool isInitialized() { return hasVarName() && hasDataType() && section_.isInitialized(); }

				public bool hasVarName() { return (bitField0_ & 1) == 1; }
				public string getVarName() { return WireFields.text(ref varName_); }
				public bool hasDataType() { return (bitField0_ & 2) == 2; }
				public DataType getDataType() { return dataType_; }
				public bool hasSection() { return (bitField0_ & 4) == 4; }
				public Section getSection() { return section_; }
				public bool hasBigend() { return (bitField0_ & 8) == 8; }
				public bool getBigend() { return bigend_; }
				public bool hasVersion() { return (bitField0_ & 16) == 16; }
				public int getVersion() { return version_; }
				public bool hasCompress() { return (bitField0_ & 32) == 32; }
				public Compress getCompress() { return compress_; }
				public bool hasCrc32() { return (bitField0_ & 64) == 64; }
				public int getCrc32() { return crc32_; }

				public Builder setVarName(string value)
				{
					if (value == null) throw new java.lang.NullPointerException();
					bitField0_ |= 1;
					varName_ = value;
					onChanged();
					return this;
				}

				public Builder setDataType(DataType value)
				{
					if (value == null) throw new java.lang.NullPointerException();
					bitField0_ |= 2;
					dataType_ = value;
					onChanged();
					return this;
				}

				public Builder setSection(Section value)
				{
					if (value == null) throw new java.lang.NullPointerException();
					bitField0_ |= 4;
					section_ = value;
					onChanged();
					return this;
				}

				/// <summary>
				/// Scalar setters take any value and set their presence bit, so setBigend(true)
				/// still writes field 4.
				/// </summary>
				public Builder setBigend(bool value) { bitField0_ |= 8; bigend_ = value; onChanged(); return this; }
				public Builder setVersion(int value) { bitField0_ |= 16; version_ = value; onChanged(); return this; }

				public Builder setCompress(Compress value)
				{
					if (value == null) throw new java.lang.NullPointerException();
					bitField0_ |= 32;
					compress_ = value;
					onChanged();
					return this;
				}

				public Builder setCrc32(int value) { bitField0_ |= 64; crc32_ = value; onChanged(); return this; }

				public Data build()
				{
					Data result = buildPartial();
					if (!result.isInitialized()) throw newUninitializedMessageException(result);
					return result;
				}

				/// <summary>Parsing entry point: a missing required field is a protocol error.</summary>
				internal Data buildParsed()
				{
					// Used when parsing. A missing varName or dataType becomes an
					// InvalidProtocolBufferException through asInvalidProtocolBufferException.
					Data result = buildPartial();
					if (!result.isInitialized()) throw newUninitializedMessageException(result).asInvalidProtocolBufferException();
					return result;
				}

				public Data buildPartial()
				{
					// All bits are copied unmasked, because the builder holds no lists and every
					// bit is a presence bit.
					Data result = new Data(this);
					result.bitField0_ = bitField0_;
					result.varName_ = varName_;
					result.dataType_ = dataType_;
					result.section_ = section_;
					result.bigend_ = bigend_;
					result.version_ = version_;
					result.compress_ = compress_;
					result.crc32_ = crc32_;
					onBuilt();
					return result;
				}

				public Builder mergeFrom(Data other)
				{
					if (other == getDefaultInstance()) return this;
					if (other.hasVarName()) setVarName(other.getVarName());
					if (other.hasDataType()) setDataType(other.getDataType());
					// When both sides have a section, the two are merged into a new one: this
					// builder's unknown fields first, then other's. Otherwise other's section is
					// taken as it is.
					if (other.hasSection()) setSection(hasSection() ? Section.newBuilder().mergeFrom(section_).mergeFrom(other.getSection()).buildPartial() : other.getSection());
					if (other.hasBigend()) setBigend(other.getBigend());
					if (other.hasVersion()) setVersion(other.getVersion());
					if (other.hasCompress()) setCompress(other.getCompress());
					if (other.hasCrc32()) setCrc32(other.getCrc32());
					mergeUnknownFields(other.getUnknownFields());
					return this;
				}

				public Builder mergeFrom(CodedInputStream input, ExtensionRegistryLite extensionRegistry)
				{
					UnknownFieldSet.Builder unknownFields = UnknownFieldSet.newBuilder(getUnknownFields());
					while (true)
					{
						int tag = input.readTag();
						switch (tag)
						{
							case 0:
								setUnknownFields(unknownFields.build());
								return this;
							case 10:
								bitField0_ |= 1;
								varName_ = input.readBytes();
								break;
							// 16 is field 2. A number outside 0 to 13 goes to unknown varint field
							// 2 and leaves hasDataType false, so buildParsed would then reject the
							// message.
							case 16:
								int rawDataType = input.readEnum();
								DataType dataType = DataType.valueOf(rawDataType);
								if (dataType == null)
								{
									unknownFields.mergeVarintField(2, rawDataType);
								}
								else
								{
									bitField0_ |= 2;
									dataType_ = dataType;
								}
								break;
							// 26 is field 3. A second section record merges into the first one
							// instead of replacing it, because the builder starts from section_
							// when hasSection is true.
							case 26:
								Section.Builder section = Section.newBuilder();
								if (hasSection()) section.mergeFrom(section_);
								input.readMessage(section, extensionRegistry);
								setSection(section.buildPartial());
								break;
							// 32 is field 4 (bigend) and 40 is field 5 (version), both read as
							// varints.
							case 32:
								bitField0_ |= 8;
								bigend_ = input.readBool();
								break;
							case 40:
								bitField0_ |= 16;
								version_ = input.readUInt32();
								break;
							// 48 is field 6. Only 0 is accepted, and any other number goes to
							// unknown field 6 with hasCompress left false.
							case 48:
								int rawCompress = input.readEnum();
								Compress compress = Compress.valueOf(rawCompress);
								if (compress == null)
								{
									unknownFields.mergeVarintField(6, rawCompress);
								}
								else
								{
									bitField0_ |= 32;
									compress_ = compress;
								}
								break;
							// 61 is field 7 with wire type 5: four fixed bytes read by
							// readFixed32, with no varint.
							case 61:
								bitField0_ |= 64;
								crc32_ = input.readFixed32();
								break;
							default:
								if (!parseUnknownField(input, unknownFields, extensionRegistry, tag)) goto case 0;
								break;
						}
					}
				}
			}
		}
	}
}

/// <summary>Assigns NcStreamProto's descriptors and field accessor tables once its file descriptor is built.</summary>
internal sealed class NcStreamDescriptorAssigner : Descriptors.FileDescriptor.InternalDescriptorAssigner
{
	/// <summary>
	/// The index passed to table must match the message's position in the file descriptor, 0 for
	/// Attribute through 8 for Section. Returning null registers no extensions.
	/// </summary>
	public ExtensionRegistry assignDescriptors(Descriptors.FileDescriptor root)
	{
		evvenor.nc2.stream.NcStreamProto.descriptor = root;
		// The names follow the message's fields in order. Attribute's five names match its fields
		// 1 to 5.
		evvenor.nc2.stream.NcStreamProto.internal_static_evvenor_nc2_stream_Attribute_fieldAccessorTable = table(root, 0, out evvenor.nc2.stream.NcStreamProto.internal_static_evvenor_nc2_stream_Attribute_descriptor, "Name", "Type", "Len", "Data", "Sdata");
		evvenor.nc2.stream.NcStreamProto.internal_static_evvenor_nc2_stream_Dimension_fieldAccessorTable = table(root, 1, out evvenor.nc2.stream.NcStreamProto.internal_static_evvenor_nc2_stream_Dimension_descriptor, "Name", "Length", "IsUnlimited", "IsVlen", "IsPrivate");
		evvenor.nc2.stream.NcStreamProto.internal_static_evvenor_nc2_stream_Variable_fieldAccessorTable = table(root, 2, out evvenor.nc2.stream.NcStreamProto.internal_static_evvenor_nc2_stream_Variable_descriptor, "Name", "DataType", "Shape", "Atts", "Unsigned", "Data", "EnumType", "DimIndex");
		// out _ throws the descriptor away for the messages that keep only an accessor table.
		// EnumTypedef and Section pass no names because they declare no fields.
		evvenor.nc2.stream.NcStreamProto.internal_static_evvenor_nc2_stream_Structure_fieldAccessorTable = table(root, 3, out _, "Atts", "Vars", "Structs");
		evvenor.nc2.stream.NcStreamProto.internal_static_evvenor_nc2_stream_EnumTypedef_fieldAccessorTable = table(root, 4, out _);
		evvenor.nc2.stream.NcStreamProto.internal_static_evvenor_nc2_stream_Group_fieldAccessorTable = table(root, 5, out _, "Name", "Dims", "Vars", "Structs", "Atts", "Groups", "EnumTypes");
		evvenor.nc2.stream.NcStreamProto.internal_static_evvenor_nc2_stream_Error_fieldAccessorTable = table(root, 6, out evvenor.nc2.stream.NcStreamProto.internal_static_evvenor_nc2_stream_Error_descriptor, "Message");
		evvenor.nc2.stream.NcStreamProto.internal_static_evvenor_nc2_stream_Data_fieldAccessorTable = table(root, 7, out evvenor.nc2.stream.NcStreamProto.internal_static_evvenor_nc2_stream_Data_descriptor, "VarName", "DataType", "Section", "Bigend", "Version", "Compress", "Crc32");
		evvenor.nc2.stream.NcStreamProto.internal_static_evvenor_nc2_stream_Section_fieldAccessorTable = table(root, 8, out _);
		return null;
	}

	/// <summary>
	/// Looks up the message type at the given index and builds its FieldAccessorTable from the
	/// camel-case names. The table uses each name to find that field's accessor methods, so there
	/// must be one name per field, in field order.
	/// </summary>
	private static GeneratedMessage.FieldAccessorTable table(Descriptors.FileDescriptor root, int index, out Descriptors.Descriptor descriptor, params string[] camelCaseNames)
	{
		descriptor = (Descriptors.Descriptor)root.getMessageTypes().get(index);
		return new GeneratedMessage.FieldAccessorTable(descriptor, camelCaseNames);
	}
}
