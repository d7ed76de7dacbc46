using System.Windows.Forms;
using CalviNor.Shared.Domain;

namespace CalviNor.Shared.UI
{
    /// <summary>
    /// Shows the monthly values of a monthly cyclic series multiplied by the conversion factor, in the
    /// given unit; edits go to the series.
    /// </summary>
    public class DlgMonthyCiclicTimeSeriesDetails : Form
    {
        public DlgMonthyCiclicTimeSeriesDetails(TimeSeries timeSeries, string name, double conversionFactor, string seriesUnit)
        {
            Text = name;
            ClientSize = new System.Drawing.Size(900, 110);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new UCMonthlyCiclicTimeSeries { Dock = DockStyle.Fill, SeriesUnit = seriesUnit, TextBoxFormat = "N2", MonthlyCiclicTimeSeriesHelper = new MonthlyCiclicTimeSeriesHelper(timeSeries, name, conversionFactor) });
        }
    }
}
