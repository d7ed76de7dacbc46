// Stand-in for SharpMap.Data: a feature set, table and row are ADO.NET DataSet/DataTable/DataRow whose rows
// also carry a geometry.
using System;
using System.Collections;
using System.Data;
using GeoAPI.Geometries;

namespace SharpMap.Data
{
    /// <summary>
    /// The row-builder overrides make every new table row a FeatureDataRow, which also holds a
    /// geometry.
    /// </summary>
    public class FeatureDataSet : DataSet { }

    public class FeatureDataTable : DataTable, IEnumerable
    {
        public IEnumerator GetEnumerator() { return Rows.GetEnumerator(); }

        public int Count { get { return Rows.Count; } }

        public new FeatureDataRow NewRow() { return (FeatureDataRow)base.NewRow(); }

        public void AddRow(FeatureDataRow row) { Rows.Add(row); }

        protected override Type GetRowType() { return typeof(FeatureDataRow); }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new FeatureDataRow(builder); }
    }

    public class FeatureDataRow : DataRow
    {
        public FeatureDataRow(DataRowBuilder builder) : base(builder) { }

        public IGeometry Geometry { get; set; }
    }
}
