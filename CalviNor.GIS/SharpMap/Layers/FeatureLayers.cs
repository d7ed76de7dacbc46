/*
 * Two SharpMap layers draw straight from in-memory domain objects rather than a data provider.
 * FastNetworkLayer takes its projection and geometry from a Network and answers intersection
 * queries with the nodes in a box. FastPointLayer wraps an array of XYZ points and colours each
 * one from its Z through the layer style.
 */
using System.Drawing;
using System.Linq;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.LayerManager.Style;
using CalviNor.Shared.Domain;
using GeoAPI.Geometries;
using SharpMap.Data;

namespace SharpMap.Layers
{
    /// <summary>
    /// Draws a drainage network (reaches as lines, wider with the Strahler order, nodes as dots) and answers
    /// queries with the nodes hit: Oid and the node ID.
    /// </summary>
    public class FastNetworkLayer : Layer, IStyledLayer, ICanQueryLayer
    {
        public FastNetworkLayer(string layerName, Network network)
        {
            LayerName = layerName;
            Network = network;
            // The layer uses the network's own projection string, so it needs no projection of its
            // own.
            Proj4Projection = network.ProjProjectionString;
            LayerStyle = StyleFactory.GetDefaultNetworkStyle();
        }

        public Network Network { get; set; }
        public LayerStyle LayerStyle { get; set; }

        public override Envelope Envelope
        {
            get { return Network.Geometry.EnvelopeInternal; }
        }

        public override void Render(Graphics g, Map map)
        {
            // One vector style is reused for the whole render, and its pen is replaced for each
            // reach. With BaseLineWidth 2, a reach of order 1 gets width 2 and one of order 4 gets
            // width 8.
            var style = LayerStyle.GetVectorStyle(0);
            // Reaches are not filtered by the map envelope; nodes are, on the next loop.
            foreach (var reach in Network.Reaches)
            {
                style.Line = new Pen(style.Line.Color, (float)LayerStyle.BaseLineWidth * reach.StrahlerOrder);
                DrawGeometry(g, map, reach.NTSLine, style);
            }
            foreach (var node in Network.Nodes.Where(n => map.Envelope.Contains(n.Coordinate)))
                DrawGeometry(g, map, node.CoordinateAsGeometry, style);
        }

        public void ExecuteIntersectionQuery(Envelope box, FeatureDataSet ds)
        {
            var table = new FeatureDataTable();
            table.Columns.Add("Oid", typeof(uint));
            table.Columns.Add("ID", typeof(int));
            foreach (var node in Network.Nodes.Where(n => box.Contains(n.Coordinate)))
            {
                var row = table.NewRow();
                // Oid is the row's position in this result table, so the same node can get a
                // different Oid in another query; ID is the node's own ID.
                row.ItemArray = new object[] { (uint)table.Rows.Count, node.ID };
                row.Geometry = node.CoordinateAsGeometry;
                table.AddRow(row);
            }
            ds.Tables.Add(table);
        }

        public void ExecuteIntersectionQuery(IGeometry geometry, FeatureDataSet ds)
        {
            // Only the geometry's bounding box is used, so nodes inside the box but outside the
            // shape are also returned.
            ExecuteIntersectionQuery(geometry.EnvelopeInternal, ds);
        }
    }

    /// <summary>
    /// Draws points (XYZ data) as dots in the style colour of their Z.
    /// </summary>
    public class FastPointLayer : Layer, IStyledLayer
    {
        public FastPointLayer(string layerName, IPoint[] points, string proj4String)
        {
            LayerName = layerName;
            XYZPoints = new XYZPoints(points);
            Proj4Projection = proj4String;
            LayerStyle = StyleFactory.GetDefaultGradientStyle();
        }

        public XYZPoints XYZPoints { get; set; }
        public LayerStyle LayerStyle { get; set; }

        public override Envelope Envelope
        {
            // An empty point set has no envelope and reports null.
            get { return XYZPoints.Count == 0 ? null : XYZPoints.EnvelopeInternal; }
        }

        public override void Render(Graphics g, Map map)
        {
            // A brush is made for each point and disposed once that point is drawn.
            foreach (IPoint p in XYZPoints.Geometries)
                using (var brush = new SolidBrush(LayerStyle.GetFeatureColor(p.Z)))
                    DrawGeometry(g, map, p, new Styles.VectorStyle { Fill = brush });
        }
    }
}
