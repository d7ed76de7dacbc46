// Stand-in for PureHDF: opens an HDF5 file (a stream is first copied to a temporary file), lists a
// group's children and attributes, and reads attributes (numbers, strings) and datasets (arrays of
// numbers or of structs, whose fields are matched to compound members by name), through libhdf5.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using HDF.PInvoke;
using PureHDF.VOL.Native;

namespace PureHDF
{
    public interface IH5Object
    {
        string Name { get; }
    }

    public interface IH5Attribute : IH5Object
    {
        T Read<T>();
    }

    public interface IH5Dataset : IH5Object
    {
        T Read<T>();
    }

    public interface IH5Group : IH5Object
    {
        IEnumerable<IH5Object> Children();
        IH5Group Group(string path);
        IH5Dataset Dataset(string path);
        IH5Attribute Attribute(string name);
        IEnumerable<IH5Attribute> Attributes();
    }

    /// <summary>
    /// Holds no options, and Open ignores the argument it receives.
    /// </summary>
    public class H5ReadOptions { }

    public static class H5File
    {
        public static NativeFile OpenRead(string filePath) { return new NativeFile(filePath, null); }

        public static NativeFile Open(Stream stream, bool leaveOpen = false, H5ReadOptions options = null)
        {
            string temp = Path.GetTempFileName();
            using (var f = File.Create(temp)) stream.CopyTo(f);
            if (!leaveOpen) stream.Dispose();
            return new NativeFile(temp, temp);
        }
    }

    /// <summary>Reads HDF5 values into .NET types.</summary>
    static class H5Read
    {
        static readonly Dictionary<Type, long> Native = new Dictionary<Type, long>
        {
            { typeof(sbyte), H5T.NATIVE_SCHAR }, { typeof(byte), H5T.NATIVE_UCHAR }, { typeof(short), H5T.NATIVE_SHORT },
            { typeof(ushort), H5T.NATIVE_USHORT }, { typeof(int), H5T.NATIVE_INT }, { typeof(uint), H5T.NATIVE_UINT },
            { typeof(long), H5T.NATIVE_LLONG }, { typeof(ulong), H5T.NATIVE_ULLONG }, { typeof(float), H5T.NATIVE_FLOAT }, { typeof(double), H5T.NATIVE_DOUBLE },
        };

        /// <summary>The memory type of an element: a native number, or a compound of the struct's fields.</summary>
        static long MemoryType(Type t, out bool close)
        {
            close = !Native.ContainsKey(t);
            if (!close) return Native[t];
            long c = H5T.create(H5T.class_t.COMPOUND, (IntPtr)Marshal.SizeOf(t));
            foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                H5T.insert(c, f.Name, Marshal.OffsetOf(t, f.Name), Native[f.FieldType]);
            return c;
        }

        /// <summary>Reads a whole dataset or attribute: a scalar T, a T[], or a string.</summary>
        public static T Read<T>(long id, bool attribute)
        {
            long space = attribute ? H5A.get_space(id) : H5D.get_space(id), fileType = attribute ? H5A.get_type(id) : H5D.get_type(id);
            try
            {
                int rank = H5S.get_simple_extent_ndims(space);
                var dims = new ulong[Math.Max(rank, 1)];
                H5S.get_simple_extent_dims(space, dims, null);
                long count = rank == 0 ? 1 : dims.Aggregate(1L, (a, d) => a * (long)d);
                if (typeof(T) == typeof(string))
                {
                    long mem = H5T.copy(H5T.C_S1);
                    int size = (int)H5T.get_size(fileType) + 1;
                    H5T.set_size(mem, (IntPtr)size);
                    var buf = new byte[size * count];
                    Check(ReadInto(id, attribute, mem, buf));
                    H5T.close(mem);
                    return (T)(object)System.Text.Encoding.UTF8.GetString(buf, 0, size).TrimEnd('\0');
                }
                Type element = typeof(T).IsArray ? typeof(T).GetElementType() : typeof(T);
                var data = Array.CreateInstance(element, count);
                bool close;
                long memType = MemoryType(element, out close);
                Check(ReadInto(id, attribute, memType, data));
                if (close) H5T.close(memType);
                return typeof(T).IsArray ? (T)(object)data : (T)data.GetValue(0);
            }
            finally { H5T.close(fileType); H5S.close(space); }
        }

        static int ReadInto(long id, bool attribute, long memType, Array buffer)
        {
            var h = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try { return attribute ? H5A.read(id, memType, h.AddrOfPinnedObject()) : H5D.read(id, memType, H5S.ALL, H5S.ALL, H5P.DEFAULT, h.AddrOfPinnedObject()); }
            finally { h.Free(); }
        }

        public static long Check(long id)
        {
            if (id < 0) throw new Exception("HDF5 call failed (" + id + ").");
            return id;
        }
    }

    class H5Object : IH5Object
    {
        public string Name { get; set; }
    }

    class H5Attribute : H5Object, IH5Attribute
    {
        public long Parent;
        public T Read<T>()
        {
            long a = H5Read.Check(H5A.open(Parent, Name));
            try { return H5Read.Read<T>(a, true); } finally { H5A.close(a); }
        }
    }

    class H5Dataset : H5Object, IH5Dataset
    {
        public long Parent;
        public T Read<T>()
        {
            long d = H5Read.Check(H5D.open(Parent, Name));
            try { return H5Read.Read<T>(d, false); } finally { H5D.close(d); }
        }
    }

    public class H5Group : IH5Group
    {
        internal long Id;
        public string Name { get; internal set; }

        public IEnumerable<IH5Object> Children()
        {
            var names = new List<IH5Object>();
            ulong idx = 0;
            // Each child comes back as a plain H5Object that carries only its name, so it is never
            // an IH5Group or IH5Dataset, unlike PureHDF, whose children can be cast to those
            // types.
            H5L.iterate(Id, H5.index_t.NAME, H5.iter_order_t.INC, ref idx, (g, name, info, op) => { names.Add(new H5Object { Name = Marshal.PtrToStringAnsi(name) }); return 0; }, IntPtr.Zero);
            return names;
        }

        public IH5Group Group(string path) { return new H5Group { Name = path, Id = H5Read.Check(H5G.open(Id, path)) }; }

        /// <summary>
        /// Nothing is opened here, so a missing dataset or attribute fails only when Read calls
        /// H5Read.Check on the open.
        /// </summary>
        public IH5Dataset Dataset(string path) { return new H5Dataset { Name = path, Parent = Id }; }

        public IH5Attribute Attribute(string name) { return new H5Attribute { Name = name, Parent = Id }; }

        public IEnumerable<IH5Attribute> Attributes()
        {
            var list = new List<IH5Attribute>();
            ulong n = 0;
            H5A.iterate(Id, H5.index_t.NAME, H5.iter_order_t.INC, ref n, (l, name, info, op) => { list.Add(new H5Attribute { Name = Marshal.PtrToStringAnsi(name), Parent = Id }); return 0; }, IntPtr.Zero);
            return list;
        }
    }
}

namespace PureHDF.VOL.Native
{
    public class NativeFile : H5Group, IDisposable
    {
        readonly string temporary;

        internal NativeFile(string path, string temporaryCopy)
        {
            temporary = temporaryCopy;
            Name = "/";
            Id = H5Read.Check(H5F.open(path, H5F.ACC_RDONLY));
        }

        public void Dispose()
        {
            if (Id > 0) H5F.close(Id);
            Id = 0;
            if (temporary != null) File.Delete(temporary);
        }
    }
}
