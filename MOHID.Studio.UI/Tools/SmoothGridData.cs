/*
 * Declares two exported IPlugInTool entries under MOHID Files > Grid Data, one opening
 * DlgBurnInRiver and one opening DlgSmoothGridData; both rely wholly on BasePluginTool for icon
 * scaling, grouping and window creation.
 */
using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    [Export(typeof(IPlugInTool))]
    public class BurnInRiver : BasePluginTool
    {
        public BurnInRiver()
            : base(typeof(DlgBurnInRiver),
                   Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "Grid Data",
                    "River Burn In",
                    "Tool to burn-in river in grid data file.")
        {
        }
    }

    /// <summary>
    /// A separate MEF export, so this tool is listed as its own entry beside BurnInRiver.
    /// </summary>
    [Export(typeof(IPlugInTool))]
    public class SmoothGridData : BasePluginTool
    {
        public SmoothGridData()
            : base(typeof(DlgSmoothGridData),
                   Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "Grid Data",
                    "Smooth",
                    "Tool to smooth a grid data.")
        {
        }
    }
}
