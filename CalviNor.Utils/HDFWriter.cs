using System;
using System.Collections.Generic;
using System.Linq;
using HDF5DotNet;

namespace CalviNor.Utils
{
    /// <summary>
    /// Writes a model result HDF5 file: groups and datasets of int, float or double values (bool values are
    /// stored as 1/0), compressed by default as one deflated chunk per dataset.
    /// </summary>
    public class HDFWriter : IDisposable
    {
        private readonly bool compress;

        /// <summary>Creates the file, replacing any file of that name.</summary>
        public HDFWriter(string fileName, bool compress = true)
        {
            this.compress = compress;
            FileName = fileName;
            Groups = new List<string>();
            Instants = new List<DateTime>();
            lock (HDFReader.HdfLocker) FileId = H5F.create(fileName, H5F.CreateMode.ACC_TRUNC);
        }

        public string FileName { get; private set; }
        public H5FileId FileId { get; private set; }

        /// <summary>Full paths of the groups created ("/Results/temperature").</summary>
        public IList<string> Groups { get; private set; }

        /// <summary>The instants whose Time datasets the caller has written.</summary>
        public IList<DateTime> Instants { get; private set; }

        /// <summary>Creates the group under the parent group; a group that exists already is kept.</summary>
        public void CreateGroup(string parentGroup, string name)
        {
            string path = "/" + (parentGroup.Trim('/') + "/" + name).Trim('/');
            lock (HDFReader.HdfLocker)
                if (!H5L.Exists(FileId, path)) H5G.close(H5G.create(FileId, path));
            if (!Groups.Contains(path)) Groups.Add(path);
        }

        /// <summary>Writes the array (any rank) as a dataset of the group, replacing the values of an existing one of the same shape.</summary>
        public void WriteDataSet(string group, string name, Array values)
        {
            string path = "/" + (group.Trim('/') + "/" + name).Trim('/');
            long[] dims = Enumerable.Range(0, values.Rank).Select(i => (long)values.GetLength(i)).ToArray();
            if (values.GetType().GetElementType() == typeof(bool))
                values = values.Cast<bool>().Select(b => b ? 1 : 0).ToArray();
            Type element = values.GetType().GetElementType();
            H5T.H5Type type = element == typeof(int) ? H5T.H5Type.NATIVE_INT : element == typeof(float) ? H5T.H5Type.NATIVE_FLOAT : H5T.H5Type.NATIVE_DOUBLE;

            lock (HDFReader.HdfLocker)
            {
                H5DataSetId dataSet;
                if (H5L.Exists(FileId, path))
                    dataSet = H5D.open(FileId, path);
                else
                {
                    H5DataSpaceId space = H5S.create_simple(dims.Length, dims);
                    H5PropertyListId link = H5P.create(H5P.PropertyListClass.LINK_CREATE);
                    H5PropertyListId create = H5P.create(H5P.PropertyListClass.DATASET_CREATE);
                    H5PropertyListId access = H5P.create(H5P.PropertyListClass.DATASET_ACCESS);
                    if (compress && dims.All(d => d > 0))
                    {
                        H5P.setChunk(create, dims);
                        H5P.setDeflate(create, 6);
                    }
                    dataSet = H5D.create(FileId, path, type, space, link, create, access);
                    H5P.close(link);
                    H5P.close(create);
                    H5P.close(access);
                    H5S.close(space);
                }
                H5D.write(dataSet, new H5DataTypeId(type), new H5Array<object>(values));
                H5D.close(dataSet);
            }
        }

        public void Flush()
        {
            lock (HDFReader.HdfLocker) H5F.flush(FileId);
        }

        public void Close()
        {
            if (FileId == null) return;
            lock (HDFReader.HdfLocker) H5F.close(FileId);
            FileId = null;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
