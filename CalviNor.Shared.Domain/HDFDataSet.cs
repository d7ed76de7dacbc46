using System;
using System.Linq;
using System.Runtime.Serialization;
using NHibernate.Mapping.Attributes;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// One data set of a MOHID HDF5 file: the values of a parameter at one instant, found at
    /// GroupName/DataSetName. DataSetIndex is its 1-based place in the group, matching Time_N.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class HDFDataSet
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [ManyToOne(Column = "PARAMETER_ID")]
        public virtual Parameter Parameter { get; set; }

        [Property]
        public virtual string DataSetName { get; set; }

        [Property]
        public virtual string GroupName { get; set; }

        [Property]
        public virtual int DataSetIndex { get; set; }

        [Property]
        public virtual int Rank { get; set; }

        [Property]
        public virtual DateTime DataSetInstant { get; set; }

        [IgnoreDataMember]
        [ManyToOne(Column = "HDFFILE_ID")]
        public virtual HDFFile HDFFile { get; set; }

        public HDFDataSet()
        {
        }

        public HDFDataSet(Parameter parameter, string dataSetName, string groupName, int dataSetIndex, int rank)
        {
            Parameter = parameter;
            DataSetName = dataSetName;
            GroupName = groupName;
            DataSetIndex = dataSetIndex;
            Rank = rank;
        }

        public virtual string FullDataSetPath
        {
            get { return GroupName + "/" + DataSetName; }
        }

        /// <summary>
        /// True for the particle positions and volumes kept beside the particle properties.
        /// </summary>
        public virtual bool IsAux
        {
            get { return Parameter != null && new[] { "Longitude", "Latitude", "X Pos", "Y Pos", "Z Pos", "Volume" }.Contains(Parameter.Name); }
        }
    }
}
