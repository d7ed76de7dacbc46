using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using CalviNor.GIS.LayerManager;
using CalviNor.VehicleTracking.UI.Properties;
using PT.FrameworkIntegration.UI.Forms;
using PT.FrameworkIntegration.UI.Interfaces;

namespace CalviNor.VehicleTracking.UI
{
    /// <summary>
    /// The studio tool of the vessels (GenericMainForm.LoadToolPlugins finds it through MEF): offers the
    /// "Vessels" map layer to the layer manager and opens the list of vessels.
    /// </summary>
    [Export(typeof(IPlugInTool))]
    public class VesselsTool : IPlugInTool
    {
        public Image CustomToolIcon { get { return Resources.Vessel20; } }
        public string ToolGroupName { get { return "Data Base"; } }
        public string ToolSubGroupName { get { return "Vehicle Tracking"; } }
        public string ToolName { get { return "Vessels"; } }
        public string ToolDescription { get { return "Lists, adds, edits and removes the vessels."; } }
        public bool ToolActive { get { return true; } }
        public bool ToolLicensed { get; set; }
        public long PluginLicenseKey { get { return 0; } }

        public void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow)
        {
            var lm = layerManager as LayerManager;
            if (lm != null && !lm.AllLayersAvailable.Any(l => l.LayerActions is VesselPositionBOActions))
                BusinessObjectInitializer.InitializeLayersList(lm);
            new DlgVessel().Show(mainWindow);
        }
    }
}
