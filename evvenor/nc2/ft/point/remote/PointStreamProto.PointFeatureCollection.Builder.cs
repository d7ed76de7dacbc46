/*
 * Builds PointFeatureCollection protocol buffer messages, which carry a required name, a required
 * time unit and a repeated list of Member messages. The low bits of bitField0_ track state: value
 * 1 marks the name as set, value 2 the time unit, and value 4 is cleared whenever members_ is
 * reset to the empty list. Members live in one of two places: the plain list members_ while
 * membersBuilder_ is null, or the nested field builder once it exists, so every members method
 * branches on membersBuilder_. String fields may hold either a String or a raw ByteString, and the
 * getters turn bytes into text on first read.
 */
using com.google.protobuf;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util;
using System.Runtime.CompilerServices;
using evvenor.nc2;
using evvenor.nc2.ft;
using evvenor.nc2.ft.point;
using evvenor.nc2.ft.point.remote;

namespace evvenor.nc2.ft.point.remote
{
	public sealed partial class PointStreamProto
	{
		public sealed partial class PointFeatureCollection : GeneratedMessage, MessageOrBuilder, MessageLiteOrBuilder, PointFeatureCollectionOrBuilder
		{
			public sealed partial class Builder : GeneratedMessage.Builder, MessageOrBuilder, MessageLiteOrBuilder, PointFeatureCollectionOrBuilder
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTableAttribute(new byte[] { 168, 174, 103, 107, 111, 107, 111, 
			104, 107, 145, 139 })]
				public Builder clear()
				{
					// Resets the base state first, then each field; masks -2 and -3 clear only
					// bits 1 and 2, so a bitField0_ of 7 becomes 6 and then 4.
					base.clear();
					this.name_ = "";
					this.bitField0_ = this.bitField0_ & -2;
					this.timeUnit_ = "";
					this.bitField0_ = this.bitField0_ & -3;
					// With a field builder in place it is cleared and kept, rather than swapped
					// for a plain list, so later member calls still go through it.
					if (this.membersBuilder_ == null)
					{
						this.members_ = Collections.emptyList();
						this.bitField0_ = this.bitField0_ & -5;
					}
					else
					{
						this.membersBuilder_.clear();
					}
					return this;
				}

				[LineNumberTableAttribute(2351)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public Builder clone()
				{
					// Copies by building a partial snapshot of the current state, which skips
					// required-field checks, and merging it into a fresh builder from create().
					return create().mergeFrom(buildPartial());
				}

				[LineNumberTableAttribute(new byte[] { 168, 246, 104, 143, 104 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public Builder mergeFrom(Message other)
				{
					// A PointFeatureCollection goes to the typed overload; any other message type
					// falls back to the generic base merge.
					if (other is PointFeatureCollection)
					{
						return mergeFrom((PointFeatureCollection)other);
					}
					base.mergeFrom(other);
					return this;
				}

				[LineNumberTableAttribute(2360)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public PointFeatureCollection getDefaultInstanceForType()
				{
					return PointFeatureCollection.getDefaultInstance();
				}

				[LineNumberTableAttribute(2309)]
				[ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public static Descriptors.Descriptor getDescriptor()
				{
					// The descriptor and accessor table come from the enclosing PointStreamProto,
					// which the protobuf reflection methods use to reach this type's fields.
					return PointStreamProto.internal_static_pointStream_PointFeatureCollection_descriptor;
				}

				[LineNumberTableAttribute(2314)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				protected internal override GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable()
				{
					return PointStreamProto.internal_static_pointStream_PointFeatureCollection_fieldAccessorTable;
				}

				[LineNumberTableAttribute((ushort)2356)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public override Descriptors.Descriptor getDescriptorForType()
				{
					return PointFeatureCollection.getDescriptor();
				}

				[LineNumberTableAttribute(new byte[] { 169, 37, 136, 130, 136, 130, 107, 142, 226, 61, 
			230, 70 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public sealed override bool isInitialized()
				{
					// Name and time unit are required, so a builder missing either reports false
					// before the members are checked.
					if (!this.hasName())
					{
						return false;
					}
					if (!this.hasTimeUnit())
					{
						return false;
					}
					// Each member must itself be initialized; an empty member list passes this
					// loop.
					for (int i = 0; i < this.getMembersCount(); i++)
					{
						if (!this.getMembers(i).isInitialized())
						{
							return false;
						}
					}
					return true;
				}

				[LineNumberTableAttribute(new byte[] { 169, 105, 103, 104, 108, 103, 130 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public string getName()
				{
					object current = this.name_;
					// A ByteString is decoded as UTF-8 and stored back into name_, so later calls
					// return the cached string without decoding again.
					if (!(current is string))
					{
						string decoded = ((ByteString)current).toStringUtf8();
						this.name_ = decoded;
						return decoded;
					}
					return (string)current;
				}

				[LineNumberTableAttribute(new byte[] { 169, 124, 111, 112, 102 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public PointFeatureCollection.Builder clearName()
				{
					this.bitField0_ = this.bitField0_ & -2;
					// Resets to the default instance's value instead of a literal, and clears bit
					// 1 so hasName() then reports false.
					this.name_ = PointFeatureCollection.getDefaultInstance().getName();
					this.onChanged();
					return this;
				}

				[LineNumberTableAttribute(new byte[] { 169, 130, 110, 103, 102 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal void setName(ByteString value)
				{
					// Stores the raw bytes without decoding; getName() decodes them when it is
					// first called.
					this.bitField0_ = this.bitField0_ | 1;
					this.name_ = value;
					this.onChanged();
				}

				[LineNumberTableAttribute(new byte[] { 169, 141, 103, 104, 108, 103, 130 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public string getTimeUnit()
				{
					object current = this.timeUnit_;
					if (!(current is string))
					{
						// Same lazy UTF-8 decode and cache as getName(), applied to the time unit.
						string decoded = ((ByteString)current).toStringUtf8();
						this.timeUnit_ = decoded;
						return decoded;
					}
					return (string)current;
				}

				[LineNumberTableAttribute(new byte[] { 169, 160, 111, 112, 102 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public PointFeatureCollection.Builder clearTimeUnit()
				{
					// Mask -3 clears only bit 2, leaving the name and member bits as they were.
					this.bitField0_ = this.bitField0_ & -3;
					this.timeUnit_ = PointFeatureCollection.getDefaultInstance().getTimeUnit();
					this.onChanged();
					return this;
				}

				[LineNumberTableAttribute(new byte[] { 169, 166, 110, 103, 102 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal void setTimeUnit(ByteString value)
				{
					this.bitField0_ = this.bitField0_ | 2;
					this.timeUnit_ = value;
					this.onChanged();
				}

				[LineNumberTableAttribute(new byte[] { 169, 185, 104, 142 })]
				[SignatureAttribute("()Ljava/util/List<Lucar/nc2/ft/point/remote/PointStreamProto$Member;>;")]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::java.util.List getMembersList()
				{
					if (this.membersBuilder_ == null)
					{
						// The plain list is wrapped read-only, so callers must change members
						// through this builder.
						return Collections.unmodifiableList(this.members_);
					}
					return this.membersBuilder_.getMessageList();
				}

				[LineNumberTableAttribute(new byte[] { 169, 207, 104, 99, 139, 102, 110, 136, 142 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public PointFeatureCollection.Builder setMembers(int index, Member value)
				{
					if (this.membersBuilder_ == null)
					{
						// The null check is done only on the plain-list path; the field-builder
						// path passes the value to setMessage as is.
						if (value == null)
						{
							throw new NullPointerException();
						}
						// members_ may be the immutable Collections.emptyList(), where set would
						// throw UnsupportedOperationException, so a mutable list is ensured first.
						this.ensureMembersIsMutable();
						this.members_.set(index, (object)value);
						this.onChanged();
					}
					else
					{
						this.membersBuilder_.setMessage(index, (GeneratedMessage)value);
					}
					return this;
				}

				[LineNumberTableAttribute(new byte[] { 169, 221, 104, 102, 115, 136, 147 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public PointFeatureCollection.Builder setMembers(int index, Member.Builder builderForValue)
				{
					if (this.membersBuilder_ == null)
					{
						this.ensureMembersIsMutable();
						// The builder is built at once, so the stored element is a fixed message
						// and later edits to builderForValue do not reach this collection.
						this.members_.set(index, (object)builderForValue.build());
						this.onChanged();
					}
					else
					{
						this.membersBuilder_.setMessage(index, (GeneratedMessage)builderForValue.build());
					}
					return this;
				}

				[LineNumberTableAttribute(new byte[] { 169, 245, 104, 99, 139, 102, 109, 136, 142 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public PointFeatureCollection.Builder addMembers(int index, Member value)
				{
					if (this.membersBuilder_ == null)
					{
						if (value == null)
						{
							throw new NullPointerException();
						}
						this.ensureMembersIsMutable();
						// Inserts at index and shifts later members up; index must be between 0
						// and the current count, as with java.util.List.add.
						this.members_.add(index, (object)value);
						this.onChanged();
					}
					else
					{
						this.membersBuilder_.addMessage(index, (GeneratedMessage)value);
					}
					return this;
				}

				[LineNumberTableAttribute(new byte[] { 170, 14, 104, 102, 114, 136, 147 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public PointFeatureCollection.Builder addMembers(int index, Member.Builder builderForValue)
				{
					if (this.membersBuilder_ == null)
					{
						this.ensureMembersIsMutable();
						// As with setMembers, the nested builder is built here and its resulting
						// message is stored.
						this.members_.add(index, (object)builderForValue.build());
						this.onChanged();
					}
					else
					{
						this.membersBuilder_.addMessage(index, (GeneratedMessage)builderForValue.build());
					}
					return this;
				}

				[LineNumberTableAttribute(new byte[] { 170, 25, 104, 102, 108, 136, 141 })]
				[SignatureAttribute("(Ljava/lang/Iterable<+Lucar/nc2/ft/point/remote/PointStreamProto$Member;>;)Lucar/nc2/ft/point/remote/PointStreamProto$PointFeatureCollection$Builder;")]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public PointFeatureCollection.Builder addAllMembers(Iterable values)
				{
					if (this.membersBuilder_ == null)
					{
						this.ensureMembersIsMutable();
						// Appends every element of values in iteration order to the mutable list.
						AbstractMessageLite.Builder.addAll(values, this.members_);
						this.onChanged();
					}
					else
					{
						this.membersBuilder_.addAllMessages(values);
					}
					return this;
				}

				[LineNumberTableAttribute(new byte[] { 170, 35, 104, 107, 111, 136, 139 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public PointFeatureCollection.Builder clearMembers()
				{
					if (this.membersBuilder_ == null)
					{
						// Swaps back to the shared empty list rather than clearing in place, and
						// clears bit 4 along with it.
						this.members_ = Collections.emptyList();
						this.bitField0_ = this.bitField0_ & -5;
						this.onChanged();
					}
					else
					{
						this.membersBuilder_.clear();
					}
					return this;
				}

				[LineNumberTableAttribute(new byte[] { 170, 45, 104, 102, 109, 136, 140 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public PointFeatureCollection.Builder removeMembers(int index)
				{
					if (this.membersBuilder_ == null)
					{
						this.ensureMembersIsMutable();
						// Removes by position and shifts later members down, so indexes above
						// index drop by one.
						this.members_.remove(index);
						this.onChanged();
					}
					else
					{
						this.membersBuilder_.remove(index);
					}
					return this;
				}

				[LineNumberTableAttribute((ushort)2730)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public Member.Builder getMembersBuilder(int index)
				{
					// Goes through getMembersFieldBuilder() with no null check on membersBuilder_,
					// and returns the builder held for that element.
					return (Member.Builder)this.getMembersFieldBuilder().getBuilder(index);
				}

				[LineNumberTableAttribute(new byte[] { 170, 60, 104, 114 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public MemberOrBuilder getMembersOrBuilder(int index)
				{
					if (this.membersBuilder_ == null)
					{
						// In plain-list mode the element returned is an immutable Member; in
						// field-builder mode it may be a live Member.Builder.
						return (MemberOrBuilder)this.members_.get(index);
					}
					return (MemberOrBuilder)this.membersBuilder_.getMessageOrBuilder(index);
				}

				[LineNumberTableAttribute(new byte[] { 170, 67, 104, 142 })]
				[SignatureAttribute("()Ljava/util/List<+Lucar/nc2/ft/point/remote/PointStreamProto$MemberOrBuilder;>;")]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::java.util.List getMembersOrBuilderList()
				{
					// The same branch as getMembersList, with the test inverted: the field
					// builder's view is preferred when it exists.
					if (this.membersBuilder_ != null)
					{
						return this.membersBuilder_.getMessageOrBuilderList();
					}
					return Collections.unmodifiableList(this.members_);
				}

				[LineNumberTableAttribute((ushort)2748)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public Member.Builder addMembersBuilder()
				{
					// Appends a new element that starts from Member's default instance and returns
					// its builder for the caller to fill in.
					return (Member.Builder)this.getMembersFieldBuilder().addBuilder((GeneratedMessage)Member.getDefaultInstance());
				}

				[LineNumberTableAttribute((ushort)2753)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public Member.Builder addMembersBuilder(int index)
				{
					// Like addMembersBuilder(), but inserts the new element at index, shifting
					// later members up.
					return (Member.Builder)this.getMembersFieldBuilder().addBuilder(index, (GeneratedMessage)Member.getDefaultInstance());
				}

				[LineNumberTableAttribute((ushort)2758)]
				[SignatureAttribute("()Ljava/util/List<Lucar/nc2/ft/point/remote/PointStreamProto$Member$Builder;>;")]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public global::java.util.List getMembersBuilderList()
				{
					// Returns the builders for every member, going through
					// getMembersFieldBuilder() like the other builder accessors.
					return this.getMembersFieldBuilder().getBuilderList();
				}
			}
		}
	}
}
