using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using GURU.Core.IO;
using GURU2.Data;
using GURU2.Data.DataSources;
using Xunit;

namespace GURU2.Tests
{
    public class RadarReaderTests
    {
        [Fact]
        public void NexradLevel2_SniffedAndItsRadialsDecoded()
        {
            string path = TestFiles.Temp("KTLX20220101_010000_V06");
            File.WriteAllBytes(path, TestFiles.NexradLevel2());
            var df = new DataFile(path);
            Assert.Equal(FileFormat.NEXRADMessage, df.Format);
            Assert.Equal("KTLX", df.SensorName);

            var vol = new NEXRADVolume(df, true);
            Assert.Equal("KTLX", vol.StationID);
            Assert.Equal(1, vol.VolumeNumber);
            Message1 m = Assert.Single(vol.DigitalRadarDataMessages);
            Assert.Equal(45.0, m.Azimuth, 2);
            Assert.Equal(466f, m.UnambiguousRange);
            Assert.Equal(new[] { 17f, float.NegativeInfinity, -32f }, m.Reflectivity);
            Assert.Equal(5f, m.Velocity[0]);
            Assert.True(float.IsNaN(m.Velocity[1]));
            Assert.Equal(5f, m.SpectrumWidth[0]);
            Assert.True(m.isVolumeStart() && m.isSweepStart());
            Assert.Equal(5, NEXRADVolume.GetPRFNumber(m.NyquistVelocity));
        }

        [Fact]
        public void NexradMessage31_WrittenBackAsRead()
        {
            var m = new Message31(new BinaryReaderBE(new MemoryStream(TestFiles.Message31())));
            var ms = new MemoryStream();
            m.Write(new BinaryWriterBE(ms));
            // The written message starts with the 12-byte channel header.
            ms.Position = 12;
            var again = new Message31(new BinaryReaderBE(ms));
            foreach (var x in new[] { m, again })
            {
                Assert.Equal(35.333f, x.RadarLat);
                Assert.Equal(20.21f, x.NyquistVelocity);
                Assert.Equal(new[] { "REF", "VEL", "SW", "ZDR", "PHI", "RHO", "CFP" }, x.Moments.Keys);
                Assert.Equal((136 + 60.5f) / 300f, x.Moments["RHO"].Data[0]);
            }
        }

        [Fact]
        public void HrdGrid_SniffedAndUnpacked()
        {
            var ms = new MemoryStream(TestFiles.HrdGrid());
            Assert.True(HRDGrid.isHRDGrid(ms));
            var grid = new HRDGrid(ms);
            Assert.Equal(new System.DateTime(2022, 9, 1, 1, 0, 0), grid.StartTime);
            Assert.Equal(10f, grid.Data[0, 0]);
            Assert.Equal(20f, grid.Data[1, 0]);
            Assert.Equal(float.NegativeInfinity, grid.Data[0, 1]);
            Assert.Equal(5f, grid.Data[1, 1]);
        }

        [Fact]
        public void UniversalFormat_SniffedAndItsRayRead()
        {
            string path = TestFiles.Temp("dow7.uf");
            File.WriteAllBytes(path, TestFiles.UniversalFormat());
            var df = new DataFile(path);
            Assert.Equal(FileFormat.UFVolume, df.Format);
            Assert.Equal("DOW7 (X)", df.SensorName);
            UFVolume vol = UFVolume.FromFile(df);
            UFRay ray = Assert.Single(Assert.Single(vol.Sweeps));
            Assert.Equal(90.0, ray.MandatoryHeader.Azimuth);
            Assert.Equal(35 + 10 / 60.0, ray.MandatoryHeader.Latitude, 6);
            Assert.Equal(new[] { 12.34f, float.NegativeInfinity, -2.5f }, ray.Data[0]);
        }

        [Fact]
        public void UniversalFormat_OptionalHeaderReadInEveryRay()
        {
            string path = TestFiles.Temp("dow7-optional.uf");
            byte[] ray = TestFiles.UniversalFormat(true);
            File.WriteAllBytes(path, ray.Concat(ray).ToArray());
            UFVolume vol = UFVolume.FromFile(new DataFile(path));
            Assert.Equal(2, vol.Rays.Count);
            Assert.All(vol.Rays, r => Assert.Equal("GURU2   ", r.OptionalHeader.ProjectName));
            Assert.Equal(new[] { 12.34f, float.NegativeInfinity, -2.5f }, vol.Rays[1].Data[0]);
        }

        [Fact]
        public void Dorade_SniffedReadAndWrittenBack()
        {
            string path = TestFiles.Temp("swp.1220501123015.DOW7.0.0.5_PPI_v1");
            File.WriteAllBytes(path, TestFiles.Dorade());
            var df = new DataFile(path);
            Assert.Equal(FileFormat.DORADESweep, df.Format);
            Assert.Equal("DOW7 (X)", df.SensorName);
            var sweep = new DORADESweep(df.DecompressedStream);
            Assert.Equal(new DateTime(2022, 5, 1, 12, 30, 15), sweep.RadarInfo.StartTime);
            Assert.Equal(ScanType.PPI, sweep.RadarInfo.ScanType);
            Assert.Equal(500, sweep.RadarInfo.AltitudeMSL);
            Assert.Equal(225, sweep.GetGateRange(1));

            string copy = TestFiles.Temp("swp.copy");
            sweep.Write(copy, false);
            var again = new DORADESweep(new MemoryStream(File.ReadAllBytes(copy)));
            foreach (var s in new[] { sweep, again })
            {
                DORADERay ray = Assert.Single(s.PublicRays);
                Assert.Equal(90f, ray.RYIB.Azimuth);
                Assert.Equal(90f, s.RotationAngleBlock.Entries[0].RotationAngle);
                Assert.Equal(new[] { 12.5f, float.NegativeInfinity, -10f }, ray.Products["DBZ"].Data);
            }
            Assert.Equal(35.5, again.RadarInfo.Latitude);
            Assert.Equal(300, again.GetGateRange(2));
        }

        [Fact]
        public void SigmetRaw_SniffedAndItsInterleavedRaysDecoded()
        {
            string path = TestFiles.Temp("DOW7220501123015.RAW1A2B");
            File.WriteAllBytes(path, TestFiles.SigmetRaw());
            var df = new DataFile(path);
            Assert.Equal(FileFormat.SigmetRAW, df.Format);
            Assert.Equal("DOW7 (X)", df.SensorName);
            var raw = SigmetRAWFile.FromFile(df);
            Assert.Equal(new[] { "VEL", "REF" }, raw.GetProductNames());
            Assert.Equal(-22.5, raw.ProductHeader.ProductEnd.Latitude);
            SigmetRay vel = raw.SweepData[0][0][0], dbz = raw.SweepData[0][1][0];
            Assert.Equal(90.0, dbz.Azimuth);
            Assert.Equal(new[] { 8f, 0f, float.NegativeInfinity }, vel.Data);
            Assert.Equal(new[] { 10f, float.NegativeInfinity, -5.5f }, dbz.Data);
        }

        [Fact]
        public void SigmetRaw_ProductWithNoScalingLoadsAsNoData()
        {
            string path = TestFiles.Temp("DOW7220501123015.RAW1A2C");
            File.WriteAllBytes(path, TestFiles.SigmetRaw(20));
            var raw = SigmetRAWFile.FromFile(new DataFile(path));
            Assert.Equal(new[] { "VEL", "RHO" }, raw.GetProductNames());
            Assert.Equal(new[] { 8f, 0f, float.NegativeInfinity }, raw.SweepData[0][0][0].Data);
            Assert.All(raw.SweepData[0][1][0].Data, x => Assert.Equal(float.NegativeInfinity, x));
        }

        [Fact]
        public void Mdv_GzippedFileSniffedAndItsLevelInflated()
        {
            string path = TestFiles.Temp("120000.mdv.gz");
            byte[] mdvBytes = TestFiles.Mdv();
            using (var gz = new GZipStream(File.Create(path), CompressionMode.Compress)) gz.Write(mdvBytes, 0, mdvBytes.Length);
            var df = new DataFile(path);
            Assert.Equal(FileFormat.MDVFile, df.Format);
            var mdv = new MDVFile(df);
            FieldHeader field = Assert.Single(mdv.FieldHeaders);
            Assert.Equal("DBZ", new string(field.field_name).TrimEnd('\0'));
            Assert.Equal(new[] { 2, 2, 1, 3 }, new[] { field.nx, field.ny, field.nz, field.proj_type });
            Assert.Equal(-30f, field.bias);
            Assert.Equal(0.5f, mdv.VLevelHeaders[0].level[0]);
            Assert.Equal(new byte[] { 100, 0, 80, 120 }, mdv.FieldData[0].DecompressedData[0]);
        }

        [Fact]
        public void Mdv_FieldWithFewerLevelsThanTheFileReadsItsOwnLevelTable()
        {
            // Another field of two levels would make the file-wide maximum 2; this field has one.
            var mdv = new MDVFile(new DataFile("120000.mdv", new MemoryStream(TestFiles.Mdv(2)), FileFormat.MDVFile));
            Assert.Equal(2, mdv.MasterHeader.max_nz);
            Assert.Equal(new byte[] { 100, 0, 80, 120 }, Assert.Single(mdv.FieldData[0].DecompressedData));
        }

        [Fact]
        public void MrmsGrib2_SectionsAndPngFieldDecoded()
        {
            // Read section by section as the MRMSGRIB2 constructor does: that constructor cannot
            // be compiled on Mono without WPF, as the data section's error path names Program.
            var br = new DualBinaryReader(new MemoryStream(TestFiles.MrmsGrib2()));
            Assert.Equal("GRIB", new string(br.ReadChars(4)));
            br.ReadBytes(12);
            var id = new GRIB2IdentificationSection(br);
            var grid = new MRMSGRIB2GridDefinition(br);
            Assert.Equal(500u, new MRMSGRIB2ProductDefinitionSection(br).FirstFixedSurfaceValueScaled);
            var drs = new MRMSGRIB2DataRepresentationSection(br);
            new MRMSGRIB2BitmapSection(br);
            uint length = br.ReadUInt32BE(); br.ReadByte();
            var png = new GrayscalePNG(br.ReadBytes((int)length - 5), drs.RequiredBits);
            Assert.Equal("7777", new string(br.ReadChars(4)));
            Assert.Equal(new[] { 2022, 30 }, new int[] { id.Year, id.Minute });
            Assert.Equal(new[] { 3u, 2u }, new[] { grid.ParallelPointCount, grid.MeridianPointCount });
            Assert.Equal(new[] { 55.0, -130.0, 0.01 }, new[] { grid.Latitude1, grid.Longitude1, grid.XIncrement });
            Assert.Equal(-10f, drs.ReferenceValue);
            Assert.Equal(1, drs.DecimalScaleFactor);
            byte[] row = png.ImageData2D[0];
            Assert.Equal(300, row[2] << 8 | row[3]);
            Assert.Equal(new byte[] { 0, 1, 0, 2, 255, 255 }, png.ImageData2D[1]);
        }
    }
}
