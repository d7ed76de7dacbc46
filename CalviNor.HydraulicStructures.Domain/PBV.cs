/*
 * A Valve subclass with no members of its own; the three-argument constructor sets the inherited
 * id, description and point geometry.
 */
using System;
using GeoAPI.Geometries;

namespace CalviNor.HydraulicStructures.Domain
{
    [Serializable]
    public class PBV : Valve
    {
        #region Constructors

        public PBV() {}

        public PBV(int elementId, string description, IPoint geometry)
        {
            ElementId = elementId;
            Description = description;
            Geometry = geometry;            
        }

        #endregion
    }
}
