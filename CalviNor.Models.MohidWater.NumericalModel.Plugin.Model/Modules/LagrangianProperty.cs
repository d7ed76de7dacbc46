/*
 * Holds one substance carried by an origin's particles. It has either a fixed Concentration or,
 * when ConcVariable is true, a DischargeFile and ConcColumn naming a time series. The constructor
 * sets defaults, including two inherited from BaseProperty.
 */
using System.Linq;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    public class LagrangianProperty : BaseProperty
    {
        public bool ConcVariable { get; set; }
        public double Concentration { get; set; }
        public double AmbientConc { get; set; }
        public string DischargeFile { get; set; }

        public int ConcColumn { get; set; }
        public bool EqualToAmbient { get; set; }
        public bool T90 { get; set; }
        public bool T90Variable { get; set; }
        public int T90VariableMethod { get; set; }

        public LagrangianProperty()
        {

            Name = "Default Property Name";
            Units = "Default units";
            ConcVariable = false;
            Concentration = 0;
            // Both Add methods on LagrangianOrigin always overwrite this -99 with the caller's
            // ambient value.
            AmbientConc = -99;
            EqualToAmbient = false;
            T90 = false;
            TimeSerie = false; // from BaseProperty
            OutputHdf = false; // from BaseProperty
        }
    }
}
