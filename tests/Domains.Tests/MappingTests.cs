using System;
using System.IO;
using System.Linq;
using CalviNor.BDManager;
using Xunit;

namespace Domains.Tests
{
    [Collection("Database")]
    public class MappingTests
    {
        /// <summary>Runs the manager in an application domain based in build/, where the programs find the domain assemblies.</summary>
        public class BuildMapper : MarshalByRefObject
        {
            public string[] MapAndCreateSchema(string connectionString)
            {
                BDManagerBaseClassNH.ConnectionString = connectionString;
                BDManagerBaseClassNH.CreateDatabase();
                return new BDManagerBaseClassNH().GetSessionFactory().GetAllClassMetadata().Keys.ToArray();
            }
        }

        [Fact]
        public void EveryDomainAssemblyInBuildMapsIntoOneSessionFactory()
        {
            var build = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "build"));
            var domain = AppDomain.CreateDomain("build", null, new AppDomainSetup { ApplicationBase = build });
            try
            {
                var mapper = (BuildMapper)domain.CreateInstanceFromAndUnwrap(typeof(BuildMapper).Assembly.Location, typeof(BuildMapper).FullName);
                var entities = mapper.MapAndCreateSchema(BDManagerBaseClassNH.ConnectionString);
                foreach (var name in new[] { "MOHID.Studio.Domain.Project", "CalviNor.VehicleTracking.Domain.Vessel", "CalviNor.CoastalRisk.Domain.VesselRisk", "CalviNor.HydraulicStructures.Domain.ValleyDamedReservoir" })
                    Assert.Contains(name, entities);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}
