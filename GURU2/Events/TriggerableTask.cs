/*
 * Base for work done in reply to an event: Trigger asks the subclass's ConditionsMet and only then
 * calls Run, on the caller's thread.
 */
using System;
using System.Threading.Tasks;

using GURU.Core.Threading;

namespace GURU2.Events
{
    public abstract class TriggerableTask
    {
        public Wrapper<bool> ThreadKill = new Wrapper<bool>();
        public String Name = "Generic Task";

        public abstract void Run(Object e);

        public abstract bool ConditionsMet(Event e);

        public void Trigger(Event e)
        {
            if(ConditionsMet(e))
            {
                Run(e);
            }
        }
    }
}
