using System;
using CalviNor.BDManager;
using Npgsql;
using PT.FrameworkIntegration.DAL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Server.Tests
{
    /// <summary>Creates a database for the tests through the manager and drops it at the end.</summary>
    public sealed class DatabaseFixture : IDisposable
    {
        public const string Server = "Host=localhost;Username=calvinor;Password=calvinor;Database=";

        public DatabaseFixture()
        {
            BDManagerBaseClass.CompanyType = BDManagerBaseClass.CompanyTypes.calvinor;
            BDManagerBaseClassNH.ConnectionString = ConnectionString = Server + "server_tests_" + Guid.NewGuid().ToString("N");
            BDManagerBaseClassNH.CreateDatabase();
        }

        public string ConnectionString { get; private set; }

        public void Dispose()
        {
            Drop(ConnectionString);
        }

        public static void Drop(string connectionString)
        {
            NpgsqlConnection.ClearAllPools();
            var database = new NpgsqlConnectionStringBuilder(connectionString).Database;
            using (var connection = new NpgsqlConnection(Server + "postgres"))
            using (var command = new NpgsqlCommand("drop database if exists \"" + database + "\" with (force)", connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}
