/*
 * Binds one EventType to one TriggerableTask and forwards only matching events to it, numbering
 * each listener from a shared static counter.
 */
using System;
using System.Threading.Tasks;

namespace GURU2.Events
{
    public class Listener
    {
        private static int CurrentID = 0;

        public int ID;
        public EventType Event;
        public TriggerableTask Task;

        public Listener(EventType Event, TriggerableTask Task)
        {
            // The first listener gets 0, the next 1, and so on.
            ID = CurrentID++;
            this.Event = Event;
            this.Task = Task;
        }

        public void Trigger(Event e)
        {
            if (e.Type == this.Event) Task.Trigger(e);
        }
    }
}
