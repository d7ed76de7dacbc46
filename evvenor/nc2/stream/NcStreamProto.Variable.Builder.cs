/*
 * Holds the editable state of a Variable message: a data type, two repeated message fields of
 * Dimension and Attribute entries, a repeated integer list, and optional unsigned, data and
 * enum-type values. Presence of each field is tracked by one bit of the shared bitField0_ mask,
 * and each clear method lowers that bit and restores the default value. Each repeated message
 * field lives either in a plain java.util.List (shape_, atts_) while its field-builder reference
 * is null, or in that field builder once the reference is set. Every accessor and mutator checks
 * that reference, so both modes look the same to callers. Mutators return this so calls can be
 * chained.
 */
namespace evvenor.nc2.stream
{
	using System.Runtime.CompilerServices;

	using IKVM.Attributes;


	public sealed partial class NcStreamProto
	{
		public sealed partial class Variable
		{
			public sealed partial class Builder : global::com.google.protobuf.GeneratedMessage.Builder, global::com.google.protobuf.MessageOrBuilder, global::com.google.protobuf.MessageLiteOrBuilder, global::evvenor.nc2.stream.NcStreamProto.VariableOrBuilder
			{
				/// <summary>
				/// Resets the data type to absent and to CHAR, so a later read gets CHAR rather
				/// than the type set before.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					168,
					216,
					111,
					107,
					102
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder clearDataType()
				{
					// -3 is ~2 in two's complement, so only presence bit 2 drops; for example a
					// mask of 7 becomes 5 and no other field's bit moves.
					this.bitField0_ &= -3;
					this.dataType_ = global::evvenor.nc2.stream.NcStreamProto.DataType.CHAR;
					this.onChanged();
					return this;
				}

				/// <summary>
				/// In list mode callers get an unmodifiable view of shape_. Writes through it throw
				/// UnsupportedOperationException and cannot skip ensureShapeIsMutable or onChanged,
				/// while later builder edits still show through the view.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					168,
					236,
					104,
					142
				})]
				[Signature("()Ljava/util/List<Lucar/nc2/stream/NcStreamProto$Dimension;>;")]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::java.util.List getShapeList()
				{
					global::java.util.List result;
					if (this.shapeBuilder_ == null)
					{
						result = global::java.util.Collections.unmodifiableList(this.shape_);
					}
					else
					{
						result = this.shapeBuilder_.getMessageList();
					}
					return result;
				}

				/// <summary>
				/// Counts entries in whichever store is active; this is 0 right after clearShape in
				/// list mode, since shape_ is then the empty list.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					168,
					243,
					104,
					142
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public int getShapeCount()
				{
					int result;
					if (this.shapeBuilder_ == null)
					{
						result = this.shape_.size();
					}
					else
					{
						result = this.shapeBuilder_.getCount();
					}
					return result;
				}

				/// <summary>
				/// In list mode an index outside 0 to count-1 throws IndexOutOfBoundsException from
				/// the java.util.List contract.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					168,
					250,
					104,
					146
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Dimension getShape(int index)
				{
					global::evvenor.nc2.stream.NcStreamProto.Dimension result;
					if (this.shapeBuilder_ == null)
					{
						result = (global::evvenor.nc2.stream.NcStreamProto.Dimension)this.shape_.get(index);
					}
					else
					{
						result = (global::evvenor.nc2.stream.NcStreamProto.Dimension)this.shapeBuilder_.getMessage(index);
					}
					return result;
				}

				/// <summary>
				/// Replaces an existing entry, so the index must be in 0 to count-1. In list mode a
				/// null value throws NullPointerException before anything changes. In builder mode
				/// the value goes straight to setMessage.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					169,
					2,
					104,
					99,
					139,
					102,
					110,
					136,
					142
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder setShape(int index, global::evvenor.nc2.stream.NcStreamProto.Dimension value)
				{
					if (this.shapeBuilder_ == null)
					{
						if (value == null)
						{
							throw new global::java.lang.NullPointerException();
						}
						else
						{
							// Must come before set: shape_ may still be the immutable list from
							// Collections.emptyList left by clearShape, and set on it would throw.
							this.ensureShapeIsMutable();
							this.shape_.set(index, value);
							// Only the list branch calls onChanged here; the builder branch makes
							// no such call in this method.
							this.onChanged();
						}
					}
					else
					{
						this.shapeBuilder_.setMessage(index, value);
					}
					return this;
				}

				/// <summary>
				/// Builds the Dimension at call time and stores the built message, not the builder.
				/// There is no explicit null check here, unlike the overload that takes a value.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					169,
					16,
					104,
					102,
					115,
					136,
					147
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder setShape(int index, global::evvenor.nc2.stream.NcStreamProto.Dimension.Builder builderForValue)
				{
					if (this.shapeBuilder_ == null)
					{
						this.ensureShapeIsMutable();
						this.shape_.set(index, builderForValue.build());
						this.onChanged();
					}
					else
					{
						this.shapeBuilder_.setMessage(index, builderForValue.build());
					}
					return this;
				}

				/// <summary>
				/// Inserts at index and shifts later entries right. The index may equal the count:
				/// with 3 entries, index 3 appends and index 1 makes the new entry the second one.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					169,
					40,
					104,
					99,
					139,
					102,
					109,
					136,
					142
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder addShape(int index, global::evvenor.nc2.stream.NcStreamProto.Dimension value)
				{
					if (this.shapeBuilder_ == null)
					{
						if (value == null)
						{
							throw new global::java.lang.NullPointerException();
						}
						else
						{
							this.ensureShapeIsMutable();
							this.shape_.add(index, value);
							this.onChanged();
						}
					}
					else
					{
						this.shapeBuilder_.addMessage(index, value);
					}
					return this;
				}

				/// <summary>
				/// Same insert rules as the value overload, but the entry is the result of
				/// builderForValue.build() taken at the moment of the call.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					169,
					65,
					104,
					102,
					114,
					136,
					147
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder addShape(int index, global::evvenor.nc2.stream.NcStreamProto.Dimension.Builder builderForValue)
				{
					if (this.shapeBuilder_ == null)
					{
						this.ensureShapeIsMutable();
						this.shape_.add(index, builderForValue.build());
						this.onChanged();
					}
					else
					{
						this.shapeBuilder_.addMessage(index, builderForValue.build());
					}
					return this;
				}

				/// <summary>
				/// Appends every element of values in iteration order after any existing entries.
				/// In list mode the copy into shape_ is done by AbstractMessageLite.Builder.addAll,
				/// only after shape_ has been made mutable.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					169,
					76,
					104,
					102,
					108,
					136,
					141
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				[Signature("(Ljava/lang/Iterable<+Lucar/nc2/stream/NcStreamProto$Dimension;>;)Lucar/nc2/stream/NcStreamProto$Variable$Builder;")]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder addAllShape(global::java.lang.Iterable values)
				{
					if (this.shapeBuilder_ == null)
					{
						this.ensureShapeIsMutable();
						global::com.google.protobuf.AbstractMessageLite.Builder.addAll(values, this.shape_);
						this.onChanged();
					}
					else
					{
						this.shapeBuilder_.addAllMessages(values);
					}
					return this;
				}

				/// <summary>
				/// In list mode, replaces shape_ with the immutable empty list and lowers bit 4 (-5
				/// is ~4). In builder mode it clears the builder's contents and leaves bitField0_
				/// untouched.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					169,
					86,
					104,
					107,
					111,
					136,
					139
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder clearShape()
				{
					if (this.shapeBuilder_ == null)
					{
						this.shape_ = global::java.util.Collections.emptyList();
						this.bitField0_ &= -5;
						this.onChanged();
					}
					else
					{
						this.shapeBuilder_.clear();
					}
					return this;
				}

				/// <summary>
				/// Removes the entry at index and shifts later entries left, so with entries A, B,
				/// C, removing index 0 leaves B at 0 and C at 1.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					169,
					96,
					104,
					102,
					109,
					136,
					140
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder removeShape(int index)
				{
					if (this.shapeBuilder_ == null)
					{
						this.ensureShapeIsMutable();
						this.shape_.remove(index);
						this.onChanged();
					}
					else
					{
						this.shapeBuilder_.remove(index);
					}
					return this;
				}

				/// <summary>
				/// Unlike the other shape accessors, this goes through getShapeFieldBuilder without
				/// checking shapeBuilder_. It returns the Dimension.Builder that the field builder
				/// holds for that index.
				/// </summary>
				[LineNumberTable(2525)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Dimension.Builder getShapeBuilder(int index)
				{
					return (global::evvenor.nc2.stream.NcStreamProto.Dimension.Builder)this.getShapeFieldBuilder().getBuilder(index);
				}

				/// <summary>
				/// Gives read access to one entry without building it. In list mode the stored
				/// Dimension is simply cast to DimensionOrBuilder.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					169,
					111,
					104,
					114
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.DimensionOrBuilder getShapeOrBuilder(int index)
				{
					global::evvenor.nc2.stream.NcStreamProto.DimensionOrBuilder result;
					if (this.shapeBuilder_ == null)
					{
						result = (global::evvenor.nc2.stream.NcStreamProto.DimensionOrBuilder)this.shape_.get(index);
					}
					else
					{
						result = (global::evvenor.nc2.stream.NcStreamProto.DimensionOrBuilder)this.shapeBuilder_.getMessageOrBuilder(index);
					}
					return result;
				}

				/// <summary>
				/// Tests shapeBuilder_ != null, the reverse of the other accessors, but the two
				/// branches pick the same stores.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					169,
					118,
					104,
					142
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				[Signature("()Ljava/util/List<+Lucar/nc2/stream/NcStreamProto$DimensionOrBuilder;>;")]
				public global::java.util.List getShapeOrBuilderList()
				{
					global::java.util.List result;
					if (this.shapeBuilder_ != null)
					{
						result = this.shapeBuilder_.getMessageOrBuilderList();
					}
					else
					{
						result = global::java.util.Collections.unmodifiableList(this.shape_);
					}
					return result;
				}

				/// <summary>
				/// Appends a new entry seeded from the default Dimension instance through
				/// getShapeFieldBuilder and returns its builder, so the caller fills the entry in
				/// place.
				/// </summary>
				[LineNumberTable(2543)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Dimension.Builder addShapeBuilder()
				{
					return (global::evvenor.nc2.stream.NcStreamProto.Dimension.Builder)this.getShapeFieldBuilder().addBuilder(global::evvenor.nc2.stream.NcStreamProto.Dimension.getDefaultInstance());
				}

				/// <summary>
				/// Same as the one-argument form, but inserts at index, which may range from 0 to
				/// the current count.
				/// </summary>
				[LineNumberTable(2548)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Dimension.Builder addShapeBuilder(int index)
				{
					return (global::evvenor.nc2.stream.NcStreamProto.Dimension.Builder)this.getShapeFieldBuilder().addBuilder(index, global::evvenor.nc2.stream.NcStreamProto.Dimension.getDefaultInstance());
				}

				/// <summary>
				/// Returns the field builder's list of per-entry builders, always through
				/// getShapeFieldBuilder.
				/// </summary>
				[LineNumberTable(2553)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				[Signature("()Ljava/util/List<Lucar/nc2/stream/NcStreamProto$Dimension$Builder;>;")]
				public global::java.util.List getShapeBuilderList()
				{
					return this.getShapeFieldBuilder().getBuilderList();
				}

				/// <summary>
				/// The attribute accessors and mutators follow the same two-mode rules as the shape
				/// ones, with atts_ and attsBuilder_ in place of shape_ and shapeBuilder_.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					169,
					166,
					104,
					142
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				[Signature("()Ljava/util/List<Lucar/nc2/stream/NcStreamProto$Attribute;>;")]
				public global::java.util.List getAttsList()
				{
					global::java.util.List result;
					if (this.attsBuilder_ == null)
					{
						result = global::java.util.Collections.unmodifiableList(this.atts_);
					}
					else
					{
						result = this.attsBuilder_.getMessageList();
					}
					return result;
				}

				/// <summary>
				/// Replaces the attribute at an existing index. In list mode a null value throws
				/// NullPointerException before any change.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					169,
					188,
					104,
					99,
					139,
					102,
					110,
					136,
					142
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder setAtts(int index, global::evvenor.nc2.stream.NcStreamProto.Attribute value)
				{
					if (this.attsBuilder_ == null)
					{
						if (value == null)
						{
							throw new global::java.lang.NullPointerException();
						}
						else
						{
							// Needed before set because atts_ may be the immutable empty list that
							// clearAtts leaves behind.
							this.ensureAttsIsMutable();
							this.atts_.set(index, value);
							this.onChanged();
						}
					}
					else
					{
						this.attsBuilder_.setMessage(index, value);
					}
					return this;
				}

				/// <summary>
				/// Builds the Attribute at call time and stores the result; there is no explicit
				/// null check on builderForValue.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					169,
					202,
					104,
					102,
					115,
					136,
					147
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder setAtts(int index, global::evvenor.nc2.stream.NcStreamProto.Attribute.Builder builderForValue)
				{
					if (this.attsBuilder_ == null)
					{
						this.ensureAttsIsMutable();
						this.atts_.set(index, builderForValue.build());
						this.onChanged();
					}
					else
					{
						this.attsBuilder_.setMessage(index, builderForValue.build());
					}
					return this;
				}

				/// <summary>
				/// Inserts at index from 0 to count inclusive, shifting later attributes right. A
				/// null value in list mode throws NullPointerException.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					169,
					226,
					104,
					99,
					139,
					102,
					109,
					136,
					142
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder addAtts(int index, global::evvenor.nc2.stream.NcStreamProto.Attribute value)
				{
					if (this.attsBuilder_ == null)
					{
						if (value == null)
						{
							throw new global::java.lang.NullPointerException();
						}
						else
						{
							this.ensureAttsIsMutable();
							this.atts_.add(index, value);
							this.onChanged();
						}
					}
					else
					{
						this.attsBuilder_.addMessage(index, value);
					}
					return this;
				}

				/// <summary>
				/// Inserts the attribute built from builderForValue at index, with the same index
				/// range as the value overload.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					169,
					251,
					104,
					102,
					114,
					136,
					147
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder addAtts(int index, global::evvenor.nc2.stream.NcStreamProto.Attribute.Builder builderForValue)
				{
					if (this.attsBuilder_ == null)
					{
						this.ensureAttsIsMutable();
						this.atts_.add(index, builderForValue.build());
						this.onChanged();
					}
					else
					{
						this.attsBuilder_.addMessage(index, builderForValue.build());
					}
					return this;
				}

				/// <summary>
				/// Appends all values in iteration order. In list mode atts_ is made mutable first,
				/// then filled by AbstractMessageLite.Builder.addAll.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					170,
					6,
					104,
					102,
					108,
					136,
					141
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				[Signature("(Ljava/lang/Iterable<+Lucar/nc2/stream/NcStreamProto$Attribute;>;)Lucar/nc2/stream/NcStreamProto$Variable$Builder;")]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder addAllAtts(global::java.lang.Iterable values)
				{
					if (this.attsBuilder_ == null)
					{
						this.ensureAttsIsMutable();
						global::com.google.protobuf.AbstractMessageLite.Builder.addAll(values, this.atts_);
						this.onChanged();
					}
					else
					{
						this.attsBuilder_.addAllMessages(values);
					}
					return this;
				}

				/// <summary>
				/// In list mode, resets atts_ to the immutable empty list and lowers bit 3 (-9 is
				/// ~8). In builder mode it clears the builder and leaves the mask as it is.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					170,
					16,
					104,
					107,
					111,
					136,
					139
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder clearAtts()
				{
					if (this.attsBuilder_ == null)
					{
						this.atts_ = global::java.util.Collections.emptyList();
						this.bitField0_ &= -9;
						this.onChanged();
					}
					else
					{
						this.attsBuilder_.clear();
					}
					return this;
				}

				/// <summary>
				/// Removes the attribute at index; later attributes move down by one.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					170,
					26,
					104,
					102,
					109,
					136,
					140
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder removeAtts(int index)
				{
					if (this.attsBuilder_ == null)
					{
						this.ensureAttsIsMutable();
						this.atts_.remove(index);
						this.onChanged();
					}
					else
					{
						this.attsBuilder_.remove(index);
					}
					return this;
				}

				/// <summary>
				/// Always goes through getAttsFieldBuilder, with no check of attsBuilder_, and
				/// returns that field builder's entry builder for index.
				/// </summary>
				[LineNumberTable(2711)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Attribute.Builder getAttsBuilder(int index)
				{
					return (global::evvenor.nc2.stream.NcStreamProto.Attribute.Builder)this.getAttsFieldBuilder().getBuilder(index);
				}

				/// <summary>
				/// Read-only access to one attribute; in list mode the stored Attribute is cast to
				/// AttributeOrBuilder.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					170,
					41,
					104,
					114
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.AttributeOrBuilder getAttsOrBuilder(int index)
				{
					global::evvenor.nc2.stream.NcStreamProto.AttributeOrBuilder result;
					if (this.attsBuilder_ == null)
					{
						result = (global::evvenor.nc2.stream.NcStreamProto.AttributeOrBuilder)this.atts_.get(index);
					}
					else
					{
						result = (global::evvenor.nc2.stream.NcStreamProto.AttributeOrBuilder)this.attsBuilder_.getMessageOrBuilder(index);
					}
					return result;
				}

				/// <summary>
				/// Checks attsBuilder_ != null first, the reverse order of its neighbours, with the
				/// same resulting stores.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					170,
					48,
					104,
					142
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				[Signature("()Ljava/util/List<+Lucar/nc2/stream/NcStreamProto$AttributeOrBuilder;>;")]
				public global::java.util.List getAttsOrBuilderList()
				{
					global::java.util.List result;
					if (this.attsBuilder_ != null)
					{
						result = this.attsBuilder_.getMessageOrBuilderList();
					}
					else
					{
						result = global::java.util.Collections.unmodifiableList(this.atts_);
					}
					return result;
				}

				/// <summary>
				/// Appends an attribute seeded from the default Attribute instance and returns its
				/// builder for in-place editing.
				/// </summary>
				[LineNumberTable(2729)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Attribute.Builder addAttsBuilder()
				{
					return (global::evvenor.nc2.stream.NcStreamProto.Attribute.Builder)this.getAttsFieldBuilder().addBuilder(global::evvenor.nc2.stream.NcStreamProto.Attribute.getDefaultInstance());
				}

				/// <summary>
				/// Inserts a default-seeded attribute at index and returns its builder.
				/// </summary>
				[LineNumberTable(2734)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Attribute.Builder addAttsBuilder(int index)
				{
					return (global::evvenor.nc2.stream.NcStreamProto.Attribute.Builder)this.getAttsFieldBuilder().addBuilder(index, global::evvenor.nc2.stream.NcStreamProto.Attribute.getDefaultInstance());
				}

				/// <summary>
				/// Returns the per-entry builders held by getAttsFieldBuilder.
				/// </summary>
				[LineNumberTable(2739)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				[Signature("()Ljava/util/List<Lucar/nc2/stream/NcStreamProto$Attribute$Builder;>;")]
				public global::java.util.List getAttsBuilderList()
				{
					return this.getAttsFieldBuilder().getBuilderList();
				}

				/// <summary>
				/// Presence of unsigned is bit 16 of bitField0_, the bit that clearUnsigned lowers.
				/// </summary>
				public bool hasUnsigned()
				{
					return (this.bitField0_ & 16) == 16;
				}

				/// <summary>
				/// Returns unsigned_ whether or not the presence bit is set; after clearUnsigned
				/// this is false.
				/// </summary>
				public bool getUnsigned()
				{
					return this.unsigned_;
				}

				[LineNumberTable(new byte[]
				{
					170,
					97,
					111,
					103,
					102
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder clearUnsigned()
				{
					// -17 is ~16, so only the unsigned bit drops, for example a mask of 31 becomes
					// 15.
					this.bitField0_ &= -17;
					this.unsigned_ = false;
					this.onChanged();
					return this;
				}

				/// <summary>
				/// Presence of data is bit 32.
				/// </summary>
				public bool hasData()
				{
					return (this.bitField0_ & 32) == 32;
				}

				/// <summary>
				/// Returns data_ even when bit 32 is clear, so a caller must check hasData to tell
				/// a stored value apart from the default.
				/// </summary>
				public global::com.google.protobuf.ByteString getData()
				{
					return this.data_;
				}

				[LineNumberTable(new byte[]
				{
					170,
					121,
					111,
					112,
					102
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder clearData()
				{
					// -33 is ~32. The value is reset to whatever the default Variable instance
					// reports, not to a fresh empty value built here.
					this.bitField0_ &= -33;
					this.data_ = global::evvenor.nc2.stream.NcStreamProto.Variable.getDefaultInstance().getData();
					this.onChanged();
					return this;
				}

				/// <summary>
				/// Presence of the enum type is bit 64.
				/// </summary>
				public bool hasEnumType()
				{
					return (this.bitField0_ & 64) == 64;
				}

				/// <summary>
				/// enumType_ holds either a string or a ByteString. A string is returned as is; a
				/// ByteString is decoded as UTF-8 and the decoded string replaces it in enumType_.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					170,
					133,
					103,
					104,
					108,
					103,
					130
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public string getEnumType()
				{
					object value = this.enumType_;
					string result;
					if (!(value is string))
					{
						// Writing the decoded text back means later calls take the string branch
						// and skip decoding. Neither bitField0_ nor onChanged is touched, because
						// the field keeps the same meaning.
						string text = ((global::com.google.protobuf.ByteString)value).toStringUtf8();
						this.enumType_ = text;
						result = text;
					}
					else
					{
						result = (string)value;
					}
					return result;
				}

				[LineNumberTable(new byte[]
				{
					170,
					152,
					111,
					112,
					102
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder clearEnumType()
				{
					// -65 is ~64; the value returns to the default instance's enum type.
					this.bitField0_ &= -65;
					this.enumType_ = global::evvenor.nc2.stream.NcStreamProto.Variable.getDefaultInstance().getEnumType();
					this.onChanged();
					return this;
				}

				/// <summary>
				/// Stores raw bytes without decoding and marks presence; getEnumType decodes them
				/// on first read. There is no null check on value here.
				/// </summary>
				[LineNumberTable(new byte[]
				{
					170,
					158,
					111,
					103,
					102
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal void setEnumType(global::com.google.protobuf.ByteString value)
				{
					this.bitField0_ |= 64;
					this.enumType_ = value;
					this.onChanged();
				}

				/// <summary>
				/// dimIndex_ holds boxed java.lang.Integer values and has no field-builder mode.
				/// The returned view cannot be written through, so changes still pass through this
				/// builder.
				/// </summary>
				[LineNumberTable(2847)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				[Signature("()Ljava/util/List<Ljava/lang/Integer;>;")]
				public global::java.util.List getDimIndexList()
				{
					return global::java.util.Collections.unmodifiableList(this.dimIndex_);
				}

				[LineNumberTable(2850)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public int getDimIndexCount()
				{
					return this.dimIndex_.size();
				}

				/// <summary>
				/// Unboxes the stored Integer; an index outside 0 to count-1 throws from the list.
				/// </summary>
				[LineNumberTable(2853)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public int getDimIndex(int index)
				{
					return ((global::java.lang.Integer)this.dimIndex_.get(index)).intValue();
				}

				[LineNumberTable(new byte[]
				{
					170,
					183,
					102,
					115,
					102
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder setDimIndex(int index, int value)
				{
					// Must run before set because dimIndex_ may be the immutable empty list from
					// clearDimIndex.
					this.ensureDimIndexIsMutable();
					// Integer.valueOf boxes the value, so the list only ever holds Integer
					// objects, which getDimIndex relies on when it casts.
					this.dimIndex_.set(index, global::java.lang.Integer.valueOf(value));
					this.onChanged();
					return this;
				}

				[LineNumberTable(new byte[]
				{
					170,
					196,
					102,
					108,
					102
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				[Signature("(Ljava/lang/Iterable<+Ljava/lang/Integer;>;)Lucar/nc2/stream/NcStreamProto$Variable$Builder;")]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder addAllDimIndex(global::java.lang.Iterable values)
				{
					// Makes dimIndex_ mutable first, then appends values in iteration order
					// through AbstractMessageLite.Builder.addAll.
					this.ensureDimIndexIsMutable();
					global::com.google.protobuf.AbstractMessageLite.Builder.addAll(values, this.dimIndex_);
					this.onChanged();
					return this;
				}

				[LineNumberTable(new byte[]
				{
					170,
					202,
					107,
					114,
					102
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder clearDimIndex()
				{
					this.dimIndex_ = global::java.util.Collections.emptyList();
					// -129 is ~128, lowering only the dimIndex bit; for example a mask of 255
					// becomes 127.
					this.bitField0_ &= -129;
					this.onChanged();
					return this;
				}
			}
		}
	}
}
