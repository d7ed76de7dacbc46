using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace GURU.Core.Threading
{
    /// <summary>
    /// A value shared by reference between threads (e.g. a thread's kill flag).
    /// </summary>
    public class Wrapper<T>
    {
        public T Value;
    }

    /// <summary>
    /// Starts named background threads, each with a kill flag it polls, and stops them on request.
    /// </summary>
    public static class ThreadManager
    {
        class ManagedThread
        {
            public Thread Thread;
            public Wrapper<bool> Kill;
            public string Name;
        }

        static readonly List<ManagedThread> Threads = new List<ManagedThread>();

        public static void Initialize()
        {
            lock (Threads) Threads.Clear();
        }

        /// <summary>
        /// Starts the method on a background thread. The kill flag is created when null and is
        /// cleared before the thread starts.
        /// </summary>
        public static Thread LaunchThread(ThreadStart method, ref Wrapper<bool> Kill, string Name, ThreadPriority Priority = ThreadPriority.Normal)
        {
            return Launch(new Thread(method), null, ref Kill, Name, Priority);
        }

        public static Thread LaunchThread(ParameterizedThreadStart method, object Parameter, ref Wrapper<bool> Kill, string Name, ThreadPriority Priority = ThreadPriority.Normal)
        {
            return Launch(new Thread(method), Parameter, ref Kill, Name, Priority);
        }

        static Thread Launch(Thread t, object parameter, ref Wrapper<bool> Kill, string Name, ThreadPriority Priority)
        {
            if (Kill == null) Kill = new Wrapper<bool>();
            Kill.Value = false;
            t.IsBackground = true;
            t.Name = Name;
            t.Priority = Priority;
            lock (Threads)
            {
                Threads.RemoveAll(x => !x.Thread.IsAlive && x.Thread.ThreadState != ThreadState.Unstarted);
                Threads.Add(new ManagedThread { Thread = t, Kill = Kill, Name = Name });
            }
            if (parameter == null) t.Start(); else t.Start(parameter);
            return t;
        }

        /// <summary>
        /// One line per managed thread: its index, name and state.
        /// </summary>
        public static List<string> GetThreadList()
        {
            lock (Threads) return Threads.Select((x, i) => i + ": " + x.Name + " (" + x.Thread.ThreadState + ")").ToList();
        }

        /// <summary>
        /// Raises the kill flag of the thread at that index of GetThreadList.
        /// </summary>
        public static void RequestTerminateThread(int index)
        {
            lock (Threads) Threads[index].Kill.Value = true;
        }

        /// <summary>
        /// Raises every kill flag and waits up to a second for each thread to end.
        /// </summary>
        public static void TerminateAll()
        {
            List<ManagedThread> all;
            lock (Threads) all = Threads.ToList();
            foreach (var t in all) t.Kill.Value = true;
            foreach (var t in all) t.Thread.Join(1000);
        }
    }
}
