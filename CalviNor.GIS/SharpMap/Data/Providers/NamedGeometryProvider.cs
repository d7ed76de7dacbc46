using System;
using System.Collections.ObjectModel;
using System.Linq;
using CalviNor.Shared.Domain;
using GeoAPI.Geometries;
using SharpMap.Data;

namespace SharpMap.Data.Providers
{
    /// <summary>
    /// Provides the named geometries of a collection (read from a geometry file or built in memory); object IDs are
    /// the positions in the collection and each feature row holds Oid, Name and ID (the external ID).
    /// </summary>
    public class NamedGeometryProvider : IProvider
    {
        public NamedGeometryProvider(NamedGeometryCollection namedGeometryCollection)
        {
            NamedGeometryCollection = namedGeometryCollection;
        }

        public NamedGeometryProvider(string filename) : this(NamedGeometryCollection.Load(filename))
        {
            Filename = filename;
        }

        public NamedGeometryCollection NamedGeometryCollection { get; set; }
        public string Filename { get; set; }
        public string ConnectionID { get { return Filename ?? ""; } }
        public bool IsOpen { get { return true; } }
        public int SRID { get; set; }

        public void AddNamedGeometry(NamedGeometry namedGeometry)
        {
            NamedGeometryCollection.AddNamedGeometry(namedGeometry);
        }

        public Collection<uint> GetObjectIDsInView(Envelope bbox)
        {
            var list = NamedGeometryCollection.NamedGeometries;
            return new Collection<uint>(Enumerable.Range(0, list.Count)
                .Where(i => list[i].Geometry != null && bbox.Intersects(list[i].Geometry.EnvelopeInternal)).Select(i => (uint)i).ToList());
        }

        public Collection<IGeometry> GetGeometriesInView(Envelope bbox)
        {
            return new Collection<IGeometry>(GetObjectIDsInView(bbox).Select(GetGeometryByID).ToList());
        }

        public IGeometry GetGeometryByID(uint oid)
        {
            return NamedGeometryCollection.NamedGeometries[(int)oid].Geometry;
        }

        public void ExecuteIntersectionQuery(Envelope box, FeatureDataSet ds)
        {
            var table = newTable();
            foreach (uint i in GetObjectIDsInView(box)) addRow(table, i);
            ds.Tables.Add(table);
        }

        public void ExecuteIntersectionQuery(IGeometry geom, FeatureDataSet ds)
        {
            var table = newTable();
            foreach (uint i in GetObjectIDsInView(geom.EnvelopeInternal).Where(i => GetGeometryByID(i).Intersects(geom))) addRow(table, i);
            ds.Tables.Add(table);
        }

        public int GetFeatureCount()
        {
            return NamedGeometryCollection.NamedGeometries.Count;
        }

        public FeatureDataRow GetFeature(uint RowID)
        {
            return addRow(newTable(), RowID);
        }

        public Envelope GetExtents()
        {
            Envelope e = null;
            foreach (var g in NamedGeometryCollection.NamedGeometries.Where(n => n.Geometry != null).Select(n => n.Geometry.EnvelopeInternal))
                e = e == null ? g.Clone() : new Envelope(Math.Min(e.MinX, g.MinX), Math.Max(e.MaxX, g.MaxX), Math.Min(e.MinY, g.MinY), Math.Max(e.MaxY, g.MaxY));
            return e;
        }

        public void Open() { }

        public void Close() { }

        public void Dispose() { }

        private static FeatureDataTable newTable()
        {
            var table = new FeatureDataTable();
            table.Columns.Add("Oid", typeof(uint));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("ID", typeof(string));
            return table;
        }

        private FeatureDataRow addRow(FeatureDataTable table, uint oid)
        {
            var namedGeometry = NamedGeometryCollection.NamedGeometries[(int)oid];
            var row = table.NewRow();
            row.ItemArray = new object[] { oid, namedGeometry.Name, namedGeometry.ExternalID };
            row.Geometry = namedGeometry.Geometry;
            table.AddRow(row);
            return row;
        }
    }
}
