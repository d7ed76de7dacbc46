// Stand-in for HDF5DotNet: the id classes and the H5F/H5G/H5L/H5D/H5S/H5T/H5P calls that the code makes,
// each handing on to the HDF5 C library (Native.cs). Failed calls throw H5Exception, as the real wrapper does.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace HDF5DotNet
{
    public class H5Id
    {
        internal H5Id(long id) { Id = id; }
        public long Id { get; private set; }
    }

    public class H5LocId : H5Id { internal H5LocId(long id) : base(id) { } }
    public class H5FileOrGroupId : H5LocId { internal H5FileOrGroupId(long id) : base(id) { } }
    public class H5FileId : H5FileOrGroupId { internal H5FileId(long id) : base(id) { } }
    public class H5GroupId : H5FileOrGroupId { internal H5GroupId(long id) : base(id) { } }
    public class H5DataSetId : H5LocId { internal H5DataSetId(long id) : base(id) { } }
    public class H5DataSpaceId : H5Id { internal H5DataSpaceId(long id) : base(id) { } }
    public class H5PropertyListId : H5Id { internal H5PropertyListId(long id) : base(id) { } }

    public class H5DataTypeId : H5Id
    {
        internal H5DataTypeId(long id) : base(id) { }
        public H5DataTypeId(H5T.H5Type type) : base(H5T.NativeId(type)) { }
    }

    /// <summary>An array handed to H5D.read/write; the library reads or fills it in row-major order.</summary>
    public class H5Array<T>
    {
        internal readonly Array Data;
        public H5Array(Array data) { Data = data; }

        internal int Transfer(Func<IntPtr, int> call)
        {
            GCHandle handle = GCHandle.Alloc(Data, GCHandleType.Pinned);
            try { return call(handle.AddrOfPinnedObject()); }
            finally { handle.Free(); }
        }
    }

    public enum H5GType { UNKNOWN = -1, LINK, GROUP, DATASET, TYPE }
    public enum H5IndexType { UNKNOWN = -1, NAME, CRT_ORDER }
    public enum H5IterationOrder { UNKNOWN = -1, INCREASING, DECREASING, NATIVE }

    public class ObjectInfo
    {
        public H5GType objectType;
    }

    public static class H5F
    {
        public enum OpenMode { ACC_RDONLY = 0, ACC_RDWR = 1 }
        public enum CreateMode { ACC_TRUNC = 2, ACC_EXCL = 4 }

        public static H5FileId open(string fileName, OpenMode mode)
        {
            Native.H5open();
            return new H5FileId(Native.Check(Native.H5Fopen(fileName, (uint)mode, 0), "H5Fopen " + fileName));
        }

        public static H5FileId create(string fileName, CreateMode mode)
        {
            Native.H5open();
            return new H5FileId(Native.Check(Native.H5Fcreate(fileName, (uint)mode, 0, 0), "H5Fcreate " + fileName));
        }

        public static void flush(H5FileId fileId) { Native.Check(Native.H5Fflush(fileId.Id, 0), "H5Fflush"); }
        public static void close(H5FileId fileId) { Native.Check(Native.H5Fclose(fileId.Id), "H5Fclose"); }
    }

    public static class H5G
    {
        public static H5GroupId create(H5LocId loc, string name)
        {
            return new H5GroupId(Native.Check(Native.H5Gcreate2(loc.Id, name, 0, 0, 0), "H5Gcreate " + name));
        }

        public static H5GroupId open(H5LocId loc, string name)
        {
            return new H5GroupId(Native.Check(Native.H5Gopen2(loc.Id, name, 0), "H5Gopen " + name));
        }

        public static void close(H5GroupId group) { Native.Check(Native.H5Gclose(group.Id), "H5Gclose"); }

        /// <summary>Number of links (groups and datasets) directly in the group.</summary>
        public static long getNumObjects(H5GroupId group)
        {
            var info = new byte[64];
            Native.Check(Native.H5Gget_info(group.Id, info), "H5Gget_info");
            return BitConverter.ToInt64(info, 8);
        }

        /// <summary>
        /// followLink is ignored here. H5Oopen always resolves a soft link to its target, so LINK
        /// is never reported and a dangling link throws H5Exception. HDF5DotNet, given followLink
        /// false, reports the link itself.
        /// </summary>
        public static ObjectInfo getObjectInfo(H5LocId loc, string name, bool followLink)
        {
            long id = Native.Check(Native.H5Oopen(loc.Id, name, 0), "H5Oopen " + name);
            int type = Native.H5Iget_type(id);
            Native.H5Oclose(id);
            return new ObjectInfo { objectType = type == 2 ? H5GType.GROUP : type == 5 ? H5GType.DATASET : type == 3 ? H5GType.TYPE : H5GType.UNKNOWN };
        }
    }

    public static class H5L
    {
        public static bool Exists(H5LocId loc, string name) { return Native.H5Lexists(loc.Id, name, 0) > 0; }

        public static string getNameByIndex(H5LocId loc, string groupName, H5IndexType indexType, H5IterationOrder order, ulong index)
        {
            long length = Native.Check(Native.H5Lget_name_by_idx(loc.Id, groupName, (int)indexType, (int)order, index, null, UIntPtr.Zero, 0), "H5Lget_name_by_idx");
            var name = new StringBuilder((int)length + 1);
            Native.Check(Native.H5Lget_name_by_idx(loc.Id, groupName, (int)indexType, (int)order, index, name, new UIntPtr((ulong)length + 1), 0), "H5Lget_name_by_idx");
            return name.ToString();
        }
    }

    public static class H5D
    {
        public static H5DataSetId create(H5LocId loc, string name, H5T.H5Type type, H5DataSpaceId space,
            H5PropertyListId linkCreate, H5PropertyListId create, H5PropertyListId access)
        {
            return new H5DataSetId(Native.Check(Native.H5Dcreate2(loc.Id, name, H5T.NativeId(type), space.Id, linkCreate.Id, create.Id, access.Id), "H5Dcreate " + name));
        }

        public static H5DataSetId open(H5LocId loc, string name)
        {
            return new H5DataSetId(Native.Check(Native.H5Dopen2(loc.Id, name, 0), "H5Dopen " + name));
        }

        public static H5DataSpaceId getSpace(H5DataSetId dataSet) { return new H5DataSpaceId(Native.Check(Native.H5Dget_space(dataSet.Id), "H5Dget_space")); }
        public static H5DataTypeId getType(H5DataSetId dataSet) { return new H5DataTypeId(Native.Check(Native.H5Dget_type(dataSet.Id), "H5Dget_type")); }
        public static void close(H5DataSetId dataSet) { Native.Check(Native.H5Dclose(dataSet.Id), "H5Dclose"); }

        /// <summary>Reads the whole dataset, converted to the memory type, into the array.</summary>
        public static void read<T>(H5DataSetId dataSet, H5DataTypeId memoryType, H5Array<T> data)
        {
            Native.Check(data.Transfer(p => Native.H5Dread(dataSet.Id, memoryType.Id, 0, 0, 0, p)), "H5Dread");
        }

        public static void write<T>(H5DataSetId dataSet, H5DataTypeId memoryType, H5Array<T> data)
        {
            Native.Check(data.Transfer(p => Native.H5Dwrite(dataSet.Id, memoryType.Id, 0, 0, 0, p)), "H5Dwrite");
        }
    }

    public static class H5S
    {
        public static H5DataSpaceId create_simple(int rank, long[] dims)
        {
            return new H5DataSpaceId(Native.Check(Native.H5Screate_simple(rank, Array.ConvertAll(dims, d => (ulong)d), null), "H5Screate_simple"));
        }

        public static int getSimpleExtentNDims(H5DataSpaceId space) { return (int)Native.Check(Native.H5Sget_simple_extent_ndims(space.Id), "H5Sget_simple_extent_ndims"); }

        public static long[] getSimpleExtentDims(H5DataSpaceId space)
        {
            var dims = new ulong[getSimpleExtentNDims(space)];
            Native.Check(Native.H5Sget_simple_extent_dims(space.Id, dims, null), "H5Sget_simple_extent_dims");
            return Array.ConvertAll(dims, d => (long)d);
        }

        public static void close(H5DataSpaceId space) { Native.Check(Native.H5Sclose(space.Id), "H5Sclose"); }
    }

    public static class H5T
    {
        /// <summary>
        /// Only three predefined types are offered, whereas HDF5DotNet's H5Type lists many more,
        /// such as other integer widths and strings. NativeId maps any value other than NATIVE_INT
        /// or NATIVE_FLOAT to the native double type.
        /// </summary>
        public enum H5Type { NATIVE_INT, NATIVE_FLOAT, NATIVE_DOUBLE }
        public enum H5TClass { NO_CLASS = -1, INTEGER, FLOAT, TIME, STRING, BITFIELD, OPAQUE, COMPOUND, REFERENCE, ENUM, VLEN, ARRAY }

        internal static long NativeId(H5Type type)
        {
            return Native.Global(type == H5Type.NATIVE_INT ? "H5T_NATIVE_INT_g" : type == H5Type.NATIVE_FLOAT ? "H5T_NATIVE_FLOAT_g" : "H5T_NATIVE_DOUBLE_g");
        }

        public static H5TClass getClass(H5DataTypeId type) { return (H5TClass)Native.H5Tget_class(type.Id); }
        public static void close(H5DataTypeId type) { Native.Check(Native.H5Tclose(type.Id), "H5Tclose"); }
    }

    public static class H5P
    {
        public enum PropertyListClass { DATASET_CREATE, DATASET_ACCESS, LINK_CREATE }

        public static H5PropertyListId create(PropertyListClass listClass)
        {
            string global = listClass == PropertyListClass.DATASET_CREATE ? "H5P_CLS_DATASET_CREATE_ID_g"
                : listClass == PropertyListClass.DATASET_ACCESS ? "H5P_CLS_DATASET_ACCESS_ID_g" : "H5P_CLS_LINK_CREATE_ID_g";
            return new H5PropertyListId(Native.Check(Native.H5Pcreate(Native.Global(global)), "H5Pcreate"));
        }

        public static void setChunk(H5PropertyListId list, long[] dims)
        {
            Native.Check(Native.H5Pset_chunk(list.Id, dims.Length, Array.ConvertAll(dims, d => (ulong)d)), "H5Pset_chunk");
        }

        public static void setDeflate(H5PropertyListId list, int level) { Native.Check(Native.H5Pset_deflate(list.Id, (uint)level), "H5Pset_deflate"); }
        public static void close(H5PropertyListId list) { Native.Check(Native.H5Pclose(list.Id), "H5Pclose"); }
    }
}
