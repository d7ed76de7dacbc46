// Stand-in for the chart elements of System.Windows.Forms.DataVisualization.Charting: chart areas with their
// X and Y axes, series of data points, legends and the named collections that hold them. A change to an element
// redraws the chart that holds it.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Every element reaches its chart through the Parent chain that the collections set on insert.
    /// Once an element sits in a chart, setters that call Invalidate and every collection change
    /// schedule a redraw. Axis computes its automatic bounds from the enabled series of that same
    /// chart.
    /// </summary>
    public enum SeriesChartType { Point, FastPoint, Line, FastLine, Column }
    public enum AxisType { Primary, Secondary }
    public enum AxisName { X, Y }
    public enum ChartValueType { Auto, Double, DateTime, Date }
    public enum DateTimeIntervalType { Auto, Number, Days, Months, Years }
    [Flags] public enum SerializationContents { Default = 1, Data = 2, Appearance = 4, All = 7 }
    public enum SerializationFormat { Xml }
    public enum ChartImageFormat { Jpeg, Png, Bmp, Gif }

    /// <summary>A part of a chart; Parent leads up to the chart that draws it.</summary>
    public abstract class ChartElement
    {
        [Browsable(false)]
        internal object Parent { get; set; }

        internal Chart Chart
        {
            get { return Parent as Chart ?? (Parent as ChartElement)?.Chart; }
        }

        protected void Invalidate()
        {
            Chart?.Invalidate();
        }
    }

    /// <summary>The elements of one kind in a chart (or the points of a series); a change redraws the chart.</summary>
    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartElement
    {
        private readonly object owner;

        internal ChartNamedElementCollection(object owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Unlike the library, which throws ArgumentException when an added element's name is
        /// already used in its collection, this stub accepts duplicate names.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
            Changed();
        }

        protected override void SetItem(int index, T item)
        {
            item.Parent = owner;
            base.SetItem(index, item);
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed();
        }

        private void Changed()
        {
            (owner as Control)?.Invalidate();
            (owner as ChartElement)?.Chart?.Invalidate();
        }
    }

    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea> { internal ChartAreaCollection(Chart chart) : base(chart) { } }
    public class SeriesCollection : ChartNamedElementCollection<Series>
    {
        internal SeriesCollection(Chart chart) : base(chart) { }

        /// <summary>The series of that name, or null.</summary>
        public Series this[string name]
        {
            // Unlike the library, which throws ArgumentException for a name that is not in the
            // collection, this stub gives null.
            get { return this.FirstOrDefault(s => s.Name == name); }
        }
    }

    public class LegendCollection : ChartNamedElementCollection<Legend> { internal LegendCollection(Chart chart) : base(chart) { } }

    public class ChartArea : ChartElement
    {
        public ChartArea() : this("") { }

        public ChartArea(string name)
        {
            Name = name;
            AxisX = new Axis(AxisName.X) { Parent = this };
            AxisY = new Axis(AxisName.Y) { Parent = this };
        }

        public string Name { get; set; }
        public Axis AxisX { get; }
        public Axis AxisY { get; }

        [Browsable(false)]
        public Axis[] Axes
        {
            // The library returns all four axes, including X2 and Y2; this stub has no secondary
            // axes and returns only these two.
            get { return new[] { AxisX, AxisY }; }
        }
    }

    /// <summary>
    /// An axis of a chart area. Minimum and Maximum are NaN until set; read while unset they give the
    /// automatic scale of the data drawn against the axis.
    /// </summary>
    public class Axis : ChartElement
    {
        private double minimum = double.NaN;
        private double maximum = double.NaN;

        public Axis() : this(AxisName.X) { }

        internal Axis(AxisName axisName)
        {
            AxisName = axisName;
            LabelStyle = new LabelStyle { Parent = this };
            Title = "";
        }

        [Browsable(false)]
        public AxisName AxisName { get; }

        public string Name
        {
            get { return AxisName + " axis"; }
        }

        public double Minimum
        {
            get { return double.IsNaN(minimum) ? AutoScale().Item1 : minimum; }
            set { minimum = value; Invalidate(); }
        }

        public double Maximum
        {
            get { return double.IsNaN(maximum) ? AutoScale().Item2 : maximum; }
            set { maximum = value; Invalidate(); }
        }

        private bool ShouldSerializeMinimum()
        {
            return !double.IsNaN(minimum);
        }

        private bool ShouldSerializeMaximum()
        {
            return !double.IsNaN(maximum);
        }

        public string Title { get; set; }
        public bool IsInterlaced { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public LabelStyle LabelStyle { get; }

        /// <summary>The range of the visible points' values on this axis; a Y scale is widened to round steps and to zero.</summary>
        internal Tuple<double, double> AutoScale()
        {
            var values = (Chart == null ? Enumerable.Empty<DataPoint>() : Chart.Series.Where(s => s.Enabled).SelectMany(s => s.Points))
                .Select(p => AxisName == AxisName.X ? p.XValue : p.YValues[0]).Where(v => !double.IsNaN(v) && !double.IsInfinity(v)).ToList();
            if (values.Count == 0) return Tuple.Create(double.NaN, double.NaN);
            double min = values.Min(), max = values.Max();
            if (AxisName == AxisName.X) return Tuple.Create(min, max);
            min = Math.Min(0, min);
            max = Math.Max(0, max);
            if (min == max) max = min + 1;
            double step = RoundStep((max - min) / 5);
            return Tuple.Create(Math.Floor(min / step) * step, Math.Ceiling(max / step) * step);
        }

        /// <summary>The round step (1, 2 or 5 times a power of ten) at or above raw.</summary>
        internal static double RoundStep(double raw)
        {
            double power = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double mantissa = raw / power;
            return (mantissa <= 1 ? 1 : mantissa <= 2 ? 2 : mantissa <= 5 ? 5 : 10) * power;
        }
    }

    public class LabelStyle : ChartElement
    {
        public LabelStyle()
        {
            Format = "";
        }

        public string Format { get; set; }
    }

    public class Legend : ChartElement
    {
        public Legend() : this("") { }

        public Legend(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }

    public class Series : ChartElement
    {
        private bool enabled = true;
        private SeriesChartType chartType;
        private int borderWidth, markerSize;
        private Color color;

        public Series() : this("") { }

        public Series(string name)
        {
            Name = name;
            Points = new DataPointCollection(this);
            ChartType = SeriesChartType.Column;
            BorderWidth = 1;
            MarkerSize = 5;
            IsVisibleInLegend = true;
        }

        public string Name { get; set; }
        public SeriesChartType ChartType { get { return chartType; } set { chartType = value; Invalidate(); } }
        public AxisType XAxisType { get; set; }
        public AxisType YAxisType { get; set; }
        public int BorderWidth { get { return borderWidth; } set { borderWidth = value; Invalidate(); } }
        public int MarkerSize { get { return markerSize; } set { markerSize = value; Invalidate(); } }
        public Color Color { get { return color; } set { color = value; Invalidate(); } }
        public bool IsVisibleInLegend { get; set; }
        public ChartValueType XValueType { get; set; }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; Invalidate(); }
        }

        public DataPointCollection Points { get; }

        public override string ToString()
        {
            return "Series-" + Name;
        }
    }

    public class DataPoint : ChartElement
    {
        private double xValue;

        public DataPoint() : this(0, 0) { }

        public DataPoint(double xValue, double yValue)
        {
            this.xValue = xValue;
            YValues = new[] { yValue };
        }

        public double XValue
        {
            get { return xValue; }
            set { xValue = value; Invalidate(); }
        }

        public double[] YValues { get; set; }
    }

    public class DataPointCollection : ChartNamedElementCollection<DataPoint>
    {
        private readonly Series series;

        internal DataPointCollection(Series series) : base(series)
        {
            this.series = series;
        }

        /// <summary>Replaces the points by one point per x value, with the first y list's values; DateTime x values make the series' X values dates.</summary>
        public void DataBindXY(IEnumerable xValue, params IEnumerable[] yValues)
        {
            var xs = xValue.Cast<object>().ToList();
            var ys = yValues[0].Cast<object>().ToList();
            Clear();
            if (series.XValueType == ChartValueType.Auto && xs.FirstOrDefault() is DateTime) series.XValueType = ChartValueType.DateTime;
            for (int i = 0; i < xs.Count; i++)
                Add(new DataPoint(xs[i] is DateTime ? ((DateTime)xs[i]).ToOADate() : Convert.ToDouble(xs[i]), Convert.ToDouble(ys[i])));
        }
    }
}
