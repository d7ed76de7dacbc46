using System;
using CalviNor.BDManager;
using Npgsql;
using PT.FrameworkIntegration.DAL;
using Xunit;

namespace Domains.Tests
{
    /// <summary>Creates one database for all database tests through the manager and drops it at the end.</summary>
    public sealed class DatabaseFixture : IDisposable
    {
        public const string Server = "Host=localhost;Username=calvinor;Password=calvinor;Database=";

        public DatabaseFixture()
        {
            BDManagerBaseClass.CompanyType = BDManagerBaseClass.CompanyTypes.calvinor;
            BDManagerBaseClassNH.ConnectionString = Server + "domains_tests_" + Guid.NewGuid().ToString("N");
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
}
