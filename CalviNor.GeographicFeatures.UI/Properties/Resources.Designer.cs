namespace CalviNor.GeographicFeatures.UI.Properties
{
    /// <summary>The images and strings of Resources.resx.</summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("CalviNor.GeographicFeatures.UI.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static global::System.Drawing.Bitmap Check { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Check"); } }
        internal static global::System.Drawing.Bitmap Uncheck { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Uncheck"); } }
        internal static global::System.Drawing.Bitmap Folder { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Folder"); } }
        internal static global::System.Drawing.Bitmap Import { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Import"); } }
        internal static global::System.Drawing.Bitmap Import1 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Import1"); } }
        /// <summary>{0} areas of type {1} imported.</summary>
        internal static string DlgGeoReferenceBaseImportFromShapeFile_importKryptonButton_Click_1 { get { return ResourceManager.GetString("DlgGeoReferenceBaseImportFromShapeFile_importKryptonButton_Click_1"); } }
    }
}
