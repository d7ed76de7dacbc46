/*
 * Holds a pressurised link between two nodes, with a diameter, start and stop invert elevations, a
 * Manning's value and a flag about the stop invert. Unlike Pipe, neither constructor assigns
 * Geometry, so it stays as the base class leaves it. The node-based constructor records both
 * nodes. The point-based constructor records only the id and description.
 */
using System;
using GeoAPI.Geometries;

namespace CalviNor.HydraulicStructures.Domain
{
    [Serializable]
    public class PressurePipe : WaterStructure
    {
        #region Fields

        private Node startNode;
        private Node endNode;
        private double diameter;
        /// <summary>
        /// This flag is only stored; this class does not derive ElevationStopInvert from the end
        /// node when it is true.
        /// </summary>
        private bool setInvertToStopNode;
        private double elevationStartInvert;
        private double elevationStopInvert;
        private double mannings;

        #endregion

        #region Properties

        public virtual Node StartNode
        {
            get { return startNode; }
            set { startNode = value; }
        }

        public virtual Node EndNode
        {
            get { return endNode; }
            set { endNode = value; }
        }

        public virtual double Diameter
        {
            get { return diameter; }
            set { diameter = value; }
        }

        public virtual bool SetInvertToStopNode
        {
            get { return setInvertToStopNode; }
            set { setInvertToStopNode = value; }
        }

        public virtual double ElevationStartInvert
        {
            get { return elevationStartInvert; }
            set { elevationStartInvert = value; }
        }

        public virtual double ElevationStopInvert
        {
            get { return elevationStopInvert; }
            set { elevationStopInvert = value; }
        }

        public virtual double Mannings
        {
            get { return mannings; }
            set { mannings = value; }
        }

        #endregion

        #region Constructors

        public PressurePipe() { }

        public PressurePipe(int elementID, string description, Node startNode, Node endNode)
            : this()
        {
            this.ElementId = elementID;
            this.Description = description;

            this.StartNode = startNode;
            this.EndNode = endNode;
            // The casts to IPoint throw if either node is null or its Geometry is not a point, so
            // both nodes must have locations before construction.
            var coordinate0 = new GeoAPI.Geometries.Coordinate(((IPoint)this.StartNode.Geometry).X, ((IPoint)this.StartNode.Geometry).Y);
            var coordinate1 = new GeoAPI.Geometries.Coordinate(((IPoint)this.EndNode.Geometry).X, ((IPoint)this.EndNode.Geometry).Y);
        }

        /// <summary>
        /// StartNode and EndNode remain null after this constructor. Only X and Y are read from the
        /// points, and a null point throws.
        /// </summary>
        public PressurePipe(int elementID, string description, IPoint startP, IPoint endP)
            : this()
        {
            this.ElementId = elementID;
            this.Description = description;

            var coordinate0 = new GeoAPI.Geometries.Coordinate(startP.X, startP.Y);
            var coordinate1 = new GeoAPI.Geometries.Coordinate(endP.X, endP.Y);
        }
        #endregion
    }
}
