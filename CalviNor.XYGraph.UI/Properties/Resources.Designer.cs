namespace CalviNor.XYGraph.UI.Properties
{
    /// <summary>The images and strings of Resources.resx.</summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("CalviNor.XYGraph.UI.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static global::System.Drawing.Bitmap Image { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Image"); } }
        internal static global::System.Drawing.Bitmap Video { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Video"); } }
        internal static global::System.Drawing.Bitmap Properties1 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Properties1"); } }
        internal static string GraphWindow_SaveImage_1 { get { return ResourceManager.GetString("GraphWindow_SaveImage_1"); } }
        internal static string GraphWindow_SaveImage_2 { get { return ResourceManager.GetString("GraphWindow_SaveImage_2"); } }
        internal static string GraphWindow_SaveImage_Image_saved { get { return ResourceManager.GetString("GraphWindow_SaveImage_Image_saved"); } }
        internal static string GraphWindow_SaveImage_Error { get { return ResourceManager.GetString("GraphWindow_SaveImage_Error"); } }
        /// <summary>{0} series name, {1} number of points.</summary>
        internal static string GraphWindow_seriesBindingSource_CurrentChanged_1 { get { return ResourceManager.GetString("GraphWindow_seriesBindingSource_CurrentChanged_1"); } }
    }
}
