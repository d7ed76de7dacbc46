/*
 * Exported IPlugInTool entry under MOHID Files > Grid Data; BasePluginTool stores DlgEditGridData
 * and instantiates and docks it as a map tool window when the tool starts.
 */
using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    [Export(typeof(IPlugInTool))]
    public class EditGridDataTool : BasePluginTool
    {
        public EditGridDataTool()
            : base(typeof(DlgEditGridData),
                    Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "Grid Data",
                    "Edit Grid Data",
                    "Tool to manipulate grid data files (individual cells).")
        {
        }
    }
}
