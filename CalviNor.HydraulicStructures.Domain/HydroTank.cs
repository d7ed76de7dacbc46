/*
 * Tank subtype adding no members; its constructor only chains to Tank's.
 */
using CalviNor.Shared.Domain;
using CalviNor.Generic;
using GeoAPI.Geometries;

namespace CalviNor.HydraulicStructures.Domain
{
	public class HydroTank : Tank
	{
        public HydroTank() : base() {}
	}
}
