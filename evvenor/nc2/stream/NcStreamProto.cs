/*
 * Holds the Error protobuf message, whose one field is a required string named message, plus its
 * Builder. A Builder keeps a presence bit and a value that is either a string or a ByteString, and
 * buildPartial copies both into a new Error through the static setters setMessageField and
 * setBitField. Parsing runs parseFrom, then Builder.mergeFrom reading tags, then buildParsedOf and
 * buildParsed, which rejects input that never set message. The many small overloads forward to the
 * typed methods so the message and builder can be used through the base protobuf types and
 * interfaces.
 */
using System;

namespace evvenor.nc2.stream
{
	public sealed partial class NcStreamProto : java.lang.Object
	{
		public sealed partial class Error : com.google.protobuf.GeneratedMessage, com.google.protobuf.MessageOrBuilder, com.google.protobuf.MessageLiteOrBuilder, global::evvenor.nc2.stream.NcStreamProto.ErrorOrBuilder
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[] {
				"java.io.IOException"})]
			public static global::evvenor.nc2.stream.NcStreamProto.Error parseFrom(com.google.protobuf.CodedInputStream input)
			{
				// Cast through the base builder type so the one-argument mergeFrom of
				// AbstractMessage.Builder is called; it reads the stream and returns the same
				// builder, which buildParsedOf then checks and builds. An input with no tag 10
				// ends here with an InvalidProtocolBufferException, because message is required.
				return global::evvenor.nc2.stream.NcStreamProto.Error.Builder.buildParsedOf((global::evvenor.nc2.stream.NcStreamProto.Error.Builder)(object)((com.google.protobuf.AbstractMessage.Builder)newBuilder()).mergeFrom(input));
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[] {
				"java.io.IOException"})]
			public static global::evvenor.nc2.stream.NcStreamProto.Error parseFrom(com.google.protobuf.CodedInputStream input, com.google.protobuf.ExtensionRegistryLite extensionRegistry)
			{
				// Same path as the overload above, but the registry goes straight to this
				// Builder's own mergeFrom, which passes it on to parseUnknownField for each tag it
				// does not recognise.
				return global::evvenor.nc2.stream.NcStreamProto.Error.Builder.buildParsedOf(newBuilder().mergeFrom(input, extensionRegistry));
			}
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Protected | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.NameSig("newBuilderForType", "(Lcom" +
				".google.protobuf.GeneratedMessage$BuilderParent;)Lcom.google.protobuf.Message$" +
				"Builder;")]
			protected internal new com.google.protobuf.Message.Builder __n19d7ef6c9e27195ab72dcbd4(com.google.protobuf.GeneratedMessage.BuilderParent parent)
			{
				// Forwards to the typed newBuilderForType(parent) so callers that know only the
				// base Message.Builder return type reach the same builder.
				return newBuilderForType(parent);
			}
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.NameSig("toBuilder", "()Lcom.google.protobuf.Message$Builder;")]
			public new com.google.protobuf.Message.Builder __n6d8585a04abcb6470d26aa06()
			{
				// Returns the typed toBuilder result under the Message.Builder return type; no
				// state is copied here beyond what toBuilder does.
				return toBuilder();
			}
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.NameSig("newBuilderForType", "()Lco" +
				"m.google.protobuf.Message$Builder;")]
			public new com.google.protobuf.Message.Builder __n19d7ef6c9e27195ab72dcbd4()
			{
				// Forwards to the parameterless newBuilderForType so the base return type gets the
				// same fresh builder.
				return newBuilderForType();
			}
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.NameSig("toBuilder", "()Lcom.google" +
				".protobuf.MessageLite$Builder;")]
			public new com.google.protobuf.MessageLite.Builder toBuilderAsMessageLiteBuilder()
			{
				// Same toBuilder call, seen through the MessageLite.Builder return type.
				return toBuilder();
			}
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.NameSig("newBuilderForType", "()Lcom" +
				".google.protobuf.MessageLite$Builder;")]
			public new com.google.protobuf.MessageLite.Builder newBuilderForTypeAsMessageLiteBuilder()
			{
				// Same newBuilderForType call, seen through the MessageLite.Builder return type.
				return newBuilderForType();
			}
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.NameSig("getDefaultInstanceForType", 
				"()Lcom.google.protobuf.MessageLite;")]
			public new com.google.protobuf.MessageLite __n9c734c7d9ca7f4af762bec1e()
			{
				// Returns the shared default instance created in the static constructor, typed as
				// MessageLite.
				return getDefaultInstanceForType();
			}
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.NameSig("getDefaultInstanceForType", 
				"()Lcom.google.protobuf.Message;")]
			public new com.google.protobuf.Message getDefaultInstanceForTypeAsMessage()
			{
				// Returns the same default instance, typed as Message.
				return getDefaultInstanceForType();
			}
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal static bool useFieldBuilders()
			{
				// Reads the library-wide flag each time instead of caching it, so a change to
				// alwaysUseFieldBuilders is seen by builders created afterwards.
				return global::com.google.protobuf.GeneratedMessage.alwaysUseFieldBuilders;
			}
			
			/// <summary>
			/// The second parameter only gives this constructor a distinct signature for
			/// Builder.buildPartial, which passes null; it is ignored and the work is done by the
			/// one-argument constructor.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			internal Error(global::evvenor.nc2.stream.NcStreamProto.Error.Builder builder, global::NcStreamDescriptorAssigner unused)
				: this(builder)
			{
			}
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal static object setMessageField(global::evvenor.nc2.stream.NcStreamProto.Error message, object value)
			{
				// Lets Builder.buildPartial write the private field of a new Error; the value may
				// be a string or a ByteString, and is stored as it is.
				message.message_ = value;
				// Returns the stored value so the call can be used as an expression, as the setter
				// pattern here does.
				return value;
			}
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal static int setBitField(global::evvenor.nc2.stream.NcStreamProto.Error message, int value)
			{
				// Stores the presence bits worked out in buildPartial; bit 1 set means message was
				// given.
				message.bitField0_ = value;
				return value;
			}
			
			/// <summary>
			/// Builds the one default instance when the type is first used; getDefaultInstance,
			/// clearMessage and the short-cut in Builder.mergeFrom(Error) all rely on it.
			/// </summary>
			static Error()
			{
				// Built through the boolean constructor, not a Builder, so no builder state or
				// presence bits are involved.
				defaultInstance = new global::evvenor.nc2.stream.NcStreamProto.Error(true);
				// Sets the field defaults on the shared instance; clearMessage later copies its
				// message from here.
				defaultInstance.initFields();
			}
			
			[global::IKVM.Attributes.HideFromJavaAttribute]
			global::com.google.protobuf.Message com.google.protobuf.MessageOrBuilder.getDefaultInstanceForType()
			{
				// Explicit interface forms from here on let the message satisfy MessageOrBuilder
				// and MessageLiteOrBuilder; each one just calls the public method of the same
				// name.
				return getDefaultInstanceForType();
			}
			
			[global::IKVM.Attributes.HideFromJavaAttribute]
			global::com.google.protobuf.Descriptors.Descriptor com.google.protobuf.MessageOrBuilder.getDescriptorForType()
			{
				// Gives back the Error descriptor, which the reflective field calls below use.
				return getDescriptorForType();
			}
			
			[global::IKVM.Attributes.HideFromJavaAttribute]
			global::java.util.Map com.google.protobuf.MessageOrBuilder.getAllFields()
			{
				return getAllFields();
			}
			
			[global::IKVM.Attributes.HideFromJavaAttribute]
			bool com.google.protobuf.MessageOrBuilder.hasField(com.google.protobuf.Descriptors.FieldDescriptor field)
			{
				// Reflective presence check, answered through the field accessor table, not
				// through bitField0_ directly.
				return hasField(field);
			}
			
			[global::IKVM.Attributes.HideFromJavaAttribute]
			object com.google.protobuf.MessageOrBuilder.getField(com.google.protobuf.Descriptors.FieldDescriptor field)
			{
				return getField(field);
			}
			
			[global::IKVM.Attributes.HideFromJavaAttribute]
			int com.google.protobuf.MessageOrBuilder.getRepeatedFieldCount(com.google.protobuf.Descriptors.FieldDescriptor field)
			{
				// Error has no repeated field, but the interface still needs this entry point.
				return getRepeatedFieldCount(field);
			}
			
			[global::IKVM.Attributes.HideFromJavaAttribute]
			object com.google.protobuf.MessageOrBuilder.getRepeatedField(com.google.protobuf.Descriptors.FieldDescriptor field, int index)
			{
				return getRepeatedField(field, index);
			}
			
			[global::IKVM.Attributes.HideFromJavaAttribute]
			global::com.google.protobuf.UnknownFieldSet com.google.protobuf.MessageOrBuilder.getUnknownFields()
			{
				// Returns the fields kept from parsing that had tags other than 10.
				return getUnknownFields();
			}
			
			[global::IKVM.Attributes.HideFromJavaAttribute]
			global::com.google.protobuf.MessageLite com.google.protobuf.MessageLiteOrBuilder.getDefaultInstanceForType()
			{
				return getDefaultInstanceForType();
			}
			
			/// <summary>
			/// Supports .NET runtime serialization by handing info and context to the base class.
			/// </summary>
			[global::IKVM.Attributes.HideFromJavaAttribute]
			protected Error(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
				: base(info, context)
			{
			}
			
			[global::IKVM.Attributes.SourceFile("NcStreamProto.java")]
			[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static)]
			[global::IKVM.Attributes.Signature("Lcom/google/protobuf/GeneratedMessage$Builder<Lucar/nc2/stream/NcStrea" +
				"mProto$Error$Builder;>;Lucar/nc2/stream/NcStreamProto$ErrorOrBuilder;")]
			[global::IKVM.Attributes.ImplementsAttribute(new string[]{"evvenor.nc2.stream.NcStreamProto$ErrorOrBuilder"})]
			public sealed partial class Builder : com.google.protobuf.GeneratedMessage.Builder, com.google.protobuf.MessageOrBuilder, com.google.protobuf.MessageLiteOrBuilder, global::evvenor.nc2.stream.NcStreamProto.ErrorOrBuilder
			{
				// Presence bits; bit 1 (value 1) is set when message has been given, whether by
				// setMessage or by parsing tag 10.
				private int bitField0_;
				
				// Holds either a string, from setMessage or a getMessage conversion, or a
				// ByteString read off the wire; getMessage turns the second into the first on
				// first read.
				private object message_;
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public new global::evvenor.nc2.stream.NcStreamProto.Error.Builder setMessage(string value)
				{
					// A null string is rejected before any state changes, so a failed call leaves
					// the presence bit and value as they were.
					if (value == null) {
						// __n350b49d78442d68bfb57f494 is called first, and then the
						// NullPointerException is thrown.
						java.lang.Throwable.__n350b49d78442d68bfb57f494();
						throw new java.lang.NullPointerException();
					}
					// Marks the field present; build and isInitialized depend on this bit, not on
					// whether the string is empty, so setMessage("") still counts as set.
					bitField0_ |= 1;
					message_ = value;
					// Tells the base builder that state changed.
					onChanged();
					return this;
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public new global::evvenor.nc2.stream.NcStreamProto.Error build()
				{
					// buildPartial makes the Error without any checks; the required-field check
					// comes after, so a builder with no message fails here with an
					// uninitialized-message exception.
					global::evvenor.nc2.stream.NcStreamProto.Error result = buildPartial();
					if (!result.isInitialized()) {
						throw java.lang.Throwable.__nb13fd5996ee5e4f6b5d3ea20((global::System.Exception)com.google.protobuf.AbstractMessage.Builder.newUninitializedMessageException((com.google.protobuf.Message)result));
					}
					return result;
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.Throws(new string[] {
					"com.google.protobuf.InvalidProtocolBufferException"})]
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
				internal static global::evvenor.nc2.stream.NcStreamProto.Error buildParsedOf(global::evvenor.nc2.stream.NcStreamProto.Error.Builder builder)
				{
					// Static access point that lets Error.parseFrom reach the private buildParsed.
					return builder.buildParsed();
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.Throws(new string[] {
					"java.io.IOException"})]
				public new global::evvenor.nc2.stream.NcStreamProto.Error.Builder mergeFrom(com.google.protobuf.CodedInputStream input, com.google.protobuf.ExtensionRegistryLite extensionRegistry)
				{
					// Starts from the unknown fields already held, so repeated merges add to them
					// rather than replacing them.
					com.google.protobuf.UnknownFieldSet.Builder unknownFields = com.google.protobuf.UnknownFieldSet.newBuilder(getUnknownFields());
					while (true) {
						// A tag of 0 means the end of input, and the loop stops.
						int tag = input.readTag();
						if (tag == 0) {
							break;
						}
						// Tag 10 is field 1 with the length-delimited wire type, (1 << 3) | 2; the
						// bytes are kept raw and only decoded to a string when getMessage asks for
						// it.
						if (tag == 10) {
							bitField0_ |= 1;
							// If tag 10 appears more than once, the last value read replaces the
							// earlier ones.
							message_ = input.readBytes();
						}
						else if (!parseUnknownField(input, unknownFields, extensionRegistry, tag)) {
							break;
						}
					}
					// The collected unknown fields are stored even when the loop ended early, so
					// nothing already read is lost.
					setUnknownFields(unknownFields.build());
					onChanged();
					return this;
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
				internal static global::evvenor.nc2.stream.NcStreamProto.Error.Builder createBuilder()
				{
					// Static access point to the private create factory.
					return create();
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public new global::evvenor.nc2.stream.NcStreamProto.Error.Builder mergeFrom(global::evvenor.nc2.stream.NcStreamProto.Error other)
				{
					// A reference check against the shared default instance skips the work, since
					// that instance carries no set field.
					if ((global::System.Object)other == (global::System.Object)global::evvenor.nc2.stream.NcStreamProto.Error.getDefaultInstance()) {
						return this;
					}
					// Only a message present in other overwrites this builder's value; if other
					// lacks it, the current value and bit stay.
					if (other.hasMessage()) {
						// Goes through the public setter, so the value becomes a string here even
						// if other held a ByteString, and the null check also runs.
						setMessage(other.getMessage());
					}
					// Unknown fields are merged, not replaced, so both sides' unknown data are
					// kept.
					mergeUnknownFields(other.getUnknownFields());
					return this;
				}
				
				// The ignored second parameter only gives this overload its own signature, and it
				// forwards to the private parent-taking constructor.
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
				internal Builder(com.google.protobuf.GeneratedMessage.BuilderParent @parent, global::NcStreamDescriptorAssigner unused)
					: this(@parent)
				{
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				private Builder(com.google.protobuf.GeneratedMessage.BuilderParent @parent)
					: base(@parent)
				{
					// The initial value is an empty string with the presence bit clear, so
					// getMessage returns "" while hasMessage is false.
					message_ = "";
					maybeForceBuilderInitialization();
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				private static global::evvenor.nc2.stream.NcStreamProto.Error.Builder create()
				{
					// Uses the parameterless constructor, so the builder starts with no parent.
					return new global::evvenor.nc2.stream.NcStreamProto.Error.Builder();
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.Throws(new string[] {
					"com.google.protobuf.InvalidProtocolBufferException"})]
				private global::evvenor.nc2.stream.NcStreamProto.Error buildParsed()
				{
					// Same as build, except the failure surfaces as an
					// InvalidProtocolBufferException, which parsing callers expect, instead of the
					// plain uninitialized-message exception.
					global::evvenor.nc2.stream.NcStreamProto.Error result = buildPartial();
					if (!result.isInitialized()) {
						// The uninitialized-message exception is converted with
						// asInvalidProtocolBufferException and then passed to
						// __nb13fd5996ee5e4f6b5d3ea20, whose result is thrown.
						throw java.lang.Throwable.__nb13fd5996ee5e4f6b5d3ea20((global::System.Exception)com.google.protobuf.AbstractMessage.Builder.newUninitializedMessageException((com.google.protobuf.Message)result).asInvalidProtocolBufferException());
					}
					return result;
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				private void maybeForceBuilderInitialization()
				{
					if (global::evvenor.nc2.stream.NcStreamProto.Error.useFieldBuilders()) {
					}
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				private Builder()
				{
					// Same defaults as the parent-taking constructor: an empty string and bit 1
					// clear.
					message_ = "";
					maybeForceBuilderInitialization();
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Error buildPartial()
				{
					// Passing null picks the constructor that takes this builder; the second
					// argument only tells the overloads apart.
					global::evvenor.nc2.stream.NcStreamProto.Error result = new global::evvenor.nc2.stream.NcStreamProto.Error(this, (global::NcStreamDescriptorAssigner)null);
					// Only bit 1 is carried over from the builder's bits; for example bitField0_ =
					// 1 gives to_bitField0_ = 1, and bitField0_ = 0 gives 0.
					int from_bitField0_ = bitField0_;
					int to_bitField0_ = 0;
					if ((@from_bitField0_ & 1) == 1)
					{
						to_bitField0_ |= 1;
					}
					// The value is copied even when the bit is clear, so an unset message still
					// reads as the builder's current value, usually "".
					global::evvenor.nc2.stream.NcStreamProto.Error.setMessageField(result, message_);
					// The builder is left as it was, so later setters change only the builder and
					// not the returned Error.
					global::evvenor.nc2.stream.NcStreamProto.Error.setBitField(result, to_bitField0_);
					onBuilt();
					return result;
				}
				
				// Looks only at bit 1, not at the stored value.
				public bool hasMessage()
				{
					return (bitField0_ & 1) == 1;
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public new global::evvenor.nc2.stream.NcStreamProto.Error.Builder clear()
				{
					// Clears base builder state such as unknown fields first, then resets the
					// field to an empty string and clears bit 1, leaving other bits as they are.
					base.clear();
					message_ = "";
					bitField0_ = bitField0_ & ~1;
					return this;
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public new global::evvenor.nc2.stream.NcStreamProto.Error.Builder clone()
				{
					// The copy goes through a built message and mergeFrom(Error), so it includes
					// unknown fields and works even when message is unset, because buildPartial
					// skips the required-field check.
					return create().mergeFrom(buildPartial());
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public new global::evvenor.nc2.stream.NcStreamProto.Error.Builder mergeFrom(com.google.protobuf.Message other)
				{
					// An Error goes to the field-by-field merge above; any other message type
					// falls back to the base class's reflective merge.
					if ((object)other is global::evvenor.nc2.stream.NcStreamProto.Error) {
						return mergeFrom((global::evvenor.nc2.stream.NcStreamProto.Error) (object) other);
					}
					base.mergeFrom(other);
					return this;
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public new global::evvenor.nc2.stream.NcStreamProto.Error getDefaultInstanceForType()
				{
					return global::evvenor.nc2.stream.NcStreamProto.Error.getDefaultInstance();
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
				public static com.google.protobuf.Descriptors.Descriptor getDescriptor()
				{
					// Fetched from the outer NcStreamProto class each time, not stored on the
					// builder.
					return global::evvenor.nc2.stream.NcStreamProto.getErrorDescriptor();
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				protected internal override com.google.protobuf.GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable()
				{
					// The accessor table links descriptor fields to this builder's methods for the
					// reflective getField and hasField calls.
					return global::evvenor.nc2.stream.NcStreamProto.getErrorFieldAccessorTable();
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public override com.google.protobuf.Descriptors.Descriptor getDescriptorForType()
				{
					return global::evvenor.nc2.stream.NcStreamProto.Error.getDescriptor();
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public sealed override bool isInitialized()
				{
					// message is required, so a builder without bit 1 set fails build and
					// buildParsed.
					if (!hasMessage()) {
						return false;
					}
					return true;
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public string getMessage()
				{
					// Read once into a local, so the type test and the cast act on the same
					// object.
					object @ref = message_;
					if (!(@ref is string)) {
						// The value came from the wire as bytes; it is decoded as UTF-8 and the
						// string is stored back, so later calls skip the decoding.
						string s = ((com.google.protobuf.ByteString) @ref).toStringUtf8();
						message_ = s;
						return s;
					}
					return (string) @ref;
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public global::evvenor.nc2.stream.NcStreamProto.Error.Builder clearMessage()
				{
					bitField0_ &= ~1;
					// Takes its value from the shared default instance instead of using ""
					// directly, so the cleared value always matches whatever initFields put there.
					message_ = (global::evvenor.nc2.stream.NcStreamProto.Error.getDefaultInstance()).getMessage();
					onChanged();
					return this;
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal void setMessage(com.google.protobuf.ByteString value)
				{
					// Byte form of the setter: it stores the ByteString as it is, leaving decoding
					// to getMessage, and it does not check for null as the string overload does.
					bitField0_ |= 1;
					message_ = value;
					onChanged();
				}
				
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.NameSig("clear", "()Lcom.google.protobuf.GeneratedMessage$Builder;")]
				public new com.google.protobuf.GeneratedMessage.Builder __ncf3599c2f6a0d24b1ef6a699()
				{
					// Forwards to the typed clear under the GeneratedMessage.Builder return type.
					return clear();
				}
				
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.NameSig("clone", "()Lcom.google.protobuf.GeneratedMessage$Builder;")]
				public new com.google.protobuf.GeneratedMessage.Builder __n5a29863c39811c002e3c2751()
				{
					// Forwards to the typed clone, so the copy is built through buildPartial and
					// merged into a new builder.
					return clone();
				}
				
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.NameSig("mergeFrom", "(Lcom.google.protobuf.CodedInputStream;Lc" +
					"om.google.protobuf.ExtensionRegistryLite;)Lcom.google.protobuf.AbstractMess" +
					"age$Builder;")]
				[global::IKVM.Attributes.Throws(new string[] {
					"java.io.IOException"})]
				public new com.google.protobuf.AbstractMessage.Builder __n6de6e4907d57b2d872625f2f(com.google.protobuf.CodedInputStream input, com.google.protobuf.ExtensionRegistryLite extensionRegistry)
				{
					// Lets callers that hold an AbstractMessage.Builder reach the tag-reading
					// merge; Error.parseFrom's one-argument path arrives here through the base
					// class.
					return mergeFrom(input, extensionRegistry);
				}
				
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.NameSig("mergeFrom", "(Lcom.google.protobuf.Message;)Lcom.googl" +
					"e.protobuf.AbstractMessage$Builder;")]
				public new com.google.protobuf.AbstractMessage.Builder __n6de6e4907d57b2d872625f2f(com.google.protobuf.Message other)
				{
					// Forwards to the type-checking merge, so an Error argument still takes the
					// field-by-field path.
					return mergeFrom(other);
				}
				
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.NameSig("clear", "()Lcom.google.protobuf.AbstractMessage$Builder;")]
				public new com.google.protobuf.AbstractMessage.Builder clearAsAbstractMessageBuilder()
				{
					// The same clear under the AbstractMessage.Builder return type.
					return clear();
				}
				
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.NameSig("clone", "()Lcom.google.protobuf.AbstractMessage$Builder;")]
				public new com.google.protobuf.AbstractMessage.Builder cloneAsAbstractMessageBuilder()
				{
					// The same clone under the AbstractMessage.Builder return type.
					return clone();
				}
				
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.NameSig("mergeFrom", "(Lcom.google.protobuf.CodedInputStream;Lc" +
					"om.google.protobuf.ExtensionRegistryLite;)Lcom.google.protobuf.Message$Builde" +
					"r;")]
				[global::IKVM.Attributes.Throws(new string[] {
					"java.io.IOException"})]
				public new com.google.protobuf.Message.Builder mergeFromAsMessageBuilder(com.google.protobuf.CodedInputStream input, com.google.protobuf.ExtensionRegistryLite extensionRegistry)
				{
					// The same stream merge under the Message.Builder return type.
					return mergeFrom(input, extensionRegistry);
				}
				
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.NameSig("clone", "()Lcom.google.protobuf.Message$Builder;")]
				public new com.google.protobuf.Message.Builder cloneAsMessageBuilder()
				{
					// The same clone under the Message.Builder return type.
					return clone();
				}
				
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.NameSig("buildPartial", "()Lcom.goo" +
					"gle.protobuf.Message;")]
				public new com.google.protobuf.Message __ne4c47f9d09c996befe36e085()
				{
					// Returns buildPartial's result with no required-field check, typed as
					// Message.
					return buildPartial();
				}
				
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.NameSig("build", "()Lcom.google.prot" +
					"obuf.Message;")]
				public new com.google.protobuf.Message __n54dadc30d9a157bc2a2072c3()
				{
					// Goes through build, so it still throws when message has not been set.
					return build();
				}
			}
		}
	}
}
