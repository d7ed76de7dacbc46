/*
 * Exported IPlugInTool entry under MOHID Files > Grid that opens DlgConstructVariableSpacedGrid;
 * unlike the constant-spaced grid tool, it keeps the base ToolActive, so it stays enabled with no
 * MOHID model installed.
 */
using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;
using CalviNor.Studio.UI;

namespace MOHID.Studio.UI.Tools
{
    [Export(typeof(IPlugInTool))]
    public class ConstructVariableSpacedGridTool : BasePluginTool
    {
        public ConstructVariableSpacedGridTool()
            : base(typeof(DlgConstructVariableSpacedGrid),
                   Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "Grid",
                    "Variable Spaced Grid",
                    "Tool to create construct variable spaced grids.")
        {
        }
    }
}
