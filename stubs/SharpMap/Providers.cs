// Stand-in for SharpMap.Data.Providers: the provider contract of the layers and an ESRI shapefile provider.
// ShapeFile reads the .shp/.dbf through NetTopologySuite.IO.Esri.Shapefile on Open and answers the queries
// from memory; object IDs are the record numbers from 0, and each feature row has the column "Oid" first,
// then the dBase fields. A polygon or line shape of one part is read as that polygon or line, as the
// library gives it.
extern alias NTS2;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using GeoAPI.Geometries;
using NetTopologySuite.IO;
using SharpMap.Data;
using Esri = NTS2::NetTopologySuite.IO.Esri;

namespace SharpMap.Data.Providers
{
    /// <summary>
    /// Open loads every record into memory once, as a table row whose first value is its record
    /// number, alongside a list of geometries at the same indexes; the view and intersection
    /// queries then filter those geometries by envelope, and AddRows copies the matching rows into
    /// a fresh clone of the table, which is added to the caller's data set.
    /// </summary>
    public interface IProvider : IDisposable
    {
        Collection<IGeometry> GetGeometriesInView(Envelope bbox);
        Collection<uint> GetObjectIDsInView(Envelope bbox);
        IGeometry GetGeometryByID(uint oid);
        void ExecuteIntersectionQuery(IGeometry geom, FeatureDataSet ds);
        void ExecuteIntersectionQuery(Envelope box, FeatureDataSet ds);
        int GetFeatureCount();
        FeatureDataRow GetFeature(uint RowID);
        Envelope GetExtents();
        string ConnectionID { get; }
        void Open();
        void Close();
        bool IsOpen { get; }
        int SRID { get; set; }
    }

    public class ShapeFile : IProvider
    {
        private readonly string filename;
        private FeatureDataTable table;
        private List<IGeometry> geometries;

        public ShapeFile(string filename) : this(filename, false) { }

        /// <summary>The second argument (a file-based spatial index in the library) changes nothing here.</summary>
        public ShapeFile(string filename, bool fileBasedIndex) { this.filename = filename; }

        public Encoding Encoding { get; set; }
        public string ConnectionID { get { return filename; } }
        public bool IsOpen { get { return table != null; } }
        public int SRID { get; set; }

        public void Open()
        {
            if (IsOpen) return;
            var options = new Esri.Shapefiles.Readers.ShapefileReaderOptions { Encoding = Encoding };
            var t = new FeatureDataTable();
            var g = new List<IGeometry>();
            var wkb = new WKBReader();
            using (var reader = Esri.Shapefile.OpenRead(filename, options))
            {
                t.Columns.Add("Oid", typeof(uint));
                foreach (var field in reader.Fields)
                    t.Columns.Add(field.Name, field.Value == null ? typeof(object) : Nullable.GetUnderlyingType(field.Value.GetType()) ?? field.Value.GetType());
                while (reader.Read())
                {
                    var values = new object[t.Columns.Count];
                    values[0] = (uint)g.Count;
                    for (int i = 0; i < reader.Fields.Count; i++)
                        values[i + 1] = reader.Fields[i].Value ?? DBNull.Value;
                    t.Rows.Add(values);
                    var geometry = reader.Geometry == null || reader.Geometry.IsEmpty ? null : wkb.Read(reader.Geometry.AsBinary());
                    g.Add((geometry is IMultiPolygon || geometry is IMultiLineString) && geometry.NumGeometries == 1 ? geometry.GetGeometryN(0) : geometry);
                }
            }
            for (int i = 0; i < g.Count; i++) ((FeatureDataRow)t.Rows[i]).Geometry = g[i];
            table = t;
            geometries = g;
        }

        public void Close() { table = null; geometries = null; }

        public void Dispose() { Close(); }

        public int GetFeatureCount() { return geometries.Count; }

        public FeatureDataRow GetFeature(uint RowID) { return (FeatureDataRow)table.Rows[(int)RowID]; }

        public IGeometry GetGeometryByID(uint oid) { return geometries[(int)oid]; }

        public Envelope GetExtents()
        {
            Envelope e = null;
            foreach (var g in geometries.Where(x => x != null))
                e = Union(e, g.EnvelopeInternal);
            return e;
        }

        public Collection<uint> GetObjectIDsInView(Envelope bbox)
        {
            return new Collection<uint>(Enumerable.Range(0, geometries.Count)
                .Where(i => geometries[i] != null && bbox.Intersects(geometries[i].EnvelopeInternal)).Select(i => (uint)i).ToList());
        }

        public Collection<IGeometry> GetGeometriesInView(Envelope bbox)
        {
            return new Collection<IGeometry>(GetObjectIDsInView(bbox).Select(i => geometries[(int)i]).ToList());
        }

        public void ExecuteIntersectionQuery(Envelope box, FeatureDataSet ds)
        {
            AddRows(GetObjectIDsInView(box), ds);
        }

        public void ExecuteIntersectionQuery(IGeometry geom, FeatureDataSet ds)
        {
            AddRows(GetObjectIDsInView(geom.EnvelopeInternal).Where(i => geometries[(int)i].Intersects(geom)), ds);
        }

        private void AddRows(IEnumerable<uint> ids, FeatureDataSet ds)
        {
            var result = (FeatureDataTable)table.Clone();
            foreach (uint i in ids)
            {
                var row = result.NewRow();
                row.ItemArray = table.Rows[(int)i].ItemArray;
                row.Geometry = geometries[(int)i];
                result.AddRow(row);
            }
            ds.Tables.Add(result);
        }

        /// <summary>The envelope covering both (the second when the first is null).</summary>
        internal static Envelope Union(Envelope a, Envelope b)
        {
            if (a == null) return b.Clone();
            return new Envelope(Math.Min(a.MinX, b.MinX), Math.Max(a.MaxX, b.MaxX), Math.Min(a.MinY, b.MinY), Math.Max(a.MaxY, b.MaxY));
        }
    }
}
