/*
 * A docked side window that hosts the graph controls held by a manager and keeps their time
 * markers, X axis range and series data in step with a shared display time. On load it subscribes
 * to the manager's list-changed event and to the display-time event. The list handler rebuilds the
 * header group's panel from the manager's list. The time handler walks each graph, moving marker
 * points and the axis window, and for RealTimeGraph instances reloads the measured and modelled
 * series through a fresh session. RealTimeGraphManager must be set before Load, because the load
 * handler dereferences it.
 */
using CalviNor.Shared.Business;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using CalviNor.XYGraph.Manager;
using Common.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DataPoint = System.Windows.Forms.DataVisualization.Charting.DataPoint;
using Series = System.Windows.Forms.DataVisualization.Charting.Series;
using WeifenLuo.WinFormsUI.Docking;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.XYGraph.UI
{
    public partial class DlgRealTimeGraphWindow : DockContent
    {
        /// <summary>
        /// Must be assigned before the window loads; both handlers read its ucRealTimeGraphs list.
        /// </summary>
        public UCRealTimeGraphManager RealTimeGraphManager { get; set; }

        public DlgRealTimeGraphWindow()
        {
            InitializeComponent();
        }

        private void DlgRealTimeGraphWindow_Load(object sender, EventArgs e)
        {
            RealTimeGraphManager.SmallGraphListChanged += RealTimeGraphManager_RealTimeGraphListChanged;
            DateTimeManager.Instance.DisplayTimeChanged += Instance_DisplayTimeChanged;
        }

        private void Instance_DisplayTimeChanged(object sender, EventArgs e)
        {
            // The display-time event may be raised off the UI thread; BeginInvoke posts the same
            // call to the UI thread without blocking the raiser, and that second call takes the
            // else branch.
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => Instance_DisplayTimeChanged(sender, e)));
            }
            else
            {
                foreach (CollapsableRealTimeGraph crtg in RealTimeGraphManager.ucRealTimeGraphs)
                {
                    // Marker series are found by name, and every point is given the same X, the
                    // display time as an OLE Automation date, which is the X unit used throughout
                    // this handler.
                    var series = (crtg).Chart.Series.Where(s => s.Name == "Display Time").FirstOrDefault();
                    if (series != null)
                    {
                        foreach (DataPoint point in series.Points)
                        {
                            point.XValue = DateTimeManager.Instance.DisplayTime.ToOADate();
                        }
                    }
                    else
                    {
                        // A missing marker is only logged; the axis window and data are still
                        // updated for this graph.
                        ILog logger = LogManager.GetLogger(typeof(DlgRealTimeGraphWindow));
                        logger.Error("Display Time Series Not available");
                    }
                    // Only RealTimeGraph instances get the current-time marker and the data
                    // reload; other graph kinds get just the display marker and axis window.
                    if (crtg.RealTimeGraph is RealTimeGraph)
                    {
                        var nowSeries = (crtg).Chart.Series.Where(s => s.Name == "Current Date Time").FirstOrDefault();
                        if (nowSeries != null)
                        {
                            foreach (DataPoint point in nowSeries.Points)
                            {
                                point.XValue = DateTimeManager.Instance.Now.ToOADate();
                            }
                        }
                        else
                        {
                            ILog logger = LogManager.GetLogger(typeof(DlgRealTimeGraphWindow));
                            logger.Error("Current Time Series Not available");
                        }
                    }
                    // Only the first chart area is adjusted. Example: display time 12:00 with
                    // BackHours 6 and ForwardHours 2 gives an X range of 06:00 to 14:00.
                    crtg.Chart.ChartAreas[0].AxisX.Minimum = DateTimeManager.Instance.DisplayTime.AddHours(-(crtg).RealTimeGraph.BackHours).ToOADate();
                    crtg.Chart.ChartAreas[0].AxisX.Maximum = DateTimeManager.Instance.DisplayTime.AddHours((crtg).RealTimeGraph.ForwardHours).ToOADate();

                    if (crtg.RealTimeGraph is RealTimeGraph)
                    {
                        var rtg = crtg.RealTimeGraph as RealTimeGraph;

                        // One session serves both ID lookups and both data loads for this graph
                        // and is disposed when the block ends.
                        using (ISessionScope session = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope(false))
                        {
                            ISharedDAL dal = new SharedDAL(session);
                            if (rtg.MeasuredSeries != null)
                            {
                                // The chart series is matched by the reference's ToString text. If
                                // the stored series no longer resolves by ID it is removed from
                                // the chart instead of refilled; otherwise data is loaded for a
                                // fixed two days either side of the display time, whatever
                                // BackHours and ForwardHours are.
                                var serie = dal.TimeSeries.GetByID(rtg.MeasuredSeries.ID);
                                var seriesToShow = crtg.Chart.Series.Where(s => s.Name == rtg.MeasuredSeries.ToString()).FirstOrDefault();
                                if (serie != null && seriesToShow != null)
                                    SeriesFactory.BindSeriesValues(seriesToShow, TimeSeriesHandler.GetTimeSeriesWithBoundaries(session, rtg.MeasuredSeries,
                                        DateTimeManager.Instance.DisplayTime.AddDays(-2), DateTimeManager.Instance.DisplayTime.AddDays(2)));
                                else
                                    if (seriesToShow != null)
                                        crtg.Chart.Series.Remove(seriesToShow);
                            }
                            // Same lookup, refill or removal as for the measured series.
                            if (rtg.ModelledSeries != null)
                            {
                                var serie = dal.TimeSeries.GetByID(rtg.ModelledSeries.ID);
                                var seriesToShow = crtg.Chart.Series.Where(s => s.Name == rtg.ModelledSeries.ToString()).FirstOrDefault();
                                if (serie != null && seriesToShow != null)
                                    SeriesFactory.BindSeriesValues(seriesToShow, TimeSeriesHandler.GetTimeSeriesWithBoundaries(session, rtg.ModelledSeries,
                                        DateTimeManager.Instance.DisplayTime.AddDays(-2), DateTimeManager.Instance.DisplayTime.AddDays(2)));
                                else
                                    if (seriesToShow != null)
                                        crtg.Chart.Series.Remove(seriesToShow);
                            }
                        }
                    }
                }
            }
        }
        public void RefreshAllPainels()
        {
            // Rebuilds the panel by calling the list-changed handler directly; it ignores its
            // sender and args, so nulls are fine.
            RealTimeGraphManager_RealTimeGraphListChanged(null, null);
        }
        void RealTimeGraphManager_RealTimeGraphListChanged(object sender, EventArgs e)
        {
            // Suspending layout lets the clear and all the adds cost a single layout pass at
            // ResumeLayout.
            kryptonHeaderGroup1.SuspendLayout();
            // Clear detaches the controls without disposing them, so the manager's same instances
            // can be added back.
            kryptonHeaderGroup1.Panel.Controls.Clear();
            // Adding from last to first leaves the list's first graph as the last entry in the
            // panel's Controls collection.
            for (int i = RealTimeGraphManager.ucRealTimeGraphs.Count - 1; i >= 0; i--)
                kryptonHeaderGroup1.Panel.Controls.Add(RealTimeGraphManager.ucRealTimeGraphs[i]);
            kryptonHeaderGroup1.ResumeLayout();
        }
    }
}
