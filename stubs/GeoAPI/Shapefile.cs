// Stand-in for the NetTopologySuite 1.x shapefile and dBase classes the code calls: they hand the file
// work on to NetTopologySuite.IO.Esri.Shapefile (the .shp/.shx writers and the .dbf reader and writer).
extern alias NTS2;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using N = NTS2::NetTopologySuite.Geometries;
using NTS2::NetTopologySuite.IO.Esri;
using NTS2::NetTopologySuite.IO.Esri.Dbf;
using NTS2::NetTopologySuite.IO.Esri.Dbf.Fields;
using NTS2::NetTopologySuite.IO.Esri.Shp.Writers;

namespace NetTopologySuite.IO
{
    /// <summary>Writes the geometries of a collection to &lt;name&gt;.shp and &lt;name&gt;.shx; the shape type is the first geometry's.</summary>
    public class ShapefileWriter
    {
        private readonly IGeometryFactory factory;

        public ShapefileWriter(IGeometryFactory factory) { this.factory = factory; }

        public void Write(string fileName, IGeometryCollection geometryCollection)
        {
            var geometries = ((N.GeometryCollection)Geometry.ToN(geometryCollection)).Geometries;
            var f = ((GeometryFactory)factory).F;
            using (var shp = File.Create(fileName + ".shp"))
            using (var shx = File.Create(fileName + ".shx"))
            {
                var first = geometries.FirstOrDefault();
                if (first is N.Point)
                    Write(new ShpPointWriter(shp, shx, ShapeType.Point), geometries.Cast<N.Point>());
                else if (first is N.MultiPoint)
                    Write(new ShpMultiPointWriter(shp, shx, ShapeType.MultiPoint), geometries.Cast<N.MultiPoint>());
                else if (first is N.LineString || first is N.MultiLineString)
                    Write(new ShpPolyLineWriter(shp, shx, ShapeType.PolyLine),
                        geometries.Select(g => g as N.MultiLineString ?? f.CreateMultiLineString(new[] { (N.LineString)g })));
                else
                    Write(new ShpPolygonWriter(shp, shx, ShapeType.Polygon),
                        geometries.Select(g => g as N.MultiPolygon ?? f.CreateMultiPolygon(new[] { (N.Polygon)g })));
            }
        }

        private static void Write<T>(ShpWriter<T> writer, IEnumerable<T> geometries) where T : N.Geometry
        {
            using (writer)
                foreach (var g in geometries)
                    writer.Write(g);
        }
    }

    public class DbaseFileHeader
    {
        internal readonly List<DbfField> Fields = new List<DbfField>();

        public int NumRecords { get; set; }

        /// <summary>Adds a column: 'C' character, otherwise numeric with the given decimals.</summary>
        public void AddColumn(string fieldName, char fieldType, int fieldLength, int decimalCount)
        {
            // Every type other than 'C' becomes a numeric double column, so a 'D' date or 'L'
            // logical column is stored as numeric in this stub, unlike the NetTopologySuite 1.x
            // header, which keeps date and logical columns as their own types.
            Fields.Add(fieldType == 'C' ? new DbfCharacterField(fieldName, fieldLength) : (DbfField)new DbfNumericDoubleField(fieldName, fieldLength, decimalCount));
        }
    }

    public class DbaseFileWriter
    {
        private readonly string fileName;
        private DbfWriter writer;

        public DbaseFileWriter(string fileName) { this.fileName = fileName; }

        public void Write(DbaseFileHeader header) { writer = new DbfWriter(fileName, header.Fields, null); }

        /// <summary>Writes one record: the values in column order.</summary>
        public void Write(IList columnValues)
        {
            writer.Fields.SetValues(columnValues.Cast<object>().ToList());
            writer.Write();
        }

        public void Close() { writer.Dispose(); }
    }

    public class DbaseFileReader : IEnumerable
    {
        private readonly string fileName;

        public DbaseFileReader(string fileName) { this.fileName = fileName; }

        public DbaseFileHeader GetHeader()
        {
            var header = new DbaseFileHeader();
            using (var reader = new DbfReader(fileName, null))
            {
                header.Fields.AddRange(reader.Fields.Cast<DbfField>());
                header.NumRecords = reader.RecordCount;
            }
            return header;
        }

        /// <summary>Each record as an ArrayList of its values in column order.</summary>
        public IEnumerator GetEnumerator()
        {
            using (var reader = new DbfReader(fileName, null))
                while (reader.Read())
                    yield return new ArrayList(reader.Fields.GetValues());
        }
    }
}
