/*
 * Describes small graphs that are saved as XML: each has a template file path and a window of
 * hours back and forward. The XmlInclude attributes let a serializer working with SmallGraph read
 * and write both subclasses. RealTimeGraph stores its measured and modelled series only as IDs,
 * because the series objects are XML-ignored; setting a nonzero ID, as happens when the XML is
 * read back, loads the series from the database.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.XYGraph.Manager {

    [Serializable]
    [XmlInclude(typeof (RealTimeGraph))]
    [XmlInclude(typeof (TimeSeriesGraph))]
    public abstract class SmallGraph {
        #region Properties

        public string TemplateFile { get; set; }

        public double BackHours { get; set; }

        public double ForwardHours { get; set; }

        #endregion

        /// <summary>
        /// Shows the template file name without folder or extension, e.g. "graphs/flow.xml" gives
        /// "flow".
        /// </summary>
        public override string ToString() {
            return Path.GetFileNameWithoutExtension(TemplateFile);
        }

    }

    [Serializable]
    public class RealTimeGraph : SmallGraph {

        #region Properties

        [XmlIgnore]
        public TimeSeries MeasuredSeries { get; set; }

        [XmlIgnore]
        public TimeSeries ModelledSeries { get; set; }

        /// <summary>
        /// Zero stands for no series in both directions; a nonzero value opens a session scope,
        /// loads the series by that ID and disposes the scope before returning.
        /// </summary>
        public long MeasuredSeriesID {
            get {
                return MeasuredSeries == null ? 0 : MeasuredSeries.ID;   
            }
            set {
                if (value == 0) {
                    MeasuredSeries = null;
                } else {
                    using (ISessionScope sessionScope = BDManagerBaseClass.Instance.NewISessionScope(false)) {
                        ISharedDAL dal = new SharedDAL(sessionScope);
                        MeasuredSeries = dal.TimeSeries.GetByID(value);
                    }
                }
            }
        }

        public long ModelledSeriesID {
            get {
                return ModelledSeries == null ? 0 : ModelledSeries.ID;
            }
            set {
                if (value == 0) {
                    ModelledSeries = null;
                } else {
                    using (ISessionScope sessionScope = BDManagerBaseClass.Instance.NewISessionScope(false)) {
                        ISharedDAL dal = new SharedDAL(sessionScope);
                        ModelledSeries = dal.TimeSeries.GetByID(value);
                    }
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor; the window defaults to 48
        /// hours each way.
        /// </summary>
        public RealTimeGraph() {
            BackHours = 48;
            ForwardHours = 48;
        }

        public RealTimeGraph(string templateFile, TimeSeries measuredSeries, TimeSeries modelledSeries)
            : this() {
            TemplateFile = templateFile;
            MeasuredSeries = measuredSeries;
            ModelledSeries = modelledSeries;
        }

        #endregion

    }


}
