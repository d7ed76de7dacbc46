using System;
using System.Drawing;
using System.Xml.Serialization;
using SharpMap.Styles;

namespace CalviNor.GIS.LayerManager.Style
{
    /// <summary>
    /// How a layer is drawn: a named style with a base line width and the colour of the non-compute cells of grid
    /// layers. Styles are saved with the layer manager (XML), so colours are kept as HTML colour names.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(SimpleVectorLayerStyle)), XmlInclude(typeof(GradientLayerStyle))]
    public class LayerStyle : ICloneable
    {
        public LayerStyle()
        {
            BaseLineWidth = 1;
            NonComputePointsColor = Color.DarkGray;
        }

        public LayerStyle(string name) : this()
        {
            Name = name;
        }

        public string Name { get; set; }

        public double BaseLineWidth { get; set; }

        public bool DrawNonComputePoints { get; set; }

        [XmlIgnore]
        public Color NonComputePointsColor { get; set; }

        [XmlElement("NonComputePointsColor")]
        public string HTMLNonComputePointsColor
        {
            get { return ColorTranslator.ToHtml(NonComputePointsColor); }
            set { NonComputePointsColor = ColorTranslator.FromHtml(value); }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// The colour of a value: plain styles draw every feature black.
        /// </summary>
        internal virtual Color GetFeatureColor(double value)
        {
            return Color.Black;
        }

        /// <summary>
        /// The SharpMap vector style of a feature of the given value drawn with this style.
        /// </summary>
        internal virtual VectorStyle GetVectorStyle(double value)
        {
            var color = GetFeatureColor(value);
            return new VectorStyle
            {
                Line = new Pen(color, (float)BaseLineWidth),
                Outline = new Pen(color, (float)BaseLineWidth),
                EnableOutline = true,
                Fill = new SolidBrush(color)
            };
        }
    }

    /// <summary>
    /// A layer style whose colour follows a value.
    /// </summary>
    public interface IValueBasedLayerStyle
    {
        Color GetColor(double value);
    }

    /// <summary>
    /// One colour for the lines and one for the faces of a layer of points, lines or polygons.
    /// </summary>
    [Serializable]
    public class SimpleVectorLayerStyle : LayerStyle
    {
        public enum GeometryTypes { Point, Line, Polygon, Face }

        public SimpleVectorLayerStyle()
        {
            LineColor = Color.Black;
            FillColor = Color.FromArgb(128, Color.LightGray);
        }

        public SimpleVectorLayerStyle(string name, GeometryTypes geometryType) : this()
        {
            Name = name;
            GeometryType = geometryType;
        }

        public GeometryTypes GeometryType { get; set; }

        /// <summary>
        /// Whether the drawn geometry is kept once built (grids that do not change).
        /// </summary>
        public bool CacheOnGpu { get; set; }

        [XmlIgnore]
        public Color LineColor { get; set; }

        [XmlIgnore]
        public Color FillColor { get; set; }

        [XmlElement("LineColor")]
        public string HTMLLineColor
        {
            get { return ColorTranslator.ToHtml(LineColor); }
            set { LineColor = ColorTranslator.FromHtml(value); }
        }

        [XmlElement("FillColor")]
        public string HTMLFillColor
        {
            get { return ColorTranslator.ToHtml(FillColor) + "/" + FillColor.A; }
            set { var p = value.Split('/'); FillColor = Color.FromArgb(int.Parse(p[1]), ColorTranslator.FromHtml(p[0])); }
        }

        internal override Color GetFeatureColor(double value)
        {
            return LineColor;
        }

        internal override VectorStyle GetVectorStyle(double value)
        {
            var style = base.GetVectorStyle(value);
            // Polygons are outlined and filled; a face is filled only; points take the line colour.
            style.Fill = new SolidBrush(GeometryType == GeometryTypes.Point ? LineColor : FillColor);
            style.EnableOutline = GeometryType != GeometryTypes.Face;
            return style;
        }
    }

    /// <summary>
    /// Colours a value on a gradient from blue (MinValue) to red (MaxValue). Values below the minimum or above the
    /// maximum are drawn only when ShowBelowMin / ShowAboveMax are set, in the colour of the nearer end, or in
    /// HTMLAboveMaxColor above the maximum when that is set.
    /// </summary>
    [Serializable]
    public class GradientLayerStyle : LayerStyle, IValueBasedLayerStyle
    {
        public GradientLayerStyle() { }

        public GradientLayerStyle(string name, double minValue, double maxValue)
        {
            Name = name;
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public bool ShowBelowMin { get; set; }
        public bool ShowAboveMax { get; set; }
        public string HTMLAboveMaxColor { get; set; }

        public Color GetColor(double value)
        {
            if (value < MinValue && !ShowBelowMin || value > MaxValue && !ShowAboveMax || double.IsNaN(value))
                return Color.Transparent;
            if (value > MaxValue && !string.IsNullOrEmpty(HTMLAboveMaxColor))
                return ColorTranslator.FromHtml(HTMLAboveMaxColor);
            double f = MaxValue > MinValue ? Math.Max(0, Math.Min(1, (value - MinValue) / (MaxValue - MinValue))) : 0;
            // Hue from 240 (blue) to 0 (red), full saturation.
            double h = (1 - f) * 4, x = 1 - Math.Abs(h % 2 - 1);
            double r = h < 1 ? 1 : h < 2 ? x : 0, g = h < 1 ? x : h < 3 ? 1 : x, b = h < 2 ? 0 : h < 3 ? x : 1;
            return Color.FromArgb((int)(r * 255), (int)(g * 255), (int)(b * 255));
        }

        internal override Color GetFeatureColor(double value)
        {
            return GetColor(value);
        }
    }

    /// <summary>
    /// A column of a feature table with the range of its values.
    /// </summary>
    public class FeatureColumn
    {
        public FeatureColumn(string name, double minValue, double maxValue)
        {
            Name = name;
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public string Name { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
    }
}
