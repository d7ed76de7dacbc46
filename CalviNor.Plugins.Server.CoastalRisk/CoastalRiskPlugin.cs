/*
 * Plugs the coastal risk calculation into the server's scheduler. The base class reads
 * CronExpression and JobDetail from this class; the fields it fills here are inherited.
 */
using System.ComponentModel.Composition;
using CalviNor.CoastalRisk.Business;
using CalviNor.Plugins.Server.Base;
using CalviNor.Server;
using Common.Logging;
using Quartz;

namespace CalviNor.Plugins.Server.CoastalRisk
{
    /// <summary>
    /// Exported through MEF as an IServerPlugin. It schedules the coastal risk calculation
    /// (CoastalRiskCalculationJob) on RiskCalculationCronExpression of the coastal risk configuration.
    /// </summary>
    [Export(typeof(IServerPlugin))]
    public class CoastalRiskPlugin : ServerPluginBase
    {
        public override string Name
        {
            get { return "Coastal Risk Calculation Plugin"; }
        }

        public override string CronExpression
        {
            // Read from the current configuration on every access, so a changed expression shows
            // on the next read.
            get { return Configuration.CurrentConfiguration.RiskCalculationCronExpression; }
        }

        public override IJobDetail JobDetail
        {
            get
            {
                // Built on first access and then reused, with identity "Coastal Risk Calculation
                // Plugin Job" in "Group 1".
                if (jobDetail == null)
                    jobDetail = JobBuilder.Create<CoastalRiskCalculationJob>().WithIdentity(Name + " Job", "Group 1").Build();

                return jobDetail;
            }
        }

        public CoastalRiskPlugin()
        {
            logger = LogManager.GetLogger(typeof(CoastalRiskPlugin));
            status = ServerPluginStatus.Stopped;
        }
    }
}
