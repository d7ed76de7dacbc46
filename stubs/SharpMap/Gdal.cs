// Stand-in for the GDAL raster layers of SharpMap: the first band of a raster file is read through Debian's GDAL
// command-line tools (gdal_translate to an ESRI ASCII grid, gdalsrsinfo for the projection), and a point query
// answers the value of the cell under the point as a row (X, Y, Value); no row for a point outside or on no-data.
// It draws its cells in grey, from black at the lowest value to white at the highest.
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using GeoAPI.Geometries;
using SharpMap.Data;

namespace SharpMap.Layers
{
    public class GdalRasterLayer : Layer, ICanQueryLayer
    {
        private readonly double[,] values;
        private readonly double noData;
        private readonly Envelope envelope;

        public GdalRasterLayer(string layerName, string imageFilename)
        {
            LayerName = layerName;
            string asc = Path.GetTempFileName();
            try
            {
                Run("gdal_translate", "-q -b 1 -of AAIGrid \"" + imageFilename + "\" \"" + asc + "\"");
                var lines = File.ReadAllLines(asc);
                var header = lines.TakeWhile(l => char.IsLetter(l.TrimStart()[0])).Select(l => l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                    .ToDictionary(p => p[0].ToLowerInvariant(), p => double.Parse(p[1], CultureInfo.InvariantCulture));
                int ncols = (int)header["ncols"], nrows = (int)header["nrows"];
                GSD = header.ContainsKey("cellsize") ? header["cellsize"] : header["dx"];
                noData = header.ContainsKey("nodata_value") ? header["nodata_value"] : double.NaN;
                double x0 = header.ContainsKey("xllcorner") ? header["xllcorner"] : header["xllcenter"] - GSD / 2;
                double y0 = header.ContainsKey("yllcorner") ? header["yllcorner"] : header["yllcenter"] - GSD / 2;
                envelope = new Envelope(x0, x0 + ncols * GSD, y0, y0 + nrows * GSD);
                values = new double[nrows, ncols];
                var data = lines.Skip(header.Count).SelectMany(l => l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
                for (int r = 0; r < nrows; r++)
                    for (int c = 0; c < ncols; c++)
                        values[r, c] = double.Parse(data[r * ncols + c], CultureInfo.InvariantCulture);
                Proj4Projection = Run("gdalsrsinfo", "-o proj4 \"" + imageFilename + "\"").Trim().Trim('\'');
            }
            finally
            {
                foreach (var f in Directory.GetFiles(Path.GetDirectoryName(asc), Path.GetFileName(asc) + "*")) File.Delete(f);
                File.Delete(asc);
            }
        }

        public double GSD { get; private set; }

        public override Envelope Envelope { get { return envelope; } }

        public override void Render(Graphics g, Map map)
        {
            var valid = values.Cast<double>().Where(v => v != noData).ToList();
            if (valid.Count == 0) return;
            double min = valid.Min(), range = Math.Max(valid.Max() - min, double.Epsilon);
            for (int r = 0; r < values.GetLength(0); r++)
                for (int c = 0; c < values.GetLength(1); c++)
                {
                    if (values[r, c] == noData) continue;
                    var p1 = map.WorldToImage(new Coordinate(envelope.MinX + c * GSD, envelope.MaxY - r * GSD));
                    var p2 = map.WorldToImage(new Coordinate(envelope.MinX + (c + 1) * GSD, envelope.MaxY - (r + 1) * GSD));
                    int grey = (int)(255 * (values[r, c] - min) / range);
                    using (var brush = new SolidBrush(Color.FromArgb(grey, grey, grey)))
                        g.FillRectangle(brush, p1.X, p1.Y, Math.Max(p2.X - p1.X, 1), Math.Max(p2.Y - p1.Y, 1));
                }
        }

        public void ExecuteIntersectionQuery(IGeometry geometry, FeatureDataSet ds)
        {
            var p = geometry.Centroid;
            int c = (int)Math.Floor((p.X - envelope.MinX) / GSD), r = (int)Math.Floor((envelope.MaxY - p.Y) / GSD);
            if (r < 0 || c < 0 || r >= values.GetLength(0) || c >= values.GetLength(1) || values[r, c] == noData) return;
            var table = new FeatureDataTable();
            table.Columns.Add("X", typeof(double));
            table.Columns.Add("Y", typeof(double));
            table.Columns.Add("Value", typeof(double));
            var row = table.NewRow();
            row.ItemArray = new object[] { p.X, p.Y, values[r, c] };
            row.Geometry = geometry;
            table.AddRow(row);
            ds.Tables.Add(table);
        }

        public void ExecuteIntersectionQuery(Envelope box, FeatureDataSet ds)
        {
            ExecuteIntersectionQuery(new NetTopologySuite.Geometries.Point((box.MinX + box.MaxX) / 2, (box.MinY + box.MaxY) / 2), ds);
        }

        private static string Run(string program, string arguments)
        {
            var info = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0) throw new IOException(program + ": " + error);
                return output;
            }
        }
    }

    /// <summary>A raster layer as kept in a layer group: its extent, cell size, projection and queries are the inner layer's.</summary>
    public class GdalRasterLayerCachingProxy : Layer, ICanQueryLayer
    {
        public GdalRasterLayerCachingProxy(string layerName, string imageFilename)
        {
            LayerName = layerName;
            InnerLayer = new GdalRasterLayer(layerName, imageFilename);
            Proj4Projection = InnerLayer.Proj4Projection;
        }

        public GdalRasterLayer InnerLayer { get; private set; }
        public double GSD { get { return InnerLayer.GSD; } }
        public override Envelope Envelope { get { return InnerLayer.Envelope; } }
        /// <summary>
        /// Each render draws every cell again through the inner layer and keeps no image between
        /// calls, unlike SharpMap's caching proxy, which caches the rendered raster.
        /// </summary>
        public override void Render(Graphics g, Map map) { InnerLayer.Render(g, map); }
        public void ExecuteIntersectionQuery(IGeometry geometry, FeatureDataSet ds) { InnerLayer.ExecuteIntersectionQuery(geometry, ds); }
        public void ExecuteIntersectionQuery(Envelope box, FeatureDataSet ds) { InnerLayer.ExecuteIntersectionQuery(box, ds); }
    }
}
