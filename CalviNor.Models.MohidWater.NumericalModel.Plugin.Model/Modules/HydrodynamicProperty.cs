using CalviNor.Models.Base;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    /// <summary>
    /// This class defines an property's object specified for the hydrodynamic module. Inherits BaseProperty form CalviNor.Models.Base namespace.
    /// </summary>
    public class HydrodynamicProperty : BaseProperty
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public HydrodynamicProperty()
        {
            Name = "Default property name";
            Units = "Default units";
            Description = "Default property description";

            // Same starting state as AtmosphereProperty: no file, no column, constant value 0.0,
            // no time series or HDF output.
            FileInTime = "NONE";
            FileName = "";
            DataColumn = -1;
            DefaultValue = 0.0;

            RemainConstant = true;
            TimeSerie = false;

            // HDF output starts off, unlike the sediment and air exchange properties, which start
            // with it on.
            OutputHdf = false;
        }
    }
}
