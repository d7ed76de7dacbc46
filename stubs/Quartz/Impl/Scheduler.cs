// Stand-in for Quartz.NET 2.x: StdSchedulerFactory and a synchronous IScheduler that hand on to the served Quartz 3
// (its scheduler, cron triggers and thread pool). Quartz 3 is loaded from Quartz3/Quartz.dll beside this assembly's file,
// since it bears the same name; each 2.x job runs inside a Quartz 3 job (JobRunner).
extern alias Q3;

using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Quartz.Impl.Triggers;

namespace Quartz
{
    public interface ISchedulerFactory
    {
        IScheduler GetScheduler();
    }

    public interface IScheduler
    {
        bool IsStarted { get; }
        void Start();
        void Standby();
        void Shutdown();
        DateTimeOffset ScheduleJob(IJobDetail jobDetail, ITrigger trigger);
        IListenerManager ListenerManager { get; }
    }
}

namespace Quartz.Impl
{
    public class StdSchedulerFactory : ISchedulerFactory
    {
        private static readonly Assembly quartz3;
        private readonly NameValueCollection properties;

        /// <summary>
        /// Loads Quartz 3 before any method that uses it is compiled, so that its name binds to it and not to this assembly.
        /// </summary>
        static StdSchedulerFactory()
        {
            quartz3 = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(new Uri(typeof(StdSchedulerFactory).Assembly.CodeBase).LocalPath), "Quartz3", "Quartz.dll"));
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) => e.Name == quartz3.FullName ? quartz3 : null;
        }

        public StdSchedulerFactory()
        {
        }

        public StdSchedulerFactory(NameValueCollection props)
        {
            properties = props;
        }

        /// <summary>Gives the scheduler named by the properties (the default one without), created on first use.</summary>
        public IScheduler GetScheduler()
        {
            return Scheduler.Create(properties);
        }
    }

    internal class Scheduler : IScheduler
    {
        private readonly Q3::Quartz.IScheduler scheduler;

        private Scheduler(Q3::Quartz.IScheduler scheduler)
        {
            this.scheduler = scheduler;
        }

        internal static IScheduler Create(NameValueCollection properties)
        {
            var factory = properties == null ? new Q3::Quartz.Impl.StdSchedulerFactory() : new Q3::Quartz.Impl.StdSchedulerFactory(properties);
            return new Scheduler(factory.GetScheduler().Result);
        }

        public bool IsStarted { get { return scheduler.IsStarted; } }
        public IListenerManager ListenerManager { get { return new ListenerManager(scheduler); } }
        public void Start() { scheduler.Start().Wait(); }
        public void Standby() { scheduler.Standby().Wait(); }
        public void Shutdown() { scheduler.Shutdown().Wait(); }

        public DateTimeOffset ScheduleJob(IJobDetail jobDetail, ITrigger trigger)
        {
            JobDetailImpl job = (JobDetailImpl)jobDetail;
            CronTriggerImpl cron = (CronTriggerImpl)trigger;
            Q3::Quartz.IJobDetail runner = Q3::Quartz.JobBuilder.Create<JobRunner>().WithIdentity(job.Name, job.Group).Build();
            runner.JobDataMap[JobRunner.JobDetailKey] = job;
            Q3::Quartz.TriggerBuilder builder = Q3::Quartz.TriggerBuilder.Create().WithIdentity(cron.Name, cron.Group);
            builder = Q3::Quartz.CronScheduleTriggerBuilderExtensions.WithCronSchedule(builder, cron.CronExpressionString);
            return scheduler.ScheduleJob(runner, builder.Build()).Result;
        }
    }

    /// <summary>The Quartz 3 job that runs a new instance of the 2.x job on each firing.</summary>
    internal class JobRunner : Q3::Quartz.IJob
    {
        internal const string JobDetailKey = "Quartz2.JobDetail";

        public Task Execute(Q3::Quartz.IJobExecutionContext context)
        {
            JobDetailImpl job = (JobDetailImpl)context.JobDetail.JobDataMap[JobDetailKey];
            ((IJob)Activator.CreateInstance(job.JobType)).Execute(Context(context));
            return Task.FromResult(0);
        }

        /// <summary>The 2.x context of a firing: the 2.x job detail and the fire times.</summary>
        internal static IJobExecutionContext Context(Q3::Quartz.IJobExecutionContext context)
        {
            return new JobExecutionContextImpl((JobDetailImpl)context.JobDetail.JobDataMap[JobDetailKey], context.FireTimeUtc, context.NextFireTimeUtc);
        }
    }
}
