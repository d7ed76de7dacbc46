using System;
using CalviNor.BDManager;
using CalviNor.Utils;
using PT.FrameworkIntegration.DAL;
using Tests.Common;
using Xunit;

namespace CoastalRisk.Tests
{
    /// <summary>
    /// One database for all tests (the manager keeps one session factory) and a data folder of their own, so the
    /// settings files (CoastalRisk.config, VehicleTracking.config) are written there.
    /// </summary>
    public sealed class DatabaseFixture : IDisposable
    {
        public DatabaseFixture()
        {
            ConfigurationBase.ApplicationDataFolder = Temp.Folder();
            TestDatabase.Create("coastalrisk_tests");
        }

        public void Dispose() { TestDatabase.Drop(BDManagerBaseClassNH.ConnectionString); }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }

    public static class Db
    {
        public static void Save(params object[] objects)
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                foreach (var o in objects) scope.SaveOrUpdate(o);
        }
    }
}
