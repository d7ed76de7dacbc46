/*
 * Represents a junction node that stores a ground elevation and a bottom elevation, both in
 * metres, as independent values.
 */
using System;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;

namespace CalviNor.HydraulicStructures.Domain
{
    [Serializable]
    public class PressureJunction : Node
    {
        #region Fields

        /// <summary>
        /// Ground elevation [m]
        /// </summary>
        private double groundElevation;

        /// <summary>
        /// Elevation of bottom of junction [m]
        /// </summary>
        private double elevation;  

        #endregion

        #region Properties

        /// <summary>
        /// Exposes the groundElevation field; nothing here checks that it lies above Elevation.
        /// </summary>
        public virtual double ElevationGround
        {
            get { return groundElevation; }
            set { groundElevation = value; }
        }

        public virtual double Elevation
        {
            get { return elevation; }
            set { elevation = value; }
        }

        #endregion
        
        #region Constructors

        public PressureJunction() { }

        /// <summary>
        /// Sets the inherited id, description and point location; both elevations start at 0 until
        /// set.
        /// </summary>
        public PressureJunction(int elementID, string description, IPoint geometry)
        {
            this.ElementId = elementID;
            this.Description = description;
            this.Geometry = geometry;            
        }

        #endregion
    }
}
