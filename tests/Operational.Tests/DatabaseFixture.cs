using System;
using System.IO;
using CalviNor.BDManager;
using CalviNor.Utils;
using Npgsql;
using PT.FrameworkIntegration.DAL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Operational.Tests
{
    /// <summary>
    /// One database for all the tests (the manager builds its session factory once) and a data folder of their own.
    /// </summary>
    public sealed class DatabaseFixture : IDisposable
    {
        const string Server = "Host=localhost;Username=calvinor;Password=calvinor;Database=";

        public DatabaseFixture()
        {
            ConfigurationBase.ApplicationDataFolder = Temp();
            BDManagerBaseClass.CompanyType = BDManagerBaseClass.CompanyTypes.calvinor;
            BDManagerBaseClassNH.ConnectionString = Server + "operational_tests_" + Guid.NewGuid().ToString("N");
            BDManagerBaseClassNH.CreateDatabase();
        }

        static readonly string root = Path.Combine(Path.GetTempPath(), "operational_tests_" + Guid.NewGuid().ToString("N"));

        /// <summary>A new empty folder (removed with the database).</summary>
        public static string Temp()
        {
            return Directory.CreateDirectory(Path.Combine(root, Guid.NewGuid().ToString("N"))).FullName;
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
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

    [CollectionDefinition("Operational database")]
    public class OperationalDatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
