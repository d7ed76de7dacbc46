using System;
using System.IO;
using System.Linq;
using System.Text;
using CalviNor.CoastalRisk.Business;
using CalviNor.CoastalRisk.DAL;
using CalviNor.CoastalRisk.Domain;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using CalviNor.VehicleTracking.Domain;
using GeoAPI.Geometries;
using MOHID.Operational.Business;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;
using NetTopologySuite.Geometries;
using PT.FrameworkIntegration.DAL;
using Tests.Common;

namespace CoastalRisk.Tests
{
    /// <summary>
    /// A coast along longitude -9 from latitude 37.5 to 39.5, the shallow-water zone a 0.1 degree strip west of
    /// it, uniform model fields (wind 10 m/s, current 0.4 m/s, waves 3 m) and cargo vessels of 10 knots.
    /// </summary>
    public static class CoastalWorld
    {
        public const double Wind = 10, Current = 0.4, Waves = 3, Speed = 10;
        static string zone;

        public static IGeometry CoastLine
        {
            get { return new LineString(new[] { new Coordinate(-9, 37.5), new Coordinate(-9, 39.5) }); }
        }

        /// <summary>The settings pointing at the zone shapefile, with the drift model off.</summary>
        public static Configuration Settings()
        {
            var configuration = Configuration.CurrentConfiguration;
            if (zone == null)
                zone = Shapefile.Write(Path.Combine(Temp.Folder(), "zone"), "Name", new[] { "zone" }, Shapefile.Box(-9.1, 37.5, 0.1, 2));
            configuration.PathToShapeFileShallowWaterFile = zone;
            configuration.DetermineRiskUsingLagrangian = false;
            configuration.PathToFileKml = "";
            return configuration;
        }

        /// <summary>The only active shoreline is the coast line, with the given indexes.</summary>
        public static GeoLocation Coast(string name, double environmental, double socioEconomic)
        {
            var coast = new GeoLocation(name, name, CoastLine) { Active = true };
            coast.AddIndex(new GeoLocationIndexes(new DateTime(2021, 1, 1), environmental, socioEconomic, 0));
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                foreach (var g in new CoastalRiskDAL(scope).GeoLocation.GetAll()) g.Active = false;
                scope.Save(coast);
            }
            return coast;
        }

        /// <summary>Model results of the three domains (MM5, MOHID, WW3) stored from an hour before the instant.</summary>
        public static void Forcing(DateTime instant)
        {
            var grid = Grid.BuildConstantGrid(-10, 37, 0, 0.5, 0.5, 4, 6, 4, null);
            foreach (var field in new[] { Tuple.Create("MM5", "wind modulus", Wind), Tuple.Create("MOHID", "velocity modulus", Current), Tuple.Create("WW3", "significant wave height", Waves) })
            {
                ModelDomain domain;
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                {
                    var dal = new OperationalDAL(scope);
                    domain = dal.ModelDomain.GetByName(field.Item1);
                    if (domain == null) scope.Save(domain = new ModelDomain(field.Item1, ModelDomain.ModelTypes.MohidWater));
                }
                var levels = new[] { instant.AddHours(-1), instant.AddHours(1) }.Select(t =>
                {
                    var g = new GridData(grid) { Instant = t };
                    for (int i = 0; i < 6; i++) for (int j = 0; j < 4; j++) { g.Values[i, j] = field.Item3; g.Mapping[i, j] = true; }
                    return g;
                }).ToList();
                string file = Path.Combine(Temp.Folder(), field.Item1 + ".hdf5");
                HDFFileHandler.WriteGridBasedHDFFile(file, new Parameter(field.Item2), levels, levels[0]);
                ModelledHDFFileHandler.InsertHDFFileIntoDB(file, domain);
            }
        }

        public static Vessel Cargo(string mmsi, double longitude, double latitude, DateTime instant)
        {
            var vessel = new Vessel("Cargo " + mmsi, "PT", mmsi, Vessel.VesselTypes.Cargo) { DeadWeight = 20000 };
            vessel.AddNewPosition(new VehiclePosition(longitude, latitude, Speed, 90, VehiclePosition.VehicleStatusTypes.Underway, instant));
            Db.Save(vessel);
            return vessel;
        }

        /// <summary>
        /// A sensitivity map in the layout KMLHandler reads: a folder "Carta..." of one folder per shoreline,
        /// each with its description and the ISL and socio-economic indexes.
        /// </summary>
        public static string Kml(params Tuple<string, string, string>[] shores)
        {
            var kml = new StringBuilder("<kml><Document><Folder><name>Carta de Sensibilidade</name>");
            foreach (var shore in shores)
                kml.Append("<Folder><name>" + shore.Item1 + "</name><Placemark><name>" + shore.Item1 + "</name><description>" + new string('p', 32) + shore.Item1 +
                    new string('s', 30) + "</description><LineString><coordinates>-9,37.5,0 -9,39.5,0</coordinates></LineString>" +
                    "<Snippet>(ISL) 1;" + shore.Item2 + " tr Índice Socio-Económico" + new string('x', 39) + shore.Item3 + " tr</Snippet></Placemark></Folder>");
            string file = Path.Combine(Temp.Folder(), "atlascosteiro.kml");
            File.WriteAllText(file, kml + "</Folder></Document></kml>");
            return file;
        }
    }
}
