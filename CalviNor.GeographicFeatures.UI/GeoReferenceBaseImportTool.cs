using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using CalviNor.GeographicFeatures.Domain;
using CalviNor.GeographicFeatures.UI.Properties;
using PT.FrameworkIntegration.UI.Forms;
using PT.FrameworkIntegration.UI.Interfaces;

namespace CalviNor.GeographicFeatures.UI
{
    /// <summary>
    /// The studio tool that imports areas from a shapefile (GenericMainForm.LoadToolPlugins finds it through MEF).
    /// </summary>
    [Export(typeof(IPlugInTool))]
    public class GeoReferenceBaseImportTool : DialogPlugInTool
    {
        /// <summary>
        /// The import dialog opens its own session scope.
        /// </summary>
        public GeoReferenceBaseImportTool()
            : base("Data Base", "Geographic Features", "Import Areas from Shapefile", "Imports the features of a shapefile as areas of a type.",
                   Resources.Import, () => new DlgGeoReferenceBaseImportFromShapeFile(null, new List<GeoReferenceBase>())) { }
    }

    /// <summary>
    /// The studio tool that imports areas from a named geometry collection file (found through MEF like the one above).
    /// </summary>
    [Export(typeof(IPlugInTool))]
    public class GeoReferenceBaseImportFromNamedGeometryCollectionTool : DialogPlugInTool
    {
        public GeoReferenceBaseImportFromNamedGeometryCollectionTool()
            : base("Data Base", "Geographic Features", "Import Areas from Named Geometries", "Imports the geometries of a named geometry collection file as areas of a type.",
                   Resources.Import1, () => new DlgGeoReferenceBaseImportFromNamedGeometryCollection()) { }
    }
}
