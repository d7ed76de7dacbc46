/*
 * Supplies one shared critical shear deposition property, built the first time Instance is read
 * and starting with CONSTANT initialization and a default value.
 */
namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    public sealed class CriticalShearDeposition : BaseProperty
    {
        public static CriticalShearDeposition Instance
        {
            get
            {

                if (_instance != null)
                {
                    return _instance;
                }
                else
                {
                    _instance = new CriticalShearDeposition();
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Only Instance calls this, so every later read returns the same object, and any values a
        /// reader writes into it persist.
        /// </summary>
        private CriticalShearDeposition()
        {
            this.InitializationMethod = "CONSTANT";
            this.DefaultValue = 0.2;
        }

        private static CriticalShearDeposition _instance = null;


    }
}
