/*
 * Persisted machine entity described by hardware details, which owns the license emissions issued
 * for it. The emission list is the inverse side of the MACHINE_ID link, so AddLicenseEmission sets
 * both sides, and CurrentLicenseEmission picks the latest issued entry. Equality and hashing use
 * only ID, so two unsaved machines with ID 0 compare equal. Clone produces a new unsaved copy of
 * the hardware fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Mapping.Attributes;
using System.Runtime.Serialization;


namespace CalviNor.LicenseGenerator.Domain
{
	[Class(DynamicUpdate = true)]
    [DataContract]
	public class Machine : ICloneable
    {
		[Generator(1, Class = "native")]
		[Id(Name = "ID")]
        [DataMember]
        public virtual Int64 ID { get; set; }

	    [Property]
        [DataMember]
        public virtual string Name { get; set; }

	    [DataMember]
        [Property]
        public virtual string MacAddress { get; set; }

	    [Property]
        [DataMember]
        public virtual string Motherboard { get; set; }

	    [DataMember]
        [Property]
        public virtual string Manufactur { get; set; }

	    [Property]
        [DataMember]
        public virtual string Processor { get; set; }

	    [DataMember]
        [Property]
        public virtual string Disk { get; set; }

	    [Property]
        [DataMember]
        public virtual string DiskSize { get; set; }

	    [DataMember]
        [Property]
        public virtual string BIOS { get; set; }

	    [ManyToOne(Column = "USER_ID",ClassType = typeof(User))]
		virtual public User User { get; set; }

		/// <summary>
		/// Inverse means NHibernate writes MACHINE_ID from LicenseEmission.Machine, not from this
		/// list. All-delete-orphan saves and deletes emissions together with the machine, and
		/// deletes any emission removed from the list.
		/// </summary>
		[Bag(Name = "LicenseEmissions", Inverse=true, Cascade="all-delete-orphan")]
        [Key(1, Column = "MACHINE_ID")]
        [OneToMany(2, ClassType = typeof(LicenseEmission))]
		virtual public IList<LicenseEmission> LicenseEmissions { get; set; }

        virtual public LicenseEmission CurrentLicenseEmission
        {
            get
            {
                // Returns the emitted entry with the latest EmissionDate, or null if none is
                // emitted; with entries dated day 1 and day 5, the day 5 entry wins.
                return this.LicenseEmissions.Where(x => x.IsEmitted).OrderBy(x=>x.EmissionDate).LastOrDefault();
            }
        }

		public Machine():base()
		{
			// Starting with an empty list lets AddLicenseEmission and CurrentLicenseEmission work
			// on a new machine that has not been saved yet.
			LicenseEmissions = new List<LicenseEmission>(); 
		}

		public override string ToString()
		{
            return this.Name;
		}
      
		virtual public void AddLicenseEmission(LicenseEmission licenseEmission)
		{
			LicenseEmissions.Add(licenseEmission);
			// The back-reference is required because the list side is inverse and MACHINE_ID is
			// not null.
			licenseEmission.Machine = this;
		}
		
		virtual public object Clone()
		{
			// ID stays 0, User stays null and the constructor gives an empty emission list, so the
			// copy is a separate new entity.
			return new Machine {BIOS = BIOS, Disk = Disk, DiskSize = DiskSize, MacAddress = MacAddress, Manufactur = Manufactur, Motherboard = Motherboard, Name = Name, Processor = Processor };
		}

		public override int GetHashCode()
		{
            return this.ID.GetHashCode();
		}

		public override bool Equals(object obj)
		{
            // Permite comparar as maquinas apenas passando o ID da maquina
            try
            {
	            if (obj is string)
	            {
	                var str = obj as string;
	                // A string such as "ID{42}" is compared as ID 42. A non-numeric body makes
	                // Parse throw; the exception is swallowed and the result is false.
	                if (str.StartsWith("ID{") && str.EndsWith("}"))
	                {
	                    Int64 machineId = Int64.Parse(str.Replace("ID{", "").Replace("}", ""));
	                    return this.ID.Equals(machineId);
	                }
	            }
            }catch{}

            if(obj is Machine)
			return this.ID == (obj as Machine).ID;
        
			return false;
		}
	}
}
