using System.Collections;
using System.IO;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;

namespace GIS.Tests
{
    /// <summary>Test data: a shapefile of unit squares named A, B, C at x = 0, 2, 4.</summary>
    public static class MapData
    {
        public static string SquaresShapefile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "GIS.Tests." + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string basePath = Path.Combine(dir, "squares");
            var squares = new IGeometry[3];
            for (int i = 0; i < 3; i++)
                squares[i] = GeometryFactory.Default.CreatePolygon(new[] { new Coordinate(2 * i, 0), new Coordinate(2 * i + 1, 0), new Coordinate(2 * i + 1, 1), new Coordinate(2 * i, 1), new Coordinate(2 * i, 0) });
            new ShapefileWriter(GeometryFactory.Default).Write(basePath, GeometryFactory.Default.CreateGeometryCollection(squares));
            var header = new DbaseFileHeader { NumRecords = 3 };
            header.AddColumn("Name", 'C', 10, 0);
            var dbf = new DbaseFileWriter(basePath + ".dbf");
            dbf.Write(header);
            foreach (var name in new[] { "A", "B", "C" }) dbf.Write(new ArrayList { name });
            dbf.Close();
            return basePath + ".shp";
        }
    }
}
