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
    public class GeoReferenceBaseImportTool : IPlugInTool
    {
        public Image CustomToolIcon { get { return Resources.Import; } }
        public string ToolGroupName { get { return "Data Base"; } }
        public string ToolSubGroupName { get { return "Geographic Features"; } }
        public string ToolName { get { return "Import Areas from Shapefile"; } }
        public string ToolDescription { get { return "Imports the features of a shapefile as areas of a type."; } }
        public bool ToolActive { get { return true; } }
        public bool ToolLicensed { get; set; }
        public long PluginLicenseKey { get { return 0; } }

        /// <summary>
        /// Opens the import dialog, which opens its own session scope.
        /// </summary>
        public void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow)
        {
            new DlgGeoReferenceBaseImportFromShapeFile(null, new List<GeoReferenceBase>()).Show(mainWindow);
        }
    }

    /// <summary>
    /// The studio tool that imports areas from a named geometry collection file (found through MEF like the one above).
    /// </summary>
    [Export(typeof(IPlugInTool))]
    public class GeoReferenceBaseImportFromNamedGeometryCollectionTool : IPlugInTool
    {
        public Image CustomToolIcon { get { return Resources.Import1; } }
        public string ToolGroupName { get { return "Data Base"; } }
        public string ToolSubGroupName { get { return "Geographic Features"; } }
        public string ToolName { get { return "Import Areas from Named Geometries"; } }
        public string ToolDescription { get { return "Imports the geometries of a named geometry collection file as areas of a type."; } }
        public bool ToolActive { get { return true; } }
        public bool ToolLicensed { get; set; }
        public long PluginLicenseKey { get { return 0; } }

        public void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow)
        {
            new DlgGeoReferenceBaseImportFromNamedGeometryCollection().Show(mainWindow);
        }
    }
}
