/*
 * Defines the Attribute message's builder forwarding members, the Attribute.Type enumeration, and
 * the read-only accessor interfaces for the Attribute, Directory and File protocol-buffer
 * messages. Calls made through the general protobuf Message, MessageLite, AbstractMessageLite and
 * MessageOrBuilder types land in the Builder's forwarding methods, and each of those returns the
 * result of the builder's own method of the matching name. Type holds seven constants, each
 * created once in the static constructor with the same ordinal, descriptor index and wire number,
 * and it converts between those numbers, names and protobuf descriptors. The interfaces pair each
 * has-method with a getter and expose repeated files and attributes by list, by index and by
 * count.
 */
namespace thredds.filesystem {
	using System.Runtime.CompilerServices;
	using global::System;
	
	
	public sealed partial class FileSystemProto : java.lang.Object {
		
		public sealed partial class Attribute : global::com.google.protobuf.GeneratedMessage, global::com.google.protobuf.MessageOrBuilder, global::com.google.protobuf.MessageLiteOrBuilder, FileSystemProto.AttributeOrBuilder {

			
			public sealed partial class Builder : global::com.google.protobuf.GeneratedMessage.Builder, global::com.google.protobuf.MessageOrBuilder, global::com.google.protobuf.MessageLiteOrBuilder, FileSystemProto.AttributeOrBuilder {
				
				
				/// <summary>
				/// Lets callers holding this builder as a Message.Builder merge another Message
				/// into it; the work is done by the builder's typed mergeFrom, and its result is
				/// returned unchanged, seen only through the wider return type.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.LineNumberTable(2219)]
				[global::IKVM.Attributes.NameSig("mergeFrom", "(Lcom.google.protobuf.Message;)Lcom.google.protobuf.Message$Builder;")]
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
				public new global::com.google.protobuf.Message.Builder __n6de6e4907d57b2d872625f2f(global::com.google.protobuf.Message x0) {
					return this.mergeFrom(x0);
				}
				
				/// <summary>
				/// Gives the typed clear a Message.Builder return type, so code written against the
				/// general protobuf interfaces can reset this builder without knowing its concrete
				/// class.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.LineNumberTable(2219)]
				[global::IKVM.Attributes.NameSig("clear", "()Lcom.google.protobuf.Message$Builder;")]
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
				public new global::com.google.protobuf.Message.Builder __ncf3599c2f6a0d24b1ef6a699() {
					return this.clear();
				}
				
				/// <summary>
				/// Parses fields from a CodedInputStream, using the extension registry to resolve
				/// extensions, by delegating to the typed overload; an IOException raised while
				/// reading passes straight through, as the Throws attribute declares.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.LineNumberTable(2219)]
				[global::IKVM.Attributes.NameSig("mergeFrom", "(Lcom.google.protobuf.CodedInputStream;Lcom.google.protobuf.ExtensionRegistryL" +
					"ite;)Lcom.google.protobuf.MessageLite$Builder;")]
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
				[global::IKVM.Attributes.Throws(new string[] {
					"java.io.IOException"})]
				public new global::com.google.protobuf.MessageLite.Builder __n6de6e4907d57b2d872625f2f(global::com.google.protobuf.CodedInputStream x0, global::com.google.protobuf.ExtensionRegistryLite x1) {
					return this.mergeFrom(x0, x1);
				}
				
				/// <summary>
				/// Copies this builder by delegating to the typed clone; only the static return
				/// type is narrowed to MessageLite.Builder.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.LineNumberTable(2219)]
				[global::IKVM.Attributes.NameSig("clone", "()Lcom.google.protobuf.MessageLite$Builder;")]
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
				public new global::com.google.protobuf.MessageLite.Builder __n5a29863c39811c002e3c2751() {
					return this.clone();
				}

				/// <summary>
				/// Under the protobuf builder contract, build refuses a message that is missing
				/// required fields, while buildPartial below returns it anyway; both return the
				/// typed result viewed as MessageLite.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.LineNumberTable(2219)]
				[global::IKVM.Attributes.NameSig("build", "()Lcom.google.protobuf.MessageLite;")]
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
				public new global::com.google.protobuf.MessageLite __n54dadc30d9a157bc2a2072c3() {
					return this.build();
				}
				
				/// <summary>
				/// Use this path when an incomplete message is acceptable, for example while
				/// assembling one in stages before a final check.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.LineNumberTable(2219)]
				[global::IKVM.Attributes.NameSig("buildPartial", "()Lcom.google.protobuf.MessageLite;")]
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
				public new global::com.google.protobuf.MessageLite __ne4c47f9d09c996befe36e085() {
					return this.buildPartial();
				}
				
				/// <summary>
				/// Same reset as the Message.Builder forwarder above, but typed for callers that
				/// only know MessageLite.Builder.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.LineNumberTable(2219)]
				[global::IKVM.Attributes.NameSig("clear", "()Lcom.google.protobuf.MessageLite$Builder;")]
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
				public new global::com.google.protobuf.MessageLite.Builder clearAsMessageLiteBuilder() {
					return this.clear();
				}
				
				/// <summary>
				/// Returns the builder's default Attribute instance as a MessageLite;
				/// MessageLiteOrBuilder.getDefaultInstanceForType at the end of the Builder routes
				/// through this method.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.LineNumberTable(2219)]
				[global::IKVM.Attributes.NameSig("getDefaultInstanceForType", "()Lcom.google.protobuf.MessageLite;")]
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
				public new global::com.google.protobuf.MessageLite __n9c734c7d9ca7f4af762bec1e() {
					return this.getDefaultInstanceForType();
				}
				
				/// <summary>
				/// Companion of the MessageLite forwarder, returning the same default instance
				/// typed as Message; the explicit MessageOrBuilder implementation below calls this
				/// one.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.LineNumberTable(2219)]
				[global::IKVM.Attributes.NameSig("getDefaultInstanceForType", "()Lcom.google.protobuf.Message;")]
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
				public new global::com.google.protobuf.Message getDefaultInstanceForTypeAsMessage() {
					return this.getDefaultInstanceForType();
				}
				
				/// <summary>
				/// Third view of the stream merge, for callers typed against
				/// AbstractMessageLite.Builder; it shares the same delegate and the same
				/// IOException behaviour as the MessageLite.Builder version.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.LineNumberTable(2219)]
				[global::IKVM.Attributes.NameSig("mergeFrom", "(Lcom.google.protobuf.CodedInputStream;Lcom.google.protobuf.ExtensionRegistryL" +
					"ite;)Lcom.google.protobuf.AbstractMessageLite$Builder;")]
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
				[global::IKVM.Attributes.Throws(new string[] {
					"java.io.IOException"})]
				public new global::com.google.protobuf.AbstractMessageLite.Builder mergeFromAsAbstractMessageLiteBuilder(global::com.google.protobuf.CodedInputStream x0, global::com.google.protobuf.ExtensionRegistryLite x1) {
					return this.mergeFrom(x0, x1);
				}
				
				/// <summary>
				/// Clone typed as AbstractMessageLite.Builder, so every level of the protobuf
				/// builder hierarchy receives a copy from the same typed clone.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.LineNumberTable(2219)]
				[global::IKVM.Attributes.NameSig("clone", "()Lcom.google.protobuf.AbstractMessageLite$Builder;")]
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
				public new global::com.google.protobuf.AbstractMessageLite.Builder cloneAsAbstractMessageLiteBuilder() {
					return this.clone();
				}
				
				/// <summary>
				/// Matches the java.lang.Object clone signature, which declares
				/// CloneNotSupportedException; the copy still comes from the builder's typed clone.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.LineNumberTable(2219)]
				[global::IKVM.Attributes.NameSig("clone", "()Ljava.lang.Object;")]
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
				[global::IKVM.Attributes.Throws(new string[] {
					"java.lang.CloneNotSupportedException"})]
				public new object cloneAsObject() {
					return this.clone();
				}
				
				/// <summary>
				/// Explicit interface implementations like this one are reached only through a
				/// MessageOrBuilder reference, and each forwards to the builder's public member of
				/// the same name.
				/// </summary>
				[global::IKVM.Attributes.HideFromJava]
				global::com.google.protobuf.Message com.google.protobuf.MessageOrBuilder.getDefaultInstanceForType() {
					return this.getDefaultInstanceForTypeAsMessage();
				}
				
				/// <summary>
				/// Inside an explicit interface implementation, this.getAllFields() binds to the
				/// class's own or inherited public method rather than back to this member, so the
				/// call does not recurse.
				/// </summary>
				[global::IKVM.Attributes.HideFromJava]
				global::java.util.Map com.google.protobuf.MessageOrBuilder.getAllFields() {
					return this.getAllFields();
				}
				
				/// <summary>
				/// Reflection-style presence check keyed by a field descriptor, forwarded unchanged
				/// to the builder's public hasField.
				/// </summary>
				[global::IKVM.Attributes.HideFromJava]
				bool com.google.protobuf.MessageOrBuilder.hasField(global::com.google.protobuf.Descriptors.FieldDescriptor field) {
					return this.hasField(field);
				}
				
				/// <summary>
				/// Returns the value held for the given descriptor, forwarded to the public
				/// getField; for a repeated field, use the count and indexed calls below.
				/// </summary>
				[global::IKVM.Attributes.HideFromJava]
				object com.google.protobuf.MessageOrBuilder.getField(global::com.google.protobuf.Descriptors.FieldDescriptor field) {
					return this.getField(field);
				}
				
				/// <summary>
				/// Element count for a repeated field; valid indexes for getRepeatedField run from
				/// zero to this count minus one.
				/// </summary>
				[global::IKVM.Attributes.HideFromJava]
				int com.google.protobuf.MessageOrBuilder.getRepeatedFieldCount(global::com.google.protobuf.Descriptors.FieldDescriptor field) {
					return this.getRepeatedFieldCount(field);
				}
				
				/// <summary>
				/// Fetches one element of a repeated field by position, forwarding both the
				/// descriptor and the index to the public method.
				/// </summary>
				[global::IKVM.Attributes.HideFromJava]
				object com.google.protobuf.MessageOrBuilder.getRepeatedField(global::com.google.protobuf.Descriptors.FieldDescriptor field, int index) {
					return this.getRepeatedField(field, index);
				}
				
				/// <summary>
				/// Exposes fields the parser read but could not match to a known field, forwarded
				/// to the public getUnknownFields.
				/// </summary>
				[global::IKVM.Attributes.HideFromJava]
				global::com.google.protobuf.UnknownFieldSet com.google.protobuf.MessageOrBuilder.getUnknownFields() {
					return this.getUnknownFields();
				}
				
				/// <summary>
				/// Routes the MessageLiteOrBuilder view through the MessageLite-typed forwarder
				/// above, so every route to the default instance ends at the same typed method.
				/// </summary>
				[global::IKVM.Attributes.HideFromJava]
				global::com.google.protobuf.MessageLite com.google.protobuf.MessageLiteOrBuilder.getDefaultInstanceForType() {
					return this.__n9c734c7d9ca7f4af762bec1e();
				}
			}
			
			/// <summary>
			/// Java-style enumeration of the seven attribute value kinds, extending java.lang.Enum
			/// and implementing the protobuf enum interfaces, so each constant carries a name, an
			/// ordinal, a descriptor index and a wire number.
			/// </summary>
			[Serializable()]
			[global::IKVM.Attributes.SourceFile("FileSystemProto.java")]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			[global::IKVM.Attributes.Implements(new string[] {
				"com.google.protobuf.ProtocolMessageEnum"})]
			[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lthredds/filesystem/FileSystemProto$Attribute$Type;>;Lcom/google/protobuf/" +
				"ProtocolMessageEnum;")]
			public sealed class Type : global::java.lang.Enum, global::com.google.protobuf.Internal.EnumLite, global::com.google.protobuf.ProtocolMessageEnum
			{

				// Each constant field is assigned exactly once in the static constructor, and
				// those same instances fill both the enumValues array and the VALUES array.
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
				public static FileSystemProto.Attribute.Type STRING;
				
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
				public static FileSystemProto.Attribute.Type BYTE;
				
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
				public static FileSystemProto.Attribute.Type SHORT;
				
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
				public static FileSystemProto.Attribute.Type INT;
				
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
				public static FileSystemProto.Attribute.Type LONG;
				
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
				public static FileSystemProto.Attribute.Type FLOAT;
				
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
				public static FileSystemProto.Attribute.Type DOUBLE;
				
				// Wire numbers as compile-time constants, usable in switch labels; each equals the
				// value argument given to its constant's constructor and the number valueOf(int)
				// maps back to that constant.
				public const int STRING_VALUE = 0;

				public const int BYTE_VALUE = 1;

				public const int SHORT_VALUE = 2;

				public const int INT_VALUE = 3;

				public const int LONG_VALUE = 4;

				public const int FLOAT_VALUE = 5;

				public const int DOUBLE_VALUE = 6;

				// Handed out by internalGetValueMap; set during static initialization to an
				// AttributeTypeValueMap instance.
				[global::IKVM.Attributes.Signature("Lcom/google/protobuf/Internal$EnumLiteMap<Lthredds/filesystem/FileSystemProto$Attribute$" +
					"Type;>;")]
				private static global::com.google.protobuf.Internal.EnumLiteMap internalValueMap;

				// Indexed by descriptor position in valueOf(EnumValueDescriptor); it is never
				// returned to callers, so it is read directly without copying.
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
				private static FileSystemProto.Attribute.Type[] VALUES;
				
				// Position of this constant in the enum descriptor's value list, which
				// getValueDescriptor uses to look up its descriptor.
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
				private int index;
				
				// Wire number returned by getNumber; for every constant here it equals both the
				// ordinal and the index.
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
				private int value;
				
				// The body is empty; calling it is enough to make sure the static constructor has
				// run, because any call to a static method triggers type initialization first.
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.Runtime.CompilerServices.SpecialName]
				public static void ensureLoaded() {
				}
				
				// Backing array for values(); it is cloned on each call so that callers cannot
				// reorder or overwrite the shared constants.
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
				private static FileSystemProto.Attribute.Type[] enumValues;
				
				public int getNumber() {
					return this.value;
				}
				
				// Maps a wire number to its constant and returns null for any number outside 0 to
				// 6, so callers must check for null; for example, 3 gives INT while 7 or -1 gives
				// null.
				public static FileSystemProto.Attribute.Type valueOf(int value) {
					switch (value) {
						case 0:
							return STRING;
						case 1:
							return BYTE;
						case 2:
							return SHORT;
						case 3:
							return INT;
						case 4:
							return LONG;
						case 5:
							return FLOAT;
						case 6:
							return DOUBLE;
						default:
							return null;
					}
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
				[global::IKVM.Attributes.LineNumberTable(1968)]
				public static global::com.google.protobuf.Descriptors.EnumDescriptor getDescriptor() {
					// Takes the first enum type nested in the Attribute message's descriptor; the
					// lookup depends on Type being the first enum declared inside Attribute.
					return (global::com.google.protobuf.Descriptors.EnumDescriptor)FileSystemProto.Attribute.getDescriptor().getEnumTypes().get(0);
				}
				
				// Name and ordinal go to java.lang.Enum, while index and value are kept here;
				// every call in the static constructor passes the same number for ordinal, index
				// and value.
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.Signature("(II)V")]
				[global::IKVM.Attributes.LineNumberTable(new byte[] {
					167, 81, 106, 103, 104})]
				private Type(string name, int ordinal, int index, int value) : base(name, ordinal) {
					this.index = index;
					this.value = value;
					global::System.GC.KeepAlive(this);
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTable(1911)]
				public static FileSystemProto.Attribute.Type[] values() {
					// A fresh copy on each call, so changing the returned array leaves enumValues
					// intact.
					return (FileSystemProto.Attribute.Type[])enumValues.Clone();
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTable(1911)]
				public static FileSystemProto.Attribute.Type valueOf(string name) {
					// Looks up a constant by its exact, case-sensitive name through
					// java.lang.Enum.valueOf; for example, "INT" gives INT, while "int" or an
					// unknown name raises IllegalArgumentException instead of returning null.
					return (FileSystemProto.Attribute.Type)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<FileSystemProto.Attribute.Type>.Value, name);
				}
				
				[global::IKVM.Attributes.Signature("()Lcom/google/protobuf/Internal$EnumLiteMap<Lthredds/filesystem/FileSystemProto$Attribute$" +
					"Type;>;")]
				public static global::com.google.protobuf.Internal.EnumLiteMap internalGetValueMap() {
					return internalValueMap;
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTable(1960)]
				public global::com.google.protobuf.Descriptors.EnumValueDescriptor getValueDescriptor() {
					// Resolves this constant's descriptor by its stored index; for example, FLOAT
					// has index 5 and gets the sixth value descriptor.
					return (global::com.google.protobuf.Descriptors.EnumValueDescriptor)getDescriptor().getValues().get(this.index);
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTable(1964)]
				public global::com.google.protobuf.Descriptors.EnumDescriptor getDescriptorForType() {
					return getDescriptor();
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTable(new byte[] {
					167, 71, 109, 176})]
				public static FileSystemProto.Attribute.Type valueOf(global::com.google.protobuf.Descriptors.EnumValueDescriptor desc) {
					// Reference comparison: a descriptor that belongs to any other enum type is
					// rejected before its index is used, so an index can never be read against the
					// wrong table.
					if ((object)desc.getType() != (object)getDescriptor()) {
						throw new global::java.lang.IllegalArgumentException("EnumValueDescriptor is not for this type.");
					}
					// The descriptor's position picks the constant directly; an index of 4 gives
					// LONG, because VALUES lists the constants in declaration order.
					return VALUES[desc.getIndex()];
				}
				
				[global::IKVM.Attributes.LineNumberTable(new byte[] {
					167, 7, 114, 114, 114, 114, 114, 114, 242, 56, 255, 36, 104, 234, 84})]
				static Type() {
					STRING = new FileSystemProto.Attribute.Type("STRING", 0, 0, 0);
					BYTE = new FileSystemProto.Attribute.Type("BYTE", 1, 1, 1);
					SHORT = new FileSystemProto.Attribute.Type("SHORT", 2, 2, 2);
					INT = new FileSystemProto.Attribute.Type("INT", 3, 3, 3);
					LONG = new FileSystemProto.Attribute.Type("LONG", 4, 4, 4);
					FLOAT = new FileSystemProto.Attribute.Type("FLOAT", 5, 5, 5);
					DOUBLE = new FileSystemProto.Attribute.Type("DOUBLE", 6, 6, 6);
					enumValues = new FileSystemProto.Attribute.Type[] { STRING, BYTE, SHORT, INT, LONG, FLOAT, DOUBLE };
					internalValueMap = new AttributeTypeValueMap();
					VALUES = new FileSystemProto.Attribute.Type[] { STRING, BYTE, SHORT, INT, LONG, FLOAT, DOUBLE };
				}
				
				// A .NET enum that mirrors the constants with the same numeric values, for .NET
				// callers that want a native enum instead of the class instances.
				[Serializable()]
				[global::IKVM.Attributes.HideFromJava()]
				public enum __Enum
				{
					STRING = 0,
					BYTE = 1,
					SHORT = 2,
					INT = 3,
					LONG = 4,
					FLOAT = 5,
					DOUBLE = 6,
				}
			}
		}
		
		
		/// <summary>
		/// Read-only view shared by the Attribute message and its builder; each optional field has
		/// a has-method for presence and a getter for its value.
		/// </summary>
		[global::IKVM.Attributes.SourceFile("FileSystemProto.java")]
		[global::IKVM.Attributes.Implements(new string[] {
			"com.google.protobuf.MessageOrBuilder"})]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Abstract | global::IKVM.Attributes.Modifiers.Interface)]
		public interface AttributeOrBuilder : global::com.google.protobuf.MessageOrBuilder, global::com.google.protobuf.MessageLiteOrBuilder {
			
			bool hasName();
			
			string getName();
			
			bool hasType();
			
			// Returns the Type constant stored for this attribute, whose wire number follows the
			// STRING_VALUE through DOUBLE_VALUE numbering.
			FileSystemProto.Attribute.Type getType();
			
			bool hasLen();
			
			int getLen();
			
			bool hasData();
			
			// Raw attribute bytes as an immutable protobuf ByteString.
			global::com.google.protobuf.ByteString getData();
		}
		
		
		/// <summary>
		/// Read-only view of a directory: path, modification time, and repeated File and Attribute
		/// entries, each available as a whole list, by index or by count.
		/// </summary>
		[global::IKVM.Attributes.SourceFile("FileSystemProto.java")]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Abstract | global::IKVM.Attributes.Modifiers.Interface)]
		[global::IKVM.Attributes.Implements(new string[] {
			"com.google.protobuf.MessageOrBuilder"})]
		public interface DirectoryOrBuilder : global::com.google.protobuf.MessageOrBuilder, global::com.google.protobuf.MessageLiteOrBuilder {
			
			bool hasPath();
			
			string getPath();
			
			bool hasLastModified();
			
			long getLastModified();
			
			// The signature attribute fixes the element type to File; getFiles(i) and
			// getFilesCount cover the same entries one at a time.
			[global::IKVM.Attributes.Signature("()Ljava/util/List<Lthredds/filesystem/FileSystemProto$File;>;")]
			global::java.util.List getFilesList();

			FileSystemProto.File getFiles(int i);
			
			int getFilesCount();
			
			// Elements are typed as FileOrBuilder, so the list may hold either built messages or
			// live builders, as the covariant signature allows.
			[global::IKVM.Attributes.Signature("()Ljava/util/List<+Lthredds/filesystem/FileSystemProto$FileOrBuilder;>;")]
			global::java.util.List getFilesOrBuilderList();

			FileSystemProto.FileOrBuilder getFilesOrBuilder(int i);
			
			// Attribute entries attached to the directory, with the same list, index and count
			// triple used for files.
			[global::IKVM.Attributes.Signature("()Ljava/util/List<Lthredds/filesystem/FileSystemProto$Attribute;>;")]
			global::java.util.List getAttsList();
			
			FileSystemProto.Attribute getAtts(int i);
			
			int getAttsCount();
			
			[global::IKVM.Attributes.Signature("()Ljava/util/List<+Lthredds/filesystem/FileSystemProto$AttributeOrBuilder;>;")]
			global::java.util.List getAttsOrBuilderList();

			FileSystemProto.AttributeOrBuilder getAttsOrBuilder(int i);
		}
		
		/// <summary>
		/// Read-only view of a single file entry: name, modification time, length, a directory flag
		/// and repeated attributes, each optional scalar paired with a has-method.
		/// </summary>
		[global::IKVM.Attributes.Implements(new string[] {
			"com.google.protobuf.MessageOrBuilder"})]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Abstract | global::IKVM.Attributes.Modifiers.Interface)]
		[global::IKVM.Attributes.SourceFile("FileSystemProto.java")]
		public interface FileOrBuilder : global::com.google.protobuf.MessageOrBuilder, global::com.google.protobuf.MessageLiteOrBuilder {
			
			bool hasName();
			
			string getName();
			
			bool hasLastModified();
			
			long getLastModified();
			
			bool hasLength();
			
			long getLength();
			
			// getIsDirectory gives the stored flag; hasIsDirectory tells whether it was set at
			// all, which a plain false cannot show.
			bool hasIsDirectory();
			
			bool getIsDirectory();
			
			// Same attribute list, index and count accessors as the directory view, so code that
			// reads attributes can treat both kinds of entry alike.
			[global::IKVM.Attributes.Signature("()Ljava/util/List<Lthredds/filesystem/FileSystemProto$Attribute;>;")]
			global::java.util.List getAttsList();
			
			FileSystemProto.Attribute getAtts(int i);
			
			int getAttsCount();
			
			[global::IKVM.Attributes.Signature("()Ljava/util/List<+Lthredds/filesystem/FileSystemProto$AttributeOrBuilder;>;")]
			global::java.util.List getAttsOrBuilderList();
			
			FileSystemProto.AttributeOrBuilder getAttsOrBuilder(int i);
		}
	}
}
