namespace MOHID.Studio.Business
{
    /// <summary>The strings of MohidStudioResource.resx: the folder names of the sample solutions and the loader's splash text.</summary>
    public class MohidStudioResource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("MOHID.Studio.Business.MohidStudioResource", typeof(MohidStudioResource).Assembly)); }
        }

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string MohidSampleLand { get { return ResourceManager.GetString("MohidSampleLand", Culture); } }
        public static string MohidSampleLandTest { get { return ResourceManager.GetString("MohidSampleLandTest", Culture); } }
        public static string MohidSampleWater { get { return ResourceManager.GetString("MohidSampleWater", Culture); } }
        public static string MohidSampleWaterTest { get { return ResourceManager.GetString("MohidSampleWaterTest", Culture); } }
        public static string SolutionHandler_LoadInstalledModels_Loading__0__Numerical_Model_Plugin { get { return ResourceManager.GetString("SolutionHandler_LoadInstalledModels_Loading__0__Numerical_Model_Plugin", Culture); } }
    }
}
