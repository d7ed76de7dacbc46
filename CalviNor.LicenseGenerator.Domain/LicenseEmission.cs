/*
 * Persisted record of one license issued for a machine, mapped through NHibernate attributes. Data
 * contract serialization covers only its scalar fields and leaves out the machine, the user and
 * both binary documents. Whether the license is issued, and whether it is valid for an
 * application, are derived from the stored dates rather than from stored flags.
 */
using NHibernate.Mapping.Attributes;
using System.Runtime.Serialization;
using System;

namespace CalviNor.LicenseGenerator.Domain
{
    [DataContract]
    [Class(DynamicUpdate = true)]
    public class LicenseEmission
    {
        [DataMember]
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual Int64 ID { get; set; }
        [Property]
        [DataMember]
        public virtual string Product { get; set; }

        [Property]
        [DataMember]
        public virtual string LicenseType { get; set; }

        [Property]
        [DataMember]
        public virtual string Version { get; set; }

        [Property(Length = 1024)]
        [DataMember]
        public virtual string LicenseRequestCode { get; set; }

        [DataMember]
        [Property]
        public virtual DateTime? ExpirationDate { get; set; }

        [Property]
        [DataMember]
        public virtual DateTime? EmissionDate { get; set; }

        [Property]
        [DataMember]
        public virtual string Emmitor { get; set; }

        [Property]
        [DataMember]
        public virtual string SerialNumber { get; set; }

        /// <summary>
        /// NotNull makes MACHINE_ID required, so an emission must be attached to a machine before
        /// it is saved, for example through Machine.AddLicenseEmission.
        /// </summary>
        [ManyToOne(Column = "MACHINE_ID", NotNull=true, ClassType=typeof(Machine))]
        public virtual Machine Machine { get; set; }

        [ManyToOne(Column = "USER_ID",ClassType = typeof(User))]
        public virtual User User { get; set; }

        [Property]
        public virtual string EmissionDocumentFileName { get; set; }
        
        [Property(Type = "BinaryBlob", Length=Int32.MaxValue)]
        public virtual byte[] EmissionDocument { get; set; }

        [Property]
        public virtual string PaymentRequestDocumentFileName { get; set; }

        [Property(Type = "BinaryBlob", Length = Int32.MaxValue)]
        public virtual byte[] PaymentRequestDocument { get; set; }

        [DataMember]
        [Property(Length = 3999)]
        public virtual string Observations{ get; set; }

        /// <summary>
        /// Computed and unmapped: a record counts as emitted as soon as EmissionDate holds any
        /// value.
        /// </summary>
        public virtual bool IsEmitted
        {
            get
            { return this.EmissionDate.HasValue; }
        }

        public virtual bool IsValidForApplication(string application)
        {
            // The Product match is ordinal and case-sensitive, and throws if Product is null. A
            // missing expiration, or one that is not strictly after the current UTC time, makes
            // the license invalid.
            return this.Product.Equals(application) && ExpirationDate.HasValue && ExpirationDate.Value>DateTime.UtcNow;
        }
    }
}
