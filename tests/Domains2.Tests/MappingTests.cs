using System;
using System.IO;
using System.Linq;
using System.Reflection;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Driver;
using NHibernate.Mapping.Attributes;
using Xunit;

namespace Domains2.Tests
{
    public class MappingTests
    {
        /// <summary>
        /// The database manager maps every assembly of the program folder into one session factory: the
        /// mapped assemblies in build/ must map together (no short entity name twice, every member of an
        /// entity virtual).
        /// </summary>
        [Fact]
        public void EveryMappedAssemblyInBuildMapsIntoOneSessionFactory()
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Directory.Build.props")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            var build = Path.Combine(dir, "build");
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                var file = Path.Combine(build, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            var cfg = new Configuration().DataBaseIntegration(db =>
            {
                db.Dialect<PostgreSQL83Dialect>();
                db.Driver<NpgsqlDriver>();
                db.KeywordsAutoImport = Hbm2DDLKeyWords.None;
            });
            var mapped = 0;
            foreach (var file in Directory.GetFiles(build, "*.dll"))
            {
                var name = AssemblyName.GetAssemblyName(file).Name;
                var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name) ?? Assembly.LoadFrom(file);
                if (assembly.GetReferencedAssemblies().Any(a => a.Name == "NHibernate.Mapping.Attributes"))
                {
                    cfg.AddInputStream(HbmSerializer.Default.Serialize(assembly));
                    mapped++;
                }
            }
            using (var factory = cfg.BuildSessionFactory())
                Assert.Contains(typeof(CalviNor.HydraulicStructures.Domain.ValleyDamedReservoir).FullName, factory.GetAllClassMetadata().Keys);
            Assert.True(mapped >= 7);
        }
    }
}
