using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.HydraulicStructures.Business;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.GIS.UI;
using CalviNor.HydraulicStructures.UI.ProjectWizzard;
using CalviNor.HydraulicStructures.UI.Properties;
using MOHID.Studio.DAL;
using MOHID.Studio.Domain;
using MOHID.Studio.UI;
using MOHID.UI.Studio;
using PT.FrameworkIntegration.DAL;
using PT.FrameworkIntegration.UI.Forms;
using PT.FrameworkIntegration.UI.Interfaces;
using SharpMap.Forms;

namespace CalviNor.HydraulicStructures.UI
{
    /// <summary>
    /// A studio tool of the hydraulic structures module (page "Data Base", panel "Hydraulic Structures");
    /// GenericMainForm.LoadToolPlugins finds each one through MEF. It offers the module's map layers to the
    /// layer manager and opens its dialog.
    /// </summary>
    public abstract class HydraulicStructuresTool : DialogPlugInTool
    {
        protected HydraulicStructuresTool(string toolName, string toolDescription, Image icon, Func<Form> createDialog)
            : base("Data Base", "Hydraulic Structures", toolName, toolDescription, icon, createDialog) { }

        public override void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow)
        {
            OfferLayers(layerManager as LayerManager);
            base.InitializeTool(mainWindow, layerManager, mapControl, explorerWindow);
        }

        /// <summary>Offers the module's map layers to the layer manager, once.</summary>
        public static void OfferLayers(LayerManager lm)
        {
            if (lm != null && !lm.AllLayersAvailable.Any(l => l.LayerActions is ReservoirBOActions))
                BusinessObjectInitializer.InitializeLayersList(lm);
        }
    }

    [Export(typeof(IPlugInTool))]
    public class ChannelsTool : HydraulicStructuresTool
    {
        public ChannelsTool() : base("Channels", "Lists the channels; Edit opens a channel with its reaches and connectors.", Resources.Marker_Channel, () => ObjectDialogs.ListOfAll(d => d.Channel.GetAll(), (s, x) => new DlgChannelDetails(s, x))) { }
    }

    [Export(typeof(IPlugInTool))]
    public class PumpsTool : HydraulicStructuresTool
    {
        public PumpsTool() : base("Pumps", "Lists the pumps of the pumping stations; Edit opens a pump.", Resources.Marker_Pump, () => ObjectDialogs.ListOfAll(d => d.Pump.GetAll(), (s, x) => new DlgPumpDetails(s, x))) { }
    }

    [Export(typeof(IPlugInTool))]
    public class CropGroupsTool : HydraulicStructuresTool
    {
        public CropGroupsTool() : base("Crop Groups", "Lists the crop groups; Edit opens a group with its crops and water needs.", Resources.Marker_CultivatedArea, () => ObjectDialogs.ListOfAll(d => d.CropGroup.GetAll(), (s, x) => new DlgCropGroupDetails(s, x))) { }
    }

    [Export(typeof(IPlugInTool))]
    public class IrrigationConsumptionTool : HydraulicStructuresTool
    {
        public IrrigationConsumptionTool() : base("Irrigation Consumption", "Irrigation water consumptions of the chosen irrigation units.", Resources.Marker_Irrigation, () => new DlgIrrigationUnitConsumption()) { }
    }

    /// <summary>Writes the cultivated areas of today (permanent crops of earlier years included) to a shapefile.</summary>
    [Export(typeof(IPlugInTool))]
    public class CultivatedAreasShapeFileTool : HydraulicStructuresTool
    {
        public CultivatedAreasShapeFileTool() : base("Cultivated Areas Shapefile", "Writes the cultivated areas of the irrigation units to a shapefile.", Resources.Marker_CultivatedArea, null) { }

        public override void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow)
        {
            using (var dialog = new SaveFileDialog { Filter = "Shapefile (*.shp)|*.shp" })
            {
                if (dialog.ShowDialog(mainWindow) != DialogResult.OK) return;
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                    HydraulicStructuresHandler.CreateCultivatedAreaShapeFile(scope, new HydraulicStructuresDAL(scope).IrrigationUnit.GetAll(), DateTime.Today, dialog.FileName, false, true);
            }
        }
    }

    /// <summary>
    /// A map layer of the module (page "Data Base", panel "Hydraulic Layers"): puts the layer on the map, unless it
    /// is there, and makes it the layer the map queries, so a click on a structure opens its details, or the list
    /// of the structures under the click (the layer's DoQueryLayerAction).
    /// </summary>
    public class HydraulicLayerTool : DialogPlugInTool
    {
        public HydraulicLayerTool(string layerName, Image icon)
            : base("Data Base", "Hydraulic Layers", layerName, "Shows the layer on the map; a click on a structure opens its details.", icon, (Func<Form>)null) { }

        public override void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow)
        {
            var lm = (LayerManager)layerManager;
            HydraulicStructuresTool.OfferLayers(lm);
            var layer = lm.GetLayerByName(ToolName);
            if (layer == null)
            {
                var helper = lm.AllLayersAvailable.First(h => h.LayerName == ToolName);
                var create = typeof(LayerFactory).GetMethod("CreateBusinessObjectLayer").MakeGenericMethod(helper.LayerType);
                lm.AddLayer(layer = (PresistableLayer)create.Invoke(null, new object[] { ToolName, helper.LayerActions, helper.LayerIcon, LayerManager.WGS84_Proj4String }));
            }
            ((MapControl)mapControl).SetQueryLayer(layer);
            ((MapControl)mapControl).ChangeActiveTool(MapBox.Tools.Query);
        }
    }

    /// <summary>The module's map layers as studio tools (BusinessObjectInitializer's names and icons).</summary>
    public class HydraulicLayerTools
    {
        [Export(typeof(IPlugInTool))] public IPlugInTool Reservoirs { get { return new HydraulicLayerTool("Reservoir", Resources.Marker_Reservoir); } }
        [Export(typeof(IPlugInTool))] public IPlugInTool Channels { get { return new HydraulicLayerTool("Channels", Resources.Marker_Channel); } }
        [Export(typeof(IPlugInTool))] public IPlugInTool Gates { get { return new HydraulicLayerTool("Gates", Resources.Marker_Gate); } }
        [Export(typeof(IPlugInTool))] public IPlugInTool PumpingStations { get { return new HydraulicLayerTool("Pumping Stations", Resources.Marker_Pump); } }
        [Export(typeof(IPlugInTool))] public IPlugInTool PowerStations { get { return new HydraulicLayerTool("Power Stations", Resources.Marker_PowerPlant); } }
        [Export(typeof(IPlugInTool))] public IPlugInTool IrrigationSubBlocks { get { return new HydraulicLayerTool("Irrigation SubBlocks", Resources.Marker_Irrigation); } }
        [Export(typeof(IPlugInTool))] public IPlugInTool CultivatedAreas { get { return new HydraulicLayerTool("Cultivated Areas", Resources.Marker_CultivatedArea); } }
        [Export(typeof(IPlugInTool))] public IPlugInTool WaterConsumers { get { return new HydraulicLayerTool("Water Consumers", Resources.Marker_WaterConsumer); } }
    }

    [Export(typeof(IPlugInTool))]
    public class SetupTorreniaTool : HydraulicStructuresTool
    {
        public SetupTorreniaTool() : base("Setup TORRENIA", "Deploys the TORRENIA database from its setup file.", Resources.LogoTORRENIA, () => new DlgSetupTorrenia()) { }
    }

    [Export(typeof(IPlugInTool))]
    public class SynchronizeDataBaseTool : HydraulicStructuresTool
    {
        public SynchronizeDataBaseTool() : base("Synchronize Database", "Copies the hydraulic structures of a reference database into this one.", Resources.Workflow, () => new DlgSynchronizeBD()) { }
    }

    [Export(typeof(IPlugInTool))]
    public class CreateSimulationTool : HydraulicStructuresTool
    {
        public CreateSimulationTool() : base("Create Simulation", "Creates a simulation of the hydraulic network in the current project.", Resources.Workflow, null) { }

        /// <summary>
        /// The wizard's finish creates the simulation in the current project (Step8), so it opens only for a selected Hydraulic Structures
        /// domain; the simulation it made goes under the domain in the Solution Explorer, as Project -> Simulation -> New does (a selected
        /// simulation would take it as a child, and the wizard's PreviousSimulation is one it regenerates, not a parent).
        /// </summary>
        public override void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow)
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                Project project = new StudioDAL(scope).Project.GetByID(WorkSpaceManager.Instance.CurrentProjectId);
                if (project == null || project.NumericalModelName != "Hydraulic Structures" || ((ExplorerWindow)explorerWindow).CurrentSimulation != null)
                {
                    MessageBox.Show("Select a Hydraulic Structures domain in the Solution Explorer.", ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            using (var wizard = new DlgCreateProjectWizzard())
                if (wizard.ShowDialog(mainWindow) == DialogResult.OK)
                    ((ExplorerWindow)explorerWindow).AddSimulationToExplorer(wizard.Simulation);
        }
    }

    [Export(typeof(IPlugInTool))]
    public class EnergyTariffScheduleTool : HydraulicStructuresTool
    {
        public EnergyTariffScheduleTool() : base("Energy Tariff Schedules", "Lists, adds, edits and removes the energy tariff schedules.", Resources.Edit, () => new DlgEnergyTariffSchedule()) { }
    }
}
