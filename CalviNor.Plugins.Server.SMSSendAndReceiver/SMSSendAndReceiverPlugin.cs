namespace CalviNor.Plugins.Server.SMSSendAndReceiver
{
    using System.ComponentModel.Composition;

    using CalviNor.Plugins.Server.Base;
    using CalviNor.Server;
    using CalviNor.Comunication.Configuration;

    using Common.Logging;

    using Quartz;

    /// <summary>
    /// The SMS send and receive server plugin.
    /// </summary>
    [Export(typeof(IServerPlugin))]
    public class SMSSendAndReceiverPlugin : ServerPluginBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SMSSendAndReceiverPlugin"/> class.
        /// </summary>
        public SMSSendAndReceiverPlugin()
        {
            this.logger = LogManager.GetLogger(typeof(SMSSendAndReceiverPlugin));
            // The status is set to Started as soon as the plugin is constructed, before the job is
            // scheduled or run.
            this.status = ServerPluginStatus.Started;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public override string Name
        {
            get
            {
                return "SMS Send and Receive Plugin";
            }
        }

        /// <summary>
        /// Gets the cron expression.
        /// </summary>
        public override string CronExpression
        {
            get
            {
                // The schedule is read from configuration each time this property is accessed.
                return Configuration.CurrentConfiguration.ModemSendAndReceiveCron;
            }
        }

        /// <summary>
        /// Gets the job detail.
        /// </summary>
        public override IJobDetail JobDetail
        {
            get
            {
               // The job detail is created once and cached, so repeated reads return the same
               // identity. Quartz expects job keys to be unique.
               if (this.jobDetail == null)
                {
                   this.jobDetail = JobBuilder.Create<SMSSendAndReceiverJob>().WithIdentity(this.Name + " Job", "Group 1").Build();
                }

                return this.jobDetail;
            }
        }
    }
}
