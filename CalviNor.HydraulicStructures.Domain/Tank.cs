/*
 * Serializable Node subtype for a tank, storing a topology flag, an elevation, a diameter,
 * minimum, initial and maximum levels, and a base plus minimum, initial and maximum elevations.
 * All members are independent stored fields, and nothing derives elevations from levels or the
 * reverse.
 */
using System;

using CalviNor.Shared.Domain;
using CalviNor.Generic;

using GeoAPI.Geometries;

namespace CalviNor.HydraulicStructures.Domain
{
    [Serializable]
    public class Tank : Node
    {
        #region Variables

        private bool activeTopology;
        private double elevation;
        private double diameter;
		/// <summary>
		/// Nothing orders the three levels; these setters do not check Minimum ≤ Initial ≤ Maximum.
		/// </summary>
		private double level_Minimum;
		private double level_Initial;
		private double level_Maximum;

        /// <summary>
        /// Elevations are kept apart from the levels above; setting ElevationBase shifts neither
        /// the Level_* nor the other Elevation* values.
        /// </summary>
        private double elevationBase;
		private double elevationMinimum;
		private double elevationInitial;
		private double elevationMaximum;



        #endregion

        #region Properties
        
        public virtual bool ActiveTopology
        {
            get { return activeTopology; }
            set { activeTopology = value; }
        }

        public virtual double Elevation
        {
            get { return elevation; }
            set { elevation = value; }
        }

        public virtual double Diameter
        {
            get { return diameter; }
            set { diameter = value; }
        }

		public virtual double Level_Minimum
		{
			get { return level_Minimum; }
			set { level_Minimum = value; }
		}

		public virtual double Level_Initial
		{
			get { return level_Initial; }
			set { level_Initial = value; }
		}

		public virtual double Level_Maximum
		{
			get { return level_Maximum; }
			set { level_Maximum = value; }
		}

        public virtual double ElevationBase
        {
            get { return elevationBase; }
            set { elevationBase = value; }
        }

		public virtual double ElevationMinimum
		{
			get { return elevationMinimum; }
			set { elevationMinimum = value; }
		}

		public virtual double ElevationInitial
		{
			get { return elevationInitial; }
			set { elevationInitial = value; }
		}

		public virtual double ElevationMaximum
		{
			get { return elevationMaximum; }
			set { elevationMaximum = value; }
		}

        #endregion
        #region Public Methods
        /// <summary>
        /// All fields start at their defaults, false and 0; the parameterless constructors of
        /// HydroTank and HydropneumaticTank run this one.
        /// </summary>
        public Tank()
        {
        }


        #endregion
    }
}
