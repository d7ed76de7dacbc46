/*
 * Keeps a serializable list of SmallGraph descriptions and builds a docked chart control for each
 * one, registering it with PresenterContentManager and raising SmallGraphListChanged.
 * AddRealTimeGraph and Load both go through createSmallGraphUC, which chooses the real-time or the
 * time-series builder by the graph's runtime type. Each builder loads a chart template, adds
 * vertical time-marker series, copies data points into the template's first series slots and sets
 * the X range around the display time. Closing a control removes both the control and its
 * SmallGraph, so the next Save leaves it out. Save and Load round-trip only SmallGraphs through
 * XML, because the control list is marked XmlIgnore.
 */
namespace CalviNor.XYGraph.UI
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using CalviNor.XYGraph.Manager;
    using System.IO;
    using System.Windows.Forms.DataVisualization.Charting;
    using System.Drawing;
    using CalviNor.Utils;
    using CalviNor.Utils.Presenter;
    using PT.FrameworkIntegration.DAL;
    using CalviNor.Shared.DAL;

    /// <summary>
    /// XmlSerializer in Save and Load needs the public parameterless constructor and the public
    /// read/write SmallGraphs property; the Serializable attribute plays no part in XML
    /// serialization.
    /// </summary>
    [Serializable]
    public class UCRealTimeGraphManager
    {
        // Events
        public event EventHandler<EventArgs> SmallGraphListChanged;

        // Properties
        [XmlIgnore]
        public IList<CollapsableRealTimeGraph> ucRealTimeGraphs
        {
            get;
            set;
        }


        /// <summary>
        /// The constructor starts this empty, so Add and Remove in this class only meet null if a
        /// caller assigns null through the setter.
        /// </summary>
        private List<SmallGraph> _SmallGraphs;
        public List<SmallGraph> SmallGraphs
        {
            get { return _SmallGraphs; }
            set { _SmallGraphs = value; }
        }

        /// <summary>
        /// XmlSerializer also runs this constructor, so after deserialization ucRealTimeGraphs
        /// stays empty until Load rebuilds the controls.
        /// </summary>
        public UCRealTimeGraphManager()
        {
            SmallGraphs = new List<SmallGraph>();
            ucRealTimeGraphs = new List<CollapsableRealTimeGraph>();
        }

        // Methods
        public void MoveUCDown(CollapsableRealTimeGraph r)
        {
        }


        public void MoveUCUp(CollapsableRealTimeGraph r)
        {
        }

        /// <summary>
        /// This is the only place the event is raised, and it runs after each control is added or
        /// removed, not when SmallGraphs changes on its own.
        /// </summary>
        private void OnRealTimeGraphListChanged()
        {
            if (SmallGraphListChanged != null)
                SmallGraphListChanged(this, new EventArgs());
        }

        private void RemoveDashboardControl(CollapsableRealTimeGraph realTimeGraph)
        {
            ucRealTimeGraphs.Remove(realTimeGraph);
            OnRealTimeGraphListChanged();
        }

        /// <summary>
        /// The builder must set the heading first, because the mini-graph's Name is copied from it;
        /// the list is updated before listeners are told.
        /// </summary>
        private void AddDashboardControl(CollapsableRealTimeGraph realTimeGraph)
        {
            ucRealTimeGraphs.Add(realTimeGraph);
            RealTimeMiniGraphContent ucMiniGraph = new RealTimeMiniGraphContent(realTimeGraph);
            ucMiniGraph.Name = realTimeGraph.kryptonHeaderGroup1.ValuesPrimary.Heading;
            PresenterContentManager.Instance.AddContentToGroup("RealTimeGraph", ucMiniGraph);
            OnRealTimeGraphListChanged();

        }



        private void createSmallGraphUC(SmallGraph smallGraph)
        {
            // A SmallGraph of any other type builds no control and raises no event, yet it stays
            // in SmallGraphs and is saved again.
            if (smallGraph is CalviNor.XYGraph.Manager.RealTimeGraph)
                createRealTimeGraphUC(smallGraph as CalviNor.XYGraph.Manager.RealTimeGraph);
            else if (smallGraph is CalviNor.XYGraph.Manager.TimeSeriesGraph)
                createTimeSeriesGraphUC(smallGraph as CalviNor.XYGraph.Manager.TimeSeriesGraph);
        }

        private void createRealTimeGraphUC(CalviNor.XYGraph.Manager.RealTimeGraph rtg)
        {
            CollapsableRealTimeGraph ucRTG = new CollapsableRealTimeGraph();
            ucRTG.Dock = System.Windows.Forms.DockStyle.Top;
            // Loading all content keeps the template's chart areas, axes and pre-made series,
            // which the code below indexes into.
            ucRTG.Chart.Serializer.Content = SerializationContents.All;
            ucRTG.Chart.Serializer.Load(rtg.TemplateFile);

            // Both markers span the template's Y range, one at now and one at the display time;
            // they are appended after the template's series, so the low indexes still point at
            // template slots.
            Series CurDateTime = SeriesFactory.CreateCurrentDateTimeSeries("Current Date Time", DateTimeManager.Instance.Now, ucRTG.Chart.ChartAreas[0].AxisY.Minimum, ucRTG.Chart.ChartAreas[0].AxisY.Maximum);
            Series DisplayDateTime = SeriesFactory.CreateCurrentDateTimeSeries("Display Time", DateTimeManager.Instance.DisplayTime, ucRTG.Chart.ChartAreas[0].AxisY.Minimum, ucRTG.Chart.ChartAreas[0].AxisY.Maximum);
            CurDateTime.Color = Color.DarkGreen;
            DisplayDateTime.Color = Color.LightGreen;
            ucRTG.AddSeries(CurDateTime);
            ucRTG.AddSeries(DisplayDateTime);
            // The next template slot to fill. With both series, measured data goes to slot 0 and
            // modelled data to slot 1; with only modelled data, it goes to slot 0.
            int IndexToChange = 0;

            // One session serves every lookup and is disposed before the axes are set.
            using (ISessionScope session = BDManagerBaseClass.Instance.NewISessionScope(false))
            {

                // Create SharedDAL objects
                ISharedDAL sh = new SharedDAL(session);


                // Get the measured time series
                if (rtg.MeasuredSeries != null)
                {
                    // The series is read again by its stored ID, so the heading and the data come
                    // from the database and not from the deserialized object.
                    rtg.MeasuredSeries = sh.TimeSeries.GetByID(rtg.MeasuredSeriesID);
                    ucRTG.kryptonHeaderGroup1.ValuesPrimary.Heading = rtg.MeasuredSeries.ToString();

                    CalviNor.Shared.Domain.TimeSeries TS = sh.TimeSeries.GetByID(rtg.MeasuredSeries.ID);

                    Series measuredDataSerie = SeriesFactory.CreateSeriesFromTimeSeries(TS);


                    Series curSerie = ucRTG.Chart.Series[IndexToChange];

                    // A slot that already holds a marker is left untouched and the index does not
                    // advance, so the modelled data then tries the same slot.
                    if (curSerie.Name != CurDateTime.Name && curSerie.Name != DisplayDateTime.Name)
                    {
                        curSerie.Points.Clear();

                        foreach (DataPoint dp in measuredDataSerie.Points)
                        {
                            curSerie.Points.Add(dp);

                        }

                        // The measured slot is named with ToString, while the modelled slot below
                        // uses Name.
                        curSerie.Name = TS.ToString();


                        IndexToChange++;
                    }
                }

                // Get the modelled time series
                if (rtg.ModelledSeries != null)
                {
                    rtg.ModelledSeries = sh.TimeSeries.GetByID(rtg.ModelledSeriesID);
                    // With both series present the heading reads as measured, then " vs. ", then
                    // modelled.
                    if (rtg.MeasuredSeries != null)
                        ucRTG.kryptonHeaderGroup1.ValuesPrimary.Heading += " vs. " + rtg.ModelledSeries.ToString();
                    else
                        ucRTG.kryptonHeaderGroup1.ValuesPrimary.Heading = rtg.ModelledSeries.ToString();


                    CalviNor.Shared.Domain.TimeSeries TS = sh.TimeSeries.GetByID(rtg.ModelledSeries.ID);

                    Series modelledDataSerie = SeriesFactory.CreateSeriesFromTimeSeries(TS);


                    Series curSerie = ucRTG.Chart.Series[IndexToChange];

                    if (curSerie.Name != CurDateTime.Name && curSerie.Name != DisplayDateTime.Name)
                    {
                        curSerie.Points.Clear();

                        foreach (DataPoint dp in modelledDataSerie.Points)
                        {
                            curSerie.Points.Add(dp);
                        }

                        curSerie.Name = TS.Name;

                    }

                }
            }

            // The window runs from BackHours before to ForwardHours after the display time, as OLE
            // Automation dates, the unit that date axes use. For example, BackHours 24 and
            // ForwardHours 6 give a 30-hour window.
            ucRTG.Chart.ChartAreas[0].AxisX.Minimum = DateTimeManager.Instance.DisplayTime.AddHours(-rtg.BackHours).ToOADate();
            ucRTG.Chart.ChartAreas[0].AxisX.Maximum = DateTimeManager.Instance.DisplayTime.AddHours(rtg.ForwardHours).ToOADate();

            // The back-reference lets the closing handler find which SmallGraph to drop.
            ucRTG.RealTimeGraph = rtg;
            ucRTG.ClosingRequired += new EventHandler<EventArgs>(ucRTG_ClosingRequired);

            AddDashboardControl(ucRTG);

        }


        /// <summary>
        /// Follows the real-time builder but shows only the display-time marker and a single data
        /// series, taken directly from rtg.TimeSeries with no database read and always placed in
        /// slot 0.
        /// </summary>
        private void createTimeSeriesGraphUC(CalviNor.XYGraph.Manager.TimeSeriesGraph rtg)
        {
            CollapsableRealTimeGraph ucRTG = new CollapsableRealTimeGraph();
            ucRTG.Dock = System.Windows.Forms.DockStyle.Top;
            ucRTG.Chart.Serializer.Content = SerializationContents.All;
            ucRTG.Chart.Serializer.Load(rtg.TemplateFile);

            Series DisplayDateTime = SeriesFactory.CreateCurrentDateTimeSeries("Display Time", DateTimeManager.Instance.DisplayTime, ucRTG.Chart.ChartAreas[0].AxisY.Minimum, ucRTG.Chart.ChartAreas[0].AxisY.Maximum);
            DisplayDateTime.Color = Color.LightGreen;
            ucRTG.AddSeries(DisplayDateTime);

            ucRTG.kryptonHeaderGroup1.ValuesPrimary.Heading = rtg.TimeSeries.ToString();

            Series measuredDataSerie = SeriesFactory.CreateSeriesFromTimeSeries(rtg.TimeSeries);
            Series curSerie = ucRTG.Chart.Series[0];

            // If the template's first series is already named like the marker, its data is left as
            // loaded.
            if (curSerie.Name != DisplayDateTime.Name)
            {
                curSerie.Points.Clear();

                foreach (DataPoint dp in measuredDataSerie.Points)
                {
                    curSerie.Points.Add(dp);

                }

                curSerie.Name = rtg.TimeSeries.ToString();
            }

            ucRTG.Chart.ChartAreas[0].AxisX.Minimum = DateTimeManager.Instance.DisplayTime.AddHours(-rtg.BackHours).ToOADate();
            ucRTG.Chart.ChartAreas[0].AxisX.Maximum = DateTimeManager.Instance.DisplayTime.AddHours(rtg.ForwardHours).ToOADate();

            ucRTG.RealTimeGraph = rtg;
            ucRTG.ClosingRequired += new EventHandler<EventArgs>(ucRTG_ClosingRequired);

            AddDashboardControl(ucRTG);

        }






        /// <summary>
        /// The control is removed first and then its SmallGraph, so the list saved next no longer
        /// holds this graph.
        /// </summary>
        void ucRTG_ClosingRequired(object sender, EventArgs e)
        {
            CollapsableRealTimeGraph ucRTG = sender as CollapsableRealTimeGraph;
            RemoveDashboardControl(ucRTG);
            SmallGraphs.Remove(ucRTG.RealTimeGraph);
            sender = null;

        }


        /// <summary>
        /// The description is stored before its control is built, so it stays in SmallGraphs even
        /// if building throws.
        /// </summary>
        public void AddRealTimeGraph(SmallGraph newGraph)
        {
            SmallGraphs.Add(newGraph);
            createSmallGraphUC(newGraph);
        }



        /// <summary>
        /// Any error while creating or writing the file is rethrown as InvalidOperationException
        /// with the original as the inner exception, and the stream is closed in every case.
        /// </summary>
        public void Save(string FileName)
        {
            Stream stream = null;
            try
            {

                stream = File.Create(FileName);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(UCRealTimeGraphManager));
                xmlSerializer.Serialize(stream, this);
            }
            catch (Exception e)
            {
                throw new InvalidOperationException("Unable to serialize UCRealTimeGraphManager", e);
            }
            finally
            {
                if (stream != null) stream.Close();
            }

        }


        /// <summary>
        /// Controls are rebuilt on the deserialized instance, so the events they raise come from
        /// the returned object, which has no SmallGraphListChanged subscribers yet at that point.
        /// </summary>
        public static UCRealTimeGraphManager Load(string FileName)
        {
            FileStream stream = null;
            UCRealTimeGraphManager ucRT = new UCRealTimeGraphManager();
            try
            {
                stream = File.OpenRead(FileName);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(UCRealTimeGraphManager));

                ucRT = (UCRealTimeGraphManager)xmlSerializer.Deserialize(stream);
                foreach (SmallGraph rtg in ucRT.SmallGraphs)
                {
                    // A chart that cannot be built is skipped, but its SmallGraph stays in the list
                    // so it is saved again and rebuilt on the next Load.
                    try
                    {
                        ucRT.createSmallGraphUC(rtg);
                    }
                    catch (Exception)
                    {
                    }
                }

            }
            catch (Exception e)
            {
                // A missing or unreadable file gives an empty list; the file is written with that
                // empty list only when it does not exist yet, so an existing file is kept.
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
                e.ToString();
                // A fresh empty manager replaces whatever was read before the failure.
                ucRT = new UCRealTimeGraphManager();
                if (!File.Exists(FileName))
                    ucRT.Save(FileName);
            }
            finally
            {
                if (stream != null) stream.Close();
            }

            return ucRT;
        }

    }
}
