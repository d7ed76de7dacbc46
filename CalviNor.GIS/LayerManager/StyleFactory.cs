/*
 * Each method returns a new style object on every call, so a layer that changes its style never
 * alters the defaults other layers get. Line, network and delineation styles set a base line width
 * of 2, and the polygon-type delineation style has a transparent fill.
 */
using System.Drawing;
using CalviNor.GIS.LayerManager.Style;

namespace CalviNor.GIS.LayerManager
{
    /// <summary>
    /// The styles new layers of each kind start with.
    /// </summary>
    public static class StyleFactory
    {
        public static LayerStyle GetDefaultSymbolStyle()
        {
            return new SimpleVectorLayerStyle("Default Symbol Style", SimpleVectorLayerStyle.GeometryTypes.Point) { LineColor = Color.Red };
        }

        public static LayerStyle GetDefaultLineStyle()
        {
            // FastNetworkLayer multiplies BaseLineWidth by a reach's Strahler order. With width 2,
            // a third-order reach is drawn 6 wide.
            return new SimpleVectorLayerStyle("Default Line Style", SimpleVectorLayerStyle.GeometryTypes.Line) { LineColor = Color.Blue, BaseLineWidth = 2 };
        }

        public static LayerStyle GetDefaultPolygonStyle()
        {
            return new SimpleVectorLayerStyle("Default Polygon Style", SimpleVectorLayerStyle.GeometryTypes.Polygon) { LineColor = Color.DarkGreen };
        }

        public static LayerStyle GetDefaultNetworkStyle()
        {
            return new SimpleVectorLayerStyle("Default Network Style", SimpleVectorLayerStyle.GeometryTypes.Line) { LineColor = Color.DodgerBlue, BaseLineWidth = 2 };
        }

        public static LayerStyle GetDefaultDelineationStyle()
        {
            return new SimpleVectorLayerStyle("Default Delineation Style", SimpleVectorLayerStyle.GeometryTypes.Polygon) { LineColor = Color.Black, FillColor = Color.Transparent, BaseLineWidth = 2 };
        }

        public static LayerStyle GetDefaultGradientStyle()
        {
            // FastPointLayer starts with this style and colours each point by GetFeatureColor of
            // its Z, within a range from 0 to 1.
            return new GradientLayerStyle("Default Gradient Style", 0, 1) { ShowBelowMin = true, ShowAboveMax = true };
        }
    }
}
