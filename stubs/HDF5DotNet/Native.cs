// Stand-in for HDF5DotNet: the entry points of Debian's serial HDF5 C library (1.10, 64-bit hid_t) that the
// H5* classes below hand their work on to.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace HDF5DotNet
{
    internal static class Native
    {
        internal const string Lib = "libhdf5_serial.so.103";

        [DllImport(Lib)] internal static extern int H5open();
        [DllImport(Lib)] internal static extern long H5Fcreate(string name, uint flags, long fcpl, long fapl);
        [DllImport(Lib)] internal static extern long H5Fopen(string name, uint flags, long fapl);
        [DllImport(Lib)] internal static extern int H5Fflush(long id, int scope);
        [DllImport(Lib)] internal static extern int H5Fclose(long id);
        [DllImport(Lib)] internal static extern long H5Gcreate2(long loc, string name, long lcpl, long gcpl, long gapl);
        [DllImport(Lib)] internal static extern long H5Gopen2(long loc, string name, long gapl);
        [DllImport(Lib)] internal static extern int H5Gget_info(long loc, byte[] info);
        [DllImport(Lib)] internal static extern int H5Gclose(long id);
        [DllImport(Lib)] internal static extern int H5Lexists(long loc, string name, long lapl);
        [DllImport(Lib)] internal static extern long H5Lget_name_by_idx(long loc, string group, int idxType, int order, ulong n, StringBuilder name, UIntPtr size, long lapl);
        [DllImport(Lib)] internal static extern long H5Oopen(long loc, string name, long lapl);
        [DllImport(Lib)] internal static extern int H5Oclose(long id);
        [DllImport(Lib)] internal static extern int H5Iget_type(long id);
        [DllImport(Lib)] internal static extern long H5Dcreate2(long loc, string name, long type, long space, long lcpl, long dcpl, long dapl);
        [DllImport(Lib)] internal static extern long H5Dopen2(long loc, string name, long dapl);
        [DllImport(Lib)] internal static extern int H5Dread(long dset, long memType, long memSpace, long fileSpace, long xfer, IntPtr buf);
        [DllImport(Lib)] internal static extern int H5Dwrite(long dset, long memType, long memSpace, long fileSpace, long xfer, IntPtr buf);
        [DllImport(Lib)] internal static extern long H5Dget_space(long dset);
        [DllImport(Lib)] internal static extern long H5Dget_type(long dset);
        [DllImport(Lib)] internal static extern int H5Dclose(long dset);
        [DllImport(Lib)] internal static extern int H5Tget_class(long type);
        [DllImport(Lib)] internal static extern int H5Tclose(long type);
        [DllImport(Lib)] internal static extern long H5Screate_simple(int rank, ulong[] dims, ulong[] maxDims);
        [DllImport(Lib)] internal static extern int H5Sget_simple_extent_ndims(long space);
        [DllImport(Lib)] internal static extern int H5Sget_simple_extent_dims(long space, ulong[] dims, ulong[] maxDims);
        [DllImport(Lib)] internal static extern int H5Sclose(long space);
        [DllImport(Lib)] internal static extern long H5Pcreate(long cls);
        [DllImport(Lib)] internal static extern int H5Pset_chunk(long plist, int rank, ulong[] dims);
        [DllImport(Lib)] internal static extern int H5Pset_deflate(long plist, uint level);
        [DllImport(Lib)] internal static extern int H5Pclose(long plist);

        [DllImport("libdl.so.2")] private static extern IntPtr dlopen(string file, int mode);
        [DllImport("libdl.so.2")] private static extern IntPtr dlsym(IntPtr handle, string name);

        /// <summary>Reads one of the library's global ids (H5T_NATIVE_INT_g, H5P_CLS_..._ID_g).</summary>
        private static IntPtr library;

        internal static long Global(string name)
        {
            H5open();
            if (library == IntPtr.Zero) library = dlopen(Lib, 2);
            IntPtr address = dlsym(library, name);
            if (address == IntPtr.Zero) throw new H5Exception("HDF5 symbol not found: " + name);
            return Marshal.ReadInt64(address);
        }

        /// <summary>Turns a negative HDF5 return value into an exception, as HDF5DotNet does.</summary>
        internal static long Check(long result, string call)
        {
            if (result < 0) throw new H5Exception(call + " failed");
            return result;
        }
    }

    public class H5Exception : Exception
    {
        public H5Exception(string message) : base(message) { }
    }
}
