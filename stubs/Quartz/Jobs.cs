// Stand-in for Quartz.NET 2.x: the job side (IJob with a synchronous Execute, job details built by JobBuilder and
// their JobDataMap). The jobs are run by the served Quartz 3 through Impl/Scheduler.cs.
using System;
using Quartz.Util;

namespace Quartz
{
    public interface IJob
    {
        void Execute(IJobExecutionContext context);
    }

    public interface IJobExecutionContext
    {
        IJobDetail JobDetail { get; }
        DateTimeOffset? FireTimeUtc { get; }
        DateTimeOffset? NextFireTimeUtc { get; }
    }

    public interface IJobDetail
    {
        JobDataMap JobDataMap { get; }
    }

    /// <summary>Data handed to every run of a job; a missing key reads as null.</summary>
    [Serializable]
    public class JobDataMap : StringKeyDirtyFlagMap
    {
    }

    public class JobBuilder
    {
        private readonly Impl.JobDetailImpl job = new Impl.JobDetailImpl();

        public static JobBuilder Create<T>() where T : IJob
        {
            JobBuilder builder = new JobBuilder();
            builder.job.JobType = typeof(T);
            return builder;
        }

        /// <summary>
        /// A null group stays null here, while Quartz puts a job with no group into its default
        /// group.
        /// </summary>
        public JobBuilder WithIdentity(string name, string group)
        {
            job.Name = name;
            job.Group = group;
            return this;
        }

        /// <summary>
        /// Build hands back the one JobDetailImpl that the builder holds, so calling WithIdentity
        /// or Build again changes a detail that was already built; Quartz creates a new detail on
        /// each Build.
        /// </summary>
        public IJobDetail Build()
        {
            return job;
        }
    }
}

namespace Quartz.Util
{
    using System.Collections.Generic;

    [Serializable]
    public class StringKeyDirtyFlagMap : Dictionary<string, object>
    {
        public new object this[string key]
        {
            get { object value; TryGetValue(key, out value); return value; }
            set { base[key] = value; }
        }
    }
}

namespace Quartz.Impl
{
    public class JobDetailImpl : IJobDetail
    {
        private readonly JobDataMap jobDataMap = new JobDataMap();

        public string Name { get; set; }
        public string Group { get; set; }
        public Type JobType { get; set; }
        public JobDataMap JobDataMap { get { return jobDataMap; } }
    }

    internal class JobExecutionContextImpl : IJobExecutionContext
    {
        public JobExecutionContextImpl(IJobDetail jobDetail, DateTimeOffset? fireTimeUtc, DateTimeOffset? nextFireTimeUtc)
        {
            JobDetail = jobDetail;
            FireTimeUtc = fireTimeUtc;
            NextFireTimeUtc = nextFireTimeUtc;
        }

        public IJobDetail JobDetail { get; private set; }
        public DateTimeOffset? FireTimeUtc { get; private set; }
        public DateTimeOffset? NextFireTimeUtc { get; private set; }
    }
}
