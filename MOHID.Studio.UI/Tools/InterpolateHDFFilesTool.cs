/*
 * Exported IPlugInTool entry under MOHID Files > HDF Files that registers DlgInterpolateHDF;
 * BasePluginTool builds a new instance of it on every start and docks it.
 */
using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    [Export(typeof(IPlugInTool))]
    public class InterpolateHDFFilesTool : BasePluginTool
    {
        public InterpolateHDFFilesTool()
            : base(typeof(DlgInterpolateHDF),
                   Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "HDF Files",
                    "Interpolate",
                    "Tool to interpolate a 2D HDF file to a new grid.")
        {
        }
    }
}
