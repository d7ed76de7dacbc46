using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using CalviNor.Utils;
using HDF5DotNet;
using NHibernate.Mapping.Attributes;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// A MOHID HDF5 results file and its data sets. The file classes (grid, network, particle and
    /// polygon based) derive from it and read the file through an HDFReader kept open until
    /// Dispose.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class HDFFile : IDisposable
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property(Length = 1024)]
        public virtual string Path { get; set; }

        [Bag(Inverse = true, Cascade = "all-delete-orphan")]
        [Key(Column = "HDFFILE_ID")]
        [OneToMany(ClassType = typeof(HDFDataSet))]
        public virtual IList<HDFDataSet> HDFDataSets { get; set; }

        public HDFFile()
        {
            HDFDataSets = new List<HDFDataSet>();
        }

        public virtual void AddHDFDataSet(HDFDataSet dataSet)
        {
            dataSet.HDFFile = this;
            HDFDataSets.Add(dataSet);
        }

        /// <summary>
        /// The data set keeps its file, which its callers save next; the orphan row is deleted then.
        /// </summary>
        public virtual void RemoveHDFDataSet(HDFDataSet dataSet)
        {
            HDFDataSets.Remove(dataSet);
        }

        private HDFReader reader;
        private IList<DateTime> instants;
        private IList<Parameter> vectorParameterInFile = new List<Parameter>();

        /// <summary>
        /// Names of the 2D mapping data sets of /Grid (WaterPoints2D, ...), or of the 3D ones when it holds no 2D one.
        /// </summary>
        [IgnoreDataMember]
        public virtual IList<string> MappingElements { get; set; }

        /// <summary>
        /// The 3D mapping data sets matching MappingElements (WaterPoints3D, ...).
        /// </summary>
        [IgnoreDataMember]
        public virtual IList<string> MappingElements3D
        {
            get { return MappingElements.Select(m => m.Replace("2D", "3D")).ToList(); }
        }

        /// <summary>
        /// The parameters of the data sets, each once.
        /// </summary>
        [IgnoreDataMember]
        public virtual IList<Parameter> ParameterInFile
        {
            get { return HDFDataSets.Select(d => d.Parameter).Distinct().ToList(); }
        }

        [IgnoreDataMember]
        public virtual IList<Parameter> VectorParameterInFile
        {
            get { return vectorParameterInFile; }
        }

        /// <summary>
        /// The data sets of the parameter (matched by name), in file order.
        /// </summary>
        public virtual IList<HDFDataSet> GetDataSetByParameter(Parameter parameter)
        {
            return HDFDataSets.Where(d => d.Parameter.Name == parameter.Name).OrderBy(d => d.DataSetIndex).ToList();
        }

        /// <summary>
        /// The reader of the file, opened on first use and kept open until Dispose.
        /// </summary>
        public virtual HDFReader GetReader(string path)
        {
            return reader ?? (reader = new HDFReader(path));
        }

        /// <summary>
        /// The instants of the /Time group (Time_00001, ...), in order.
        /// </summary>
        public virtual IList<DateTime> GetInstantsInFileInstant()
        {
            if (instants == null)
            {
                HDFReader r = GetReader(Path);
                var names = new List<string>();
                lock (HDFReader.HdfLocker)
                {
                    H5GroupId time = H5G.open(r.FileId, "/Time");
                    for (ulong i = 0; i < (ulong)H5G.getNumObjects(time); i++)
                        names.Add(H5L.getNameByIndex(time, "/Time", H5IndexType.NAME, H5IterationOrder.INCREASING, i));
                    H5G.close(time);
                }
                instants = names.Select(n => TimeFunctions.MohidToDotNetTime(r.ReadDataSet1D_D("/Time/" + n).Select(v => (float)v).ToArray())).ToList();
            }
            return instants;
        }

        [IgnoreDataMember]
        public virtual IList<DateTime> Instants
        {
            get { return GetInstantsInFileInstant(); }
        }

        [IgnoreDataMember]
        public virtual int NumberOfInstants
        {
            get { return Instants.Count; }
        }

        [IgnoreDataMember]
        public virtual DateTime StartInstant
        {
            get { return Instants.First(); }
        }

        [IgnoreDataMember]
        public virtual DateTime FinalInstant
        {
            get { return Instants.Last(); }
        }

        /// <summary>
        /// Reads a data set of any rank as doubles.
        /// </summary>
        protected virtual Array ReadArray(string path)
        {
            HDFReader r = GetReader(Path);
            lock (HDFReader.HdfLocker)
            {
                H5DataSetId dataSet = H5D.open(r.FileId, path);
                H5DataSpaceId space = H5D.getSpace(dataSet);
                Array values = Array.CreateInstance(typeof(double), H5S.getSimpleExtentDims(space));
                H5S.close(space);
                H5D.read(dataSet, new H5DataTypeId(H5T.H5Type.NATIVE_DOUBLE), new H5Array<double>(values));
                H5D.close(dataSet);
                return values;
            }
        }

        public virtual void Dispose()
        {
            if (reader != null) reader.Dispose();
            reader = null;
        }
    }
}
