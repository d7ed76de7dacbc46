/*
 * Exported IPlugInTool entry under MOHID Files > Grid Data; BasePluginTool keeps the
 * DlgConstructGridDataFromGridAndRaster type and builds a new instance through its parameterless
 * constructor each time the tool is opened.
 */
using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    [Export(typeof(IPlugInTool))]
    public class ConstructGridDataFromRasterTool : BasePluginTool
    {
        public ConstructGridDataFromRasterTool()
            : base(typeof(DlgConstructGridDataFromGridAndRaster),
                    Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "Grid Data",
                    "Construct from Raster",
                    "Tool to create a grid data from a GDAL raster layer.")
        {

        }
    }
}
