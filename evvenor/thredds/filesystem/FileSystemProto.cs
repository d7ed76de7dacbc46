/*
 * Holds the mutable state of a File message while it is being assembled: a name kept either as
 * text or as encoded bytes, a last-modified time and a length as longs, a directory flag, and a
 * repeated list of Attribute messages. bitField0_ tracks which fields are present, one bit per
 * field: name 1, lastModified 2, length 4, isDirectory 8, and the attribute list 16. Each clear
 * method removes its bit and restores the field's default. The attribute list lives either in the
 * plain atts_ list while attsBuilder_ is null, or in attsBuilder_ once it exists. Every list
 * accessor and mutator checks which of the two is active, and isInitialized ties the fields
 * together.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace thredds.filesystem
{
    public sealed partial class FileSystemProto : java.lang.Object
    {
        public sealed partial class File : com.google.protobuf.GeneratedMessage, com.google.protobuf.MessageOrBuilder, com.google.protobuf.MessageLiteOrBuilder, FileSystemProto.FileOrBuilder
        {
            public sealed partial class Builder : com.google.protobuf.GeneratedMessage.Builder, com.google.protobuf.MessageOrBuilder, com.google.protobuf.MessageLiteOrBuilder, FileSystemProto.FileOrBuilder
            {
                /// <summary>
                /// Presence of name is bit 1 of bitField0_. For example, with bitField0_ = 11
                /// (binary 1011), 11 &amp; 1 = 1, so this returns true.
                /// </summary>
                public bool hasName()
                {
                    return (bitField0_ & 1) == 1;
                }

                /// <summary>
                /// Presence of isDirectory is bit 8. With bitField0_ = 10 (binary 1010), 10 &amp; 8
                /// = 8, so this returns true even though the name bit is clear.
                /// </summary>
                public bool hasIsDirectory()
                {
                    return (bitField0_ & 8) == 8;
                }

                [LineNumberTable(new byte[]
                {
                    166, 38, 104, 142
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public int getAttsCount()
                {
                    // While attsBuilder_ is null, the plain list is the only store of attributes.
                    // Once attsBuilder_ exists, it holds the authoritative contents and atts_ is
                    // not consulted.
                    if (attsBuilder_ == null)
                    {
                        return atts_.size();
                    }
                    return attsBuilder_.getCount();
                }

                [LineNumberTable(new byte[]
                {
                    166, 45, 104, 146
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public FileSystemProto.Attribute getAtts(int index)
                {
                    // Reads from whichever store is active. An out-of-range index is passed
                    // straight to that store's get with no bounds check here.
                    if (attsBuilder_ == null)
                    {
                        return (FileSystemProto.Attribute)atts_.get(index);
                    }
                    return (FileSystemProto.Attribute)attsBuilder_.getMessage(index);
                }

                /// <summary>
                /// Appends in either mode. Only the plain-list path has an explicit null check, and
                /// it runs before anything is changed, so a rejected value leaves the list
                /// untouched.
                /// </summary>
                [LineNumberTable(new byte[]
                {
                    166, 77, 104, 99, 139, 102, 109, 136, 141
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public FileSystemProto.File.Builder addAtts(FileSystemProto.Attribute value)
                {
                    if (attsBuilder_ == null)
                    {
                        if (value == null)
                        {
                            java.lang.Throwable.__n350b49d78442d68bfb57f494();
                            throw new java.lang.NullPointerException();
                        }
                        // clearAtts can leave atts_ as Collections.emptyList(), which rejects
                        // additions, so every direct change to atts_ first goes through
                        // ensureAttsIsMutable.
                        ensureAttsIsMutable();
                        atts_.add((object)value);
                        // onChanged is called only on the plain-list path. In builder mode, change
                        // handling is left to attsBuilder_.
                        onChanged();
                    }
                    else
                    {
                        attsBuilder_.addMessage((com.google.protobuf.GeneratedMessage)value);
                    }
                    return this;
                }

                [LineNumberTable((ushort) 1378)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public new FileSystemProto.File.Builder clone()
                {
                    // Snapshots the current state with buildPartial, which does not enforce
                    // isInitialized, and merges that snapshot into a fresh builder. A clone can
                    // therefore be taken even while required fields are still missing.
                    return create().mergeFrom(buildPartial());
                }

                [LineNumberTable(new byte[]
                {
                    165, 49, 104, 143, 104
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public FileSystemProto.File.Builder mergeFrom(com.google.protobuf.Message other)
                {
                    // A File is routed to the typed merge overload. Any other Message falls
                    // through to the generic base merge, which works from descriptors.
                    if (other is FileSystemProto.File)
                    {
                        return mergeFrom((FileSystemProto.File)other);
                    }
                    base.mergeFrom(other);
                    return this;
                }

                [LineNumberTable((ushort) 1387)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public new FileSystemProto.File getDefaultInstanceForType()
                {
                    // The shared default File instance is returned, not a new empty message.
                    return FileSystemProto.File.getDefaultInstance();
                }

                [LineNumberTable((ushort) 1332)]
                [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public static com.google.protobuf.Descriptors.Descriptor getDescriptor()
                {
                    // The descriptor comes from the enclosing FileSystemProto, so this builder and
                    // the File message share one schema.
                    return FileSystemProto.getFileMessageDescriptor();
                }

                [LineNumberTable((ushort) 1337)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                protected internal override com.google.protobuf.GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable()
                {
                    // The field accessor table lets generic reflection-style access in the base
                    // builder reach this builder's fields.
                    return FileSystemProto.getFileMessageFieldAccessorTable();
                }

                [LineNumberTable((ushort) 1383)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public override com.google.protobuf.Descriptors.Descriptor getDescriptorForType()
                {
                    // Delegates to the static getDescriptor, so the instance and static paths
                    // cannot diverge.
                    return FileSystemProto.File.getDescriptor();
                }

                [LineNumberTable(new byte[]
                {
                    165, 102, 136, 130, 136, 130, 107, 142, 226, 61, 
                    230, 70
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public sealed override bool isInitialized()
                {
                    // Both name and isDirectory must be present, whatever their values. Length and
                    // lastModified are not checked.
                    if (!hasName())
                    {
                        return false;
                    }
                    if (!hasIsDirectory())
                    {
                        return false;
                    }
                    // Each attribute must itself be initialized. The loop re-reads getAttsCount on
                    // every pass and stops at the first failing entry, and an empty list passes.
                    for (int index = 0; index < getAttsCount(); index++)
                    {
                        if (!getAtts(index).isInitialized())
                        {
                            return false;
                        }
                    }
                    return true;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                [LineNumberTable(new byte[]
                {
                    165, 180, 103, 104, 108, 103, 130
                })]
                public string getName()
                {
                    // name_ holds either a String or a ByteString, for example after
                    // setName(ByteString).
                    object name = name_;
                    if (!(name is string))
                    {
                        // The bytes are decoded as UTF-8 once and the string is stored back into
                        // name_, so later calls take the fast string branch.
                        string text = ((com.google.protobuf.ByteString) name).toStringUtf8();
                        name_ = text;
                        return text;
                    }
                    return (string) name;
                }

                [LineNumberTable(new byte[]
                {
                    165, 199, 111, 112, 102
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public FileSystemProto.File.Builder clearName()
                {
                    // -2 is every bit except 1, so only the name presence bit is cleared: 11
                    // (1011) becomes 10 (1010).
                    bitField0_ &= -2;
                    // The name is reset to the default instance's name rather than to null, so
                    // getName keeps returning a usable value.
                    name_ = FileSystemProto.File.getDefaultInstance().getName();
                    onChanged();
                    return this;
                }

                [LineNumberTable(new byte[]
                {
                    165, 205, 110, 103, 102
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal void setName(com.google.protobuf.ByteString bytes)
                {
                    // The raw bytes are stored undecoded and the presence bit is set. getName
                    // decodes them lazily on first read.
                    bitField0_ |= 1;
                    name_ = (object) bytes;
                    onChanged();
                }

                /// <summary>
                /// Presence of lastModified is bit 2. getLastModified returns the stored value
                /// whether or not this bit is set.
                /// </summary>
                public bool hasLastModified()
                {
                    return (bitField0_ & 2) == 2;
                }

                public long getLastModified()
                {
                    return lastModified_;
                }

                [LineNumberTable(new byte[]
                {
                    165, 225, 111, 104, 102
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public FileSystemProto.File.Builder clearLastModified()
                {
                    // -3 clears only bit 2. The value goes back to 0, the same as an unset field.
                    bitField0_ &= -3;
                    lastModified_ = 0L;
                    onChanged();
                    return this;
                }

                /// <summary>
                /// Presence of length is bit 4. As with lastModified, the getter does not consult
                /// this bit.
                /// </summary>
                public bool hasLength()
                {
                    return (bitField0_ & 4) == 4;
                }

                public long getLength()
                {
                    return length_;
                }

                [LineNumberTable(new byte[]
                {
                    165, 246, 111, 104, 102
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public FileSystemProto.File.Builder clearLength()
                {
                    // -5 clears only bit 4, and the length is reset to 0.
                    bitField0_ &= -5;
                    length_ = 0L;
                    onChanged();
                    return this;
                }

                /// <summary>
                /// Returns false both when the flag was explicitly set false and when it was never
                /// set. Use hasIsDirectory to tell these apart.
                /// </summary>
                public bool getIsDirectory()
                {
                    return isDirectory_;
                }

                [LineNumberTable(new byte[]
                {
                    166, 11, 111, 103, 102
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public FileSystemProto.File.Builder clearIsDirectory()
                {
                    // -9 clears only bit 8, so isInitialized fails until the flag is set again.
                    bitField0_ &= -9;
                    isDirectory_ = false;
                    onChanged();
                    return this;
                }

                [Signature("()Ljava/util/List<Lthredds/filesystem/FileSystemProto$Attribute;>;")]
                [LineNumberTable(new byte[]
                {
                    166, 31, 104, 142
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public java.util.List getAttsList()
                {
                    // In list mode, callers get a read-only wrapper around atts_ and cannot change
                    // the builder through it.
                    if (attsBuilder_ == null)
                    {
                        return java.util.Collections.unmodifiableList(atts_);
                    }
                    return attsBuilder_.getMessageList();
                }

                [LineNumberTable(new byte[]
                {
                    166, 53, 104, 99, 139, 102, 110, 136, 142
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public FileSystemProto.File.Builder setAtts(int index, FileSystemProto.Attribute value)
                {
                    // Replaces the entry at index. The plain-list path rejects null before
                    // changing anything, and an invalid index fails in the underlying list's set.
                    if (attsBuilder_ == null)
                    {
                        if (value == null)
                        {
                            java.lang.Throwable.__n350b49d78442d68bfb57f494();
                            throw new java.lang.NullPointerException();
                        }
                        ensureAttsIsMutable();
                        atts_.set(index, (object)value);
                        onChanged();
                    }
                    else
                    {
                        attsBuilder_.setMessage(index, (com.google.protobuf.GeneratedMessage) value);
                    }
                    return this;
                }

                [LineNumberTable(new byte[]
                {
                    166, 67, 104, 102, 115, 136, 147
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public FileSystemProto.File.Builder setAtts(int index, FileSystemProto.Attribute.Builder builderForValue)
                {
                    // No explicit null check is made here. builderForValue is built into a message
                    // first, and that message is what gets stored, so later edits to the passed
                    // builder are not seen.
                    if (attsBuilder_ == null)
                    {
                        ensureAttsIsMutable();
                        atts_.set(index, (object)builderForValue.build());
                        onChanged();
                    }
                    else
                    {
                        attsBuilder_.setMessage(index, (com.google.protobuf.GeneratedMessage) builderForValue.build());
                    }
                    return this;
                }

                [LineNumberTable(new byte[]
                {
                    166, 91, 104, 99, 139, 102, 109, 136, 142
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public FileSystemProto.File.Builder addAtts(int index, FileSystemProto.Attribute value)
                {
                    // Inserts at index, shifting later entries up. Null is rejected on the
                    // plain-list path before the list is made mutable.
                    if (attsBuilder_ == null)
                    {
                        if (value == null)
                        {
                            java.lang.Throwable.__n350b49d78442d68bfb57f494();
                            throw new java.lang.NullPointerException();
                        }
                        ensureAttsIsMutable();
                        atts_.add(index, (object)value);
                        onChanged();
                    }
                    else
                    {
                        attsBuilder_.addMessage(index, (com.google.protobuf.GeneratedMessage) value);
                    }
                    return this;
                }

                [LineNumberTable(new byte[]
                {
                    166, 105, 104, 102, 114, 136, 146
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public FileSystemProto.File.Builder addAtts(FileSystemProto.Attribute.Builder builderForValue)
                {
                    // The builder is built at the moment of the call, so the appended entry is an
                    // independent message.
                    if (attsBuilder_ == null)
                    {
                        ensureAttsIsMutable();
                        atts_.add((object)builderForValue.build());
                        onChanged();
                    }
                    else
                    {
                        attsBuilder_.addMessage((com.google.protobuf.GeneratedMessage) builderForValue.build());
                    }
                    return this;
                }

                [LineNumberTable(new byte[]
                {
                    166, 116, 104, 102, 114, 136, 147
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public FileSystemProto.File.Builder addAtts(int index, FileSystemProto.Attribute.Builder builderForValue)
                {
                    // Same as the indexed insert of a message, except the value comes from
                    // building builderForValue.
                    if (attsBuilder_ == null)
                    {
                        ensureAttsIsMutable();
                        atts_.add(index, (object)builderForValue.build());
                        onChanged();
                    }
                    else
                    {
                        attsBuilder_.addMessage(index, (com.google.protobuf.GeneratedMessage) builderForValue.build());
                    }
                    return this;
                }

                [Signature("(Ljava/lang/Iterable<+Lthredds/filesystem/FileSystemProto$Attribute;>;)Lthred" +
                           "ds/filesystem/FileSystemProto$File$Builder;")]
                [LineNumberTable(new byte[]
                {
                    166, 127, 104, 102, 108, 136, 141
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public FileSystemProto.File.Builder addAllAtts(java.lang.Iterable values)
                {
                    // In list mode, every element of values is appended to atts_ through the base
                    // builder's addAll helper. In builder mode, attsBuilder_ appends them.
                    if (attsBuilder_ == null)
                    {
                        ensureAttsIsMutable();
                        addAll(values, (java.util.Collection) atts_);
                        onChanged();
                    }
                    else
                    {
                        attsBuilder_.addAllMessages(values);
                    }
                    return this;
                }

                [LineNumberTable(new byte[]
                {
                    166, 137, 104, 107, 111, 136, 139
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public FileSystemProto.File.Builder clearAtts()
                {
                    // In list mode, the list is replaced by the immutable empty list instead of
                    // being emptied in place.
                    if (attsBuilder_ == null)
                    {
                        atts_ = java.util.Collections.emptyList();
                        // -17 clears bit 16, the attribute-list bit, so the next change through
                        // ensureAttsIsMutable works from the empty list just set.
                        bitField0_ &= -17;
                        onChanged();
                    }
                    else
                    {
                        attsBuilder_.clear();
                    }
                    return this;
                }

                [LineNumberTable(new byte[]
                {
                    166, 147, 104, 102, 109, 136, 140
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public FileSystemProto.File.Builder removeAtts(int index)
                {
                    // Removes the entry at index and shifts later entries down. An invalid index
                    // fails in the active store.
                    if (attsBuilder_ == null)
                    {
                        ensureAttsIsMutable();
                        atts_.remove(index);
                        onChanged();
                    }
                    else
                    {
                        attsBuilder_.remove(index);
                    }
                    return this;
                }

                /// <summary>
                /// Always goes through getAttsFieldBuilder rather than checking attsBuilder_, so
                /// the returned nested builder stays tied to the list and edits to it appear in
                /// this File.
                /// </summary>
                [LineNumberTable((ushort) 1808)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public FileSystemProto.Attribute.Builder getAttsBuilder(int index)
                {
                    return (FileSystemProto.Attribute.Builder)getAttsFieldBuilder().getBuilder(index);
                }

                [LineNumberTable(new byte[]
                {
                    166, 162, 104, 114
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public FileSystemProto.AttributeOrBuilder getAttsOrBuilder(int index)
                {
                    // Returns the stored message in list mode. In builder mode, it returns
                    // whatever attsBuilder_ exposes, either a message or a nested builder, read
                    // through the common AttributeOrBuilder view.
                    if (attsBuilder_ == null)
                    {
                        return (FileSystemProto.AttributeOrBuilder)atts_.get(index);
                    }
                    return (FileSystemProto.AttributeOrBuilder)attsBuilder_.getMessageOrBuilder(index);
                }

                [Signature("()Ljava/util/List<+Lthredds/filesystem/FileSystemProto$AttributeOrBuilder;>" +
                           ";")]
                [LineNumberTable(new byte[]
                {
                    166, 169, 104, 142
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public java.util.List getAttsOrBuilderList()
                {
                    // The check is the reverse of getAttsList but gives the same choice: builder
                    // mode when attsBuilder_ exists, otherwise a read-only view of atts_.
                    if (attsBuilder_ != null)
                    {
                        return attsBuilder_.getMessageOrBuilderList();
                    }
                    return java.util.Collections.unmodifiableList(atts_);
                }

                [LineNumberTable((ushort) 1826)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public FileSystemProto.Attribute.Builder addAttsBuilder()
                {
                    // Appends a nested builder that starts from the default Attribute and returns
                    // it, so the caller fills in the new entry in place.
                    return (FileSystemProto.Attribute.Builder)getAttsFieldBuilder()
                        .addBuilder((com.google.protobuf.GeneratedMessage)FileSystemProto.Attribute.getDefaultInstance());
                }

                [LineNumberTable((ushort) 1831)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public FileSystemProto.Attribute.Builder addAttsBuilder(int index)
                {
                    // Like the no-argument form, but the new default entry is inserted at index
                    // instead of appended.
                    return (FileSystemProto.Attribute.Builder)getAttsFieldBuilder()
                        .addBuilder(index, (com.google.protobuf.GeneratedMessage) FileSystemProto.Attribute.getDefaultInstance());
                }

                [Signature("()Ljava/util/List<Lthredds/filesystem/FileSystemProto$Attribute$Builder;>;")]
                [LineNumberTable((ushort) 1836)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public java.util.List getAttsBuilderList()
                {
                    // Returns the nested builders for every entry through getAttsFieldBuilder, so
                    // editing them changes this File's attributes.
                    return getAttsFieldBuilder().getBuilderList();
                }
            }
        }
    }
}
