using CalviNor.Generic.Interfaces;
using GeoAPI.Geometries;

namespace CalviNor.CoastalRisk.Business
{
    /// <summary>
    /// A shoreline drawn on a map layer with one value (an index or a risk) that its style turns into a colour.
    /// </summary>
    public class GeoLocationView : IDrawableBusinessObject
    {
        public long ID { get; set; }
        public string Name { get; set; }
        public double Value { get; set; }
        public IGeometry Geometry { get; set; }
        public string LabelProperty { get; private set; }
        public bool IsSelected { get; set; }

        public GeoLocationView(IGeometry geometry, double value, string label, long id)
        {
            Geometry = geometry;
            Value = value;
            LabelProperty = label;
            ID = id;
        }

        public GeoLocationView(IGeometry geometry, double value, string label, long id, string name)
            : this(geometry, value, label, id)
        {
            Name = name;
        }
    }
}
