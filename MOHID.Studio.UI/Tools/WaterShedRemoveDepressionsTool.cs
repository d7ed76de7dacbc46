using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    /// <summary>
    /// Found by MEF; listed under MOHID Files / MOHID Land for removing depressions from a dtm.
    /// </summary>
    [Export(typeof(IPlugInTool))]
    public class WaterShedRemoveDepressionsTool : BasePluginTool
    {
        public WaterShedRemoveDepressionsTool()
            : base(typeof(DlgRemoveDepressions),
                   Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "MOHID Land",
                    "Remove Depressions",
                    "Tool to remove depressions from a grid data (dtm) file.")
        {
        }
    }
}
