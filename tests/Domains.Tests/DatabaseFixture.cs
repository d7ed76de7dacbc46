using System;
using CalviNor.BDManager;
using Tests.Common;
using Xunit;

namespace Domains.Tests
{
    public sealed class DatabaseFixture : IDisposable
    {
        public DatabaseFixture() { TestDatabase.Create("domains_tests"); }

        public void Dispose() { TestDatabase.Drop(BDManagerBaseClassNH.ConnectionString); }
    }

    /// <summary>The database tests share the manager's one session factory, so they share one database.</summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }
}
