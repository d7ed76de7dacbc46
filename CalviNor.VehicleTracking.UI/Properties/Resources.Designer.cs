namespace CalviNor.VehicleTracking.UI.Properties
{
    /// <summary>The images of Resources.resx.</summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("CalviNor.VehicleTracking.UI.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static global::System.Drawing.Bitmap Add { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Add"); } }
        internal static global::System.Drawing.Bitmap Edit { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Edit"); } }
        internal static global::System.Drawing.Bitmap Delete3 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Delete3"); } }
        internal static global::System.Drawing.Bitmap Vessel20 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Vessel20"); } }
        internal static global::System.Drawing.Bitmap VesselCargoAnchored { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("VesselCargoAnchored"); } }
        internal static global::System.Drawing.Bitmap VesselCargoUnderway { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("VesselCargoUnderway"); } }
        internal static global::System.Drawing.Bitmap VesselFishingAnchored { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("VesselFishingAnchored"); } }
        internal static global::System.Drawing.Bitmap VesselFishingUnderway { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("VesselFishingUnderway"); } }
        internal static global::System.Drawing.Bitmap VesselTankerAnchored { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("VesselTankerAnchored"); } }
        internal static global::System.Drawing.Bitmap VesselTankerUnderway { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("VesselTankerUnderway"); } }
        internal static global::System.Drawing.Bitmap VesselUnknownAnchored { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("VesselUnknownAnchored"); } }
        internal static global::System.Drawing.Bitmap VesselUnknownUnderway { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("VesselUnknownUnderway"); } }
    }
}
