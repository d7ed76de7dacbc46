// Stand-in for Quartz.NET 2.x: cron triggers built by TriggerBuilder. Quartz 3 parses and fires the expression
// when the trigger is scheduled (Impl/Scheduler.cs).
using Quartz.Impl.Triggers;

namespace Quartz
{
    public interface ITrigger
    {
    }

    public class TriggerBuilder
    {
        private readonly CronTriggerImpl trigger = new CronTriggerImpl();

        public static TriggerBuilder Create()
        {
            return new TriggerBuilder();
        }

        public TriggerBuilder WithIdentity(string name, string group)
        {
            trigger.Name = name;
            trigger.Group = group;
            return this;
        }

        public TriggerBuilder WithCronSchedule(string cronExpression)
        {
            trigger.CronExpressionString = cronExpression;
            return this;
        }

        public ITrigger Build()
        {
            return trigger;
        }
    }
}

namespace Quartz.Impl.Triggers
{
    public class CronTriggerImpl : ITrigger
    {
        public string Name { get; set; }
        public string Group { get; set; }
        public string CronExpressionString { get; set; }
    }
}
