// Stand-in for SharpMap.Styles and SharpMap.Rendering.Thematics: the vector style the layers draw with and
// the theme that picks a style per feature row.
using System.Drawing;
using SharpMap.Data;

namespace SharpMap.Styles
{
    public interface IStyle
    {
        bool Enabled { get; set; }
    }

    public class VectorStyle : IStyle
    {
        public VectorStyle()
        {
            Enabled = true;
            Line = new Pen(Color.Black, 1);
            Outline = new Pen(Color.Black, 1);
            Fill = new SolidBrush(Color.FromArgb(128, Color.Gray));
        }

        public bool Enabled { get; set; }
        public Pen Line { get; set; }
        public Pen Outline { get; set; }
        public bool EnableOutline { get; set; }
        public Brush Fill { get; set; }
        public Image Symbol { get; set; }
        public PointF SymbolOffset { get; set; }
        public float SymbolRotation { get; set; }
    }
}

namespace SharpMap.Rendering.Thematics
{
    using SharpMap.Styles;

    public interface ITheme
    {
        IStyle GetStyle(FeatureDataRow attribute);
    }

    public class CustomTheme : ITheme
    {
        public delegate IStyle GetStyleMethod(FeatureDataRow dr);

        private readonly GetStyleMethod getStyle;

        public CustomTheme(GetStyleMethod getStyleMethod) { getStyle = getStyleMethod; }

        /// <summary>
        /// The delegate's result is returned as it is, even when it is null. SharpMap's CustomTheme
        /// returns its DefaultStyle when the delegate gives null.
        /// </summary>
        public IStyle GetStyle(FeatureDataRow attribute) { return getStyle(attribute); }
    }
}
