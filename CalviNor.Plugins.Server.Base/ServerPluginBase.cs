/*
 * A base for server plug-ins that tracks its own Running or Stopped state and refuses to start
 * twice or stop when not running. The Quartz scheduler is built on the first successful Start and
 * then kept, so later Starts only resume it. Plug-in details combine Name, a status description
 * and the concrete assembly's version.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using CalviNor.Server;
using Common.Logging;
using Quartz;
using Quartz.Impl;

namespace CalviNor.Plugins.Server.Base
{
    /// <summary>
    /// A server plug-in that runs one Quartz job on a cron schedule. Start schedules JobDetail on CronExpression,
    /// with an IProgress under "Progress" that logs the job's progress, in a scheduler of the plug-in's own; Stop
    /// puts that scheduler on standby, and a later Start resumes it.
    /// </summary>
    public abstract class ServerPluginBase : IServerPlugin
    {
        /// <summary>
        /// Subclasses must assign logger before Start or Stop is called, because every path of both
        /// methods writes to it.
        /// </summary>
        protected ILog logger;
        protected ServerPluginStatus status;
        protected IJobDetail jobDetail;
        /// <summary>
        /// Stays null until a first Start has scheduled the job, so a throw during setup leaves it
        /// null and the next Start rebuilds everything.
        /// </summary>
        protected IScheduler scheduler;

        public abstract string Name { get; }

        /// <summary>
        /// When the job runs (Quartz cron expression).
        /// </summary>
        public abstract string CronExpression { get; }

        public abstract IJobDetail JobDetail { get; }

        public ServerPluginStatus GetStatus()
        {
            return status;
        }

        /// <summary>
        /// Starts the schedule unless it is running already.
        /// </summary>
        public bool Start()
        {
            if (status == ServerPluginStatus.Running)
            {
                logger.Error(Name + " is already running");
                return false;
            }
            try
            {
                if (scheduler == null)
                {
                    // The job reports a percent and a message; they reach ReportProgressUpdate
                    // through this Progress instance.
                    JobDetail.JobDataMap["Progress"] = new Progress<Tuple<int, string>>(ReportProgressUpdate);
                    // The instance name is set to Name, so each plug-in's scheduler is identified
                    // by its own name.
                    IScheduler newScheduler = new StdSchedulerFactory(new NameValueCollection { { "quartz.scheduler.instanceName", Name } }).GetScheduler();
                    newScheduler.ScheduleJob(JobDetail, TriggerBuilder.Create()
                        .WithIdentity("Trigger of " + Name, "Trigger Group")
                        .WithCronSchedule(CronExpression)
                        .Build());
                    scheduler = newScheduler;
                }
                // On a later Start this resumes the scheduler that Stop put on standby.
                scheduler.Start();
                status = ServerPluginStatus.Running;
                logger.Info(Name + " started successfully");
                return true;
            }
            catch (Exception e)
            {
                logger.Error("Error Starting " + Name, e);
                return false;
            }
        }

        public bool Stop()
        {
            if (status != ServerPluginStatus.Running)
            {
                logger.Error(Name + " is already stopped");
                return false;
            }
            try
            {
                // Standby only stops triggers from firing; the job and trigger stay registered, so
                // no rescheduling is needed.
                scheduler.Standby();
                status = ServerPluginStatus.Stopped;
                logger.Info(Name + " stopped successfully");
                return true;
            }
            catch (Exception e)
            {
                logger.Error("Error Stopping " + Name, e);
                return false;
            }
        }

        public Version GetVersion()
        {
            // GetType gives the runtime subclass, so this reads the version of the plug-in's own
            // assembly.
            return new AssemblyName(GetType().Assembly.FullName).Version;
        }

        public PluginDetails GetPluginDetails()
        {
            return new PluginDetails()
            {
                PluginName = Name,
                PluginStatus = ServerPluginStatusHelper.GetDescription(status),
                PluginVersion = GetVersion().ToString(),
                PluginDescription = "Description of " + Name
            };
        }

        private void ReportProgressUpdate(Tuple<int, string> update)
        {
            // For example, an update of (40, "Copying") logs "Progress of X: Copying 40%" for a
            // plug-in named X.
            logger.Info("Progress of " + Name + ": " + update.Item2 + " " + update.Item1 + "%");
        }
    }
}
