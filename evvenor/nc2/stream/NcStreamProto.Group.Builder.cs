/*
 * Edits four repeated message fields of a Group under construction: dimensions, variables,
 * structures and attributes. For each field it offers read, set, insert, bulk add, clear, remove
 * and per-element builder access. Each field has two possible stores: a plain list (dims_, vars_,
 * structs_, atts_) and a nested field builder (dimsBuilder_ and its peers). Most methods test
 * whether that field builder is null and then either edit the list directly or pass the call to
 * the field builder. On the list path, every write first calls the matching ensure...IsMutable
 * method and afterwards onChanged, and the clear methods also reset one bit of bitField0_ (2 dims,
 * 4 vars, 8 structs, 16 atts); mutators return this so calls chain.
 */
#pragma warning disable 1591, 0609, 1573
namespace evvenor.nc2.stream
{
	public sealed partial class NcStreamProto
	{
		public sealed partial class Group : global::com.google.protobuf.GeneratedMessage, global::com.google.protobuf.MessageOrBuilder, global::com.google.protobuf.MessageLiteOrBuilder, global::evvenor.nc2.stream.NcStreamProto.GroupOrBuilder
		{
			public sealed partial class Builder : global::com.google.protobuf.GeneratedMessage.Builder, global::com.google.protobuf.MessageOrBuilder, global::com.google.protobuf.MessageLiteOrBuilder, global::evvenor.nc2.stream.NcStreamProto.GroupOrBuilder
			{
				/// <summary>
				/// Appends every element of values after the existing dimensions, in iteration
				/// order. For example, with two dimensions stored and three supplied, the field
				/// ends with five, and the new ones sit at positions 2 to 4.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.Signature("(Ljava/lang/Iterable<+Lucar/nc2/stream/NcStreamProto$Dimension;>;)Lucar/nc2/stream/NcStreamProto$Gro" +
					"up$Builder;")]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder addAllDims(global::java.lang.Iterable values)
				{
					if (dimsBuilder_ == null)
					{
						// Must run before the addAll below, because dims_ may still be the
						// immutable Collections.emptyList() installed by clearDims. Writing to
						// that list directly would throw UnsupportedOperationException.
						ensureDimsIsMutable();
						// The static protobuf helper adds the items from values into dims_ in
						// place. The cast to Collection matches that helper's parameter type.
						global::com.google.protobuf.AbstractMessageLite.Builder.addAll(values, (global::java.util.Collection)dims_);
						// Raised once for the whole batch, not once per element.
						this.onChanged();
					}
					else
					{
						// When a field builder exists, the batch goes only to it and dims_ is left
						// untouched.
						dimsBuilder_.addAllMessages(values);
					}
					return this;
				}
				
				/// <summary>
				/// Empties the dimension field through whichever store is active.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder clearDims()
				{
					if (dimsBuilder_ == null)
					{
						// Replaces the list object instead of clearing it. A read-only view
						// obtained earlier from getDimsOrBuilderList still wraps the old list
						// object, not this new one.
						dims_ = global::java.util.Collections.emptyList();
						// Clears only the value-2 bit of bitField0_, in step with the swap to the
						// empty list; the AND with ~2 keeps the other bits. For example, 7 (binary
						// 111) becomes 5 (binary 101).
						bitField0_ = (bitField0_ & ~(global::System.Int32)(2));
						this.onChanged();
					}
					else
					{
						// On this path neither dims_ nor bitField0_ is changed here; the field
						// builder does the clearing.
						dimsBuilder_.clear();
					}
					return this;
				}
				
				/// <summary>
				/// Removes the dimension at index, and java.util.List shifts the later entries
				/// down. For example, removing index 1 from [a, b, c] leaves [a, c]; an index
				/// outside 0..size-1 throws IndexOutOfBoundsException.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder removeDims(global::System.Int32 index)
				{
					if (dimsBuilder_ == null)
					{
						ensureDimsIsMutable();
						dims_.remove(index);
						this.onChanged();
					}
					else
					{
						dimsBuilder_.remove(index);
					}
					return this;
				}
				
				/// <summary>
				/// Returns an editable builder for the dimension at index. Unlike the
				/// list-or-builder methods around it, it skips the dimsBuilder_ null test and
				/// always goes through getDimsFieldBuilder.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Dimension.Builder getDimsBuilder(global::System.Int32 index)
				{
					return (global::evvenor.nc2.stream.NcStreamProto.Dimension.Builder)(object)getDimsFieldBuilder().getBuilder(index);
				}
				
				/// <summary>
				/// Gives read access to one dimension through the DimensionOrBuilder interface. On
				/// the list path this is the stored message from dims_; otherwise it is whatever
				/// the field builder's getMessageOrBuilder returns for that slot.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.DimensionOrBuilder getDimsOrBuilder(global::System.Int32 index)
				{
					if (dimsBuilder_ == null)
					{
						return (global::evvenor.nc2.stream.NcStreamProto.DimensionOrBuilder)dims_.get(index);
					}
					else
					{
						return (global::evvenor.nc2.stream.NcStreamProto.DimensionOrBuilder)(object)dimsBuilder_.getMessageOrBuilder(index);
					}
				}
				
				/// <summary>
				/// Tests != null where most methods test == null, but it makes the same split. The
				/// list path returns Collections.unmodifiableList, so callers that try add or set
				/// on the result get UnsupportedOperationException and cannot bypass
				/// ensureDimsIsMutable and onChanged.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.Signature("()Ljava/util/List<+Lucar/nc2/stream/NcStreamProto$DimensionOrBuilder;>;")]
				public global::java.util.List getDimsOrBuilderList()
				{
					if (dimsBuilder_ != null)
					{
						return dimsBuilder_.getMessageOrBuilderList();
					}
					else
					{
						return global::java.util.Collections.unmodifiableList(dims_);
					}
				}
				
				/// <summary>
				/// Appends a new slot started from Dimension.getDefaultInstance() and returns the
				/// builder for that slot, so the caller can fill in fields afterwards rather than
				/// building a message first.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Dimension.Builder addDimsBuilder()
				{
					return (global::evvenor.nc2.stream.NcStreamProto.Dimension.Builder)(object)getDimsFieldBuilder().addBuilder((global::com.google.protobuf.GeneratedMessage)global::evvenor.nc2.stream.NcStreamProto.Dimension.getDefaultInstance());
				}
				
				/// <summary>
				/// Same as the parameterless overload, except the new slot is inserted at index and
				/// later dimensions move up by one.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Dimension.Builder addDimsBuilder(global::System.Int32 index)
				{
					return (global::evvenor.nc2.stream.NcStreamProto.Dimension.Builder)(object)getDimsFieldBuilder().addBuilder(index, (global::com.google.protobuf.GeneratedMessage)global::evvenor.nc2.stream.NcStreamProto.Dimension.getDefaultInstance());
				}
				
				/// <summary>
				/// Lists the builders for all dimensions. Like the other builder accessors, it
				/// takes them from getDimsFieldBuilder and not from dims_.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.Signature("()Ljava/util/List<Lucar/nc2/stream/NcStreamProto$Dimension$Builder;>;")]
				public global::java.util.List getDimsBuilderList()
				{
					return getDimsFieldBuilder().getBuilderList();
				}
				
				/// <summary>
				/// On the list path it returns a read-only view of vars_; otherwise it returns the
				/// field builder's message list.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.Signature("()Ljava/util/List<Lucar/nc2/stream/NcStreamProto$Variable;>;")]
				public global::java.util.List getVarsList()
				{
					if (varsBuilder_ == null)
					{
						return global::java.util.Collections.unmodifiableList(vars_);
					}
					else
					{
						return varsBuilder_.getMessageList();
					}
				}
				
				/// <summary>
				/// Replaces the variable at index with value.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder setVars(global::System.Int32 index, global::evvenor.nc2.stream.NcStreamProto.Variable value)
				{
					if (varsBuilder_ == null)
					{
						// Null is refused only on the list path, and the check runs before
						// ensureVarsIsMutable, so a null value leaves vars_ and the change
						// notification untouched. On the field-builder path the value goes to
						// setMessage with no check here.
						if (((object)value) == null)
						{
							throw new global::java.lang.NullPointerException();
						}
						ensureVarsIsMutable();
						// List.set requires 0 <= index < size. For example, with two variables
						// stored, index 2 throws IndexOutOfBoundsException instead of appending;
						// addVars is the method that can append.
						vars_.set(index, value);
						this.onChanged();
					}
					else
					{
						varsBuilder_.setMessage(index, (global::com.google.protobuf.GeneratedMessage)value);
					}
					return this;
				}
				
				/// <summary>
				/// Overload that takes a builder. It calls build() on the argument and stores the
				/// resulting Variable, not the builder itself. There is no null test, so a null
				/// builderForValue fails at the build() call.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder setVars(global::System.Int32 index, global::evvenor.nc2.stream.NcStreamProto.Variable.Builder builderForValue)
				{
					if (varsBuilder_ == null)
					{
						ensureVarsIsMutable();
						vars_.set(index, (global::evvenor.nc2.stream.NcStreamProto.Variable)builderForValue.build());
						this.onChanged();
					}
					else
					{
						varsBuilder_.setMessage(index, (global::com.google.protobuf.GeneratedMessage)builderForValue.build());
					}
					return this;
				}
				
				/// <summary>
				/// Inserts value at index and moves the element there, and all after it, up by one.
				/// Index may equal the current size, which appends: with three variables, index 3
				/// appends and index 4 throws IndexOutOfBoundsException.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder addVars(global::System.Int32 index, global::evvenor.nc2.stream.NcStreamProto.Variable value)
				{
					if (varsBuilder_ == null)
					{
						// As in setVars, the null check applies only when varsBuilder_ is null.
						if (((object)value) == null)
						{
							throw new global::java.lang.NullPointerException();
						}
						ensureVarsIsMutable();
						vars_.add(index, value);
						this.onChanged();
					}
					else
					{
						varsBuilder_.addMessage(index, (global::com.google.protobuf.GeneratedMessage)value);
					}
					return this;
				}
				
				/// <summary>
				/// ensureVarsIsMutable runs before build(). If build() throws, the list contents
				/// stay as they were and onChanged is not raised.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder addVars(global::System.Int32 index, global::evvenor.nc2.stream.NcStreamProto.Variable.Builder builderForValue)
				{
					if (varsBuilder_ == null)
					{
						ensureVarsIsMutable();
						vars_.add(index, (global::evvenor.nc2.stream.NcStreamProto.Variable)builderForValue.build());
						this.onChanged();
					}
					else
					{
						varsBuilder_.addMessage(index, (global::com.google.protobuf.GeneratedMessage)builderForValue.build());
					}
					return this;
				}
				
				/// <summary>
				/// Bulk append for variables, with the same shape as addAllDims: on the list path
				/// there is one ensure call, one helper call and one onChanged for the whole batch.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.Signature("(Ljava/lang/Iterable<+Lucar/nc2/stream/NcStreamProto$Variable;>;)Lucar/nc2/stream/NcStreamProto$" +
					"Group$Builder;")]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder addAllVars(global::java.lang.Iterable values)
				{
					if (varsBuilder_ == null)
					{
						ensureVarsIsMutable();
						global::com.google.protobuf.AbstractMessageLite.Builder.addAll(values, (global::java.util.Collection)vars_);
						this.onChanged();
					}
					else
					{
						varsBuilder_.addAllMessages(values);
					}
					return this;
				}
				
				/// <summary>
				/// Resets vars_ to the immutable empty list, so later writes depend on the
				/// ensureVarsIsMutable call each mutator makes first.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder clearVars()
				{
					if (varsBuilder_ == null)
					{
						vars_ = global::java.util.Collections.emptyList();
						// Clears bit 4 only. For example, 30 (bits 2+4+8+16, all four lists)
						// becomes 26, and the dims, structs and atts bits stay set.
						bitField0_ = (bitField0_ & ~(global::System.Int32)(4));
						this.onChanged();
					}
					else
					{
						varsBuilder_.clear();
					}
					return this;
				}
				
				/// <summary>
				/// Same index rule and shifting as removeDims. Removing the last remaining variable
				/// leaves an empty but still mutable list, and bit 4 is not cleared here.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder removeVars(global::System.Int32 index)
				{
					if (varsBuilder_ == null)
					{
						ensureVarsIsMutable();
						vars_.remove(index);
						this.onChanged();
					}
					else
					{
						varsBuilder_.remove(index);
					}
					return this;
				}
				
				/// <summary>
				/// Always uses getVarsFieldBuilder. It performs no varsBuilder_ null test, unlike
				/// getVarsOrBuilder below.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder getVarsBuilder(global::System.Int32 index)
				{
					return (global::evvenor.nc2.stream.NcStreamProto.Variable.Builder)(object)getVarsFieldBuilder().getBuilder(index);
				}
				
				/// <summary>
				/// The result is read-only access to one variable, either from vars_ or from the
				/// field builder. An index outside the current range throws from whichever store
				/// answers.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.VariableOrBuilder getVarsOrBuilder(global::System.Int32 index)
				{
					if (varsBuilder_ == null)
					{
						return (global::evvenor.nc2.stream.NcStreamProto.VariableOrBuilder)vars_.get(index);
					}
					else
					{
						return (global::evvenor.nc2.stream.NcStreamProto.VariableOrBuilder)(object)varsBuilder_.getMessageOrBuilder(index);
					}
				}
				
				/// <summary>
				/// Returns the same split as getVarsList: a read-only view of vars_, or the field
				/// builder's message-or-builder list.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.Signature("()Ljava/util/List<+Lucar/nc2/stream/NcStreamProto$VariableOrBuilder;>;")]
				public global::java.util.List getVarsOrBuilderList()
				{
					if (varsBuilder_ != null)
					{
						return varsBuilder_.getMessageOrBuilderList();
					}
					else
					{
						return global::java.util.Collections.unmodifiableList(vars_);
					}
				}
				
				/// <summary>
				/// Adds a new variable slot, started from Variable.getDefaultInstance(), at the end
				/// and returns its builder.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder addVarsBuilder()
				{
					return (global::evvenor.nc2.stream.NcStreamProto.Variable.Builder)(object)getVarsFieldBuilder().addBuilder((global::com.google.protobuf.GeneratedMessage)global::evvenor.nc2.stream.NcStreamProto.Variable.getDefaultInstance());
				}
				
				/// <summary>
				/// Inserts a new default-started variable slot at index and returns its builder;
				/// later variables move up by one.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder addVarsBuilder(global::System.Int32 index)
				{
					return (global::evvenor.nc2.stream.NcStreamProto.Variable.Builder)(object)getVarsFieldBuilder().addBuilder(index, (global::com.google.protobuf.GeneratedMessage)global::evvenor.nc2.stream.NcStreamProto.Variable.getDefaultInstance());
				}
				
				/// <summary>
				/// Lists every variable's builder, again through getVarsFieldBuilder.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.Signature("()Ljava/util/List<Lucar/nc2/stream/NcStreamProto$Variable$Builder;>;")]
				public global::java.util.List getVarsBuilderList()
				{
					return getVarsFieldBuilder().getBuilderList();
				}
				
				/// <summary>
				/// On the list path callers get an unmodifiable view of structs_, so writes must go
				/// through the mutators here to reach ensureStructsIsMutable and onChanged.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.Signature("()Ljava/util/List<Lucar/nc2/stream/NcStreamProto$Structure;>;")]
				public global::java.util.List getStructsList()
				{
					if (structsBuilder_ == null)
					{
						return global::java.util.Collections.unmodifiableList(structs_);
					}
					else
					{
						return structsBuilder_.getMessageList();
					}
				}
				
				/// <summary>
				/// Replaces one structure. It follows the same pattern as setVars: a null check
				/// only on the list path, and an in-range index required.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder setStructs(global::System.Int32 index, global::evvenor.nc2.stream.NcStreamProto.Structure value)
				{
					if (structsBuilder_ == null)
					{
						// Throws Java's NullPointerException before anything is changed; structs_
						// and bitField0_ keep their state.
						if (((object)value) == null)
						{
							throw new global::java.lang.NullPointerException();
						}
						ensureStructsIsMutable();
						structs_.set(index, value);
						this.onChanged();
					}
					else
					{
						structsBuilder_.setMessage(index, (global::com.google.protobuf.GeneratedMessage)value);
					}
					return this;
				}
				
				/// <summary>
				/// Builds builderForValue on either path and stores the built Structure at index.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder setStructs(global::System.Int32 index, global::evvenor.nc2.stream.NcStreamProto.Structure.Builder builderForValue)
				{
					if (structsBuilder_ == null)
					{
						ensureStructsIsMutable();
						structs_.set(index, (global::evvenor.nc2.stream.NcStreamProto.Structure)builderForValue.build());
						this.onChanged();
					}
					else
					{
						structsBuilder_.setMessage(index, (global::com.google.protobuf.GeneratedMessage)builderForValue.build());
					}
					return this;
				}
				
				/// <summary>
				/// Inserts at index, where index == size appends. For example, with [s0, s1], index
				/// 1 gives [s0, new, s1].
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder addStructs(global::System.Int32 index, global::evvenor.nc2.stream.NcStreamProto.Structure value)
				{
					if (structsBuilder_ == null)
					{
						if (((object)value) == null)
						{
							throw new global::java.lang.NullPointerException();
						}
						ensureStructsIsMutable();
						structs_.add(index, value);
						this.onChanged();
					}
					else
					{
						structsBuilder_.addMessage(index, (global::com.google.protobuf.GeneratedMessage)value);
					}
					return this;
				}
				
				/// <summary>
				/// Builder overload of addStructs. The built message is inserted, and the order is
				/// ensure, then build, then add, then onChanged.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder addStructs(global::System.Int32 index, global::evvenor.nc2.stream.NcStreamProto.Structure.Builder builderForValue)
				{
					if (structsBuilder_ == null)
					{
						ensureStructsIsMutable();
						structs_.add(index, (global::evvenor.nc2.stream.NcStreamProto.Structure)builderForValue.build());
						this.onChanged();
					}
					else
					{
						structsBuilder_.addMessage(index, (global::com.google.protobuf.GeneratedMessage)builderForValue.build());
					}
					return this;
				}
				
				/// <summary>
				/// Appends all of values to the structures. It calls ensureStructsIsMutable once
				/// before the helper and onChanged once after it.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.Signature("(Ljava/lang/Iterable<+Lucar/nc2/stream/NcStreamProto$Structure;>;)Lucar/nc2/stream/NcStreamProto" +
					"$Group$Builder;")]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder addAllStructs(global::java.lang.Iterable values)
				{
					if (structsBuilder_ == null)
					{
						ensureStructsIsMutable();
						global::com.google.protobuf.AbstractMessageLite.Builder.addAll(values, (global::java.util.Collection)structs_);
						this.onChanged();
					}
					else
					{
						structsBuilder_.addAllMessages(values);
					}
					return this;
				}
				
				/// <summary>
				/// Clears the structures and, on the list path, the value-8 bit. For example, 12
				/// (bits 8 and 4) becomes 4.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder clearStructs()
				{
					if (structsBuilder_ == null)
					{
						structs_ = global::java.util.Collections.emptyList();
						bitField0_ = (bitField0_ & ~(global::System.Int32)(8));
						this.onChanged();
					}
					else
					{
						structsBuilder_.clear();
					}
					return this;
				}
				
				/// <summary>
				/// Removes one structure and shifts later ones down. The list path always calls
				/// ensureStructsIsMutable first, so removing from a freshly cleared field does not
				/// hit the immutable empty list.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder removeStructs(global::System.Int32 index)
				{
					if (structsBuilder_ == null)
					{
						ensureStructsIsMutable();
						structs_.remove(index);
						this.onChanged();
					}
					else
					{
						structsBuilder_.remove(index);
					}
					return this;
				}
				
				/// <summary>
				/// Returns the builder for the structure at index, always taken from
				/// getStructsFieldBuilder.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Structure.Builder getStructsBuilder(global::System.Int32 index)
				{
					return (global::evvenor.nc2.stream.NcStreamProto.Structure.Builder)(object)getStructsFieldBuilder().getBuilder(index);
				}
				
				/// <summary>
				/// Returns one structure for reading, typed as StructureOrBuilder so the same call
				/// works on both stores.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.StructureOrBuilder getStructsOrBuilder(global::System.Int32 index)
				{
					if (structsBuilder_ == null)
					{
						return (global::evvenor.nc2.stream.NcStreamProto.StructureOrBuilder)structs_.get(index);
					}
					else
					{
						return (global::evvenor.nc2.stream.NcStreamProto.StructureOrBuilder)(object)structsBuilder_.getMessageOrBuilder(index);
					}
				}
				
				/// <summary>
				/// Null-tests structsBuilder_ in the != order; the two branches match
				/// getStructsList's, but this one uses the field builder's message-or-builder list.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.Signature("()Ljava/util/List<+Lucar/nc2/stream/NcStreamProto$StructureOrBuilder;>;")]
				public global::java.util.List getStructsOrBuilderList()
				{
					if (structsBuilder_ != null)
					{
						return structsBuilder_.getMessageOrBuilderList();
					}
					else
					{
						return global::java.util.Collections.unmodifiableList(structs_);
					}
				}
				
				/// <summary>
				/// Appends a default-started structure slot and returns its builder for in-place
				/// filling.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Structure.Builder addStructsBuilder()
				{
					return (global::evvenor.nc2.stream.NcStreamProto.Structure.Builder)(object)getStructsFieldBuilder().addBuilder((global::com.google.protobuf.GeneratedMessage)global::evvenor.nc2.stream.NcStreamProto.Structure.getDefaultInstance());
				}
				
				/// <summary>
				/// Indexed version of addStructsBuilder; the new slot takes position index.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Structure.Builder addStructsBuilder(global::System.Int32 index)
				{
					return (global::evvenor.nc2.stream.NcStreamProto.Structure.Builder)(object)getStructsFieldBuilder().addBuilder(index, (global::com.google.protobuf.GeneratedMessage)global::evvenor.nc2.stream.NcStreamProto.Structure.getDefaultInstance());
				}
				
				/// <summary>
				/// Lists the structure builders from getStructsFieldBuilder.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.Signature("()Ljava/util/List<Lucar/nc2/stream/NcStreamProto$Structure$Builder;>;")]
				public global::java.util.List getStructsBuilderList()
				{
					return getStructsFieldBuilder().getBuilderList();
				}
				
				/// <summary>
				/// Returns the attributes read-only: an unmodifiable view of atts_, or the field
				/// builder's message list.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.Signature("()Ljava/util/List<Lucar/nc2/stream/NcStreamProto$Attribute;>;")]
				public global::java.util.List getAttsList()
				{
					if (attsBuilder_ == null)
					{
						return global::java.util.Collections.unmodifiableList(atts_);
					}
					else
					{
						return attsBuilder_.getMessageList();
					}
				}
				
				/// <summary>
				/// Replaces the attribute at index. A null value throws NullPointerException only
				/// when attsBuilder_ is null.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder setAtts(global::System.Int32 index, global::evvenor.nc2.stream.NcStreamProto.Attribute value)
				{
					if (attsBuilder_ == null)
					{
						if (((object)value) == null)
						{
							throw new global::java.lang.NullPointerException();
						}
						ensureAttsIsMutable();
						atts_.set(index, value);
						this.onChanged();
					}
					else
					{
						attsBuilder_.setMessage(index, (global::com.google.protobuf.GeneratedMessage)value);
					}
					return this;
				}
				
				/// <summary>
				/// Stores builderForValue.build() at index. As with the other set overloads, the
				/// index must already exist.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder setAtts(global::System.Int32 index, global::evvenor.nc2.stream.NcStreamProto.Attribute.Builder builderForValue)
				{
					if (attsBuilder_ == null)
					{
						ensureAttsIsMutable();
						atts_.set(index, (global::evvenor.nc2.stream.NcStreamProto.Attribute)builderForValue.build());
						this.onChanged();
					}
					else
					{
						attsBuilder_.setMessage(index, (global::com.google.protobuf.GeneratedMessage)builderForValue.build());
					}
					return this;
				}
				
				/// <summary>
				/// Inserts value at index and shifts later attributes up. Null is refused on the
				/// list path before ensureAttsIsMutable runs.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder addAtts(global::System.Int32 index, global::evvenor.nc2.stream.NcStreamProto.Attribute value)
				{
					if (attsBuilder_ == null)
					{
						if (((object)value) == null)
						{
							throw new global::java.lang.NullPointerException();
						}
						ensureAttsIsMutable();
						atts_.add(index, value);
						this.onChanged();
					}
					else
					{
						attsBuilder_.addMessage(index, (global::com.google.protobuf.GeneratedMessage)value);
					}
					return this;
				}
				
				/// <summary>
				/// Builder overload of addAtts. With three attributes, index 0 puts the built one
				/// first and index 3 appends it.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder addAtts(global::System.Int32 index, global::evvenor.nc2.stream.NcStreamProto.Attribute.Builder builderForValue)
				{
					if (attsBuilder_ == null)
					{
						ensureAttsIsMutable();
						atts_.add(index, (global::evvenor.nc2.stream.NcStreamProto.Attribute)builderForValue.build());
						this.onChanged();
					}
					else
					{
						attsBuilder_.addMessage(index, (global::com.google.protobuf.GeneratedMessage)builderForValue.build());
					}
					return this;
				}
				
				/// <summary>
				/// Bulk append for attributes. On the field-builder path the whole iterable goes to
				/// addAllMessages.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.Signature("(Ljava/lang/Iterable<+Lucar/nc2/stream/NcStreamProto$Attribute;>;)Lucar/nc2/stream/NcStreamProto$Gro" +
					"up$Builder;")]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder addAllAtts(global::java.lang.Iterable values)
				{
					if (attsBuilder_ == null)
					{
						ensureAttsIsMutable();
						global::com.google.protobuf.AbstractMessageLite.Builder.addAll(values, (global::java.util.Collection)atts_);
						this.onChanged();
					}
					else
					{
						attsBuilder_.addAllMessages(values);
					}
					return this;
				}
				
				/// <summary>
				/// Clears attributes. The list path swaps in the immutable empty list and clears
				/// the value-16 bit; for example, 31 becomes 15.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder clearAtts()
				{
					if (attsBuilder_ == null)
					{
						atts_ = global::java.util.Collections.emptyList();
						bitField0_ = (bitField0_ & ~(global::System.Int32)(16));
						this.onChanged();
					}
					else
					{
						attsBuilder_.clear();
					}
					return this;
				}
				
				/// <summary>
				/// Removes one attribute. On the list path ensureAttsIsMutable runs first, then the
				/// removal, then onChanged.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Group.Builder removeAtts(global::System.Int32 index)
				{
					if (attsBuilder_ == null)
					{
						ensureAttsIsMutable();
						atts_.remove(index);
						this.onChanged();
					}
					else
					{
						attsBuilder_.remove(index);
					}
					return this;
				}
				
				/// <summary>
				/// Returns the attribute builder at index from getAttsFieldBuilder, with no
				/// attsBuilder_ null test.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Attribute.Builder getAttsBuilder(global::System.Int32 index)
				{
					return (global::evvenor.nc2.stream.NcStreamProto.Attribute.Builder)(object)getAttsFieldBuilder().getBuilder(index);
				}
			}
		}
	}
}
#pragma warning restore 1591, 0609, 1573
