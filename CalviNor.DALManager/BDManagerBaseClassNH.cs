using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Driver;
using NHibernate.Mapping.Attributes;
using NHibernate.Tool.hbm2ddl;
using Npgsql;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.BDManager
{
    /// <summary>
    /// NHibernate database manager on PostgreSQL, created by BDManagerBaseClass by reflection. It maps
    /// every class that carries NHibernate.Mapping.Attributes in the assemblies of the base directory.
    /// </summary>
    public class BDManagerBaseClassNH : IBDManagerBaseClass
    {
        /// <summary>
        /// Connection string of the main database: the connectionStrings entry "CalviNor" of the
        /// program's .config, unless set before first use.
        /// </summary>
        public static string ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["CalviNor"]?.ConnectionString;

        /// <summary>
        /// Tables of this namespace are kept by ResetDatabase(false).
        /// </summary>
        const string GeoFeaturesNamespace = "CalviNor.GeographicFeatures.Domain";

        ISessionFactory sessionFactory;
        readonly Dictionary<string, ISessionFactory> namedSessionFactories = new Dictionary<string, ISessionFactory>();

        #region public methods

        public ISessionFactory GetSessionFactory()
        {
            lock (namedSessionFactories)
                return sessionFactory ?? (sessionFactory = BuildConfiguration(ConnectionString).BuildSessionFactory());
        }

        public bool IsSQLLite { get { return false; } }
        public bool IsSqlServer { get { return false; } }
        public bool IsPgSqlServer { get { return true; } }

        #region ISessionScope

        public ISessionScope NewISessionScope()
        {
            return NewISessionScope(true);
        }

        public ISessionScope NewISessionScope(bool useTransaction)
        {
            return new SessionScope(GetSessionFactory(), useTransaction);
        }

        /// <summary>
        /// Opens a scope on the database registered under the name by BDManagerBaseClass.CreateNamedBDManager,
        /// else on the one that the NHibernate configuration file "name.bd.xml" of the configuration folder names.
        /// </summary>
        public ISessionScope NewNamedISessionScope(string name, bool useTransaction = true)
        {
            ISessionFactory factory;
            string connectionString;
            lock (namedSessionFactories)
                if (!namedSessionFactories.TryGetValue(name, out factory))
                {
                    var cfg = BDManagerBaseClass.NamedConnectionStrings.TryGetValue(name, out connectionString) ? BuildConfiguration(connectionString)
                        : BuildConfiguration(null).Configure(Path.Combine(CalviNor.Utils.ConfigurationBase.ApplicationConfigurationFolder, name + ".bd.xml"));
                    namedSessionFactories[name] = factory = cfg.BuildSessionFactory();
                }
            return new SessionScope(factory, useTransaction);
        }

        #endregion

        public bool ResetDatabase()
        {
            return ResetDatabase(true);
        }

        /// <summary>
        /// Drops the tables of the mapped classes (those of the geographic features only when
        /// dropGeoFeatures is true) and creates them again, empty.
        /// </summary>
        public bool ResetDatabase(bool dropGeoFeatures)
        {
            var cfg = BuildConfiguration(ConnectionString);
            var dialect = Dialect.GetDialect(cfg.Properties);
            SchemaMetadataUpdater.QuoteTableAndColumns(cfg, dialect);
            var tables = cfg.ClassMappings.Where(c => dropGeoFeatures || c.MappedClass.Namespace != GeoFeaturesNamespace).Select(c => c.Table)
                .Concat(cfg.CollectionMappings.Where(c => !c.IsOneToMany && (dropGeoFeatures || c.Owner.MappedClass.Namespace != GeoFeaturesNamespace)).Select(c => c.CollectionTable));
            foreach (var table in tables.Distinct())
                Execute(ConnectionString, "drop table if exists " + table.GetQuotedName(dialect) + " cascade");
            UpdateSchema(cfg);
            return true;
        }

        #region DB Version

        /// <summary>
        /// The version last written by UpdateDBToVersion, or null.
        /// </summary>
        public Version GetDBVersion()
        {
            var version = Execute(ConnectionString, "select major || '.' || minor || '.' || revision from dbversion");
            return version == null ? null : new Version((string)version);
        }

        public bool ValidateDBVersion(string major, string minor, string revision)
        {
            return new Version(major + "." + minor + "." + revision).Equals(GetDBVersion());
        }

        /// <summary>
        /// Brings the schema up to the mappings and records the version.
        /// </summary>
        public void UpdateDBToVersion(string Major, string Minor, string Revision)
        {
            UpdateSchema(BuildConfiguration(ConnectionString));
            Execute(ConnectionString, "delete from dbversion; insert into dbversion values (@p0, @p1, @p2)", int.Parse(Major), int.Parse(Minor), int.Parse(Revision));
        }

        #endregion

        #endregion

        #region database setup

        /// <summary>
        /// True when the database exists and holds the schema that CreateDatabase writes.
        /// </summary>
        public static bool ValidateDatabaseExistence()
        {
            try
            {
                return (bool)Execute(ConnectionString, "select to_regclass('dbversion') is not null");
            }
            catch (PostgresException e) when (e.SqlState == "3D000")
            {
                return false;
            }
        }

        /// <summary>
        /// Creates the database of the connection string when it is missing, then its schema from the mappings.
        /// </summary>
        public static void CreateDatabase()
        {
            var server = new NpgsqlConnectionStringBuilder(ConnectionString);
            var database = server.Database;
            server.Database = "postgres";
            if (Execute(server.ConnectionString, "select 1 from pg_database where datname = @p0", database) == null)
                Execute(server.ConnectionString, "create database " + new NpgsqlCommandBuilder().QuoteIdentifier(database));
            UpdateSchema(BuildConfiguration(ConnectionString));
        }

        public static void ExecuteSQL(string sql)
        {
            Execute(ConnectionString, sql);
        }

        #endregion

        #region helpers

        static object Execute(string connectionString, string sql, params object[] values)
        {
            using (var connection = new NpgsqlConnection(connectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("p" + i, values[i]);
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        static void UpdateSchema(Configuration cfg)
        {
            var update = new SchemaUpdate(cfg);
            update.Execute(false, true);
            if (update.Exceptions.Count > 0)
                throw update.Exceptions[0];
            Execute(cfg.GetProperty(NHibernate.Cfg.Environment.ConnectionString), "create table if not exists dbversion (major int, minor int, revision int)");
            // TORRENIA's equipped, future and inscribed areas, read by position (geometry last, as WKB) by Setup TORRENIA's irrigation units.
            Execute(cfg.GetProperty(NHibernate.Cfg.Environment.ConnectionString), "create table if not exists areas_equipadas_view (area float8, perimetro text, bloco text, id text, geom bytea);"
                + " create table if not exists future_equipadas_view (area float8, perimetro text, bloco text, id text, geom bytea);"
                + " create table if not exists areas_inscritas_view (area float8, perimetro text, bloco text, cultura text, id_equip text, id_insc text, ano int, metodo text, geom bytea)");
        }

        static Configuration BuildConfiguration(string connectionString)
        {
            var cfg = new Configuration().DataBaseIntegration(db =>
            {
                db.Dialect<PostgreSQL83Dialect>();
                db.Driver<NpgsqlDriver>();
                db.ConnectionString = connectionString;
            });
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                Assembly assembly;
                try { assembly = Assembly.LoadFrom(file); }
                catch (Exception) { continue; }
                if (assembly.GetReferencedAssemblies().Any(a => a.Name == "NHibernate.Mapping.Attributes"))
                    cfg.AddInputStream(HbmSerializer.Default.Serialize(assembly));
            }
            return cfg;
        }

        #endregion
    }
}
