namespace CalviNor.LogicalTests.UI.Properties
{
    /// <summary>The images of Resources.resx.</summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("CalviNor.LogicalTests.UI.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static global::System.Drawing.Bitmap Add { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add"); } }
        internal static global::System.Drawing.Bitmap Edit { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Edit"); } }
        internal static global::System.Drawing.Bitmap Delete { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Delete"); } }
    }
}
