using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using CalviNor.CoastalRisk.UI.Properties;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.UI;
using CalviNor.Studio.API;
using MOHID.Studio.UI.Tools;
using PT.FrameworkIntegration.UI.Forms;
using PT.FrameworkIntegration.UI.Interfaces;

namespace CalviNor.CoastalRisk.UI
{
    /// <summary>
    /// The studio tools of the coastal risk (GenericMainForm.LoadToolPlugins finds them through MEF): each offers
    /// the coastal risk layers to the layer manager once and opens its tool window beside the map.
    /// </summary>
    public abstract class CoastalRiskTool : IPlugInTool
    {
        public abstract Image CustomToolIcon { get; }
        public string ToolGroupName { get { return "Tools"; } }
        public string ToolSubGroupName { get { return "Coastal Risk"; } }
        public abstract string ToolName { get; }
        public abstract string ToolDescription { get; }
        public bool ToolActive { get { return true; } }
        public bool ToolLicensed { get; set; }
        public long PluginLicenseKey { get { return 0; } }

        protected abstract GenericMapToolWindow CreateWindow();

        public void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow)
        {
            var lm = layerManager as LayerManager;
            if (lm != null && !lm.AllLayersAvailable.Any(l => l.LayerActions is RiskSpillAccidentBOActions))
                BusinessObjectInitializer.InitializeLayersList(lm);
            GenericMapToolWindow.ShowToolWindow(CreateWindow(), lm, mapControl as MapControl, mainWindow.dockPanelMain, explorerWindow as IExplorerWindowAPI);
        }
    }

    [Export(typeof(IPlugInTool))]
    public class AnalyzeRiskTool : CoastalRiskTool
    {
        public override Image CustomToolIcon { get { return Resources.SelectArea; } }
        public override string ToolName { get { return "Analyze Risk"; } }
        public override string ToolDescription { get { return "Shows the shorelines a vessel puts at risk, or the vessels that put a shoreline at risk."; } }
        protected override GenericMapToolWindow CreateWindow() { return new DlgAnalyzeRisk(); }
    }

    [Export(typeof(IPlugInTool))]
    public class RiskOnDemandTool : CoastalRiskTool
    {
        public override Image CustomToolIcon { get { return Resources.Execute; } }
        public override string ToolName { get { return "Risk on Demand"; } }
        public override string ToolDescription { get { return "Determines the vessel and shoreline risks over a period and shows them as layers."; } }
        protected override GenericMapToolWindow CreateWindow() { return new DlgRiskOnDemand(); }
    }
}
