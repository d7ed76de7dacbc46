/*
 * Animates a cursor time across the combined time span of the bound data series. Refresh, under
 * Lock, recomputes the span from the first and last dataset of every binding and derives the
 * per-frame step. Begin starts Loop on a background thread, which advances the cursor one step per
 * frame, holds at the end for App.Loop_EndPause milliseconds and then jumps back to the start.
 * SetCursorTime clamps the time and pushes it to the location sets and the bindings. End and
 * Suspend are flags that the loop thread polls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GURU.Core.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using GURU2.Data;
using GURU2.Rendering;

using SlimDX.Direct3D9;
using SlimDX.D3DCompiler;
using System.Windows.Media.Media3D;
using GURU2.Data.Datasets;
using Cudafy;
using Cudafy.Host;
using Cudafy.Translator;
using System.Windows.Forms;

namespace GURU2.Data
{
    public class Looper
    {
        public DateTime DataStart;
        public DateTime DataEnd;
        public TimeSpan DataDuration;
        public DateTime CursorTime;
        public TimeSpan CursorStep;
        public List<DataBinding> Bindings;
        public volatile bool isLooping = false;
        public volatile bool Suspend = false;
        public object Lock = new object();
        /// <summary>
        /// Shared with the loop thread through ThreadManager; setting Value to true makes Loop exit
        /// on its next check.
        /// </summary>
        Wrapper<bool> ThreadKill = new Wrapper<bool>();

        

        public Looper(DataBinding db)
        {
            Bindings = new List<DataBinding>(new DataBinding[] { db });
            Refresh();
        }
        public Looper(List<DataBinding> bindings)
        {
            Bindings = bindings;
            Refresh();
        }

        public void Refresh()
        {
            lock (Lock)
            {
                // Milliseconds per frame times the speed factor, for example 50 ms and speed 4
                // give 200 ms of data time per frame.
                CursorStep = new TimeSpan(0, 0, 0, 0, App.Loop_FrameInterval*App.Loop_Speed);
                // Sentinels: a start 100 years ahead and an end at tick 0, so the first binding
                // that has data replaces both.
                DateTime newStart = DateTime.UtcNow.AddYears(100);
                DateTime newEnd = new DateTime(0);
                for (int i = 0; i < Bindings.Count; i++)
                {
                    DataBinding d = Bindings[i];
                    DataSeries source = d.GetDataSeries();
                    if (source.Datasets.Count > 0)
                    {
                        Dataset first = source.Datasets.First();
                        Dataset last = source.Datasets.Last();
                        // Only each series' first dataset start and last dataset end are looked
                        // at.
                        if (first.GetStartTime() < newStart) newStart = first.GetStartTime();
                        if (last.GetEndTime() > newEnd) newEnd = last.GetEndTime();
                    }
                }
                // A negative span means no binding had any datasets, so start, end, duration and
                // cursor all fall back to tick 0.
                if ((newEnd - newStart).Ticks < 0)
                {
                    DataStart = new DateTime(0);
                    DataEnd = new DateTime(0);
                    DataDuration = new TimeSpan(0);
                    CursorTime = DataStart;
                }
                else
                {
                    DataStart = newStart;
                    DataEnd = newEnd;
                    DataDuration = DataEnd - DataStart;
                    // A step longer than the whole span is cut to a tenth of the span, for example
                    // a 500 ms span with a 1 s step gets a 50 ms step.
                    if (CursorStep > DataDuration) CursorStep = new TimeSpan(DataDuration.Ticks / 10);
                    // With a zero-length span the cursor is left where it is; otherwise a cursor
                    // outside the span is moved to its start.
                    if (DataStart.Ticks != DataEnd.Ticks)
                    {
                        if (CursorTime < DataStart || CursorTime > DataEnd) CursorTime = new DateTime(DataStart.Ticks);
                    }
                }
                try
                {
                    // Runs synchronously on the UI thread; any failure is swallowed so Refresh
                    // still completes and releases Lock.
                    Program.winMain.Dispatcher.Invoke(Program.winMain.UpdateLooperControls);
                }
                catch { }
            }
        }
        public void Begin()
        {
            if (DataStart.Ticks != DataEnd.Ticks)
            {
                if (CursorTime < DataStart || CursorTime > DataEnd) CursorTime = new DateTime(DataStart.Ticks);
            }
            ThreadKill.Value = false;
            // The flag is cleared before launch so the new thread's loop does not exit straight
            // away.
            ThreadManager.LaunchThread(Loop, ref ThreadKill, "Looper");
            isLooping = true;
        }
        public void End()
        {
            // Only signals the thread; it stops after finishing its current iteration and sleep.
            ThreadKill.Value = true;
            isLooping = false;
        }
        public void Loop()
        {
            // Milliseconds spent at the end of the data, compared with App.Loop_EndPause to decide
            // when to jump back.
            double millisPaused = 0;
            DateTime time = DateTime.UtcNow;
            while (!ThreadKill.Value)
            {
                bool atEnd = false;
                if (Bindings != null && Bindings.Count > 0)
                {
                    if (!Suspend && CursorTime < DataEnd)
                    {
                        DateTime newTime = CursorTime.Add(CursorStep);
                        CursorTime = newTime.AddSeconds(0);
                        // SetCursorTime clamps the new time to DataEnd, so an overshooting step
                        // lands exactly on the end.
                        SetCursorTime(newTime);
                    }
                    if (CursorTime >= DataEnd)
                    {
                        CursorTime = new DateTime(DataEnd.Ticks);
                        atEnd = true;
                    }
                    if(!Suspend) Program.winMain.Dispatcher.Invoke(Program.winMain.UpdateLooperControls);
                    if (atEnd)
                    {
                        // Waits at the end until the accumulated time reaches App.Loop_EndPause
                        // and the loop is not suspended, then restarts at DataStart.
                        if (millisPaused >= App.Loop_EndPause&&!Suspend)
                        {
                            millisPaused = 0;
                            SetCursorTime(DataStart);
                        }
                    }
                    else
                    {
                        if (!Suspend)
                        {
                            // Every frame away from the end resets the counter, so the pause is
                            // measured from when the end is reached.
                            millisPaused = 0;
                            SetCursorTime(CursorTime);
                        }
                    }
                }
                // Elapsed time includes the previous sleep, so each frame adds roughly
                // App.Loop_FrameInterval; suspended frames add nothing.
                if (!Suspend) millisPaused += (DateTime.UtcNow - time).TotalMilliseconds;
                time = DateTime.UtcNow;
                Thread.Sleep(App.Loop_FrameInterval);
            }
        }
        public void SetCursorTime(DateTime time, bool ForceRerender = false)
        {
            // Clamps into [DataStart, DataEnd] before anything is updated.
            if (time >= DataEnd) time = new DateTime(DataEnd.Ticks);
            if (time < DataStart) time = new DateTime(DataStart.Ticks);
            this.CursorTime = new DateTime(time.Ticks);
            foreach (var typeset in BasicLocationSet.All) typeset.SetSelected(time);
            for (int i = 0; i < Bindings.Count; i++)
            {
                DataBinding d = Bindings[i];
                DataSeries source = d.GetDataSeries();
                if (source.Datasets.Count > 0)
                {
                    d.SelectByTimeLooper(CursorTime, 300);
                }
            }
            // Rendering happens here only when forced or when App.Loop_RenderEachStep is 1.
            if (ForceRerender || App.Loop_RenderEachStep == 1) Renderer.RerenderAll();
        }
    }
}
