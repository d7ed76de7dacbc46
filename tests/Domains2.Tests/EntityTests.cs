using System.IO;
using System.Linq;
using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.GeographicFeatures.Domain;
using CalviNor.HydraulicStructures.Domain;
using NetTopologySuite.Geometries;
using Tests.Common;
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
            string shapefile = Shapefile.Squares("A", "B");
            var provider = new ESRIShapeFileProvider(new GeoReferenceBaseProviderInfo(shapefile, "Name", GeoReferenceBase.GeoReferenceBaseTypes.Farm, GeoReferenceBaseProviderInfo.ProviderTypes.ESRIShapeFile, 0, true));
            var all = provider.GetAll();
            Assert.Equal(new[] { "A (Farm)", "B (Farm)" }, all.Select(g => g.UniqueName));
            Assert.Same(all, provider.GetAll());
            Assert.Equal("B", Assert.Single(provider.GetAllInEnvelope(new Point(2.5, 0.5).Buffer(0.1))).Name);
            Directory.Delete(Path.GetDirectoryName(shapefile), true);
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

        [Theory]
        [InlineData(0, 5)]
        [InlineData(1, 95)]
        [InlineData(2, 50)]
        public void ReservoirLookupsAfterItsCurveIsCutShortReadTheShorterCurve(int lookup, double expected)
        {
            var reservoir = new ValleyDamedReservoir { CalculateLevel = true };
            foreach (var level in new[] { 90, 100, 120, 130 })
                reservoir.AddLevelVolumeRelations(new LevelVolumeRelation(level, (level - 90) * 10, level - 90));
            // A lookup near the top, then the curve cut to its first two points: the next lookup searches the shorter curve.
            reservoir.GetVolumeFromLevel(125);
            reservoir.LevelVolumeRelations.RemoveAt(3);
            reservoir.LevelVolumeRelations.RemoveAt(2);
            var lookups = new System.Func<double>[] { () => reservoir.GetSurfaceAreaFromVolume(50), () => reservoir.GetLevelFromVolume(50), () => reservoir.GetVolumeFromLevel(95) };
            Assert.Equal(expected, lookups[lookup](), 6);
        }
    }
}
