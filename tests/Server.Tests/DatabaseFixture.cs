/*
 * Creates the server_tests database when constructed and drops it on dispose; the assembly
 * attribute runs all tests one at a time.
 */
using System;
using Tests.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Server.Tests
{
    public sealed class DatabaseFixture : IDisposable
    {
        public readonly string ConnectionString = TestDatabase.Create("server_tests");

        public void Dispose()
        {
            TestDatabase.Drop(ConnectionString);
        }
    }
}
