/*
 * Runs a background loop that shows queue sizes in the main window. The constructor stores the
 * window and starts Run on its own thread through ThreadManager, passing the ThreadKill flag.
 * Every 100 ms, Run posts the decompression queue size to one label. It also adds up the queued
 * file and sweep counts of every DataSeries and posts them to two more labels. The loop exits once
 * ThreadKill.Value is true, then sets the flag back to false.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GURU.Core.Threading;
using GURU2.Data;

namespace GURU2.Utilities
{
    public class MonitorDaemon
    {
        #region Fields & Properties

        public MainWindow winMain;

        ConcurrentQueue<String[]> FileQueue = new ConcurrentQueue<string[]>();

        bool isLoading = false;

        GURU.Core.Threading.Wrapper<bool> ThreadKill = new Wrapper<bool>() { Value = false };

        #endregion

        #region Methods

        public MonitorDaemon(MainWindow parent)
        {
            // Must be set before the thread starts, because Run reads winMain on its first pass.
            winMain = parent;
            ThreadManager.LaunchThread(new ThreadStart(Run), ref ThreadKill, "Monitor Daemon", System.Threading.ThreadPriority.Normal);
        }

        public void Run()
        {

            while (!ThreadKill.Value)
            {
                int fs = winMain.fld.GetQueueSize();
                winMain.UpdateLabel(winMain.DecompressLabel, fs.ToString());

                //Get SBS loader queue
                List<DataSeries> series = DataManager.GetAllSeries();
                int QueuedFiles = 0;
                int QueuedSweeps = 0;
                for (int i = 0; i < series.Count(); i++)
                {
                    int qc = 0;
                    int qs = 0;
                    // The counts come back through the ref parameters, and qc and qs start at zero
                    // for each series.
                    series[i].GetQueueSize(ref qc, ref qs);
                    QueuedFiles += qc;
                    QueuedSweeps += qs;
                }
                winMain.UpdateLabel(winMain.FileQueueLabel, QueuedFiles.ToString());
                winMain.UpdateLabel(winMain.SweepQueueLabel, QueuedSweeps.ToString());





                // Sets how often the labels refresh, about ten times a second.
                Thread.Sleep(100);
            }

            isLoading = false;
            // Clears the stop request after the loop ends.
            ThreadKill.Value = false;

        }




        #endregion
    }
}
