/*
 * Exported IPlugInTool entry under MOHID Files > Geometry Layers that opens
 * DlgConstructNamedPoints; it overrides the base start-up so the dialog is constructed with
 * explicit arguments.
 */
using PT.FrameworkIntegration.UI.Forms;
using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    [Export(typeof(IPlugInTool))]
    public class ConstructNamedPointsTool : BasePluginTool
    {
        public ConstructNamedPointsTool()
            : base(typeof(DlgConstructNamedPoints),
                   Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "Geometry Layers",
                    "Construct Named Points",
                    "Tool to create a new geometry file (Named Points).")
        {
        }


        /// <summary>
        /// Builds the dialog with false and null instead of the base's parameterless Activator
        /// call, then docks it as the base does; the three object arguments must be of the cast
        /// types, or the cast throws.
        /// </summary>
        public override void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow)
        {
            var dlg = new DlgConstructNamedPoints(false, null);

            GenericMapToolWindow.ShowToolWindow(
                                                        dlg,
                                                        (CalviNor.GIS.LayerManager.LayerManager)layerManager,
                                                        (CalviNor.GIS.UI.MapControl)mapControl,
                                                        mainWindow.dockPanelMain,
                                                        (CalviNor.Studio.API.IExplorerWindowAPI)explorerWindow);
        }
    }
}
