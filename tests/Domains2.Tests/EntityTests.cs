using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.GeographicFeatures.Domain;
using CalviNor.HydraulicStructures.Domain;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using Xunit;

namespace Domains2.Tests
{
    public class EntityTests
    {
        [Fact]
        public void TypeDescriptionsComeFromTheEmbeddedResources()
        {
            Assert.Equal("Limites de concelho", GeoReferenceBase.GetTypeDescription(GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits));
            Assert.Equal(GeoReferenceBase.GeoReferenceBaseTypes.WaterBodies, GeoReferenceBase.GetTypeByString("Massas de Água"));
            Assert.Equal("Partly Cloudy", VisitedPoint.GetSkyWeatherTypesValues()[VisitedPoint.SkyWeatherTypes.PartlyCloudySky]);
        }

        [Fact]
        public void ShapeFileProviderReadsFeaturesAsGeoReferencesOfItsType()
        {
            var basePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "domains2_" + System.Guid.NewGuid().ToString("N"));
            var squares = new IGeometry[2];
            for (int i = 0; i < 2; i++)
                squares[i] = GeometryFactory.Default.CreatePolygon(new[] { new Coordinate(2 * i, 0), new Coordinate(2 * i + 1, 0), new Coordinate(2 * i + 1, 1), new Coordinate(2 * i, 1), new Coordinate(2 * i, 0) });
            new ShapefileWriter(GeometryFactory.Default).Write(basePath, GeometryFactory.Default.CreateGeometryCollection(squares));
            var header = new DbaseFileHeader { NumRecords = 2 };
            header.AddColumn("Name", 'C', 10, 0);
            var dbf = new DbaseFileWriter(basePath + ".dbf");
            dbf.Write(header);
            foreach (var name in new[] { "A", "B" }) dbf.Write(new System.Collections.ArrayList { name });
            dbf.Close();
            var provider = new ESRIShapeFileProvider(new GeoReferenceBaseProviderInfo(basePath + ".shp", "Name", GeoReferenceBase.GeoReferenceBaseTypes.Farm, GeoReferenceBaseProviderInfo.ProviderTypes.ESRIShapeFile, 0, true));
            var all = provider.GetAll();
            Assert.Equal(new[] { "A (Farm)", "B (Farm)" }, System.Linq.Enumerable.Select(all, g => g.UniqueName));
            Assert.Same(all, provider.GetAll());
            Assert.Equal("B", Assert.Single(provider.GetAllInEnvelope(squares[1].Centroid.Buffer(0.1))).Name);
            foreach (var file in System.IO.Directory.GetFiles(System.IO.Path.GetTempPath(), System.IO.Path.GetFileName(basePath) + ".*"))
                System.IO.File.Delete(file);
        }

        [Theory]
        [InlineData(CrossSection.CrossSectionTypes.Rectangular, 2, 3, 0, 1.5, 3, 450)]
        [InlineData(CrossSection.CrossSectionTypes.Trapezoidal, 2, 4, 8, 1, 6, 500)]
        [InlineData(CrossSection.CrossSectionTypes.Circular, 2, 0, 0, 1, 2, 50 * System.Math.PI)]
        public void ChannelReachVolumeDepthAndSurfaceFollowTheCrossSection(CrossSection.CrossSectionTypes type, double g1, double g2, double g3, double depth, double width, double expectedVolume)
        {
            var reach = new ChannelReach { Length = 100 };
            reach.CrossSection = new CrossSection { CrossSectionType = type, Geometry1 = g1, Geometry2 = g2, Geometry3 = g3 };
            var volume = reach.GetVolumeFromLevel(depth);
            Assert.Equal(expectedVolume, volume, 6);
            Assert.Equal(depth, reach.GetDepthFromVolume(volume), 6);
            Assert.Equal(depth, reach.GetLevelFromVolume(volume), 6);
            Assert.Equal(width * 100, reach.GetSurfaceAreaFromVolume(volume), 6);
            Assert.Equal(g1, reach.GetDepthFromVolume(volume * 100));
        }

        [Fact]
        public void GatesRampTheirFlowByMaximumFlowOverOpenClosingTime()
        {
            var gate = new ManualGate { MaximumFlow = 10, OpenClosingTime = 100, OpenGradually = true };
            gate.OpenGate(60);
            Assert.Equal(6, gate.CurrentFlowNew, 6);
            Assert.Equal(Gate.GateStatusTypes.OPENINGGATE, gate.GateStatus);
            gate.CurrentFlowOld = gate.CurrentFlowNew;
            gate.OpenGate(60);
            Assert.Equal(10, gate.CurrentFlowNew);
            Assert.Equal(Gate.GateStatusTypes.OPENGATESTOPPED, gate.GateStatus);
            gate.CurrentFlowOld = 10;
            gate.CloseGate(30);
            Assert.Equal(7, gate.CurrentFlowNew, 6);
            Assert.Equal(Gate.GateStatusTypes.CLOSINGGATE, gate.GateStatus);
            gate.OpenGradually = false;
            gate.CloseGate(1);
            Assert.Equal(0, gate.CurrentFlowNew);
            Assert.Equal(Gate.GateStatusTypes.FULLYCLOSED, gate.GateStatus);
        }

        [Fact]
        public void ReservoirLevelsFollowTheUsableVolume()
        {
            var reservoir = new ValleyDamedReservoir { CalculateLevel = true, MinimumExplorationLevel = 100, FullStorgeLevel = 120 };
            reservoir.AddLevelVolumeRelations(new LevelVolumeRelation(90, 0, 0));
            reservoir.AddLevelVolumeRelations(new LevelVolumeRelation(100, 100, 10));
            reservoir.AddLevelVolumeRelations(new LevelVolumeRelation(120, 500, 30));
            Assert.Equal(110, reservoir.GetLevelFromPercentageOfUsableVolume(50), 6);
            Assert.Equal(25, reservoir.GetUsableVolumePercentage(105), 6);
            Assert.Equal(20, reservoir.GetSurfaceAreaFromVolume(300), 6);
            Assert.Throws<System.NotSupportedException>(() => reservoir.GetVolumeFromLevel(121));
        }
    }
}
