using System.IO;
using System.Windows.Forms.DataVisualization.Charting;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using CalviNor.XYGraph.Manager;
using WeifenLuo.WinFormsUI.Docking;

namespace CalviNor.XYGraph.UI
{
    /// <summary>
    /// The studio's XY graphs: a MOHID time series file opens in a new graph window, one series per column, or
    /// goes to the small-graph window, one small graph per column drawn on the small-graph template.
    /// </summary>
    public class XYGraphModuleStudio
    {
        private readonly DockPanel dockPanel;
        private DlgRealTimeGraphWindow smallGraphWindow;

        public XYGraphModuleStudio(DockPanel dockPanel)
        {
            this.dockPanel = dockPanel;
        }

        /// <summary>The chart template of the small graphs; a chart with one area and one series is written there when it is missing.</summary>
        public static string SmallGraphTemplateFile
        {
            get
            {
                string file = Path.Combine(ConfigurationBase.ApplicationTemplatesFolder, "SmallGraph.xml");
                if (!File.Exists(file))
                    using (var chart = new Chart())
                    {
                        chart.ChartAreas.Add(new ChartArea("ChartArea1"));
                        chart.Series.Add(new Series("Series1") { ChartType = SeriesChartType.FastLine, XValueType = ChartValueType.DateTime });
                        chart.Serializer.Save(file);
                    }
                return file;
            }
        }

        public void NewWindowFromFile(string fileName)
        {
            var graphWindow = new GraphWindow { Text = Path.GetFileName(fileName) };
            using (var reader = new MOHIDTimeSeriesReader(fileName, FileAccess.Read))
                foreach (TimeSeries timeSeries in reader.GetTimeSeries())
                    graphWindow.AddSeries(SeriesFactory.CreateSeriesFromTimeSeries(timeSeries));
            graphWindow.Show(dockPanel);
        }

        public void NewSmallGraphFromFile(string fileName)
        {
            if (smallGraphWindow == null)
                smallGraphWindow = new DlgRealTimeGraphWindow { RealTimeGraphManager = new UCRealTimeGraphManager() };
            using (var reader = new MOHIDTimeSeriesReader(fileName, FileAccess.Read))
                foreach (TimeSeries timeSeries in reader.GetTimeSeries())
                    smallGraphWindow.RealTimeGraphManager.AddRealTimeGraph(new TimeSeriesGraph(SmallGraphTemplateFile, timeSeries));
            smallGraphWindow.Show(dockPanel);
            smallGraphWindow.RefreshAllPainels();
        }
    }
}
