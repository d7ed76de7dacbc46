using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CalviNor.BDManager;
using CalviNor.Utils;
using Npgsql;
using PT.FrameworkIntegration.DAL;
using Xunit;

namespace CoastalRisk.Tests
{
    /// <summary>
    /// One database for all tests (the manager keeps one session factory) and a data folder of their own, so the
    /// settings files (CoastalRisk.config, VehicleTracking.config) are written there.
    /// </summary>
    public sealed class DatabaseFixture : IDisposable
    {
        const string Server = "Host=localhost;Username=calvinor;Password=calvinor;Database=";

        public DatabaseFixture()
        {
            ConfigurationBase.ApplicationDataFolder = Temp.Folder();
            BDManagerBaseClass.CompanyType = BDManagerBaseClass.CompanyTypes.calvinor;
            BDManagerBaseClassNH.ConnectionString = Server + "coastalrisk_tests_" + Guid.NewGuid().ToString("N");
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

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }

    public static class Temp
    {
        public static string Folder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "CoastalRisk.Tests." + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }
    }

    /// <summary>
    /// python3 -m http.server on a free port of this machine, serving a folder the test fills.
    /// </summary>
    public sealed class LocalServer : IDisposable
    {
        readonly Process process;
        public readonly string Folder = Temp.Folder();
        public readonly string Url;

        public LocalServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            process = Process.Start(new ProcessStartInfo("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory " + Folder) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            Url = "http://127.0.0.1:" + port + "/";
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", port)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }

        public void Dispose()
        {
            process.Kill();
            process.Dispose();
        }
    }

    public static class Db
    {
        public static void Save(params object[] objects)
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                foreach (var o in objects) scope.SaveOrUpdate(o);
        }
    }
}
