using System.ComponentModel;
using CalviNor.Generic;
using CalviNor.Generic.Interfaces;
using System.Drawing.Design;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// Property class for time series parameters
    /// </summary>
    [TypeConverter(typeof (ListExpandableConverter))]
    public class TimeSeriesInformation
    {
        /// <summary>
        /// This value applies when no time series file gives values for the parameter.
        /// </summary>
        private double defaultValue;

        /// <summary>
        /// The default value for this property
        /// </summary>
        public virtual double DefaultValue
        {
            get { return this.defaultValue; }
            set { this.defaultValue = value; }
        }

        private string timeSeriesFilePath;

        /// <summary>
        /// The path of the time series file
        /// </summary>
        [DisplayName("TimeSeries File"),
         Editor(typeof (PathEditor), typeof (UITypeEditor)),
         PathEditor.OfdParams("SRM Files (*.sr*)|*.sr*", "Select the TimeSeries file"),
         Description("A timeSeries file defining the values for this proerty")]
        public virtual string TimeSeriesFilePath
        {
            get { return this.timeSeriesFilePath; }
            set { this.timeSeriesFilePath = value; }
        }

        /// <summary>
        /// The column number is not checked against the file. It defaults to 0.
        /// </summary>
        private int columnNumber;

        /// <summary>
        /// The Column number where the data is stored in a DSS file
        /// </summary>
        public virtual int ColumnNumber
        {
            get { return this.columnNumber; }
            set { this.columnNumber = value; }
        }


        public TimeSeriesInformation()
        {
        }
    }
}
