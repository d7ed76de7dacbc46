using System;
using System.IO;
using CalviNor.BDManager;
using CalviNor.Utils;
using Tests.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Operational.Tests
{
    /// <summary>
    /// One database for all the tests (the manager builds its session factory once) and a data folder of their own.
    /// </summary>
    public sealed class DatabaseFixture : IDisposable
    {
        public DatabaseFixture()
        {
            ConfigurationBase.ApplicationDataFolder = Temp();
            TestDatabase.Create("operational_tests");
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
            TestDatabase.Drop(BDManagerBaseClassNH.ConnectionString);
        }
    }

    [CollectionDefinition("Operational database")]
    public class OperationalDatabaseCollection : ICollectionFixture<DatabaseFixture> { }
}
