/*
 * A Node subclass whose only addition is a constructor that copies the element id, description and
 * point into the inherited properties.
 */
using System;
using GeoAPI.Geometries; 

namespace CalviNor.HydraulicStructures.Domain
{
    [Serializable]
    public class RuptureDisk : Node
    {
        public RuptureDisk() {}

        public RuptureDisk(int id, string description, IPoint geometry)
        {
            ElementId = id;
            Description = description;
            Geometry = geometry;
        }
    }
}
