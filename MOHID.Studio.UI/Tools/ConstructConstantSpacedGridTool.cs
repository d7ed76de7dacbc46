/*
 * Registers a toolbox entry, exported to MEF as an IPlugInTool, that opens
 * DlgConstructConstantSpacedGrid under MOHID Files > Grid; unlike the base default, it is enabled
 * only while at least one MOHID model is installed.
 */
using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    [Export(typeof(IPlugInTool))]
    public class ConstructConstantSpacedGridTool : BasePluginTool
    {
        public ConstructConstantSpacedGridTool()
            : base(typeof(DlgConstructConstantSpacedGrid),
                   Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "Grid",
                    "Constant Spaced Grid",
                    "Tool to create construct constant spaced grids.")
        {
        }

        public override bool ToolActive
        {
            get
            {
                return MOHID.Studio.Business.SolutionHandler.InstalledMohidModelsCount > 0;
            }
        }
    }
}
