using System;
using System.Collections.Generic;
using System.IO;
using CalviNor.BDManager;
using CalviNor.Utils;
using MOHID.Studio.Business;
using Npgsql;
using PT.FrameworkIntegration.DAL;
using Xunit;

namespace Studio.Tests
{
    /// <summary>
    /// One database and one data folder for all tests (the manager's session factory and the installed models are
    /// process-wide); the models are loaded from the test folder, where the plug-ins are copied.
    /// </summary>
    public sealed class StudioFixture : IDisposable
    {
        public const string Server = "Host=localhost;Username=calvinor;Password=calvinor;Database=";
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "StudioTests_" + Guid.NewGuid().ToString("N"));

        public StudioFixture()
        {
            ConfigurationBase.ApplicationDataFolder = Folder;
            BDManagerBaseClass.CompanyType = BDManagerBaseClass.CompanyTypes.calvinor;
            BDManagerBaseClassNH.ConnectionString = Server + "studio_tests_" + Guid.NewGuid().ToString("N");
            BDManagerBaseClassNH.CreateDatabase();
            SolutionHandler.LoadInstalledModels(null, new List<string>());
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
            Directory.Delete(Folder, true);
        }
    }

    [CollectionDefinition("Studio")]
    public class StudioCollection : ICollectionFixture<StudioFixture> { }
}
