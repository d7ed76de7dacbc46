/*
 * A Valve subclass with no state of its own; its constructor copies the element id, description
 * and point into the inherited properties.
 */
using System;
using GeoAPI.Geometries;

namespace CalviNor.HydraulicStructures.Domain
{
    [Serializable]
    public class PSV : Valve
    {
        #region Constructors

        public PSV() {}

        public PSV(int elementId, string description, IPoint geometry)
        {
            ElementId = elementId;
            Description = description;
            Geometry = geometry;
        }

        #endregion
    }
}
