/*
 * A builder for the NcStreamProto Attribute message that holds name, type, len, data and sdata
 * fields and tracks which of them are set in bitField0_. The bits are name 1, type 2, len 4, data
 * 8 and sdata 16. Setters and clearers update a field, flip its bit and call onChanged. build
 * turns the state into an Attribute through buildPartial and rejects it unless name, type and len
 * are all set.
 */
using System;

namespace evvenor.nc2.stream
{
	public sealed partial class NcStreamProto
	{
		public sealed partial class Attribute : com.google.protobuf.GeneratedMessage, com.google.protobuf.MessageOrBuilder, com.google.protobuf.MessageLiteOrBuilder, NcStreamProto.AttributeOrBuilder
		{
			public sealed partial class Builder : com.google.protobuf.GeneratedMessage.Builder, com.google.protobuf.MessageOrBuilder, com.google.protobuf.MessageLiteOrBuilder, NcStreamProto.AttributeOrBuilder
			{
				/// <summary>
				/// Resets every field to its default and clears its bit, so afterwards nothing
				/// counts as set. Each mask clears one bit: -2 clears 1, -3 clears 2, -5 clears 4,
				/// -9 clears 8 and -17 clears 16.
				/// </summary>
				public NcStreamProto.Attribute.Builder clear()
				{
					base.clear();
					name_ = "";
					bitField0_ &= -2;
					type_ = NcStreamProto.Attribute.Type.STRING;
					bitField0_ &= -3;
					len_ = 0;
					bitField0_ &= -5;
					data_ = com.google.protobuf.ByteString.EMPTY;
					bitField0_ &= -9;
					sdata_ = com.google.protobuf.LazyStringArrayList.EMPTY;
					bitField0_ &= -17;
					return this;
				}

				/// <summary>
				/// Copies the current state into a fresh builder through an unvalidated
				/// buildPartial, so it works even when required fields are missing.
				/// </summary>
				public NcStreamProto.Attribute.Builder clone()
				{
					return create().mergeFrom(buildPartial());
				}

				/// <summary>
				/// An Attribute goes to the typed overload. Any other message falls back to the
				/// base class's generic merge.
				/// </summary>
				public NcStreamProto.Attribute.Builder mergeFrom(com.google.protobuf.Message other)
				{
					if(other is NcStreamProto.Attribute) {
						return mergeFrom((NcStreamProto.Attribute)other);
					} else {
						base.mergeFrom(other);
						return this;
					}
				}

				/// <summary>
				/// Throws when the partial result lacks a required field. buildPartial alone never
				/// checks.
				/// </summary>
				public NcStreamProto.Attribute build()
				{
					NcStreamProto.Attribute result = buildPartial();
					if(!result.isInitialized()) {
						throw com.google.protobuf.AbstractMessage.Builder.newUninitializedMessageException(result);
					}
					return result;
				}

				public NcStreamProto.Attribute getDefaultInstanceForType()
				{
					return NcStreamProto.Attribute.getDefaultInstance();
				}

				public static com.google.protobuf.Descriptors.Descriptor getDescriptor()
				{
					return NcStreamProto.getAttributeDescriptor();
				}

				protected internal override com.google.protobuf.GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable()
				{
					return NcStreamProto.getAttributeFieldAccessorTable();
				}

				public override com.google.protobuf.Descriptors.Descriptor getDescriptorForType()
				{
					return NcStreamProto.Attribute.getDescriptor();
				}

				/// <summary>
				/// Name, type and len are required; data and sdata are optional.
				/// </summary>
				public sealed override bool isInitialized()
				{
					if(!hasName()) {
						return false;
					} else if(!hasType()) {
						return false;
					} else if(!hasLen()) {
						return false;
					} else {
						return true;
					}
				}

				/// <summary>
				/// name_ may hold raw bytes. The first read decodes them as UTF-8 and stores the
				/// string back, so later reads skip the decode.
				/// </summary>
				public string getName()
				{
					object reference = name_;
					if(!(reference is string)) {
						string s = ((com.google.protobuf.ByteString)reference).toStringUtf8();
						name_ = s;
						return s;
					} else {
						return (string)reference;
					}
				}

				public NcStreamProto.Attribute.Builder clearName()
				{
					bitField0_ &= -2;
					name_ = NcStreamProto.Attribute.getDefaultInstance().getName();
					base.onChanged();
					return this;
				}

				internal void setName(com.google.protobuf.ByteString value)
				{
					bitField0_ |= 1;
					name_ = value;
					base.onChanged();
				}

				public NcStreamProto.Attribute.Type getType()
				{
					return type_;
				}

				public NcStreamProto.Attribute.Builder clearType()
				{
					bitField0_ &= -3;
					type_ = NcStreamProto.Attribute.Type.STRING;
					base.onChanged();
					return this;
				}

				public int getLen()
				{
					return len_;
				}

				public NcStreamProto.Attribute.Builder clearLen()
				{
					bitField0_ &= -5;
					len_ = 0;
					base.onChanged();
					return this;
				}

				public bool hasData()
				{
					// Tests bit 8 rather than data_ itself, so a field that was set to empty bytes
					// still counts as present.
					return (bitField0_ & 8) == 8;
				}

				public com.google.protobuf.ByteString getData()
				{
					return data_;
				}

				public NcStreamProto.Attribute.Builder clearData()
				{
					bitField0_ &= -9;
					data_ = NcStreamProto.Attribute.getDefaultInstance().getData();
					base.onChanged();
					return this;
				}

				/// <summary>
				/// Returns a read-only view, so callers can't change the list behind the builder's
				/// back.
				/// </summary>
				public java.util.List getSdataList()
				{
					return java.util.Collections.unmodifiableList((java.util.List)sdata_);
				}

				public int getSdataCount()
				{
					return ((java.util.List)sdata_).size();
				}

				public string getSdata(int index)
				{
					return (string)(object)((java.util.List)sdata_).@get(index);
				}

				/// <summary>
				/// Rejects null but not a bad index; the list's own set decides that case.
				/// </summary>
				public NcStreamProto.Attribute.Builder setSdata(int index, string value)
				{
					if(value == null) {
						throw new java.lang.NullPointerException();
					} else {
						ensureSdataIsMutable();
						((java.util.List)sdata_).@set(index, (object)value);
						base.onChanged();
						return this;
					}
				}

				public NcStreamProto.Attribute.Builder addAllSdata(java.lang.Iterable values)
				{
					ensureSdataIsMutable();
					com.google.protobuf.AbstractMessageLite.Builder.addAll(values, (java.util.Collection)sdata_);
					base.onChanged();
					return this;
				}

				/// <summary>
				/// Points back at the shared EMPTY list, which is why every writer calls
				/// ensureSdataIsMutable first.
				/// </summary>
				public NcStreamProto.Attribute.Builder clearSdata()
				{
					sdata_ = com.google.protobuf.LazyStringArrayList.EMPTY;
					bitField0_ &= -17;
					base.onChanged();
					return this;
				}

				/// <summary>
				/// Unlike setSdata, this path has no null check and adds the raw bytes as they are.
				/// </summary>
				internal void addSdata(com.google.protobuf.ByteString value)
				{
					ensureSdataIsMutable();
					sdata_.@add(value);
					base.onChanged();
				}
			}
		}
	}
}
