using System;
using System.Collections;
using System.IO;
using System.Linq;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;

namespace Tests.Common
{
    public static class Temp
    {
        public static string Folder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tests_" + Guid.NewGuid().ToString("N"))).FullName;
        }
    }

    public static class Shapefile
    {
        /// <summary>A width x height rectangle with its lower left corner at (x, y).</summary>
        public static IPolygon Box(double x, double y, double width, double height)
        {
            return GeometryFactory.Default.CreatePolygon(new[] { new Coordinate(x, y), new Coordinate(x + width, y), new Coordinate(x + width, y + height), new Coordinate(x, y + height), new Coordinate(x, y) });
        }

        /// <summary>Writes &lt;basePath&gt;.shp/.shx/.dbf, each shape with its text in one column; returns the .shp path.</summary>
        public static string Write(string basePath, string column, string[] texts, params IGeometry[] shapes)
        {
            new ShapefileWriter(GeometryFactory.Default).Write(basePath, GeometryFactory.Default.CreateGeometryCollection(shapes));
            var header = new DbaseFileHeader();
            header.AddColumn(column, 'C', 10, 0);
            var dbf = new DbaseFileWriter(basePath + ".dbf");
            dbf.Write(header);
            foreach (var text in texts) dbf.Write(new ArrayList { text });
            dbf.Close();
            return basePath + ".shp";
        }

        /// <summary>Unit squares at x = 0, 2, 4... with these names, in a new folder.</summary>
        public static string Squares(params string[] names)
        {
            return Write(Path.Combine(Temp.Folder(), "squares"), "Name", names, names.Select((n, i) => (IGeometry)Box(2 * i, 0, 1, 1)).ToArray());
        }
    }
}
