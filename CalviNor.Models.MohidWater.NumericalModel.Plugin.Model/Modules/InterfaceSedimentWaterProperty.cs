using CalviNor.Models.Base;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    /// <summary>
    /// This class defines an property's object specified for the interface sediment water module. Inherits BaseProperty form CalviNor.Models.Base namespace.
    /// </summary>
    public class InterfaceSedimentWaterProperty : BaseProperty
    {
        /// <summary>
        /// Buffer for Particulate.
        /// </summary>
        private bool _particulate;
        /// <summary>
        /// Buffer for WaterFluxes.
        /// </summary>
        private bool _waterFluxes;
        /// <summary>
        /// Buffer for Erosion.
        /// </summary>
        private bool _erosion;
        /// <summary>
        /// Buffer for Deposition.
        /// </summary>
        private bool _deposition;
        /// <summary>
        /// Buffer for MassLimitation.
        /// </summary>
        private bool _massLimitation;
        /// <summary>
        /// Buffer for MassMin.
        /// </summary>
        private double _massMin;

        /// <summary>
        /// Constructor.
        /// </summary>
        public InterfaceSedimentWaterProperty()
        {
            Name = "Default property name";
            Units = "Default units";
            Description = "Default property description";

            FileInTime = "NONE";
            FileName = "";
            DataColumn = -1;
            // Unlike the other properties, DefaultValue starts at 1.0 and RemainConstant starts
            // false, so the value is expected to change during the run.
            DefaultValue = 1.0;

            RemainConstant = false;

            // All process flags start on; each one turned off drops that part of the exchange for
            // this property.
            Particulate = true;
            WaterFluxes = true;
            Erosion = true;
            Deposition = true;
            // MassLimitation is on with MassMin 0, so by default the limit sits at zero mass.
            MassLimitation = true;
            MassMin = 0;

            // Time series and HDF output both start on here.
            TimeSerie = true;
            OutputHdf = true;
        }

        public bool Particulate
        {
            get { return _particulate; }
            set { _particulate = value; }
        }

        public bool WaterFluxes
        {
            get { return _waterFluxes; }
            set { _waterFluxes = value; }
        }

        public bool Erosion
        {
            get { return _erosion; }
            set { _erosion = value; }
        }

        public bool Deposition
        {
            get { return _deposition; }
            set { _deposition = value; }
        }

        public bool MassLimitation
        {
            get { return _massLimitation; }
            set { _massLimitation = value; }
        }

        public double MassMin
        {
            get { return _massMin; }
            set { _massMin = value; }
        }
    }
}
