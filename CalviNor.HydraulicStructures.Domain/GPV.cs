/*
 * Serializable Valve subtype whose three-argument constructor assigns ElementId, Description and
 * point Geometry once Valve's parameterless constructor has run.
 */
using System;

using GeoAPI.Geometries;

namespace CalviNor.HydraulicStructures.Domain
{
    [Serializable]
	public class GPV : Valve
    {
        public GPV() : base() { }
        public GPV(int elementId, string description, IPoint geometry)
        {
            ElementId = elementId;
            Description = description;
            Geometry = geometry;
        }
	}
}
