/*
 * Exported IPlugInTool entry under MOHID Files > Time Series that opens
 * DlgConstructGridDataTimeSeriesLocation; all behaviour, including the always-true ToolActive,
 * comes from BasePluginTool.
 */
using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    [Export(typeof(IPlugInTool))]
    public class ConstructGridDataTimeSeriesLocation : BasePluginTool
    {
        public ConstructGridDataTimeSeriesLocation()
            : base(typeof(DlgConstructGridDataTimeSeriesLocation),
                   Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "Time Series",
                    "Grid Location",
                    "Tool to create a grid time series location file.")
        {
        }
    }
}
