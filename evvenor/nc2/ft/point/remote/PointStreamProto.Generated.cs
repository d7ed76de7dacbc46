/*
 * Defines the protocol buffer messages for point feature streams, each paired with a Builder that
 * gathers fields and copies them into a message that has only getters. A builder is filled through
 * setters, through mergeFrom of another message, or by reading wire records in
 * mergeFrom(CodedInputStream). build or buildPartial then copies the builder's fields into a new
 * message. A message reports field presence through bit flags, checks its required fields in
 * isInitialized, and writes itself with writeTo using the size cached by getSerializedSize.
 * PointStreamDescriptorAssigner must run once the file descriptor exists, because every
 * internalGetFieldAccessorTable returns a table that it stores.
 */
using com.google.protobuf;
using java.util;
using evvenor;
using evvenor.nc2.stream;

namespace evvenor.nc2.ft.point.remote
{
	/// <summary>
	/// The generated halves of PointStreamProto that the other files use but do not hold: the messages Location,
	/// Member and Station, the message parts of PointFeature, the builder parts (fields, wire reading, building)
	/// and the OrBuilder interfaces. Field numbers and types follow the embedded descriptor.
	/// </summary>
	public sealed partial class PointStreamProto : java.lang.Object
	{
		/// <summary>
		/// Each OrBuilder interface is implemented by both a message and its Builder, so code that
		/// only reads fields can accept either one.
		/// </summary>
		public interface LocationOrBuilder : MessageOrBuilder, MessageLiteOrBuilder { }
		public interface PointFeatureOrBuilder : MessageOrBuilder, MessageLiteOrBuilder { }
		public interface MemberOrBuilder : MessageOrBuilder, MessageLiteOrBuilder { }
		public interface PointFeatureCollectionOrBuilder : MessageOrBuilder, MessageLiteOrBuilder { }
		public interface StationOrBuilder : MessageOrBuilder, MessageLiteOrBuilder { }
		public interface StationListOrBuilder : MessageOrBuilder, MessageLiteOrBuilder { }

		/// <summary>
		/// A point in time and space: time, lat and lon are required by isInitialized, while alt
		/// and nomTime are optional. Each field is a wire double with field numbers 1 to 5.
		/// </summary>
		public sealed class Location : GeneratedMessage, MessageOrBuilder, MessageLiteOrBuilder, LocationOrBuilder
		{
			/// <summary>
			/// Shared empty message returned by getDefaultInstance; the mergeFrom methods compare
			/// against it by reference to skip merging an empty source.
			/// </summary>
			private static readonly Location defaultInstance = new Location();
			// Presence bits: 1 time, 2 lat, 4 lon, 8 alt, 16 nomTime.
			private int bitField0_;
			private double time_;
			private double lat_;
			private double lon_;
			private double alt_;
			private double nomTime_;
			/// <summary>
			/// The value -1 means the size has not been computed yet. Once set, it is never reset,
			/// which relies on fields not changing after buildPartial has filled them.
			/// </summary>
			private int memoizedSerializedSize = -1;

			private Location() { }

			private Location(Builder builder) : base(builder) { }

			public static Location getDefaultInstance() { return defaultInstance; }
			public Location getDefaultInstanceForType() { return defaultInstance; }
			protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return getLocationFieldAccessorTable(); }
			public static Builder newBuilder() { return new Builder(null); }
			/// <summary>
			/// Starts a fresh builder and copies in only the fields that the prototype marks as
			/// present.
			/// </summary>
			public static Builder newBuilder(Location prototype) { return newBuilder().mergeFrom(prototype); }
			internal Builder newBuilderForType(GeneratedMessage.BuilderParent parent) { return new Builder(parent); }

			public bool hasTime() { return (bitField0_ & 1) == 1; }
			public double getTime() { return time_; }
			public bool hasLat() { return (bitField0_ & 2) == 2; }
			public double getLat() { return lat_; }
			public bool hasLon() { return (bitField0_ & 4) == 4; }
			public double getLon() { return lon_; }
			public bool hasAlt() { return (bitField0_ & 8) == 8; }
			public double getAlt() { return alt_; }
			public bool hasNomTime() { return (bitField0_ & 16) == 16; }
			public double getNomTime() { return nomTime_; }

			/// <summary>
			/// alt and nomTime are left out of the check, so a Location without them still builds.
			/// </summary>
			public sealed override bool isInitialized() { return hasTime() && hasLat() && hasLon(); }

			/// <summary>
			/// Fields are written in field-number order and only when their presence bit is set, so
			/// an unset field adds no bytes, even when its value is 0.
			/// </summary>
			public override void writeTo(CodedOutputStream output)
			{
				if (hasTime()) output.writeDouble(1, time_);
				if (hasLat()) output.writeDouble(2, lat_);
				if (hasLon()) output.writeDouble(3, lon_);
				if (hasAlt()) output.writeDouble(4, alt_);
				if (hasNomTime()) output.writeDouble(5, nomTime_);
				// Unknown fields kept from parsing are written back after the known ones, so a
				// record read from newer data loses nothing when it is written again.
				getUnknownFields().writeTo(output);
			}

			/// <summary>
			/// Each present double costs one tag byte plus eight value bytes. For example, with all
			/// five fields set and no unknown fields, the size is 5 × 9 = 45, and later calls
			/// return the cached 45.
			/// </summary>
			public override int getSerializedSize()
			{
				if (memoizedSerializedSize != -1) return memoizedSerializedSize;
				int size = getUnknownFields().getSerializedSize();
				if (hasTime()) size += CodedOutputStream.computeDoubleSize(1, time_);
				if (hasLat()) size += CodedOutputStream.computeDoubleSize(2, lat_);
				if (hasLon()) size += CodedOutputStream.computeDoubleSize(3, lon_);
				if (hasAlt()) size += CodedOutputStream.computeDoubleSize(4, alt_);
				if (hasNomTime()) size += CodedOutputStream.computeDoubleSize(5, nomTime_);
				return memoizedSerializedSize = size;
			}

			/// <summary>
			/// The mutable side of Location. It uses the same presence bits as the message, and
			/// buildPartial copies those bits over unchanged.
			/// </summary>
			public sealed class Builder : GeneratedMessage.Builder, MessageOrBuilder, MessageLiteOrBuilder, LocationOrBuilder
			{
				private int bitField0_;
				private double time_;
				private double lat_;
				private double lon_;
				private double alt_;
				private double nomTime_;

				internal Builder(GeneratedMessage.BuilderParent parent) : base(parent) { }

				public Location getDefaultInstanceForType() { return defaultInstance; }
				protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return getLocationFieldAccessorTable(); }
				public sealed override bool isInitialized() { return hasTime() && hasLat() && hasLon(); }

				public bool hasTime() { return (bitField0_ & 1) == 1; }
				public double getTime() { return time_; }
				public bool hasLat() { return (bitField0_ & 2) == 2; }
				public double getLat() { return lat_; }
				public bool hasLon() { return (bitField0_ & 4) == 4; }
				public double getLon() { return lon_; }
				public bool hasAlt() { return (bitField0_ & 8) == 8; }
				public double getAlt() { return alt_; }
				public bool hasNomTime() { return (bitField0_ & 16) == 16; }
				public double getNomTime() { return nomTime_; }

				/// <summary>
				/// Each setter sets its presence bit as well as the value, so setting 0.0 still
				/// makes the field present and written.
				/// </summary>
				public Builder setTime(double value) { bitField0_ |= 1; time_ = value; onChanged(); return this; }
				public Builder setLat(double value) { bitField0_ |= 2; lat_ = value; onChanged(); return this; }
				public Builder setLon(double value) { bitField0_ |= 4; lon_ = value; onChanged(); return this; }
				public Builder setAlt(double value) { bitField0_ |= 8; alt_ = value; onChanged(); return this; }
				public Builder setNomTime(double value) { bitField0_ |= 16; nomTime_ = value; onChanged(); return this; }

				public Location build()
				{
					Location result = buildPartial();
					// Missing time, lat or lon makes build throw; buildPartial is the path that
					// returns the incomplete message instead.
					if (!result.isInitialized()) throw newUninitializedMessageException(result);
					return result;
				}

				public Location buildPartial()
				{
					// Copies the fields one by one into a new message without checking required
					// fields; the builder keeps its own values afterwards.
					Location result = new Location(this);
					result.bitField0_ = bitField0_;
					result.time_ = time_;
					result.lat_ = lat_;
					result.lon_ = lon_;
					result.alt_ = alt_;
					result.nomTime_ = nomTime_;
					onBuilt();
					return result;
				}

				public Builder mergeFrom(Location other)
				{
					if (other == getDefaultInstance()) return this;
					if (other.hasTime()) setTime(other.getTime());
					if (other.hasLat()) setLat(other.getLat());
					if (other.hasLon()) setLon(other.getLon());
					if (other.hasAlt()) setAlt(other.getAlt());
					if (other.hasNomTime()) setNomTime(other.getNomTime());
					mergeUnknownFields(other.getUnknownFields());
					return this;
				}

				/// <summary>
				/// Reads records until the stream reports the end, and returns the same builder. A
				/// field that appears twice keeps its last value, because each case simply assigns.
				/// </summary>
				public Builder mergeFrom(CodedInputStream input, ExtensionRegistryLite extensionRegistry)
				{
					// Starts from the unknown fields the builder already holds, so repeated merges
					// add to them rather than replacing them.
					UnknownFieldSet.Builder unknownFields = UnknownFieldSet.newBuilder(getUnknownFields());
					while (true)
					{
						// readTag returns 0 at the end of the input, and that ends the loop in
						// case 0.
						int tag = input.readTag();
						switch (tag)
						{
							case 0:
								setUnknownFields(unknownFields.build());
								return this;
							// A tag is the field number shifted left by 3, ORed with the wire
							// type. Here 9 = (1 << 3) | 1, which is field 1 with a 64-bit value;
							// 17, 25, 33 and 41 are fields 2 to 5 in the same way.
							case 9:
								bitField0_ |= 1;
								time_ = input.readDouble();
								break;
							case 17:
								bitField0_ |= 2;
								lat_ = input.readDouble();
								break;
							case 25:
								bitField0_ |= 4;
								lon_ = input.readDouble();
								break;
							case 33:
								bitField0_ |= 8;
								alt_ = input.readDouble();
								break;
							case 41:
								bitField0_ |= 16;
								nomTime_ = input.readDouble();
								break;
							default:
								// Any other tag is stored in unknownFields. parseUnknownField
								// returns false on an end-group tag, and the jump to case 0 then
								// saves the unknown fields and stops.
								if (!parseUnknownField(input, unknownFields, extensionRegistry, tag)) goto case 0;
								break;
						}
					}
				}
			}
		}

		public sealed partial class PointFeature
		{
			private static readonly PointFeature defaultInstance = new PointFeature();
			// Presence bits: 1 loc, 2 data.
			private int bitField0_;
			/// <summary>
			/// Starts as Location's shared default instance rather than null, so getLoc always
			/// returns an object even when hasLoc is false.
			/// </summary>
			private Location loc_ = Location.getDefaultInstance();
			private ByteString data_ = ByteString.EMPTY;
			/// <summary>
			/// Starts as a shared empty list; the builder's bit 4 tracks when it holds a private
			/// copy.
			/// </summary>
			private LazyStringList sdata_ = LazyStringArrayList.EMPTY;
			private int memoizedSerializedSize = -1;

			private PointFeature() { }

			private PointFeature(Builder builder) : base(builder) { }

			public static PointFeature getDefaultInstance() { return defaultInstance; }
			public PointFeature getDefaultInstanceForType() { return defaultInstance; }
			public static Descriptors.Descriptor getDescriptor() { return getPointFeatureDescriptor(); }
			protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return getPointFeatureFieldAccessorTable(); }
			public static Builder newBuilder() { return Builder.create(); }
			internal Builder newBuilderForType(GeneratedMessage.BuilderParent parent) { return new Builder(parent); }

			public bool hasLoc() { return (bitField0_ & 1) == 1; }
			public Location getLoc() { return loc_; }
			public bool hasData() { return (bitField0_ & 2) == 2; }
			public ByteString getData() { return data_; }
			/// <summary>
			/// Returns the stored list itself, not a copy.
			/// </summary>
			public java.util.List getSdataList() { return sdata_; }
			public int getSdataCount() { return sdata_.size(); }
			public string getSdata(int index) { return (string)sdata_.get(index); }

			/// <summary>
			/// A feature needs both loc and data, and the nested Location must also pass its own
			/// check. sdata may be empty.
			/// </summary>
			public sealed override bool isInitialized() { return hasLoc() && hasData() && loc_.isInitialized(); }

			public override void writeTo(CodedOutputStream output)
			{
				// Fills the size cache before writing. The returned value is not used here.
				getSerializedSize();
				// Field numbers on the wire are 1 for loc, 3 for data and 4 for each sdata entry;
				// no field 2 is written.
				if (hasLoc()) output.writeMessage(1, loc_);
				if (hasData()) output.writeBytes(3, data_);
				// Each list entry becomes its own field-4 record, so three strings produce three
				// records in list order.
				for (int i = 0; i < sdata_.size(); i++) output.writeBytes(4, sdata_.getByteString(i));
				getUnknownFields().writeTo(output);
			}

			public override int getSerializedSize()
			{
				if (memoizedSerializedSize != -1) return memoizedSerializedSize;
				int size = getUnknownFields().getSerializedSize();
				if (hasLoc()) size += CodedOutputStream.computeMessageSize(1, loc_);
				if (hasData()) size += CodedOutputStream.computeBytesSize(3, data_);
				for (int i = 0; i < sdata_.size(); i++) size += CodedOutputStream.computeBytesSize(4, sdata_.getByteString(i));
				return memoizedSerializedSize = size;
			}

			public sealed partial class Builder
			{
				// Bits 1 loc and 2 data mark presence; 4 marks sdata_ as this builder's own copy.
				private int bitField0_;
				private Location loc_;
				private SingleFieldBuilder locBuilder_;
				private ByteString data_;
				private LazyStringList sdata_;

				public Builder setData(ByteString value)
				{
					// A null value throws before any bit is set, so the builder is left unchanged.
					if (value == null) throw new java.lang.NullPointerException();
					bitField0_ |= 2;
					data_ = value;
					onChanged();
					return this;
				}

				public Builder addSdata(string value)
				{
					if (value == null) throw new java.lang.NullPointerException();
					// Makes sure sdata_ is this builder's own list before adding to it, instead of
					// the shared empty list.
					ensureSdataIsMutable();
					sdata_.add(value);
					onChanged();
					return this;
				}

				public PointFeature build()
				{
					PointFeature result = buildPartial();
					if (!result.isInitialized()) throw newUninitializedMessageException(result);
					return result;
				}
			}
		}

		/// <summary>
		/// Describes one data member of a feature collection: name, dataType and section are
		/// required, while desc and units are optional. Text fields are written as bytes at field
		/// numbers 1 to 3.
		/// </summary>
		public sealed class Member : GeneratedMessage, MessageOrBuilder, MessageLiteOrBuilder, MemberOrBuilder
		{
			private static readonly Member defaultInstance = new Member();
			// Presence bits: 1 name, 2 desc, 4 units, 8 dataType, 16 section.
			private int bitField0_;
			/// <summary>
			/// Holds either a string (from a setter) or the bytes read from the wire (from
			/// parsing). WireFields.text and WireFields.bytes receive the field by ref, so they can
			/// replace the stored object with the other form.
			/// </summary>
			private object name_ = "";
			private object desc_ = "";
			private object units_ = "";
			/// <summary>
			/// CHAR is the value reported when dataType is absent; hasDataType still returns false
			/// until it is set or parsed.
			/// </summary>
			private NcStreamProto.DataType dataType_ = NcStreamProto.DataType.CHAR;
			private NcStreamProto.Section section_ = NcStreamProto.Section.getDefaultInstance();
			private int memoizedSerializedSize = -1;

			private Member() { }

			private Member(Builder builder) : base(builder) { }

			public static Member getDefaultInstance() { return defaultInstance; }
			public Member getDefaultInstanceForType() { return defaultInstance; }
			protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return getMemberFieldAccessorTable(); }
			public static Builder newBuilder() { return new Builder(null); }
			internal Builder newBuilderForType(GeneratedMessage.BuilderParent parent) { return new Builder(parent); }

			public bool hasName() { return (bitField0_ & 1) == 1; }
			public string getName() { return WireFields.text(ref name_); }
			public bool hasDesc() { return (bitField0_ & 2) == 2; }
			public string getDesc() { return WireFields.text(ref desc_); }
			public bool hasUnits() { return (bitField0_ & 4) == 4; }
			public string getUnits() { return WireFields.text(ref units_); }
			public bool hasDataType() { return (bitField0_ & 8) == 8; }
			public NcStreamProto.DataType getDataType() { return dataType_; }
			public bool hasSection() { return (bitField0_ & 16) == 16; }
			public NcStreamProto.Section getSection() { return section_; }

			/// <summary>
			/// Requires name, dataType and section, and also calls section_'s own isInitialized, so
			/// an incomplete Section makes the whole Member fail build.
			/// </summary>
			public sealed override bool isInitialized() { return hasName() && hasDataType() && hasSection() && section_.isInitialized(); }

			public override void writeTo(CodedOutputStream output)
			{
				// Computes the cached size first, before any field is written.
				getSerializedSize();
				if (hasName()) output.writeBytes(1, WireFields.bytes(ref name_));
				if (hasDesc()) output.writeBytes(2, WireFields.bytes(ref desc_));
				if (hasUnits()) output.writeBytes(3, WireFields.bytes(ref units_));
				// The enum is written by its number, not by its name.
				if (hasDataType()) output.writeEnum(4, dataType_.getNumber());
				if (hasSection()) output.writeMessage(5, section_);
				getUnknownFields().writeTo(output);
			}

			public override int getSerializedSize()
			{
				// The text fields are measured through WireFields.bytes, the same byte form that
				// writeTo writes, so the size matches the bytes actually written.
				if (memoizedSerializedSize != -1) return memoizedSerializedSize;
				int size = getUnknownFields().getSerializedSize();
				if (hasName()) size += CodedOutputStream.computeBytesSize(1, WireFields.bytes(ref name_));
				if (hasDesc()) size += CodedOutputStream.computeBytesSize(2, WireFields.bytes(ref desc_));
				if (hasUnits()) size += CodedOutputStream.computeBytesSize(3, WireFields.bytes(ref units_));
				if (hasDataType()) size += CodedOutputStream.computeEnumSize(4, dataType_.getNumber());
				if (hasSection()) size += CodedOutputStream.computeMessageSize(5, section_);
				return memoizedSerializedSize = size;
			}

			public sealed class Builder : GeneratedMessage.Builder, MessageOrBuilder, MessageLiteOrBuilder, MemberOrBuilder
			{
				private int bitField0_;
				private object name_ = "";
				private object desc_ = "";
				private object units_ = "";
				private NcStreamProto.DataType dataType_ = NcStreamProto.DataType.CHAR;
				private NcStreamProto.Section section_ = NcStreamProto.Section.getDefaultInstance();

				internal Builder(GeneratedMessage.BuilderParent parent) : base(parent) { }

				public Member getDefaultInstanceForType() { return defaultInstance; }
				protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return getMemberFieldAccessorTable(); }
				public sealed override bool isInitialized() { return hasName() && hasDataType() && hasSection() && section_.isInitialized(); }

				public bool hasName() { return (bitField0_ & 1) == 1; }
				public string getName() { return WireFields.text(ref name_); }
				public bool hasDesc() { return (bitField0_ & 2) == 2; }
				public string getDesc() { return WireFields.text(ref desc_); }
				public bool hasUnits() { return (bitField0_ & 4) == 4; }
				public string getUnits() { return WireFields.text(ref units_); }
				public bool hasDataType() { return (bitField0_ & 8) == 8; }
				public NcStreamProto.DataType getDataType() { return dataType_; }
				public bool hasSection() { return (bitField0_ & 16) == 16; }
				public NcStreamProto.Section getSection() { return section_; }

				/// <summary>
				/// The three string setters share set and differ only in the presence bit they
				/// pass: 1 for name, 2 for desc and 4 for units.
				/// </summary>
				public Builder setName(string value) { return set(ref name_, value, 1); }
				public Builder setDesc(string value) { return set(ref desc_, value, 2); }
				public Builder setUnits(string value) { return set(ref units_, value, 4); }

				public Builder setDataType(NcStreamProto.DataType value)
				{
					if (value == null) throw new java.lang.NullPointerException();
					bitField0_ |= 8;
					dataType_ = value;
					onChanged();
					return this;
				}

				public Builder setSection(NcStreamProto.Section value)
				{
					if (value == null) throw new java.lang.NullPointerException();
					bitField0_ |= 16;
					section_ = value;
					onChanged();
					return this;
				}

				/// <summary>
				/// Stores the value through the ref parameter and ORs bit into bitField0_. For
				/// example, setDesc passes 2, so after it hasDesc returns true. A null value throws
				/// before anything changes.
				/// </summary>
				private Builder set(ref object field, object value, int bit)
				{
					if (value == null) throw new java.lang.NullPointerException();
					bitField0_ |= bit;
					field = value;
					onChanged();
					return this;
				}

				public Member build()
				{
					Member result = buildPartial();
					if (!result.isInitialized()) throw newUninitializedMessageException(result);
					return result;
				}

				public Member buildPartial()
				{
					Member result = new Member(this);
					result.bitField0_ = bitField0_;
					result.name_ = name_;
					result.desc_ = desc_;
					result.units_ = units_;
					result.dataType_ = dataType_;
					result.section_ = section_;
					onBuilt();
					return result;
				}

				public Builder mergeFrom(Member other)
				{
					if (other == getDefaultInstance()) return this;
					// Scalar fields present in other overwrite this builder's values; fields
					// absent in other are left as they are.
					if (other.hasName()) setName(other.getName());
					if (other.hasDesc()) setDesc(other.getDesc());
					if (other.hasUnits()) setUnits(other.getUnits());
					if (other.hasDataType()) setDataType(other.getDataType());
					// When both builders have a section, the two are merged field by field into a
					// new Section built without a check. Otherwise, other's section is taken as it
					// is.
					if (other.hasSection()) setSection(hasSection() ? NcStreamProto.Section.newBuilder().mergeFrom(section_).mergeFrom(other.getSection()).buildPartial() : other.getSection());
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
							case 18:
								bitField0_ |= 2;
								desc_ = input.readBytes();
								break;
							case 26:
								bitField0_ |= 4;
								units_ = input.readBytes();
								break;
							// Tag 32 is field 4 with a varint value, which holds the enum number.
							case 32:
								int raw = input.readEnum();
								// valueOf returns null for a number with no enum constant. That
								// number is then kept as an unknown varint field 4, leaving
								// hasDataType false while the value survives a later writeTo.
								NcStreamProto.DataType dataType = NcStreamProto.DataType.valueOf(raw);
								if (dataType == null)
								{
									unknownFields.mergeVarintField(4, raw);
								}
								else
								{
									bitField0_ |= 8;
									dataType_ = dataType;
								}
								break;
							// Tag 42 is field 5, length-delimited. A second section record is
							// merged into the first rather than replacing it, because the existing
							// section_ seeds the new builder.
							case 42:
								NcStreamProto.Section.Builder section = NcStreamProto.Section.newBuilder();
								if (hasSection()) section.mergeFrom(section_);
								input.readMessage(section, extensionRegistry);
								// setSection also sets presence bit 16.
								setSection(section.buildPartial());
								break;
							default:
								if (!parseUnknownField(input, unknownFields, extensionRegistry, tag)) goto case 0;
								break;
						}
					}
				}
			}
		}

		public sealed partial class PointFeatureCollection
		{
			/// <summary>
			/// Creates the shared default instance once, when the type is first used, and then runs
			/// initFields on it.
			/// </summary>
			static PointFeatureCollection()
			{
				defaultInstance = new PointFeatureCollection(true);
				defaultInstance.initFields();
			}

			public sealed partial class Builder
			{
				// Bits 1 name and 2 timeUnit mark presence; 4 marks members_ as this builder's own copy.
				private int bitField0_;
				/// <summary>
				/// Like Member's text fields, these hold either a string from a setter or bytes
				/// from parsing.
				/// </summary>
				private object name_ = "";
				private object timeUnit_ = "";
				/// <summary>
				/// Shared empty list that cannot be changed. ensureMembersIsMutable replaces it
				/// with a private ArrayList before the first add.
				/// </summary>
				private java.util.List members_ = Collections.emptyList();
				/// <summary>
				/// While this is null, members live in members_. Once getMembersFieldBuilder
				/// creates it, members_ is set to null and every read and add goes through it.
				/// </summary>
				private RepeatedFieldBuilder membersBuilder_;

				private Builder() { }

				internal Builder(GeneratedMessage.BuilderParent parent, PointStreamDescriptorAssigner unused) : base(parent) { }

				private static Builder create() { return new Builder(); }

				internal static Builder createBuilder() { return create(); }

				/// <summary>
				/// Entry point for the parse path, so a message with missing required fields fails
				/// with InvalidProtocolBufferException.
				/// </summary>
				internal static PointFeatureCollection buildParsedFrom(Builder builder) { return builder.buildParsed(); }

				public bool hasName() { return (bitField0_ & 1) == 1; }
				public bool hasTimeUnit() { return (bitField0_ & 2) == 2; }

				public Builder setName(string value)
				{
					if (value == null) throw new java.lang.NullPointerException();
					bitField0_ |= 1;
					name_ = value;
					onChanged();
					return this;
				}

				public Builder setTimeUnit(string value)
				{
					if (value == null) throw new java.lang.NullPointerException();
					bitField0_ |= 2;
					timeUnit_ = value;
					onChanged();
					return this;
				}

				/// <summary>
				/// Reads from whichever store is active, the plain list or the
				/// RepeatedFieldBuilder, so callers see the same members either way.
				/// </summary>
				public int getMembersCount() { return membersBuilder_ == null ? members_.size() : membersBuilder_.getCount(); }
				public Member getMembers(int index) { return (Member)(membersBuilder_ == null ? members_.get(index) : membersBuilder_.getMessage(index)); }

				public Builder addMembers(Member value)
				{
					// With a field builder active, the value goes straight to it, and the null
					// check below is not reached.
					if (membersBuilder_ != null) { membersBuilder_.addMessage(value); return this; }
					if (value == null) throw new java.lang.NullPointerException();
					ensureMembersIsMutable();
					members_.add(value);
					onChanged();
					return this;
				}

				private void ensureMembersIsMutable()
				{
					// Copy-on-write: the first add copies the shared list into a new ArrayList and
					// sets bit 4, so later adds append directly. For example, two adds copy once
					// and then append twice.
					if ((bitField0_ & 4) != 4) { members_ = new ArrayList(members_); bitField0_ |= 4; }
				}

				private RepeatedFieldBuilder getMembersFieldBuilder()
				{
					if (membersBuilder_ == null)
					{
						// Hands the current list to the field builder, with bit 4 saying whether
						// the builder already owns it. members_ is then set to null so the two
						// stores never diverge.
						membersBuilder_ = new RepeatedFieldBuilder(members_, (bitField0_ & 4) == 4, getParentForChildren(), isClean());
						members_ = null;
					}
					return membersBuilder_;
				}

				public PointFeatureCollection build()
				{
					PointFeatureCollection result = buildPartial();
					if (!result.isInitialized()) throw newUninitializedMessageException(result);
					return result;
				}

				private PointFeatureCollection buildParsed()
				{
					PointFeatureCollection result = buildPartial();
					// Same check as build, but the failure is turned into
					// InvalidProtocolBufferException, the exception the parse path reports.
					if (!result.isInitialized()) throw newUninitializedMessageException(result).asInvalidProtocolBufferException();
					return result;
				}

				public PointFeatureCollection buildPartial()
				{
					PointFeatureCollection result = new PointFeatureCollection(this);
					// Keeps only the presence bits for name and timeUnit. For example, a builder
					// bitField0_ of 7 gives the message 3, because bit 4 only records list
					// ownership inside the builder.
					result.bitField0_ = bitField0_ & 3;
					result.name_ = name_;
					result.timeUnit_ = timeUnit_;
					// WireFields.built receives the list, the field builder and the ownership bit
					// 4, and returns the list the message keeps. bitField0_ is passed by ref, so
					// that call may change the builder's ownership bit.
					result.members_ = WireFields.built(ref members_, membersBuilder_, ref bitField0_, 4);
					onBuilt();
					return result;
				}

				public Builder mergeFrom(PointFeatureCollection other)
				{
					if (other == getDefaultInstance()) return this;
					if (other.hasName()) setName(other.getName());
					if (other.hasTimeUnit()) setTimeUnit(other.getTimeUnit());
					// Members are appended, not replaced. For example, merging a collection with 2
					// members into a builder holding 1 leaves 3.
					foreach (Member member in other.members_) addMembers(member);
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
							case 18:
								bitField0_ |= 2;
								timeUnit_ = input.readBytes();
								break;
							// Tag 26 is field 3, length-delimited. Each record becomes a separate
							// Member, built without its required-field check, and is appended in
							// stream order.
							case 26:
								Member.Builder member = Member.newBuilder();
								input.readMessage(member, extensionRegistry);
								addMembers(member.buildPartial());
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
		/// A station record: id, lat and lon are required by isInitialized, while alt, desc and
		/// wmoId are optional. Its field numbers run from 1 to 6.
		/// </summary>
		public sealed class Station : GeneratedMessage, MessageOrBuilder, MessageLiteOrBuilder, StationOrBuilder
		{
			private static readonly Station defaultInstance = new Station();
			// Presence bits: 1 id, 2 lat, 4 lon, 8 alt, 16 desc, 32 wmoId.
			private int bitField0_;
			/// <summary>
			/// id_, desc_ and wmoId_ hold a string from a setter or bytes from parsing, and are
			/// converted through WireFields when read or written.
			/// </summary>
			private object id_ = "";
			private double lat_;
			private double lon_;
			private double alt_;
			private object desc_ = "";
			private object wmoId_ = "";
			private int memoizedSerializedSize = -1;

			private Station() { }

			private Station(Builder builder) : base(builder) { }

			public static Station getDefaultInstance() { return defaultInstance; }
			public Station getDefaultInstanceForType() { return defaultInstance; }
			protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return getStationFieldAccessorTable(); }
			public static Builder newBuilder() { return new Builder(null); }
			internal Builder newBuilderForType(GeneratedMessage.BuilderParent parent) { return new Builder(parent); }

			public bool hasId() { return (bitField0_ & 1) == 1; }
			public string getId() { return WireFields.text(ref id_); }
			public bool hasLat() { return (bitField0_ & 2) == 2; }
			public double getLat() { return lat_; }
			public bool hasLon() { return (bitField0_ & 4) == 4; }
			public double getLon() { return lon_; }
			public bool hasAlt() { return (bitField0_ & 8) == 8; }
			public double getAlt() { return alt_; }
			public bool hasDesc() { return (bitField0_ & 16) == 16; }
			public string getDesc() { return WireFields.text(ref desc_); }
			public bool hasWmoId() { return (bitField0_ & 32) == 32; }
			public string getWmoId() { return WireFields.text(ref wmoId_); }

			public sealed override bool isInitialized() { return hasId() && hasLat() && hasLon(); }

			public override void writeTo(CodedOutputStream output)
			{
				// Computes and caches the size before the fields are written in field-number
				// order.
				getSerializedSize();
				if (hasId()) output.writeBytes(1, WireFields.bytes(ref id_));
				if (hasLat()) output.writeDouble(2, lat_);
				if (hasLon()) output.writeDouble(3, lon_);
				if (hasAlt()) output.writeDouble(4, alt_);
				if (hasDesc()) output.writeBytes(5, WireFields.bytes(ref desc_));
				if (hasWmoId()) output.writeBytes(6, WireFields.bytes(ref wmoId_));
				getUnknownFields().writeTo(output);
			}

			public override int getSerializedSize()
			{
				if (memoizedSerializedSize != -1) return memoizedSerializedSize;
				int size = getUnknownFields().getSerializedSize();
				// The id costs a tag byte plus a length prefix plus its bytes, while each present
				// double costs 9 bytes.
				if (hasId()) size += CodedOutputStream.computeBytesSize(1, WireFields.bytes(ref id_));
				if (hasLat()) size += CodedOutputStream.computeDoubleSize(2, lat_);
				if (hasLon()) size += CodedOutputStream.computeDoubleSize(3, lon_);
				if (hasAlt()) size += CodedOutputStream.computeDoubleSize(4, alt_);
				if (hasDesc()) size += CodedOutputStream.computeBytesSize(5, WireFields.bytes(ref desc_));
				if (hasWmoId()) size += CodedOutputStream.computeBytesSize(6, WireFields.bytes(ref wmoId_));
				return memoizedSerializedSize = size;
			}

			public sealed class Builder : GeneratedMessage.Builder, MessageOrBuilder, MessageLiteOrBuilder, StationOrBuilder
			{
				private int bitField0_;
				private object id_ = "";
				private double lat_;
				private double lon_;
				private double alt_;
				private object desc_ = "";
				private object wmoId_ = "";

				internal Builder(GeneratedMessage.BuilderParent parent) : base(parent) { }

				public Station getDefaultInstanceForType() { return defaultInstance; }
				protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return getStationFieldAccessorTable(); }
				public sealed override bool isInitialized() { return hasId() && hasLat() && hasLon(); }

				public bool hasId() { return (bitField0_ & 1) == 1; }
				public string getId() { return WireFields.text(ref id_); }
				public bool hasLat() { return (bitField0_ & 2) == 2; }
				public double getLat() { return lat_; }
				public bool hasLon() { return (bitField0_ & 4) == 4; }
				public double getLon() { return lon_; }
				public bool hasAlt() { return (bitField0_ & 8) == 8; }
				public double getAlt() { return alt_; }
				public bool hasDesc() { return (bitField0_ & 16) == 16; }
				public string getDesc() { return WireFields.text(ref desc_); }
				public bool hasWmoId() { return (bitField0_ & 32) == 32; }
				public string getWmoId() { return WireFields.text(ref wmoId_); }

				/// <summary>
				/// The string setters go through set with bits 1, 16 and 32. The double setters set
				/// bits 2, 4 and 8 inline, and do no null check because a double cannot be null.
				/// </summary>
				public Builder setId(string value) { return set(ref id_, value, 1); }
				public Builder setLat(double value) { bitField0_ |= 2; lat_ = value; onChanged(); return this; }
				public Builder setLon(double value) { bitField0_ |= 4; lon_ = value; onChanged(); return this; }
				public Builder setAlt(double value) { bitField0_ |= 8; alt_ = value; onChanged(); return this; }
				public Builder setDesc(string value) { return set(ref desc_, value, 16); }
				public Builder setWmoId(string value) { return set(ref wmoId_, value, 32); }

				/// <summary>
				/// Same rule as Member's helper: a null value throws before the presence bit or the
				/// field changes.
				/// </summary>
				private Builder set(ref object field, object value, int bit)
				{
					if (value == null) throw new java.lang.NullPointerException();
					bitField0_ |= bit;
					field = value;
					onChanged();
					return this;
				}

				public Station build()
				{
					Station result = buildPartial();
					// A station missing id, lat or lon makes build throw, while buildPartial
					// returns it anyway.
					if (!result.isInitialized()) throw newUninitializedMessageException(result);
					return result;
				}

				public Station buildPartial()
				{
					Station result = new Station(this);
					result.bitField0_ = bitField0_;
					result.id_ = id_;
					result.lat_ = lat_;
					result.lon_ = lon_;
					result.alt_ = alt_;
					result.desc_ = desc_;
					result.wmoId_ = wmoId_;
					onBuilt();
					return result;
				}

				public Builder mergeFrom(Station other)
				{
					if (other == getDefaultInstance()) return this;
					if (other.hasId()) setId(other.getId());
					if (other.hasLat()) setLat(other.getLat());
					if (other.hasLon()) setLon(other.getLon());
					if (other.hasAlt()) setAlt(other.getAlt());
					// Later values from other overwrite this builder's values only for fields that
					// other marks as present.
					if (other.hasDesc()) setDesc(other.getDesc());
					if (other.hasWmoId()) setWmoId(other.getWmoId());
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
							// Tag 10 is field 1, length-delimited (the id bytes). Tags 17, 25 and
							// 33 are the 64-bit fields 2 to 4, and tags 42 and 50 are the
							// length-delimited fields 5 and 6.
							case 10:
								bitField0_ |= 1;
								id_ = input.readBytes();
								break;
							case 17:
								bitField0_ |= 2;
								lat_ = input.readDouble();
								break;
							case 25:
								bitField0_ |= 4;
								lon_ = input.readDouble();
								break;
							case 33:
								bitField0_ |= 8;
								alt_ = input.readDouble();
								break;
							case 42:
								bitField0_ |= 16;
								desc_ = input.readBytes();
								break;
							case 50:
								bitField0_ |= 32;
								wmoId_ = input.readBytes();
								break;
							default:
								// Unrecognised tags are kept as unknown fields, and an end-group
								// tag ends the read just like the end of input.
								if (!parseUnknownField(input, unknownFields, extensionRegistry, tag)) goto case 0;
								break;
						}
					}
				}
			}
		}

		public sealed partial class StationList
		{
			/// <summary>
			/// Creates the shared default instance once, when the type is first used.
			/// </summary>
			static StationList()
			{
				defaultInstance = new StationList(true);
				defaultInstance.initFields();
			}

			/// <summary>
			/// Builds a StationList, whose only field is the repeated stations list.
			/// </summary>
			public sealed class Builder : GeneratedMessage.Builder, MessageOrBuilder, MessageLiteOrBuilder, StationListOrBuilder
			{
				// Bit 1 marks stations_ as this builder's own copy.
				private int bitField0_;
				/// <summary>
				/// Shared empty list that cannot be changed; bit 1 of bitField0_ records when it
				/// has been replaced by this builder's own ArrayList.
				/// </summary>
				private java.util.List stations_ = Collections.emptyList();
				private RepeatedFieldBuilder stationsBuilder_;

				private Builder() { }

				internal Builder(GeneratedMessage.BuilderParent parent, PointStreamDescriptorAssigner unused) : base(parent) { }

				internal static Builder createBuilder() { return new Builder(); }

				internal static StationList buildParsedFrom(Builder builder)
				{
					StationList result = builder.buildPartial();
					// Parse-path build: incomplete data is reported as
					// InvalidProtocolBufferException rather than as an uninitialized-message
					// exception.
					if (!result.isInitialized()) throw newUninitializedMessageException(result).asInvalidProtocolBufferException();
					return result;
				}

				public StationList getDefaultInstanceForType() { return defaultInstance; }
				protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable() { return getStationListFieldAccessorTable(); }
				/// <summary>
				/// Passes the current station list, from whichever store is active, to
				/// WireFields.initialized.
				/// </summary>
				public sealed override bool isInitialized() { return WireFields.initialized(getStationsList()); }

				/// <summary>
				/// Without a field builder, callers get a read-only view, so they cannot change the
				/// builder's list except through addStations.
				/// </summary>
				public java.util.List getStationsList() { return stationsBuilder_ == null ? Collections.unmodifiableList(stations_) : stationsBuilder_.getMessageList(); }
				public int getStationsCount() { return stationsBuilder_ == null ? stations_.size() : stationsBuilder_.getCount(); }
				public Station getStations(int index) { return (Station)(stationsBuilder_ == null ? stations_.get(index) : stationsBuilder_.getMessage(index)); }

				public Builder addStations(Station value)
				{
					if (stationsBuilder_ != null) { stationsBuilder_.addMessage(value); return this; }
					if (value == null) throw new java.lang.NullPointerException();
					// Copy-on-write, as for members: the first add copies the list and sets bit 1,
					// and later adds append directly.
					if ((bitField0_ & 1) != 1) { stations_ = new ArrayList(stations_); bitField0_ |= 1; }
					stations_.add(value);
					onChanged();
					return this;
				}

				public StationList build()
				{
					StationList result = buildPartial();
					if (!result.isInitialized()) throw newUninitializedMessageException(result);
					return result;
				}

				public StationList buildPartial()
				{
					StationList result = new StationList(this);
					// No presence bits are copied to the message, because bit 1 only records list
					// ownership inside the builder.
					result.stations_ = WireFields.built(ref stations_, stationsBuilder_, ref bitField0_, 1);
					onBuilt();
					return result;
				}

				public Builder mergeFrom(StationList other)
				{
					if (other == getDefaultInstance()) return this;
					// Appends every station of other after the existing ones; nothing is removed
					// or deduplicated.
					foreach (Station station in other.stations_) addStations(station);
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
							// Tag 10 is field 1, length-delimited. Each record is parsed into a
							// fresh Station builder and added without Station's own build check.
							case 10:
								Station.Builder station = Station.newBuilder();
								input.readMessage(station, extensionRegistry);
								addStations(station.buildPartial());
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

/// <summary>Assigns PointStreamProto's descriptors and field accessor tables once its file descriptor is built.</summary>
internal sealed class PointStreamDescriptorAssigner : Descriptors.FileDescriptor.InternalDescriptorAssigner
{
	/// <summary>
	/// Called with the built file descriptor. It stores the file descriptor and, for each message,
	/// its descriptor and field accessor table in PointStreamProto. It returns null, so no
	/// extension registry is supplied.
	/// </summary>
	public ExtensionRegistry assignDescriptors(Descriptors.FileDescriptor root)
	{
		evvenor.nc2.ft.point.remote.PointStreamProto.setDescriptor(root);
		// The index passed to table is the message's position in the file descriptor, 0 to 5. A
		// wrong index would pair a message with another message's descriptor.
		evvenor.nc2.ft.point.remote.PointStreamProto.setLocationFieldAccessorTable(table(root, 0, evvenor.nc2.ft.point.remote.PointStreamProto.setLocationDescriptor, "Time", "Lat", "Lon", "Alt", "NomTime"));
		evvenor.nc2.ft.point.remote.PointStreamProto.setPointFeatureFieldAccessorTable(table(root, 1, evvenor.nc2.ft.point.remote.PointStreamProto.setPointFeatureDescriptor, "Loc", "Data", "Sdata"));
		evvenor.nc2.ft.point.remote.PointStreamProto.setMemberFieldAccessorTable(table(root, 2, evvenor.nc2.ft.point.remote.PointStreamProto.setMemberDescriptor, "Name", "Desc", "Units", "DataType", "Section"));
		// The field names must follow the descriptor's field order, since the accessor table is
		// built from both the descriptor and these names.
		evvenor.nc2.ft.point.remote.PointStreamProto.setPointFeatureCollectionFieldAccessorTable(table(root, 3, evvenor.nc2.ft.point.remote.PointStreamProto.setPointFeatureCollectionDescriptor, "Name", "TimeUnit", "Members"));
		evvenor.nc2.ft.point.remote.PointStreamProto.setStationFieldAccessorTable(table(root, 4, evvenor.nc2.ft.point.remote.PointStreamProto.setStationDescriptor, "Id", "Lat", "Lon", "Alt", "Desc", "WmoId"));
		evvenor.nc2.ft.point.remote.PointStreamProto.setStationListFieldAccessorTable(table(root, 5, evvenor.nc2.ft.point.remote.PointStreamProto.setStationListDescriptor, "Stations"));
		return null;
	}

	/// <summary>
	/// Takes the message type at index, passes it to setDescriptor to be stored, and builds the
	/// accessor table from the descriptor it returns and the camel-case field names.
	/// </summary>
	private static GeneratedMessage.FieldAccessorTable table(Descriptors.FileDescriptor root, int index, System.Func<Descriptors.Descriptor, Descriptors.Descriptor> setDescriptor, params string[] camelCaseNames)
	{
		return new GeneratedMessage.FieldAccessorTable(setDescriptor((Descriptors.Descriptor)root.getMessageTypes().get(index)), camelCaseNames);
	}
}
