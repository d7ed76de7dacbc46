using System.IO;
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
    }
}
