/*
 * Describes a link between two nodes, with its own end points, optional user-set geometry points
 * and a diameter in metres. The descriptive constructor stores both nodes and derives Geometry as
 * a straight two-point line between the nodes' locations. Both nodes must therefore already have
 * point geometry when that constructor runs.
 */
using System;
using System.Collections.Generic;
using GeoAPI.Geometries;

namespace CalviNor.HydraulicStructures.Domain
{
    [Serializable]
    public class Pipe : WaterStructure
    {
        #region Fields

        private Node startNode;
        private Node endNode;
        private IPoint startPoint;
        /// <summary>
        /// Neither constructor sets StartPoint or EndPoint. They stay null until assigned and are
        /// not derived from the nodes' geometries.
        /// </summary>
        private IPoint endPoint;

        /// <summary>
        /// Points set by the user
        /// </summary>
        private List<IPoint> geometryPoints;

        /// <summary>
        /// Diameter [m]
        /// </summary>
        private double diameter;
        
        #endregion

        #region Properties

        public virtual Node StartNode
        {
            get { return startNode; }
            set { this.startNode = value; }
        }

        public virtual Node EndNode
        {
            get { return endNode; }
            set { endNode = value; }
        }

        public virtual IPoint StartPoint
        {
            get 
            {
                return this.startPoint;
            }
            set 
            { 
                this.startPoint = value; 
            }
        }

        public virtual IPoint EndPoint
        {
            get 
            {
                return this.endPoint;
            }
            set 
            { 
                this.endPoint = value; 
            }
        }

        /// <summary>
        /// Points set by the user
        /// </summary>
        public virtual List<IPoint> GeometryPoints
        {
            get { return geometryPoints; }
            set { geometryPoints = value; }
        }

        /// <summary>
        /// Diameter [m]
        /// </summary>
        public virtual double Diameter
        {
            get { return diameter; }
            set { diameter = value; }
        }

        #endregion

        #region Constructors

        public Pipe() { }
        
        public Pipe(string description, Node startNode, Node endNode )    : this()
        {
            Description = description;
            StartNode = startNode;
            EndNode = endNode;
            
            // Each node's Geometry is cast to IPoint, so a null node or a non-point geometry
            // throws. Only X and Y are kept, so any Z value is dropped.
            var coordinate0 = new GeoAPI.Geometries.Coordinate(((IPoint)this.StartNode.Geometry).X, ((IPoint)this.StartNode.Geometry).Y);
            var coordinate1 = new GeoAPI.Geometries.Coordinate(((IPoint)this.EndNode.Geometry).X, ((IPoint)this.EndNode.Geometry).Y);
            // Example: nodes at (0,0) and (10,5) give the line (0,0)-(10,5). GeometryPoints is not
            // used here and stays null.
            Geometry = new NetTopologySuite.Geometries.LineString(new[] { coordinate0, coordinate1 });
        }

        #endregion
    }
}
