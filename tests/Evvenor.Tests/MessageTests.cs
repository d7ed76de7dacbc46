/*
 * Round-trips protocol buffer messages for the NcStream, point-stream and file-system schemas
 * through the Java-style generated API. Shared builders give one valid message of each kind; tests
 * change a field or append an unknown field, serialize, parse back and compare. The missing-field
 * tests serialize with buildPartial, which skips the required-field check, so the error appears
 * only in parseFrom.
 */
using System.Linq;
using com.google.protobuf;
using evvenor.nc2.ft.point.remote;
using evvenor.nc2.stream;
using thredds.filesystem;
using Xunit;

namespace Evvenor.Tests
{
    public class MessageTests
    {
        // Field 99, varint 42: a field none of the messages knows.
        private static readonly byte[] UnknownField = { 0x98, 0x06, 0x2A };

        /// <summary>
        /// Returns the builder, not the message, so tests can change the data type or clear a field
        /// before building.
        /// </summary>
        private static NcStreamProto.Data.Builder Data()
        {
            return NcStreamProto.Data.newBuilder().setVarName("temp").setDataType(NcStreamProto.DataType.CHAR).setBigend(false).setVersion(2).setCrc32(-7);
        }

        private static PointStreamProto.PointFeatureCollection.Builder Collection()
        {
            // Member is given the default Section instance, leaving that nested message with no
            // fields set.
            PointStreamProto.Member member = PointStreamProto.Member.newBuilder().setName("t").setUnits("K")
                .setDataType(NcStreamProto.DataType.CHAR).setSection(NcStreamProto.Section.getDefaultInstance()).build();
            return PointStreamProto.PointFeatureCollection.newBuilder().setName("obs").setTimeUnit("s").addMembers(member);
        }

        private static FileSystemProto.File.Builder File()
        {
            FileSystemProto.Attribute att = FileSystemProto.Attribute.newBuilder().setName("size").setType(FileSystemProto.Attribute.Type.INT).setLen(1).build();
            return FileSystemProto.File.newBuilder().setName("a.nc").setIsDirectory(false).setLastModified(1700000000000L).setLength(5).addAtts(att);
        }

        [Fact]
        public void NcStreamHeaderAndDataRoundTripKeepingUnknownFields()
        {
            // Protobuf writes known fields before unknown ones, so appending the unknown field at
            // the end lets whole byte arrays be compared after parsing.
            byte[] bytes = Data().build().toByteArray().Concat(UnknownField).ToArray();
            NcStreamProto.Data data = NcStreamProto.Data.parseFrom(bytes);
            Assert.Equal(bytes, data.toByteArray());
            Assert.Equal("temp", data.getVarName());
            Assert.False(data.getBigend());
            // A negative crc32 survives the round trip.
            Assert.Equal(-7, data.getCrc32());

            NcStreamProto.Attribute att = NcStreamProto.Attribute.newBuilder().setName("units").setType(NcStreamProto.Attribute.Type.STRING).setLen(1).addSdata("m").build();
            NcStreamProto.Variable variable = NcStreamProto.Variable.newBuilder().setName("h").setDataType(NcStreamProto.DataType.CHAR)
                .addShape(NcStreamProto.Dimension.newBuilder().setName("x").setLength(3)).addAtts(att).addDimIndex(0).addDimIndex(300).build();
            NcStreamProto.Group.Builder header = NcStreamProto.Group.newBuilder().setName("root").addVars(variable);
            // The dimension builder is added to the group first and filled afterwards; build()
            // still includes it.
            header.addDimsBuilder().setName("x").setLength(3);
            // mergeFrom returns a base builder type, so the result is cast back before build.
            NcStreamProto.Group group = ((NcStreamProto.Group.Builder)NcStreamProto.Group.newBuilder().mergeFrom(header.build().toByteArray())).build();
            NcStreamProto.Variable read = group.getVars(0);
            Assert.Equal(3L, group.getDims(0).getLength());
            Assert.Equal("x", read.getShape(0).getName());
            Assert.Equal("m", read.getAtts(0).getSdata(0));
            Assert.Equal(300, read.getDimIndex(1));
        }

        [Fact]
        public void NcStreamDataOfEachTypeAndTypedAttributesRoundTrip()
        {
            foreach (var type in new[] { NcStreamProto.DataType.BYTE, NcStreamProto.DataType.INT, NcStreamProto.DataType.DOUBLE, NcStreamProto.DataType.STRING, NcStreamProto.DataType.OPAQUE })
                Assert.Same(type, NcStreamProto.Data.parseFrom(Data().setDataType(type).build().toByteArray()).getDataType());

            NcStreamProto.Attribute att = NcStreamProto.Attribute.newBuilder().setName("scale").setType(NcStreamProto.Attribute.Type.DOUBLE).setLen(1).build();
            NcStreamProto.Variable read = NcStreamProto.Variable.parseFrom(NcStreamProto.Variable.newBuilder().setName("t").setDataType(NcStreamProto.DataType.FLOAT).addAtts(att).build().toByteArray());
            Assert.Same(NcStreamProto.DataType.FLOAT, read.getDataType());
            Assert.Same(NcStreamProto.Attribute.Type.DOUBLE, read.getAtts(0).getType());
            // The Attribute message's first nested enum has seven values; adding or removing a
            // type changes this count.
            Assert.Equal(7, ((Descriptors.EnumDescriptor)NcStreamProto.Attribute.getDescriptor().getEnumTypes().get(0)).getValues().size());
        }

        [Fact]
        public void NcStreamDataMissingRequiredFieldFailsToParse()
        {
            // Only the version is set, and buildPartial still serializes the incomplete message.
            byte[] bytes = NcStreamProto.Data.newBuilder().setVersion(1).buildPartial().toByteArray();
            Assert.Throws<InvalidProtocolBufferException>(() => NcStreamProto.Data.parseFrom(bytes));
        }

        [Fact]
        public void PointFeatureCollectionRoundTripKeepingUnknownFields()
        {
            byte[] bytes = Collection().build().toByteArray().Concat(UnknownField).ToArray();
            PointStreamProto.PointFeatureCollection read = PointStreamProto.PointFeatureCollection.parseFrom(bytes);
            Assert.Equal(bytes, read.toByteArray());
            Assert.Equal("obs", read.getName());
            Assert.Equal("s", read.getTimeUnit());
            Assert.Equal("K", read.getMembers(0).getUnits());
        }

        [Fact]
        public void PointFeatureCollectionMissingRequiredFieldFailsToParse()
        {
            // Clearing only the time unit leaves an otherwise complete collection missing one
            // required field.
            byte[] bytes = Collection().clearTimeUnit().buildPartial().toByteArray();
            Assert.Throws<InvalidProtocolBufferException>(() => PointStreamProto.PointFeatureCollection.parseFrom(bytes));
        }

        [Fact]
        public void FileSystemEntryRoundTripKeepingUnknownFields()
        {
            byte[] bytes = File().build().toByteArray().Concat(UnknownField).ToArray();
            FileSystemProto.File read = FileSystemProto.File.parseFrom(bytes);
            Assert.Equal(bytes, read.toByteArray());
            Assert.Equal("a.nc", read.getName());
            // A 64-bit value beyond the int range survives the round trip.
            Assert.Equal(1700000000000L, read.getLastModified());
            Assert.Same(FileSystemProto.Attribute.Type.INT, read.getAtts(0).getType());
        }

        [Fact]
        public void FileSystemEntryMissingRequiredFieldFailsToParse()
        {
            // Clearing only the directory flag leaves one required field missing.
            byte[] bytes = File().clearIsDirectory().buildPartial().toByteArray();
            Assert.Throws<InvalidProtocolBufferException>(() => FileSystemProto.File.parseFrom(bytes));
        }
    }
}
