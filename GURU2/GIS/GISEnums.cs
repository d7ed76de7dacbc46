/*
 * Enumerations for GIS code: shapefile shape types, map and vehicle kinds, and tracking options.
 */
namespace GURU2.GIS
{
    /// <summary>Shapefile shape type codes.</summary>
    public enum ShapeIdentifier
    {
        /// <summary>
        /// The numbers skip values because each is the code stored in a shapefile.
        /// </summary>
        NullShape = 0, Point = 1, Polyline = 3, Polygon = 5, MultiPoint = 8, PointZ = 11, PolylineZ = 13, PolygonZ = 15,
        MultiPointZ = 18, PointM = 21, PolylineM = 23, PolygonM = 25, MultiPointM = 28, MultiPatch = 31
    }

    public enum MapType { }

    public enum VehicleType { Radar, Mesonet, Roamer, Other }

    public enum SupplementalTrackingInformation { None }
}
