/*
 * Exported IPlugInTool entry under MOHID Files > Time Series that registers
 * DlgCreateTimeSeriesFromDB with BasePluginTool, which activates and docks a new instance each
 * time the tool is started.
 */
using PT.FrameworkIntegration.UI.Interfaces;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    [Export(typeof(IPlugInTool))]
    public class ConstructTimeSeriesFromDbTool : BasePluginTool
    {
        public ConstructTimeSeriesFromDbTool()
            : base(typeof(DlgCreateTimeSeriesFromDB),
                   Properties.Resources.Toolbox16,
                    "MOHID Files",
                    "Time Series",
                    "TimeSeries from DB",
                    "Tool to create a time series file from the data base.")
        {
        }
    }
}
