using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using CalviNor.Generic.UI.Controls;
using CalviNor.XYGraph.Manager;
using ComponentFactory.Krypton.Toolkit;

namespace CalviNor.XYGraph.UI
{
    /// <summary>
    /// One small graph of the small-graph window: a collapsing header group holding a chart, whose look comes
    /// from the graph's template; the close button of the header asks the owner to remove it (ClosingRequired).
    /// </summary>
    public class CollapsableRealTimeGraph : UCCollapsingPanel
    {
        private readonly ButtonSpecHeaderGroup buttonSpecClose = new ButtonSpecHeaderGroup { ToolTipTitle = "Close" };

        public CollapsableRealTimeGraph()
        {
            Chart = new Chart { Dock = DockStyle.Fill };
            kryptonHeaderGroup1.Panel.Controls.Add(Chart);
            var cross = new Bitmap(16, 16);
            using (var g = Graphics.FromImage(cross))
            {
                g.DrawLine(Pens.Black, 4, 4, 11, 11);
                g.DrawLine(Pens.Black, 11, 4, 4, 11);
            }
            buttonSpecClose.Image = cross;
            buttonSpecClose.Click += (s, e) => ClosingRequired?.Invoke(this, EventArgs.Empty);
            kryptonHeaderGroup1.ButtonSpecs.Add(buttonSpecClose);
            UncollapsedHeight = Height = 200;
        }

        public event EventHandler<EventArgs> ClosingRequired;

        public Chart Chart { get; private set; }

        /// <summary>The graph this control shows.</summary>
        public SmallGraph RealTimeGraph { get; set; }

        public void AddSeries(Series series)
        {
            Chart.Series.Add(series);
        }
    }
}
