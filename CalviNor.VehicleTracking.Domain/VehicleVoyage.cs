/*
 * Holds one voyage report for a vehicle (destination, optional ETA, draught, report time), mapped
 * by NHibernate attributes with updates writing only changed columns.
 */
using System;

using NHibernate.Mapping.Attributes;

namespace CalviNor.VehicleTracking.Domain {
	[Class(DynamicUpdate = true)]
	public class VehicleVoyage {
		[Id(Name = "ID")]
		[Generator(1, Class = "native")]
		public virtual long ID { get; set; }

		[Property]
		public virtual DateTime UpdateDateTime { get; set; }

		[Property]
		public virtual string Destination { get; set; }

		[Property]
		public virtual DateTime? ETA { get; set; }

		[Property]
		public virtual double Draught { get; set; }

		[ManyToOne(Name = "Vehicle", Column = "VEHICLEVOYAGELIST_ID", NotNull = true)]
		public virtual Vehicle Vehicle { get; set; }

		public VehicleVoyage() {

		}

		/// <summary>
		/// Vehicle is left unset here, yet the mapping requires it, so callers must assign it
		/// before saving.
		/// </summary>
		public VehicleVoyage(string destination, DateTime? eta, double draught, DateTime updateTime) {
			Destination = destination;
			ETA = eta;
			Draught = draught;
			UpdateDateTime = updateTime;
		}
	}
}
