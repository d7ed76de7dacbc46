/*
 * Tests the geographic feature manager and the validator. A manager with one shapefile provider is
 * saved to a config file and loaded back, and the loaded manager is queried by type, by name and
 * by envelope. The last two tests check loading from a missing file and the name rule of the
 * validator.
 */
using System;
using System.IO;
using CalviNor.GeographicFeatures.Business;
using CalviNor.GeographicFeatures.Domain;
using NetTopologySuite.Geometries;
using Tests.Common;
using Xunit;

namespace Risk.Tests
{
    public class GeographicFeaturesTests
    {
        [Fact]
        public void ManagerSavedAndLoadedReadsTheAreasOfItsShapefileProviders()
        {
            string folder = Temp.Folder();
            // Two areas, with their squares starting at x 0 and x 20, so that the queries below
            // can tell them apart.
            string shapefile = Data.WriteShapefile(folder, Tuple.Create("Evora", Data.Square(0, 0)), Tuple.Create("Beja", Data.Square(20, 0)));
            var manager = new GeoReferenceBaseManager();
            // "Name" is the shapefile attribute that supplies each area's name, and the areas are
            // of the county type.
            manager.AddProvider(new GeoReferenceBaseProviderInfo(shapefile, "Name", GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits, GeoReferenceBaseProviderInfo.ProviderTypes.ESRIShapeFile, 0, true));
            manager.Save(Path.Combine(folder, "manager.config"));

            // Only the config file is read back; the areas come from the shapefile its provider
            // names.
            var loaded = GeoReferenceBaseManager.Load(Path.Combine(folder, "manager.config"));

            var beja = Assert.Single(loaded.GetByTypeAndByName(GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits, "Beja"));
            Assert.True(beja.Geometry.Contains(new Point(25, 5)));
            Assert.Equal(2, loaded.GetByType(GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits).Count);
            // No provider supplies district limits, so that type yields an empty list.
            Assert.Empty(loaded.GetByType(GeoReferenceBase.GeoReferenceBaseTypes.DistrictLimits));
            // The query square starting at (-5, -5) overlaps the square at 0 but not the one at
            // 20.
            Assert.Equal("Evora", Assert.Single(loaded.GetInEnvelope(Data.Square(-5, -5))).Name);
        }

        [Fact]
        public void LoadOfAMissingFileGivesAnEmptyManager()
        {
            // A missing file yields a manager with no providers, without any exception.
            Assert.Empty(GeoReferenceBaseManager.Load(Path.Combine(Temp.Folder(), "none.config")).Providers);
        }

        [Fact]
        public void ValidatorAsksForAName()
        {
            // The validator returns a message when the name is missing and an empty string when it
            // is valid.
            Assert.Equal("No name given", ObjectValidator.ValidateGeoReferenceBase(new GeoReferenceBase(), null));
            Assert.Equal("", ObjectValidator.ValidateGeoReferenceBase(new GeoReferenceBase("Beja"), null));
        }
    }
}
