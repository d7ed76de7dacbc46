using System;
using System.IO;
using System.Linq;
using GURU2.Data;
using GURU2.Data.DataSources;
using GURU2.Rendering;
using SlimDX.Direct3D11;
using Xunit;

namespace GURU2.Tests
{
    /// <summary>
    /// Radar files loaded as the viewer loads a dropped file: the start-up steps of MainWindow
    /// (device, font, effect, radar index beside the executable), then the analysis series' ingestor.
    /// </summary>
    public class IngestorTests
    {
        static IngestorTests()
        {
            Renderer.LoadAssets();
            Renderer.Initialize(new Device(DriverType.Hardware, DeviceCreationFlags.BgraSupport, new[] { FeatureLevel.Level_11_0 }));
            GURU2.Data.Metadata.RadarIndex.Ingest(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "known_radars.gis"));
        }

        static RadarVolume Ingest(string path, string sensor)
        {
            var df = new DataFile(path);
            Assert.Equal(sensor, df.SensorName);
            var series = new AnalysisDataSeries(sensor + " / Analysis - 1", sensor);
            df.CompleteDecompress();
            return (RadarVolume)Assert.Single(series.Ingestor.ProcessFile(df));
        }

        [Fact]
        public void Nexrad_VolumeIsKeptWithTheIndexedSite()
        {
            string path = TestFiles.Temp("KTLX20220101_010000_V06");
            File.WriteAllBytes(path, TestFiles.NexradLevel2());
            Sweep sweep = Ingest(path, "KTLX").Sweeps.First(x => x.Products.Contains("REF"));
            Assert.Equal(35.3331, sweep.RadarInfo.Latitude, 4);
            Assert.Equal(45.0, sweep.Rays.Single().Azimuth, 2);
            Assert.Equal(17f, sweep.Rays[0].Moments[sweep.GetProductCode("REF")][0]);
        }

        [Fact]
        public void Odim_ScansBecomeTheVolumesSweeps()
        {
            string path = TestFiles.Temp("se50_20240601T1200.pvol.h5");
            TestFiles.OdimVolume(path);
            RadarVolume rv = Ingest(path, "SE50 (C)");
            Assert.Equal(new[] { 0.5, 1.5 }, rv.Sweeps.Select(x => x.Rays[0].RawElevation));
            Sweep sweep = rv.Sweeps[0];
            Assert.Equal("SE50", sweep.RadarInfo.Name);
            Assert.Equal(59.5, sweep.RadarInfo.Latitude);
            // Ordered by time: a1gate 2 makes the ray centred on 225 degrees the first.
            Assert.Equal(new[] { 225.0, 315.0, 45.0, 135.0 }, sweep.Rays.Select(x => x.Azimuth));
            Assert.Equal(new DateTime(2024, 6, 1, 12, 0, 5), sweep.Rays[1].Time);
            float[] dbzh = sweep.Rays.Single(x => x.Azimuth == 135).Moments[sweep.GetProductCode("DBZH")];
            Assert.Equal(new[] { 0.5f, 1f, float.NegativeInfinity }, dbzh);
            Assert.Equal(0f, sweep.Rays[0].Moments[sweep.GetProductCode("VRADH")][0]);
            Assert.Equal(500.0, sweep.Rays[0].RangeToFirstGate);
        }

        [Fact]
        public void AirborneCfRadial_RotationTurnedAsByTheDoradeReader()
        {
            // Four rays of a tail radar (rotation 0, 90, 180, 270, no roll), one gate each.
            var cf = (CFRadialVolume)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(CFRadialVolume));
            cf.RadarName = "TA-P3"; cf.PlatformType = "aircraft_tail"; cf.PrimaryAxis = "axis_y_prime"; cf.ScanMode = new[] { "vertical_pointing" };
            cf.Frequencies = new[] { 9.4e9f }; cf.FixedAngles = new[] { -20f };
            cf.Latitude = new[] { 25.0, 25.0, 25.0, 25.0 }; cf.Longitude = new[] { -80.0, -80.0, -80.0, -80.0 }; cf.Altitude = new[] { 3000.0, 3000.0, 3000.0, 3000.0 };
            cf.Azimuths = new[] { 0f, 0f, 0f, 0f }; cf.Elevations = new[] { 90f, 0f, -90f, 0f }; cf.RotationAngles = new[] { 0f, 90f, 180f, 270f }; cf.Roll = new float[4];
            cf.StartTime = new DateTime(2022, 9, 1, 12, 0, 0); cf.Times = new[] { 0.0, 1, 2, 3 };
            cf.RangeToFirstGate = new float[4]; cf.GateSize = new[] { 150f, 150f, 150f, 150f }; cf.NyquistVelocity = new[] { 13f }; cf.UnambiguousRange = new[] { 50000f };
            cf.Moments = new[] { "DBZ" }; cf.Units = new[] { "dBZ" }; cf.Data = new[] { Enumerable.Range(0, 4).Select(i => new[] { 10f + i }).ToArray() };
            var sweep = new AirborneVerticalSweep(cf, new DataFile("cfrad.20220901_120000.000_TA-P3_v1_s00_el-20.00_AIR.nc", new MemoryStream(), FileFormat.Unknown), 0);
            Assert.Equal(new[] { 90.0, 180.0, 270.0, 0.0 }, sweep.Rays.Select(x => x.RotationAngle));
        }

        [Fact]
        public void RadarVolume_StepsUpAndDownAtTheSameTime()
        {
            var rv = new RadarVolume();
            rv.CutsByAngle.Add(new System.Collections.Generic.List<Cut>());
            rv.CutsByAngle.Add(new System.Collections.Generic.List<Cut>());
            // Three volumes of two angles; a cut's Index counts all cuts in time order.
            for (int i = 0; i < 6; i++) rv.CutsByAngle[i % 2].Add(new Cut(new RHI(), i, i % 2) { IndexWithinLayer = i / 2 });
            Assert.True(rv.HasLayerUp(rv.CutsByAngle[0][1], out DatasetLayerGroup up));
            Assert.Same(rv.CutsByAngle[1][1], up);
            Assert.True(rv.HasLayerDown(rv.CutsByAngle[1][0], out DatasetLayerGroup down));
            Assert.Same(rv.CutsByAngle[0][0], down);
        }
    }
}
