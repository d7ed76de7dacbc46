/*
 * Supplies one shared critical shear erosion property that Instance creates lazily, starting with
 * CONSTANT initialization and its own default value.
 */
namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    public sealed class CriticalShearErosion : BaseProperty
    {
        public static CriticalShearErosion Instance
        {
            get
            {

                // After the first read the cached object is returned, so values a file reader
                // stores in it stay in effect for all holders.
                if (_instance != null)
                {
                    return _instance;
                }
                else
                {
                    _instance = new CriticalShearErosion();
                    return _instance;
                }
            }
        }

        private CriticalShearErosion()
        {
            this.InitializationMethod = "CONSTANT";
            this.DefaultValue = 0.4;

        }

        private static CriticalShearErosion _instance = null;

    }
}
