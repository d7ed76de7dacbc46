using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using CalviNor.GIS.LayerManager;
using CalviNor.VehicleTracking.Domain;
using CalviNor.VehicleTracking.UI.Properties;
using PT.FrameworkIntegration.UI.Forms;
using PT.FrameworkIntegration.UI.Interfaces;

namespace CalviNor.VehicleTracking.UI
{
    /// <summary>
    /// The studio tool of the vessels (GenericMainForm.LoadToolPlugins finds it through MEF): offers the
    /// "Vessels" map layer to the layer manager, puts it on the map when it is not there, and opens the list of vessels.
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
            var helper = lm == null ? null : lm.AllLayersAvailable.First(l => l.LayerActions is VesselPositionBOActions);
            if (helper != null && lm.GetLayerByName(helper.LayerName) == null)
            {
                lm.InsertTopLayer(LayerFactory.CreateBusinessObjectLayer<VehiclePosition>(helper.LayerName, helper.LayerActions, helper.LayerIcon, LayerManager.WGS84_Proj4String), true);
                helper.LayerSelected = true;
            }
            base.InitializeTool(mainWindow, layerManager, mapControl, explorerWindow);
        }
    }
}
