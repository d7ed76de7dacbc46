/*
 * Serializable Node subtype holding manhole data: ground, rim and invert elevations, a diameter, a
 * bolted-cover flag and a circular or rectangular structure shape. Every property is a plain
 * stored field. The second constructor sets identity, description and point geometry.
 */
using GeoAPI.Geometries;

using System;

namespace CalviNor.HydraulicStructures.Domain
{
    [Serializable]
	public class Manhole : Node
	{
        #region Variables
        private double elevationGround;        
        private bool setRimToGroundElevation;        
        private double rimElevation;        
        private double elevationInvert;        
        private double diameter;        
        private bool boltedCover;
        private StructureShapeType structureShape;

        #endregion

        #region Properties

        public virtual double ElevationGround
        {
            get { return elevationGround; }
            set { elevationGround = value; }
        }

        /// <summary>
        /// The flag is only stored; nothing in this class copies ElevationGround into RimElevation
        /// when it is set.
        /// </summary>
        public virtual bool SetRimToGroundElevation
        {
            get { return setRimToGroundElevation; }
            set { setRimToGroundElevation = value; }
        }

        public virtual double RimElevation
        {
            get { return rimElevation; }
            set { rimElevation = value; }
        }

        public virtual double ElevationInvert
        {
            get { return elevationInvert; }
            set { elevationInvert = value; }
        }

        public virtual double Diameter
        {
            get { return diameter; }
            set { diameter = value; }
        }

        public virtual bool BoltedCover
        {
            get { return boltedCover; }
            set { boltedCover = value; }
        }

        public virtual StructureShapeType StructureShape
        {
            get { return structureShape; }
            set { structureShape = value; }
        }
        #endregion

        /// <summary>
        /// Members are numbered from 1, so a new Manhole's StructureShape is (StructureShapeType)0,
        /// matching neither member until it is set.
        /// </summary>
        public enum StructureShapeType : int
        {
            CircularStrucutre = 1, RectangularStructure = 2
        };

        public Manhole() : base() { }

        /// <summary>
        /// Node's parameterless constructor runs implicitly before these three members are
        /// assigned.
        /// </summary>
        public Manhole(int elementID, string description, IPoint geometry)
        {
            ElementId = elementID;
            Description = description;
            Geometry = geometry;
        }
	}
}
