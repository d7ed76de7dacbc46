/*
 * NHibernate-mapped entities describing one model run and the HDF files linked to it through a
 * separate link entity. ModelRun stores its start and end instants, a spin-up period persisted as
 * hours, and three error texts whose setters append rather than replace, up to 4000 characters
 * each. Each HDFFileInModelRun row carries the foreign key to its run. AddHDFFileToModelRun puts
 * the link in the run's list and also sets the link's back reference to that run.
 */
using System;
using System.Collections.Generic;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using NHibernate.Mapping.Attributes;
using CalviNor.Utils.HDF;
using System.Collections;
using System.Runtime.Serialization;


namespace MOHID.Operational.Domain
{
    [Class(DynamicUpdate = true)]
    public class HDFFileInModelRun
    {
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        /// <summary>
        /// Keeps the back reference out of data contract serialization, which would otherwise loop
        /// from run to link to run.
        /// </summary>
        [IgnoreDataMember]
        [ManyToOne(Column = "MODELRUN_ID", Lazy = Laziness.Proxy)]
        public virtual ModelRun ModelRun { get; set; }

        /// <summary>
        /// Saving a link also saves or updates its HDFFile, but deleting the link does not cascade
        /// a delete to the file.
        /// </summary>
        [ManyToOne(Column = "HDFFILE_ID",
                   Cascade = "save-update",
                   Lazy = Laziness.Proxy)]
        public virtual HDFFile HDFFile { get; set; }

        public HDFFileInModelRun()
        { 
        }

        /// <summary>
        /// Only sets the back reference and does not add the link to modelRun.HDFFiles, so
        /// AddHDFFileToModelRun is the way to update both sides.
        /// </summary>
        public HDFFileInModelRun(ModelRun modelRun, HDFFile hdfFile): this()
        {
            this.ModelRun = modelRun;
            this.HDFFile = hdfFile;
        }
    }

    [Class(DynamicUpdate = true)]
    public class ModelRun
    {
        [Generator(1, Class = "native")]
        [Id(Name = "ID")]
        public virtual long ID { get; set; }

        [Property]
        public virtual bool ColdStart { get; set; }

        [Property]
        public virtual DateTime StartInstant { get; set; }

        public virtual DateTime ValidStartInstant
        {
            // Derived and not mapped; for example, a start of 00:00 with a 24 hour spin-up gives
            // 00:00 the next day.
            get { return StartInstant.Add(SpinUpPeriod); }
        }

        [Property]
        public virtual DateTime EndInstant { get; set; }

        public virtual TimeSpan SpinUpPeriod
        {
            // Stored as fractional hours, so 1.5 in the column reads back as 90 minutes.
            get { return TimeSpan.FromHours(spinUpHours); }
            set { spinUpHours = value.TotalHours; }
        }

        [Property]
        private double spinUpHours { get; set; }

        [IgnoreDataMember]
        [ManyToOne(Column = "MODELDOMAIN_ID")]
        public virtual ModelDomain ModelDomain { get; set; }

        private string dataPreparationError;

        // NHibernate reads and writes the field, since the setter appends (a save that wraps the
        // run's collections sets every property again).
        [Property(Length = 4000, NotNull = false, Access = "nosetter.camelcase")]
        public virtual string DataPreparationError
        {
            get { return dataPreparationError; }
            set
            {
                // Null is ignored, so this cannot clear the text. The first value is cut to 4000
                // characters, and later values fill only the room left: with 3990 characters
                // stored, a 20-character value adds just its first 10. At 4000, further values are
                // dropped.
                if (value != null)
                    if (dataPreparationError == null)
                        dataPreparationError = value.Substring(0, Math.Min(value.Length, 4000));
                    else if (dataPreparationError.Length < 4000)
                        dataPreparationError += value.Substring(0, Math.Min(value.Length, 4000 - dataPreparationError.Length));
                    else dataPreparationError = dataPreparationError.Substring(0, 4000);
            }
        }

        private string modelExecutionError;

        [Property(Length = 4000, NotNull = false, Access = "nosetter.camelcase")]
        public virtual string ModelExecutionError
        {
            get { return modelExecutionError; }
            set
            {
                // Follows the same append-and-cap rule as DataPreparationError.
                if (value != null)
                    if (modelExecutionError == null)
                        modelExecutionError = value.Substring(0, Math.Min(value.Length, 4000));
                    else if (modelExecutionError.Length < 4000)
                        modelExecutionError += value.Substring(0, Math.Min(value.Length, 4000 - modelExecutionError.Length));
                    else modelExecutionError = modelExecutionError.Substring(0, 4000);
            }
        }

        private string dataStorageError;

        [Property(Length = 4000, NotNull = false, Access = "nosetter.camelcase")]
        public virtual string DataStorageError
        {
            get { return dataStorageError; }
            set
            {
                // Follows the same append-and-cap rule as DataPreparationError.
                if (value != null)
                    if (dataStorageError == null)
                        dataStorageError = value.Substring(0, Math.Min(value.Length, 4000));
                    else if (dataStorageError.Length < 4000)
                        dataStorageError += value.Substring(0, Math.Min(value.Length, 4000 - dataStorageError.Length));
                    else dataStorageError = dataStorageError.Substring(0, 4000);
            }
        }

        /// <summary>
        /// The link's ModelRun sets MODELRUN_ID because the bag is inverse, and removing a link
        /// from this list deletes its row.
        /// </summary>
        [Bag(Name = "HDFFiles", Inverse = true, Cascade = "all-delete-orphan")]
        [Key(1, Column = "MODELRUN_ID")]
        [OneToMany(2, ClassType = typeof(HDFFileInModelRun))]
        public virtual IList<HDFFileInModelRun> HDFFiles { get; set; }

        public ModelRun()
        {
            // Starts empty so that links can be added before the run is ever saved.
            HDFFiles = new List<HDFFileInModelRun>();
        }

        public virtual void AddHDFFileToModelRun(HDFFileInModelRun NewHDFFile)
        {
            // No duplicate check is made, so adding the same link twice lists it twice.
            HDFFiles.Add(NewHDFFile);
            NewHDFFile.ModelRun = this;
        }
    }
}
