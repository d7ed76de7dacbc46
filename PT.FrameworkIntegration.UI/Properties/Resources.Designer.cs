namespace PT.FrameworkIntegration.UI.Properties
{
    /// <summary>The strings of Resources.resx.</summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PT.FrameworkIntegration.UI.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string GenericMainForm_LoadModulePlugins_Loading_ { get { return ResourceManager.GetString("GenericMainForm_LoadModulePlugins_Loading_", Culture); } }
    }
}
