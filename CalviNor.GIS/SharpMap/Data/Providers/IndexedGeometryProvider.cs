using System;
using System.Collections.ObjectModel;
using System.Linq;
using GeoAPI.Geometries;
using SharpMap.Data;

namespace SharpMap.Data.Providers
{
    /// <summary>
    /// Provides objects held in a list: object IDs are their positions, a query answers the objects whose geometry
    /// meets the envelope or geometry, and the derived provider makes the feature table and its rows.
    /// </summary>
    public abstract class IndexedGeometryProvider : IProvider
    {
        public abstract string ConnectionID { get; }
        public abstract bool IsOpen { get; }
        public int SRID { get; set; }

        /// <summary>The number of objects; read after Open.</summary>
        protected abstract int Count { get; }

        public abstract IGeometry GetGeometryByID(uint oid);

        protected abstract FeatureDataTable NewTable();

        /// <summary>Adds the row of the object to the table and returns it.</summary>
        protected abstract FeatureDataRow AddRow(FeatureDataTable table, uint oid);

        public virtual void Open() { }

        public void Close() { }

        public void Dispose() { }

        public Collection<uint> GetObjectIDsInView(Envelope bbox)
        {
            Open();
            return new Collection<uint>(Enumerable.Range(0, Count).Select(i => (uint)i)
                .Where(i => GetGeometryByID(i) != null && bbox.Intersects(GetGeometryByID(i).EnvelopeInternal)).ToList());
        }

        public Collection<IGeometry> GetGeometriesInView(Envelope bbox)
        {
            return new Collection<IGeometry>(GetObjectIDsInView(bbox).Select(GetGeometryByID).ToList());
        }

        public void ExecuteIntersectionQuery(Envelope box, FeatureDataSet ds)
        {
            var table = NewTable();
            foreach (uint i in GetObjectIDsInView(box)) AddRow(table, i);
            ds.Tables.Add(table);
        }

        public void ExecuteIntersectionQuery(IGeometry geom, FeatureDataSet ds)
        {
            var table = NewTable();
            foreach (uint i in GetObjectIDsInView(geom.EnvelopeInternal).Where(i => GetGeometryByID(i).Intersects(geom))) AddRow(table, i);
            ds.Tables.Add(table);
        }

        public int GetFeatureCount()
        {
            Open();
            return Count;
        }

        public FeatureDataRow GetFeature(uint RowID)
        {
            Open();
            return AddRow(NewTable(), RowID);
        }

        /// <summary>The envelope of all the geometries; null when there are none.</summary>
        public Envelope GetExtents()
        {
            Open();
            Envelope e = null;
            foreach (var g in Enumerable.Range(0, Count).Select(i => GetGeometryByID((uint)i)).Where(g => g != null).Select(g => g.EnvelopeInternal))
                e = e == null ? g.Clone() : new Envelope(Math.Min(e.MinX, g.MinX), Math.Max(e.MaxX, g.MaxX), Math.Min(e.MinY, g.MinY), Math.Max(e.MaxY, g.MaxY));
            return e;
        }
    }
}
