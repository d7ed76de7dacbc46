using System;
using CalviNor.BDManager;
using Npgsql;
using PT.FrameworkIntegration.DAL;

namespace Tests.Common
{
    /// <summary>A database of the local PostgreSQL for the tests, created through the manager and dropped at the end.</summary>
    public static class TestDatabase
    {
        public const string Server = "Host=localhost;Username=calvinor;Password=calvinor;Database=";

        /// <summary>Creates &lt;prefix&gt;_&lt;guid&gt; and leaves the manager pointing at it; returns its connection string.</summary>
        public static string Create(string prefix, BDManagerBaseClass.CompanyTypes company = BDManagerBaseClass.CompanyTypes.calvinor)
        {
            BDManagerBaseClass.CompanyType = company;
            BDManagerBaseClassNH.ConnectionString = Server + prefix + "_" + Guid.NewGuid().ToString("N");
            BDManagerBaseClassNH.CreateDatabase();
            return BDManagerBaseClassNH.ConnectionString;
        }

        public static void Drop(string connectionString)
        {
            NpgsqlConnection.ClearAllPools();
            var database = new NpgsqlConnectionStringBuilder(connectionString).Database;
            using (var connection = new NpgsqlConnection(Server + "postgres"))
            using (var command = new NpgsqlCommand("drop database if exists \"" + database + "\" with (force)", connection))
            {
                connection.Open();
                // An autovacuum worker on the new database cannot be ended by this role (42501): it is tried again.
                for (int attempt = 1; ; attempt++)
                {
                    try { command.ExecuteNonQuery(); return; }
                    catch (PostgresException e) when (e.SqlState == "42501" && attempt < 10) { System.Threading.Thread.Sleep(1000); }
                }
            }
        }
    }
}
