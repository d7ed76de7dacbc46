/*
 * Describes an atmosphere property. The constructor gives every BaseProperty field a fixed
 * starting value, and the class adds one integer of its own, CloudCoverMethod.
 */
using CalviNor.Models.Base;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    public class AtmosphereProperty : BaseProperty
    {
        private int _cloudCoverMethod;
        /// <summary>
        /// The constructor never sets this, so a new instance holds the int default of 0 until a
        /// caller assigns a value.
        /// </summary>
        public int CloudCoverMethod
        {
            get { return _cloudCoverMethod; }
            set { _cloudCoverMethod = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AtmosphereProperty()
        {
            Name = "Default property name";
            Units = "Default units";
            Description = "Default property description";

            FileInTime = "NONE";
            FileName = "";
            DataColumn = -1;
            DefaultValue = 0.0;

            RemainConstant = true;
            TimeSerie = false;

            OutputHdf = false;
        }
    }
}
