// Stand-in for HDF.PInvoke: the HDF5 1.10 C API the code calls, by DllImport onto Debian's libhdf5
// (libhdf5-103-1). Identifiers are 64-bit (hid_t), sizes are hsize_t (ulong). The predefined native
// types are global variables of the library, read with dlsym after H5open.
using System;
using System.Runtime.InteropServices;
using herr_t = System.Int32;
using hid_t = System.Int64;
using hsize_t = System.UInt64;

namespace HDF.PInvoke
{
    static class Lib
    {
        /// <summary>
        /// The entry points are bound by name to Debian's serial HDF5 shared library, so they
        /// resolve only where that library is installed, whereas HDF.PInvoke loads the native HDF5
        /// binaries that its package ships.
        /// </summary>
        public const string Name = "libhdf5_serial.so.103";

        [DllImport("libdl.so.2")] static extern IntPtr dlopen(string file, int mode);
        [DllImport("libdl.so.2")] static extern IntPtr dlsym(IntPtr handle, string name);
        [DllImport(Name)] static extern herr_t H5open();

        /// <summary>Reads one of the library's predefined type identifiers (e.g. H5T_NATIVE_INT_g).</summary>
        public static hid_t Global(string name)
        {
            H5open();
            IntPtr p = dlsym(dlopen(Name, 2), name);
            if (p == IntPtr.Zero) throw new EntryPointNotFoundException(name);
            return Marshal.ReadInt64(p);
        }
    }

    public static class H5P
    {
        public const hid_t DEFAULT = 0;
    }

    public static class H5S
    {
        public const hid_t ALL = 0;
        [DllImport(Lib.Name, EntryPoint = "H5Sget_simple_extent_ndims")] public static extern int get_simple_extent_ndims(hid_t space_id);
        [DllImport(Lib.Name, EntryPoint = "H5Sget_simple_extent_dims")] public static extern int get_simple_extent_dims(hid_t space_id, [Out] hsize_t[] dims, [Out] hsize_t[] maxdims);
        [DllImport(Lib.Name, EntryPoint = "H5Sclose")] public static extern herr_t close(hid_t space_id);
    }

    public static class H5F
    {
        public const uint ACC_RDONLY = 0;
        [DllImport(Lib.Name, EntryPoint = "H5Fopen")] public static extern hid_t open(string filename, uint flags, hid_t plist = H5P.DEFAULT);
        [DllImport(Lib.Name, EntryPoint = "H5Fclose")] public static extern herr_t close(hid_t file_id);
    }

    public static class H5E
    {
        public const hid_t DEFAULT = 0;
        [DllImport(Lib.Name, EntryPoint = "H5Eclear2")] public static extern herr_t clear(hid_t estack_id);
        [DllImport(Lib.Name, EntryPoint = "H5Eget_num")] static extern long get_num(hid_t estack_id);
        /// <summary>The error stack that the library's calls report on.</summary>
        public static hid_t current_stack { get { return DEFAULT; } }
        /// <summary>The number of errors on the current stack: nonzero after a failed call.</summary>
        public static long ERROR { get { return get_num(DEFAULT); } }
    }

    public static class H5T
    {
        public enum class_t { NO_CLASS = -1, INTEGER = 0, FLOAT = 1, TIME = 2, STRING = 3, BITFIELD = 4, OPAQUE = 5, COMPOUND = 6, REFERENCE = 7, ENUM = 8, VLEN = 9, ARRAY = 10 }
        public static readonly hid_t NATIVE_SCHAR = Lib.Global("H5T_NATIVE_SCHAR_g"), NATIVE_UCHAR = Lib.Global("H5T_NATIVE_UCHAR_g"),
            NATIVE_SHORT = Lib.Global("H5T_NATIVE_SHORT_g"), NATIVE_USHORT = Lib.Global("H5T_NATIVE_USHORT_g"),
            NATIVE_INT = Lib.Global("H5T_NATIVE_INT_g"), NATIVE_UINT = Lib.Global("H5T_NATIVE_UINT_g"),
            NATIVE_LLONG = Lib.Global("H5T_NATIVE_LLONG_g"), NATIVE_ULLONG = Lib.Global("H5T_NATIVE_ULLONG_g"),
            NATIVE_FLOAT = Lib.Global("H5T_NATIVE_FLOAT_g"), NATIVE_DOUBLE = Lib.Global("H5T_NATIVE_DOUBLE_g"), C_S1 = Lib.Global("H5T_C_S1_g");
        [DllImport(Lib.Name, EntryPoint = "H5Tcopy")] public static extern hid_t copy(hid_t type_id);
        [DllImport(Lib.Name, EntryPoint = "H5Tcreate")] public static extern hid_t create(class_t type, IntPtr size);
        [DllImport(Lib.Name, EntryPoint = "H5Tinsert")] public static extern herr_t insert(hid_t parent_id, string name, IntPtr offset, hid_t member_id);
        [DllImport(Lib.Name, EntryPoint = "H5Tset_size")] public static extern herr_t set_size(hid_t type_id, IntPtr size);
        [DllImport(Lib.Name, EntryPoint = "H5Tget_size")] public static extern IntPtr get_size(hid_t type_id);
        [DllImport(Lib.Name, EntryPoint = "H5Tget_class")] public static extern class_t get_class(hid_t type_id);
        [DllImport(Lib.Name, EntryPoint = "H5Tis_variable_str")] public static extern int is_variable_str(hid_t type_id);
        [DllImport(Lib.Name, EntryPoint = "H5Tclose")] public static extern herr_t close(hid_t type_id);
    }

    public static class H5D
    {
        [DllImport(Lib.Name, EntryPoint = "H5Dopen2")] public static extern hid_t open(hid_t loc_id, string name, hid_t dapl_id = H5P.DEFAULT);
        [DllImport(Lib.Name, EntryPoint = "H5Dget_space")] public static extern hid_t get_space(hid_t dset_id);
        [DllImport(Lib.Name, EntryPoint = "H5Dget_type")] public static extern hid_t get_type(hid_t dset_id);
        [DllImport(Lib.Name, EntryPoint = "H5Dread")] public static extern herr_t read(hid_t dset_id, hid_t mem_type_id, hid_t mem_space_id, hid_t file_space_id, hid_t plist_id, IntPtr buf);
        [DllImport(Lib.Name, EntryPoint = "H5Dclose")] public static extern herr_t close(hid_t dset_id);
    }

    public static class H5A
    {
        public delegate herr_t operator_t(hid_t location_id, IntPtr attr_name, IntPtr ainfo, IntPtr op_data);
        [DllImport(Lib.Name, EntryPoint = "H5Aopen")] public static extern hid_t open(hid_t obj_id, string attr_name, hid_t aapl_id = H5P.DEFAULT);
        [DllImport(Lib.Name, EntryPoint = "H5Aget_space")] public static extern hid_t get_space(hid_t attr_id);
        [DllImport(Lib.Name, EntryPoint = "H5Aget_type")] public static extern hid_t get_type(hid_t attr_id);
        [DllImport(Lib.Name, EntryPoint = "H5Aread")] public static extern herr_t read(hid_t attr_id, hid_t type_id, IntPtr buf);
        [DllImport(Lib.Name, EntryPoint = "H5Aclose")] public static extern herr_t close(hid_t attr_id);
        [DllImport(Lib.Name, EntryPoint = "H5Aiterate2")] public static extern herr_t iterate(hid_t obj_id, H5.index_t idx_type, H5.iter_order_t order, ref hsize_t n, operator_t op, IntPtr op_data);
    }

    public static class H5G
    {
        [DllImport(Lib.Name, EntryPoint = "H5Gopen2")] public static extern hid_t open(hid_t loc_id, string name, hid_t gapl_id = H5P.DEFAULT);
        [DllImport(Lib.Name, EntryPoint = "H5Gclose")] public static extern herr_t close(hid_t group_id);
    }

    public static class H5L
    {
        public delegate herr_t iterate_t(hid_t group, IntPtr name, IntPtr info, IntPtr op_data);
        [DllImport(Lib.Name, EntryPoint = "H5Literate")] public static extern herr_t iterate(hid_t grp_id, H5.index_t idx_type, H5.iter_order_t order, ref hsize_t idx, iterate_t op, IntPtr op_data);
    }

    public static class H5
    {
        public enum index_t { NAME = 0, CRT_ORDER = 1 }
        public enum iter_order_t { INC = 0, DEC = 1, NATIVE = 2 }
    }
}
