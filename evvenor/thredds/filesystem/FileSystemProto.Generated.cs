/*
 * Defines the wire messages for a file-system listing: Attribute is a named, typed value with a
 * length and optional raw bytes; File holds a name, time, size, directory flag and attributes;
 * Directory holds a path, time, files and attributes. Each message has a builder. The static
 * constructor parses the embedded descriptor and hands it to DescriptorAssigner, which fills the
 * static descriptor and accessor-table fields that every message and builder reads. Data enters a
 * builder through setters or through mergeFrom reading tags off a CodedInputStream. It leaves
 * through build or buildPartial as a message whose writeTo and getSerializedSize emit only fields
 * whose presence bits are set. Directory nests File and both nest Attribute, so a parent is
 * initialized only when every nested entry is.
 */
using com.google.protobuf;
using java.util;
using evvenor;

namespace thredds.filesystem
{
	/// <summary>
	/// The generated halves of FileSystemProto that the other files use but do not hold: the file descriptor, the
	/// messages Attribute, File and Directory (fields, wire reading and writing, building) and the builder parts.
	/// Field numbers follow the order of the OrBuilder interfaces and the builders' presence bits.
	/// </summary>
	public sealed partial class FileSystemProto : java.lang.Object
	{
		/// <summary>
		/// Set once by DescriptorAssigner during the static constructor. The class has an explicit
		/// static constructor, so reading any of these static fields runs it first.
		/// </summary>
		private static Descriptors.Descriptor internal_static_Attribute_descriptor;
		private static GeneratedMessage.FieldAccessorTable internal_static_Attribute_fieldAccessorTable;
		private static Descriptors.Descriptor internal_static_File_descriptor;
		private static GeneratedMessage.FieldAccessorTable internal_static_File_fieldAccessorTable;
		private static GeneratedMessage.FieldAccessorTable internal_static_Directory_fieldAccessorTable;

		static FileSystemProto()
		{
			// Serialized FileDescriptorProto of the file-system cache messages, one char per byte.
			string[] descriptorData = new string[]
			{
				"\n\u001Bfilesystem/fileSystem.proto\u0012\nfilesystem\"\u00B1\u0001\n\u0009Attribute\u0012\u000C\n\u0004name\u0018\u0001 \u0002(\u0009\u0012(\n\u0004type\u0018\u0002 \u0002(\u000E2\u001A.filesystem.Attribute.Type\u0012\u000B\n\u0003len\u0018\u0003 \u0002(\u000D\u0012\u000C\n\u0004data\u0018\u0004 \u0001(\u000C\"Q\n\u0004Type\u0012\n\n\u0006STRING\u0010\u0000\u0012\u0008\n\u0004BYTE\u0010\u0001",
				"\u0012\u0009\n\u0005SHORT\u0010\u0002\u0012\u0007\n\u0003INT\u0010\u0003\u0012\u0008\n\u0004LONG\u0010\u0004\u0012\u0009\n\u0005FLOAT\u0010\u0005\u0012\n\n\u0006DOUBLE\u0010\u0006\"t\n\u0004File\u0012\u000C\n\u0004name\u0018\u0001 \u0002(\u0009\u0012\u0014\n\u000ClastModified\u0018\u0002 \u0001(\u0003\u0012\u000E\n\u0006length\u0018\u0003 \u0001(\u0004\u0012\u0013\n\u000BisDirectory\u0018\u0004 ",
				"\u0002(\u0008\u0012#\n\u0004atts\u0018\u0005 \u0003(\u000B2\u0015.filesystem.Attribute\"u\n\u0009Directory\u0012\u000C\n\u0004path\u0018\u0001 \u0001(\u0009\u0012\u0014\n\u000ClastModified\u0018\u0002 \u0001(\u0003\u0012\u001F\n\u0005files\u0018\u0003 \u0003(\u000B2\u0010.filesystem.File\u0012#\n\u0004atts\u0018\u0004 \u0003(\u000B2\u0015.filesystem.Attribute"
			};
			// Joins the chunks and parses them with no dependency files, which is what the empty
			// array means. It then calls DescriptorAssigner.assignDescriptors with the built file,
			// so the fields above are filled before any message reads them.
			Descriptors.FileDescriptor.internalBuildGeneratedFileFrom(descriptorData, new Descriptors.FileDescriptor[0], new DescriptorAssigner());
		}

		internal static Descriptors.Descriptor getFileMessageDescriptor() { return internal_static_File_descriptor; }
		internal static GeneratedMessage.FieldAccessorTable getFileMessageFieldAccessorTable() { return internal_static_File_fieldAccessorTable; }

		private sealed class DescriptorAssigner : Descriptors.FileDescriptor.InternalDescriptorAssigner
		{
			public ExtensionRegistry assignDescriptors(Descriptors.FileDescriptor root)
			{
				// Message types come back in declaration order, so indexes 0, 1 and 2 are
				// Attribute, File and Directory; the casts here must stay in step with that order.
				internal_static_Attribute_descriptor = (Descriptors.Descriptor)root.getMessageTypes().get(0);
				// Each name is the stem that the accessor table pairs with the get, set and has
				// methods, listed in field-number order.
				internal_static_Attribute_fieldAccessorTable = new GeneratedMessage.FieldAccessorTable(internal_static_Attribute_descriptor, new string[] { "Name", "Type", "Len", "Data" });
				internal_static_File_descriptor = (Descriptors.Descriptor)root.getMessageTypes().get(1);
				internal_static_File_fieldAccessorTable = new GeneratedMessage.FieldAccessorTable(internal_static_File_descriptor, new string[] { "Name", "LastModified", "Length", "IsDirectory", "Atts" });
				internal_static_Directory_fieldAccessorTable = new GeneratedMessage.FieldAccessorTable((Descriptors.Descriptor)root.getMessageTypes().get(2), new string[] { "Path", "LastModified", "Files", "Atts" });
				// No extensions are declared, so there is no registry to return.
				return null;
			}
		}

		public sealed partial class Attribute : GeneratedMessage, MessageOrBuilder, MessageLiteOrBuilder, AttributeOrBuilder
		{
			/// <summary>
			/// Shared empty message with every presence bit clear, so every has method is false;
			/// mergeFrom checks for it by reference to skip work.
			/// </summary>
			private static readonly Attribute defaultInstance = new Attribute();
			// Presence bits: 1 name, 2 type, 4 len, 8 data.
			private int bitField0_;
			/// <summary>
			/// Typed object because it holds either the string given to setName or the ByteString
			/// read from tag 10; getName and writeTo pass it by ref to WireFields, so they may
			/// replace the stored form.
			/// </summary>
			private object name_ = "";
			private Type type_ = Type.STRING;
			/// <summary>
			/// Read with readUInt32 into an int, so a wire value above int.MaxValue comes back
			/// negative: 3000000000 reads as -1294967296.
			/// </summary>
			private int len_;
			private ByteString data_ = ByteString.EMPTY;
			/// <summary>
			/// -1 means the size is not yet computed. A built message is not changed afterwards, so
			/// the first computed size is reused.
			/// </summary>
			private int memoizedSerializedSize = -1;

			private Attribute() { }

			/// <summary>
			/// Only base state comes from the builder; buildPartial copies the field values in
			/// right after.
			/// </summary>
			private Attribute(Builder builder) : base(builder) { }

			public static Attribute getDefaultInstance() { return defaultInstance; }
			public Attribute getDefaultInstanceForType() { return defaultInstance; }
			public static Descriptors.Descriptor getDescriptor() { return internal_static_Attribute_descriptor; }
			protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return internal_static_Attribute_fieldAccessorTable; }
			/// <summary>
			/// A null parent gives a standalone builder that reports its changes to no enclosing
			/// builder.
			/// </summary>
			public static Builder newBuilder() { return new Builder(null); }
			internal Builder newBuilderForType(GeneratedMessage.BuilderParent parent) { return new Builder(parent); }

			/// <summary>
			/// Presence is kept apart from the value, so a field explicitly set to its default,
			/// such as len 0, still counts as present.
			/// </summary>
			public bool hasName() { return (bitField0_ & 1) == 1; }
			public string getName() { return WireFields.text(ref name_); }
			public bool hasType() { return (bitField0_ & 2) == 2; }
			public Type getType() { return type_; }
			public bool hasLen() { return (bitField0_ & 4) == 4; }
			public int getLen() { return len_; }
			public bool hasData() { return (bitField0_ & 8) == 8; }
			public ByteString getData() { return data_; }

			/// <summary>
			/// Name, type and len are required, and data may be absent; an Attribute missing any of
			/// the three fails build.
			/// </summary>
			public sealed override bool isInitialized() { return hasName() && hasType() && hasLen(); }

			public override void writeTo(CodedOutputStream output)
			{
				// Fills memoizedSerializedSize before any bytes are written; the returned value
				// itself is not needed here.
				getSerializedSize();
				// Fields go out in field-number order and only when their presence bit is set, and
				// the unknown fields kept from parsing are written last.
				if (hasName()) output.writeBytes(1, WireFields.bytes(ref name_));
				if (hasType()) output.writeEnum(2, type_.getNumber());
				if (hasLen()) output.writeUInt32(3, len_);
				if (hasData()) output.writeBytes(4, data_);
				getUnknownFields().writeTo(output);
			}

			public override int getSerializedSize()
			{
				if (memoizedSerializedSize != -1) return memoizedSerializedSize;
				// Worked size for name "ab", type INT, len 5 and no data: the name takes 1 tag + 1
				// length + 2 bytes, the enum number 3 takes 1 + 1, and len takes 1 + 1, so 8 bytes
				// plus any kept unknown fields.
				int size = getUnknownFields().getSerializedSize();
				if (hasName()) size += CodedOutputStream.computeBytesSize(1, WireFields.bytes(ref name_));
				if (hasType()) size += CodedOutputStream.computeEnumSize(2, type_.getNumber());
				if (hasLen()) size += CodedOutputStream.computeUInt32Size(3, len_);
				if (hasData()) size += CodedOutputStream.computeBytesSize(4, data_);
				return memoizedSerializedSize = size;
			}

			public sealed partial class Builder
			{
				/// <summary>
				/// Same presence bits as the message; buildPartial copies them over unchanged.
				/// </summary>
				private int bitField0_;
				private object name_ = "";
				private Type type_ = Type.STRING;
				private int len_;
				private ByteString data_ = ByteString.EMPTY;

				internal Builder(GeneratedMessage.BuilderParent parent) : base(parent) { }

				public Attribute getDefaultInstanceForType() { return defaultInstance; }
				protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return internal_static_Attribute_fieldAccessorTable; }
				/// <summary>
				/// Same rule as the message, so a builder can be checked before build would throw.
				/// </summary>
				public sealed override bool isInitialized() { return hasName() && hasType() && hasLen(); }

				public bool hasName() { return (bitField0_ & 1) == 1; }
				public string getName() { return WireFields.text(ref name_); }
				public bool hasType() { return (bitField0_ & 2) == 2; }
				public Type getType() { return type_; }
				public bool hasLen() { return (bitField0_ & 4) == 4; }
				public int getLen() { return len_; }
				public bool hasData() { return (bitField0_ & 8) == 8; }
				public ByteString getData() { return data_; }

				public Builder setName(string value)
				{
					// Null is refused before anything changes, so the presence bit is never set
					// over a null name.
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
				/// No range check: any int, including 0 and negatives, is accepted and marks len as
				/// present.
				/// </summary>
				public Builder setLen(int value) { bitField0_ |= 4; len_ = value; onChanged(); return this; }

				public Builder setData(ByteString value)
				{
					if (value == null) throw new java.lang.NullPointerException();
					bitField0_ |= 8;
					data_ = value;
					onChanged();
					return this;
				}

				/// <summary>
				/// Resets the base's unknown fields as well as every field and presence bit, so the
				/// builder again matches the default instance.
				/// </summary>
				public new Builder clear()
				{
					base.clear();
					bitField0_ = 0;
					name_ = "";
					type_ = Type.STRING;
					len_ = 0;
					data_ = ByteString.EMPTY;
					return this;
				}

				/// <summary>
				/// Copies through buildPartial, so a builder still missing required fields can be
				/// cloned; the copy is a new standalone builder.
				/// </summary>
				public Builder clone() { return newBuilder().mergeFrom(buildPartial()); }

				public Attribute build()
				{
					Attribute result = buildPartial();
					// Throws the unchecked uninitialized-message error; buildPartial is the way to
					// get an incomplete message.
					if (!result.isInitialized()) throw newUninitializedMessageException(result);
					return result;
				}

				public Attribute buildPartial()
				{
					Attribute result = new Attribute(this);
					// The message shares values with the builder. Strings and ByteString are
					// immutable, so later setter calls replace the builder's references without
					// touching this result.
					result.bitField0_ = bitField0_;
					result.name_ = name_;
					result.type_ = type_;
					result.len_ = len_;
					result.data_ = data_;
					onBuilt();
					return result;
				}

				public Builder mergeFrom(Attribute other)
				{
					// Reference check against the shared default, since merging it would add
					// nothing.
					if (other == getDefaultInstance()) return this;
					// Fields set in other overwrite this builder's values, and fields absent in
					// other leave them as they are.
					if (other.hasName()) setName(other.getName());
					if (other.hasType()) setType(other.getType());
					if (other.hasLen()) setLen(other.getLen());
					if (other.hasData()) setData(other.getData());
					mergeUnknownFields(other.getUnknownFields());
					return this;
				}

				public Builder mergeFrom(CodedInputStream input, ExtensionRegistryLite extensionRegistry)
				{
					// Starts from the unknown fields already held, so a merge adds to them rather
					// than replacing them.
					UnknownFieldSet.Builder unknownFields = UnknownFieldSet.newBuilder(getUnknownFields());
					while (true)
					{
						// A tag is the field number shifted left three bits plus the wire type: 10
						// is field 1 length-delimited, 16 is field 2 varint, 24 is field 3 varint
						// and 34 is field 4 length-delimited.
						int tag = input.readTag();
						switch (tag)
						{
							// readTag gives 0 at end of input; the unknowns gathered so far are
							// stored before returning.
							case 0:
								setUnknownFields(unknownFields.build());
								return this;
							case 10:
								bitField0_ |= 1;
								// Stored as a raw ByteString, so no text decoding happens during
								// parsing.
								name_ = input.readBytes();
								break;
							case 16:
								int raw = input.readEnum();
								Type type = Type.valueOf(raw);
								// valueOf gives null for a number with no constant. That number is
								// kept as an unknown varint field 2 so it is written back out,
								// while type_ keeps its previous value and presence.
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
							case 24:
								bitField0_ |= 4;
								len_ = input.readUInt32();
								break;
							case 34:
								bitField0_ |= 8;
								data_ = input.readBytes();
								break;
							default:
								// Any other tag is stored among the unknown fields; a false
								// return, as for an end-group tag, ends the message like end of
								// input.
								if (!parseUnknownField(input, unknownFields, extensionRegistry, tag)) goto case 0;
								break;
						}
					}
				}
			}
		}

		public sealed partial class File
		{
			private static readonly File defaultInstance = new File();
			// Presence bits: 1 name, 2 lastModified, 4 length, 8 isDirectory.
			private int bitField0_;
			private object name_ = "";
			/// <summary>
			/// Written signed with writeInt64, while length_ uses the unsigned 64-bit form.
			/// </summary>
			private long lastModified_;
			private long length_;
			private bool isDirectory_;
			/// <summary>
			/// Starts as the shared immutable empty list; built messages receive their list from
			/// buildPartial.
			/// </summary>
			private java.util.List atts_ = Collections.emptyList();
			private int memoizedSerializedSize = -1;

			private File() { }

			private File(Builder builder) : base(builder) { }

			public static File getDefaultInstance() { return defaultInstance; }
			public File getDefaultInstanceForType() { return defaultInstance; }
			public static Descriptors.Descriptor getDescriptor() { return getFileMessageDescriptor(); }
			protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return getFileMessageFieldAccessorTable(); }
			public static Builder newBuilder() { return Builder.create(); }
			internal Builder newBuilderForType(GeneratedMessage.BuilderParent parent) { return new Builder(parent); }

			/// <summary>Parses a file entry; a missing required field is an InvalidProtocolBufferException.</summary>
			public static File parseFrom(byte[] data) { return ((Builder)newBuilder().mergeFrom(data)).buildParsed(); }

			public bool hasName() { return (bitField0_ & 1) == 1; }
			public string getName() { return WireFields.text(ref name_); }
			public bool hasLastModified() { return (bitField0_ & 2) == 2; }
			public long getLastModified() { return lastModified_; }
			public bool hasLength() { return (bitField0_ & 4) == 4; }
			public long getLength() { return length_; }
			public bool hasIsDirectory() { return (bitField0_ & 8) == 8; }
			public bool getIsDirectory() { return isDirectory_; }
			/// <summary>
			/// The message's own list is returned directly. Both list getters return the same
			/// object, because each Attribute entry is also an AttributeOrBuilder.
			/// </summary>
			public java.util.List getAttsList() { return atts_; }
			public int getAttsCount() { return atts_.size(); }
			public Attribute getAtts(int index) { return (Attribute)atts_.get(index); }
			public java.util.List getAttsOrBuilderList() { return atts_; }
			public AttributeOrBuilder getAttsOrBuilder(int index) { return (AttributeOrBuilder)atts_.get(index); }

			/// <summary>
			/// Name and isDirectory are required and lastModified and length are optional; each
			/// attribute must also carry its own required fields.
			/// </summary>
			public sealed override bool isInitialized() { return hasName() && hasIsDirectory() && WireFields.initialized(atts_); }

			public override void writeTo(CodedOutputStream output)
			{
				getSerializedSize();
				if (hasName()) output.writeBytes(1, WireFields.bytes(ref name_));
				if (hasLastModified()) output.writeInt64(2, lastModified_);
				// writeUInt64 emits the long's bits as unsigned, so a negative length is written
				// as a ten-byte varint.
				if (hasLength()) output.writeUInt64(3, length_);
				if (hasIsDirectory()) output.writeBool(4, isDirectory_);
				// Repeated attributes are written as field 5 after the scalar fields, which keeps
				// field-number order.
				WireFields.write(output, 5, atts_);
				getUnknownFields().writeTo(output);
			}

			public override int getSerializedSize()
			{
				if (memoizedSerializedSize != -1) return memoizedSerializedSize;
				// The attribute list is summed unconditionally, since field 5 has no presence bit.
				int size = getUnknownFields().getSerializedSize() + WireFields.size(5, atts_);
				if (hasName()) size += CodedOutputStream.computeBytesSize(1, WireFields.bytes(ref name_));
				if (hasLastModified()) size += CodedOutputStream.computeInt64Size(2, lastModified_);
				if (hasLength()) size += CodedOutputStream.computeUInt64Size(3, length_);
				if (hasIsDirectory()) size += CodedOutputStream.computeBoolSize(4, isDirectory_);
				return memoizedSerializedSize = size;
			}

			public sealed partial class Builder
			{
				// Bit 16 marks atts_ as this builder's own copy.
				private int bitField0_;
				private object name_ = "";
				private long lastModified_;
				private long length_;
				private bool isDirectory_;
				private java.util.List atts_ = Collections.emptyList();
				/// <summary>
				/// Once created, it owns the attribute entries and atts_ is set to null, so any
				/// code after that point must go through the field builder.
				/// </summary>
				private RepeatedFieldBuilder attsBuilder_;

				private Builder() { }

				internal Builder(GeneratedMessage.BuilderParent parent) : base(parent) { }

				/// <summary>
				/// Standalone builder with no parent, used by newBuilder.
				/// </summary>
				internal static Builder create() { return new Builder(); }

				public Builder setName(string value)
				{
					if (value == null) throw new java.lang.NullPointerException();
					bitField0_ |= 1;
					name_ = value;
					onChanged();
					return this;
				}

				/// <summary>
				/// Any value is accepted. Bits 2, 4 and 8 are set even for 0 or false, so an
				/// isDirectory of false still satisfies the required check.
				/// </summary>
				public Builder setLastModified(long value) { bitField0_ |= 2; lastModified_ = value; onChanged(); return this; }
				public Builder setLength(long value) { bitField0_ |= 4; length_ = value; onChanged(); return this; }
				public Builder setIsDirectory(bool value) { bitField0_ |= 8; isDirectory_ = value; onChanged(); return this; }

				private void ensureAttsIsMutable()
				{
					// Copy-on-write: the first change copies the list into a new ArrayList and
					// sets bit 16, because the starting list is the immutable empty list or one
					// shared with a message. Later calls see the bit and reuse the copy.
					if ((bitField0_ & 16) != 16) { atts_ = new ArrayList(atts_); bitField0_ |= 16; }
				}

				private RepeatedFieldBuilder getAttsFieldBuilder()
				{
					if (attsBuilder_ == null)
					{
						// Takes the current list, whether this builder owns it, the parent for
						// child changes and the clean state.
						attsBuilder_ = new RepeatedFieldBuilder(atts_, (bitField0_ & 16) == 16, getParentForChildren(), isClean());
						atts_ = null;
					}
					return attsBuilder_;
				}

				public File build()
				{
					File result = buildPartial();
					if (!result.isInitialized()) throw newUninitializedMessageException(result);
					return result;
				}

				internal File buildParsed()
				{
					File result = buildPartial();
					// Parsing callers get InvalidProtocolBufferException instead of the unchecked
					// error that build throws.
					if (!result.isInitialized()) throw newUninitializedMessageException(result).asInvalidProtocolBufferException();
					return result;
				}

				public File buildPartial()
				{
					File result = new File(this);
					// The & 15 keeps bits 1, 2, 4 and 8 and drops 16, because the ownership bit
					// belongs to the builder, not the message. For example, bits 31 become 15.
					result.bitField0_ = bitField0_ & 15;
					result.name_ = name_;
					result.lastModified_ = lastModified_;
					result.length_ = length_;
					result.isDirectory_ = isDirectory_;
					// atts_ and bitField0_ go in by ref, so this call can change the builder's
					// list and bit 16 as well as produce the message's list; it also takes
					// attsBuilder_.
					result.atts_ = WireFields.built(ref atts_, attsBuilder_, ref bitField0_, 16);
					onBuilt();
					return result;
				}

				public Builder mergeFrom(File other)
				{
					if (other == getDefaultInstance()) return this;
					if (other.hasName()) setName(other.getName());
					if (other.hasLastModified()) setLastModified(other.getLastModified());
					if (other.hasLength()) setLength(other.getLength());
					if (other.hasIsDirectory()) setIsDirectory(other.getIsDirectory());
					// Attributes are appended one by one after this builder's own, so merging the
					// same file twice duplicates them.
					foreach (Attribute att in other.atts_) addAtts(att);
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
							case 16:
								// Tags 16, 24 and 32 are fields 2, 3 and 4 as varints; field 4 is
								// read as a bool.
								bitField0_ |= 2;
								lastModified_ = input.readInt64();
								break;
							case 24:
								bitField0_ |= 4;
								length_ = input.readUInt64();
								break;
							case 32:
								bitField0_ |= 8;
								isDirectory_ = input.readBool();
								break;
							case 42:
								// Tag 42 is field 5 length-delimited, one nested Attribute per
								// occurrence. It is added with buildPartial, so an attribute
								// missing required fields is not rejected here but later makes the
								// File fail isInitialized.
								Attribute.Builder att = Attribute.newBuilder();
								input.readMessage(att, extensionRegistry);
								addAtts(att.buildPartial());
								break;
							default:
								if (!parseUnknownField(input, unknownFields, extensionRegistry, tag)) goto case 0;
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Top of the tree: a path and time plus nested files and attributes, none of them required
		/// on its own.
		/// </summary>
		public sealed class Directory : GeneratedMessage, MessageOrBuilder, MessageLiteOrBuilder, DirectoryOrBuilder
		{
			private static readonly Directory defaultInstance = new Directory();
			// Presence bits: 1 path, 2 lastModified.
			private int bitField0_;
			private object path_ = "";
			private long lastModified_;
			private java.util.List files_ = Collections.emptyList();
			private java.util.List atts_ = Collections.emptyList();
			private int memoizedSerializedSize = -1;

			private Directory() { }

			private Directory(Builder builder) : base(builder) { }

			public static Directory getDefaultInstance() { return defaultInstance; }
			public Directory getDefaultInstanceForType() { return defaultInstance; }
			protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return internal_static_Directory_fieldAccessorTable; }
			public static Builder newBuilder() { return new Builder(null); }
			internal Builder newBuilderForType(GeneratedMessage.BuilderParent parent) { return new Builder(parent); }

			public bool hasPath() { return (bitField0_ & 1) == 1; }
			public string getPath() { return WireFields.text(ref path_); }
			public bool hasLastModified() { return (bitField0_ & 2) == 2; }
			public long getLastModified() { return lastModified_; }
			public java.util.List getFilesList() { return files_; }
			public File getFiles(int index) { return (File)files_.get(index); }
			public int getFilesCount() { return files_.size(); }
			public java.util.List getFilesOrBuilderList() { return files_; }
			public FileOrBuilder getFilesOrBuilder(int index) { return (FileOrBuilder)files_.get(index); }
			public java.util.List getAttsList() { return atts_; }
			public Attribute getAtts(int index) { return (Attribute)atts_.get(index); }
			public int getAttsCount() { return atts_.size(); }
			public java.util.List getAttsOrBuilderList() { return atts_; }
			public AttributeOrBuilder getAttsOrBuilder(int index) { return (AttributeOrBuilder)atts_.get(index); }

			/// <summary>
			/// No singular field is required, and the check only passes down to each file and
			/// attribute, so an empty Directory is initialized.
			/// </summary>
			public sealed override bool isInitialized() { return WireFields.initialized(files_) && WireFields.initialized(atts_); }

			public override void writeTo(CodedOutputStream output)
			{
				getSerializedSize();
				if (hasPath()) output.writeBytes(1, WireFields.bytes(ref path_));
				if (hasLastModified()) output.writeInt64(2, lastModified_);
				// Files as field 3 and then attributes as field 4 follow path and lastModified,
				// keeping field-number order.
				WireFields.write(output, 3, files_);
				WireFields.write(output, 4, atts_);
				getUnknownFields().writeTo(output);
			}

			public override int getSerializedSize()
			{
				if (memoizedSerializedSize != -1) return memoizedSerializedSize;
				int size = getUnknownFields().getSerializedSize() + WireFields.size(3, files_) + WireFields.size(4, atts_);
				if (hasPath()) size += CodedOutputStream.computeBytesSize(1, WireFields.bytes(ref path_));
				if (hasLastModified()) size += CodedOutputStream.computeInt64Size(2, lastModified_);
				return memoizedSerializedSize = size;
			}

			public sealed class Builder : GeneratedMessage.Builder, MessageOrBuilder, MessageLiteOrBuilder, DirectoryOrBuilder
			{
				/// <summary>
				/// Only bits 1 and 2 are used; the lists here are always this builder's own
				/// ArrayLists, so no ownership bit is needed.
				/// </summary>
				private int bitField0_;
				private object path_ = "";
				private long lastModified_;
				/// <summary>
				/// A fresh mutable copy per builder, so add calls never touch the shared empty
				/// list.
				/// </summary>
				private java.util.List files_ = new ArrayList(Collections.emptyList());
				private java.util.List atts_ = new ArrayList(Collections.emptyList());

				internal Builder(GeneratedMessage.BuilderParent parent) : base(parent) { }

				public Directory getDefaultInstanceForType() { return defaultInstance; }
				protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return internal_static_Directory_fieldAccessorTable; }
				public sealed override bool isInitialized() { return WireFields.initialized(files_) && WireFields.initialized(atts_); }

				public bool hasPath() { return (bitField0_ & 1) == 1; }
				public string getPath() { return WireFields.text(ref path_); }
				public bool hasLastModified() { return (bitField0_ & 2) == 2; }
				public long getLastModified() { return lastModified_; }
				/// <summary>
				/// A read-only view over the live list, so later addFiles calls show through it.
				/// </summary>
				public java.util.List getFilesList() { return Collections.unmodifiableList(files_); }
				public File getFiles(int index) { return (File)files_.get(index); }
				public int getFilesCount() { return files_.size(); }
				public java.util.List getFilesOrBuilderList() { return getFilesList(); }
				/// <summary>
				/// A built File is also a FileOrBuilder, so this returns the stored message itself.
				/// </summary>
				public FileOrBuilder getFilesOrBuilder(int index) { return getFiles(index); }
				public java.util.List getAttsList() { return Collections.unmodifiableList(atts_); }
				public Attribute getAtts(int index) { return (Attribute)atts_.get(index); }
				public int getAttsCount() { return atts_.size(); }
				public java.util.List getAttsOrBuilderList() { return getAttsList(); }
				public AttributeOrBuilder getAttsOrBuilder(int index) { return getAtts(index); }

				public Builder setPath(string value)
				{
					if (value == null) throw new java.lang.NullPointerException();
					bitField0_ |= 1;
					path_ = value;
					onChanged();
					return this;
				}

				public Builder setLastModified(long value) { bitField0_ |= 2; lastModified_ = value; onChanged(); return this; }

				public Builder addFiles(File value)
				{
					// Null is refused and duplicates are kept; the file's required fields are not
					// checked until build.
					if (value == null) throw new java.lang.NullPointerException();
					files_.add(value);
					onChanged();
					return this;
				}

				public Builder addAtts(Attribute value)
				{
					if (value == null) throw new java.lang.NullPointerException();
					atts_.add(value);
					onChanged();
					return this;
				}

				public Directory build()
				{
					Directory result = buildPartial();
					if (!result.isInitialized()) throw newUninitializedMessageException(result);
					return result;
				}

				public Directory buildPartial()
				{
					Directory result = new Directory(this);
					// Copied whole, since this builder keeps no bits beyond the presence bits.
					result.bitField0_ = bitField0_;
					result.path_ = path_;
					result.lastModified_ = lastModified_;
					// Copies into a new list before wrapping it, so later adds to the builder
					// never change a message already built.
					result.files_ = Collections.unmodifiableList(new ArrayList(files_));
					result.atts_ = Collections.unmodifiableList(new ArrayList(atts_));
					onBuilt();
					return result;
				}

				public Builder mergeFrom(Directory other)
				{
					if (other == getDefaultInstance()) return this;
					if (other.hasPath()) setPath(other.getPath());
					if (other.hasLastModified()) setLastModified(other.getLastModified());
					// Lists are appended as they stand, sharing entries with other, while path and
					// lastModified are overwritten only when other has them.
					files_.addAll(other.files_);
					atts_.addAll(other.atts_);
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
								path_ = input.readBytes();
								break;
							case 16:
								bitField0_ |= 2;
								lastModified_ = input.readInt64();
								break;
							// Tag 26 is field 3 length-delimited, one nested File per occurrence.
							// It is built with buildPartial, so its required fields are checked
							// only when the Directory is built.
							case 26:
								File.Builder file = File.newBuilder();
								input.readMessage(file, extensionRegistry);
								addFiles(file.buildPartial());
								break;
							// Tag 34 is field 4, a nested Attribute added the same way.
							case 34:
								Attribute.Builder att = Attribute.newBuilder();
								input.readMessage(att, extensionRegistry);
								addAtts(att.buildPartial());
								break;
							default:
								// Unknown and end-group tags are handled as in Attribute.
								if (!parseUnknownField(input, unknownFields, extensionRegistry, tag)) goto case 0;
								break;
						}
					}
				}
			}
		}
	}
}

/// <summary>Maps wire numbers to FileSystemProto.Attribute.Type constants.</summary>
internal sealed class AttributeTypeValueMap : Internal.EnumLiteMap
{
	/// <summary>
	/// Returns what Type.valueOf gives for the number; a number with no constant yields null, the
	/// same result the parser treats as unknown at tag 16.
	/// </summary>
	public Internal.EnumLite findValueByNumber(int number) { return thredds.filesystem.FileSystemProto.Attribute.Type.valueOf(number); }
}
