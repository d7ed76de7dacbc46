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
    public class VesselsTool : DialogPlugInTool
    {
        public VesselsTool()
            : base("Data Base", "Vehicle Tracking", "Vessels", "Lists, adds, edits and removes the vessels.", Resources.Vessel20, () => new DlgVessel()) { }

        public override void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow)
        {
            var lm = layerManager as LayerManager;
            if (lm != null && !lm.AllLayersAvailable.Any(l => l.LayerActions is VesselPositionBOActions))
                BusinessObjectInitializer.InitializeLayersList(lm);
            base.InitializeTool(mainWindow, layerManager, mapControl, explorerWindow);
        }
    }
}
