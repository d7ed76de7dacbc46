/*
 * Exported IPlugInTool entry under MOHID Files > MOHID Land that opens DlgDelineateBasin through
 * BasePluginTool, which needs that type to have a public parameterless constructor.
 */
using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    [Export(typeof(IPlugInTool))]
    public class DelineateWatershedTool : BasePluginTool
    {
        public DelineateWatershedTool()
            : base(typeof(DlgDelineateBasin),
                   Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "MOHID Land",
                    "Delineate Watershed",
                    "Tool to delinate a watershed.")
        {
        }
    }
}
