/*
 * Serializable Valve subtype whose second constructor assigns ElementId, Description and point
 * Geometry on top of Valve's implicit parameterless construction.
 */
using System;

using GeoAPI.Geometries;

namespace CalviNor.HydraulicStructures.Domain
{
    [Serializable]
    public class IsolationValve : Valve
	{
         public IsolationValve() : base () {}

         public IsolationValve(int elementID, string description, IPoint geometry)
         {
             ElementId = elementID;
             Description = description;
             Geometry = geometry;
         }
	}
}
