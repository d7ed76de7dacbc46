/*
 * A persisted NHibernate entity that records a restart file's instant, path and module for a model
 * domain. The attributes define how it is mapped. NHibernate builds instances through the empty
 * constructor, and code builds them through the three-value one.
 */
using System;
using NHibernate.Mapping.Attributes;
using System.Runtime.Serialization;

namespace MOHID.Operational.Domain
{
    /// <summary>
    /// A final (restart) file a run of the domain left for a module, valid at Instant.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class RestartFile
    {
        /// <summary>
        /// The database generates the key through the native generator, so a new object has no ID
        /// until it is saved.
        /// </summary>
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual DateTime Instant { get; set; }

        [Property(Length = 1024)]
        public virtual string Path { get; set; }

        [Property]
        public virtual string Module { get; set; }

        /// <summary>
        /// This link is left out of data-contract serialization and is stored through the
        /// MODELDOMAIN_ID column.
        /// </summary>
        [IgnoreDataMember]
        [ManyToOne(Column = "MODELDOMAIN_ID")]
        public virtual ModelDomain ModelDomain { get; set; }

        public RestartFile()
        {
        }

        public RestartFile(DateTime instant, string path, string module)
        {
            Instant = instant;
            Path = path;
            Module = module;
        }
    }
}
