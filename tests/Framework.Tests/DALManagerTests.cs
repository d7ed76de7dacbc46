/*
 * Integration tests run the generic DAL and its session scopes against a real database that
 * DatabaseFixture creates once for the class and drops afterwards. Most facts commit rows through
 * SaveMachine's own scope and then read them through a fresh scope, so each check sees only
 * committed data. All facts share one database, so each saves rows under its own names and asserts
 * only on those.
 */
using System;
using System.IO;
using System.Linq;
using CalviNor.BDManager;
using CalviNor.Generic.UI.Controls;
using CalviNor.LicenseGenerator.Domain;
using CalviNor.Utils;
using NHibernate.Mapping.Attributes;
using PT.FrameworkIntegration.DAL;
using Tests.Common;
using Xunit;

namespace Framework.Tests
{
    /// <summary>An IAuditable entity for the soft-delete rule (no mapped entity of the repository is auditable).</summary>
    [Class(Table = "AuditedNote")]
    public class AuditedNote : IAuditable
    {
        [Id(Name = "ID"), Generator(1, Class = "native")]
        public virtual long ID { get; set; }
        /// <summary>
        /// Only the ID and this audit property carry mapping attributes, so only they are stored;
        /// the soft-delete test marks a row deleted by setting this before the save.
        /// </summary>
        [Property]
        public virtual DateTime? DeletedTimestamp { get; set; }
        public virtual DateTime? CreatedTimestamp { get; set; }
        public virtual DateTime? ModifiedTimestamp { get; set; }
        public virtual string CreatedUser { get; set; }
        public virtual string ModifiedUser { get; set; }
        public virtual string DeletedUser { get; set; }
        public virtual bool IsSoftDeletable { get { return true; } }
    }

    /// <summary>
    /// Concrete DAL over DALBase, so the tests can build one for any entity type on an already open
    /// scope.
    /// </summary>
    public class DAL<T> : DALBase<T>
    {
        public DAL(ISessionScope scope) : base(scope) { }
    }

    /// <summary>
    /// Dispose drops whatever database ConnectionString names at that moment, which is why the
    /// setup-dialog test restores the main string before leaving.
    /// </summary>
    public sealed class DatabaseFixture : IDisposable
    {
        public DatabaseFixture() { TestDatabase.Create("framework_tests"); }

        public void Dispose() { TestDatabase.Drop(BDManagerBaseClassNH.ConnectionString); }
    }

    public class DALManagerTests : IClassFixture<DatabaseFixture>
    {
        /// <summary>
        /// Saves in its own scope, so the row is committed once that scope is disposed and later
        /// scopes can read it; callers use the ID the machine holds after the save.
        /// </summary>
        static Machine SaveMachine(string name)
        {
            var machine = new Machine { Name = name };
            // An emission needs an EmissionDate to become CurrentLicenseEmission, which the by-ID
            // test reads back.
            machine.AddLicenseEmission(new LicenseEmission { Product = name, EmissionDate = DateTime.Today });
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                scope.Save(machine);
            return machine;
        }

        [Fact]
        public void GetByIdReadsWhatADisposedScopeCommitted()
        {
            var id = SaveMachine("byid").ID;
            using (var scope = BDManager.Instance.NewISessionScope(false))
            {
                var machine = new DAL<Machine>(scope).GetByID(id);
                Assert.Equal("byid", machine.Name);
                Assert.Equal("byid", machine.CurrentLicenseEmission.Product);
                // An ID no saved row has yields null rather than an exception.
                Assert.Null(new DAL<Machine>(scope).GetByID(-1L));
            }
        }

        [Fact]
        public void RollbackDiscardsAndCommitKeeps()
        {
            // The first save is rolled back, the second committed, and the third rolled back as
            // the scope closes, so disposing the scope adds nothing and only "committed" survives.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(new User { FirstName = "rolledback" });
                scope.RollbackWithoutClose();
                scope.Save(new User { FirstName = "committed" });
                scope.CommitWithoutClose();
                scope.Save(new User { FirstName = "closed" });
                scope.RollbackAndClose();
            }
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                Assert.Equal(new[] { "committed" }, new DAL<User>(scope).GetAll().Select(u => u.FirstName).Where(n => n != null).ToArray());
        }

        [Fact]
        public void GetAllQueryableRunsLinqOnTheServer()
        {
            SaveMachine("queryable");
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                Assert.Single(new DAL<Machine>(scope).GetAllQueryable().Where(m => m.Name == "queryable").ToList());
        }

        [Fact]
        public void GetByExampleMatchesTheSetProperties()
        {
            SaveMachine("example-a");
            SaveMachine("example-b");
            // Only Name is set on the example, so exactly one of the two saved machines may match.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                Assert.Equal("example-b", new DAL<Machine>(scope).GetByExample(new Machine { Name = "example-b" }).Single().Name);
        }

        [Fact]
        public void GetAllWithCustomQueryAppendsTheWhereClause()
        {
            SaveMachine("custom");
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var dal = new DAL<LicenseEmission>(scope);
                Assert.Equal("custom", dal.GetAllWithCustomQuery(" where Product = 'custom'").Single().Machine.Name);
                // No match gives null rather than an empty list.
                Assert.Null(dal.GetAllWithCustomQuery(" where Product = 'none'"));
                // A clause with nothing after "where" surfaces as System.Data.DataException.
                Assert.Throws<System.Data.DataException>(() => dal.GetAllWithCustomQuery(" where"));
            }
        }

        [Fact]
        public void SoftDeletedRowsAreHiddenFromGetAllAndGetById()
        {
            var kept = new AuditedNote();
            var deleted = new AuditedNote { DeletedTimestamp = DateTime.Now };
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(kept);
                scope.Save(deleted);
            }
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var dal = new DAL<AuditedNote>(scope);
                // GetAll and GetByID hide the marked note both with and without the empty string
                // array argument, while GetByExample with a blank example still returns both
                // notes.
                Assert.Equal(kept.ID, dal.GetAll().Single().ID);
                Assert.Equal(kept.ID, dal.GetAll(new string[0]).Single().ID);
                Assert.Null(dal.GetByID(deleted.ID));
                Assert.Null(dal.GetByID(deleted.ID, new string[0]));
                Assert.Equal(2, dal.GetByExample(new AuditedNote()).Count);
            }
        }

        [Fact]
        public void ResetDatabaseEmptiesTheTablesAndKeepsTheVersion()
        {
            // After ResetDatabase the machine table is empty, yet the stored version still
            // validates as exactly 1, 2, 3, rejects 1, 2, 4 and reads back as Version(1, 2, 3).
            var manager = BDManagerBaseClass.Instance;
            SaveMachine("reset");
            manager.UpdateDBToVersion("1", "2", "3");
            Assert.True(manager.ResetDatabase());
            using (var scope = manager.NewISessionScope())
                Assert.Empty(new DAL<Machine>(scope).GetAll());
            Assert.True(manager.ValidateDBVersion("1", "2", "3"));
            Assert.False(manager.ValidateDBVersion("1", "2", "4"));
            Assert.Equal(new Version(1, 2, 3), manager.GetDBVersion());
        }

        [Fact]
        public void NamedScopesOpenARegisteredDatabaseOrABdXmlFile()
        {
            // Two routes to the same database: a manager registered as "registered" with the main
            // connection string, and a file.bd.xml NHibernate configuration written under a fresh
            // temporary data folder; reading the saved machine by ID through both names shows each
            // opens that database.
            BDManagerBaseClass.CreateNamedBDManager("registered", BDManagerBaseClassNH.ConnectionString);
            ConfigurationBase.ApplicationDataFolder = Path.Combine(Path.GetTempPath(), "framework_tests_" + Guid.NewGuid().ToString("N"));
            File.WriteAllText(Path.Combine(ConfigurationBase.ApplicationConfigurationFolder, "file.bd.xml"),
                "<hibernate-configuration xmlns='urn:nhibernate-configuration-2.2'><session-factory><property name='connection.connection_string'>"
                + BDManagerBaseClassNH.ConnectionString + "</property></session-factory></hibernate-configuration>");
            var id = SaveMachine("named").ID;
            foreach (var name in new[] { "registered", "file" })
                using (var scope = BDManagerBaseClass.Instance.NewNamedISessionScope(name, false))
                    Assert.Equal("named", new DAL<Machine>(scope).GetByID(id).Name);
            Directory.Delete(ConfigurationBase.ApplicationDataFolder, true);
        }

        [Fact]
        public void CheckDbCreatesAMissingDatabaseThroughTheSetupDialog()
        {
            // The main connection string is swapped for one naming a new database on the same
            // server; finally drops that database before restoring the main string, since the drop
            // uses the current string.
            var main = BDManagerBaseClassNH.ConnectionString;
            BDManagerBaseClassNH.ConnectionString = TestDatabase.Server + "framework_checkdb_" + Guid.NewGuid().ToString("N");
            try
            {
                var deployed = false;
                // The first pass cancels and the second accepts; the database must still be
                // missing at the start of the second pass, so cancelling creates nothing.
                foreach (var create in new[] { false, true })
                {
                    Assert.False(BDManagerBaseClassNH.ValidateDatabaseExistence());
                    using (var dlg = new DlgSetupDatabase_v2(CalviNorApplications.ActionServer))
                    {
                        dlg.DeployMethod = () => deployed = true;
                        // Clicking a button from Shown lets the modal ShowDialog return without
                        // user input; each foreach pass gets its own create variable, so each
                        // handler sees its own pass.
                        dlg.Shown += (s, e) => (create ? dlg.AcceptButton : dlg.CancelButton).PerformClick();
                        dlg.ShowDialog();
                        Assert.Equal(create, string.IsNullOrEmpty(dlg.ErrorCode));
                        Assert.Equal(create, deployed);
                    }
                }
                // DeployMethod only set a flag, so the database now exists because the accepted
                // dialog created it.
                Assert.True(BDManagerBaseClassNH.ValidateDatabaseExistence());
            }
            finally
            {
                TestDatabase.Drop(BDManagerBaseClassNH.ConnectionString);
                BDManagerBaseClassNH.ConnectionString = main;
            }
        }
    }
}
