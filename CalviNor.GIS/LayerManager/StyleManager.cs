using CalviNor.GIS.LayerManager.Style;

namespace CalviNor.GIS.LayerManager
{
    /// <summary>
    /// Hands out the styles that new layers are drawn with.
    /// </summary>
    public class StyleManager
    {
        public LayerStyle GetDefaultSimpleVectorStyle()
        {
            return new SimpleVectorLayerStyle("Default Simple Style", SimpleVectorLayerStyle.GeometryTypes.Polygon);
        }
    }
}
