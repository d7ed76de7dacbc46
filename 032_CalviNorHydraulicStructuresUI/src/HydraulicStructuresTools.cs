using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.HydraulicStructures.UI.ProjectWizzard;
using CalviNor.HydraulicStructures.UI.Properties;
using PT.FrameworkIntegration.UI.Forms;
using PT.FrameworkIntegration.UI.Interfaces;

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
            var lm = layerManager as LayerManager;
            if (lm != null && !lm.AllLayersAvailable.Any(l => l.LayerActions is ReservoirBOActions))
                BusinessObjectInitializer.InitializeLayersList(lm);
            base.InitializeTool(mainWindow, layerManager, mapControl, explorerWindow);
        }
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
        public CreateSimulationTool() : base("Create Simulation", "Creates a simulation of the hydraulic network in the current project.", Resources.Workflow, () => new DlgCreateProjectWizzard()) { }
    }

    [Export(typeof(IPlugInTool))]
    public class EnergyTariffScheduleTool : HydraulicStructuresTool
    {
        public EnergyTariffScheduleTool() : base("Energy Tariff Schedules", "Lists, adds, edits and removes the energy tariff schedules.", Resources.Edit, () => new DlgEnergyTariffSchedule()) { }
    }
}
