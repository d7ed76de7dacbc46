/*
 * Exported IPlugInTool entry under MOHID Files > Grid Data that opens DlgShapeToGridData; it
 * passes the GridData image rather than Toolbox16, and the base rescales that image to 32×32 when
 * needed.
 */
using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    [Export(typeof(IPlugInTool))]
    public class ConstructGridDataFromShapeTool : BasePluginTool
    {
        public ConstructGridDataFromShapeTool()
            : base(typeof(DlgShapeToGridData),
                    Properties.Resources.GridData,
                    "MOHID Files",
                    "Grid Data",
                    "Construct from Shape",
                    "Tool to create a grid data from a shapefile.")
        {

        }
    }
}
