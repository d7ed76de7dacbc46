/*
 * Exported IPlugInTool entry under MOHID Files > Geometry Layers whose start-up opens
 * DlgConstructNamedPoints with true as its first argument, where ConstructNamedPointsTool passes
 * false.
 */
using PT.FrameworkIntegration.UI.Forms;
using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    [Export(typeof(IPlugInTool))]
    public class ConstructNamedXYZPointsTool : BasePluginTool
    {
        /// <summary>
        /// The base would instantiate the DlgConstructGridDataFromGridAndXYZ type given here, but
        /// the override below opens a different dialog, so changing this type does not change what
        /// the tool shows.
        /// </summary>
        public ConstructNamedXYZPointsTool()
            : base(typeof(DlgConstructGridDataFromGridAndXYZ),
                   Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "Geometry Layers",
                    "Construct XYZ Points",
                    "Tool to create a new geometry file (Points).")
        {
        }

        /// <summary>
        /// Creates the dialog directly with true and null, then docks it through ShowToolWindow in
        /// the main window's dock panel.
        /// </summary>
        public override void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow)
        {
            var dlg = new DlgConstructNamedPoints(true, null);

            GenericMapToolWindow.ShowToolWindow(
                                                        dlg,
                                                        (CalviNor.GIS.LayerManager.LayerManager)layerManager,
                                                        (CalviNor.GIS.UI.MapControl)mapControl,
                                                        mainWindow.dockPanelMain,
                                                        (CalviNor.Studio.API.IExplorerWindowAPI)explorerWindow);
        }
    }
}
