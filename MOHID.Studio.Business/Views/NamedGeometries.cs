using GeoAPI.Geometries;

namespace MOHID.Studio.Business.Views
{
    /// <summary>A point with a name, as the point tools list it and the boom simulation places it.</summary>
    public class NamedPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public string Name { get; set; }

        public NamedPoint(double x, double y, double z, string name)
        {
            X = x;
            Y = y;
            Z = z;
            Name = name;
        }
    }

    /// <summary>A line with a name, as the line tool lists it.</summary>
    public class NamedLine
    {
        public ILineString Line { get; set; }
        public string Name { get; set; }

        public NamedLine(ILineString line, string name)
        {
            Line = line;
            Name = name;
        }
    }

    /// <summary>A polygon with a name, as the polygon tool lists it.</summary>
    public class NamedPolygon
    {
        public IPolygon Polygon { get; set; }
        public string Name { get; set; }

        public NamedPolygon(IPolygon polygon, string name)
        {
            Polygon = polygon;
            Name = name;
        }
    }
}
