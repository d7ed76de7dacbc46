using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    /// <summary>
    /// Found by MEF; listed under MOHID Files / Geometry Layers for polygon geometry files.
    /// </summary>
    [Export(typeof(IPlugInTool))]
    public class ConstructNamedPoligonsTool : BasePluginTool
    {
        public ConstructNamedPoligonsTool()
            : base(typeof(DlgConstructNamedPolygons),
                   Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "Geometry Layers",
                    "Construct Named Polygons",
                    "Tool to create a new geometry file (Polygons).")
        {
        }
    }
}
