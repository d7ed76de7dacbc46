/*
 * Adds forwarding methods to the PointFeature builder so that one builder object can be used
 * through the protobuf builder and message interfaces it implements, each variant returning its
 * own interface type. It also defines StationList, a message that holds a list of Station messages
 * under field 1. A StationList is made from a builder by the private constructor, and every parse
 * path merges the input into a fresh builder and finishes in buildParsedFrom. isInitialized and
 * getSerializedSize each compute their result once and cache it in a field that starts at -1.
 * writeTo calls getSerializedSize first, so the cached sizes exist before any bytes are written.
 */
using System;

namespace evvenor.nc2.ft.point.remote
{
	public sealed partial class PointStreamProto : java.lang.Object
	{
		public sealed partial class PointFeature : global::com.google.protobuf.GeneratedMessage, global::com.google.protobuf.MessageOrBuilder, global::com.google.protobuf.MessageLiteOrBuilder, PointStreamProto.PointFeatureOrBuilder
		{
			public sealed partial class Builder : global::com.google.protobuf.GeneratedMessage.Builder, global::com.google.protobuf.MessageOrBuilder, global::com.google.protobuf.MessageLiteOrBuilder, PointStreamProto.PointFeatureOrBuilder
			{
				/// <summary>
				/// NameSig binds this method to the Java signature mergeFrom(Message) returning
				/// Message.Builder. The typed mergeFrom(Message) it calls sends a PointFeature to
				/// the field-by-field merge, where loc merges, data overwrites and sdata appends.
				/// Any other message goes to the descriptor-driven merge in the base class.
				/// </summary>
				[global::IKVM.Attributes.LineNumberTable(836)]
				[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.NameSig("mergeFrom", "(Lcom.google.protobuf.Message;)Lcom.google.protobuf.Message$Builder;")]
				public global::com.google.protobuf.Message.Builder mergeFromAsMessageBuilder(global::com.google.protobuf.Message other)
				{
					// This and the other bridge methods let the builder be used through each
					// protobuf interface type. Each one forwards to the strongly typed method of
					// the same name.
					return this.mergeFrom(other);
				}

				/// <summary>
				/// Reached through the Message.Builder interface, the typed clear resets loc to the
				/// default Location or clears its nested builder, data to ByteString.EMPTY and
				/// sdata to the shared empty list. It also drops has-bits 1 and 2 and the ownership
				/// bit 4, so hasLoc and hasData become false and isInitialized fails until both are
				/// set again.
				/// </summary>
				[global::IKVM.Attributes.LineNumberTable(836)]
				[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.NameSig("clear", "()Lcom.google.protobuf.Message$Builder;")]
				public global::com.google.protobuf.Message.Builder clearAsMessageBuilder()
				{
					return this.clear();
				}

				/// <summary>
				/// Code that holds the builder as a MessageOrBuilder lands in this explicit
				/// implementation. It takes two hops, through getDefaultInstanceForTypeAsMessage to
				/// the typed getDefaultInstanceForType, which returns
				/// PointFeature.getDefaultInstance().
				/// </summary>
				[global::IKVM.Attributes.HideFromJava]
				global::com.google.protobuf.Message global::com.google.protobuf.MessageOrBuilder.getDefaultInstanceForType()
				{
					return this.getDefaultInstanceForTypeAsMessage();
				}
				/// <summary>
				/// This member and the explicit members after it route the reflective
				/// MessageOrBuilder reads to the base builder. The base builder finds fields
				/// through the table returned by internalGetFieldAccessorTable, so a read by
				/// descriptor sees the same state as the typed getters.
				/// </summary>
				[global::IKVM.Attributes.HideFromJava]
				global::java.util.Map global::com.google.protobuf.MessageOrBuilder.getAllFields()
				{
					return base.getAllFields();
				}
				[global::IKVM.Attributes.HideFromJava]
				bool global::com.google.protobuf.MessageOrBuilder.hasField(global::com.google.protobuf.Descriptors.FieldDescriptor field)
				{
					return base.hasField(field);
				}
				[global::IKVM.Attributes.HideFromJava]
				object global::com.google.protobuf.MessageOrBuilder.getField(global::com.google.protobuf.Descriptors.FieldDescriptor field)
				{
					return base.getField(field);
				}
				[global::IKVM.Attributes.HideFromJava]
				int global::com.google.protobuf.MessageOrBuilder.getRepeatedFieldCount(global::com.google.protobuf.Descriptors.FieldDescriptor field)
				{
					return base.getRepeatedFieldCount(field);
				}
				[global::IKVM.Attributes.HideFromJava]
				object global::com.google.protobuf.MessageOrBuilder.getRepeatedField(global::com.google.protobuf.Descriptors.FieldDescriptor field, int index)
				{
					return base.getRepeatedField(field, index);
				}
				/// <summary>
				/// The unknown fields returned here are the ones that mergeFrom(CodedInputStream,
				/// ExtensionRegistryLite) stored when it reached tag 0 or an end-group tag. They
				/// also include any fields merged in from another PointFeature by
				/// mergeFrom(PointFeature).
				/// </summary>
				[global::IKVM.Attributes.HideFromJava]
				global::com.google.protobuf.UnknownFieldSet global::com.google.protobuf.MessageOrBuilder.getUnknownFields()
				{
					return base.getUnknownFields();
				}

				/// <summary>
				/// Fields already in the builder survive unless the input carries them. Data is
				/// overwritten, loc is merged, and each sdata entry in the input is appended, so
				/// reading two encodings in turn leaves their sdata entries in reading order.
				/// </summary>
				[global::IKVM.Attributes.LineNumberTable(836)]
				[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.NameSig("mergeFrom", "(Lcom.google.protobuf.CodedInputStream;Lcom.google.protobuf.ExtensionRegistryLite;)Lcom.google.protobuf.MessageLite$Builder;")]
				[global::IKVM.Attributes.Throws(new string[]
				{
					"java.io.IOException"
				})]
				public global::com.google.protobuf.MessageLite.Builder mergeFromAsMessageLiteBuilder(global::com.google.protobuf.CodedInputStream input, global::com.google.protobuf.ExtensionRegistryLite extensionRegistry)
				{
					// Parsing from a CodedInputStream can throw IOException. The
					// ExtensionRegistryLite argument resolves extension fields during the merge.
					return this.mergeFrom(input, extensionRegistry);
				}

				/// <summary>
				/// clone builds a partial message and merges it into a new builder. Because that
				/// new builder's sdata starts empty, it takes the partial message's list without
				/// copying and copies it only on its own first sdata edit. As a result the two
				/// builders never write into one list.
				/// </summary>
				[global::IKVM.Attributes.LineNumberTable(836)]
				[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.NameSig("clone", "()Lcom.google.protobuf.MessageLite$Builder;")]
				public global::com.google.protobuf.MessageLite.Builder cloneAsMessageLiteBuilder()
				{
					return this.clone();
				}

				/// <summary>
				/// Like the MessageOrBuilder version, this goes through
				/// getDefaultInstanceForTypeAsMessageLite to the typed method, so both interfaces
				/// hand back the same PointFeature.getDefaultInstance() object.
				/// </summary>
				[global::IKVM.Attributes.HideFromJava]
				global::com.google.protobuf.MessageLite global::com.google.protobuf.MessageLiteOrBuilder.getDefaultInstanceForType()
				{
					return this.getDefaultInstanceForTypeAsMessageLite();
				}

				/// <summary>
				/// buildPartial skips the required-field check. For example, with loc set and data
				/// unset, bitField0_ holds 1 and the built record's has-flags become 1, and no
				/// exception is raised.
				/// </summary>
				[global::IKVM.Attributes.LineNumberTable(836)]
				[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.NameSig("buildPartial", "()Lcom.google.protobuf.MessageLite;")]
				public global::com.google.protobuf.MessageLite buildPartialAsMessageLite()
				{
					return this.buildPartial();
				}

				/// <summary>
				/// Unlike buildPartial, build checks isInitialized on the result and fails when loc
				/// or data is unset or when loc itself is incomplete. An empty sdata does not stop
				/// it.
				/// </summary>
				[global::IKVM.Attributes.LineNumberTable(836)]
				[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.NameSig("build", "()Lcom.google.protobuf.MessageLite;")]
				public global::com.google.protobuf.MessageLite buildAsMessageLite()
				{
					return this.build();
				}

				/// <summary>
				/// This is the same typed clear as the Message.Builder bridge. Returning it as a
				/// MessageLite.Builder lets lite-typed callers reset the builder before merging the
				/// next record.
				/// </summary>
				[global::IKVM.Attributes.LineNumberTable(836)]
				[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.NameSig("clear", "()Lcom.google.protobuf.MessageLite$Builder;")]
				public global::com.google.protobuf.MessageLite.Builder clearAsMessageLiteBuilder()
				{
					return this.clear();
				}

				/// <summary>
				/// Both default-instance bridges end in the same shared
				/// PointFeature.getDefaultInstance(). mergeFrom(PointFeature) compares against that
				/// exact object, so passing it in returns the builder at once.
				/// </summary>
				[global::IKVM.Attributes.LineNumberTable(836)]
				[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.NameSig("getDefaultInstanceForType", "()Lcom.google.protobuf.MessageLite;")]
				public global::com.google.protobuf.MessageLite getDefaultInstanceForTypeAsMessageLite()
				{
					return this.getDefaultInstanceForType();
				}

				[global::IKVM.Attributes.LineNumberTable(836)]
				[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.NameSig("getDefaultInstanceForType", "()Lcom.google.protobuf.Message;")]
				public global::com.google.protobuf.Message getDefaultInstanceForTypeAsMessage()
				{
					return this.getDefaultInstanceForType();
				}

				/// <summary>
				/// This overload receives the same tag loop as the MessageLite.Builder bridge
				/// above. A malformed or truncated input surfaces as the IOException listed in the
				/// Throws attribute.
				/// </summary>
				[global::IKVM.Attributes.LineNumberTable(836)]
				[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.NameSig("mergeFrom", "(Lcom.google.protobuf.CodedInputStream;Lcom.google.protobuf.ExtensionRegistryLite;)Lcom.google.protobuf.AbstractMessageLite$Builder;")]
				[global::IKVM.Attributes.Throws(new string[]
				{
					"java.io.IOException"
				})]
				public global::com.google.protobuf.AbstractMessageLite.Builder mergeFromAsAbstractMessageLiteBuilder(global::com.google.protobuf.CodedInputStream input, global::com.google.protobuf.ExtensionRegistryLite extensionRegistry)
				{
					return this.mergeFrom(input, extensionRegistry);
				}

				[global::IKVM.Attributes.LineNumberTable(836)]
				[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.NameSig("clone", "()Lcom.google.protobuf.AbstractMessageLite$Builder;")]
				public global::com.google.protobuf.AbstractMessageLite.Builder cloneAsAbstractMessageLiteBuilder()
				{
					return this.clone();
				}

				/// <summary>
				/// Callers get back a plain object and must cast it to PointFeature.Builder to keep
				/// editing the copy.
				/// </summary>
				[global::IKVM.Attributes.LineNumberTable(836)]
				[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
				[global::IKVM.Attributes.NameSig("clone", "()Ljava.lang.Object;")]
				[global::IKVM.Attributes.Throws(new string[]
				{
					"java.lang.CloneNotSupportedException"
				})]
				public object cloneAsObject()
				{
					// clone returns a separate builder, so changes to the copy do not reach this
					// one.
					return this.clone();
				}
			}
		}

		[global::IKVM.Attributes.SourceFile("PointStreamProto.java")]
		[global::IKVM.Attributes.Implements(new string[]
		{
			"evvenor.nc2.ft.point.remote.PointStreamProto$StationListOrBuilder"
		})]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		[global::System.Serializable()]
		public sealed partial class StationList : global::com.google.protobuf.GeneratedMessage, global::com.google.protobuf.MessageOrBuilder, global::com.google.protobuf.MessageLiteOrBuilder, PointStreamProto.StationListOrBuilder
		{
			// This is the field number written by writeTo and counted in getSerializedSize.
			// Changing it breaks compatibility with bytes already encoded.
			public const int STATIONS_FIELD_NUMBER = 1;

			// This is the one shared StationList returned by both getDefaultInstance and
			// getDefaultInstanceForType. Because the field is static, one object serves every
			// caller.
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
			private static PointStreamProto.StationList defaultInstance;
			// This list holds Station messages. getStations and getStationsOrBuilder cast each
			// element when it is read, so an element of another type would fail at that cast.
			[global::IKVM.Attributes.Signature("Ljava/util/List<Lucar/nc2/ft/point/remote/PointStreamProto$Station;>;")]
			private global::java.util.List stations_;
			// Both constructors set this field to -1, and afterwards only isInitialized writes it.
			private byte memoizedIsInitialized;
			// Both constructors set this field to -1, and afterwards only getSerializedSize writes
			// it. writeTo depends on it through that call.
			private int memoizedSerializedSize;

			// This is the starting point of each parseFrom and parseDelimitedFrom overload, of
			// newBuilder(prototype) and of newBuilderForType().
			[global::IKVM.Attributes.LineNumberTable(3718)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public static global::evvenor.nc2.ft.point.remote.PointStreamProto.StationList.Builder newBuilder()
			{
				return PointStreamProto.StationList.Builder.createBuilder();
			}

			// Passing the builder to the base constructor lets the base message take over the
			// builder's unknown fields. getSerializedSize and writeTo later count and write those
			// fields.
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				173, 118, 233, 111, 231, 88, 231, 159,
				186
			})]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private StationList(PointStreamProto.StationList.Builder builder)
				: base((global::com.google.protobuf.GeneratedMessage.Builder)builder)
			{
				// Both memo fields start at -1, meaning "not computed". isInitialized and
				// getSerializedSize compute their results on first use and store them here, so a
				// value left at 0 would be read as a real answer.
				this.memoizedIsInitialized = unchecked((byte)(-1));
				this.memoizedSerializedSize = -1;
			}

			[global::IKVM.Attributes.Signature("()Ljava/util/List<Lucar/nc2/ft/point/remote/PointStreamProto$Station;>;")]
			public global::java.util.List getStationsList()
			{
				// The stored list is returned directly, not copied. Callers must not modify it.
				return this.stations_;
			}

			// isInitialized re-reads this count on each pass of its loop. An empty list gives 0,
			// so the loop body never runs.
			[global::IKVM.Attributes.LineNumberTable(3594)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public int getStationsCount()
			{
				return this.stations_.size();
			}

			[global::IKVM.Attributes.LineNumberTable(3597)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public PointStreamProto.Station getStations(int index)
			{
				// An index outside 0 to getStationsCount() - 1 throws from the underlying
				// java.util.List.
				return (PointStreamProto.Station)this.stations_.get(index);
			}

			[global::IKVM.Attributes.Signature("()Ljava/util/List<+Lucar/nc2/ft/point/remote/PointStreamProto$StationOrBuilder;>;")]
			public global::java.util.List getStationsOrBuilderList()
			{
				// The same list serves here as a list of StationOrBuilder views, because every
				// Station is also a StationOrBuilder.
				return this.stations_;
			}

			// The index range is the same as for getStations. The cast cannot fail for Station
			// elements, because a Station is a StationOrBuilder.
			[global::IKVM.Attributes.LineNumberTable(3601)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public PointStreamProto.StationOrBuilder getStationsOrBuilder(int index)
			{
				return (PointStreamProto.StationOrBuilder)this.stations_.get(index);
			}

			// Worked example: for stations [A, B, C] where B is incomplete, A passes, B fails, 0
			// is cached and C is never checked. Every later call then returns false from the cache
			// without visiting any station.
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				173, 167, 104, 137, 107, 110, 103, 226,
				61, 230, 70, 103
			})]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public sealed override bool isInitialized()
			{
				// memoizedIsInitialized holds three states: -1 means not yet computed, 1 means
				// every station is initialized and 0 means at least one is not. The sbyte cast is
				// needed because the field is a byte, and an unsigned 255 would never equal -1 and
				// would skip the cache.
				int memoized = (sbyte)this.memoizedIsInitialized;
				if (memoized != -1)
				{
					return memoized == 1;
				}
				int i = 0;
				while (true)
				{
					// An empty station list counts as initialized. The loop stops at the first
					// incomplete station and caches 0 for it.
					if (i >= this.getStationsCount())
					{
						break;
					}
					if (!this.getStations(i).isInitialized())
					{
						this.memoizedIsInitialized = 0;
						return false;
					}
					i++;
				}
				// This line is reached only after every station has passed, which includes the
				// case of an empty list. A StationList with no stations therefore counts as
				// complete.
				this.memoizedIsInitialized = 1;
				return true;
			}

			// On the wire each station appears as tag byte 10, which is field 1 shifted left three
			// bits plus wire type 2 for length-delimited. Then comes its length as a varint, then
			// its bytes. For example, a 20-byte station becomes 10, then 20, then the 20 body
			// bytes.
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				173, 182, 103, 112, 56, 166, 108
			})]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[]
			{
				"java.io.IOException"
			})]
			public override void writeTo(global::com.google.protobuf.CodedOutputStream output)
			{
				// The size is computed before writing so that the memoized sizes of this message
				// and its nested stations are filled in. The nested writeMessage length prefixes
				// read those cached values.
				this.getSerializedSize();
				int i = 0;
				while (true)
				{
					// The loop writes from index 0 upward, in the same order in which
					// getSerializedSize added up the station sizes.
					if (i >= this.stations_.size())
					{
						break;
					}
					// Stations are written in list order, each under field number 1
					// (STATIONS_FIELD_NUMBER). Readers rebuild the list in that same order.
					output.writeMessage(1, (global::com.google.protobuf.MessageLite)this.stations_.get(i));
					i++;
				}
				// Unknown fields go after the known ones, so fields this code does not recognize
				// still survive a parse-and-write round trip.
				base.getUnknownFields().writeTo(output);
			}

			// Worked example: stations of 20 and 200 bytes cost 1 + 1 + 20 = 22 and 1 + 2 + 200 =
			// 203, because 200 needs a two-byte varint length. With no unknown fields the total
			// size is 225.
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				173, 191, 103, 134, 98, 112, 58, 198,
				110, 103
			})]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override int getSerializedSize()
			{
				// Once computed, the size is cached and never recomputed. This relies on the
				// message being immutable after construction. Changing stations_ after the first
				// call would make this method and writeTo disagree about the byte count.
				int size = this.memoizedSerializedSize;
				// An empty list with no unknown fields caches 0, which differs from -1, so even
				// that result is served from the cache on later calls.
				if (size != -1)
				{
					return size;
				}
				size = 0;
				int i = 0;
				while (true)
				{
					if (i >= this.stations_.size())
					{
						break;
					}
					// Each station contributes its field tag, its length prefix and its body. For
					// example, a 20-byte station under field 1 costs 1 tag byte + 1 length byte +
					// 20 = 22 bytes.
					size += global::com.google.protobuf.CodedOutputStream.computeMessageSize(1, (global::com.google.protobuf.MessageLite)this.stations_.get(i));
					i++;
				}
				// Unknown fields kept from parsing count toward the size, because writeTo emits
				// them as well.
				size += base.getUnknownFields().getSerializedSize();
				this.memoizedSerializedSize = size;
				return size;
			}

			[global::IKVM.Attributes.LineNumberTable(3648)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[]
			{
				"java.io.ObjectStreamException"
			})]
			protected internal override object writeReplace()
			{
				// Java serialization is routed through the base class's replacement object rather
				// than through these fields directly.
				return base.writeReplace();
			}

			[global::IKVM.Attributes.LineNumberTable(3654)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[]
			{
				"com.google.protobuf.InvalidProtocolBufferException"
			})]
			public static PointStreamProto.StationList parseFrom(global::com.google.protobuf.ByteString data)
			{
				// Every parseFrom overload merges the input into a fresh builder and then hands
				// that builder to buildParsedFrom to produce the message. Parse errors surface as
				// InvalidProtocolBufferException, or as IOException for the stream inputs.
				return PointStreamProto.StationList.Builder.buildParsedFrom((PointStreamProto.StationList.Builder)((global::com.google.protobuf.AbstractMessage.Builder)PointStreamProto.StationList.newBuilder()).mergeFrom(data));
			}

			// The registry is passed to the builder's merge to resolve extension fields found in
			// the input. Fields it cannot resolve are kept as unknown fields and written back out
			// by writeTo.
			[global::IKVM.Attributes.LineNumberTable(3660)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[]
			{
				"com.google.protobuf.InvalidProtocolBufferException"
			})]
			public static PointStreamProto.StationList parseFrom(global::com.google.protobuf.ByteString data, global::com.google.protobuf.ExtensionRegistryLite extensionRegistry)
			{
				return PointStreamProto.StationList.Builder.buildParsedFrom((PointStreamProto.StationList.Builder)((global::com.google.protobuf.AbstractMessage.Builder)PointStreamProto.StationList.newBuilder()).mergeFrom(data, extensionRegistry));
			}

			// Protobuf merges a repeated field by appending. So if the encodings of two lists with
			// 2 and 3 stations are joined end to end, they parse as one list of 5 stations in that
			// order.
			[global::IKVM.Attributes.LineNumberTable(3665)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[]
			{
				"com.google.protobuf.InvalidProtocolBufferException"
			})]
			public static PointStreamProto.StationList parseFrom(byte[] data)
			{
				return PointStreamProto.StationList.Builder.buildParsedFrom((PointStreamProto.StationList.Builder)((global::com.google.protobuf.AbstractMessage.Builder)PointStreamProto.StationList.newBuilder()).mergeFrom(data));
			}

			[global::IKVM.Attributes.LineNumberTable(3671)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[]
			{
				"com.google.protobuf.InvalidProtocolBufferException"
			})]
			public static PointStreamProto.StationList parseFrom(byte[] data, global::com.google.protobuf.ExtensionRegistryLite extensionRegistry)
			{
				return PointStreamProto.StationList.Builder.buildParsedFrom((PointStreamProto.StationList.Builder)((global::com.google.protobuf.AbstractMessage.Builder)PointStreamProto.StationList.newBuilder()).mergeFrom(data, extensionRegistry));
			}

			[global::IKVM.Attributes.LineNumberTable(3676)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[]
			{
				"java.io.IOException"
			})]
			public static PointStreamProto.StationList parseFrom(global::java.io.InputStream input)
			{
				// This overload reads the input stream to its end, so it cannot be used to read
				// several messages from one stream. Use parseDelimitedFrom for that.
				return PointStreamProto.StationList.Builder.buildParsedFrom((PointStreamProto.StationList.Builder)((global::com.google.protobuf.AbstractMessage.Builder)PointStreamProto.StationList.newBuilder()).mergeFrom(input));
			}

			[global::IKVM.Attributes.LineNumberTable(3682)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[]
			{
				"java.io.IOException"
			})]
			public static PointStreamProto.StationList parseFrom(global::java.io.InputStream input, global::com.google.protobuf.ExtensionRegistryLite extensionRegistry)
			{
				return PointStreamProto.StationList.Builder.buildParsedFrom((PointStreamProto.StationList.Builder)((global::com.google.protobuf.AbstractMessage.Builder)PointStreamProto.StationList.newBuilder()).mergeFrom(input, extensionRegistry));
			}

			// Each message must be a varint length followed by exactly that many bytes, the layout
			// that writeDelimitedTo produces. Reading a stream that holds two such records gives
			// two lists and then null.
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				173, 245, 102, 105, 137
			})]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[]
			{
				"java.io.IOException"
			})]
			public static PointStreamProto.StationList parseDelimitedFrom(global::java.io.InputStream input)
			{
				PointStreamProto.StationList.Builder builder = PointStreamProto.StationList.newBuilder();
				PointStreamProto.StationList result;
				// mergeDelimitedFrom returns false when the stream is already at its end before a
				// length prefix is read. In that case the method returns null rather than
				// throwing, so callers reading a sequence of lists treat null as the clean end of
				// input.
				if (((global::com.google.protobuf.AbstractMessage.Builder)builder).mergeDelimitedFrom(input))
				{
					result = PointStreamProto.StationList.Builder.buildParsedFrom(builder);
				}
				else
				{
					result = null;
				}
				return result;
			}

			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				174, 0, 102, 106, 137
			})]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[]
			{
				"java.io.IOException"
			})]
			public static PointStreamProto.StationList parseDelimitedFrom(global::java.io.InputStream input, global::com.google.protobuf.ExtensionRegistryLite extensionRegistry)
			{
				PointStreamProto.StationList.Builder builder = PointStreamProto.StationList.newBuilder();
				PointStreamProto.StationList result;
				// Same end-of-stream rule as the overload above: a null return means no further
				// message, not an error.
				if (((global::com.google.protobuf.AbstractMessage.Builder)builder).mergeDelimitedFrom(input, extensionRegistry))
				{
					result = PointStreamProto.StationList.Builder.buildParsedFrom(builder);
				}
				else
				{
					result = null;
				}
				return result;
			}

			// With a CodedInputStream the merge stops at tag 0 or at the end of input. The
			// caller's stream is consumed up to that point.
			[global::IKVM.Attributes.LineNumberTable(3708)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[]
			{
				"java.io.IOException"
			})]
			public static PointStreamProto.StationList parseFrom(global::com.google.protobuf.CodedInputStream input)
			{
				return PointStreamProto.StationList.Builder.buildParsedFrom((PointStreamProto.StationList.Builder)((global::com.google.protobuf.AbstractMessage.Builder)PointStreamProto.StationList.newBuilder()).mergeFrom(input));
			}

			[global::IKVM.Attributes.LineNumberTable(3714)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[]
			{
				"java.io.IOException"
			})]
			public static PointStreamProto.StationList parseFrom(global::com.google.protobuf.CodedInputStream input, global::com.google.protobuf.ExtensionRegistryLite extensionRegistry)
			{
				return PointStreamProto.StationList.Builder.buildParsedFrom(PointStreamProto.StationList.newBuilder().mergeFrom(input, extensionRegistry));
			}

			// This returns an empty builder, not a copy of this message; toBuilder is the call
			// that copies.
			[global::IKVM.Attributes.LineNumberTable(3719)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public PointStreamProto.StationList.Builder newBuilderForType()
			{
				return PointStreamProto.StationList.newBuilder();
			}

			// Example: a prototype with 3 stations gives a builder holding 3 stations. Adding a
			// fourth station to the builder leaves the prototype with 3.
			[global::IKVM.Attributes.LineNumberTable(3721)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public static PointStreamProto.StationList.Builder newBuilder(PointStreamProto.StationList prototype)
			{
				// The new builder starts from a copy of prototype's fields, so later edits to the
				// builder do not change prototype.
				return PointStreamProto.StationList.newBuilder().mergeFrom(prototype);
			}

			[global::IKVM.Attributes.LineNumberTable(3723)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public PointStreamProto.StationList.Builder toBuilder()
			{
				// toBuilder is newBuilder(this): it gives back an editable copy, while this
				// message stays unchanged.
				return PointStreamProto.StationList.newBuilder(this);
			}

			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				174, 30, 104
			})]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			protected internal PointStreamProto.StationList.Builder newBuilderForType(global::com.google.protobuf.GeneratedMessage.BuilderParent parent)
			{
				// A builder with a parent is used when this list is edited as a nested field of
				// another builder. The parent is told about changes to it.
				PointStreamProto.StationList.Builder builder = new PointStreamProto.StationList.Builder(parent, (PointStreamDescriptorAssigner)null);
				return builder;
			}

			public PointStreamProto.StationList getDefaultInstanceForType()
			{
				// All callers share this one default instance, so it must never be mutated.
				return PointStreamProto.StationList.defaultInstance;
			}

			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				173, 163, 107
			})]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private void initFields()
			{
				// Fields begin as an empty immutable list, so getStationsCount returns 0 instead
				// of failing on null.
				this.stations_ = java.util.Collections.emptyList();
			}

			// This returns the same object as getDefaultInstanceForType, so the results of the two
			// calls can be compared by reference.
			public static PointStreamProto.StationList getDefaultInstance()
			{
				return PointStreamProto.StationList.defaultInstance;
			}

			[global::IKVM.Attributes.LineNumberTable(3575)]
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public static global::com.google.protobuf.Descriptors.Descriptor getDescriptor()
			{
				// The descriptor and field accessor table come from the enclosing PointStreamProto
				// file, so reflection-based access matches the encoded layout.
				return PointStreamProto.getStationListDescriptor();
			}

			// The base message uses this table for reflective access by field descriptor, such as
			// getField and hasField.
			[global::IKVM.Attributes.LineNumberTable(3580)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			protected internal override global::com.google.protobuf.GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable()
			{
				return PointStreamProto.getStationListFieldAccessorTable();
			}

			// This bridge and the three after it give Java-signature views of newBuilderForType
			// and toBuilder. Each returns the builder the typed method would, typed as the
			// interface the caller holds.
			[global::IKVM.Attributes.LineNumberTable(3555)]
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Protected | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::IKVM.Attributes.NameSig("newBuilderForType", "(Lcom.google.protobuf.GeneratedMessage$BuilderParent;)Lcom.google.protobuf.Message$Builder;")]
			protected internal global::com.google.protobuf.Message.Builder newBuilderForTypeAsMessageBuilder(global::com.google.protobuf.GeneratedMessage.BuilderParent parent)
			{
				return this.newBuilderForType(parent);
			}
			// toBuilder copies, so the Message.Builder returned here can be edited without
			// changing this message.
			[global::IKVM.Attributes.LineNumberTable(3555)]
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::IKVM.Attributes.NameSig("toBuilder", "()Lcom.google.protobuf.Message$Builder;")]
			public global::com.google.protobuf.Message.Builder toBuilderAsMessageBuilder()
			{
				return this.toBuilder();
			}
			[global::IKVM.Attributes.LineNumberTable(3555)]
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::IKVM.Attributes.NameSig("newBuilderForType", "()Lcom.google.protobuf.Message$Builder;")]
			public global::com.google.protobuf.Message.Builder newBuilderForTypeAsMessageBuilder()
			{
				return this.newBuilderForType();
			}
			[global::IKVM.Attributes.LineNumberTable(3555)]
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::IKVM.Attributes.NameSig("toBuilder", "()Lcom.google.protobuf.MessageLite$Builder;")]
			public global::com.google.protobuf.MessageLite.Builder toBuilderAsMessageLiteBuilder()
			{
				return this.toBuilder();
			}

			// Unlike the builder constructor, this one passes no builder to the base class, so it
			// takes over no unknown fields.
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				173, 120, 232, 109, 231, 88, 231, 159,
				187
			})]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private StationList(bool noInit)
			{
				// This constructor leaves the same -1 memo markers as the builder constructor, so
				// the default instance also computes its completeness and size lazily.
				this.memoizedIsInitialized = unchecked((byte)(-1));
				this.memoizedSerializedSize = -1;
			}
		}
	}
}
