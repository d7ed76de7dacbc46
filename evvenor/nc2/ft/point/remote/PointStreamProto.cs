/*
 * Holds the protocol buffer schema for point-stream messages, and the PointFeatureCollection
 * message, which carries a name, a time unit and a repeated list of Member messages. The static
 * constructor of PointStreamProto builds a file descriptor from embedded serialized data, linked
 * to NcStreamProto's descriptor, and hands an assigner to the protobuf runtime. Static setters
 * store each message type's descriptor and field accessor table, and getters hand them to message
 * classes such as PointFeatureCollection. PointFeatureCollection keeps its strings as either
 * String or ByteString and converts between the two lazily, tracks field presence in a bit field,
 * and caches both its completeness check and its encoded size. Parsing runs through a fresh
 * Builder merged from bytes, a ByteString or a stream, and writeTo emits fields 1, 2 and 3 in
 * order followed by unknown fields.
 */
using System;

namespace evvenor.nc2.ft.point.remote
{
	public sealed partial class PointStreamProto : java.lang.Object
	{
		/// <summary>
		/// Each message type in the schema gets two static slots: its Descriptor and its
		/// FieldAccessorTable. They start null and are assigned by the matching internal set
		/// methods below. The matching get methods return them unchanged, so a getter called before
		/// its setter yields null.
		/// </summary>
		private static com.google.protobuf.Descriptors.Descriptor internal_static_pointStream_Location_descriptor;
		private static com.google.protobuf.GeneratedMessage.FieldAccessorTable internal_static_pointStream_Location_fieldAccessorTable;
		private static com.google.protobuf.Descriptors.Descriptor internal_static_pointStream_PointFeature_descriptor;
		private static com.google.protobuf.GeneratedMessage.FieldAccessorTable internal_static_pointStream_PointFeature_fieldAccessorTable;
		private static com.google.protobuf.Descriptors.Descriptor internal_static_pointStream_Member_descriptor;
		private static com.google.protobuf.GeneratedMessage.FieldAccessorTable internal_static_pointStream_Member_fieldAccessorTable;
		private static com.google.protobuf.Descriptors.Descriptor internal_static_pointStream_PointFeatureCollection_descriptor;
		private static com.google.protobuf.GeneratedMessage.FieldAccessorTable internal_static_pointStream_PointFeatureCollection_fieldAccessorTable;
		private static com.google.protobuf.Descriptors.Descriptor internal_static_pointStream_Station_descriptor;
		private static com.google.protobuf.GeneratedMessage.FieldAccessorTable internal_static_pointStream_Station_fieldAccessorTable;
		private static com.google.protobuf.Descriptors.Descriptor internal_static_pointStream_StationList_descriptor;
		private static com.google.protobuf.GeneratedMessage.FieldAccessorTable internal_static_pointStream_StationList_fieldAccessorTable;
		/// <summary>
		/// The file-level descriptor. It is exposed publicly through getDescriptor and stored by
		/// setDescriptor.
		/// </summary>
		private static com.google.protobuf.Descriptors.FileDescriptor descriptor;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void bca()
		{
		}
		/// <summary>
		/// Stores the file descriptor and returns the same value, so a caller can assign and use it
		/// in one expression.
		/// </summary>
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.Descriptors.FileDescriptor setDescriptor(com.google.protobuf.Descriptors.FileDescriptor value)
		{
			return (descriptor = value);
		}
		/// <summary>
		/// Returns the stored file descriptor, or null if setDescriptor has not yet run.
		/// </summary>
		public static com.google.protobuf.Descriptors.FileDescriptor getDescriptor()
		{
			return descriptor;
		}
		/// <summary>
		/// Like every set method in this class, this assigns its static slot and returns the
		/// assigned value. None of them checks for null or for an earlier value, so a second call
		/// overwrites the first.
		/// </summary>
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.Descriptors.Descriptor setLocationDescriptor(com.google.protobuf.Descriptors.Descriptor value)
		{
			return (internal_static_pointStream_Location_descriptor = value);
		}
		/// <summary>
		/// Returns the stored Location descriptor, or null before setLocationDescriptor has run.
		/// </summary>
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.Descriptors.Descriptor getLocationDescriptor()
		{
			return internal_static_pointStream_Location_descriptor;
		}
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.GeneratedMessage.FieldAccessorTable setLocationFieldAccessorTable(com.google.protobuf.GeneratedMessage.FieldAccessorTable value)
		{
			return (internal_static_pointStream_Location_fieldAccessorTable = value);
		}
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.Descriptors.Descriptor setPointFeatureDescriptor(com.google.protobuf.Descriptors.Descriptor value)
		{
			return (internal_static_pointStream_PointFeature_descriptor = value);
		}
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.Descriptors.Descriptor getPointFeatureDescriptor()
		{
			return internal_static_pointStream_PointFeature_descriptor;
		}
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.GeneratedMessage.FieldAccessorTable setPointFeatureFieldAccessorTable(com.google.protobuf.GeneratedMessage.FieldAccessorTable value)
		{
			return (internal_static_pointStream_PointFeature_fieldAccessorTable = value);
		}
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.Descriptors.Descriptor setMemberDescriptor(com.google.protobuf.Descriptors.Descriptor value)
		{
			return (internal_static_pointStream_Member_descriptor = value);
		}
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.Descriptors.Descriptor getMemberDescriptor()
		{
			return internal_static_pointStream_Member_descriptor;
		}
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.GeneratedMessage.FieldAccessorTable setMemberFieldAccessorTable(com.google.protobuf.GeneratedMessage.FieldAccessorTable value)
		{
			return (internal_static_pointStream_Member_fieldAccessorTable = value);
		}
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.Descriptors.Descriptor setPointFeatureCollectionDescriptor(com.google.protobuf.Descriptors.Descriptor value)
		{
			return (internal_static_pointStream_PointFeatureCollection_descriptor = value);
		}
		/// <summary>
		/// PointFeatureCollection.getDescriptor forwards here, so that message's descriptor is
		/// available only once this slot has been filled.
		/// </summary>
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.Descriptors.Descriptor getPointFeatureCollectionDescriptor()
		{
			return internal_static_pointStream_PointFeatureCollection_descriptor;
		}
		/// <summary>
		/// PointFeatureCollection.internalGetFieldAccessorTable reads this table back through
		/// getPointFeatureCollectionFieldAccessorTable. Descriptor-driven field access on that
		/// message depends on it being set.
		/// </summary>
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.GeneratedMessage.FieldAccessorTable setPointFeatureCollectionFieldAccessorTable(com.google.protobuf.GeneratedMessage.FieldAccessorTable value)
		{
			return (internal_static_pointStream_PointFeatureCollection_fieldAccessorTable = value);
		}
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.Descriptors.Descriptor setStationDescriptor(com.google.protobuf.Descriptors.Descriptor value)
		{
			return (internal_static_pointStream_Station_descriptor = value);
		}
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.Descriptors.Descriptor getStationDescriptor()
		{
			return internal_static_pointStream_Station_descriptor;
		}
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.GeneratedMessage.FieldAccessorTable setStationFieldAccessorTable(com.google.protobuf.GeneratedMessage.FieldAccessorTable value)
		{
			return (internal_static_pointStream_Station_fieldAccessorTable = value);
		}
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.Descriptors.Descriptor setStationListDescriptor(com.google.protobuf.Descriptors.Descriptor value)
		{
			return (internal_static_pointStream_StationList_descriptor = value);
		}
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.Descriptors.Descriptor getStationListDescriptor()
		{
			return internal_static_pointStream_StationList_descriptor;
		}
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.GeneratedMessage.FieldAccessorTable setStationListFieldAccessorTable(com.google.protobuf.GeneratedMessage.FieldAccessorTable value)
		{
			return (internal_static_pointStream_StationList_fieldAccessorTable = value);
		}
		/// <summary>
		/// Private and empty, so code outside the class cannot create instances; the class is used
		/// through its static members.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(7)]
		private PointStreamProto() : base()
		{
		}
		/// <summary>
		/// Has an empty body, so the registry passed in is left as it was.
		/// </summary>
		public static void registerAllExtensions(com.google.protobuf.ExtensionRegistry @registry)
		{
		}
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.GeneratedMessage.FieldAccessorTable getLocationFieldAccessorTable()
		{
			return internal_static_pointStream_Location_fieldAccessorTable;
		}
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.GeneratedMessage.FieldAccessorTable getPointFeatureFieldAccessorTable()
		{
			return internal_static_pointStream_PointFeature_fieldAccessorTable;
		}
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.GeneratedMessage.FieldAccessorTable getMemberFieldAccessorTable()
		{
			return internal_static_pointStream_Member_fieldAccessorTable;
		}
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.GeneratedMessage.FieldAccessorTable getPointFeatureCollectionFieldAccessorTable()
		{
			return internal_static_pointStream_PointFeatureCollection_fieldAccessorTable;
		}
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.GeneratedMessage.FieldAccessorTable getStationFieldAccessorTable()
		{
			return internal_static_pointStream_Station_fieldAccessorTable;
		}
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static com.google.protobuf.GeneratedMessage.FieldAccessorTable getStationListFieldAccessorTable()
		{
			return internal_static_pointStream_StationList_fieldAccessorTable;
		}
		/// <summary>
		/// Runs once, before the first use of PointStreamProto, and builds the schema. The
		/// dependency array holds NcStreamProto's file descriptor, so that class's static setup
		/// runs first and its descriptor must be obtainable at this point. If building fails, the
		/// type initializer throws and PointStreamProto cannot be used afterwards.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			175,
			187,
			247,
			83,
			230,
			120,
			245,
			69
		})]
		static PointStreamProto()
		{
			// Two pieces of one serialized descriptor, which the runtime concatenates and turns
			// back into bytes. They must stay together and in this order; editing either by hand
			// corrupts the schema.
			string[] descriptorData = new string[]
			{
				"\n-evvenor/nc2/ft/point/remote/pointStream.proto\u0012\u000BpointStream\u001A!evvenor/nc2/stream/ncStream.proto\"P\n\u0008Location\u0012\u000C\n\u0004time\u0018\u0001 \u0002(\u0001\u0012\u000B\n\u0003lat\u0018\u0002 \u0002(\u0001\u0012\u000B\n\u0003lon\u0018\u0003 \u0002(\u0001\u0012\u000B\n\u0003alt\u0018\u0004 \u0001(\u0001\u0012\u000F\n\u0007nomTime\u0018\u0005 \u0001(\u0001\"O\n\u000CPointFeature\u0012\"\n\u0003loc\u0018\u0001 \u0002(\u000B2\u0015.pointStream.Location\u0012\u000C\n\u0004data\u0018\u0003 \u0002(\u000C\u0012\r\n\u0005sdata\u0018\u0004 \u0003(\t\"}\n\u0006Member\u0012\u000C\n\u0004name\u0018\u0001 \u0002(\t\u0012\u000C\n\u0004desc\u0018\u0002 \u0001(\t\u0012\r\n\u0005units\u0018\u0003 \u0001(\t\u0012$\n\u0008dataType\u0018\u0004 \u0002(\u000E2\u0012.ncstream.DataType\u0012\"\n\u0007section\u0018\u0005 \u0002(\u000B2\u0011.ncstream.Section\"^\n\u0016PointFeatureColle",
				"ction\u0012\u000C\n\u0004name\u0018\u0001 \u0002(\t\u0012\u0010\n\u0008timeUnit\u0018\u0002 \u0002(\t\u0012$\n\u0007members\u0018\u0003 \u0003(\u000B2\u0013.pointStream.Member\"Y\n\u0007Station\u0012\n\n\u0002id\u0018\u0001 \u0002(\t\u0012\u000B\n\u0003lat\u0018\u0002 \u0002(\u0001\u0012\u000B\n\u0003lon\u0018\u0003 \u0002(\u0001\u0012\u000B\n\u0003alt\u0018\u0004 \u0001(\u0001\u0012\u000C\n\u0004desc\u0018\u0005 \u0001(\t\u0012\r\n\u0005wmoId\u0018\u0006 \u0001(\t\"5\n\u000BStationList\u0012&\n\u0008stations\u0018\u0001 \u0003(\u000B2\u0014.pointStream.StationB,\n\u0018ucar.nc2.ft.point.remoteB\u0010PointStreamProto"
			};
			// The runtime calls this assigner with the built FileDescriptor once construction
			// succeeds. What gets stored from it is decided by PointStreamDescriptorAssigner.
			PointStreamDescriptorAssigner assigner = new PointStreamDescriptorAssigner();
			// Building resolves the schema's type references against the dependency list. A
			// referenced type that cannot be found there makes this call throw.
			com.google.protobuf.Descriptors.FileDescriptor.internalBuildGeneratedFileFrom(descriptorData, new com.google.protobuf.Descriptors.FileDescriptor[]
			{
				evvenor.nc2.stream.NcStreamProto.getDescriptor()
			}, assigner);
		}
		[System.Serializable, IKVM.Attributes.Implements(new string[]
		{
			"evvenor.nc2.ft.point.remote.PointStreamProto$PointFeatureCollectionOrBuilder"
		}), IKVM.Attributes.SourceFile("PointStreamProto.java"), IKVM.Attributes.InnerClass(null, IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Static)]
		public sealed partial class PointFeatureCollection : com.google.protobuf.GeneratedMessage, com.google.protobuf.MessageOrBuilder, com.google.protobuf.MessageLiteOrBuilder, PointStreamProto.PointFeatureCollectionOrBuilder
		{
			// The shared empty message returned by both getDefaultInstance and
			// getDefaultInstanceForType; both hand back this one object rather than creating a new
			// one.
			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
			private static PointStreamProto.PointFeatureCollection defaultInstance;
			// Presence bits for the singular fields: bit value 1 marks name as set, and bit value
			// 2 marks timeUnit. hasName, hasTimeUnit, isInitialized, getSerializedSize and writeTo
			// all test these bits. A field whose bit is clear is therefore neither reported nor
			// encoded, even if its slot holds a string.
			private int bitField0_;
			public const int NAME_FIELD_NUMBER = 1;
			// Holds either a String or a ByteString. getName swaps a valid-UTF-8 ByteString for
			// its decoded String, and getNameBytes swaps a String for its UTF-8 ByteString. The
			// stored form therefore follows whichever accessor converted it last.
			private object name_;
			public const int TIMEUNIT_FIELD_NUMBER = 2;
			// Uses the same dual String/ByteString storage as name_, managed by getTimeUnit and
			// getTimeUnitBytes.
			private object timeUnit_;
			public const int MEMBERS_FIELD_NUMBER = 3;
			// Repeated field 3, where each element is a Member message. getMembersList and
			// getMembersOrBuilderList both hand out this same list object.
			[IKVM.Attributes.Signature("Ljava/util/List<Lucar/nc2/ft/point/remote/PointStreamProto$Member;>;")]
			private java.util.List members_;
			// Cache for isInitialized: -1 means not yet computed, 0 means false and 1 means true.
			private sbyte memoizedIsInitialized;
			// Cache for getSerializedSize; -1 means not yet computed. Once set, it is returned
			// unchanged on every later call.
			private int memoizedSerializedSize;
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public static void bda()
			{
			}
			// Starts an empty Builder. Every parseFrom overload, parseDelimitedFrom and toBuilder
			// begin here.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(2291)]
			public static PointStreamProto.PointFeatureCollection.Builder newBuilder()
			{
				return PointStreamProto.PointFeatureCollection.Builder.createBuilder();
			}
			// Returns the time unit as a String. When the slot holds a ByteString, it is decoded
			// as UTF-8. The decoded String replaces the slot only when the bytes are valid UTF-8,
			// so invalid input is decoded again on every call and the received bytes stay in the
			// slot for re-encoding.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(new byte[]
			{
				167,
				201,
				103,
				104,
				135,
				135,
				103,
				104,
				135
			})]
			public string getTimeUnit()
			{
				object value = this.timeUnit_;
				object result;
				if (!(value is string))
				{
					// Any slot value that is not a String is taken to be a ByteString; the cast
					// throws if it holds anything else.
					com.google.protobuf.ByteString byteString = (com.google.protobuf.ByteString)value;
					string text = byteString.toStringUtf8();
					if (com.google.protobuf.Internal.isValidUtf8(byteString))
					{
						this.timeUnit_ = text;
					}
					result = text;
				}
				else
				{
					result = (string)value;
				}
				return (string)result;
			}
			// Uses the same lazy decoding as getTimeUnit, applied to name_. For example, if name_
			// holds the bytes of "abc", they are valid UTF-8, so the first call caches the String
			// "abc" and later calls return it without decoding.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(new byte[]
			{
				167,
				169,
				103,
				104,
				135,
				135,
				103,
				104,
				135
			})]
			public string getName()
			{
				object value = this.name_;
				object result;
				if (!(value is string))
				{
					com.google.protobuf.ByteString byteString = (com.google.protobuf.ByteString)value;
					string text = byteString.toStringUtf8();
					if (com.google.protobuf.Internal.isValidUtf8(byteString))
					{
						this.name_ = text;
					}
					result = text;
				}
				else
				{
					result = (string)value;
				}
				return (string)result;
			}
			// Returns the stored list object itself, not a copy.
			[IKVM.Attributes.Signature("()Ljava/util/List<Lucar/nc2/ft/point/remote/PointStreamProto$Member;>;")]
			public java.util.List getMembersList()
			{
				return this.members_;
			}
			// Passes the builder to the GeneratedMessage base constructor and marks both caches as
			// not computed. The first isInitialized and getSerializedSize calls then work from the
			// fields.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(new byte[]
			{
				167,
				138,
				233,
				160,
				114,
				231,
				102,
				231,
				159,
				105
			})]
			private PointFeatureCollection(PointStreamProto.PointFeatureCollection.Builder builder) : base(builder)
			{
				this.memoizedIsInitialized = -1;
				this.memoizedSerializedSize = -1;
			}
			// True when bit value 1 of bitField0_ is set. An empty name with the bit set still
			// counts as present.
			public bool hasName()
			{
				return (this.bitField0_ & 1) == 1;
			}
			// True when bit value 2 of bitField0_ is set, whatever string timeUnit_ holds.
			public bool hasTimeUnit()
			{
				return (this.bitField0_ & 2) == 2;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(2143)]
			public int getMembersCount()
			{
				return this.members_.size();
			}
			// Casts the element at index to Member. An index outside 0 to getMembersCount()-1
			// makes the list throw IndexOutOfBoundsException.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(2146)]
			public PointStreamProto.Member getMembers(int index)
			{
				return (PointStreamProto.Member)this.members_.@get(index);
			}
			// Computes the wire size once and caches it. Each present string costs one tag byte, a
			// length varint and its UTF-8 bytes. Each member costs a tag, a length varint and its
			// own serialized size, and unknown fields add their own size. For example, name "abc"
			// and timeUnit "hours" with no members or unknown fields give (1+1+3) + (1+1+5) = 12.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(new byte[]
			{
				168,
				36,
				103,
				134,
				98,
				107,
				175,
				107,
				175,
				112,
				58,
				198,
				110,
				103
			})]
			public override int getSerializedSize()
			{
				int size = this.memoizedSerializedSize;
				int result;
				// A cached size is returned without looking at the fields again.
				if (size != -1)
				{
					result = size;
				}
				else
				{
					// Present strings are sized through getNameBytes and getTimeUnitBytes, which
					// also leaves them stored as ByteString for the write that follows.
					size = 0;
					if ((this.bitField0_ & 1) == 1)
					{
						size += com.google.protobuf.CodedOutputStream.computeBytesSize(1, this.getNameBytes());
					}
					if ((this.bitField0_ & 2) == 2)
					{
						size += com.google.protobuf.CodedOutputStream.computeBytesSize(2, this.getTimeUnitBytes());
					}
					// computeMessageSize asks each member for its serialized size and adds the tag
					// and length prefix for field 3.
					int i = 0;
					while (i < this.members_.size())
					{
						size += com.google.protobuf.CodedOutputStream.computeMessageSize(3, (com.google.protobuf.MessageLite)this.members_.@get(i));
						i++;
					}
					// Fields that were read but not recognised are kept in getUnknownFields and
					// written back out, so they count toward the size.
					size += this.getUnknownFields().getSerializedSize();
					this.memoizedSerializedSize = size;
					result = size;
				}
				return result;
			}
			// Returns name_ as a ByteString. A stored String is encoded as UTF-8 and the result is
			// cached in name_; a stored ByteString is returned as is.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(new byte[]
			{
				167,
				183,
				103,
				104,
				140,
				103,
				130
			})]
			private com.google.protobuf.ByteString getNameBytes()
			{
				object value = this.name_;
				object result;
				if (value is string)
				{
					com.google.protobuf.ByteString byteString = com.google.protobuf.ByteString.copyFromUtf8((string)value);
					this.name_ = byteString;
					result = byteString;
				}
				else
				{
					result = (com.google.protobuf.ByteString)value;
				}
				return (com.google.protobuf.ByteString)result;
			}
			// Works like getNameBytes, but for timeUnit_. getSerializedSize and writeTo both go
			// through it, so a String value is encoded only once.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(new byte[]
			{
				167,
				215,
				103,
				104,
				140,
				103,
				130
			})]
			private com.google.protobuf.ByteString getTimeUnitBytes()
			{
				object value = this.timeUnit_;
				object result;
				if (value is string)
				{
					com.google.protobuf.ByteString byteString = com.google.protobuf.ByteString.copyFromUtf8((string)value);
					this.timeUnit_ = byteString;
					result = byteString;
				}
				else
				{
					result = (com.google.protobuf.ByteString)value;
				}
				return (com.google.protobuf.ByteString)result;
			}
			// Merges the prototype's fields into a new Builder, so the builder starts with the
			// same field values as the prototype.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(2294)]
			public static PointStreamProto.PointFeatureCollection.Builder newBuilder(PointStreamProto.PointFeatureCollection prototype)
			{
				return PointStreamProto.PointFeatureCollection.newBuilder().mergeFrom(prototype);
			}
			// Unlike newBuilder, this attaches the new Builder to a parent, for building this
			// message inside an enclosing message's builder.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(new byte[]
			{
				168,
				139,
				104
			})]
			protected internal PointStreamProto.PointFeatureCollection.Builder newBuilderForType(com.google.protobuf.GeneratedMessage.BuilderParent parent)
			{
				PointStreamProto.PointFeatureCollection.Builder builder = new PointStreamProto.PointFeatureCollection.Builder(parent, (PointStreamDescriptorAssigner)null);
				return builder;
			}
			// Gives a Builder whose starting state matches this message; building from it after
			// changes yields a new message.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(2296)]
			public PointStreamProto.PointFeatureCollection.Builder toBuilder()
			{
				return PointStreamProto.PointFeatureCollection.newBuilder(this);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(2292)]
			public PointStreamProto.PointFeatureCollection.Builder newBuilderForType()
			{
				return PointStreamProto.PointFeatureCollection.newBuilder();
			}
			public PointStreamProto.PointFeatureCollection getDefaultInstanceForType()
			{
				return PointStreamProto.PointFeatureCollection.defaultInstance;
			}
			// Creates a message without a builder. Its fields stay null until initFields runs, and
			// both caches start at -1 as in the builder constructor.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(new byte[]
			{
				167,
				140,
				232,
				160,
				112,
				231,
				102,
				231,
				159,
				106
			})]
			private PointFeatureCollection(bool noInit)
			{
				this.memoizedIsInitialized = -1;
				this.memoizedSerializedSize = -1;
			}
			// Puts every field at its default: both strings empty and members an immutable empty
			// list. After this, getMembersCount returns 0 and the string getters find a String
			// rather than null. bitField0_ is not touched, so the defaults are not reported as
			// present.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(new byte[]
			{
				167,
				248,
				107,
				107,
				107
			})]
			private void initFields()
			{
				this.name_ = "";
				this.timeUnit_ = "";
				this.members_ = java.util.Collections.emptyList();
			}
			// Returns the shared default held in defaultInstance; the instance method
			// getDefaultInstanceForType returns the same object.
			public static PointStreamProto.PointFeatureCollection getDefaultInstance()
			{
				return PointStreamProto.PointFeatureCollection.defaultInstance;
			}
			// Forwards to PointStreamProto. Calling it runs PointStreamProto's static constructor
			// first if that has not run yet.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(2059), IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
			public static com.google.protobuf.Descriptors.Descriptor getDescriptor()
			{
				return PointStreamProto.getPointFeatureCollectionDescriptor();
			}
			// Gives the GeneratedMessage base the accessor table it uses for descriptor-driven
			// field access on this message.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(2064)]
			protected internal override com.google.protobuf.GeneratedMessage.FieldAccessorTable internalGetFieldAccessorTable()
			{
				return PointStreamProto.getPointFeatureCollectionFieldAccessorTable();
			}
			// Returns the same list as getMembersList, typed as a list of MemberOrBuilder.
			[IKVM.Attributes.Signature("()Ljava/util/List<+Lucar/nc2/ft/point/remote/PointStreamProto$MemberOrBuilder;>;")]
			public java.util.List getMembersOrBuilderList()
			{
				return this.members_;
			}
			// Returns the same element as getMembers(index), viewed as MemberOrBuilder, with the
			// same bounds rule.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(2150)]
			public PointStreamProto.MemberOrBuilder getMembersOrBuilder(int index)
			{
				return (PointStreamProto.MemberOrBuilder)this.members_.@get(index);
			}
			// Checks the required fields and caches the answer. The message counts as complete
			// only when both the name and timeUnit bits are set and every member reports
			// isInitialized. For example, with name set and timeUnit missing, it returns false at
			// the second check without looking at members and stores 0. With both strings set and
			// an empty members list, it returns true and stores 1.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(new byte[]
			{
				167,
				254,
				104,
				137,
				104,
				103,
				130,
				104,
				103,
				130,
				107,
				110,
				103,
				226,
				61,
				230,
				70,
				103
			})]
			public sealed override bool isInitialized()
			{
				int memoized = this.memoizedIsInitialized;
				bool result;
				// Any cached value other than -1 short-circuits, so later calls never re-examine
				// the fields.
				if (memoized != -1)
				{
					result = (memoized == 1);
				}
				else
				{
					if (!this.hasName())
					{
						this.memoizedIsInitialized = 0;
						result = false;
					}
					else
					{
						if (!this.hasTimeUnit())
						{
							this.memoizedIsInitialized = 0;
							result = false;
						}
						else
						{
							result = true;
							int i = 0;
							// The loop stops at the first incomplete member, and a false result is
							// cached just like a missing string.
							while (i < this.getMembersCount())
							{
								if (!this.getMembers(i).isInitialized())
								{
									result = false;
									break;
								}
								i++;
							}
							this.memoizedIsInitialized = (sbyte)(result ? 1 : 0);
						}
					}
				}
				return result;
			}
			// Encodes fields in number order: name as field 1, timeUnit as field 2, each member as
			// field 3 in list order, then unknown fields. A string is written only when its
			// presence bit is set.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(new byte[]
			{
				168,
				21,
				103,
				107,
				141,
				107,
				141,
				112,
				56,
				166,
				108
			}), IKVM.Attributes.ThrowsAttribute(new string[]
			{
				"java.io.IOException"
			})]
			public override void writeTo(com.google.protobuf.CodedOutputStream output)
			{
				// The result is discarded; this call fills memoizedSerializedSize before any bytes
				// are written.
				this.getSerializedSize();
				if ((this.bitField0_ & 1) == 1)
				{
					output.writeBytes(1, this.getNameBytes());
				}
				if ((this.bitField0_ & 2) == 2)
				{
					output.writeBytes(2, this.getTimeUnitBytes());
				}
				int i = 0;
				while (i < this.members_.size())
				{
					output.writeMessage(3, (com.google.protobuf.MessageLite)this.members_.@get(i));
					i++;
				}
				// Unknown fields go last, matching their place in getSerializedSize.
				this.getUnknownFields().writeTo(output);
			}
			// Java serialization hook that defers entirely to GeneratedMessage, which decides the
			// replacement object written for this message.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(2221), IKVM.Attributes.ThrowsAttribute(new string[]
			{
				"java.io.ObjectStreamException"
			})]
			protected internal override object writeReplace()
			{
				return base.writeReplace();
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(2227), IKVM.Attributes.ThrowsAttribute(new string[]
			{
				"com.google.protobuf.InvalidProtocolBufferException"
			})]
			public static PointStreamProto.PointFeatureCollection parseFrom(com.google.protobuf.ByteString data)
			{
				// Merges the bytes into a fresh builder and passes it through Builder.buildParsedFrom to
				// produce the message. Malformed input raises InvalidProtocolBufferException.
				return PointStreamProto.PointFeatureCollection.Builder.buildParsedFrom((PointStreamProto.PointFeatureCollection.Builder)((com.google.protobuf.AbstractMessage.Builder)PointStreamProto.PointFeatureCollection.newBuilder()).mergeFrom(data));
			}
			// Same as the ByteString overload, except that extensions in the input are resolved
			// through extensionRegistry.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(2233), IKVM.Attributes.ThrowsAttribute(new string[]
			{
				"com.google.protobuf.InvalidProtocolBufferException"
			})]
			public static PointStreamProto.PointFeatureCollection parseFrom(com.google.protobuf.ByteString data, com.google.protobuf.ExtensionRegistryLite extensionRegistry)
			{
				return PointStreamProto.PointFeatureCollection.Builder.buildParsedFrom((PointStreamProto.PointFeatureCollection.Builder)((com.google.protobuf.AbstractMessage.Builder)PointStreamProto.PointFeatureCollection.newBuilder()).mergeFrom(data, extensionRegistry));
			}
			// Byte-array form of parseFrom; the whole array must hold exactly one message.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(2238), IKVM.Attributes.ThrowsAttribute(new string[]
			{
				"com.google.protobuf.InvalidProtocolBufferException"
			})]
			public static PointStreamProto.PointFeatureCollection parseFrom(byte[] data)
			{
				return PointStreamProto.PointFeatureCollection.Builder.buildParsedFrom((PointStreamProto.PointFeatureCollection.Builder)((com.google.protobuf.AbstractMessage.Builder)PointStreamProto.PointFeatureCollection.newBuilder()).mergeFrom(data));
			}
			// Byte-array form that also resolves extensions through extensionRegistry.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(2244), IKVM.Attributes.ThrowsAttribute(new string[]
			{
				"com.google.protobuf.InvalidProtocolBufferException"
			})]
			public static PointStreamProto.PointFeatureCollection parseFrom(byte[] data, com.google.protobuf.ExtensionRegistryLite extensionRegistry)
			{
				return PointStreamProto.PointFeatureCollection.Builder.buildParsedFrom((PointStreamProto.PointFeatureCollection.Builder)((com.google.protobuf.AbstractMessage.Builder)PointStreamProto.PointFeatureCollection.newBuilder()).mergeFrom(data, extensionRegistry));
			}
			// Reads the stream to its end as one message, so it cannot separate several messages
			// written back to back; parseDelimitedFrom handles that case.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(2249), IKVM.Attributes.ThrowsAttribute(new string[]
			{
				"java.io.IOException"
			})]
			public static PointStreamProto.PointFeatureCollection parseFrom(java.io.InputStream input)
			{
				return PointStreamProto.PointFeatureCollection.Builder.buildParsedFrom((PointStreamProto.PointFeatureCollection.Builder)((com.google.protobuf.AbstractMessage.Builder)PointStreamProto.PointFeatureCollection.newBuilder()).mergeFrom(input));
			}
			// Stream form that also resolves extensions through extensionRegistry; like the
			// overload above, it reads to end of stream.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(2255), IKVM.Attributes.ThrowsAttribute(new string[]
			{
				"java.io.IOException"
			})]
			public static PointStreamProto.PointFeatureCollection parseFrom(java.io.InputStream input, com.google.protobuf.ExtensionRegistryLite extensionRegistry)
			{
				return PointStreamProto.PointFeatureCollection.Builder.buildParsedFrom((PointStreamProto.PointFeatureCollection.Builder)((com.google.protobuf.AbstractMessage.Builder)PointStreamProto.PointFeatureCollection.newBuilder()).mergeFrom(input, extensionRegistry));
			}
			// Reads one length-prefixed message. mergeDelimitedFrom returns false when the stream
			// ends before any prefix byte, and then null is returned instead of a message, which
			// lets a caller loop until null. A stream that ends partway through a message throws
			// instead.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), IKVM.Attributes.LineNumberTable(new byte[]
			{
				168,
				98,
				102,
				105,
				137
			}), IKVM.Attributes.ThrowsAttribute(new string[]
			{
				"java.io.IOException"
			})]
			public static PointStreamProto.PointFeatureCollection parseDelimitedFrom(java.io.InputStream input)
			{
				PointStreamProto.PointFeatureCollection.Builder builder = PointStreamProto.PointFeatureCollection.newBuilder();
				return ((com.google.protobuf.AbstractMessage.Builder)builder).mergeDelimitedFrom(input) ? PointStreamProto.PointFeatureCollection.Builder.buildParsedFrom(builder) : null;
			}
		}
	}
}
