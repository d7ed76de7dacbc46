/*
 * Serializable Tank subtype; the three-argument constructor sets ElementId, Description and point
 * Geometry after Tank's parameterless constructor runs implicitly.
 */
using System;

using GeoAPI.Geometries;

namespace CalviNor.HydraulicStructures.Domain
{
    [Serializable]
	public class HydropneumaticTank : Tank
    {
        public HydropneumaticTank() {}
        public HydropneumaticTank(int elementId, string description, IPoint geometry)
        {
            ElementId = elementId;
            Description = description;
            Geometry = geometry;
        }
	}
}
