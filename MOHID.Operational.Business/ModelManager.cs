using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using CalviNor.Utils.Progress;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;
using MOHID.Studio.Business;
using PT.FrameworkIntegration.DAL;
using Quartz;
using Quartz.Impl;

namespace MOHID.Operational.Business
{
    /// <summary>
    /// Schedules the operational work in a Quartz scheduler of its own: an OperationalModelJob for each local
    /// root domain with scheduling enabled, on the domain's cron expression (child domains run inside their
    /// father's job), and the ImportFileFromDriveJob on the configured cron expression.
    /// </summary>
    public class ModelManager
    {
        private static readonly ModelManager instance = new ModelManager();

        public static ModelManager Instance
        {
            get { return instance; }
        }

        private IScheduler scheduler;

        /// <summary>
        /// The progress of each scheduled job and the last listener stage it reached, by job name.
        /// </summary>
        private readonly IDictionary<string, ProgressStatus> progressStatuses = new Dictionary<string, ProgressStatus>();
        private readonly IDictionary<string, ModelExecutionListenerEventArgs.ListerernStatuses> lastStatuses = new Dictionary<string, ModelExecutionListenerEventArgs.ListerernStatuses>();

        private readonly ModelExecutionListener listener = new ModelExecutionListener("ModelManager");

        private ModelManager()
        {
            listener.JobExecutionStatusChanged += (sender, e) =>
            {
                if (e.ProgressStatus != null)
                    lock (progressStatuses)
                        lastStatuses[e.ProgressStatus.Name] = e.ListerernStatus;
            };
        }

        /// <summary>
        /// Reads the domains and schedules their jobs. The jobs find the numerical models among the
        /// model plug-ins installed beside the program, loaded here on the first start.
        /// </summary>
        public void StartModels()
        {
            if (SolutionHandler.InstalledModelsCount == 0)
                SolutionHandler.LoadInstalledModels(null, new List<string>());

            IList<ModelDomain> domains;
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                domains = new OperationalDAL(scope).ModelDomain.GetLocal().Where(d => d.IsRootDomain && d.EnableScheduling).ToList();
            }

            IScheduler newScheduler = new StdSchedulerFactory(new NameValueCollection { { "quartz.scheduler.instanceName", "Operational Models" } }).GetScheduler();
            try
            {
                newScheduler.ListenerManager.AddJobListener(listener);
                lock (progressStatuses)
                {
                    progressStatuses.Clear();
                    lastStatuses.Clear();
                    foreach (ModelDomain domain in domains)
                        schedule<OperationalModelJob>(newScheduler, domain.Name, domain.CronExpression, domain);
                    schedule<ImportFileFromDriveJob>(newScheduler, "Import Files From Drive", Configuration.Configuration.CurrentConfiguration.CheckAndImportFilesCronExpression, null);
                }
                newScheduler.Start();
            }
            catch (Exception)
            {
                // A bad cron expression leaves nothing scheduled, so a later start begins afresh.
                newScheduler.Shutdown();
                throw;
            }
            scheduler = newScheduler;
        }

        private void schedule<T>(IScheduler newScheduler, string name, string cronExpression, ModelDomain domain) where T : IJob
        {
            var progressStatus = new ProgressStatus(name);
            IJobDetail job = JobBuilder.Create<T>().WithIdentity(name, "Operational Models").Build();
            job.JobDataMap["ModelDomain"] = domain;
            job.JobDataMap["ProgressStatus"] = progressStatus;
            newScheduler.ScheduleJob(job, TriggerBuilder.Create().WithIdentity("Trigger of " + name, "Operational Models").WithCronSchedule(cronExpression).Build());
            progressStatuses[name] = progressStatus;
        }

        /// <summary>
        /// Removes the schedule; runs in progress go on to their end.
        /// </summary>
        public void StopModels()
        {
            if (scheduler != null)
                scheduler.Shutdown();
            scheduler = null;
        }

        /// <summary>
        /// One paragraph per scheduled job: its name, the stage of its last run and task, and its log.
        /// </summary>
        public string GetStatusDescription()
        {
            var description = new StringBuilder();
            lock (progressStatuses)
            {
                foreach (ProgressStatus progressStatus in progressStatuses.Values)
                {
                    ModelExecutionListenerEventArgs.ListerernStatuses lastStatus;
                    description.AppendLine(progressStatus.Name + ": " + (lastStatuses.TryGetValue(progressStatus.Name, out lastStatus) ? lastStatus.ToString() : "Scheduled") + " " + progressStatus.TaskName);
                    description.Append(progressStatus.StatusDescription);
                }
            }
            return description.ToString();
        }
    }
}
