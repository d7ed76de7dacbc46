using CalviNor.Models.Base;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    /// <summary>
    /// This class defines an property's object specified for the interface water air module. Inherits BaseProperty form CalviNor.Models.Base namespace.
    /// </summary>
    public class InterfaceWaterAirProperty : BaseProperty
    {
        /// <summary>
        /// Albedo and TypeZUV have no value set in the constructor, so Albedo starts at 0.0 and
        /// TypeZUV at null; callers should set both before use.
        /// </summary>
        private double _albedo;
        private string _typeZUv;

        /// <summary>
        /// Constructor.
        /// </summary>
        public InterfaceWaterAirProperty()
        {
            Name = "Default property name";
            Units = "Default units";
            Description = "Default property description";

            FileInTime = "NONE";
            FileName = "";
            DataColumn = -1;
            DefaultValue = 0.0;

            // Starts variable in time, with time series and HDF output on.
            RemainConstant = false;

            TimeSerie = true;
            OutputHdf = true;
        }

        public double Albedo
        {
            get { return _albedo; }
            set { _albedo = value; }
        }

        public string TypeZUV
        {
            get { return _typeZUv; }
            set { _typeZUv = value; }
        }
    }
}
