namespace CalviNor.CoastalRisk.UI.Properties
{
    /// <summary>The images of Resources.resx.</summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("CalviNor.CoastalRisk.UI.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static global::System.Drawing.Bitmap Cancel { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Cancel"); } }
        internal static global::System.Drawing.Bitmap Clean { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Clean"); } }
        internal static global::System.Drawing.Bitmap EcologicRisk { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("EcologicRisk"); } }
        internal static global::System.Drawing.Bitmap EconomicRisk20 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("EconomicRisk20"); } }
        internal static global::System.Drawing.Bitmap EnviromentRisk20 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("EnviromentRisk20"); } }
        internal static global::System.Drawing.Bitmap Excel { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Excel"); } }
        internal static global::System.Drawing.Bitmap Execute { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Execute"); } }
        internal static global::System.Drawing.Bitmap Folder { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Folder"); } }
        internal static global::System.Drawing.Bitmap GeolocationRisk20 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("GeolocationRisk20"); } }
        internal static global::System.Drawing.Bitmap RiskLevelGreenDarkAnchored { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RiskLevelGreenDarkAnchored"); } }
        internal static global::System.Drawing.Bitmap RiskLevelGreenDarkUnderway { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RiskLevelGreenDarkUnderway"); } }
        internal static global::System.Drawing.Bitmap RiskLevelGreenLightAnchored { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RiskLevelGreenLightAnchored"); } }
        internal static global::System.Drawing.Bitmap RiskLevelGreenLightUnderway { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RiskLevelGreenLightUnderway"); } }
        internal static global::System.Drawing.Bitmap RiskLevelNotDefinedUnderway { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RiskLevelNotDefinedUnderway"); } }
        internal static global::System.Drawing.Bitmap RiskLevelOrangeAnchored { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RiskLevelOrangeAnchored"); } }
        internal static global::System.Drawing.Bitmap RiskLevelOrangeUnderway { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RiskLevelOrangeUnderway"); } }
        internal static global::System.Drawing.Bitmap RiskLevelRedAnchored { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RiskLevelRedAnchored"); } }
        internal static global::System.Drawing.Bitmap RiskLevelRedUnderway { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RiskLevelRedUnderway"); } }
        internal static global::System.Drawing.Bitmap RiskLevelYellowAnchored { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RiskLevelYellowAnchored"); } }
        internal static global::System.Drawing.Bitmap RiskLevelYellowUnderway { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RiskLevelYellowUnderway"); } }
        internal static global::System.Drawing.Bitmap Save { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Save"); } }
        internal static global::System.Drawing.Bitmap SelectArea { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SelectArea"); } }
        internal static global::System.Drawing.Bitmap VesselRisk20 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("VesselRisk20"); } }
    }
}
