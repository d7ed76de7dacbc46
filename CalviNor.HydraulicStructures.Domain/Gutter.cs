/*
 * Serializable WaterStructure subtype describing a channel between a start Node and an end Node,
 * with open cross-section data: bottom width, left and right side slopes, a trapezoidal channel
 * depth and a Mannings value. Every member is a plain stored property. The second constructor
 * fills identity and both end nodes, then reads each node's point coordinates.
 */
using System;
using System.ComponentModel;

using CalviNor.Shared.Domain;
using CalviNor.Generic;

using GeoAPI.Geometries;

namespace CalviNor.HydraulicStructures.Domain
{
    [Serializable]
	public class Gutter : WaterStructure
	{
        #region Variables
        private Node startNode;
        private Node endNode;
        private string openCrossSection;
        /// <summary>
        /// Channel dimensions are stored as given; no setter checks for negative or zero widths,
        /// slopes or depths.
        /// </summary>
        private double bottomWidth;
        private double sloppeRightSide;
        private double sloppeLeftSide;
        private double trapezoidalChannelDepth;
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

        public virtual string OpenCrossSection
        {
            get { return openCrossSection; }
            set { openCrossSection = value; }
        }

        public virtual double BottomWidth
        {
            get { return bottomWidth; }
            set { bottomWidth = value; }
        }

        public virtual double SloppeRightSide
        {
            get { return sloppeRightSide; }
            set { sloppeRightSide = value; }
        }

        public virtual double SloppeLeftSide
        {
            get { return sloppeLeftSide; }
            set { sloppeLeftSide = value; }
        }

        public virtual double TrapezoidalChannelDepth
        {
            get { return trapezoidalChannelDepth; }
            set { trapezoidalChannelDepth = value; }
        }

        public virtual double Mannings
        {
            get { return mannings; }
            set { mannings = value; }
        }
        #endregion

        public Gutter()
            : base()
        {
        }

        public Gutter(int elementID, string description, Node startNode, Node endNode)
            : this()
        {
            ElementId = elementID;
            Description = description;
            StartNode = startNode;
            EndNode = endNode;

            // Both nodes must be non-null with IPoint geometry: a null node or null geometry
            // throws NullReferenceException, and any other geometry type throws
            // InvalidCastException.
            ICoordinate startCoordinate = new Coordinate(((IPoint)StartNode.Geometry).X, ((IPoint)StartNode.Geometry).Y);
            ICoordinate endCoordinate = new Coordinate(((IPoint)EndNode.Geometry).X, ((IPoint)EndNode.Geometry).Y);
        }
	}
}
