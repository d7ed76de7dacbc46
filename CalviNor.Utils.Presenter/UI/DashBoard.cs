/*
 * Draws a half-circle gauge built from GDI+ pie sectors. RefreshDashBoard turns a level into both
 * the current colour and the pointer position. Value stores a clamped percentage and repaints on
 * every set. OnPaint lays out the dial, sectors, pointer, legend and caption from the current
 * size, so each property takes effect at the next paint.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalviNor.Utils.Presenter.UI
{
    /// <summary>
    /// A half-dial gauge: one coloured sector per level (DashBoardColors, reversed when
    /// OrderInverted), a pointer at Value (0-100 % of the dial), the caption below it and the
    /// minimum and maximum texts as legend.
    /// </summary>
    public class DashBoard : UserControl
    {
        private double value;

        public DashBoard()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public string Caption { get; set; }
        public Color CurrentColor { get; set; }
        public Collection<Color> DashBoardColors { get; set; } = new Collection<Color>();
        public bool EnableClick { get; set; }
        public Font LegendFont { get; set; }
        public string MaximumText { get; set; }
        public string MinimumText { get; set; }
        public bool OrderInverted { get; set; }
        public bool PoiterDirectionClockWise { get; set; } = true;
        public bool ShowCaption { get; set; }
        public bool ShowLegend { get; set; }

        public double Value
        {
            get { return value; }
            // The value is clamped to 0..100, so 150 becomes 100 and -5 becomes 0.
            set { this.value = Math.Max(0, Math.Min(100, value)); Invalidate(); }
        }

        /// <summary>Points at the middle of the sector of level (1 = first colour); 0 points at the start.</summary>
        public void RefreshDashBoard(int level)
        {
            int n = DashBoardColors.Count;
            // Level 1..n picks a colour, and inverted order counts from the end. With four
            // colours, level 1 gives colour 0, or colour 3 when inverted. Any other level gives
            // Color.Empty.
            CurrentColor = level > 0 && level <= n ? DashBoardColors[OrderInverted ? n - level : level - 1] : Color.Empty;
            // The pointer goes to the middle of the level's sector. Level 2 of 4 gives (2 - 0.5) *
            // 100 / 4 = 37.5. A level above n gives more than 100, which is clamped to 100.
            Value = n == 0 || level <= 0 ? 0 : (level - 0.5) * 100 / n;
        }

        protected override void OnClick(EventArgs e)
        {
            // Click events are raised only when EnableClick is set.
            if (EnableClick) base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int n = DashBoardColors.Count;
            // The dial diameter is limited by the width and by twice the height less 20 px, which
            // leaves room below the centre. A 200 × 80 control gets min(200, 120) = 120.
            int d = Math.Min(Width, 2 * (Height - 20));
            if (d <= 0) return;
            var dial = new Rectangle((Width - d) / 2, 2, d, d);
            for (int i = 0; i < n; i++)
                using (var brush = new SolidBrush(DashBoardColors[OrderInverted ? n - 1 - i : i]))
                    e.Graphics.FillPie(brush, dial, PoiterDirectionClockWise ? 180f + 180f * i / n : -180f * (i + 1) / n, 180f / n);
            // Screen y points down, so in clockwise mode Value 0 gives π (left), 50 gives 1.5π
            // (top) and 100 gives 2π (right). The other mode mirrors this, from the right to the
            // left.
            double angle = Math.PI * (PoiterDirectionClockWise ? 1 + Value / 100 : 2 - Value / 100);
            var centre = new Point(dial.X + d / 2, dial.Y + d / 2);
            using (var pen = new Pen(Enabled ? ForeColor : SystemColors.GrayText, 3))
                e.Graphics.DrawLine(pen, centre, new Point(centre.X + (int)(Math.Cos(angle) * d / 2 * 0.9), centre.Y + (int)(Math.Sin(angle) * d / 2 * 0.9)));
            Font font = LegendFont ?? Font;
            if (ShowLegend)
            {
                e.Graphics.DrawString(MinimumText, font, Brushes.Black, dial.Left, centre.Y);
                var size = e.Graphics.MeasureString(MaximumText, font);
                // The maximum text is measured so that its right edge lines up with the dial's
                // right edge.
                e.Graphics.DrawString(MaximumText, font, Brushes.Black, dial.Right - size.Width, centre.Y);
            }
            if (ShowCaption)
                TextRenderer.DrawText(e.Graphics, Caption, Font, new Rectangle(0, centre.Y, Width, Height - centre.Y), ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
