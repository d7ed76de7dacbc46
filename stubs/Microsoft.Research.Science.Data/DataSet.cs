// Stand-in for Scientific DataSet's NetCDF provider: a NetCDF file opened read-only through libnetcdf
// (libnetcdf19). Global attributes become the data set's metadata; each variable gives its name, an ID
// (its NetCDF variable id + 1), its dimensions, element type, attributes and its whole data as an array
// of its rank (a scalar as one element).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.Research.Science.Data
{
    public enum ResourceOpenMode { ReadOnly, Open, OpenOrCreate, Create }

    static class NC
    {
        const string Lib = "libnetcdf.so.19";
        public const int GLOBAL = -1, CHAR = 2, STRING = 12;
        [DllImport(Lib)] public static extern int nc_open(string path, int mode, out int ncid);
        [DllImport(Lib)] public static extern int nc_close(int ncid);
        [DllImport(Lib)] public static extern int nc_inq_nvars(int ncid, out int nvars);
        [DllImport(Lib)] public static extern int nc_inq_var(int ncid, int varid, StringBuilder name, out int xtype, out int ndims, [Out] int[] dimids, out int natts);
        [DllImport(Lib)] public static extern int nc_inq_dim(int ncid, int dimid, StringBuilder name, out IntPtr len);
        [DllImport(Lib)] public static extern int nc_inq_varnatts(int ncid, int varid, out int natts);
        [DllImport(Lib)] public static extern int nc_inq_attname(int ncid, int varid, int attnum, StringBuilder name);
        [DllImport(Lib)] public static extern int nc_inq_att(int ncid, int varid, string name, out int xtype, out IntPtr len);
        [DllImport(Lib)] public static extern int nc_get_att(int ncid, int varid, string name, IntPtr value);
        [DllImport(Lib)] public static extern int nc_get_var(int ncid, int varid, IntPtr value);
        [DllImport(Lib)] static extern IntPtr nc_strerror(int status);

        // NetCDF external types 1..11 (NC_BYTE..NC_UINT64) to .NET element types; NC_CHAR is read as text.
        static readonly Type[] Types = { null, typeof(sbyte), typeof(char), typeof(short), typeof(int), typeof(float), typeof(double), typeof(byte), typeof(ushort), typeof(uint), typeof(long), typeof(ulong), typeof(string) };

        public static Type TypeOf(int xtype) { return xtype > 0 && xtype < Types.Length ? Types[xtype] : typeof(object); }

        public static void Check(int status)
        {
            if (status != 0) throw new InvalidOperationException("NetCDF: " + Marshal.PtrToStringAnsi(nc_strerror(status)));
        }

        /// <summary>Fills an array of the element type with values read by the given call (bytes for text, pointers for strings).</summary>
        public static Array Read(Type type, int[] lengths, Func<IntPtr, int> read)
        {
            long count = lengths.Aggregate(1L, (a, l) => a * l);
            Type raw = type == typeof(char) ? typeof(byte) : type == typeof(string) ? typeof(IntPtr) : type;
            Array data = Array.CreateInstance(raw, lengths);
            var h = GCHandle.Alloc(data, GCHandleType.Pinned);
            try { Check(read(h.AddrOfPinnedObject())); } finally { h.Free(); }
            if (raw == type) return data;
            Array result = Array.CreateInstance(type, lengths);
            var src = data.Cast<object>().ToArray();
            int[] idx = new int[lengths.Length];
            for (long i = 0; i < count; i++)
            {
                long r = i;
                for (int d = lengths.Length - 1; d >= 0; d--) { idx[d] = (int)(r % lengths[d]); r /= lengths[d]; }
                result.SetValue(type == typeof(char) ? (object)(char)(byte)src[i] : Marshal.PtrToStringAnsi((IntPtr)src[i]), idx);
            }
            return result;
        }

        /// <summary>Attributes of a variable (or GLOBAL): text as a string, one number as a scalar, several as an array.</summary>
        public static MetadataDictionary Attributes(int ncid, int varid)
        {
            var md = new MetadataDictionary();
            int natts;
            Check(varid == GLOBAL ? nc_inq_varnatts(ncid, GLOBAL, out natts) : nc_inq_varnatts(ncid, varid, out natts));
            for (int i = 0; i < natts; i++)
            {
                var name = new StringBuilder(257);
                Check(nc_inq_attname(ncid, varid, i, name));
                string n = name.ToString();
                int xtype; IntPtr len;
                Check(nc_inq_att(ncid, varid, n, out xtype, out len));
                Array v = Read(TypeOf(xtype), new[] { Math.Max(1, (int)len) }, p => nc_get_att(ncid, varid, n, p));
                md[n] = xtype == CHAR ? new string((char[])v, 0, (int)len).TrimEnd('\0') : v.Length == 1 ? v.GetValue(0) : v;
            }
            return md;
        }
    }

    public class MetadataDictionary : IEnumerable<KeyValuePair<string, object>>
    {
        readonly Dictionary<string, object> entries = new Dictionary<string, object>();
        public object this[string key] { get { return entries[key]; } set { entries[key] = value; } }
        public bool ContainsKey(string key) { return entries.ContainsKey(key); }
        public int Count { get { return entries.Count; } }
        public Dictionary<string, object> AsDictionary() { return new Dictionary<string, object>(entries); }
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() { return entries.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Dimension
    {
        public Dimension(string name, int length) { Name = name; Length = length; }
        public string Name { get; private set; }
        public int Length { get; private set; }
    }

    public class ReadOnlyDimensionList : List<Dimension> { }

    public class Variable
    {
        readonly DataSet dataSet;
        readonly int varid;

        internal Variable(DataSet dataSet, int varid)
        {
            this.dataSet = dataSet; this.varid = varid;
            var name = new StringBuilder(257);
            var dimids = new int[1024];
            int xtype, ndims, natts;
            NC.Check(NC.nc_inq_var(dataSet.NcId, varid, name, out xtype, out ndims, dimids, out natts));
            Name = name.ToString();
            TypeOfData = NC.TypeOf(xtype);
            Dimensions = new ReadOnlyDimensionList();
            for (int d = 0; d < ndims; d++)
            {
                var dn = new StringBuilder(257); IntPtr len;
                NC.Check(NC.nc_inq_dim(dataSet.NcId, dimids[d], dn, out len));
                Dimensions.Add(new Dimension(dn.ToString(), (int)len));
            }
            Metadata = NC.Attributes(dataSet.NcId, varid);
        }

        public int ID { get { return varid + 1; } }
        public string Name { get; private set; }
        public Type TypeOfData { get; private set; }
        public ReadOnlyDimensionList Dimensions { get; private set; }
        public MetadataDictionary Metadata { get; private set; }

        /// <summary>The variable's missing_value attribute (null when it has none).</summary>
        public object MissingValue
        {
            get { return Metadata.ContainsKey("missing_value") ? Metadata["missing_value"] : null; }
            set { Metadata["missing_value"] = value; }
        }

        public Array GetData()
        {
            int[] lengths = Dimensions.Count == 0 ? new[] { 1 } : Dimensions.Select(d => d.Length).ToArray();
            return NC.Read(TypeOfData, lengths, p => NC.nc_get_var(dataSet.NcId, varid, p));
        }
    }

    public class VariableCollection : IEnumerable<Variable>
    {
        readonly List<Variable> variables;
        internal VariableCollection(List<Variable> variables) { this.variables = variables; }
        public int Count { get { return variables.Count; } }
        public Variable GetByID(int id) { return variables.First(v => v.ID == id); }
        public IEnumerator<Variable> GetEnumerator() { return variables.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public abstract class DataSet : IDisposable
    {
        internal int NcId = -1;
        public MetadataDictionary Metadata { get; protected set; }
        public VariableCollection Variables { get; protected set; }

        protected void Open(string path)
        {
            NC.Check(NC.nc_open(path, 0, out NcId));
            Metadata = NC.Attributes(NcId, NC.GLOBAL);
            int n;
            NC.Check(NC.nc_inq_nvars(NcId, out n));
            Variables = new VariableCollection(Enumerable.Range(0, n).Select(i => new Variable(this, i)).ToList());
        }

        public void Dispose()
        {
            if (NcId >= 0) NC.nc_close(NcId);
            NcId = -1;
        }
    }
}

namespace Microsoft.Research.Science.Data.NetCDF4
{
    public class NetCDFDataSet : DataSet
    {
        public NetCDFDataSet(string uri) : this(uri, ResourceOpenMode.ReadOnly) { }
        /// <summary>
        /// This stub ignores the open mode: every mode, Create and OpenOrCreate included, opens an
        /// existing file read-only, because nc_open is called with mode 0. Scientific DataSet's
        /// NetCDFDataSet follows the requested mode and can create or modify a file.
        /// </summary>
        public NetCDFDataSet(string uri, ResourceOpenMode openMode) { Open(uri); }
    }
}
