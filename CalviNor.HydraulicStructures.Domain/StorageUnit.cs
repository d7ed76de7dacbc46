/*
 * Describes a storage node by its maximum depth in metres and by a shape curve of a chosen type,
 * either functional or tabular.
 */
using System;
using GeoAPI.Geometries;

namespace CalviNor.HydraulicStructures.Domain
{    
    [Serializable]
    public class StorageUnit : Node
    {
        #region Enums

        /// <summary>
        /// The enum is numbered from 1, so a new StorageUnit has CurveType 0, matching neither
        /// member, until a type is set.
        /// </summary>
        public enum StorageUnitCurveTypes
        {
            Functional = 1,
            Tabular = 2
        }

        #endregion

        #region Fields

        private double maxDepth;
        private StorageUnitCurveTypes curveType;
        /// <summary>
        /// This starts null, and the class does not check that the curve matches CurveType.
        /// </summary>
        private DataCurve shapeCurve;

        #endregion

        #region Properties

        /// <summary>
        /// Maximum depth [m]
        /// </summary>
        public virtual double MaxDepth
        {
            get { return maxDepth; }
            set { maxDepth = value; }
        }

        public virtual StorageUnitCurveTypes CurveType
        {
            get { return curveType; }
            set { this.curveType = value; }
        }

        public virtual DataCurve ShapeCurve
        {
            get { return shapeCurve; }
            set { shapeCurve = value; }
        }            

        #endregion

        #region Constructors

        public StorageUnit() { }

        #endregion
    }
}
