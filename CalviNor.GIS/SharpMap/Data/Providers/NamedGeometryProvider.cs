/*
 * Serves a NamedGeometryCollection to SharpMap through the overrides the IndexedGeometryProvider
 * base calls. These are Count, GetGeometryByID, NewTable and AddRow, all indexed by the object ID
 * as a list position. The file constructor loads the whole collection into memory, so the provider
 * holds no open file and reports itself as always open.
 */
using CalviNor.Shared.Domain;
using GeoAPI.Geometries;
using SharpMap.Data;

namespace SharpMap.Data.Providers
{
    /// <summary>
    /// Provides the named geometries of a collection (read from a geometry file or built in memory); object IDs are
    /// the positions in the collection and each feature row holds Oid, Name and ID (the external ID).
    /// </summary>
    public class NamedGeometryProvider : IndexedGeometryProvider
    {
        public NamedGeometryProvider(NamedGeometryCollection namedGeometryCollection)
        {
            NamedGeometryCollection = namedGeometryCollection;
        }

        /// <summary>
        /// The chained constructor loads the file first; Filename is set only after loading
        /// succeeds.
        /// </summary>
        public NamedGeometryProvider(string filename) : this(NamedGeometryCollection.Load(filename))
        {
            Filename = filename;
        }

        public NamedGeometryCollection NamedGeometryCollection { get; set; }
        public string Filename { get; set; }
        /// <summary>
        /// A collection built in memory has no file name, so its connection ID is the empty string.
        /// </summary>
        public override string ConnectionID { get { return Filename ?? ""; } }
        public override bool IsOpen { get { return true; } }

        protected override int Count { get { return NamedGeometryCollection.NamedGeometries.Count; } }

        /// <summary>
        /// The new geometry's object ID is its position, that is, the old Count.
        /// </summary>
        public void AddNamedGeometry(NamedGeometry namedGeometry)
        {
            NamedGeometryCollection.AddNamedGeometry(namedGeometry);
        }

        public override IGeometry GetGeometryByID(uint oid)
        {
            // The oid is cast to int and used as a list index; an ID at or above Count throws
            // ArgumentOutOfRangeException.
            return NamedGeometryCollection.NamedGeometries[(int)oid].Geometry;
        }

        protected override FeatureDataTable NewTable()
        {
            var table = new FeatureDataTable();
            table.Columns.Add("Oid", typeof(uint));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("ID", typeof(string));
            return table;
        }

        protected override FeatureDataRow AddRow(FeatureDataTable table, uint oid)
        {
            var namedGeometry = NamedGeometryCollection.NamedGeometries[(int)oid];
            var row = table.NewRow();
            // The ItemArray order must match the column order of NewTable: Oid, Name, ID.
            row.ItemArray = new object[] { oid, namedGeometry.Name, namedGeometry.ExternalID };
            row.Geometry = namedGeometry.Geometry;
            table.AddRow(row);
            return row;
        }
    }
}
