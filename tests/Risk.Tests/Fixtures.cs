using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CalviNor.BDManager;
using CalviNor.Utils;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using Npgsql;
using PT.FrameworkIntegration.DAL;
using Xunit;

namespace Risk.Tests
{
    /// <summary>A database of its own, and the settings folders in a temporary folder.</summary>
    public sealed class DatabaseFixture : IDisposable
    {
        public const string Server = "Host=localhost;Username=calvinor;Password=calvinor;Database=";

        public DatabaseFixture()
        {
            ConfigurationBase.ApplicationDataFolder = Data.NewFolder();
            BDManagerBaseClass.CompanyType = BDManagerBaseClass.CompanyTypes.calvinor;
            BDManagerBaseClassNH.ConnectionString = Server + "risk_tests_" + Guid.NewGuid().ToString("N");
            BDManagerBaseClassNH.CreateDatabase();
        }

        public void Dispose()
        {
            NpgsqlConnection.ClearAllPools();
            var database = new NpgsqlConnectionStringBuilder(BDManagerBaseClassNH.ConnectionString).Database;
            using (var connection = new NpgsqlConnection(Server + "postgres"))
            using (var command = new NpgsqlCommand("drop database if exists \"" + database + "\" with (force)", connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }

    /// <summary>The database tests share the manager's one session factory, so they share one database.</summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }

    /// <summary>A Debian python3 server module (pyftpdlib, aiosmtpd) listening on a free port of this machine.</summary>
    public sealed class LocalServer : IDisposable
    {
        private readonly Process process;

        public int Port { get; }

        /// <param name="arguments">The module's arguments; {0} is the port.</param>
        public LocalServer(string module, string arguments)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            process = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m " + module + " " + string.Format(arguments, Port)) { UseShellExecute = false });
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("localhost", Port)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new InvalidOperationException(module + " did not start");
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }
    }

    public static class Data
    {
        public static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "risk_tests_" + Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>A square of side 10 with its lower left corner at (x, y).</summary>
        public static IPolygon Square(double x, double y)
        {
            return new Polygon(new LinearRing(new[] { new Coordinate(x, y), new Coordinate(x + 10, y), new Coordinate(x + 10, y + 10), new Coordinate(x, y + 10), new Coordinate(x, y) }));
        }

        /// <summary>Writes &lt;name&gt;.shp/.shx/.dbf: the squares, each with a Name.</summary>
        public static string WriteShapefile(string folder, params Tuple<string, IPolygon>[] features)
        {
            string name = Path.Combine(folder, "areas");
            var geometries = new IGeometry[features.Length];
            for (int i = 0; i < features.Length; i++) geometries[i] = features[i].Item2;
            new ShapefileWriter(GeometryFactory.Default).Write(name, new GeometryCollection(geometries));
            var header = new DbaseFileHeader();
            header.AddColumn("Name", 'C', 50, 0);
            WriteDbf(name + ".dbf", header, features.Length, i => new ArrayList { features[i].Item1 });
            return name + ".shp";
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
