using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace CalviNor.Models.MohidWater.NumericalModel
{
    /// <summary>
    /// The model icon and the sample content of the module data files (Resource1.resx).
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
    internal class Resource1
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("CalviNor.Models.MohidWater.NumericalModel.Resource1", typeof(Resource1).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string Assimilation { get { return ResourceManager.GetString("Assimilation", resourceCulture); } }
        internal static string Atmosphere { get { return ResourceManager.GetString("Atmosphere", resourceCulture); } }
        internal static string Discharges { get { return ResourceManager.GetString("Discharges", resourceCulture); } }
        internal static string GOTM { get { return ResourceManager.GetString("GOTM", resourceCulture); } }
        internal static string Geometry { get { return ResourceManager.GetString("Geometry", resourceCulture); } }
        internal static string Hydrodynamic { get { return ResourceManager.GetString("Hydrodynamic", resourceCulture); } }
        internal static string HydrodynamicFile { get { return ResourceManager.GetString("HydrodynamicFile", resourceCulture); } }
        internal static string InterfaceSedimentWater { get { return ResourceManager.GetString("InterfaceSedimentWater", resourceCulture); } }
        internal static string InterfaceWaterAir { get { return ResourceManager.GetString("InterfaceWaterAir", resourceCulture); } }
        internal static string Lagrangian { get { return ResourceManager.GetString("Lagrangian", resourceCulture); } }
        internal static string Tide { get { return ResourceManager.GetString("Tide", resourceCulture); } }
        internal static string Turbulence { get { return ResourceManager.GetString("Turbulence", resourceCulture); } }
        internal static string WaterProperties { get { return ResourceManager.GetString("WaterProperties", resourceCulture); } }
        internal static string WaterQuality { get { return ResourceManager.GetString("WaterQuality", resourceCulture); } }

        internal static System.Drawing.Bitmap MOHIDWater24
        {
            get
            {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("MOHIDWater24", resourceCulture);
            }
        }
    }
}
