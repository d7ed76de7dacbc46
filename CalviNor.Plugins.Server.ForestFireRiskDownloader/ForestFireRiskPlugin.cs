/*
 * Runs the forest fire risk work as a server plugin. On first start it builds one Quartz scheduler
 * and registers three jobs: a file download, an incoming SMS pass and an inoperational sensor
 * check. Each job runs on a cron expression read from the current configuration. The job details
 * are built once and cached, so the instances that receive the shared progress reporter are the
 * same ones that get scheduled. Stop only puts the scheduler on standby, and a later Start resumes
 * it without scheduling anything again.
 */
using CalviNor.RiskManagement.Business;
using CalviNor.Server;
using Common.Logging;
using Quartz;
using Quartz.Impl;
using Quartz.Impl.Triggers;
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace CalviNor.Plugins.Server.ForestFireRiskDownloader
{
    /// <summary>
    /// Exported through MEF as an IServerPlugin, so a container importing that contract can pick it
    /// up.
    /// </summary>
    [Export(typeof(IServerPlugin))]
    public class ForestFireRiskPlugin : IServerPlugin
    {
        private ILog logger;
        /// <summary>
        /// Gates the two lifecycle calls: Start does anything only from Off, and Stop only from On.
        /// </summary>
        private ServerPluginStatus status;
        /// <summary>
        /// Null until the first successful Start. It is kept across Stop so a restart reuses the
        /// scheduled jobs, and set back to null when a start fails.
        /// </summary>
        private IScheduler scheduler;
        /// <summary>
        /// Backing fields for the lazily built job details below; each stays null until its
        /// property is first read.
        /// </summary>
        private IJobDetail _fileDownloadJobDetail;
        private IJobDetail _processIncomingMessageJobDetail;
        private IJobDetail _checkOutdoorsInopJobDetail;

        public ForestFireRiskPlugin()
        {
            logger = LogManager.GetLogger(typeof(ForestFireRiskPlugin));
            status = ServerPluginStatus.Off;
        }

        public string Name
        {
            get
            {
                return "Forest Fire Risk Download Plugin";
            }
        }

        /// <summary>
        /// Built on first read and cached, so Start writes its progress entry into the same detail
        /// it then schedules. The identity is derived from Name, e.g. "Forest Fire Risk Download
        /// Plugin File Download Job" in "Group 1", and Quartz rejects a second job with the same
        /// key.
        /// </summary>
        public IJobDetail FileDownloadJobDetail
        {
            get
            {
                if (_fileDownloadJobDetail == null)
                    _fileDownloadJobDetail = JobBuilder.Create<ForestFireRiskDownloadJob>()
                        .WithIdentity(Name + " File Download Job", "Group 1")
                        .Build();
                return _fileDownloadJobDetail;
            }
        }

        public IJobDetail ProcessIncomingMessageJobDetail
        {
            get
            {
                if (_processIncomingMessageJobDetail == null)
                    _processIncomingMessageJobDetail = JobBuilder.Create<ProcessIncomingMessageJob>()
                        .WithIdentity(Name + " Incoming SMS Job", "Group 1")
                        .Build();
                return _processIncomingMessageJobDetail;
            }
        }

        /// <summary>
        /// Unlike the other two details, this one gets no "Progress" entry from Start.
        /// </summary>
        public IJobDetail CheckOutdoorsInopJobDetail
        {
            get
            {
                if (_checkOutdoorsInopJobDetail == null)
                    _checkOutdoorsInopJobDetail = JobBuilder.Create<CheckOutdoorsInopJob>()
                        .WithIdentity(Name + " Inoperational Outdoors Job", "Group 1")
                        .Build();
                return _checkOutdoorsInopJobDetail;
            }
        }

        public ServerPluginStatus GetStatus()
        {
            return status;
        }

        /// <summary>
        /// Returns true only when the plugin moves from Off to On; a call while already running
        /// logs an error and returns false.
        /// </summary>
        public bool Start()
        {
            if (GetStatus() == ServerPluginStatus.Off)
            {
                try
                {
                    if (scheduler == null)
                    {
                        // One reporter is shared by the download and incoming-message jobs under
                        // the key "Progress", which ProcessIncomingMessageJob reads back.
                        // Progress<T> posts each report to the synchronization context captured
                        // here, or to the thread pool when there is none, so ReportProgressUpdate
                        // does not run inline on the job thread.
                        IProgress<Tuple<int, string>> progress = new Progress<Tuple<int, string>>(ReportProgressUpdate);
                        FileDownloadJobDetail.JobDataMap["Progress"] = progress;
                        ProcessIncomingMessageJobDetail.JobDataMap["Progress"] = progress;
                        ISchedulerFactory schedFact = new StdSchedulerFactory();

                        scheduler = schedFact.GetScheduler();

                        // The scheduler is started before the jobs are added; Quartz accepts jobs
                        // on a running scheduler and fires each one at its next cron time.
                        scheduler.Start();

                        // Each cron string comes from
                        // ForestFireRiskDownloadConfiguration.CurrentConfiguration; an expression
                        // that does not parse throws here and lands in the catch below.
                        ITrigger trigger = TriggerBuilder.Create()
                        .WithIdentity("Trigger of " + Name + " - FTP Download", "Trigger Group")
                        .WithCronSchedule(ForestFireRiskDownloadConfiguration.CurrentConfiguration.FileDownloadCronExpression)
                        .Build();
                        scheduler.ScheduleJob(FileDownloadJobDetail, trigger);

                        ITrigger trigger2 = TriggerBuilder.Create()
                        .WithIdentity("Trigger of " + Name + " - Incoming Messages", "Trigger Group")
                        .WithCronSchedule(ForestFireRiskDownloadConfiguration.CurrentConfiguration.IncomingMessageCronExpression)
                        .Build();
                        scheduler.ScheduleJob(ProcessIncomingMessageJobDetail, trigger2);

                        ITrigger trigger3 = TriggerBuilder.Create()
                        .WithIdentity("Trigger of " + Name + " - Inoperational Outdoors", "Trigger Group")
                        .WithCronSchedule(ForestFireRiskDownloadConfiguration.CurrentConfiguration.CheckOutdoorsInopCronExpression)
                        .Build();
                        scheduler.ScheduleJob(CheckOutdoorsInopJobDetail, trigger3);
                    }
                    else
                    {
                        // The scheduler already exists from an earlier start and was put on
                        // standby by Stop, so starting it again resumes the existing triggers.
                        scheduler.Start();
                    }
                    status = ServerPluginStatus.On;

                    logger.Info(Name + " started successuflly");
                    return true;
                }
                catch (Exception e)
                {
                    logger.Error("Error Starting " + Name, e);
                    // A start that fails leaves nothing half scheduled, so the next start schedules every job afresh.
                    if (scheduler != null)
                        scheduler.Shutdown();
                    scheduler = null;
                    return false;
                }
            }
            else
            {
                logger.Error(Name + " is already running");
                return false;
            }
        }

        /// <summary>
        /// Formats a tuple of percent and text. "N2" renders an int percent of 100 as "100.00" in a
        /// culture using "." for decimals, giving e.g. "Progress of Forest Fire Risk Download
        /// Plugin: Finished 100.00%".
        /// </summary>
        private void ReportProgressUpdate(Tuple<int, string> update)
        {
            logger.Info("Progress of " + Name + ": " + update.Item2 + " " + update.Item1.ToString("N2") + "%");
        }

        public bool Stop()
        {
            if (this.status == ServerPluginStatus.On)
            {
                try
                {
                    // Standby pauses trigger firing but keeps the scheduler and its jobs, which is
                    // why the next Start takes its else branch. If Standby throws, status stays
                    // On.
                    scheduler.Standby();
                    status = ServerPluginStatus.Off;
                    logger.Info(Name + " stopped successuflly");
                    return true;
                }
                catch (Exception e)
                {
                    logger.Error("Error Stopping " + Name, e);
                    return false;
                }
            }
            else
            {
                logger.Error(Name + " is already stopped");
                return false;
            }
        }

        public System.Version GetVersion()
        {
            // Reads the version from the full display name of the assembly that defines the
            // runtime type.
            return new AssemblyName(GetType().Assembly.FullName).Version;
        }

        /// <summary>
        /// The status enum is turned into display text through ServerPluginStatusHelper; the
        /// version comes from GetVersion.
        /// </summary>
        public PluginDetails GetPluginDetails()
        {
            return new PluginDetails()
            {
                PluginName = Name,
                PluginStatus = CalviNor.Server.ServerPluginStatusHelper.GetDescription(status),
                PluginVersion = GetVersion().ToString(),
                PluginDescription = "Description of " + Name
            };
        }
    }
}
