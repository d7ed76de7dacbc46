/*
 * Supplies one shared erosion rate property, created when Instance is first read and starting with
 * CONSTANT initialization and a default value.
 */
namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    public sealed class ErosionRate : BaseProperty
    {
        public static ErosionRate Instance
        {
            get
            {

                if (_instance != null)
                {
                    return _instance;
                }
                else
                {
                    _instance = new ErosionRate();
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Private, so only Instance creates the object, which the static field then keeps and
        /// returns on every later read.
        /// </summary>
        private ErosionRate()
        {
            this.InitializationMethod = "CONSTANT";
            this.DefaultValue = 0.00005;
        }

        private static ErosionRate _instance = null;


    }
}
