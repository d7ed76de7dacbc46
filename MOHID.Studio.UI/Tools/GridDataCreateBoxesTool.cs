/*
 * Exported IPlugInTool entry under MOHID Files > Grid Data that hands DlgConstructBoxes to
 * BasePluginTool, which creates it by reflection and docks it in the main window.
 */
using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    [Export(typeof(IPlugInTool))]
    public class GridDataCreateBoxesTool : BasePluginTool
    {
        public GridDataCreateBoxesTool()
            : base(typeof(DlgConstructBoxes),
                   Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "Grid Data",
                    "Create Boxes",
                    "Tool to create MOHID boxes files.")
        {
        }
    }
}
