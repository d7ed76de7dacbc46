/*
 * Exported IPlugInTool entry under MOHID Files > Grid Data that opens DlgProcessFloodRisk through
 * BasePluginTool, which activates the type and docks the resulting window.
 */
using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    [Export(typeof(IPlugInTool))]
    public class ProcessFloodRisk : BasePluginTool
    {
        public ProcessFloodRisk()
            : base(typeof(DlgProcessFloodRisk),
                   Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "Grid Data",
                    "Process Flood Risk",
                    "Tool to process Flood Risk.")
        {
        }
    }
}
