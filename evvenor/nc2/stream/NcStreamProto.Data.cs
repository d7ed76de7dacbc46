/*
 * A protocol buffer message that carries seven optional fields: varName, dataType, section,
 * bigend, version, compress and crc32. Each field's presence is one bit in bitField0_. Size
 * computation and writeTo handle only fields whose bit is set, in field-number order, and then
 * append the unknown fields. The name is held as either a string or a ByteString and is converted
 * on demand in whichever direction a caller needs. Instances come from the Builder, either
 * directly or through the parseFrom overloads, and the validation result and serialized size are
 * cached after their first computation.
 */
namespace evvenor.nc2.stream
{

	using Internal = com.google.protobuf.Internal;

	public sealed partial class NcStreamProto
	{

	[System.Serializable]
    public sealed partial class Data : com.google.protobuf.GeneratedMessage, DataOrBuilder
	{
	  /// <summary>
	  /// Shared instance returned by both default-instance getters.
	  /// </summary>
	  private static Data defaultInstance;
	  /// <summary>
	  /// Presence bits: 1 varName, 2 dataType, 4 section, 8 bigend, 16 version, 32 compress, 64
	  /// crc32; a field whose bit is clear is neither counted in the size nor written.
	  /// </summary>
	  private int bitField0_;

	  public const int VARNAME_FIELD_NUMBER = 1;
	  /// <summary>
	  /// Holds a string or a ByteString; getVarName and getVarNameBytes each replace it with the
	  /// form they return, so repeated calls reuse the converted value.
	  /// </summary>
	  private object varName_;

	  public const int DATATYPE_FIELD_NUMBER = 2;
	  private DataType dataType_;

	  public const int SECTION_FIELD_NUMBER = 3;
	  private Section section_;

	  public const int BIGEND_FIELD_NUMBER = 4;
	  private bool bigend_;

	  public const int VERSION_FIELD_NUMBER = 5;
	  private int version_;

	  public const int COMPRESS_FIELD_NUMBER = 6;
	  private Compress compress_;

	  public const int CRC32_FIELD_NUMBER = 7;
	  private int crc32_;

	  /// <summary>
	  /// -1 means not yet checked, 0 means false, 1 means true.
	  /// </summary>
	  private sbyte memoizedIsInitialized;
	  /// <summary>
	  /// -1 until getSerializedSize first runs; later calls return the stored total.
	  /// </summary>
	  private int memoizedSerializedSize;

	  // Use Data.newBuilder() to construct.
	  private Data(Builder builder)
		: base(builder)
	  {
		// Starting both caches at -1 makes the first isInitialized and getSerializedSize calls
		// compute their values.
		memoizedIsInitialized = -1;
		memoizedSerializedSize = -1;
	  }
	  private Data(bool noInit)
	  {
		memoizedIsInitialized = -1;
		memoizedSerializedSize = -1;
	  }

	  public static void internalForceInit()
	  {
	  }

	  public static Data getDefaultInstance()
	  {
		return defaultInstance;
	  }

	  public Data getDefaultInstanceForType()
	  {
		return defaultInstance;
	  }

	  public static com.google.protobuf.Descriptors.Descriptor getDescriptor()
	  {
		return NcStreamProto.internal_static_evvenor_nc2_stream_Data_descriptor;
	  }

	  protected internal override com.google.protobuf.GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable()
	  {
		return NcStreamProto.internal_static_evvenor_nc2_stream_Data_fieldAccessorTable;
	  }

	  public string getVarName()
	  {
		object value = varName_;
		if (value is string)
		{
		  return (string) value;
		}
		// The value is stored as bytes here; the decoded text replaces them only when they are
		// valid UTF-8, so invalid bytes stay intact for serialization and are decoded again on
		// each call.
		com.google.protobuf.ByteString byteString = (com.google.protobuf.ByteString) value;
		string text = byteString.toStringUtf8();
		if (com.google.protobuf.Internal.isValidUtf8(byteString))
		{
		  varName_ = text;
		}
		return text;
	  }

	  public bool hasVarName()
	  {
		return (bitField0_ & 1) == 1;
	  }

	  public bool hasDataType()
	  {
		return (bitField0_ & 2) == 2;
	  }

	  public DataType getDataType()
	  {
		return dataType_;
	  }

	  public bool hasSection()
	  {
		return (bitField0_ & 4) == 4;
	  }

	  public Section getSection()
	  {
		return section_;
	  }

	  public SectionOrBuilder getSectionOrBuilder()
	  {
		return section_;
	  }

	  public bool hasBigend()
	  {
		return (bitField0_ & 8) == 8;
	  }

	  public bool getBigend()
	  {
		return bigend_;
	  }

	  public bool hasVersion()
	  {
		return (bitField0_ & 16) == 16;
	  }

	  public int getVersion()
	  {
		return version_;
	  }

	  public bool hasCompress()
	  {
		return (bitField0_ & 32) == 32;
	  }

	  public Compress getCompress()
	  {
		return compress_;
	  }

	  public bool hasCrc32()
	  {
		return (bitField0_ & 64) == 64;
	  }

	  public int getCrc32()
	  {
		return crc32_;
	  }

	  private void initFields()
	  {
		varName_ = "";
		dataType_ = DataType.CHAR;
		section_ = Section.getDefaultInstance();
		// Of these defaults, only bigend differs from its type's zero value.
		bigend_ = true;
		version_ = 0;
		compress_ = Compress.NONE;
		crc32_ = 0;
	  }

	  public sealed override bool isInitialized()
	  {
		int isInitialized = memoizedIsInitialized;
		if (isInitialized != -1)
		{
		  return isInitialized == 1;
		}
		// varName and dataType are required, so missing either one caches false; section is
		// checked, recursively, only when it is present.
		if (!hasVarName())
		{
		  memoizedIsInitialized = 0;
		  return false;
		}
		if (!hasDataType())
		{
		  memoizedIsInitialized = 0;
		  return false;
		}
		if (hasSection() && !getSection().isInitialized())
		{
		  memoizedIsInitialized = 0;
		  return false;
		}
		memoizedIsInitialized = 1;
		return true;
	  }

	  public override int getSerializedSize()
	  {
		int size = memoizedSerializedSize;
		if (size != -1)
		{
		  return size;
		}
		// Each present field adds its tag plus its encoded value; for example crc32 as fixed32
		// always adds 5 bytes, a one-byte tag plus four, while version adds a varint whose length
		// depends on its value.
		size = 0;
		if ((bitField0_ & 1) == 1)
		{
		  // getVarNameBytes turns a string name into bytes and keeps them, so writeTo reuses the
		  // same ByteString.
		  size += com.google.protobuf.CodedOutputStream.computeBytesSize(1, getVarNameBytes());
		}
		if ((bitField0_ & 2) == 2)
		{
		  size += com.google.protobuf.CodedOutputStream.computeEnumSize(2, dataType_.getNumber());
		}
		if ((bitField0_ & 4) == 4)
		{
		  size += com.google.protobuf.CodedOutputStream.computeMessageSize(3, section_);
		}
		if ((bitField0_ & 8) == 8)
		{
		  size += com.google.protobuf.CodedOutputStream.computeBoolSize(4, bigend_);
		}
		if ((bitField0_ & 16) == 16)
		{
		  size += com.google.protobuf.CodedOutputStream.computeUInt32Size(5, version_);
		}
		if ((bitField0_ & 32) == 32)
		{
		  size += com.google.protobuf.CodedOutputStream.computeEnumSize(6, compress_.getNumber());
		}
		if ((bitField0_ & 64) == 64)
		{
		  size += com.google.protobuf.CodedOutputStream.computeFixed32Size(7, crc32_);
		}
		size += getUnknownFields().getSerializedSize();
		memoizedSerializedSize = size;
		return size;
	  }

	  public override void writeTo(com.google.protobuf.CodedOutputStream output)
	  {
		// Computes and caches the sizes, including section_'s, before writing starts, because the
		// nested message is written with its length in front.
		getSerializedSize();
		if ((bitField0_ & 1) == 1)
		{
		  output.writeBytes(1, getVarNameBytes());
		}
		if ((bitField0_ & 2) == 2)
		{
		  output.writeEnum(2, dataType_.getNumber());
		}
		if ((bitField0_ & 4) == 4)
		{
		  output.writeMessage(3, (com.google.protobuf.MessageLite) section_);
		}
		if ((bitField0_ & 8) == 8)
		{
		  output.writeBool(4, bigend_);
		}
		if ((bitField0_ & 16) == 16)
		{
		  output.writeUInt32(5, version_);
		}
		if ((bitField0_ & 32) == 32)
		{
		  output.writeEnum(6, compress_.getNumber());
		}
		if ((bitField0_ & 64) == 64)
		{
		  output.writeFixed32(7, crc32_);
		}
		// Fields that were not recognized when parsing are written back after the known ones.
		getUnknownFields().writeTo(output);
	  }

	  private com.google.protobuf.ByteString getVarNameBytes()
	  {
		object value = varName_;
		if (!(value is string))
		{
		  return (com.google.protobuf.ByteString) value;
		}
		// Encodes once and stores the bytes in place of the string for later size and write calls.
		com.google.protobuf.ByteString byteString = com.google.protobuf.ByteString.copyFromUtf8((string) value);
		varName_ = byteString;
		return byteString;
	  }

	  protected internal override object writeReplace()
	  {
		return base.writeReplace();
	  }

	  public static Data parseFrom(com.google.protobuf.ByteString data)
	  {
		// Every parseFrom overload merges its input into a fresh builder and finishes with
		// buildParsed.
		return ((Builder) newBuilder().mergeFrom(data)).buildParsed();
	  }
	  public static Data parseFrom(com.google.protobuf.ByteString data,
		  com.google.protobuf.ExtensionRegistryLite extensionRegistry)
	  {
		return ((Builder) newBuilder().mergeFrom(data, extensionRegistry))
			 .buildParsed();
	  }
	  public static Data parseFrom(byte[] data)
	  {
		return ((Builder) newBuilder().mergeFrom(data)).buildParsed();
	  }
	  public static Data parseFrom(byte[] data,
		  com.google.protobuf.ExtensionRegistryLite extensionRegistry)
	  {
		return ((Builder) newBuilder().mergeFrom(data, extensionRegistry))
			 .buildParsed();
	  }
	  public static Data parseFrom(java.io.InputStream input)
	  {
		return ((Builder) newBuilder().mergeFrom(input)).buildParsed();
	  }

	  public static Builder newBuilder()
	  {
		return Builder.create();
	  }

	  public static Builder newBuilder(Data prototype)
	  {
		// Copies the prototype's contents into a new builder; toBuilder uses this to get an
		// editable copy of this message.
		return newBuilder().mergeFrom(prototype);
	  }

	  public Builder newBuilderForType()
	  {
		return newBuilder();
	  }

	  protected internal Builder newBuilderForType(com.google.protobuf.GeneratedMessage.BuilderParent parent)
	  {
		// The builder is created with the given parent, unlike newBuilderForType() which builds a
		// standalone one.
		Builder result = new Builder(parent);
		return result;
	  }

	  public Builder toBuilder()
	  {
		return newBuilder(this);
	  }
	}
  }
}
