// Stand-in for the chart control of System.Windows.Forms.DataVisualization.Charting: draws its first chart area
// with GDI+ (axes with labels and titles, interlaced strips, line, point and column series, a legend) on the
// control and into saved images.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Draw is the one renderer behind both OnPaint and SaveImage. It reads the axis bounds from
    /// the first chart area, where Axis computes any automatic ones from the enabled series. It
    /// maps values to pixels inside a plot rectangle left after room for labels, titles and legend.
    /// It then draws the grid and labels, the series clipped to that rectangle, and the legend. The
    /// element collections send their changes back here as Invalidate calls.
    /// </summary>
    public class Chart : Control
    {
        private static readonly Color[] palette = { Color.SteelBlue, Color.OrangeRed, Color.SeaGreen, Color.DarkOrchid, Color.Goldenrod, Color.Teal, Color.Crimson, Color.SlateGray };
        private const int ticks = 5;

        public Chart()
        {
            ChartAreas = new ChartAreaCollection(this);
            Series = new SeriesCollection(this);
            Legends = new LegendCollection(this);
            Serializer = new ChartSerializer(this);
            BackColor = Color.White;
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public ChartAreaCollection ChartAreas { get; }
        public SeriesCollection Series { get; }
        public LegendCollection Legends { get; }
        public ChartSerializer Serializer { get; }

        public void SaveImage(string imageFileName, ChartImageFormat format)
        {
            using (var bitmap = new Bitmap(Math.Max(Width, 1), Math.Max(Height, 1)))
            {
                using (var g = Graphics.FromImage(bitmap)) Draw(g, new Rectangle(Point.Empty, bitmap.Size));
                bitmap.Save(imageFileName, format == ChartImageFormat.Bmp ? ImageFormat.Bmp : format == ChartImageFormat.Gif ? ImageFormat.Gif
                    : format == ChartImageFormat.Jpeg ? ImageFormat.Jpeg : ImageFormat.Png);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics, ClientRectangle);
        }

        private void Draw(Graphics g, Rectangle bounds)
        {
            g.Clear(BackColor);
            if (ChartAreas.Count == 0) return;
            ChartArea area = ChartAreas[0];
            var series = Series.Where(s => s.Enabled).ToList();
            var legendWidth = Legends.Count > 0 && series.Any(s => s.IsVisibleInLegend)
                ? (int)series.Where(s => s.IsVisibleInLegend).Max(s => g.MeasureString(s.Name, Font).Width) + 30 : 0;
            int titleY = string.IsNullOrEmpty(area.AxisY.Title) ? 0 : Font.Height + 4;
            int titleX = string.IsNullOrEmpty(area.AxisX.Title) ? 0 : Font.Height + 4;
            var plot = Rectangle.FromLTRB(bounds.Left + 60 + titleY, bounds.Top + 10, bounds.Right - 15 - legendWidth, bounds.Bottom - 25 - titleX);
            if (plot.Width < 10 || plot.Height < 10) return;

            double xMin = area.AxisX.Minimum, xMax = area.AxisX.Maximum, yMin = area.AxisY.Minimum, yMax = area.AxisY.Maximum;
            if (double.IsNaN(xMin) || double.IsNaN(xMax)) { xMin = 0; xMax = 1; }
            if (double.IsNaN(yMin) || double.IsNaN(yMax)) { yMin = 0; yMax = 1; }
            if (xMax <= xMin) xMax = xMin + 1;
            if (yMax <= yMin) yMax = yMin + 1;
            Func<double, float> px = x => (float)(plot.Left + (x - xMin) / (xMax - xMin) * plot.Width);
            Func<double, float> py = y => (float)(plot.Bottom - (y - yMin) / (yMax - yMin) * plot.Height);
            bool dates = series.Any(s => s.XValueType == ChartValueType.DateTime || s.XValueType == ChartValueType.Date) || area.AxisX.IntervalType != DateTimeIntervalType.Auto;

            using (var grid = new Pen(Color.Gainsboro))
            using (var strip = new SolidBrush(Color.FromArgb(245, 245, 245)))
            {
                // Of the date interval types only Months steps by calendar month here; Days and
                // Years fall back to numeric steps, where the library steps by calendar days and
                // years.
                bool months = dates && area.AxisX.IntervalType == DateTimeIntervalType.Months;
                double xStep = Axis.RoundStep((xMax - xMin) / ticks), yStep = Axis.RoundStep((yMax - yMin) / ticks);
                DateTime first = DateTime.FromOADate(xMin);
                double x = months ? new DateTime(first.Year, first.Month, 1).AddMonths(first.Day > 1 || first.TimeOfDay.Ticks > 0 ? 1 : 0).ToOADate() : Math.Ceiling(xMin / xStep) * xStep;
                float lastLabelRight = float.MinValue;
                for (int i = 0; x <= xMax + xStep * 1e-9; i++)
                {
                    double next = months ? DateTime.FromOADate(x).AddMonths(1).ToOADate() : x + xStep;
                    if (area.AxisX.IsInterlaced && i % 2 == 1) g.FillRectangle(strip, px(x), plot.Top, px(Math.Min(next, xMax)) - px(x), plot.Height);
                    g.DrawLine(grid, px(x), plot.Top, px(x), plot.Bottom);
                    string label = dates ? DateTime.FromOADate(x).ToString(string.IsNullOrEmpty(area.AxisX.LabelStyle.Format) ? "g" : area.AxisX.LabelStyle.Format, CultureInfo.CurrentCulture)
                        : x.ToString(string.IsNullOrEmpty(area.AxisX.LabelStyle.Format) ? "G6" : area.AxisX.LabelStyle.Format, CultureInfo.CurrentCulture);
                    SizeF size = g.MeasureString(label, Font);
                    float left = Math.Max(bounds.Left, Math.Min(px(x) - size.Width / 2, bounds.Right - size.Width));
                    if (left > lastLabelRight + 4)
                    {
                        g.DrawString(label, Font, Brushes.Black, left, plot.Bottom + 3);
                        lastLabelRight = left + size.Width;
                    }
                    x = next;
                }
                for (double y = Math.Ceiling(yMin / yStep) * yStep; y <= yMax + yStep * 1e-9; y += yStep)
                {
                    g.DrawLine(grid, plot.Left, py(y), plot.Right, py(y));
                    string label = y.ToString(string.IsNullOrEmpty(area.AxisY.LabelStyle.Format) ? "G6" : area.AxisY.LabelStyle.Format, CultureInfo.CurrentCulture);
                    SizeF size = g.MeasureString(label, Font);
                    g.DrawString(label, Font, Brushes.Black, plot.Left - size.Width - 3, py(y) - size.Height / 2);
                }
            }
            g.DrawRectangle(Pens.Black, plot);
            if (titleX > 0) g.DrawString(area.AxisX.Title, Font, Brushes.Black, plot.Left + (plot.Width - g.MeasureString(area.AxisX.Title, Font).Width) / 2, bounds.Bottom - titleX);
            if (titleY > 0)
            {
                var state = g.Save();
                g.TranslateTransform(bounds.Left + 2, plot.Top + (plot.Height + g.MeasureString(area.AxisY.Title, Font).Width) / 2);
                g.RotateTransform(-90);
                g.DrawString(area.AxisY.Title, Font, Brushes.Black, 0, 0);
                g.Restore(state);
            }

            var clip = g.Clip;
            g.SetClip(plot);
            // Every series is drawn against the primary axes, so XAxisType and YAxisType are
            // ignored here, unlike the library, which scales a series set to Secondary against the
            // secondary axes.
            for (int i = 0; i < series.Count; i++)
            {
                Series s = series[i];
                Color color = ColorOf(s);
                var points = s.Points.Where(p => !double.IsNaN(p.XValue) && !double.IsNaN(p.YValues[0])).Select(p => new PointF(px(p.XValue), py(p.YValues[0]))).ToArray();
                if (s.ChartType == SeriesChartType.Column)
                {
                    float width = Math.Max(2, plot.Width / Math.Max(1, points.Length) * 0.6f);
                    using (var brush = new SolidBrush(color))
                        foreach (PointF p in points)
                            g.FillRectangle(brush, p.X - width / 2, Math.Min(p.Y, py(Math.Max(yMin, 0))), width, Math.Abs(py(Math.Max(yMin, 0)) - p.Y));
                }
                else if (s.ChartType == SeriesChartType.Point || s.ChartType == SeriesChartType.FastPoint || points.Length == 1)
                {
                    using (var brush = new SolidBrush(color))
                        foreach (PointF p in points)
                            g.FillEllipse(brush, p.X - s.MarkerSize / 2f, p.Y - s.MarkerSize / 2f, s.MarkerSize, s.MarkerSize);
                }
                else if (points.Length > 1)
                {
                    using (var pen = new Pen(color, Math.Max(1, s.BorderWidth)))
                        g.DrawLines(pen, points);
                }
            }
            g.Clip = clip;

            int top = plot.Top;
            foreach (Series s in series.Where(s => s.IsVisibleInLegend).Take(legendWidth > 0 ? int.MaxValue : 0))
            {
                using (var brush = new SolidBrush(ColorOf(s))) g.FillRectangle(brush, plot.Right + 10, top + 4, 14, Font.Height - 8);
                g.DrawString(s.Name, Font, Brushes.Black, plot.Right + 28, top);
                top += Font.Height + 2;
            }
        }

        /// <summary>The series' color, or the palette's color for its place in the chart.</summary>
        private Color ColorOf(Series s)
        {
            return s.Color.IsEmpty ? palette[Math.Max(0, Series.IndexOf(s)) % palette.Length] : s.Color;
        }
    }
}
