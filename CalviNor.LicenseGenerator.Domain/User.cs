/*
 * Persisted person record, mapped through NHibernate attributes to an explicitly named table, with
 * every stored field also exposed to data contract serialization. ToString builds a display name,
 * and Clone creates a new unsaved user from the contact fields. There is no Equals override, so
 * instances compare by reference.
 */
using System;
using NHibernate.Mapping.Attributes;
using System.Runtime.Serialization;

namespace CalviNor.LicenseGenerator.Domain
{
    [DataContract]
    [Class(DynamicUpdate = true,Table="MohidStudioUser")]
	public class User : ICloneable
	{
		[Generator(1, Class="native")]
		[Id(Name="ID")]
        [DataMember]
		virtual public Int64 ID { get; set; }

	    [DataMember]
        [Property]
        virtual public string FirstName { get; set; }

	    [Property]
        [DataMember]
        virtual public string LastName { get; set; }

	    [Property]
        [DataMember]
        virtual public string Organization { get; set; }

	    [DataMember]
        [Property]
        virtual public string LinkToOrganization { get; set; }


		[DataMember]
		[Property]
		virtual public string OrganizationType { get; set; }

	    [DataMember]
        [Property]
        virtual public string Address { get; set; }

	    [Property]
        [DataMember]
        virtual public string City { get; set; }

	    [Property]
        [DataMember]
        virtual public string State { get; set; }

	    [DataMember]
        [Property]
        virtual public string PostalCode { get; set; }

	    [Property]
        [DataMember]
        virtual public string Country { get; set; }

	    [Property]
        [DataMember]
        virtual public string Phone { get; set; }

	    [Property]
        [DataMember]
        virtual public string EMail { get; set; }

	    [Property]
        [DataMember]
        virtual public string EMail2 { get; set; }

	    [Property]
        [DataMember]
        virtual public bool Active { get; set; }

		/// <summary>
		/// Length 3999 sets the size of the mapped column for these free-text notes.
		/// </summary>
		[DataMember]
		[Property(Length = 3999)]
	    virtual public string Observations { get; set; }

		/// <summary>
		/// String concatenation treats null as empty, so FirstName "X" with a null LastName gives
		/// "X " with a trailing space.
		/// </summary>
		public override string ToString()
		{
            return this.FirstName + " " + this.LastName;
		}
      
		virtual public object Clone()
		{
            // ID stays 0 and Active is set to true whatever the source holds. LinkToOrganization,
            // OrganizationType and Observations are not copied and stay null.
            return new User { FirstName = this.FirstName,
                            LastName = this.LastName ,
                            Organization = this.Organization,
                            Phone = this.Phone,
                            PostalCode = this.PostalCode,
                            State = this.State,
                            Active = true,
                            Address=this.Address,
                            City = this.City,
                            Country = this.Country,
                            EMail = this.EMail,
                            EMail2 = this.EMail2};
		}
	}
}
