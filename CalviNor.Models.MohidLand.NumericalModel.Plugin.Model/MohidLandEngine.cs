using CalviNor.Models.MohidWater.NumericalModel;
using CalviNor.Utils.Progress;

namespace CalviNor.Models.MohidLand.NumericalModel
{
    /// <summary>
    /// Runs the land model executable: the same run, log and exit status as the water model engine.
    /// </summary>
    public class MohidLandEngine : MohidWaterEngine
    {
        public MohidLandEngine(string executable) : base(executable)
        {
            Status = new ProgressStatus("Mohid Land Model");
        }
    }
}
