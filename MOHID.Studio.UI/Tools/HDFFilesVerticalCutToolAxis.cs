/*
 * Exported IPlugInTool entry under MOHID Files > HDF Files that opens DlgVerticalCut_v2; menu
 * grouping, icon scaling and window creation all come from BasePluginTool.
 */
using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    [Export(typeof(IPlugInTool))]
    public class HDFFilesVerticalCutToolAxis : BasePluginTool
    {
        public HDFFilesVerticalCutToolAxis()
            : base(typeof(DlgVerticalCut_v2),
                   Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "HDF Files",
                    "Axis Vertical Cut",
                    "Tool to create a vertical cut along an axis.")
        {
        }
    }
}
