using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace CalviNor.Utils.NetCDF
{
    /// <summary>
    /// Reads the NetCDF files that the converters turn into model HDF5 files: variable names, 1-D axes,
    /// attributes and the values of a variable one after the other. Hands on to the NetCDF C library
    /// (Debian package libnetcdf19).
    /// </summary>
    public class NetCDFReader : IDisposable
    {
        private const string Lib = "libnetcdf.so.19";
        private const int NC_CHAR = 2;

        [DllImport(Lib)] private static extern int nc_open(string path, int mode, out int ncid);
        [DllImport(Lib)] private static extern int nc_close(int ncid);
        [DllImport(Lib)] private static extern int nc_inq_nvars(int ncid, out int nvars);
        [DllImport(Lib)] private static extern int nc_inq_varname(int ncid, int varid, StringBuilder name);
        [DllImport(Lib)] private static extern int nc_inq_varid(int ncid, string name, out int varid);
        [DllImport(Lib)] private static extern int nc_inq_varndims(int ncid, int varid, out int ndims);
        [DllImport(Lib)] private static extern int nc_inq_vardimid(int ncid, int varid, int[] dimids);
        [DllImport(Lib)] private static extern int nc_inq_dimlen(int ncid, int dimid, out UIntPtr length);
        [DllImport(Lib)] private static extern int nc_inq_dimid(int ncid, string name, out int dimid);
        [DllImport(Lib)] private static extern int nc_get_var_double(int ncid, int varid, double[] values);
        [DllImport(Lib)] private static extern int nc_inq_att(int ncid, int varid, string name, out int type, out UIntPtr length);
        [DllImport(Lib)] private static extern int nc_get_att_text(int ncid, int varid, string name, byte[] text);
        [DllImport(Lib)] private static extern int nc_get_att_double(int ncid, int varid, string name, double[] values);
        [DllImport(Lib)] private static extern IntPtr nc_strerror(int status);

        private readonly int ncid;
        private double[] iteratorValues;
        private int iteratorPosition;

        public NetCDFReader(string fileName)
        {
            Check(nc_open(fileName, 0, out ncid));
        }

        /// <summary>The data variables: every variable that is not the coordinate variable of a dimension.</summary>
        public IList<string> GetVariableNames()
        {
            int count, dimid;
            Check(nc_inq_nvars(ncid, out count));
            var names = new List<string>();
            for (int varid = 0; varid < count; varid++)
            {
                var name = new StringBuilder(257);
                Check(nc_inq_varname(ncid, varid, name));
                if (nc_inq_dimid(ncid, name.ToString(), out dimid) != 0) names.Add(name.ToString());
            }
            return names;
        }

        /// <summary>All values of the variable, in file order, as stored (without scale and offset).</summary>
        public IList<double> GetVariableVector(string variable)
        {
            return ReadValues(variable).ToList();
        }

        /// <summary>The attribute's text, or its first value as a double for numeric attributes; null when absent.</summary>
        public object GetAttribute(string variable, string attribute)
        {
            int type;
            UIntPtr length;
            int varid = VariableId(variable);
            if (nc_inq_att(ncid, varid, attribute, out type, out length) != 0) return null;

            if (type == NC_CHAR)
            {
                var text = new byte[(int)length];
                Check(nc_get_att_text(ncid, varid, attribute, text));
                return Encoding.UTF8.GetString(text).TrimEnd('\0');
            }
            var values = new double[Math.Max(1, (int)length)];
            Check(nc_get_att_double(ncid, varid, attribute, values));
            return values[0];
        }

        /// <summary>Reads the variable for GetNextValue, which then returns its values in file order (last dimension fastest).</summary>
        public void SelectArrayIterator(string variable)
        {
            iteratorValues = ReadValues(variable);
            iteratorPosition = 0;
        }

        public double GetNextValue()
        {
            return iteratorValues[iteratorPosition++];
        }

        public void Dispose()
        {
            nc_close(ncid);
        }

        private int VariableId(string variable)
        {
            int varid;
            Check(nc_inq_varid(ncid, variable, out varid));
            return varid;
        }

        private double[] ReadValues(string variable)
        {
            int varid = VariableId(variable), ndims;
            Check(nc_inq_varndims(ncid, varid, out ndims));
            var dimids = new int[ndims];
            Check(nc_inq_vardimid(ncid, varid, dimids));

            long size = 1;
            foreach (int dimid in dimids)
            {
                UIntPtr length;
                Check(nc_inq_dimlen(ncid, dimid, out length));
                size *= (long)length;
            }
            var values = new double[size];
            Check(nc_get_var_double(ncid, varid, values));
            return values;
        }

        private static void Check(int status)
        {
            if (status != 0) throw new InvalidOperationException("NetCDF: " + Marshal.PtrToStringAnsi(nc_strerror(status)));
        }
    }
}
