using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    /// <summary>
    /// Found by MEF; listed under MOHID Files / MOHID Land for drainage network cross sections.
    /// </summary>
    [Export(typeof(IPlugInTool))]
    public class WatershedCrossSectionTool : BasePluginTool
    {
        public WatershedCrossSectionTool()
            : base(typeof(DlgDefaultCrossSections),
                   Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "MOHID Land",
                    "Cross Sections",
                    "Tool to assign cross section to a drainage network file.")
        {
        }
    }
}
