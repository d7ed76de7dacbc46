/*
 * Holds the settings of an outfall node: its boundary type, ground and invert elevations, a flag
 * for tying the invert to the ground, and a tidal-gate flag. All of these are plain stored values,
 * and the class applies no logic between them.
 */
using System;

namespace CalviNor.HydraulicStructures.Domain
{
    [Serializable]
    public class OutFall : Node
    {
        #region Fields

        /// <summary>
        /// The enum starts at 1, so a new OutFall has Type 0, which matches no named member until a
        /// value is set or loaded.
        /// </summary>
        private OutFallTypes outFallType;
        private double elevationGround;
        /// <summary>
        /// This flag is only stored; nothing in this class copies ElevationGround into
        /// ElevationInvert when it is true.
        /// </summary>
        private bool setInvertEqualToGroundElevation;
        private double elevationInvert;
        private bool tidalGate;

        #endregion

        #region Properties

        public virtual OutFallTypes Type
        {
            get { return this.outFallType; }
            set { this.outFallType = value; }
        }

        public virtual double ElevationGround
        {
            get { return this.elevationGround; }
            set { this.elevationGround = value; }
        }

        public virtual bool SetInvertEqualToGroundElevation
        {
            get { return setInvertEqualToGroundElevation; }
            set { setInvertEqualToGroundElevation = value; }
        }

        public virtual double ElevationInvert
        {
            get { return elevationInvert; }
            set { elevationInvert = value; }
        }

        public virtual bool TidalGate
        {
            get { return this.tidalGate; }
            set { this.tidalGate = value; }
        }

        #endregion

        #region Constructors

        public OutFall() { }

        #endregion

        public enum OutFallTypes
        {
            Free = 1,
            Normal = 2,
            Fixed = 3,
            Tidal = 4,
            TimeSeries = 5,
            TimeElevation_Curve = 6,
            User_Defined_Tailwater = 7,
            ElevationFlow_Curve = 8,
            Boundary_Element = 9
        }
    }
}
