/*
 * Models a protobuf message with a name string, an enum code, two repeated sub-message lists, a
 * bool flag, a byte payload, a second string and a repeated int list. It exposes these fields,
 * writes them in field-number order, and rebuilds the message from bytes, streams or coded input.
 * Every parseFrom and parseDelimitedFrom overload starts a fresh builder via newBuilder, merges
 * the input into it, and passes that builder to Builder.accessBuildParsed for the result. Presence
 * of the scalar fields is tracked in bitField0_, which writeTo reads, while the repeated lists are
 * written entry by entry. The nested Builder keeps its own copy of each field with its own
 * presence-bit layout.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace evvenor.nc2.stream
{
    public sealed partial class NcStreamProto : java.lang.Object
    {
        public sealed partial class Variable : com.google.protobuf.GeneratedMessage
        , com.google.protobuf.MessageOrBuilder, com.google.protobuf.MessageLiteOrBuilder, NcStreamProto.VariableOrBuilder
        {
            /// <summary>
            /// The MessageOrBuilder members in this run are explicit interface implementations that
            /// forward to the public methods of the same name. C# needs them because the public
            /// versions declare narrower return types than the interface. HideFromJava keeps these
            /// duplicate signatures out of the Java-facing view.
            /// </summary>
            [global::IKVM.Attributes.HideFromJavaAttribute]
            com.google.protobuf.Message com.google.protobuf.MessageOrBuilder.getDefaultInstanceForType()
            {
                return this.getDefaultInstanceForType();
            }

            [global::IKVM.Attributes.HideFromJavaAttribute]
            global::com.google.protobuf.Descriptors.Descriptor com.google.protobuf.MessageOrBuilder.getDescriptorForType()
            {
                return this.getDescriptorForType();
            }

            [global::IKVM.Attributes.HideFromJavaAttribute]
            global::java.util.Map com.google.protobuf.MessageOrBuilder.getAllFields()
            {
                return this.getAllFields();
            }

            [global::IKVM.Attributes.HideFromJavaAttribute]
            bool com.google.protobuf.MessageOrBuilder.hasField(global::com.google.protobuf.Descriptors.FieldDescriptor field)
            {
                return this.hasField(field);
            }

            [global::IKVM.Attributes.HideFromJavaAttribute]
            object com.google.protobuf.MessageOrBuilder.getField(global::com.google.protobuf.Descriptors.FieldDescriptor field)
            {
                return this.getField(field);
            }

            [global::IKVM.Attributes.HideFromJavaAttribute]
            int com.google.protobuf.MessageOrBuilder.getRepeatedFieldCount(global::com.google.protobuf.Descriptors.FieldDescriptor field)
            {
                return this.getRepeatedFieldCount(field);
            }

            [global::IKVM.Attributes.HideFromJavaAttribute]
            object com.google.protobuf.MessageOrBuilder.getRepeatedField(global::com.google.protobuf.Descriptors.FieldDescriptor field, int index)
            {
                return this.getRepeatedField(field, index);
            }

            [global::IKVM.Attributes.HideFromJavaAttribute]
            global::com.google.protobuf.UnknownFieldSet com.google.protobuf.MessageOrBuilder.getUnknownFields()
            {
                return this.getUnknownFields();
            }

            /// <summary>
            /// MessageLiteOrBuilder declares getDefaultInstanceForType with a MessageLite return
            /// type, so it needs a forwarder separate from the MessageOrBuilder one above; both
            /// reach the same public method.
            /// </summary>
            [global::IKVM.Attributes.HideFromJavaAttribute]
            com.google.protobuf.MessageLite com.google.protobuf.MessageLiteOrBuilder.getDefaultInstanceForType()
            {
                return this.getDefaultInstanceForType();
            }

            /// <summary>
            /// Returns the message's own shape_ list object rather than a copy, so it is the same
            /// list that getShapeCount and getShape read. Elements are typed through
            /// DimensionOrBuilder, as the signature attribute states.
            /// </summary>
            [global::IKVM.Attributes.SignatureAttribute("()Ljava/util/List<+Lucar/nc2/stream/NcStreamProto$DimensionOrBuilder;>;")]
            public global::java.util.List getShapeOrBuilderList()
            {
                return this.shape_;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1691)]
            public int getShapeCount()
            {
                // The count comes straight from the list; an empty shape gives zero, and writeTo
                // then emits no field-3 entries.
                return this.shape_.size();
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1694)]
            public global::evvenor.nc2.stream.NcStreamProto.Dimension getShape(int index)
            {
                // java.util.List.get throws IndexOutOfBoundsException for any index outside 0 to
                // getShapeCount()-1. The stored element is cast to Dimension.
                return ((global::evvenor.nc2.stream.NcStreamProto.Dimension)(object)this.shape_.get(index));
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1698)]
            public global::evvenor.nc2.stream.NcStreamProto.DimensionOrBuilder getShapeOrBuilder(int index)
            {
                // Returns the same element that getShape returns, only typed through the
                // DimensionOrBuilder interface.
                return (global::evvenor.nc2.stream.NcStreamProto.DimensionOrBuilder)(object)this.shape_.get(index);
            }

            [global::IKVM.Attributes.SignatureAttribute("()Ljava/util/List<+Lucar/nc2/stream/NcStreamProto$AttributeOrBuilder;>;")]
            public global::java.util.List getAttsOrBuilderList()
            {
                // Like getShapeOrBuilderList, this hands back the atts_ list itself, whose
                // elements writeTo emits as field 4.
                return this.atts_;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1719)]
            public global::evvenor.nc2.stream.NcStreamProto.AttributeOrBuilder getAttsOrBuilder(int index)
            {
                // Reads the atts_ element at the given position; an out-of-range index throws from
                // the list.
                return (global::evvenor.nc2.stream.NcStreamProto.AttributeOrBuilder)(object)this.atts_.get(index);
            }

            public bool hasUnsigned()
            {
                // Bit 4 of the message's bitField0_ marks the unsigned flag as present. The
                // builder's setUnsigned uses bit 16 for the same field, so masks cannot be copied
                // between the two layouts.
                return (this.bitField0_ & 4) == 4;
            }

            public bool hasEnumType()
            {
                // Bit 16 marks enumType as present in the message layout, and writeTo checks the
                // same bit before emitting field 7. The builder's setEnumType uses 64 instead.
                return (this.bitField0_ & 16) == 16;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1782)]
            public int getDimIndexCount()
            {
                // dimIndex_ holds boxed java.lang.Integer values, one per field-8 entry.
                return this.dimIndex_.size();
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1785)]
            public int getDimIndex(int index)
            {
                // Unboxes the Integer at the index; for a list holding 0 and 2, getDimIndex(1)
                // returns 2.
                return ((global::java.lang.Integer)(object)this.dimIndex_.get(index)).intValue();
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            166, 173, 103, 107, 141, 107, 146, 112, 56, 166, 
            112, 56, 166, 107, 141, 107, 141, 109, 141, 112, 
            61, 166, 108})]
            [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.io.IOException"})]
            public override void writeTo(global::com.google.protobuf.CodedOutputStream output)
            {
                // The size result is discarded. The call is made for its protobuf side effect of
                // computing and memoizing the serialized size before any bytes are written.
                this.getSerializedSize();
                // Fields go out in ascending field-number order, 1 through 8. Each optional scalar
                // is written only when its presence bit is set; bit 1 covers the name, which is
                // written in its byte form.
                if ((this.bitField0_ & 1) == 1)
                {
                    output.writeBytes(1, this.getNameBytes());
                }

                if ((this.bitField0_ & 2) == 2)
                {
                    // The enum is written by its numeric wire value from getNumber.
                    output.writeEnum(2, this.dataType_.getNumber());
                }

                // Each shape element becomes its own length-delimited field-3 entry, in list
                // order. Three dimensions give three entries, and an empty list gives none. The
                // counter i is reset to zero and reused for the atts and dimIndex loops below.
                int i = 0;
                while (true)
                {
                    if (i >= this.shape_.size())
                    {
                        break;
                    }

                    output.writeMessage(3, (com.google.protobuf.MessageLite)(object)this.shape_.get(i));
                    ++i;
                }

                i = 0;
                while (true)
                {
                    if (i >= this.atts_.size())
                    {
                        break;
                    }

                    // Attributes follow all shapes as field-4 entries, so on the wire every shape
                    // entry precedes every attribute entry.
                    output.writeMessage(4, (com.google.protobuf.MessageLite)(object)this.atts_.get(i));
                    ++i;
                }

                if ((this.bitField0_ & 4) == 4)
                {
                    output.writeBool(5, this.unsigned_);
                }

                // Bit 8 gates the raw payload, so a data_ value is not written while that bit is
                // clear.
                if ((this.bitField0_ & 8) == 8)
                {
                    output.writeBytes(6, this.data_);
                }

                if ((this.bitField0_ & 16) == 16)
                {
                    // Bit 16 gates enumType, which is written through getEnumTypeBytes as field 7.
                    output.writeBytes(7, this.getEnumTypeBytes());
                }

                i = 0;
                while (true)
                {
                    if (i >= this.dimIndex_.size())
                    {
                        break;
                    }

                    // Each index is written as a separate, unpacked uint32 field-8 entry. A
                    // negative int goes out as its unsigned 32-bit value.
                    output.writeUInt32(8, ((global::java.lang.Integer)(object)this.dimIndex_.get(i)).intValue());
                    ++i;
                }

                // Fields the parser did not recognise are kept and written last, after every known
                // field.
                this.getUnknownFields().writeTo(output);
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1901)]
            [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.io.ObjectStreamException"})]
            protected internal override object writeReplace()
            {
                // Defers to GeneratedMessage, which supplies the replacement object used during
                // Java serialization.
                return base.writeReplace();
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1907)]
            [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "com.google.protobuf.InvalidProtocolBufferException"})]
            public static global::evvenor.nc2.stream.NcStreamProto.Variable parseFrom(global::com.google.protobuf.ByteString data)
            {
                // This is the pattern for the parseFrom overloads. newBuilder makes an empty
                // builder, and the AbstractMessage.Builder cast selects the library's mergeFrom
                // overload for this input type. The result is cast back to Variable.Builder, and
                // accessBuildParsed produces the message. Malformed bytes surface as
                // InvalidProtocolBufferException from the merge.
                return global::evvenor.nc2.stream.NcStreamProto.Variable.Builder.accessBuildParsed((global::evvenor.nc2.stream.NcStreamProto.Variable.Builder)(object)((global::com.google.protobuf.AbstractMessage.Builder)newBuilder()).mergeFrom(data));
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1913)]
            [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "com.google.protobuf.InvalidProtocolBufferException"})]
            public static global::evvenor.nc2.stream.NcStreamProto.Variable parseFrom(global::com.google.protobuf.ByteString data, global::com.google.protobuf.ExtensionRegistryLite extensionRegistry)
            {
                // Same as the overload above, but extensionRegistry is passed to the merge, so
                // extensions registered in it can be recognised while parsing.
                return global::evvenor.nc2.stream.NcStreamProto.Variable.Builder.accessBuildParsed((global::evvenor.nc2.stream.NcStreamProto.Variable.Builder)(object)((global::com.google.protobuf.AbstractMessage.Builder)newBuilder()).mergeFrom(data, extensionRegistry));
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1918)]
            [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "com.google.protobuf.InvalidProtocolBufferException"})]
            public static global::evvenor.nc2.stream.NcStreamProto.Variable parseFrom(byte[] data)
            {
                // Byte-array form of the ByteString overload; the whole array is read as one
                // message with no length prefix.
                return global::evvenor.nc2.stream.NcStreamProto.Variable.Builder.accessBuildParsed((global::evvenor.nc2.stream.NcStreamProto.Variable.Builder)(object)((global::com.google.protobuf.AbstractMessage.Builder)newBuilder()).mergeFrom(data));
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1924)]
            [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "com.google.protobuf.InvalidProtocolBufferException"})]
            public static global::evvenor.nc2.stream.NcStreamProto.Variable parseFrom(byte[] data, global::com.google.protobuf.ExtensionRegistryLite extensionRegistry)
            {
                return global::evvenor.nc2.stream.NcStreamProto.Variable.Builder.accessBuildParsed((global::evvenor.nc2.stream.NcStreamProto.Variable.Builder)(object)((global::com.google.protobuf.AbstractMessage.Builder)newBuilder()).mergeFrom(data, extensionRegistry));
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1929)]
            [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.io.IOException"})]
            public static global::evvenor.nc2.stream.NcStreamProto.Variable parseFrom(global::java.io.InputStream input)
            {
                // Reads the InputStream to its end as a single message. Use parseDelimitedFrom
                // when several messages share one stream.
                return global::evvenor.nc2.stream.NcStreamProto.Variable.Builder.accessBuildParsed((global::evvenor.nc2.stream.NcStreamProto.Variable.Builder)(object)((global::com.google.protobuf.AbstractMessage.Builder)newBuilder()).mergeFrom(input));
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1935)]
            [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.io.IOException"})]
            public static global::evvenor.nc2.stream.NcStreamProto.Variable parseFrom(global::java.io.InputStream input, global::com.google.protobuf.ExtensionRegistryLite extensionRegistry)
            {
                return global::evvenor.nc2.stream.NcStreamProto.Variable.Builder.accessBuildParsed((global::evvenor.nc2.stream.NcStreamProto.Variable.Builder)(object)((global::com.google.protobuf.AbstractMessage.Builder)newBuilder()).mergeFrom(input, extensionRegistry));
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            167, 34, 102, 105, 137})]
            [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.io.IOException"})]
            public static global::evvenor.nc2.stream.NcStreamProto.Variable parseDelimitedFrom(global::java.io.InputStream input)
            {
                // A fresh builder is made for each call, so nothing carries over between
                // successive delimited reads.
                global::evvenor.nc2.stream.NcStreamProto.Variable.Builder builder = newBuilder();
                // mergeDelimitedFrom reads a varint length prefix and then that many bytes. It
                // returns false when the stream is already at its end, and this method reports
                // that as null rather than throwing, so a caller looping over a stream stops at
                // the first null.
                if (((global::com.google.protobuf.AbstractMessage.Builder)builder).mergeDelimitedFrom(input))
                {
                    return global::evvenor.nc2.stream.NcStreamProto.Variable.Builder.accessBuildParsed(builder);
                }

                return null;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            167, 45, 102, 106, 137})]
            [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.io.IOException"})]
            public static global::evvenor.nc2.stream.NcStreamProto.Variable parseDelimitedFrom(global::java.io.InputStream input, global::com.google.protobuf.ExtensionRegistryLite extensionRegistry)
            {
                global::evvenor.nc2.stream.NcStreamProto.Variable.Builder builder = newBuilder();
                if (((global::com.google.protobuf.AbstractMessage.Builder)builder).mergeDelimitedFrom(input, extensionRegistry))
                {
                    // Same null-at-end rule as the overload above, with the extension registry
                    // applied to the merge.
                    return global::evvenor.nc2.stream.NcStreamProto.Variable.Builder.accessBuildParsed(builder);
                }

                return null;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1961)]
            [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.io.IOException"})]
            public static global::evvenor.nc2.stream.NcStreamProto.Variable parseFrom(global::com.google.protobuf.CodedInputStream input)
            {
                // Parsing consumes bytes from the caller's CodedInputStream starting at its
                // current position.
                return global::evvenor.nc2.stream.NcStreamProto.Variable.Builder.accessBuildParsed((global::evvenor.nc2.stream.NcStreamProto.Variable.Builder)(object)((global::com.google.protobuf.AbstractMessage.Builder)newBuilder()).mergeFrom(input));
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1967)]
            [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.io.IOException"})]
            public static global::evvenor.nc2.stream.NcStreamProto.Variable parseFrom(global::com.google.protobuf.CodedInputStream input, global::com.google.protobuf.ExtensionRegistryLite extensionRegistry)
            {
                // This overload calls the builder's own mergeFrom directly, which already returns
                // Variable.Builder, so no casts are needed.
                return global::evvenor.nc2.stream.NcStreamProto.Variable.Builder.accessBuildParsed(newBuilder().mergeFrom(input, extensionRegistry));
            }

            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
            internal static bool useFieldBuilders()
            {
                // Reports the library-wide GeneratedMessage.alwaysUseFieldBuilders flag, which is
                // not specific to this message.
                return global::com.google.protobuf.GeneratedMessage.alwaysUseFieldBuilders;
            }

            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1609)]
            internal static object setNameField(global::evvenor.nc2.stream.NcStreamProto.Variable variable, object value)
            {
                // The access setters assign fields directly and touch no presence bits. The bit
                // field is set separately through setBitField0, so both must be applied
                // together to give a consistent message.
                variable.name_ = value;
                // Returning the assigned value lets the caller use the assignment as an
                // expression; the other set hooks below follow the same shape.
                return value;
            }

            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1609)]
            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
            internal static global::evvenor.nc2.stream.NcStreamProto.DataType setDataTypeField(global::evvenor.nc2.stream.NcStreamProto.Variable variable, global::evvenor.nc2.stream.NcStreamProto.DataType value)
            {
                variable.dataType_ = value;
                return value;
            }

            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1609)]
            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
            internal static global::java.util.List setShapeField(global::evvenor.nc2.stream.NcStreamProto.Variable variable, global::java.util.List value)
            {
                // Only the list reference is stored, so the message and the caller then share one
                // list object. The same holds for setAttsField and setDimIndexField.
                variable.shape_ = value;
                return value;
            }

            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1609)]
            internal static global::java.util.List setAttsField(global::evvenor.nc2.stream.NcStreamProto.Variable variable, global::java.util.List value)
            {
                variable.atts_ = value;
                return value;
            }

            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1609)]
            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
            internal static bool setUnsignedField(global::evvenor.nc2.stream.NcStreamProto.Variable variable, bool value)
            {
                variable.unsigned_ = value;
                return value;
            }

            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1609)]
            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
            internal static global::com.google.protobuf.ByteString setDataField(global::evvenor.nc2.stream.NcStreamProto.Variable variable, global::com.google.protobuf.ByteString value)
            {
                variable.data_ = value;
                return value;
            }

            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1609)]
            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
            internal static object setEnumTypeField(global::evvenor.nc2.stream.NcStreamProto.Variable variable, object value)
            {
                variable.enumType_ = value;
                return value;
            }

            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1609)]
            internal static global::java.util.List setDimIndexField(global::evvenor.nc2.stream.NcStreamProto.Variable variable, global::java.util.List value)
            {
                variable.dimIndex_ = value;
                return value;
            }

            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1609)]
            internal static int setBitField0(global::evvenor.nc2.stream.NcStreamProto.Variable variable, int value)
            {
                // Replaces the whole presence mask rather than OR-ing into it. The value must
                // already hold every bit that should stay set, in the message layout: 1 name, 2
                // dataType, 4 unsigned, 8 data, 16 enumType.
                variable.bitField0_ = value;
                return value;
            }

            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1609)]
            internal static global::java.util.List getShapeField(global::evvenor.nc2.stream.NcStreamProto.Variable variable)
            {
                // Returns the live list, not a copy; getAttsField and getDimIndexField behave the
                // same way.
                return variable.shape_;
            }

            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
            internal static bool useShapeFieldBuilder()
            {
                // Same global flag as useFieldBuilders, consulted separately for the shape field;
                // useAttsFieldBuilder does the same for atts.
                return global::com.google.protobuf.GeneratedMessage.alwaysUseFieldBuilders;
            }

            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1609)]
            internal static global::java.util.List getAttsField(global::evvenor.nc2.stream.NcStreamProto.Variable variable)
            {
                return variable.atts_;
            }

            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
            internal static bool useAttsFieldBuilder()
            {
                return global::com.google.protobuf.GeneratedMessage.alwaysUseFieldBuilders;
            }

            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)1609)]
            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
            internal static global::java.util.List getDimIndexField(global::evvenor.nc2.stream.NcStreamProto.Variable variable)
            {
                return variable.dimIndex_;
            }

            /// <summary>
            /// Serialization constructor that passes the SerializationInfo and StreamingContext
            /// straight to the base type and sets nothing itself.
            /// </summary>
            [global::IKVM.Attributes.HideFromJavaAttribute]
            protected Variable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
            }

            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            170, 212, 107, 106})]
            static Variable()
            {
                // The default instance is built once, when the type is first used. initFields runs
                // on it inside the same static constructor, so no other code can see it before its
                // fields are initialised.
                global::evvenor.nc2.stream.NcStreamProto.Variable.defaultInstance = new global::evvenor.nc2.stream.NcStreamProto.Variable(true);
                global::evvenor.nc2.stream.NcStreamProto.Variable.defaultInstance.initFields();
            }

            [global::IKVM.Attributes.SignatureAttribute("Lcom/google/protobuf/GeneratedMessage$Builder<Lucar/nc2/stream/NcStreamProto$Variable$Builder;>;Lucar/nc2/stream/NcStreamProto$VariableOrBuilder;")]
            [global::IKVM.Attributes.ImplementsAttribute(new string[] {
            "evvenor.nc2.stream.NcStreamProto$VariableOrBuilder"})]
            [global::IKVM.Attributes.InnerClassAttribute((string)null, global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
            [global::IKVM.Attributes.SourceFileAttribute("NcStreamProto.java")]
            public sealed partial class Builder : com.google.protobuf.GeneratedMessage.Builder
            , com.google.protobuf.MessageOrBuilder, com.google.protobuf.MessageLiteOrBuilder, NcStreamProto.VariableOrBuilder
            {
                // The builder's presence mask has its own layout: setName uses 1, setDataType 2,
                // setUnsigned 16 and setEnumType 64. The message uses 4 and 16 for the last two.
                private int bitField0_;
                // Typed as object; setName stores a string here.
                private object name_
                ;

                private global::evvenor.nc2.stream.NcStreamProto.DataType dataType_;

                // Plain list used for shape while shapeBuilder_ is null. Once shapeBuilder_
                // exists, addShape sends new elements to it instead.
                [global::IKVM.Attributes.SignatureAttribute("Ljava/util/List<Lucar/nc2/stream/NcStreamProto$Dimension;>;")]
                private global::java.util.List shape_;

                [global::IKVM.Attributes.SignatureAttribute("Lcom/google/protobuf/RepeatedFieldBuilder<Lucar/nc2/stream/NcStreamProto$Dimension;Lucar/nc2/stream/NcStreamProto$Dimension$Builder;Lucar/nc2/stream/NcStreamProto$DimensionOrBuilder;>;")]
                private global::com.google.protobuf.RepeatedFieldBuilder shapeBuilder_;

                [global::IKVM.Attributes.SignatureAttribute("Ljava/util/List<Lucar/nc2/stream/NcStreamProto$Attribute;>;")]
                private global::java.util.List atts_;

                // Counterpart of shapeBuilder_ for attributes, with the same rule applied in
                // addAtts.
                [global::IKVM.Attributes.SignatureAttribute("Lcom/google/protobuf/RepeatedFieldBuilder<Lucar/nc2/stream/NcStreamProto$Attribute;Lucar/nc2/stream/NcStreamProto$Attribute$Builder;Lucar/nc2/stream/NcStreamProto$AttributeOrBuilder;>;")]
                private global::com.google.protobuf.RepeatedFieldBuilder attsBuilder_;

                private bool unsigned_;

                private global::com.google.protobuf.ByteString data_;

                private object enumType_
                ;

                // Boxed Integer values for the repeated index field.
                [global::IKVM.Attributes.SignatureAttribute("Ljava/util/List<Ljava/lang/Integer;>;")]
                private global::java.util.List dimIndex_;

                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                168, 178, 99, 139, 110, 103, 102})]
                public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder setName(string value)
                {
                    // Null is rejected with a NullPointerException before the bit is set, so a
                    // failed call leaves the builder unchanged.
                    if (value == null)
                    {
                        throw new global::java.lang.NullPointerException();
                    }

                    // Convert.ToInt32 of the constant yields 1, so this ORs bit 1 into the mask.
                    // The bit stays set when the name is later replaced.
                    this.bitField0_ |= System.Convert.ToInt32(1);
                    this.name_ = (object)value;
                    // Every setter here calls onChanged after writing, so the builder framework
                    // can pass the change on to any parent builder.
                    this.onChanged();
                    return this;
                }

                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                168, 207, 99, 139, 110, 103, 102})]
                public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder setDataType(global::evvenor.nc2.stream.NcStreamProto.DataType value)
                {
                    // Same null guard as setName: a null enum value throws before any state
                    // changes.
                    if (value == null)
                    {
                        throw new global::java.lang.NullPointerException();
                    }

                    this.bitField0_ |= System.Convert.ToInt32(2);
                    this.dataType_ = value;
                    this.onChanged();
                    return this;
                }

                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                156, 219, 99, 111, 103, 102})]
                public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder setUnsigned(bool value)
                {
                    // The bool passes through an int and back, so unsigned_ receives exactly the
                    // value given. Bit 16 is set either way, so setUnsigned(false) still marks the
                    // field present.
                    int temp0 = value ? 1 : 0;
                    this.bitField0_ |= System.Convert.ToInt32(16);
                    this.unsigned_ = (temp0 != 0);
                    this.onChanged();
                    return this;
                }

                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                170, 143, 99, 139, 111, 103, 102})]
                public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder setEnumType(string value)
                {
                    if (value == null)
                    {
                        throw new global::java.lang.NullPointerException();
                    }

                    // Bit 64 is the builder's enumType bit, while the message checks 16 for the
                    // same field.
                    this.bitField0_ |= System.Convert.ToInt32(64);
                    this.enumType_ = (object)value;
                    this.onChanged();
                    return this;
                }

                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                169, 54, 104, 102, 114, 136, 146})]
                public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder addShape(global::evvenor.nc2.stream.NcStreamProto.Dimension.Builder builderForValue)
                {
                    // Shapes have two storage modes. With no shapeBuilder_, the built Dimension is
                    // appended to shape_ after ensureShapeIsMutable runs; otherwise it goes to the
                    // RepeatedFieldBuilder.
                    if (this.shapeBuilder_ == null)
                    {
                        this.ensureShapeIsMutable();
                        // build() runs at call time, so the list receives the sub-builder's state
                        // as it is now. Later edits to builderForValue are not reflected.
                        this.shape_.add((object)builderForValue.build());
                        this.onChanged();
                    }
                    else
                    {
                        // This branch has no onChanged call, because RepeatedFieldBuilder signals
                        // changes to its parent itself.
                        this.shapeBuilder_.addMessage((com.google.protobuf.GeneratedMessage)builderForValue.build());
                    }

                    return this;
                }

                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                169, 240, 104, 102, 114, 136, 146})]
                public global::evvenor.nc2.stream.NcStreamProto.Variable.Builder addAtts(global::evvenor.nc2.stream.NcStreamProto.Attribute.Builder builderForValue)
                {
                    // Same two-mode logic as addShape, for attributes: the atts_ list when
                    // attsBuilder_ is null, the field builder otherwise.
                    if (this.attsBuilder_ == null)
                    {
                        this.ensureAttsIsMutable();
                        this.atts_.add((object)builderForValue.build());
                        this.onChanged();
                    }
                    else
                    {
                        // The element is built once at call time, as in addShape, so later changes
                        // to builderForValue are not seen.
                        this.attsBuilder_.addMessage((com.google.protobuf.GeneratedMessage)builderForValue.build());
                    }

                    return this;
                }
            }
        }
    }
}
