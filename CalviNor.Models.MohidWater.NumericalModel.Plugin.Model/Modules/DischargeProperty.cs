using CalviNor.Models.Base;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    /// <summary>
    /// This class defines an property's object specified for the discharge module. Inherits BaseProperty form CalviNor.Models.Base namespace.
    /// </summary>
    public class DischargeProperty : BaseProperty
    {
        /// <summary>
        /// Buffer for TimeSerieColumn.
        /// </summary>
        private int _timeSerieColumn;

        /// <summary>
        /// Constructor.
        /// </summary>
        public DischargeProperty()
        {
            Name = "Default Property Name";
            Description = "Default Description";
            Units = "Default units";

            DefaultValue = 0.0;

            FileName = "";

            // -1 marks that no time series column has been picked yet; real columns are expected
            // to be zero or above.
            TimeSerieColumn = -1;
        }

        public int TimeSerieColumn
        {
            get { return _timeSerieColumn; }
            set { _timeSerieColumn = value; }
        }
    }
}
