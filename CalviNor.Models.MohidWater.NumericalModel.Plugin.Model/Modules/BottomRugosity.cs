/*
 * Supplies one shared rugosity property object, created the first time Instance is read and
 * starting with CONSTANT initialization and a default value.
 */
namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    public sealed class BottomRugosity : BaseProperty
    {
        public static BottomRugosity Instance
        {
            get
            {

                if (_instance != null)
                {
                    return _instance;
                }
                else
                {
                    _instance = new BottomRugosity();
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Private, so Instance is the only way to get the object, and a change made through any
        /// reference is seen by every holder.
        /// </summary>
        private BottomRugosity()
        {
            this.InitializationMethod = "CONSTANT";
            this.DefaultValue = 0.0025;

        }

        private static BottomRugosity _instance = null;
    }
}
