/*
 * Collects the parts of a Group message: a name plus six repeated child lists (dimensions,
 * variables, structures, attributes, nested groups, enum typedefs). They can come from single
 * adds, from another Group, or from protobuf wire input. Each repeated field lives either in a
 * plain list such as dims_ or, once created, in a RepeatedFieldBuilder that takes over that list
 * and nulls the plain field, so every method first checks which form is active. Bit 1 of
 * bitField0_ marks the name as set, and bits 2 through 64 record whether each plain list is this
 * builder's own mutable list. Parsing reads tags until the input ends and sends each child through
 * the add methods; buildParsed then rejects a result that is not initialized.
 */
using System;
namespace evvenor.nc2.stream
{
	public sealed partial class NcStreamProto
	{
		public sealed partial class Group : global::com.google.protobuf.GeneratedMessage
		{
			public sealed partial class Builder : global::com.google.protobuf.GeneratedMessage.Builder, global::com.google.protobuf.MessageOrBuilder, global::com.google.protobuf.MessageLiteOrBuilder, NcStreamProto.GroupOrBuilder
			{
				/// <summary>
				/// The child builder is built at call time, so the list stores a finished Dimension
				/// message rather than the builder itself. When a field builder is active, the
				/// message goes to it instead of to dims_, and this method does not call onChanged
				/// on that path.
				/// </summary>
				public NcStreamProto.Group.Builder addDims(NcStreamProto.Dimension.Builder builderForValue)
				{
					if (this.dimsBuilder_ == null)
					{
						// The list may still be the immutable Collections.emptyList() set by a
						// constructor, or a list taken from another Group in mergeFrom, so it is
						// made mutable before add.
						this.ensureDimsIsMutable();
						this.dims_.add(builderForValue.build());
						this.onChanged();
					}
					else
					{
						this.dimsBuilder_.addMessage((global::com.google.protobuf.GeneratedMessage)builderForValue.build());
					}
					return this;
				}
				/// <summary>
				/// Same two-path pattern as addDims, applied to the attribute list and
				/// attsBuilder_.
				/// </summary>
				public NcStreamProto.Group.Builder addAtts(NcStreamProto.Attribute.Builder builderForValue)
				{
					if (this.attsBuilder_ == null)
					{
						this.ensureAttsIsMutable();
						this.atts_.add(builderForValue.build());
						this.onChanged();
					}
					else
					{
						this.attsBuilder_.addMessage((global::com.google.protobuf.GeneratedMessage)builderForValue.build());
					}
					return this;
				}
				/// <summary>
				/// Same two-path pattern as addDims, applied to the enum typedef list and
				/// enumTypesBuilder_.
				/// </summary>
				public NcStreamProto.Group.Builder addEnumTypes(NcStreamProto.EnumTypedef.Builder builderForValue)
				{
					if (this.enumTypesBuilder_ == null)
					{
						this.ensureEnumTypesIsMutable();
						this.enumTypes_.add(builderForValue.build());
						this.onChanged();
					}
					else
					{
						this.enumTypesBuilder_.addMessage((global::com.google.protobuf.GeneratedMessage)builderForValue.build());
					}
					return this;
				}
				/// <summary>
				/// Same two-path pattern as addDims, applied to the structure list and
				/// structsBuilder_.
				/// </summary>
				public NcStreamProto.Group.Builder addStructs(NcStreamProto.Structure.Builder builderForValue)
				{
					if (this.structsBuilder_ == null)
					{
						this.ensureStructsIsMutable();
						this.structs_.add(builderForValue.build());
						this.onChanged();
					}
					else
					{
						this.structsBuilder_.addMessage((global::com.google.protobuf.GeneratedMessage)builderForValue.build());
					}
					return this;
				}
				/// <summary>
				/// Same two-path pattern as addDims, applied to the variable list and varsBuilder_.
				/// </summary>
				public NcStreamProto.Group.Builder addVars(NcStreamProto.Variable.Builder builderForValue)
				{
					if (this.varsBuilder_ == null)
					{
						this.ensureVarsIsMutable();
						this.vars_.add(builderForValue.build());
						this.onChanged();
					}
					else
					{
						this.varsBuilder_.addMessage((global::com.google.protobuf.GeneratedMessage)builderForValue.build());
					}
					return this;
				}
				/// <summary>
				/// Nested groups use the same pattern, so a Group can contain Groups to any depth.
				/// </summary>
				public NcStreamProto.Group.Builder addGroups(NcStreamProto.Group.Builder builderForValue)
				{
					if (this.groupsBuilder_ == null)
					{
						this.ensureGroupsIsMutable();
						this.groups_.add(builderForValue.build());
						this.onChanged();
					}
					else
					{
						this.groupsBuilder_.addMessage((global::com.google.protobuf.GeneratedMessage)builderForValue.build());
					}
					return this;
				}
				/// <summary>
				/// Static entry to the private buildParsed, so callers outside this builder get the
				/// initialization check and its InvalidProtocolBufferException.
				/// </summary>
				[global::IKVM.Attributes.Throws("com.google.protobuf.InvalidProtocolBufferException")]
				internal static NcStreamProto.Group buildParsedFrom(NcStreamProto.Group.Builder builder)
				{
					return builder.buildParsed();
				}
				[global::IKVM.Attributes.Throws("java.io.IOException")]
				public NcStreamProto.Group.Builder mergeFrom(global::com.google.protobuf.CodedInputStream input, global::com.google.protobuf.ExtensionRegistryLite extensionRegistry)
				{
					// Seeded with the unknown fields already held, so merging further input keeps
					// them instead of replacing them.
					global::com.google.protobuf.UnknownFieldSet.Builder builder = global::com.google.protobuf.UnknownFieldSet.newBuilder(base.getUnknownFields());
					while (true)
					{
						// A tag is (field number << 3) | wire type, and every known case here uses
						// wire type 2 (length-delimited). For example, 18 = (2 << 3) | 2 means
						// field 2, the dimensions.
						int tag = input.readTag();
						switch (tag)
						{
						// Tag 0 means the input has ended; the collected unknown fields are stored
						// before returning.
						case 0:
						{
							base.setUnknownFields(builder.build());
							base.onChanged();
							return this;
						}
						case 10:
						{
							// Sets the has-bit for name, which mergeFrom(Group) reads through
							// hasName on the other message.
							this.bitField0_ |= 1;
							// The name is kept as the raw bytes read from the stream, while both
							// constructors start name_ as the string "".
							this.name_ = input.readBytes();
							break;
						}
						case 18:
						{
							// Each child is read into a fresh builder. buildPartial skips the
							// required-field check, so a child missing required fields does not
							// stop parsing at this point.
							NcStreamProto.Dimension.Builder builder2 = NcStreamProto.Dimension.newBuilder();
							input.readMessage(builder2, extensionRegistry);
							this.addDims(builder2.buildPartial());
							break;
						}
						// Wire field numbers do not follow the order of the add methods: 3 is
						// variables, 4 structures, 5 attributes, 6 nested groups and 7 enum
						// typedefs.
						case 26:
						{
							NcStreamProto.Variable.Builder builder3 = NcStreamProto.Variable.newBuilder();
							input.readMessage(builder3, extensionRegistry);
							this.addVars(builder3.buildPartial());
							break;
						}
						case 34:
						{
							NcStreamProto.Structure.Builder builder4 = NcStreamProto.Structure.newBuilder();
							input.readMessage(builder4, extensionRegistry);
							this.addStructs(builder4.buildPartial());
							break;
						}
						case 42:
						{
							NcStreamProto.Attribute.Builder builder5 = NcStreamProto.Attribute.newBuilder();
							input.readMessage(builder5, extensionRegistry);
							this.addAtts(builder5.buildPartial());
							break;
						}
						case 50:
						{
							// readMessage merges into the child builder through its own mergeFrom,
							// so a nested group is parsed by this same method, one level deeper.
							NcStreamProto.Group.Builder builder6 = NcStreamProto.Group.newBuilder();
							input.readMessage(builder6, extensionRegistry);
							this.addGroups(builder6.buildPartial());
							break;
						}
						case 58:
						{
							NcStreamProto.EnumTypedef.Builder builder7 = NcStreamProto.EnumTypedef.newBuilder();
							input.readMessage(builder7, extensionRegistry);
							this.addEnumTypes(builder7.buildPartial());
							break;
						}
						default:
						{
							// parseUnknownField returns false on an end-group tag. Parsing then
							// stops just as it does at tag 0, keeping the unknown fields gathered
							// so far.
							if (!base.parseUnknownField(input, builder, extensionRegistry, tag))
							{
								base.setUnknownFields(builder.build());
								base.onChanged();
								return this;
							}
							break;
						}
						}
					}
				}
				/// <summary>
				/// Static access to the private, parentless create() factory.
				/// </summary>
				internal static NcStreamProto.Group.Builder newBuilderInstance()
				{
					return NcStreamProto.Group.Builder.create();
				}
				/// <summary>
				/// The name is overwritten only if other has one. Each repeated list gets other's
				/// elements appended after its own, and unknown fields are merged last.
				/// </summary>
				public NcStreamProto.Group.Builder mergeFrom(NcStreamProto.Group other)
				{
					// This is a reference comparison; the shared default instance has nothing to
					// merge, so the builder is returned unchanged.
					if (other == NcStreamProto.Group.getDefaultInstance())
					{
						return this;
					}
					if (other.hasName())
					{
						this.setName(other.getName());
					}
					// Plain-list form: no field builder has been created for dimensions.
					if (this.dimsBuilder_ == null)
					{
						if (!NcStreamProto.Group.dimsOf(other).isEmpty())
						{
							if (this.dims_.isEmpty())
							{
								// When this side is empty, other's list is taken as it is rather
								// than copied. Clearing bit 2 (-3 is every bit except 2) records
								// that the list is not this builder's own mutable list, so it must
								// not be changed in place.
								this.dims_ = NcStreamProto.Group.dimsOf(other);
								this.bitField0_ &= -3;
							}
							else
							{
								// Appends in order; for example, 2 dimensions here plus 3 from
								// other give 5, with this builder's 2 first.
								this.ensureDimsIsMutable();
								this.dims_.addAll(NcStreamProto.Group.dimsOf(other));
							}
							base.onChanged();
						}
					}
					else
					{
						if (!NcStreamProto.Group.dimsOf(other).isEmpty())
						{
							// An empty field builder is dropped and other's list is taken as in
							// the plain-list case. A builder is created again only if
							// useDimsFieldBuilder() is true; otherwise the field stays in
							// plain-list form.
							if (this.dimsBuilder_.isEmpty())
							{
								this.dimsBuilder_.dispose();
								this.dimsBuilder_ = null;
								this.dims_ = NcStreamProto.Group.dimsOf(other);
								this.bitField0_ &= -3;
								// getDimsFieldBuilder wraps the list just taken, with its mutable
								// flag now false, and nulls dims_ again.
								this.dimsBuilder_ = (NcStreamProto.Group.useDimsFieldBuilder() ? this.getDimsFieldBuilder() : null);
							}
							else
							{
								this.dimsBuilder_.addAllMessages(NcStreamProto.Group.dimsOf(other));
							}
						}
					}
					// Variables follow the same steps as dimensions, using bit 4 (cleared by -5).
					if (this.varsBuilder_ == null)
					{
						if (!NcStreamProto.Group.varsOf(other).isEmpty())
						{
							if (this.vars_.isEmpty())
							{
								this.vars_ = NcStreamProto.Group.varsOf(other);
								this.bitField0_ &= -5;
							}
							else
							{
								this.ensureVarsIsMutable();
								this.vars_.addAll(NcStreamProto.Group.varsOf(other));
							}
							base.onChanged();
						}
					}
					else
					{
						if (!NcStreamProto.Group.varsOf(other).isEmpty())
						{
							if (this.varsBuilder_.isEmpty())
							{
								this.varsBuilder_.dispose();
								this.varsBuilder_ = null;
								this.vars_ = NcStreamProto.Group.varsOf(other);
								this.bitField0_ &= -5;
								this.varsBuilder_ = (NcStreamProto.Group.useVarsFieldBuilder() ? this.getVarsFieldBuilder() : null);
							}
							else
							{
								this.varsBuilder_.addAllMessages(NcStreamProto.Group.varsOf(other));
							}
						}
					}
					// Structures follow the same steps, using bit 8 (cleared by -9).
					if (this.structsBuilder_ == null)
					{
						if (!NcStreamProto.Group.structsOf(other).isEmpty())
						{
							if (this.structs_.isEmpty())
							{
								this.structs_ = NcStreamProto.Group.structsOf(other);
								this.bitField0_ &= -9;
							}
							else
							{
								this.ensureStructsIsMutable();
								this.structs_.addAll(NcStreamProto.Group.structsOf(other));
							}
							base.onChanged();
						}
					}
					else
					{
						if (!NcStreamProto.Group.structsOf(other).isEmpty())
						{
							if (this.structsBuilder_.isEmpty())
							{
								this.structsBuilder_.dispose();
								this.structsBuilder_ = null;
								this.structs_ = NcStreamProto.Group.structsOf(other);
								this.bitField0_ &= -9;
								this.structsBuilder_ = (NcStreamProto.Group.useStructsFieldBuilder() ? this.getStructsFieldBuilder() : null);
							}
							else
							{
								this.structsBuilder_.addAllMessages(NcStreamProto.Group.structsOf(other));
							}
						}
					}
					// Attributes follow the same steps, using bit 16 (cleared by -17).
					if (this.attsBuilder_ == null)
					{
						if (!NcStreamProto.Group.attsOf(other).isEmpty())
						{
							if (this.atts_.isEmpty())
							{
								this.atts_ = NcStreamProto.Group.attsOf(other);
								this.bitField0_ &= -17;
							}
							else
							{
								this.ensureAttsIsMutable();
								this.atts_.addAll(NcStreamProto.Group.attsOf(other));
							}
							base.onChanged();
						}
					}
					else
					{
						if (!NcStreamProto.Group.attsOf(other).isEmpty())
						{
							if (this.attsBuilder_.isEmpty())
							{
								this.attsBuilder_.dispose();
								this.attsBuilder_ = null;
								this.atts_ = NcStreamProto.Group.attsOf(other);
								this.bitField0_ &= -17;
								this.attsBuilder_ = (NcStreamProto.Group.useAttsFieldBuilder() ? this.getAttsFieldBuilder() : null);
							}
							else
							{
								this.attsBuilder_.addAllMessages(NcStreamProto.Group.attsOf(other));
							}
						}
					}
					// Nested groups follow the same steps, using bit 32 (cleared by -33).
					if (this.groupsBuilder_ == null)
					{
						if (!NcStreamProto.Group.groupsOf(other).isEmpty())
						{
							if (this.groups_.isEmpty())
							{
								this.groups_ = NcStreamProto.Group.groupsOf(other);
								this.bitField0_ &= -33;
							}
							else
							{
								this.ensureGroupsIsMutable();
								this.groups_.addAll(NcStreamProto.Group.groupsOf(other));
							}
							base.onChanged();
						}
					}
					else
					{
						if (!NcStreamProto.Group.groupsOf(other).isEmpty())
						{
							if (this.groupsBuilder_.isEmpty())
							{
								this.groupsBuilder_.dispose();
								this.groupsBuilder_ = null;
								this.groups_ = NcStreamProto.Group.groupsOf(other);
								this.bitField0_ &= -33;
								this.groupsBuilder_ = (NcStreamProto.Group.useGroupsFieldBuilder() ? this.getGroupsFieldBuilder() : null);
							}
							else
							{
								this.groupsBuilder_.addAllMessages(NcStreamProto.Group.groupsOf(other));
							}
						}
					}
					// Enum typedefs follow the same steps, using bit 64 (cleared by -65).
					if (this.enumTypesBuilder_ == null)
					{
						if (!NcStreamProto.Group.enumTypesOf(other).isEmpty())
						{
							if (this.enumTypes_.isEmpty())
							{
								this.enumTypes_ = NcStreamProto.Group.enumTypesOf(other);
								this.bitField0_ &= -65;
							}
							else
							{
								this.ensureEnumTypesIsMutable();
								this.enumTypes_.addAll(NcStreamProto.Group.enumTypesOf(other));
							}
							base.onChanged();
						}
					}
					else
					{
						if (!NcStreamProto.Group.enumTypesOf(other).isEmpty())
						{
							if (this.enumTypesBuilder_.isEmpty())
							{
								this.enumTypesBuilder_.dispose();
								this.enumTypesBuilder_ = null;
								this.enumTypes_ = NcStreamProto.Group.enumTypesOf(other);
								this.bitField0_ &= -65;
								this.enumTypesBuilder_ = (NcStreamProto.Group.useEnumTypesFieldBuilder() ? this.getEnumTypesFieldBuilder() : null);
							}
							else
							{
								this.enumTypesBuilder_.addAllMessages(NcStreamProto.Group.enumTypesOf(other));
							}
						}
					}
					// Unknown fields from other are merged after every known field has been
					// handled.
					base.mergeUnknownFields(other.getUnknownFields());
					return this;
				}
				/// <summary>
				/// Passes the parent on to the private constructor; the second argument only
				/// selects this overload.
				/// </summary>
				internal Builder(global::com.google.protobuf.GeneratedMessage.BuilderParent parent, global::NcStreamDescriptorAssigner marker) : this(parent)
				{
				}
				/// <summary>
				/// The parent goes to the base builder. Lists start as empty immutable lists and
				/// the name starts empty, the same starting state as the parentless constructor.
				/// </summary>
				private Builder(global::com.google.protobuf.GeneratedMessage.BuilderParent parent) : base(parent)
				{
					this.name_ = "";
					this.dims_ = global::java.util.Collections.emptyList();
					this.vars_ = global::java.util.Collections.emptyList();
					this.structs_ = global::java.util.Collections.emptyList();
					this.atts_ = global::java.util.Collections.emptyList();
					this.groups_ = global::java.util.Collections.emptyList();
					this.enumTypes_ = global::java.util.Collections.emptyList();
					// Must run after the lists are assigned, because each field builder it creates
					// takes over the list current at that moment.
					this.maybeForceBuilderInitialization();
				}
				/// <summary>
				/// Creates a builder with no parent.
				/// </summary>
				private static NcStreamProto.Group.Builder create()
				{
					return new NcStreamProto.Group.Builder();
				}
				[global::IKVM.Attributes.Throws("com.google.protobuf.InvalidProtocolBufferException")]
				private NcStreamProto.Group buildParsed()
				{
					// Builds without the check first, then turns an uninitialized result into an
					// InvalidProtocolBufferException, so a parse with missing required fields
					// fails as bad input.
					NcStreamProto.Group group = this.buildPartial();
					if (!group.isInitialized())
					{
						throw newUninitializedMessageException(group).asInvalidProtocolBufferException();
					}
					return group;
				}
				private void maybeForceBuilderInitialization()
				{
					// When true, all six repeated fields switch to field-builder form at
					// construction, and the add methods then always take their else branch.
					if (NcStreamProto.Group.useFieldBuilders())
					{
						this.getDimsFieldBuilder();
						this.getVarsFieldBuilder();
						this.getStructsFieldBuilder();
						this.getAttsFieldBuilder();
						this.getGroupsFieldBuilder();
						this.getEnumTypesFieldBuilder();
					}
				}
				[global::IKVM.Attributes.Signature("()Lcom/google/protobuf/RepeatedFieldBuilder<Lucar/nc2/stream/NcStreamProto$Dimension;Lucar/nc2/stream/NcStreamProto$Dimension$Builder;Lucar/nc2/stream/NcStreamProto$DimensionOrBuilder;>;")]
				private global::com.google.protobuf.RepeatedFieldBuilder getDimsFieldBuilder()
				{
					// Created once, on first use. Bit 2 tells the field builder whether dims_ is
					// already its own mutable list. dims_ is then nulled so the field builder
					// alone holds the elements, and from then on code must use dimsBuilder_ and
					// not dims_.
					if (this.dimsBuilder_ == null)
					{
						this.dimsBuilder_ = new global::com.google.protobuf.RepeatedFieldBuilder(this.dims_, (this.bitField0_ & 2) == 2, base.getParentForChildren(), base.isClean());
						this.dims_ = null;
					}
					return this.dimsBuilder_;
				}
				[global::IKVM.Attributes.Signature("()Lcom/google/protobuf/RepeatedFieldBuilder<Lucar/nc2/stream/NcStreamProto$Variable;Lucar/nc2/stream/NcStreamProto$Variable$Builder;Lucar/nc2/stream/NcStreamProto$VariableOrBuilder;>;")]
				private global::com.google.protobuf.RepeatedFieldBuilder getVarsFieldBuilder()
				{
					// Same lazy takeover as for dimensions, with bit 4 as the mutable flag for
					// vars_.
					if (this.varsBuilder_ == null)
					{
						this.varsBuilder_ = new global::com.google.protobuf.RepeatedFieldBuilder(this.vars_, (this.bitField0_ & 4) == 4, base.getParentForChildren(), base.isClean());
						this.vars_ = null;
					}
					return this.varsBuilder_;
				}
				[global::IKVM.Attributes.Signature("()Lcom/google/protobuf/RepeatedFieldBuilder<Lucar/nc2/stream/NcStreamProto$Structure;Lucar/nc2/stream/NcStreamProto$Structure$Builder;Lucar/nc2/stream/NcStreamProto$StructureOrBuilder;>;")]
				private global::com.google.protobuf.RepeatedFieldBuilder getStructsFieldBuilder()
				{
					// Same lazy takeover, with bit 8 as the mutable flag for structs_.
					if (this.structsBuilder_ == null)
					{
						this.structsBuilder_ = new global::com.google.protobuf.RepeatedFieldBuilder(this.structs_, (this.bitField0_ & 8) == 8, base.getParentForChildren(), base.isClean());
						this.structs_ = null;
					}
					return this.structsBuilder_;
				}
				[global::IKVM.Attributes.Signature("()Lcom/google/protobuf/RepeatedFieldBuilder<Lucar/nc2/stream/NcStreamProto$Attribute;Lucar/nc2/stream/NcStreamProto$Attribute$Builder;Lucar/nc2/stream/NcStreamProto$AttributeOrBuilder;>;")]
				private global::com.google.protobuf.RepeatedFieldBuilder getAttsFieldBuilder()
				{
					// Same lazy takeover, with bit 16 as the mutable flag for atts_.
					if (this.attsBuilder_ == null)
					{
						this.attsBuilder_ = new global::com.google.protobuf.RepeatedFieldBuilder(this.atts_, (this.bitField0_ & 16) == 16, base.getParentForChildren(), base.isClean());
						this.atts_ = null;
					}
					return this.attsBuilder_;
				}
				[global::IKVM.Attributes.Signature("()Lcom/google/protobuf/RepeatedFieldBuilder<Lucar/nc2/stream/NcStreamProto$Group;Lucar/nc2/stream/NcStreamProto$Group$Builder;Lucar/nc2/stream/NcStreamProto$GroupOrBuilder;>;")]
				private global::com.google.protobuf.RepeatedFieldBuilder getGroupsFieldBuilder()
				{
					// Same lazy takeover, with bit 32 as the mutable flag for groups_.
					if (this.groupsBuilder_ == null)
					{
						this.groupsBuilder_ = new global::com.google.protobuf.RepeatedFieldBuilder(this.groups_, (this.bitField0_ & 32) == 32, base.getParentForChildren(), base.isClean());
						this.groups_ = null;
					}
					return this.groupsBuilder_;
				}
				[global::IKVM.Attributes.Signature("()Lcom/google/protobuf/RepeatedFieldBuilder<Lucar/nc2/stream/NcStreamProto$EnumTypedef;Lucar/nc2/stream/NcStreamProto$EnumTypedef$Builder;Lucar/nc2/stream/NcStreamProto$EnumTypedefOrBuilder;>;")]
				private global::com.google.protobuf.RepeatedFieldBuilder getEnumTypesFieldBuilder()
				{
					// Same lazy takeover, with bit 64 as the mutable flag for enumTypes_.
					if (this.enumTypesBuilder_ == null)
					{
						this.enumTypesBuilder_ = new global::com.google.protobuf.RepeatedFieldBuilder(this.enumTypes_, (this.bitField0_ & 64) == 64, base.getParentForChildren(), base.isClean());
						this.enumTypes_ = null;
					}
					return this.enumTypesBuilder_;
				}
				/// <summary>
				/// Parentless constructor used by create(); it sets the same start state before
				/// maybeForceBuilderInitialization.
				/// </summary>
				private Builder()
				{
					this.name_ = "";
					this.dims_ = global::java.util.Collections.emptyList();
					this.vars_ = global::java.util.Collections.emptyList();
					this.structs_ = global::java.util.Collections.emptyList();
					this.atts_ = global::java.util.Collections.emptyList();
					this.groups_ = global::java.util.Collections.emptyList();
					this.enumTypes_ = global::java.util.Collections.emptyList();
					this.maybeForceBuilderInitialization();
				}
			}
		}
	}
}
