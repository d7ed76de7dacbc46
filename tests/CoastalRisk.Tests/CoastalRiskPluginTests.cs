/*
 * Starts the one server plugin that composition finds in the plugin assembly, with a cron that
 * fires every second, and polls the database until a risk for the seeded cargo vessel appears
 * between the test start and now. The cron value is read first and put back in the finally block,
 * so later tests keep the shared setting.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Threading;
using CalviNor.CoastalRisk.DAL;
using CalviNor.Plugins.Server.CoastalRisk;
using CalviNor.Server;
using PT.FrameworkIntegration.DAL;
using Xunit;
using Configuration = CalviNor.CoastalRisk.Business.Configuration;

namespace CoastalRisk.Tests
{
    [Collection("Database")]
    public class CoastalRiskPluginTests
    {
        [Fact]
        public void ServerPluginRunsTheRiskCalculationOnTheScheduleOfItsSetting()
        {
            DateTime start = DateTime.Now;
            Configuration configuration = CoastalWorld.Settings();
            string cron = configuration.RiskCalculationCronExpression;
            // Six-field expression with a leading seconds field, so it fires every second.
            configuration.RiskCalculationCronExpression = "0/1 * * * * ?";
            CoastalWorld.Coast("Scheduled Shore", 3, 4);
            CoastalWorld.Forcing(start);
            CoastalWorld.Cargo("263700001", -9.05, 38.5, start.AddMinutes(-1));
            IServerPlugin plugin = new CompositionContainer(new AssemblyCatalog(typeof(CoastalRiskPlugin).Assembly)).GetExportedValues<IServerPlugin>().Single();
            try
            {
                Assert.True(plugin.Start());
                bool rated = false;
                // At most 100 checks 100 ms apart, about ten seconds in all, each in a new session
                // scope.
                for (int i = 0; i < 100 && !rated; i++, Thread.Sleep(100))
                    using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                        rated = new CoastalRiskDAL(scope).VesselRisk.GetByTimeWindow(start, DateTime.Now).Any(r => r.Vessel.UniqueIdentification == "263700001");
                Assert.True(rated);
            }
            finally
            {
                plugin.Stop();
                configuration.RiskCalculationCronExpression = cron;
            }
        }
    }
}
