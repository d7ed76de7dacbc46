/*
 * Graph settings for one time series; the series itself is XML-ignored, so serialization keeps
 * only the template path and hours.
 */
using System.Xml.Serialization;
using CalviNor.Shared.Domain;

namespace CalviNor.XYGraph.Manager {

    public class TimeSeriesGraph : SmallGraph {

        #region Properties

        [XmlIgnore]
        public TimeSeries TimeSeries { get; set; }

        #endregion

        #region Constructors

        public TimeSeriesGraph() {
            BackHours = 6;
            ForwardHours = 6;
        }

        /// <summary>
        /// Chains to this() so the 6-hour back and forward defaults apply first.
        /// </summary>
        public TimeSeriesGraph(string templateFile, TimeSeries timeSeries)
            : this() {
                TemplateFile = templateFile;
                TimeSeries = timeSeries;
        }

        #endregion

    }


}
