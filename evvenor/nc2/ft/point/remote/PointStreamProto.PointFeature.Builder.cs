/*
 * Builds PointFeature messages, which hold a location submessage, a byte payload and a list of
 * strings, either through setters, by merging another message, or by parsing a protobuf wire
 * stream. bitField0_ tracks state: bit 1 marks the location as set, bit 2 marks the data as set,
 * and bit 4 marks sdata_ as a private mutable copy rather than a shared list. The location lives
 * either in loc_ or, once getLocFieldBuilder has run, inside locBuilder_, with loc_ set to null,
 * so every location accessor first checks which of the two is live. buildPartial copies the fields
 * into a new message and freezes the string list, so the next builder edit must copy the list
 * first.
 */
using com.google.protobuf;
using java.lang;
using java.util;

namespace evvenor.nc2.ft.point.remote
{
	public sealed partial class PointStreamProto : java.lang.Object
	{
		public sealed partial class PointFeature : GeneratedMessage, MessageOrBuilder, MessageLiteOrBuilder, PointFeatureOrBuilder
		{
			public sealed partial class Builder : GeneratedMessage.Builder, MessageOrBuilder, MessageLiteOrBuilder, PointFeatureOrBuilder
			{
				/// <summary>
				/// Reads tags until the stream ends (tag 0) or until parseUnknownField declines a
				/// tag. Unrecognized fields gather in unknownFields, which is attached to the
				/// builder on either exit.
				/// </summary>
				public PointFeature.Builder mergeFrom(CodedInputStream input, ExtensionRegistryLite extensionRegistry)
				{
					UnknownFieldSet.Builder unknownFields = UnknownFieldSet.newBuilder(this.getUnknownFields());
					for (;;)
					{
						int tag = input.readTag();
						switch (tag)
						{
							case 0:
								this.setUnknownFields(unknownFields.build());
								this.onChanged();
								return this;
							// Tag 10 is field 1 with length-delimited wire type (1 << 3 | 2). An
							// existing location is merged into rather than replaced, so repeated
							// occurrences combine.
							case 10:
							{
								PointStreamProto.Location.Builder subBuilder = PointStreamProto.Location.newBuilder();
								if (this.hasLoc())
								{
									subBuilder.mergeFrom(this.getLoc());
								}
								input.readMessage(subBuilder, extensionRegistry);
								this.setLoc(subBuilder.buildPartial());
								break;
							}
							// Tag 26 is field 3 (3 << 3 | 2). A later occurrence overwrites an
							// earlier payload.
							case 26:
								this.bitField0_ |= 2;
								this.data_ = input.readBytes();
								break;
							// Tag 34 is field 4 (4 << 3 | 2). Each occurrence appends one element.
							case 34:
								this.ensureSdataIsMutable();
								this.sdata_.add(input.readBytes());
								break;
							default:
								if (!this.parseUnknownField(input, unknownFields, extensionRegistry, tag))
								{
									this.setUnknownFields(unknownFields.build());
									this.onChanged();
									return this;
								}
								break;
						}
					}
				}

				public PointFeature.Builder mergeFrom(PointFeature other)
				{
					// Merging the default instance changes nothing, so it returns at once.
					if (other == PointFeature.getDefaultInstance())
					{
						return this;
					}
					if (other.hasLoc())
					{
						this.mergeLoc(other.getLoc());
					}
					if (other.hasData())
					{
						this.setData(other.getData());
					}
					if (!other.sdata_.isEmpty())
					{
						// An empty list adopts other's list without copying and clears bit 4, so a
						// later edit copies it through ensureSdataIsMutable instead of altering
						// other.
						if (this.sdata_.isEmpty())
						{
							this.sdata_ = other.sdata_;
							this.bitField0_ &= -5;
						}
						else
						{
							this.ensureSdataIsMutable();
							this.sdata_.addAll(other.sdata_);
						}
						this.onChanged();
					}
					this.mergeUnknownFields(other.getUnknownFields());
					return this;
				}

				/// <summary>
				/// Starts from the same defaults as the private constructor, but reports changes to
				/// the given parent.
				/// </summary>
				internal Builder(GeneratedMessage.BuilderParent parent) : base(parent)
				{
					this.loc_ = PointStreamProto.Location.getDefaultInstance();
					this.data_ = ByteString.EMPTY;
					this.sdata_ = LazyStringArrayList.EMPTY;
					this.maybeForceBuilderInitialization();
				}

				internal static PointFeature.Builder create()
				{
					return new PointFeature.Builder();
				}

				/// <summary>
				/// Throws InvalidProtocolBufferException when the location or data is unset, or
				/// when the location itself is incomplete.
				/// </summary>
				private PointFeature buildParsed()
				{
					PointFeature pointFeature = this.buildPartial();
					if (!pointFeature.isInitialized())
					{
						throw AbstractMessage.Builder.newUninitializedMessageException(pointFeature).asInvalidProtocolBufferException();
					}
					return pointFeature;
				}

				private void maybeForceBuilderInitialization()
				{
					if (PointFeature.alwaysUseFieldBuilders)
					{
						this.getLocFieldBuilder();
					}
				}

				/// <summary>
				/// Moves the current location into a SingleFieldBuilder on first use. loc_ becomes
				/// null, so from then on locBuilder_ is the only holder.
				/// </summary>
				private SingleFieldBuilder getLocFieldBuilder()
				{
					if (this.locBuilder_ == null)
					{
						this.locBuilder_ = new SingleFieldBuilder(this.loc_, this.getParentForChildren(), this.isClean());
						this.loc_ = null;
					}
					return this.locBuilder_;
				}

				private Builder()
				{
					this.loc_ = PointStreamProto.Location.getDefaultInstance();
					this.data_ = ByteString.EMPTY;
					this.sdata_ = LazyStringArrayList.EMPTY;
					this.maybeForceBuilderInitialization();
				}

				/// <summary>
				/// Only bits 1 and 2 pass to the message. Bit 4 describes the builder's own list
				/// and is not copied.
				/// </summary>
				public PointFeature buildPartial()
				{
					PointFeature pointFeature = new PointFeature(this);
					int fromBitField0 = this.bitField0_;
					int toBitField0 = 0;
					if ((fromBitField0 & 1) == 1)
					{
						toBitField0 |= 1;
					}
					if (this.locBuilder_ == null)
					{
						pointFeature.loc_ = this.loc_;
					}
					else
					{
						pointFeature.loc_ = (Location)this.locBuilder_.build();
					}
					if ((fromBitField0 & 2) == 2)
					{
						toBitField0 |= 2;
					}
					pointFeature.data_ = this.data_;
					// Wraps the list read-only and clears bit 4, so the message and builder share
					// it until the next edit makes a fresh copy.
					if ((this.bitField0_ & 4) == 4)
					{
						this.sdata_ = new UnmodifiableLazyStringList(this.sdata_);
						this.bitField0_ &= -5;
					}
					pointFeature.sdata_ = this.sdata_;
					pointFeature.bitField0_ = toBitField0;
					base.onBuilt();
					return pointFeature;
				}

				/// <summary>
				/// Combines field by field only when a non-default location is already set.
				/// Otherwise value is adopted as it is.
				/// </summary>
				public PointFeature.Builder mergeLoc(Location value)
				{
					if (this.locBuilder_ == null)
					{
						if ((this.bitField0_ & 1) == 1 && this.loc_ != PointStreamProto.Location.getDefaultInstance())
						{
							this.loc_ = PointStreamProto.Location.newBuilder(this.loc_).mergeFrom(value).buildPartial();
						}
						else
						{
							this.loc_ = value;
						}
						this.onChanged();
					}
					else
					{
						this.locBuilder_.mergeFrom(value);
					}
					this.bitField0_ |= 1;
					return this;
				}

				/// <summary>
				/// Copy-on-write: the first edit after sharing or building copies the list and sets
				/// bit 4, and later edits reuse that copy.
				/// </summary>
				private void ensureSdataIsMutable()
				{
					if ((this.bitField0_ & 4) != 4)
					{
						this.sdata_ = new LazyStringArrayList(this.sdata_);
						this.bitField0_ |= 4;
					}
				}

				public bool hasLoc()
				{
					return (this.bitField0_ & 1) == 1;
				}

				public bool hasData()
				{
					return (this.bitField0_ & 2) == 2;
				}

				public Location getLoc()
				{
					if (this.locBuilder_ == null)
					{
						return this.loc_;
					}
					return (Location)this.locBuilder_.getMessage();
				}

				public PointFeature.Builder setLoc(Location value)
				{
					if (this.locBuilder_ == null)
					{
						if (value == null)
						{
							throw new NullPointerException();
						}
						this.loc_ = value;
						this.onChanged();
					}
					else
					{
						this.locBuilder_.setMessage(value);
					}
					this.bitField0_ |= 1;
					return this;
				}

				/// <summary>
				/// The masks -2, -3 and -5 clear bits 1, 2 and 4 in turn.
				/// </summary>
				public PointFeature.Builder clear()
				{
					base.clear();
					if (this.locBuilder_ == null)
					{
						this.loc_ = PointStreamProto.Location.getDefaultInstance();
					}
					else
					{
						this.locBuilder_.clear();
					}
					this.bitField0_ &= -2;
					this.data_ = ByteString.EMPTY;
					this.bitField0_ &= -3;
					this.sdata_ = LazyStringArrayList.EMPTY;
					this.bitField0_ &= -5;
					return this;
				}

				/// <summary>
				/// Goes through buildPartial, which also freezes this builder's list, so the clone
				/// starts by sharing it.
				/// </summary>
				public PointFeature.Builder clone()
				{
					return PointFeature.Builder.create().mergeFrom(this.buildPartial());
				}

				/// <summary>
				/// Messages of other types are merged by the base class.
				/// </summary>
				public PointFeature.Builder mergeFrom(Message other)
				{
					if (other is PointFeature)
					{
						return this.mergeFrom((PointFeature)other);
					}
					base.mergeFrom(other);
					return this;
				}

				public PointFeature getDefaultInstanceForType()
				{
					return PointFeature.getDefaultInstance();
				}

				public static Descriptors.Descriptor getDescriptor()
				{
					return PointStreamProto.getPointFeatureDescriptor();
				}

				protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable()
				{
					return PointStreamProto.getPointFeatureFieldAccessorTable();
				}

				public override Descriptors.Descriptor getDescriptorForType()
				{
					return PointFeature.getDescriptor();
				}

				/// <summary>
				/// The location and data are required, and the location must itself be initialized.
				/// </summary>
				public override bool isInitialized()
				{
					return this.hasLoc() && this.hasData() && this.getLoc().isInitialized();
				}

				public PointFeature.Builder clearLoc()
				{
					if (this.locBuilder_ == null)
					{
						this.loc_ = PointStreamProto.Location.getDefaultInstance();
						this.onChanged();
					}
					else
					{
						this.locBuilder_.clear();
					}
					this.bitField0_ &= -2;
					return this;
				}

				/// <summary>
				/// Marks the location as set even if the caller never edits the returned builder.
				/// </summary>
				public Location.Builder getLocBuilder()
				{
					this.bitField0_ |= 1;
					this.onChanged();
					return (Location.Builder)this.getLocFieldBuilder().getBuilder();
				}

				/// <summary>
				/// Returns the nested builder while one exists, so the caller sees edits made
				/// through getLocBuilder.
				/// </summary>
				public LocationOrBuilder getLocOrBuilder()
				{
					if (this.locBuilder_ != null)
					{
						return (LocationOrBuilder)this.locBuilder_.getMessageOrBuilder();
					}
					return this.loc_;
				}

				public ByteString getData()
				{
					return this.data_;
				}

				public PointFeature.Builder clearData()
				{
					this.bitField0_ &= -3;
					// Resets the payload to the default instance's value.
					this.data_ = PointStreamProto.PointFeature.getDefaultInstance().getData();
					this.onChanged();
					return this;
				}

				/// <summary>
				/// Wraps the current list, so callers cannot modify the strings through it.
				/// </summary>
				public List getSdataList()
				{
					return Collections.unmodifiableList(this.sdata_);
				}

				public int getSdataCount()
				{
					return this.sdata_.size();
				}

				public string getSdata(int index)
				{
					return (string)this.sdata_.get(index);
				}

				/// <summary>
				/// Rejects null, and the list rejects an index out of range. Ensuring mutability
				/// first keeps a shared or built list unchanged.
				/// </summary>
				public PointFeature.Builder setSdata(int index, string value)
				{
					if (value == null)
					{
						throw new NullPointerException();
					}
					this.ensureSdataIsMutable();
					this.sdata_.set(index, value);
					this.onChanged();
					return this;
				}

				/// <summary>
				/// Copies the list first if it is shared, then appends every value.
				/// </summary>
				public PointFeature.Builder addAllSdata(Iterable values)
				{
					this.ensureSdataIsMutable();
					AbstractMessageLite.Builder.addAll(values, this.sdata_);
					this.onChanged();
					return this;
				}

				/// <summary>
				/// Points back at the shared empty list, so the next addition copies it.
				/// </summary>
				public PointFeature.Builder clearSdata()
				{
					this.sdata_ = LazyStringArrayList.EMPTY;
					this.bitField0_ &= -5;
					this.onChanged();
					return this;
				}

				/// <summary>
				/// Appends the raw bytes without decoding them into a string.
				/// </summary>
				internal void addSdata(ByteString value)
				{
					this.ensureSdataIsMutable();
					this.sdata_.add(value);
					this.onChanged();
				}
			}
		}
	}
}
