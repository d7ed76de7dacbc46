using NHibernate.Mapping.Attributes;

namespace MOHID.Operational.Domain
{
    /// <summary>
    /// A watched folder: new files matching FileFilter are imported, as model results of
    /// ModelDomain (HDF5) or, with no domain, as station time series.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class ImportFileFromDrive
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property(Length = 1024)]
        public virtual string Directory { get; set; }

        [Property]
        public virtual string FileFilter { get; set; }

        [Property]
        public virtual bool CheckSubDirectory { get; set; }

        /// <summary>
        /// Only files written in the last so many hours are imported.
        /// </summary>
        [Property]
        public virtual double FilterByCreationDate { get; set; }

        [Property]
        public virtual double SpinUpHours { get; set; }

        [ManyToOne(Column = "MODELDOMAIN_ID")]
        public virtual ModelDomain ModelDomain { get; set; }

        [Property(Length = 1024)]
        public virtual string StorageDirectory { get; set; }

        [Property]
        public virtual bool CopyFileToStoreDirectory { get; set; }

        [Property]
        public virtual bool MoveFileToStoreDirectory { get; set; }

        [Property]
        public virtual bool DeleteFileAfterImport { get; set; }

        [Property]
        public virtual bool ExtractTimeSeries { get; set; }
    }
}
