using System;
using System.Collections.Generic;
using System.IO;
using CalviNor.BDManager;
using CalviNor.Utils;
using MOHID.Studio.Business;
using Tests.Common;
using Xunit;

namespace Studio.Tests
{
    /// <summary>
    /// One database and one data folder for all tests (the manager's session factory and the installed models are
    /// process-wide); the models are loaded from the test folder, where the plug-ins are copied.
    /// </summary>
    public sealed class StudioFixture : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "StudioTests_" + Guid.NewGuid().ToString("N"));

        public StudioFixture()
        {
            ConfigurationBase.ApplicationDataFolder = Folder;
            TestDatabase.Create("studio_tests");
            SolutionHandler.LoadInstalledModels(null, new List<string>());
        }

        public void Dispose()
        {
            TestDatabase.Drop(BDManagerBaseClassNH.ConnectionString);
            Directory.Delete(Folder, true);
        }
    }

    [CollectionDefinition("Studio")]
    public class StudioCollection : ICollectionFixture<StudioFixture> { }
}
