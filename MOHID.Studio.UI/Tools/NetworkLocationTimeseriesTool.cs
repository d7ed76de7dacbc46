/*
 * Exported IPlugInTool entry under MOHID Files > Time Series that opens
 * DlgConstructNodeTimeSeriesLocation, the node counterpart of the grid location tool, through
 * BasePluginTool's reflection-based start-up.
 */
using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    [Export(typeof(IPlugInTool))]
    public class NetworkLocationTimeseriesTool : BasePluginTool
    {
        public NetworkLocationTimeseriesTool()
            : base(typeof(DlgConstructNodeTimeSeriesLocation),
                   Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "Time Series",
                    "Node Location",
                    "Tool to create a network (node) time series location file.")
        {
        }
    }
}
