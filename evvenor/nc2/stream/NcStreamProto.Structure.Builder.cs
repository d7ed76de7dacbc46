/*
 * Keeps three repeated message fields of a Structure builder (Attribute, Variable and nested
 * Structure entries) and gives each field the same set of methods: read, set, insert, add-all,
 * clear, remove and sub-builder access. Each field has two storage modes. While its field builder
 * (attsBuilder_, varsBuilder_, structsBuilder_) is null, entries live in a plain list (atts_,
 * vars_, structs_); each in-place change follows an ensure...IsMutable call and is followed by
 * base.onChanged(). Once the field builder is non-null, every call is forwarded to it. The
 * sub-builder methods go through get...FieldBuilder, so what that call leaves in the field-builder
 * field decides which branch later calls take; because Structure holds a list of Structure, the
 * structs methods build a tree of any depth.
 */
using System;

namespace evvenor.nc2.stream
{
    public sealed partial class NcStreamProto : java.lang.Object
    {
        [System.Serializable]
        [IKVM.Attributes.InnerClassAttribute((string)null, (IKVM.Attributes.Modifiers)25)]
        [IKVM.Attributes.SourceFileAttribute("NcStreamProto.java")]
        [IKVM.Attributes.ImplementsAttribute(new string[]
                                             {"evvenor.nc2.stream.NcStreamProto$StructureOrBuilder"})]
        public sealed partial class Structure : com.google.protobuf.GeneratedMessage,
                                        com.google.protobuf.MessageOrBuilder,
                                        com.google.protobuf.MessageLiteOrBuilder,
                                        StructureOrBuilder
        {
            [IKVM.Attributes.SourceFileAttribute("NcStreamProto.java")]
            [IKVM.Attributes.SignatureAttribute(
                "Lcom/google/protobuf/GeneratedMessage$Builder<Lucar/nc2/stream/NcStreamProto$Structure$Builder;>;Lucar/nc2/stream/NcStreamProto$StructureOrBuilder;")
            ]
            [IKVM.Attributes.ImplementsAttribute(new string[]
                                                 {"evvenor.nc2.stream.NcStreamProto$StructureOrBuilder"})]
            [IKVM.Attributes.InnerClassAttribute((string)null, (IKVM.Attributes.Modifiers)25)]
            public sealed partial class Builder : com.google.protobuf.GeneratedMessage.Builder,
                                          com.google.protobuf.MessageOrBuilder,
                                          com.google.protobuf.MessageLiteOrBuilder,
                                          StructureOrBuilder
            {
                // Returns the Attribute entries in order. In list mode atts_ is wrapped in
                // Collections.unmodifiableList, a read-only view, so a caller cannot add or remove
                // entries behind the builder's back and skip the change notification.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 174, (byte) 223, (byte) 104, (byte) 142
                                                          })]
                [IKVM.Attributes.SignatureAttribute(
                    "()Ljava/util/List<Lucar/nc2/stream/NcStreamProto$Attribute;>;")]
                public java.util.List getAttsList()
                {
                    // A null attsBuilder_ means the plain-list mode is active; every atts method
                    // below makes this same test before touching either store.
                    if ((object) attsBuilder_ == null)
                    {
                        return java.util.Collections.unmodifiableList(atts_);
                    }
                    // In builder mode the list comes from the field builder, which holds the
                    // entries instead of atts_.
                    return attsBuilder_.getMessageList();
                }

                // Replaces the entry at index with an already built Attribute and returns this for
                // chaining. In list mode index must satisfy 0 <= index < size, as
                // java.util.List.set requires: with three entries, index 3 throws
                // IndexOutOfBoundsException rather than appending.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 174, (byte) 245, (byte) 104, (byte) 99,
                                                              (byte) 139, (byte) 102, (byte) 110, (byte) 136,
                                                              (byte) 142
                                                          })]
                public Builder setAtts(int index, NcStreamProto.Attribute value)
                {
                    if ((object) attsBuilder_ == null)
                    {
                        // Null is rejected before any change, so a failing call leaves atts_
                        // unchanged and sends no change notification.
                        if ((object) value == null)
                        {
                            throw new java.lang.NullPointerException();
                        }
                        // clearAtts assigns Collections.emptyList(), which rejects set, add and
                        // remove, so this call must come before every in-place change of atts_.
                        ensureAttsIsMutable();
                        atts_.set(index, value);
                        // Reports the change through the base builder. The field-builder branch
                        // below makes no such call in this method.
                        base.onChanged();
                    }
                    else
                    {
                        // In builder mode the value goes to the field builder's setMessage; this
                        // method does no null check on that path.
                        attsBuilder_.setMessage(index, (com.google.protobuf.GeneratedMessage) value);
                    }
                    return this;
                }

                // Overload taking an Attribute.Builder. It calls build() once and stores the
                // resulting message, so later edits to builderForValue do not reach the stored
                // entry. A null builderForValue fails at the build() call.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 175, (byte) 3, (byte) 104, (byte) 102,
                                                              (byte) 115, (byte) 136, (byte) 147
                                                          })]
                public Builder setAtts(int index, NcStreamProto.Attribute.Builder builderForValue)
                {
                    if ((object) attsBuilder_ == null)
                    {
                        ensureAttsIsMutable();
                        // Both branches store the built message, never the builder itself, so the
                        // list holds finished Attribute values only.
                        atts_.set(index, builderForValue.build());
                        base.onChanged();
                    }
                    else
                    {
                        attsBuilder_.setMessage(index,
                                                (com.google.protobuf.GeneratedMessage) builderForValue.build());
                    }
                    return this;
                }

                // Inserts value at index and shifts later entries right; index may equal the size,
                // so addAtts(size, v) appends. For example, with entries [a, b], addAtts(1, c)
                // gives [a, c, b]. The same null check and mode test as setAtts apply.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 175, (byte) 27, (byte) 104, (byte) 99,
                                                              (byte) 139, (byte) 102, (byte) 109, (byte) 136,
                                                              (byte) 142
                                                          })]
                public Builder addAtts(int index, NcStreamProto.Attribute value)
                {
                    if ((object) attsBuilder_ == null)
                    {
                        if ((object) value == null)
                        {
                            throw new java.lang.NullPointerException();
                        }
                        ensureAttsIsMutable();
                        // This is java.util.List.add(int, Object), an insert by position, not a
                        // replacement; an index above the size throws IndexOutOfBoundsException.
                        atts_.add(index, value);
                        base.onChanged();
                    }
                    else
                    {
                        attsBuilder_.addMessage(index, (com.google.protobuf.GeneratedMessage) value);
                    }
                    return this;
                }

                // Builder overload of the insert. builderForValue is built into a message first,
                // then inserted under the same rule, 0 <= index <= size.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 175, (byte) 52, (byte) 104, (byte) 102,
                                                              (byte) 114, (byte) 136, (byte) 147
                                                          })]
                public Builder addAtts(int index, NcStreamProto.Attribute.Builder builderForValue)
                {
                    if ((object) attsBuilder_ == null)
                    {
                        ensureAttsIsMutable();
                        atts_.add(index, builderForValue.build());
                        base.onChanged();
                    }
                    else
                    {
                        attsBuilder_.addMessage(index,
                                                (com.google.protobuf.GeneratedMessage) builderForValue.build());
                    }
                    return this;
                }

                // Appends every element of values at the end, keeping their iteration order. In
                // list mode base.onChanged() runs once for the whole batch rather than once per
                // element.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.SignatureAttribute(
                    "(Ljava/lang/Iterable<+Lucar/nc2/stream/NcStreamProto$Attribute;>;)Lucar/nc2/stream/NcStreamProto$Structure$Builder;")
                ]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 175, (byte) 63, (byte) 104, (byte) 102,
                                                              (byte) 108, (byte) 136, (byte) 141
                                                          })]
                public Builder addAllAtts(java.lang.Iterable values)
                {
                    if ((object) attsBuilder_ == null)
                    {
                        ensureAttsIsMutable();
                        // addAll is the helper inherited from the base builder; it takes the
                        // source iterable first and the target list second.
                        addAll(values, atts_);
                        base.onChanged();
                    }
                    else
                    {
                        // In builder mode the whole iterable goes to addAllMessages in a single
                        // call.
                        attsBuilder_.addAllMessages(values);
                    }
                    return this;
                }

                // Empties the Attribute field. In list mode atts_ is replaced by the shared
                // immutable empty list rather than cleared in place, which is why later changes
                // rely on ensureAttsIsMutable. In builder mode the field builder is cleared and
                // stays in use.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 175, (byte) 73, (byte) 104, (byte) 107,
                                                              (byte) 111, (byte) 136, (byte) 139
                                                          })]
                public Builder clearAtts()
                {
                    if ((object) attsBuilder_ == null)
                    {
                        atts_ = java.util.Collections.emptyList();
                        // -9 equals ~8, so the AND clears only the bit of value 8 and keeps all
                        // others: 47 (binary 101111) becomes 39 (100111). clearVars and
                        // clearStructs clear the bits of value 16 and 32 in the same way.
                        bitField0_ = bitField0_ & -9;
                        base.onChanged();
                    }
                    else
                    {
                        // The field builder is emptied but kept, so later calls still take the
                        // builder branch.
                        attsBuilder_.clear();
                    }
                    return this;
                }

                // Removes the entry at index and shifts later entries left: with [a, b, c],
                // removeAtts(1) leaves [a, c]. In list mode an index outside 0 <= index < size
                // throws IndexOutOfBoundsException.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 175, (byte) 83, (byte) 104, (byte) 102,
                                                              (byte) 109, (byte) 136, (byte) 140
                                                          })]
                public Builder removeAtts(int index)
                {
                    if ((object) attsBuilder_ == null)
                    {
                        ensureAttsIsMutable();
                        // The int argument selects java.util.List.remove(int), removal by
                        // position, not remove(Object).
                        atts_.remove(index);
                        base.onChanged();
                    }
                    else
                    {
                        attsBuilder_.remove(index);
                    }
                    return this;
                }

                // Returns an editable Attribute.Builder for the entry at index. It always goes
                // through getAttsFieldBuilder instead of testing attsBuilder_, and edits made
                // through the returned builder become part of this builder's state.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(4048)]
                public NcStreamProto.Attribute.Builder getAttsBuilder(int index)
                {
                    return (NcStreamProto.Attribute.Builder) getAttsFieldBuilder().getBuilder(index);
                }

                // Gives read access to one entry without asking for a sub-builder. In list mode
                // the stored Attribute is returned as an AttributeOrBuilder; in builder mode the
                // field builder supplies either a message or a live builder.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 175, (byte) 98, (byte) 104, (byte) 114
                                                          })]
                public NcStreamProto.AttributeOrBuilder getAttsOrBuilder(int index)
                {
                    if ((object) attsBuilder_ == null)
                    {
                        return (NcStreamProto.AttributeOrBuilder) atts_.get(index);
                    }
                    return (NcStreamProto.AttributeOrBuilder) attsBuilder_.getMessageOrBuilder(index);
                }

                // Works like getAttsList but is typed as AttributeOrBuilder. The branch tests for
                // non-null first, yet it picks the same source as the other read methods.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.SignatureAttribute(
                    "()Ljava/util/List<+Lucar/nc2/stream/NcStreamProto$AttributeOrBuilder;>;")]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 175, (byte) 105, (byte) 104, (byte) 142
                                                          })]
                public java.util.List getAttsOrBuilderList()
                {
                    if ((object) attsBuilder_ != null)
                    {
                        return attsBuilder_.getMessageOrBuilderList();
                    }
                    return java.util.Collections.unmodifiableList(atts_);
                }

                // Appends a new entry that starts as Attribute.getDefaultInstance() and returns
                // its builder for the caller to fill in place; with two existing entries, the new
                // one lands at position 2.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(4066)]
                public NcStreamProto.Attribute.Builder addAttsBuilder()
                {
                    return
                        (NcStreamProto.Attribute.Builder)
                        getAttsFieldBuilder()
                            .addBuilder(
                                        (com.google.protobuf.GeneratedMessage)
                                        NcStreamProto.Attribute.getDefaultInstance());
                }

                // Inserts a default-initialised Attribute at index, shifting later entries right,
                // and returns its builder. As with addAtts, an index equal to the current count
                // appends.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(4071)]
                public NcStreamProto.Attribute.Builder addAttsBuilder(int index)
                {
                    return
                        (NcStreamProto.Attribute.Builder)
                        getAttsFieldBuilder()
                            .addBuilder(index,
                                        (com.google.protobuf.GeneratedMessage)
                                        NcStreamProto.Attribute.getDefaultInstance());
                }

                // Returns the builders of all Attribute entries in order, obtained through
                // getAttsFieldBuilder like the other sub-builder methods.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(4076)]
                [IKVM.Attributes.SignatureAttribute(
                    "()Ljava/util/List<Lucar/nc2/stream/NcStreamProto$Attribute$Builder;>;")
                ]
                public java.util.List getAttsBuilderList()
                {
                    return getAttsFieldBuilder().getBuilderList();
                }

                // Returns the Variable entries in order. In list mode it returns a read-only view
                // of vars_; otherwise it returns varsBuilder_'s message list.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.SignatureAttribute(
                    "()Ljava/util/List<Lucar/nc2/stream/NcStreamProto$Variable;>;")]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 175, (byte) 153, (byte) 104, (byte) 142
                                                          })]
                public java.util.List getVarsList()
                {
                    // varsBuilder_ plays the same role for vars_ that attsBuilder_ plays for
                    // atts_; the two fields switch mode independently.
                    if ((object) varsBuilder_ == null)
                    {
                        return java.util.Collections.unmodifiableList(vars_);
                    }
                    return varsBuilder_.getMessageList();
                }

                // Replaces the Variable at index and returns this. Only positions 0 through size -
                // 1 are valid in list mode; a null value throws NullPointerException before
                // anything changes.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 175, (byte) 175, (byte) 104, (byte) 99,
                                                              (byte) 139, (byte) 102, (byte) 110, (byte) 136,
                                                              (byte) 142
                                                          })]
                public Builder setVars(int index, NcStreamProto.Variable value)
                {
                    if ((object) varsBuilder_ == null)
                    {
                        if ((object) value == null)
                        {
                            throw new java.lang.NullPointerException();
                        }
                        // clearVars can leave vars_ as the immutable empty list, so this call has
                        // to precede vars_.set.
                        ensureVarsIsMutable();
                        vars_.set(index, value);
                        // The notification follows the change, so it reports only a change that
                        // succeeded.
                        base.onChanged();
                    }
                    else
                    {
                        // The builder-mode path hands the value to setMessage with no null check
                        // in this method.
                        varsBuilder_.setMessage(index, (com.google.protobuf.GeneratedMessage) value);
                    }
                    return this;
                }

                // Accepts a Variable.Builder and stores the message it builds at that moment;
                // later changes to the passed builder are not seen here.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 175, (byte) 189, (byte) 104, (byte) 102,
                                                              (byte) 115, (byte) 136, (byte) 147
                                                          })]
                public Builder setVars(int index, NcStreamProto.Variable.Builder builderForValue)
                {
                    if ((object) varsBuilder_ == null)
                    {
                        ensureVarsIsMutable();
                        // build() produces an immutable Variable, so vars_ never holds a builder.
                        vars_.set(index, builderForValue.build());
                        base.onChanged();
                    }
                    else
                    {
                        varsBuilder_.setMessage(index,
                                                (com.google.protobuf.GeneratedMessage) builderForValue.build());
                    }
                    return this;
                }

                // Inserts a Variable at index, moving the entry already there and all later ones
                // one step right. With [x, y], addVars(2, z) gives [x, y, z]; addVars(3, z)
                // throws.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 175, (byte) 213, (byte) 104, (byte) 99,
                                                              (byte) 139, (byte) 102, (byte) 109, (byte) 136,
                                                              (byte) 142
                                                          })]
                public Builder addVars(int index, NcStreamProto.Variable value)
                {
                    if ((object) varsBuilder_ == null)
                    {
                        if ((object) value == null)
                        {
                            throw new java.lang.NullPointerException();
                        }
                        // Ensures vars_ can accept an insert before add(index, value) runs.
                        ensureVarsIsMutable();
                        vars_.add(index, value);
                        base.onChanged();
                    }
                    else
                    {
                        varsBuilder_.addMessage(index, (com.google.protobuf.GeneratedMessage) value);
                    }
                    return this;
                }

                // Builds the passed Variable.Builder, then inserts the result; the index rule is 0
                // <= index <= size, as for every insert here.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 175, (byte) 238, (byte) 104, (byte) 102,
                                                              (byte) 114, (byte) 136, (byte) 147
                                                          })]
                public Builder addVars(int index, NcStreamProto.Variable.Builder builderForValue)
                {
                    if ((object) varsBuilder_ == null)
                    {
                        ensureVarsIsMutable();
                        vars_.add(index, builderForValue.build());
                        base.onChanged();
                    }
                    else
                    {
                        varsBuilder_.addMessage(index,
                                                (com.google.protobuf.GeneratedMessage) builderForValue.build());
                    }
                    return this;
                }

                // Appends all values to the Variable field in iteration order, with a single
                // base.onChanged() in list mode.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.SignatureAttribute(
                    "(Ljava/lang/Iterable<+Lucar/nc2/stream/NcStreamProto$Variable;>;)Lucar/nc2/stream/NcStreamProto$Structure$Builder;")
                ]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 175, (byte) 249, (byte) 104, (byte) 102,
                                                              (byte) 108, (byte) 136, (byte) 141
                                                          })]
                public Builder addAllVars(java.lang.Iterable values)
                {
                    if ((object) varsBuilder_ == null)
                    {
                        ensureVarsIsMutable();
                        // vars_ is the target list; values stays unchanged.
                        addAll(values, vars_);
                        base.onChanged();
                    }
                    else
                    {
                        // In builder mode the batch is passed whole to addAllMessages.
                        varsBuilder_.addAllMessages(values);
                    }
                    return this;
                }

                // Resets the Variable field to empty, replacing vars_ in list mode or clearing
                // varsBuilder_ otherwise.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 176, (byte) 3, (byte) 104, (byte) 107,
                                                              (byte) 111, (byte) 136, (byte) 139
                                                          })]
                public Builder clearVars()
                {
                    if ((object) varsBuilder_ == null)
                    {
                        vars_ = java.util.Collections.emptyList();
                        // -17 equals ~16, so only the bit of value 16 is cleared: 31 (binary
                        // 11111) becomes 15 (01111), and the bits cleared by clearAtts and
                        // clearStructs are untouched.
                        bitField0_ = bitField0_ & -17;
                        base.onChanged();
                    }
                    else
                    {
                        varsBuilder_.clear();
                    }
                    return this;
                }

                // Removes the Variable at index; later entries move down one position. With [x, y,
                // z], removeVars(0) leaves [y, z].
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 176, (byte) 13, (byte) 104, (byte) 102,
                                                              (byte) 109, (byte) 136, (byte) 140
                                                          })]
                public Builder removeVars(int index)
                {
                    if ((object) varsBuilder_ == null)
                    {
                        ensureVarsIsMutable();
                        // An int index picks the positional remove overload of java.util.List.
                        vars_.remove(index);
                        base.onChanged();
                    }
                    else
                    {
                        varsBuilder_.remove(index);
                    }
                    return this;
                }

                // Hands out an editable Variable.Builder for the entry at index, always obtained
                // through getVarsFieldBuilder, never from vars_ directly.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(4234)]
                public NcStreamProto.Variable.Builder getVarsBuilder(int index)
                {
                    return (NcStreamProto.Variable.Builder) getVarsFieldBuilder().getBuilder(index);
                }

                // Reads one Variable without creating a sub-builder. In list mode it is the stored
                // message itself; in builder mode it is whatever the field builder holds at that
                // position.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 176, (byte) 28, (byte) 104, (byte) 114
                                                          })]
                public NcStreamProto.VariableOrBuilder getVarsOrBuilder(int index)
                {
                    if ((object) varsBuilder_ == null)
                    {
                        return (NcStreamProto.VariableOrBuilder) vars_.get(index);
                    }
                    return (NcStreamProto.VariableOrBuilder) varsBuilder_.getMessageOrBuilder(index);
                }

                // Returns the Variable entries typed as VariableOrBuilder, from varsBuilder_ when
                // it is set, else as a read-only view of vars_.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 176, (byte) 35, (byte) 104, (byte) 142
                                                          })]
                [IKVM.Attributes.SignatureAttribute(
                    "()Ljava/util/List<+Lucar/nc2/stream/NcStreamProto$VariableOrBuilder;>;")
                ]
                public java.util.List getVarsOrBuilderList()
                {
                    if ((object) varsBuilder_ != null)
                    {
                        return varsBuilder_.getMessageOrBuilderList();
                    }
                    return java.util.Collections.unmodifiableList(vars_);
                }

                // Adds a Variable built from getDefaultInstance() at the end and returns its
                // builder so fields can be set on it directly.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(4252)]
                public NcStreamProto.Variable.Builder addVarsBuilder()
                {
                    return
                        (NcStreamProto.Variable.Builder)
                        getVarsFieldBuilder()
                            .addBuilder(
                                        (com.google.protobuf.GeneratedMessage)
                                        NcStreamProto.Variable.getDefaultInstance());
                }

                // Inserts a default Variable at index and returns its builder; entries from index
                // onward shift right by one.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(4257)]
                public NcStreamProto.Variable.Builder addVarsBuilder(int index)
                {
                    return
                        (NcStreamProto.Variable.Builder)
                        getVarsFieldBuilder()
                            .addBuilder(index,
                                        (com.google.protobuf.GeneratedMessage)
                                        NcStreamProto.Variable.getDefaultInstance());
                }

                // Returns a list of builders, one for each Variable entry, in order, through
                // getVarsFieldBuilder.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(4262)]
                [IKVM.Attributes.SignatureAttribute(
                    "()Ljava/util/List<Lucar/nc2/stream/NcStreamProto$Variable$Builder;>;")
                ]
                public java.util.List getVarsBuilderList()
                {
                    return getVarsFieldBuilder().getBuilderList();
                }

                // Returns the nested Structure entries in order. Each is a full Structure with its
                // own attribute, variable and structure lists, so this is one level of a tree.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.SignatureAttribute(
                    "()Ljava/util/List<Lucar/nc2/stream/NcStreamProto$Structure;>;")]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 176, (byte) 83, (byte) 104, (byte) 142
                                                          })]
                public java.util.List getStructsList()
                {
                    // structsBuilder_ controls the mode for structs_ alone, independent of the
                    // other two fields.
                    if ((object) structsBuilder_ == null)
                    {
                        return java.util.Collections.unmodifiableList(structs_);
                    }
                    return structsBuilder_.getMessageList();
                }

                // Replaces the nested Structure at index with a built message. A null value throws
                // in list mode, and index must already exist: with one child, setStructs(1, s)
                // throws IndexOutOfBoundsException.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 176, (byte) 105, (byte) 104, (byte) 99,
                                                              (byte) 139, (byte) 102, (byte) 110, (byte) 136,
                                                              (byte) 142
                                                          })]
                public Builder setStructs(int index, NcStreamProto.Structure value)
                {
                    if ((object) structsBuilder_ == null)
                    {
                        if ((object) value == null)
                        {
                            throw new java.lang.NullPointerException();
                        }
                        // clearStructs may have left structs_ as the immutable empty list; this
                        // call precedes the set so the change does not throw.
                        ensureStructsIsMutable();
                        structs_.set(index, value);
                        base.onChanged();
                    }
                    else
                    {
                        // In builder mode setMessage receives the value without a null check in
                        // this method.
                        structsBuilder_.setMessage(index, (com.google.protobuf.GeneratedMessage) value);
                    }
                    return this;
                }

                // Stores the Structure built from builderForValue. Since a Structure.Builder
                // builds the whole subtree, the stored child is a snapshot of every nested level
                // at this moment.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 176, (byte) 119, (byte) 104, (byte) 102,
                                                              (byte) 115, (byte) 136, (byte) 147
                                                          })]
                public Builder setStructs(int index, NcStreamProto.Structure.Builder builderForValue)
                {
                    if ((object) structsBuilder_ == null)
                    {
                        ensureStructsIsMutable();
                        // build() runs before set, so a child that fails to build is never stored.
                        structs_.set(index, builderForValue.build());
                        base.onChanged();
                    }
                    else
                    {
                        structsBuilder_.setMessage(index,
                                                   (com.google.protobuf.GeneratedMessage)
                                                   builderForValue.build());
                    }
                    return this;
                }

                // Inserts a nested Structure at index, shifting later children right; index may
                // equal the child count to append. With children [p, q], addStructs(0, r) gives
                // [r, p, q].
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 176, (byte) 143, (byte) 104, (byte) 99,
                                                              (byte) 139, (byte) 102, (byte) 109, (byte) 136,
                                                              (byte) 142
                                                          })]
                public Builder addStructs(int index, NcStreamProto.Structure value)
                {
                    if ((object) structsBuilder_ == null)
                    {
                        if ((object) value == null)
                        {
                            throw new java.lang.NullPointerException();
                        }
                        // Ensures structs_ accepts an insert before add(index, value).
                        ensureStructsIsMutable();
                        structs_.add(index, value);
                        base.onChanged();
                    }
                    else
                    {
                        structsBuilder_.addMessage(index, (com.google.protobuf.GeneratedMessage) value);
                    }
                    return this;
                }

                // Builds builderForValue into a Structure and inserts it; the valid range is 0 <=
                // index <= size.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 176, (byte) 168, (byte) 104, (byte) 102,
                                                              (byte) 114, (byte) 136, (byte) 147
                                                          })]
                public Builder addStructs(int index, NcStreamProto.Structure.Builder builderForValue)
                {
                    if ((object) structsBuilder_ == null)
                    {
                        ensureStructsIsMutable();
                        structs_.add(index, builderForValue.build());
                        base.onChanged();
                    }
                    else
                    {
                        structsBuilder_.addMessage(index,
                                                   (com.google.protobuf.GeneratedMessage)
                                                   builderForValue.build());
                    }
                    return this;
                }

                // Appends each Structure from values in iteration order; list mode sends one
                // change notification for the whole batch.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.SignatureAttribute(
                    "(Ljava/lang/Iterable<+Lucar/nc2/stream/NcStreamProto$Structure;>;)Lucar/nc2/stream/NcStreamProto$Structure$Builder;")
                ]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 176, (byte) 179, (byte) 104, (byte) 102,
                                                              (byte) 108, (byte) 136, (byte) 141
                                                          })]
                public Builder addAllStructs(java.lang.Iterable values)
                {
                    if ((object) structsBuilder_ == null)
                    {
                        ensureStructsIsMutable();
                        // structs_ is the list being extended; values is only read.
                        addAll(values, structs_);
                        base.onChanged();
                    }
                    else
                    {
                        // In builder mode the iterable goes whole to addAllMessages.
                        structsBuilder_.addAllMessages(values);
                    }
                    return this;
                }

                // Drops all nested Structure entries at this level, together with the subtrees
                // under them.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 176, (byte) 189, (byte) 104, (byte) 107,
                                                              (byte) 111, (byte) 136, (byte) 139
                                                          })]
                public Builder clearStructs()
                {
                    if ((object) structsBuilder_ == null)
                    {
                        structs_ = java.util.Collections.emptyList();
                        // -33 equals ~32, so only the bit of value 32 is cleared: 63 (binary
                        // 111111) becomes 31 (011111).
                        bitField0_ = bitField0_ & -33;
                        base.onChanged();
                    }
                    else
                    {
                        structsBuilder_.clear();
                    }
                    return this;
                }

                // Removes the child at index, and its subtree, shifting later children left: with
                // [p, q, r], removeStructs(2) leaves [p, q].
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 176, (byte) 199, (byte) 104, (byte) 102,
                                                              (byte) 109, (byte) 136, (byte) 140
                                                          })]
                public Builder removeStructs(int index)
                {
                    if ((object) structsBuilder_ == null)
                    {
                        ensureStructsIsMutable();
                        // The int argument selects positional removal, not removal by equal
                        // object.
                        structs_.remove(index);
                        base.onChanged();
                    }
                    else
                    {
                        structsBuilder_.remove(index);
                    }
                    return this;
                }

                // Returns an editable Structure.Builder for the child at index. Since that child
                // is itself a Structure, its builder offers these same methods one level deeper.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(4420)]
                public NcStreamProto.Structure.Builder getStructsBuilder(int index)
                {
                    return (NcStreamProto.Structure.Builder) getStructsFieldBuilder().getBuilder(index);
                }

                // Reads one nested Structure without creating a sub-builder, from structs_ in list
                // mode or from the field builder otherwise.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 176, (byte) 214, (byte) 104, (byte) 114
                                                          })]
                public NcStreamProto.StructureOrBuilder getStructsOrBuilder(int index)
                {
                    if ((object) structsBuilder_ == null)
                    {
                        return (NcStreamProto.StructureOrBuilder) structs_.get(index);
                    }
                    return (NcStreamProto.StructureOrBuilder) structsBuilder_.getMessageOrBuilder(index);
                }

                // Returns the children typed as StructureOrBuilder: the field builder's list when
                // structsBuilder_ is set, else a read-only view of structs_.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(new byte[]
                                                          {
                                                              (byte) 176, (byte) 221, (byte) 104, (byte) 142
                                                          })]
                [IKVM.Attributes.SignatureAttribute(
                    "()Ljava/util/List<+Lucar/nc2/stream/NcStreamProto$StructureOrBuilder;>;")
                ]
                public java.util.List getStructsOrBuilderList()
                {
                    if ((object) structsBuilder_ != null)
                    {
                        return structsBuilder_.getMessageOrBuilderList();
                    }
                    return java.util.Collections.unmodifiableList(structs_);
                }

                // Appends a child that starts as the default Structure, with empty lists, and
                // returns its builder for filling in place.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(4438)]
                public NcStreamProto.Structure.Builder addStructsBuilder()
                {
                    return
                        (NcStreamProto.Structure.Builder)
                        getStructsFieldBuilder()
                            .addBuilder(
                                        (com.google.protobuf.GeneratedMessage)
                                        NcStreamProto.Structure.getDefaultInstance());
                }

                // Inserts a default Structure at index and returns its builder; children from
                // index onward shift right by one.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(4443)]
                public NcStreamProto.Structure.Builder addStructsBuilder(int index)
                {
                    return
                        (NcStreamProto.Structure.Builder)
                        getStructsFieldBuilder()
                            .addBuilder(index,
                                        (com.google.protobuf.GeneratedMessage)
                                        NcStreamProto.Structure.getDefaultInstance());
                }

                // Returns the builders of all nested Structure entries in order, obtained through
                // getStructsFieldBuilder like the other structs sub-builder methods.
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [IKVM.Attributes.LineNumberTableAttribute(4448)]
                [IKVM.Attributes.SignatureAttribute(
                    "()Ljava/util/List<Lucar/nc2/stream/NcStreamProto$Structure$Builder;>;")
                ]
                public java.util.List getStructsBuilderList()
                {
                    return getStructsFieldBuilder().getBuilderList();
                }
            }
        }
    }
}
