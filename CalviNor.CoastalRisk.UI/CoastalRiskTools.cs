using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalviNor.CoastalRisk.Business;
using CalviNor.CoastalRisk.UI.Properties;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.UI;
using CalviNor.Studio.API;
using MOHID.Studio.UI.Tools;
using PT.FrameworkIntegration.UI.Forms;
using PT.FrameworkIntegration.UI.Interfaces;
using SharpMap.Forms;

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

        /// <summary>Puts on the map the offered layers that the window works on (none by default).</summary>
        protected virtual void ShowLayers(LayerManager lm) { }

        public void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow)
        {
            var lm = layerManager as LayerManager;
            OfferLayers(lm);
            if (lm != null)
                ShowLayers(lm);
            GenericMapToolWindow.ShowToolWindow(CreateWindow(), lm, mapControl as MapControl, mainWindow.dockPanelMain, explorerWindow as IExplorerWindowAPI);
        }

        /// <summary>Offers the coastal risk layers to the layer manager, once.</summary>
        public static void OfferLayers(LayerManager lm)
        {
            if (lm != null && !lm.AllLayersAvailable.Any(l => l.LayerActions is RiskSpillAccidentBOActions))
                BusinessObjectInitializer.InitializeLayersList(lm);
        }
    }

    [Export(typeof(IPlugInTool))]
    public class AnalyzeRiskTool : CoastalRiskTool
    {
        public override Image CustomToolIcon { get { return Resources.SelectArea; } }
        public override string ToolName { get { return "Analyze Risk"; } }
        public override string ToolDescription { get { return "Shows the shorelines a vessel puts at risk, or the vessels that put a shoreline at risk."; } }
        protected override GenericMapToolWindow CreateWindow() { return new DlgAnalyzeRisk(); }

        /// <summary>
        /// The window offers the shoreline and vessel risk layers that are on the map: those not there yet are put
        /// on top of it and marked as selected in the layer list, and the map shows all its layers.
        /// </summary>
        protected override void ShowLayers(LayerManager lm)
        {
            foreach (LayerHelper helper in lm.AllLayersAvailable.Where(h => lm.GetLayerByName(h.LayerName) == null).ToList())
            {
                if (helper.LayerActions is RiskSpillAccidentBOActions)
                    lm.InsertTopLayer(LayerFactory.CreateBusinessObjectLayer<VesselRiskView>(helper.LayerName, helper.LayerActions, null, LayerManager.WGS84_Proj4String));
                else if (helper.LayerActions is CoastalRiskCalculationModelledBOActions || helper.LayerActions is CoastalRiskCalculationNonModelledBOActions)
                    lm.InsertTopLayer(LayerFactory.CreateBusinessObjectLayer<GeoLocationView>(helper.LayerName, helper.LayerActions, null, LayerManager.WGS84_Proj4String));
                else
                    continue;
                helper.LayerSelected = true;
            }
            lm.ForceRefresh(true, true);
        }
    }

    [Export(typeof(IPlugInTool))]
    public class RiskOnDemandTool : CoastalRiskTool
    {
        public override Image CustomToolIcon { get { return Resources.Execute; } }
        public override string ToolName { get { return "Risk on Demand"; } }
        public override string ToolDescription { get { return "Determines the vessel and shoreline risks over a period and shows them as layers."; } }
        protected override GenericMapToolWindow CreateWindow() { return new DlgRiskOnDemand(); }
    }

    /// <summary>
    /// A vulnerability index layer as a studio tool (nothing else puts these layers on the map): puts the layer on top
    /// of the map, unless it is there, and makes it the layer the map queries, so a click on a shoreline lists its index.
    /// </summary>
    public class VulnerabilityIndexLayerTool : DialogPlugInTool
    {
        public VulnerabilityIndexLayerTool(string layerName, Image icon)
            : base("Tools", "Coastal Risk Layers", layerName, "Shows the layer on the map; a click on a shoreline lists its index.", icon, (Func<Form>)null) { }

        public override void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow)
        {
            var lm = (LayerManager)layerManager;
            CoastalRiskTool.OfferLayers(lm);
            var layer = lm.GetLayerByName(ToolName);
            if (layer == null)
            {
                var helper = lm.AllLayersAvailable.First(h => h.LayerName == ToolName);
                helper.LayerSelected = true;
                lm.InsertTopLayer(layer = LayerFactory.CreateBusinessObjectLayer<GeoLocationView>(ToolName, helper.LayerActions, null, LayerManager.WGS84_Proj4String));
            }
            ((MapControl)mapControl).SetQueryLayer(layer);
            ((MapControl)mapControl).ChangeActiveTool(MapBox.Tools.Query);
        }
    }

    /// <summary>The vulnerability index layers as studio tools (BusinessObjectInitializer's names and icons).</summary>
    public class VulnerabilityIndexLayerTools
    {
        [Export(typeof(IPlugInTool))] public IPlugInTool Environmental { get { return new VulnerabilityIndexLayerTool("Environmental Vulnerability Index", Resources.EnviromentRisk20); } }
        [Export(typeof(IPlugInTool))] public IPlugInTool SocioEconomic { get { return new VulnerabilityIndexLayerTool("Socio-Economic Vulnerability Index", Resources.EconomicRisk20); } }
        [Export(typeof(IPlugInTool))] public IPlugInTool Ecological { get { return new VulnerabilityIndexLayerTool("Ecological Vulnerability Index", Resources.EcologicRisk); } }
    }
}
