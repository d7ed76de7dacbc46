using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    /// <summary>
    /// Found by MEF; listed under MOHID Files / MOHID Land for porous media inputs.
    /// </summary>
    [Export(typeof(IPlugInTool))]
    public class WatershedPorousMediaTool : BasePluginTool
    {
        public WatershedPorousMediaTool()
            : base(typeof(DlgConstructSoilData),
                   Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "MOHID Land",
                    "Porous Media",
                    "Tool to create porous media specific input files.")
        {
        }
    }
}
