using System;
using System.Drawing;
using System.Linq;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.LayerManager.Style;
using CalviNor.Shared.Domain;
using GeoAPI.Geometries;
using OpenTK.Graphics;
using OpenTK.Platform;
using SharpMap.Base;
using SharpMap.Data;

namespace SharpMap.Base
{
    /// <summary>
    /// Shared by the frames of an animation so that they draw through the same vertex buffer.
    /// </summary>
    public class SharedVertexBufferID
    {
        public int ID { get; set; }
    }
}

namespace SharpMap.Layers
{
    /// <summary>
    /// Draws the cells of a grid (outlines in the style's line colour) and answers queries with the I and J (from 1, as
    /// the grid files number them) of the cells hit.
    /// </summary>
    public class FastGridLayer : Layer, IStyledLayer, ICanQueryLayer
    {
        public FastGridLayer(string layerName, Grid grid)
        {
            LayerName = layerName;
            Grid = grid;
            Proj4Projection = grid.ProjProjectionString;
            LayerStyle = StyleFactory.GetDefaultPolygonStyle();
        }

        public Grid Grid { get; set; }
        public LayerStyle LayerStyle { get; set; }

        public override Envelope Envelope
        {
            get { return Grid.Envelope; }
        }

        public override void Render(Graphics g, Map map)
        {
            var style = LayerStyle.GetVectorStyle(0);
            style.Fill = null;
            style.EnableOutline = true;
            foreach (var cell in GridCells.InView(Grid, map.Envelope))
                DrawGeometry(g, map, Grid.GetPolygon(cell.Item1, cell.Item2), style);
        }

        public void ExecuteIntersectionQuery(Envelope box, FeatureDataSet ds)
        {
            var table = GridCells.NewTable("I", "J");
            foreach (var cell in GridCells.InView(Grid, box))
                GridCells.AddRow(table, Grid.GetPolygon(cell.Item1, cell.Item2), cell.Item1 + 1, cell.Item2 + 1);
            ds.Tables.Add(table);
        }

        public void ExecuteIntersectionQuery(IGeometry geometry, FeatureDataSet ds)
        {
            ExecuteIntersectionQuery(geometry.EnvelopeInternal, ds);
        }
    }

    /// <summary>
    /// Draws the mapped cells of a grid data filled with the colour of their value in the layer style (and the
    /// unmapped cells in the style's non-compute colour when it draws them); queries give Value, I and J (from 1, as
    /// the grid data files number them) of the mapped cells hit.
    /// </summary>
    public class FastGridDataLayer : Layer, IStyledLayer, ICanQueryLayer, IDisposable
    {
        public FastGridDataLayer(string layerName, GridData gridData)
        {
            LayerName = layerName;
            GridData = gridData;
            Proj4Projection = gridData.Grid.ProjProjectionString;
            LayerStyle = StyleFactory.GetDefaultGradientStyle();
        }

        public GridData GridData { get; set; }
        public LayerStyle LayerStyle { get; set; }
        public SharedVertexBufferID SharedVertexBufferId { get; set; }
        public IGraphicsContext GraphicsContext { get; set; }
        public IWindowInfo WindowInfo { get; set; }

        public override Envelope Envelope
        {
            get { return GridData.Grid.Envelope; }
        }

        public override void Render(Graphics g, Map map)
        {
            foreach (var cell in GridCells.InView(GridData.Grid, map.Envelope))
            {
                int i = cell.Item1, j = cell.Item2;
                Color color;
                if (GridData.Mapping[i, j])
                    color = LayerStyle.GetFeatureColor(GridData.Values[i, j]);
                else if (LayerStyle.DrawNonComputePoints)
                    color = LayerStyle.NonComputePointsColor;
                else
                    continue;
                using (var brush = new SolidBrush(color))
                    DrawGeometry(g, map, GridData.Grid.GetPolygon(i, j), new Styles.VectorStyle { Fill = brush });
            }
        }

        public void ExecuteIntersectionQuery(Envelope box, FeatureDataSet ds)
        {
            var table = GridCells.NewTable("Value", "I", "J");
            foreach (var cell in GridCells.InView(GridData.Grid, box).Where(c => GridData.Mapping[c.Item1, c.Item2]))
                GridCells.AddRow(table, GridData.Grid.GetPolygon(cell.Item1, cell.Item2), GridData.Values[cell.Item1, cell.Item2], cell.Item1 + 1, cell.Item2 + 1);
            ds.Tables.Add(table);
        }

        public void ExecuteIntersectionQuery(IGeometry geometry, FeatureDataSet ds)
        {
            ExecuteIntersectionQuery(geometry.EnvelopeInternal, ds);
        }

        public void Dispose()
        {
            GraphicsContext = null;
            WindowInfo = null;
        }
    }

    /// <summary>
    /// Draws a vector field of a grid: an arrow from each mapped cell centre, scaled so that the largest vector is as
    /// long as a cell, in the style colour of its modulus.
    /// </summary>
    public class FastGridVectorFieldLayer : Layer, IStyledLayer, IDisposable
    {
        public FastGridVectorFieldLayer(string layerName, GridVectorField vectorField)
        {
            LayerName = layerName;
            VectorField = vectorField;
            Proj4Projection = vectorField.Grid.ProjProjectionString;
            LayerStyle = StyleFactory.GetDefaultGradientStyle();
        }

        public GridVectorField VectorField { get; set; }
        public LayerStyle LayerStyle { get; set; }
        public IGraphicsContext GraphicsContext { get; set; }
        public IWindowInfo WindowInfo { get; set; }

        public override Envelope Envelope
        {
            get { return VectorField.Grid.Envelope; }
        }

        public override void Render(Graphics g, Map map)
        {
            var grid = VectorField.Grid;
            double max = Math.Max(Math.Abs(VectorField.Maximum), 1e-12), cell = grid.Envelope.Width / Math.Max(grid.IUB, 1);
            foreach (var c in GridCells.InView(grid, map.Envelope).Where(c => VectorField.Mapping[c.Item1, c.Item2]))
            {
                double x = VectorField.X[c.Item1, c.Item2], y = VectorField.Y[c.Item1, c.Item2], modulus = Math.Sqrt(x * x + y * y);
                var from = grid.GetCenter(c.Item1, c.Item2);
                var to = new Coordinate(from.X + x / max * cell, from.Y + y / max * cell);
                using (var pen = new Pen(LayerStyle.GetFeatureColor(modulus), (float)LayerStyle.BaseLineWidth) { CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(3, 3) })
                    g.DrawLine(pen, map.WorldToImage(from), map.WorldToImage(to));
            }
        }

        public void Dispose()
        {
            GraphicsContext = null;
            WindowInfo = null;
        }
    }

    /// <summary>
    /// The cells of a grid whose envelope meets a box, and the feature tables of grid queries.
    /// </summary>
    internal static class GridCells
    {
        internal static System.Collections.Generic.IEnumerable<Tuple<int, int>> InView(Grid grid, Envelope box)
        {
            for (int j = 0; j < grid.JUB; j++)
                for (int i = 0; i < grid.IUB; i++)
                    if (box.Intersects(grid.GetPolygon(i, j).EnvelopeInternal))
                        yield return Tuple.Create(i, j);
        }

        internal static FeatureDataTable NewTable(params string[] columns)
        {
            var table = new FeatureDataTable();
            foreach (var c in columns) table.Columns.Add(c, c == "Value" ? typeof(double) : typeof(int));
            return table;
        }

        internal static void AddRow(FeatureDataTable table, IGeometry geometry, params object[] values)
        {
            var row = table.NewRow();
            row.ItemArray = values;
            row.Geometry = geometry;
            table.AddRow(row);
        }
    }
}
