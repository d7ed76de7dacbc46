/*
 * Exported IPlugInTool entry under MOHID Files > Grid Data that hands
 * DlgConstructGridDataFromGridAndXYZ to BasePluginTool, whose InitializeTool creates and docks
 * that window when the tool is chosen.
 */
using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    [Export(typeof(IPlugInTool))]
    public class ConstructGridDataFromGridTool : BasePluginTool
    {
        public ConstructGridDataFromGridTool()
            : base(typeof(DlgConstructGridDataFromGridAndXYZ),
                    Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "Grid Data",
                    "Construct from Points",
                    "Tool to create a grid data from a set of XYZ points.")
        {

        }
    }
}
