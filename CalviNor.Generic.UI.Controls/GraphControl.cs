/*
 * Builds a filled chart with one area named ChartArea1 and one legend named Legend1. The chart is
 * created once in the constructor and exposed read-only, so callers add series to it but cannot
 * replace it.
 */
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using CalviNor.Generic;

namespace CalviNor.XYGraph.UI
{
    /// <summary>A chart with one chart area and a legend; ShowAdvancedProperties edits the whole chart in a property grid.</summary>
    public class GraphControl : UserControl
    {
        public GraphControl()
        {
            Chart = new Chart { Dock = DockStyle.Fill };
            Chart.ChartAreas.Add(new ChartArea("ChartArea1"));
            Chart.Legends.Add(new Legend("Legend1"));
            Controls.Add(Chart);
        }

        public Chart Chart { get; }

        public void ShowAdvancedProperties()
        {
            // The property window is modal to this control, centred on it and disposed when
            // closed, and it edits the live chart directly.
            using (var form = new Form { Text = Chart.Name, Width = 420, Height = 600, StartPosition = FormStartPosition.CenterParent })
            {
                form.Controls.Add(new PropertyGridControl { Dock = DockStyle.Fill, SelectedObject = Chart });
                form.ShowDialog(this);
            }
            // The chart is redrawn after the window closes, so property edits show at once.
            Chart.Invalidate();
        }
    }
}
