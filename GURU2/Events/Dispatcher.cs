/*
 * A static event bus in which producers call SendEvent to enqueue events, and the one background
 * thread started by Initialize drains the queue. For each event, that thread prints the event's
 * message and hands the event to every registered listener in turn. Events sent before Initialize
 * stay queued until the thread starts. The listener list is shared with callers on other threads,
 * so every access to it takes a lock on the list itself.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using GURU.Core.Threading;

using GURU2.Data;

namespace GURU2.Events
{
    public class Dispatcher
    {
        public static ConcurrentQueue<Event> EventQueue = new ConcurrentQueue<Event>();
        /// <summary>
        /// Passed by ref to the thread launcher; the loop checks Value once per pass, so setting it
        /// to true ends the loop after the current drain.
        /// </summary>
        public static Wrapper<bool> ThreadKill = new Wrapper<bool>() { Value = false };

        private static ConcurrentQueue<ConsoleEntry> MessageQueue = new ConcurrentQueue<ConsoleEntry>();

        private static List<Listener> Listeners = new List<Listener>();

        public static void Initialize()
        {
            GURU.Core.Threading.ThreadManager.LaunchThread(EventQueueProcessor, ref ThreadKill, "Dispatcher", ThreadPriority.Normal);
        }

        public static void SendEvent(Event e)
        {
            EventQueue.Enqueue(e);
        }

        private static void EventQueueProcessor()
        {
            while(!ThreadKill.Value)
            {
                Event e;
                // Empties everything queued before sleeping, so a burst of events is handled back
                // to back.
                while(EventQueue.TryDequeue(out e))
                {
                    ProcessEvent(e);
                }

                // A 1 ms pause when the queue is empty keeps the loop from spinning a core at full
                // speed.
                Thread.Sleep(1);
            }
        }

        private static void ProcessEvent(Event e)
        {
            Print(e.GetMessage());

            Listener[] snapshot;
            // The list is copied under the lock so that a task which registers or unregisters
            // listeners while running does not change the list during the foreach, which would
            // throw, and so that the lock is not held while tasks run.
            lock(Listeners) { snapshot = Listeners.ToArray(); }
            foreach(Listener L in snapshot)
            {
                // Runs synchronously on the dispatcher thread, so a slow task delays every later
                // event.
                L.Trigger(e);
            }
        }

        #region User interface

        public static void RegisterListener(Listener L)
        {
            lock(Listeners) { Listeners.Add(L); }
        }

        public static void UnregisterListerner(Listener L)
        {
            lock(Listeners) { Listeners.Remove(L); }
        }

        /// <summary>
        /// Registers in one step; keep the returned listener to pass to UnregisterListerner later.
        /// </summary>
        public static Listener CreateListener(EventType Event, TriggerableTask Task)
        {
            Listener L = new Listener(Event, Task);
            lock(Listeners) { Listeners.Add(L); }
            return L;
        }

        #endregion

        #region Sensor output
        private static void Print(String text)
        {
            Program.Print(Color.FromArgb(242, 185, 54), "Dispatcher", text);
        }
        #endregion
    }
}
