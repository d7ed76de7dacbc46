/*
 * Exported IPlugInTool entry under MOHID Files > Grid that opens DlgConstructNestedGrid; the base
 * constructor scales the icon to 32×32, and BasePluginTool.InitializeTool creates and docks the
 * window.
 */
using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    [Export(typeof(IPlugInTool))]
    public class ConstructNestedGridTool : BasePluginTool
    {
        public ConstructNestedGridTool()
            : base(typeof(DlgConstructNestedGrid),
                   Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "Grid",
                    "Nested Grid",
                    "Tool to create a nested grid inside an existing grid.")
        {
        }
    }
}
