using GeoAPI.Geometries;

namespace CalviNor.Generic.Interfaces
{
    /// <summary>A domain object that a map layer draws: its geometry, its label and whether it is selected.</summary>
    public interface IDrawableBusinessObject
    {
        IGeometry Geometry { get; set; }
        string LabelProperty { get; }
        bool IsSelected { get; set; }
    }
}
