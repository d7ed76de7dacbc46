using System;
using System.Collections.Generic;
using System.Linq;
using HDF5DotNet;

namespace CalviNor.Utils
{
    /// <summary>
    /// Reads the model result HDF5 files (groups Grid, Results, Time; network files Nodes, Reaches). Every call
    /// into the HDF5 library holds <see cref="HdfLocker"/>, since the library is not thread safe.
    /// </summary>
    public class HDFReader : IDisposable
    {
        /// <summary>Lock shared by all HDF5 access of the program.</summary>
        public static readonly object HdfLocker = new object();

        public HDFReader(string fileName)
        {
            FileName = fileName;
            lock (HdfLocker) FileId = H5F.open(fileName, H5F.OpenMode.ACC_RDONLY);
        }

        public string FileName { get; private set; }
        public H5FileId FileId { get; private set; }

        public int[] ReadDataSet1D_I(string path) { return (int[])Read(path, typeof(int), H5T.H5Type.NATIVE_INT); }
        public double[] ReadDataSet1D_D(string path) { return (double[])Read(path, typeof(double), H5T.H5Type.NATIVE_DOUBLE); }
        public double[,] ReadDataSet2D_D(string path) { return (double[,])Read(path, typeof(double), H5T.H5Type.NATIVE_DOUBLE); }

        public bool CheckIfDataSetExists(string path) { return ObjectType(path) == H5GType.DATASET; }
        public bool CheckIfGroupExists(string path) { return ObjectType(path) == H5GType.GROUP; }

        /// <summary>
        /// Names of the 2-D mapping datasets in /Grid (WaterPoints2D, OpenPoints2D, BasinPoints...), or of the 3-D ones
        /// (WaterPoints3D...) when it holds no 2-D one. The file is 3-D when /Grid also holds a 3-D mapping; its last
        /// dimension is then the number of layers (1 for 2-D).
        /// </summary>
        public IList<string> GetMappingElements(out bool is3D, out int numLayers)
        {
            var names = new List<string>();
            var names3D = new List<string>();
            is3D = false;
            numLayers = 1;
            if (!CheckIfGroupExists("/Grid")) return names;

            lock (HdfLocker)
            {
                H5GroupId grid = H5G.open(FileId, "/Grid");
                for (ulong i = 0; i < (ulong)H5G.getNumObjects(grid); i++)
                {
                    string name = H5L.getNameByIndex(grid, "/Grid", H5IndexType.NAME, H5IterationOrder.INCREASING, i);
                    if (!name.Contains("Points") || H5G.getObjectInfo(grid, name, false).objectType != H5GType.DATASET) continue;
                    long[] dims = Dimensions(grid, name);
                    if (dims.Length == 2) names.Add(name);
                    else if (dims.Length == 3)
                    {
                        if (names3D.Count == 0) numLayers = (int)dims[2];
                        names3D.Add(name);
                    }
                }
                H5G.close(grid);
            }
            is3D = names3D.Count > 0;
            return names.Count > 0 ? names : names3D;
        }

        public void Dispose()
        {
            if (FileId == null) return;
            lock (HdfLocker) H5F.close(FileId);
            FileId = null;
        }

        private Array Read(string path, Type elementType, H5T.H5Type type)
        {
            lock (HdfLocker)
            {
                H5DataSetId dataSet = H5D.open(FileId, path);
                try
                {
                    H5DataSpaceId space = H5D.getSpace(dataSet);
                    long[] dims = H5S.getSimpleExtentDims(space);
                    H5S.close(space);
                    Array values = Array.CreateInstance(elementType, dims);
                    H5D.read(dataSet, new H5DataTypeId(type), new H5Array<object>(values));
                    return values;
                }
                finally
                {
                    H5D.close(dataSet);
                }
            }
        }

        private static long[] Dimensions(H5LocId location, string name)
        {
            H5DataSetId dataSet = H5D.open(location, name);
            H5DataSpaceId space = H5D.getSpace(dataSet);
            long[] dims = H5S.getSimpleExtentDims(space);
            H5S.close(space);
            H5D.close(dataSet);
            return dims;
        }

        // The type of the object at the path, UNKNOWN when some part of the path is missing.
        private H5GType ObjectType(string path)
        {
            lock (HdfLocker)
            {
                string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 1; i <= parts.Length; i++)
                    if (!H5L.Exists(FileId, "/" + string.Join("/", parts.Take(i)))) return H5GType.UNKNOWN;
                return H5G.getObjectInfo(FileId, "/" + string.Join("/", parts), false).objectType;
            }
        }
    }
}
