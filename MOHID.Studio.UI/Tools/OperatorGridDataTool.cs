/*
 * Exported IPlugInTool entry under MOHID Files > Grid Data that opens DlgGridDataOperator; the
 * base constructor stores the menu texts and rescales the icon to 32×32.
 */
using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    [Export(typeof(IPlugInTool))]
    public class OperatorGridDataTool : BasePluginTool
    {
        public OperatorGridDataTool()
            : base(typeof(DlgGridDataOperator),
                   Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "Grid Data",
                    "Operator",
                    "Tool to manipulate grid data files (entire grid).")
        {

        }
    }
}
