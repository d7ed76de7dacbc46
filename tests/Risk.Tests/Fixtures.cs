using System;
using System.Collections;
using CalviNor.BDManager;
using CalviNor.Utils;
using GeoAPI.Geometries;
using NetTopologySuite.IO;
using Tests.Common;
using Xunit;

namespace Risk.Tests
{
    /// <summary>A database of its own, and the settings folders in a temporary folder.</summary>
    public sealed class DatabaseFixture : IDisposable
    {
        public DatabaseFixture()
        {
            ConfigurationBase.ApplicationDataFolder = Temp.Folder();
            TestDatabase.Create("risk_tests");
        }

        public void Dispose() { TestDatabase.Drop(BDManagerBaseClassNH.ConnectionString); }
    }

    /// <summary>The database tests share the manager's one session factory, so they share one database.</summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }

    public static class Data
    {
        /// <summary>A square of side 10 with its lower left corner at (x, y).</summary>
        public static IPolygon Square(double x, double y)
        {
            return Shapefile.Box(x, y, 10, 10);
        }

        /// <summary>Writes areas.shp/.shx/.dbf in the folder: the squares, each with a Name.</summary>
        public static string WriteShapefile(string folder, params Tuple<string, IPolygon>[] features)
        {
            return Shapefile.Write(System.IO.Path.Combine(folder, "areas"), "Name", Array.ConvertAll(features, f => f.Item1), Array.ConvertAll(features, f => (IGeometry)f.Item2));
        }

        public static void WriteDbf(string file, DbaseFileHeader header, int count, Func<int, IList> record)
        {
            var writer = new DbaseFileWriter(file);
            writer.Write(header);
            for (int i = 0; i < count; i++) writer.Write(record(i));
            writer.Close();
        }
    }
}
