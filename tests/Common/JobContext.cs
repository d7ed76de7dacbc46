using System;
using Quartz;

namespace Tests.Common
{
    /// <summary>A firing of a job as the scheduler hands it over.</summary>
    public class JobContext : IJobExecutionContext
    {
        public IJobDetail JobDetail { get; set; }
        public DateTimeOffset? FireTimeUtc { get; set; }
        public DateTimeOffset? NextFireTimeUtc { get; set; }
    }
}
