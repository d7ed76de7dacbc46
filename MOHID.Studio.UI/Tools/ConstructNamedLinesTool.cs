/*
 * Exported IPlugInTool entry under MOHID Files > Geometry Layers; BasePluginTool stores
 * DlgConstructNamedLines and builds a new instance of it, docked in the main window, whenever the
 * tool starts.
 */
using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    [Export(typeof(IPlugInTool))]
    public class ConstructNamedLinesTool : BasePluginTool
    {
        public ConstructNamedLinesTool()
            : base(typeof(DlgConstructNamedLines),
                   Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "Geometry Layers",
                    "Construct Named Lines",
                    "Tool to create a new geometry file (Lines).")
        {
        }
    }
}
