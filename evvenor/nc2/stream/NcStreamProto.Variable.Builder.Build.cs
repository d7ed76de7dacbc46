/*
 * Holds the mutable builder for a Variable protobuf message. Its fields are filled by setters, by
 * merging another Variable, or by parsing a CodedInputStream, and buildPartial then copies them
 * into a new Variable. One int, bitField0_, holds two kinds of flags: presence flags for the
 * scalar fields, and ownership flags saying whether the builder owns a mutable copy of each
 * repeated list. The message gets its own renumbered presence mask. The shape and atts lists live
 * either in a plain list field or, once a RepeatedFieldBuilder exists, only in that builder with
 * the list field set to null, so each method that touches them first checks which form is active.
 * build and buildParsed both wrap buildPartial with a check that name, dataType and every
 * attribute are initialized.
 */
using System.Runtime.CompilerServices;
using com.google.protobuf;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace evvenor.nc2.stream
{
    public sealed partial class NcStreamProto : java.lang.Object
    {
        public sealed partial class Variable : GeneratedMessage, MessageOrBuilder, MessageLiteOrBuilder, VariableOrBuilder
        {
            public sealed partial class Builder : GeneratedMessage.Builder, MessageOrBuilder, MessageLiteOrBuilder, VariableOrBuilder
            {
                /// <summary>
                /// Rejects null before touching state, so a failed call leaves the presence bit and
                /// old value unchanged. Bit 32 is the builder's presence flag for data, and
                /// onChanged notifies any parent builder that this one changed.
                /// </summary>
                [LineNumberTable(new byte[] { 170, 112, 99, 139, 111, 103, 102 })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public Builder setData(ByteString value)
                {
                    if (value == null)
                    {
                        throw new NullPointerException();
                    }
                    bitField0_ |= 32;
                    data_ = value;
                    base.onChanged();
                    return this;
                }

                /// <summary>
                /// Copies the builder's current values into a new Variable without checking
                /// required fields. Unset scalar fields still carry the defaults assigned in the
                /// constructor or clear, and only the translated presence mask tells them apart.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
                [LineNumberTable(new byte[] { 167, 171, 104, 103, 98, 102, 132, 109, 102, 132, 109, 104, 107, 113, 143, 143, 146, 104, 107, 113, 143, 143, 
                146, 104, 132, 109, 104, 132, 109, 104, 133, 109, 115, 113, 146, 109, 104, 102 })]
                public Variable buildPartial()
                {
                    Variable variable = new Variable(this, null);
                    int fromBitField0 = bitField0_;
                    // The message numbers its presence bits differently from the builder, because
                    // builder bits 4, 8 and 128 are list ownership flags the message does not
                    // carry. The mapping is 1→1, 2→2, 16→4, 32→8 and 64→16. For example, builder
                    // bits 1|2|32 = 35 become message bits 1|2|8 = 11.
                    int toBitField0 = 0;
                    if ((fromBitField0 & 1) == 1)
                    {
                        toBitField0 |= 1;
                    }
                    // The value is copied whether or not the presence bit was set; presence
                    // travels only in toBitField0.
                    NcStreamProto.Variable.setNameField(variable, name_);
                    if ((fromBitField0 & 2) == 2)
                    {
                        toBitField0 |= 2;
                    }
                    NcStreamProto.Variable.setDataTypeField(variable, dataType_);
                    if (shapeBuilder_ == null)
                    {
                        // Freezes the builder's own mutable list and clears the ownership bit, so
                        // the message and the builder now share one unmodifiable list. The cleared
                        // bit makes the next addShape copy the list first instead of adding to the
                        // frozen one, which would throw.
                        if ((bitField0_ & 4) == 4)
                        {
                            shape_ = Collections.unmodifiableList(shape_);
                            bitField0_ &= -5;
                        }
                        NcStreamProto.Variable.setShapeField(variable, shape_);
                    }
                    else
                    {
                        // With a field builder active, shape_ is null, and the list comes from the
                        // builder's own build.
                        NcStreamProto.Variable.setShapeField(variable, shapeBuilder_.build());
                    }
                    if (attsBuilder_ == null)
                    {
                        // Same freeze-and-disown step as for shape, using ownership bit 8.
                        if ((bitField0_ & 8) == 8)
                        {
                            atts_ = Collections.unmodifiableList(atts_);
                            bitField0_ &= -9;
                        }
                        NcStreamProto.Variable.setAttsField(variable, atts_);
                    }
                    else
                    {
                        NcStreamProto.Variable.setAttsField(variable, attsBuilder_.build());
                    }
                    // unsigned is builder bit 16 and becomes message bit 4.
                    if ((fromBitField0 & 16) == 16)
                    {
                        toBitField0 |= 4;
                    }
                    NcStreamProto.Variable.setUnsignedField(variable, unsigned_);
                    // data is builder bit 32 and becomes message bit 8.
                    if ((fromBitField0 & 32) == 32)
                    {
                        toBitField0 |= 8;
                    }
                    NcStreamProto.Variable.setDataField(variable, data_);
                    // enumType is builder bit 64 and becomes message bit 16.
                    if ((fromBitField0 & 64) == 64)
                    {
                        toBitField0 |= 16;
                    }
                    NcStreamProto.Variable.setEnumTypeField(variable, enumType_);
                    // dimIndex has no field builder, so only the freeze-and-disown path applies,
                    // using bit 128.
                    if ((bitField0_ & 128) == 128)
                    {
                        dimIndex_ = Collections.unmodifiableList(dimIndex_);
                        bitField0_ &= -129;
                    }
                    NcStreamProto.Variable.setDimIndexField(variable, dimIndex_);
                    // Sets the presence mask last, after all values are in place.
                    NcStreamProto.Variable.setBitField0(variable, toBitField0);
                    base.onBuilt();
                    return variable;
                }

                /// <summary>
                /// Like buildPartial, but rejects a result missing name or dataType, or containing
                /// an uninitialized attribute. It throws the unchecked uninitialized-message
                /// exception rather than returning a partial message.
                /// </summary>
                [LineNumberTable(new byte[] { 167, 153, 103, 104, 140 })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public Variable build()
                {
                    Variable variable = buildPartial();
                    if (!variable.isInitialized())
                    {
                        throw AbstractMessage.Builder.newUninitializedMessageException(variable);
                    }
                    return variable;
                }

                /// <summary>
                /// Static entry point that lets parsing code outside this builder reach the private
                /// buildParsed.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
                [LineNumberTable(1984)]
                [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
                [Throws(new string[]
                {
                    "com.google.protobuf.InvalidProtocolBufferException"
                })]
                internal static Variable accessBuildParsed(Builder builder)
                {
                    return builder.buildParsed();
                }

                /// <summary>
                /// Reads fields until end of input or an ending tag, merging them into this
                /// builder. A protobuf tag is the field number times 8 plus the wire type. Repeated
                /// fields are appended to, and scalar fields are overwritten by the last value
                /// read.
                /// </summary>
                [LineNumberTable(new byte[] { 168, 80, 204, 103, 159, 79, 109, 102, 130, 143, 109, 102, 226, 69, 110, 108, 165, 103, 103,
                99, 142, 110, 135, 165, 103, 105, 110, 165, 103, 105, 110, 165, 111, 108, 165, 111, 108, 165, 111, 108,
                162, 102, 119, 162, 103, 105, 105, 143, 104, 162 })]
                [Throws(new string[]
                {
                    "java.io.IOException"
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public Builder mergeFrom(CodedInputStream input, ExtensionRegistryLite extensionRegistry)
                {
                    // Starts from a copy of the unknown fields already held, so earlier unknown
                    // data survives. The collected set is installed on both exit paths.
                    UnknownFieldSet.Builder unknownFields = UnknownFieldSet.newBuilder(base.getUnknownFields());
                    while (true)
                    {
                        int tag = input.readTag();
                        switch (tag)
                        {
                            default:
                                // parseUnknownField returning true means the field was consumed
                                // and parsing goes on; false ends parsing just like tag 0.
                                if (base.parseUnknownField(input, unknownFields, extensionRegistry, tag))
                                {
                                    continue;
                                }
                                base.setUnknownFields(unknownFields.build());
                                base.onChanged();
                                return this;
                            // readTag returns 0 at the end of the input.
                            case 0:
                                base.setUnknownFields(unknownFields.build());
                                base.onChanged();
                                return this;
                            // Tag 10 is field 1, length-delimited. The raw bytes are stored, and
                            // getName decodes them to a string only when first read.
                            case 10:
                                bitField0_ |= 1;
                                name_ = input.readBytes();
                                continue;
                            // Tag 16 is field 2 as a varint enum.
                            case 16:
                                {
                                    int rawValue = input.readEnum();
                                    NcStreamProto.DataType dataType = NcStreamProto.DataType.valueOf(rawValue);
                                    // A number with no matching DataType is kept as unknown varint
                                    // field 2, so it is not lost, and the dataType presence bit
                                    // stays clear.
                                    if (dataType == null)
                                    {
                                        unknownFields.mergeVarintField(2, rawValue);
                                        continue;
                                    }
                                    bitField0_ |= 2;
                                    dataType_ = dataType;
                                    continue;
                                }
                            // Tag 26 is field 3. Each occurrence appends one Dimension, built with
                            // buildPartial so missing required sub-fields do not throw here.
                            case 26:
                                {
                                    NcStreamProto.Dimension.Builder dimensionBuilder = NcStreamProto.Dimension.newBuilder();
                                    input.readMessage(dimensionBuilder, extensionRegistry);
                                    addShape(dimensionBuilder.buildPartial());
                                    continue;
                                }
                            // Tag 34 is field 4. Each occurrence appends one Attribute through
                            // addAtts, which also handles the field-builder case.
                            case 34:
                                {
                                    NcStreamProto.Attribute.Builder attributeBuilder = NcStreamProto.Attribute.newBuilder();
                                    input.readMessage(attributeBuilder, extensionRegistry);
                                    addAtts(attributeBuilder.buildPartial());
                                    continue;
                                }
                            // Tag 40 is field 5 as a varint bool.
                            case 40:
                                bitField0_ |= 16;
                                unsigned_ = input.readBool();
                                continue;
                            // Tag 50 is field 6, whose bytes are kept as a ByteString.
                            case 50:
                                bitField0_ |= 32;
                                data_ = input.readBytes();
                                continue;
                            // Tag 58 is field 7, stored raw like name.
                            case 58:
                                bitField0_ |= 64;
                                enumType_ = input.readBytes();
                                continue;
                            // Tag 64 is field 8 in unpacked form: one varint per tag, appended to
                            // dimIndex.
                            case 64:
                                ensureDimIndexIsMutable();
                                dimIndex_.add(Integer.valueOf(input.readUInt32()));
                                continue;
                            // Tag 66 is field 8 in packed form: a byte length followed by
                            // back-to-back varints. pushLimit stops reads at that length. For
                            // example, a length of 3 with bytes 1, 2, 3 appends three entries.
                            // popLimit then restores the outer limit.
                            case 66:
                                {
                                    int length = input.readRawVarint32();
                                    int oldLimit = input.pushLimit(length);
                                    while (input.getBytesUntilLimit() > 0)
                                    {
                                        addDimIndex(input.readUInt32());
                                    }
                                    input.popLimit(oldLimit);
                                    continue;
                                }
                        }
                    }
                }

                /// <summary>
                /// Static access to the private create factory.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
                [LineNumberTable(1984)]
                [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
                internal static Builder createBuilder()
                {
                    return create();
                }

                /// <summary>
                /// Merges every field set in other into this builder. Scalar fields are overwritten
                /// only where other has them, and repeated fields are appended. Merging the shared
                /// default instance is skipped, because it holds nothing to add.
                /// </summary>
                [LineNumberTable(new byte[] { 167, 232, 106, 104, 141, 104, 141, 104, 112, 109, 108, 145, 102, 146, 171, 109, 109, 107, 103, 108, 111, 216, 210, 104, 112,
                109, 108, 145, 102, 146, 171, 109, 109, 107, 103, 108, 111, 216, 210, 104, 141, 104, 141, 104, 141, 109, 109,
                108, 148, 102, 146, 134, 109 })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public Builder mergeFrom(Variable other)
                {
                    if (other != getDefaultInstance())
                    {
                        if (other.hasName())
                        {
                            setName(other.getName());
                        }
                        if (other.hasDataType())
                        {
                            setDataType(other.getDataType());
                        }
                        if (shapeBuilder_ == null)
                        {
                            // An empty local list adopts other's list directly without copying.
                            // The ownership bit is cleared so any later add copies the list first
                            // and never alters other's contents.
                            if (!NcStreamProto.Variable.getShapeField(other).isEmpty())
                            {
                                if (shape_.isEmpty())
                                {
                                    shape_ = NcStreamProto.Variable.getShapeField(other);
                                    bitField0_ &= -5;
                                }
                                else
                                {
                                    ensureShapeIsMutable();
                                    shape_.addAll(Variable.getShapeField(other));
                                }
                                // onChanged is called only when something was actually merged into
                                // shape.
                                base.onChanged();
                            }
                        }
                        else if (!Variable.getShapeField(other).isEmpty())
                        {
                            // An empty field builder is discarded so other's list can be adopted
                            // without copying. A new builder is created only if
                            // useShapeFieldBuilder asks for one, and it then wraps the adopted
                            // list as not owned.
                            if (shapeBuilder_.isEmpty())
                            {
                                shapeBuilder_.dispose();
                                shapeBuilder_ = null;
                                shape_ = Variable.getShapeField(other);
                                bitField0_ &= -5;
                                shapeBuilder_ = !Variable.useShapeFieldBuilder() ? null : getShapeFieldBuilder();
                            }
                            else
                            {
                                // A non-empty field builder gets other's entries appended.
                                shapeBuilder_.addAllMessages(Variable.getShapeField(other));
                            }
                        }
                        // Same adopt-or-append logic as shape, applied to atts with ownership bit
                        // 8.
                        if (attsBuilder_ == null)
                        {
                            if (!Variable.getAttsField(other).isEmpty())
                            {
                                if (atts_.isEmpty())
                                {
                                    atts_ = Variable.getAttsField(other);
                                    bitField0_ &= -9;
                                }
                                else
                                {
                                    ensureAttsIsMutable();
                                    atts_.addAll(Variable.getAttsField(other));
                                }
                                base.onChanged();
                            }
                        }
                        else if (!Variable.getAttsField(other).isEmpty())
                        {
                            if (attsBuilder_.isEmpty())
                            {
                                attsBuilder_.dispose();
                                attsBuilder_ = null;
                                atts_ = Variable.getAttsField(other);
                                bitField0_ &= -9;
                                attsBuilder_ = !Variable.useAttsFieldBuilder() ? null : getAttsFieldBuilder();
                            }
                            else
                            {
                                attsBuilder_.addAllMessages(Variable.getAttsField(other));
                            }
                        }
                        // These setters set each presence bit and call onChanged themselves.
                        if (other.hasUnsigned())
                        {
                            setUnsigned(other.getUnsigned());
                        }
                        if (other.hasData())
                        {
                            setData(other.getData());
                        }
                        if (other.hasEnumType())
                        {
                            setEnumType(other.getEnumType());
                        }
                        // dimIndex uses the same adopt-if-empty, otherwise copy-and-append rule,
                        // with ownership bit 128.
                        if (!Variable.getDimIndexField(other).isEmpty())
                        {
                            if (dimIndex_.isEmpty())
                            {
                                dimIndex_ = Variable.getDimIndexField(other);
                                bitField0_ &= -129;
                            }
                            else
                            {
                                ensureDimIndexIsMutable();
                                dimIndex_.addAll(Variable.getDimIndexField(other));
                            }
                            base.onChanged();
                        }
                        // Unknown fields from other are merged last.
                        base.mergeUnknownFields(other.getUnknownFields());
                    }
                    return this;
                }

                /// <summary>
                /// Takes an extra marker argument only to tell this overload apart, and otherwise
                /// delegates to the parent-taking constructor.
                /// </summary>
                [LineNumberTable(1984)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                [Modifiers(Modifiers.Synthetic)]
                internal Builder(GeneratedMessage.BuilderParent builderParent, global::NcStreamDescriptorAssigner marker)
                    : this(builderParent)
                {
                }

                /// <summary>
                /// Starts every field at the value the default instance reports. name_ and
                /// enumType_ can hold either a string or a ByteString. The lists start as shared
                /// empty lists that are not owned, so ownership bits 4, 8 and 128 are clear.
                /// </summary>
                [LineNumberTable(new byte[] { 167, 97, 233, 161, 66, 235, 100, 235, 88, 235, 160, 186, 235, 160, 207, 235, 88, 235, 100, 235, 156, 190, 102 })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                private Builder(GeneratedMessage.BuilderParent builderParent)
                    : base(builderParent)
                {
                    name_ = "";
                    dataType_ = NcStreamProto.DataType.CHAR;
                    shape_ = Collections.emptyList();
                    atts_ = Collections.emptyList();
                    data_ = ByteString.EMPTY;
                    enumType_ = "";
                    dimIndex_ = Collections.emptyList();
                    // Creates the shape and atts field builders up front when useFieldBuilders
                    // says so; otherwise they are created only on demand.
                    maybeForceBuilderInitialization();
                }

                [LineNumberTable(2013)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                private static Builder create()
                {
                    return new Builder();
                }

                /// <summary>
                /// Used after parsing. It converts the uninitialized-message error into an
                /// InvalidProtocolBufferException, so callers see missing required fields as a
                /// parse failure.
                /// </summary>
                [LineNumberTable(new byte[] { 167, 162, 103, 104, 177 })]
                [Throws(new string[]
                {
                    "com.google.protobuf.InvalidProtocolBufferException"
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                private Variable buildParsed()
                {
                    Variable variable = buildPartial();
                    if (!variable.isInitialized())
                    {
                        throw AbstractMessage.Builder.newUninitializedMessageException(variable).asInvalidProtocolBufferException();
                    }
                    return variable;
                }

                /// <summary>
                /// Calling the getters is enough, because each one creates its field builder on
                /// first use.
                /// </summary>
                [LineNumberTable(new byte[] { 167, 101, 103, 103, 135 })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                private void maybeForceBuilderInitialization()
                {
                    if (NcStreamProto.Variable.useFieldBuilders())
                    {
                        getShapeFieldBuilder();
                        getAttsFieldBuilder();
                    }
                }

                /// <summary>
                /// Moves shape_ into a new RepeatedFieldBuilder on first call and passes the
                /// ownership flag, so the builder knows whether it must copy the list before
                /// changing it. From then on shape_ is null and must be reached only through the
                /// builder.
                /// </summary>
                [LineNumberTable(new byte[] { 169, 140, 104, 255, 9, 70, 135 })]
                [Signature("()Lcom/google/protobuf/RepeatedFieldBuilder<Lucar/nc2/stream/NcStreamProto$Dimension;Lucar/nc2/stream/NcStreamProto$Dimension$Builder;Lucar/nc2/stream/NcStreamProto$DimensionOrBuilder;>;")]
                [MethodImpl(MethodImplOptions.NoInlining)]
                private RepeatedFieldBuilder getShapeFieldBuilder()
                {
                    if (shapeBuilder_ == null)
                    {
                        // isClean tells the new builder whether this builder is currently clean,
                        // which affects whether changes are reported to the parent.
                        shapeBuilder_ = new RepeatedFieldBuilder(shape_, (bitField0_ & 4) == 4, base.getParentForChildren(), base.isClean());
                        shape_ = null;
                    }
                    return shapeBuilder_;
                }

                [LineNumberTable(new byte[] { 170, 70, 104, 255, 9, 70, 135 })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                [Signature("()Lcom/google/protobuf/RepeatedFieldBuilder<Lucar/nc2/stream/NcStreamProto$Attribute;Lucar/nc2/stream/NcStreamProto$Attribute$Builder;Lucar/nc2/stream/NcStreamProto$AttributeOrBuilder;>;")]
                private RepeatedFieldBuilder getAttsFieldBuilder()
                {
                    // Same one-time hand-over as for shape, with ownership bit 8.
                    if (attsBuilder_ == null)
                    {
                        attsBuilder_ = new RepeatedFieldBuilder(atts_, (bitField0_ & 8) == 8, base.getParentForChildren(), base.isClean());
                        atts_ = null;
                    }
                    return attsBuilder_;
                }

                /// <summary>
                /// A builder made this way has no parent, so onChanged has no one to notify.
                /// </summary>
                [LineNumberTable(new byte[] { 167, 92, 232, 161, 71, 235, 100, 235, 88, 235, 160, 186, 235, 160, 207, 235, 88, 235, 100, 235, 156, 185, 102 })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                private Builder()
                    : this((GeneratedMessage.BuilderParent)null)
                {
                }

                /// <summary>
                /// Copy-on-write: the first change after adopting a shared or frozen list makes a
                /// private ArrayList and marks it owned with bit 4. Later calls do nothing.
                /// </summary>
                [LineNumberTable(new byte[] { 168, 226, 107, 113, 142 })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                private void ensureShapeIsMutable()
                {
                    if ((bitField0_ & 4) != 4)
                    {
                        shape_ = new ArrayList(shape_);
                        bitField0_ |= 4;
                    }
                }

                /// <summary>
                /// Copy-on-write for atts, tracked by bit 8.
                /// </summary>
                [LineNumberTable(new byte[] { 169, 156, 107, 113, 142 })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                private void ensureAttsIsMutable()
                {
                    if ((bitField0_ & 8) != 8)
                    {
                        atts_ = new ArrayList(atts_);
                        bitField0_ |= 8;
                    }
                }

                /// <summary>
                /// Copy-on-write for dimIndex, tracked by bit 128.
                /// </summary>
                [LineNumberTable(new byte[] { 170, 166, 115, 113, 146 })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                private void ensureDimIndexIsMutable()
                {
                    if ((bitField0_ & 128) != 128)
                    {
                        dimIndex_ = new ArrayList(dimIndex_);
                        bitField0_ |= 128;
                    }
                }

                /// <summary>
                /// True once name has been set, even to an empty value.
                /// </summary>
                public bool hasName()
                {
                    return (bitField0_ & 1) == 1;
                }

                public bool hasDataType()
                {
                    return (bitField0_ & 2) == 2;
                }

                /// <summary>
                /// Reads from whichever of the field builder or the plain list is active.
                /// </summary>
                [LineNumberTable(new byte[] { 169, 173, 104, 142 })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public int getAttsCount()
                {
                    if (attsBuilder_ != null)
                    {
                        return attsBuilder_.getCount();
                    }
                    return atts_.size();
                }

                /// <summary>
                /// Throws for an out-of-range index, as the underlying list or builder does.
                /// </summary>
                [LineNumberTable(new byte[] { 169, 180, 104, 146 })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public Attribute getAtts(int index)
                {
                    if (attsBuilder_ != null)
                    {
                        return (Attribute)((MessageOrBuilder)attsBuilder_.getMessage(index));
                    }
                    return (Attribute)atts_.get(index);
                }

                /// <summary>
                /// Null is rejected here only on the plain-list path; with a field builder,
                /// addMessage receives the value as given.
                /// </summary>
                [LineNumberTable(new byte[] { 169, 26, 104, 99, 139, 102, 109, 136, 141 })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public Builder addShape(Dimension value)
                {
                    if (shapeBuilder_ == null)
                    {
                        if (value == null)
                        {
                            throw new NullPointerException();
                        }
                        ensureShapeIsMutable();
                        shape_.add(value);
                        base.onChanged();
                    }
                    else
                    {
                        shapeBuilder_.addMessage(value);
                    }
                    return this;
                }

                /// <summary>
                /// Same two-path append as addShape, for atts.
                /// </summary>
                [LineNumberTable(new byte[] { 169, 212, 104, 99, 139, 102, 109, 136, 141 })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public Builder addAtts(Attribute value)
                {
                    if (attsBuilder_ == null)
                    {
                        if (value == null)
                        {
                            throw new NullPointerException();
                        }
                        ensureAttsIsMutable();
                        atts_.add(value);
                        base.onChanged();
                    }
                    else
                    {
                        attsBuilder_.addMessage(value);
                    }
                    return this;
                }

                /// <summary>
                /// Boxes the value as an Integer and appends it after making sure the list is
                /// privately owned. Negative ints are stored as given.
                /// </summary>
                [LineNumberTable(new byte[] { 170, 189, 102, 114, 102 })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public Builder addDimIndex(int value)
                {
                    ensureDimIndexIsMutable();
                    dimIndex_.add(Integer.valueOf(value));
                    base.onChanged();
                    return this;
                }

                /// <summary>
                /// Resets each field to its constructor default and clears its presence or
                /// ownership bit. For example, -2 is ~1, which clears bit 1. Existing field
                /// builders are emptied but kept, so the list fields stay null in that case.
                /// </summary>
                [LineNumberTable(new byte[] { 167, 111, 103, 107, 111, 107, 111, 104, 107, 145, 139, 104, 107, 145, 139, 103, 111, 107, 111, 107, 111, 107, 114 })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public Variable.Builder clear()
                {
                    base.clear();
                    name_ = "";
                    bitField0_ &= -2;
                    dataType_ = NcStreamProto.DataType.CHAR;
                    bitField0_ &= -3;
                    if (shapeBuilder_ == null)
                    {
                        shape_ = Collections.emptyList();
                        bitField0_ &= -5;
                    }
                    else
                    {
                        shapeBuilder_.clear();
                    }
                    if (attsBuilder_ == null)
                    {
                        atts_ = Collections.emptyList();
                        bitField0_ &= -9;
                    }
                    else
                    {
                        attsBuilder_.clear();
                    }
                    unsigned_ = false;
                    bitField0_ &= -17;
                    data_ = ByteString.EMPTY;
                    bitField0_ &= -33;
                    enumType_ = "";
                    bitField0_ &= -65;
                    dimIndex_ = Collections.emptyList();
                    bitField0_ &= -129;
                    return this;
                }

                /// <summary>
                /// Snapshots the state through buildPartial into a fresh builder. Because
                /// buildPartial freezes and disowns the lists, the copy and this builder share them
                /// until either side adds to one and triggers a private copy.
                /// </summary>
                [LineNumberTable(2046)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public Variable.Builder clone()
                {
                    return create().mergeFrom(buildPartial());
                }

                /// <summary>
                /// Another Variable takes the field-by-field merge above; any other message type
                /// goes to the generic base merge.
                /// </summary>
                [LineNumberTable(new byte[] { 167, 223, 104, 143, 104 })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public Variable.Builder mergeFrom(Message other)
                {
                    if (other is Variable)
                    {
                        return mergeFrom((Variable)other);
                    }
                    base.mergeFrom(other);
                    return this;
                }

                /// <summary>
                /// The shared empty Variable that the constructor defaults mirror.
                /// </summary>
                [LineNumberTable(2055)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public Variable getDefaultInstanceForType()
                {
                    return Variable.getDefaultInstance();
                }

                /// <summary>
                /// Static descriptor lookup, delegated to the enclosing proto class.
                /// </summary>
                [LineNumberTable(1989)]
                [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public static Descriptors.Descriptor getDescriptor()
                {
                    return NcStreamProto.getVariableDescriptor();
                }

                /// <summary>
                /// Supplies the table the base class uses for reflective field access.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
                [LineNumberTable(1994)]
                protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable()
                {
                    return NcStreamProto.getVariableFieldAccessorTable();
                }

                /// <summary>
                /// Same descriptor as the static getDescriptor, reached through an instance.
                /// </summary>
                [LineNumberTable(2051)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public override Descriptors.Descriptor getDescriptorForType()
                {
                    return Variable.getDescriptor();
                }

                /// <summary>
                /// name and dataType are required, and every attribute must itself be initialized;
                /// shape entries are not checked here. An empty atts list passes the loop.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
                [LineNumberTable(new byte[] { 168, 59, 136, 130, 136, 130, 107, 142, 226, 61, 230, 70 })]
                public sealed override bool isInitialized()
                {
                    if (!hasName())
                    {
                        return false;
                    }
                    if (!hasDataType())
                    {
                        return false;
                    }
                    for (int i = 0; i < getAttsCount(); i++)
                    {
                        if (!getAtts(i).isInitialized())
                        {
                            return false;
                        }
                    }
                    return true;
                }

                /// <summary>
                /// When name_ still holds raw bytes from parsing or setName, they are decoded as
                /// UTF-8 once and the string replaces them, so later calls return it directly.
                /// </summary>
                [LineNumberTable(new byte[] { 168, 168, 103, 104, 108, 103, 130 })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public string getName()
                {
                    object reference = name_;
                    if (!(reference is string))
                    {
                        ByteString byteString = (ByteString)reference;
                        string result = byteString.toStringUtf8();
                        name_ = result;
                        return result;
                    }
                    return (string)reference;
                }

                /// <summary>
                /// Clears the presence bit and restores the default name, so hasName becomes false
                /// and isInitialized fails until a name is set again.
                /// </summary>
                [LineNumberTable(new byte[] { 168, 187, 111, 112, 102 })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public Variable.Builder clearName()
                {
                    bitField0_ &= -2;
                    name_ = Variable.getDefaultInstance().getName();
                    base.onChanged();
                    return this;
                }

                /// <summary>
                /// Stores raw bytes without decoding; getName decodes them on first read. The
                /// presence bit is set as with other setters.
                /// </summary>
                [LineNumberTable(new byte[] { 168, 193, 110, 103, 102 })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal void setName(ByteString value)
                {
                    bitField0_ |= 1;
                    name_ = value;
                    base.onChanged();
                }

                /// <summary>
                /// Returns CHAR when no data type has been set, because that is the constructor and
                /// clear default; check hasDataType to tell the two apart.
                /// </summary>
                public DataType getDataType()
                {
                    return dataType_;
                }
            }
        }
    }
}
