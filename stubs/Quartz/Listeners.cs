// Stand-in for Quartz.NET 2.x: job listeners with synchronous callbacks, registered on the served Quartz 3
// scheduler through an adapter that hands each callback the 2.x context of the firing.
extern alias Q3;

using System;
using System.Threading;
using System.Threading.Tasks;

namespace Quartz
{
    public interface IJobListener
    {
        string Name { get; }
        void JobToBeExecuted(IJobExecutionContext context);
        void JobExecutionVetoed(IJobExecutionContext context);
        void JobWasExecuted(IJobExecutionContext context, JobExecutionException jobException);
    }

    public interface IListenerManager
    {
        /// <summary>The listener hears every job of the scheduler.</summary>
        void AddJobListener(IJobListener jobListener);
    }

    /// <summary>What a job threw.</summary>
    [Serializable]
    public class JobExecutionException : Exception
    {
        public JobExecutionException(string message, Exception cause) : base(message, cause)
        {
        }
    }
}

namespace Quartz.Impl
{
    internal class ListenerManager : IListenerManager
    {
        private readonly Q3::Quartz.IScheduler scheduler;

        internal ListenerManager(Q3::Quartz.IScheduler scheduler)
        {
            this.scheduler = scheduler;
        }

        public void AddJobListener(IJobListener jobListener)
        {
            scheduler.ListenerManager.AddJobListener(new JobListener(jobListener), Q3::Quartz.Impl.Matchers.EverythingMatcher<Q3::Quartz.JobKey>.AllJobs());
        }
    }

    internal class JobListener : Q3::Quartz.IJobListener
    {
        private readonly IJobListener listener;

        internal JobListener(IJobListener listener)
        {
            this.listener = listener;
        }

        public string Name { get { return listener.Name; } }

        public Task JobToBeExecuted(Q3::Quartz.IJobExecutionContext context, CancellationToken cancellationToken = default(CancellationToken))
        {
            listener.JobToBeExecuted(JobRunner.Context(context));
            return Task.FromResult(0);
        }

        public Task JobExecutionVetoed(Q3::Quartz.IJobExecutionContext context, CancellationToken cancellationToken = default(CancellationToken))
        {
            listener.JobExecutionVetoed(JobRunner.Context(context));
            return Task.FromResult(0);
        }

        public Task JobWasExecuted(Q3::Quartz.IJobExecutionContext context, Q3::Quartz.JobExecutionException jobException, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The exception passed on wraps the Quartz 3 exception, so its InnerException is that
            // exception rather than the cause the job threw, which is what a Quartz 2.x listener
            // receives.
            listener.JobWasExecuted(JobRunner.Context(context), jobException == null ? null : new JobExecutionException(jobException.Message, jobException));
            return Task.FromResult(0);
        }
    }
}
