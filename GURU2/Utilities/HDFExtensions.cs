using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using HDF.PInvoke;

namespace GURU2.Utilities
{
    /// <summary>
    /// Reads whole datasets and root attributes of an open HDF5 (NetCDF-4) file. Text (HDF5 string
    /// types) is read as its raw bytes.
    /// </summary>
    public static class HDFExtensions
    {
        static readonly Dictionary<Type, long> NativeTypes = new Dictionary<Type, long>
        {
            { typeof(byte), H5T.NATIVE_UCHAR }, { typeof(sbyte), H5T.NATIVE_SCHAR }, { typeof(short), H5T.NATIVE_SHORT },
            { typeof(int), H5T.NATIVE_INT }, { typeof(long), H5T.NATIVE_LLONG }, { typeof(float), H5T.NATIVE_FLOAT }, { typeof(double), H5T.NATIVE_DOUBLE },
        };

        /// <summary>
        /// Reads a dataset of the root group; dims gets its dimensions and size the bytes per
        /// element as stored (the string length for text).
        /// </summary>
        static T[] ReadDataset<T>(long File, string Name, out ulong[] dims, out int size)
        {
            long dset = H5D.open(File, Name);
            if (dset < 0) throw new ArgumentException("No dataset " + Name);
            long space = H5D.get_space(dset), type = H5D.get_type(dset);
            try
            {
                dims = new ulong[Math.Max(1, H5S.get_simple_extent_ndims(space))];
                H5S.get_simple_extent_dims(space, dims, null);
                size = (int)H5T.get_size(type);
                bool text = H5T.get_class(type) == H5T.class_t.STRING;
                long count = dims.Aggregate(1L, (a, d) => a * (long)d) * (text ? size : 1);
                T[] data = new T[count];
                GCHandle h = GCHandle.Alloc(data, GCHandleType.Pinned);
                try
                {
                    if (H5D.read(dset, text ? type : NativeTypes[typeof(T)], H5S.ALL, H5S.ALL, H5P.DEFAULT, h.AddrOfPinnedObject()) < 0)
                        throw new InvalidOperationException("Unable to read " + Name);
                }
                finally { h.Free(); }
                return data;
            }
            finally { H5T.close(type); H5S.close(space); H5D.close(dset); }
        }

        public static IEnumerable<T> Read1DArray<T>(long File, string Name)
        {
            ulong[] dims; int size;
            return ReadDataset<T>(File, Name, out dims, out size);
        }

        /// <summary>
        /// Reads a two-dimensional character dataset (or a list of fixed-length strings) as NumElements
        /// rows of MaxLen bytes.
        /// </summary>
        public static T[] Read2DArray<T>(long File, string Name, out int NumElements, out int MaxLen)
        {
            ulong[] dims; int size;
            T[] data = ReadDataset<T>(File, Name, out dims, out size);
            NumElements = (int)dims[0];
            MaxLen = data.Length / Math.Max(1, NumElements);
            return data;
        }

        /// <summary>
        /// A root attribute as text, NUL-terminated.
        /// </summary>
        public static string ReadMetadata(long File, string Name)
        {
            long attr = H5A.open(File, Name);
            if (attr < 0) throw new ArgumentException("No attribute " + Name);
            long type = H5A.get_type(attr), mem = H5T.copy(H5T.C_S1);
            try
            {
                int size = (int)H5T.get_size(type) + 1;
                H5T.set_size(mem, (IntPtr)size);
                byte[] buffer = new byte[size];
                GCHandle h = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                try { H5A.read(attr, mem, h.AddrOfPinnedObject()); } finally { h.Free(); }
                return System.Text.Encoding.UTF8.GetString(buffer);
            }
            finally { H5T.close(mem); H5T.close(type); H5A.close(attr); }
        }

        /// <summary>
        /// The names of the root group's attributes, under the key "/".
        /// </summary>
        public static Dictionary<string, List<string>> ReadMetadataKeys(long File)
        {
            List<string> names = new List<string>();
            ulong n = 0;
            H5A.iterate(File, H5.index_t.NAME, H5.iter_order_t.INC, ref n, (loc, name, info, data) => { names.Add(Marshal.PtrToStringAnsi(name)); return 0; }, IntPtr.Zero);
            return new Dictionary<string, List<string>> { { "/", names } };
        }
    }
}
