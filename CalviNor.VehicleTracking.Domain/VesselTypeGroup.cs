/*
 * Persists a vessel type description with a Vessel.VesselTypes value stored by name as text.
 */
using NHibernate.Mapping.Attributes;

namespace CalviNor.VehicleTracking.Domain {
	[Class(DynamicUpdate = true)]
	public class VesselTypeGroup {
		[Id(Name = "ID")]
		[Generator(1, Class = "native")]
		public virtual long ID { get; set; }

		[Property]
		public virtual string VesselTypeDescription { get; set; }

		[Property]
		public virtual string VesselTypeFamilyGroup { get; set; }

		public VesselTypeGroup() {
			// This placeholder applies to instances built without an enum value; NHibernate
			// overwrites it when loading a row.
			VesselTypeFamilyGroup = "NotDefined";
		}

		public VesselTypeGroup(string vesselTypeDescription, Vessel.VesselTypes vesselGroupTypes) {
			VesselTypeDescription = vesselTypeDescription;
			// Storing the enum name keeps this column readable.
			VesselTypeFamilyGroup = vesselGroupTypes.ToString();
		}

		public override string ToString() {
			return VesselTypeFamilyGroup;
		}
	}
}
