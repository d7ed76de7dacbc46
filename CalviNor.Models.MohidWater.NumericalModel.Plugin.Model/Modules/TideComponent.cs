using CalviNor.Utils;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
   /// <summary>
   /// A Tide Component translates the actual tide by transformation to sinusoidal component
   /// </summary>
   public class TideComponent
    {
        /// <summary>
        /// Named by its Darwin symbol.
        /// </summary>
        public string DarwinName { get; set; }
        public double Amplitude { get; set; }
        public double Phase { get; set; }
    }
}
