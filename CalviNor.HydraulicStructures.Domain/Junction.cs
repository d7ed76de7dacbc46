/*
 * Serializable Node subtype adding three stored doubles: maximum elevation, surcharge depth and
 * ponded area.
 */
using System;

using CalviNor.Shared.Domain;
using CalviNor.Generic;

namespace CalviNor.HydraulicStructures.Domain
{
    [Serializable]
	public class Junction : Node
	{
        public Junction()
            : base()
        {
        }

        #region Properties
        public virtual double MaxElevation
        {
            get { return maxElevation; }
            set { maxElevation = value; }
        }

        public virtual double SurchargeDepth
        {
            get { return surchargeDepth; }
            set { surchargeDepth = value; }
        }

        public virtual double PondedArea
        {
            get { return pondedArea; }
            set { pondedArea = value; }
        }
        #endregion

        #region variables
        /// <summary>
        /// All three start at 0, and the setters store any value without range checks or links
        /// between them.
        /// </summary>
        private double maxElevation;
        private double surchargeDepth;
        private double pondedArea;
        #endregion
	}
}
