/*
 * Represents a point node that carries a single elevation value.
 */
using System;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;

namespace CalviNor.HydraulicStructures.Domain
{
    [Serializable]
    public class SpotElevation : Node
    {
        #region Fields

        /// <summary>
        /// This is a plain value with no unit or range check applied.
        /// </summary>
        private double elevation;

        #endregion

        #region Properties

        public virtual double Elevation
        {
            get { return elevation; }
            set { elevation = value; }
        }

        #endregion

        #region Constructors

        public SpotElevation() { }

        /// <summary>
        /// Sets the inherited id, description and point. Elevation is not a parameter and stays 0
        /// until it is assigned.
        /// </summary>
        public SpotElevation(int elementID, string description, IPoint geometry)
        {
            ElementId = elementID;
            Description = description;
            Geometry = geometry;
        }

        #endregion
    }
}
