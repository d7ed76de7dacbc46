using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using CalviNor.GIS.LayerManager.Style;
using CalviNor.Shared.Domain;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using SharpMap.Data;
using SharpMap.Data.Providers;

namespace CalviNor.GIS.LayerManager
{
    /// <summary>
    /// Reads shapefile columns and features, and writes the flood analysis of a simulation.
    /// </summary>
    public static class ShapefileHandler
    {
        /// <summary>
        /// The dBase columns of a shapefile, with the range of the numeric ones (0 to 0 for the others).
        /// </summary>
        public static IList<FeatureColumn> GetShapefileFeatureColumns(string fileName)
        {
            var table = readAll(fileName);
            return table.Columns.Cast<DataColumn>().Skip(1).Select(c =>
            {
                var values = table.Rows.Cast<DataRow>().Select(r => r[c]).Where(v => v is IConvertible && !(v is string) && !(v is DateTime) && !(v is bool)).Select(Convert.ToDouble).ToList();
                return new FeatureColumn(c.ColumnName, values.Count > 0 ? values.Min() : 0, values.Count > 0 ? values.Max() : 0);
            }).ToList();
        }

        /// <summary>
        /// The distinct values of a column, as text, in the order they first appear.
        /// </summary>
        public static IList<string> GetShapeFileDistinctColumnValues(string fileName, string columnName)
        {
            return readAll(fileName).Rows.Cast<DataRow>().Select(r => Convert.ToString(r[columnName])).Distinct().ToList();
        }

        /// <summary>
        /// The features of a shapefile as named geometries, named by a column.
        /// </summary>
        public static IEnumerable<NamedGeometry> ExtractNamedGeometryListFromShapeFileColumn(string fileName, string columnName)
        {
            return readAll(fileName).Rows.Cast<FeatureDataRow>().Select(r => new NamedGeometry(Convert.ToString(r[columnName]), r.Geometry)).ToList();
        }

        /// <summary>
        /// The flood analysis of a simulation. A cell is flooded where its maximum water column reaches
        /// minWaterColumn (and, with polygons, lies inside them when polygonSelect or outside them otherwise); groups
        /// of fewer than minAdjacentCells side-adjacent flooded cells are dropped. The processed grids keep the values
        /// of the flooded cells only: the water column, the water level (the DTM terrain level plus the water column,
        /// less RefWaterLevel; a MOHID Water DTM holds depths), the velocity and the flood risk (those whose input file
        /// is given). The flooded cells are written as polygons to outputShapeFile with their values.
        /// </summary>
        public static void ProcessFloodRisk(string dtmFile, string outputShapeFile, string waterColumnFile, string velocityFile, string floodRiskFile,
            double minWaterColumn, int minAdjacentCells, double RefWaterLevel, string waterColumnFileProcessed, string waterLevelFileProcessed,
            string velocityFileProcessed, string floodRiskFileProcessed, IGeometryCollection polygons, bool polygonSelect, bool IsMOHIDLandSimulation,
            IProgress<Tuple<int, string>> progressIndicator)
        {
            progressIndicator.Report(new Tuple<int, string>(40, "Reading grids..."));
            var dtm = new GridData(dtmFile);
            var waterColumn = new GridData(waterColumnFile);
            var velocity = string.IsNullOrEmpty(velocityFile) ? null : new GridData(velocityFile);
            var risk = string.IsNullOrEmpty(floodRiskFile) ? null : new GridData(floodRiskFile);
            var grid = dtm.Grid;
            int iub = grid.IUB, jub = grid.JUB;

            progressIndicator.Report(new Tuple<int, string>(50, "Finding flooded cells..."));
            var flooded = new bool[iub, jub];
            for (int i = 0; i < iub; i++)
                for (int j = 0; j < jub; j++)
                {
                    flooded[i, j] = waterColumn.Mapping[i, j] && waterColumn.Values[i, j] >= minWaterColumn;
                    if (flooded[i, j] && polygons != null && polygons.Count > 0)
                        flooded[i, j] = polygons.Geometries.Any(p => p.Contains(new Point(grid.GetCenter(i, j)))) == polygonSelect;
                }

            progressIndicator.Report(new Tuple<int, string>(60, "Removing small flooded areas..."));
            var seen = new bool[iub, jub];
            for (int i = 0; i < iub; i++)
                for (int j = 0; j < jub; j++)
                {
                    if (!flooded[i, j] || seen[i, j]) continue;
                    var group = new List<Tuple<int, int>>();
                    var stack = new Stack<Tuple<int, int>>();
                    stack.Push(Tuple.Create(i, j));
                    seen[i, j] = true;
                    while (stack.Count > 0)
                    {
                        var c = stack.Pop();
                        group.Add(c);
                        foreach (var n in new[] { Tuple.Create(c.Item1 + 1, c.Item2), Tuple.Create(c.Item1 - 1, c.Item2), Tuple.Create(c.Item1, c.Item2 + 1), Tuple.Create(c.Item1, c.Item2 - 1) })
                            if (n.Item1 >= 0 && n.Item1 < iub && n.Item2 >= 0 && n.Item2 < jub && flooded[n.Item1, n.Item2] && !seen[n.Item1, n.Item2])
                            {
                                seen[n.Item1, n.Item2] = true;
                                stack.Push(n);
                            }
                    }
                    if (group.Count < minAdjacentCells)
                        foreach (var c in group) flooded[c.Item1, c.Item2] = false;
                }

            progressIndicator.Report(new Tuple<int, string>(80, "Writing processed grids..."));
            Func<int, int, double> level = (i, j) => (IsMOHIDLandSimulation ? dtm.Values[i, j] : -dtm.Values[i, j]) + waterColumn.Values[i, j] - RefWaterLevel;
            writeFlooded(waterColumn, flooded, waterColumnFileProcessed, (i, j) => waterColumn.Values[i, j]);
            writeFlooded(waterColumn, flooded, waterLevelFileProcessed, level);
            if (velocity != null) writeFlooded(velocity, flooded, velocityFileProcessed, (i, j) => velocity.Values[i, j]);
            if (risk != null) writeFlooded(risk, flooded, floodRiskFileProcessed, (i, j) => risk.Values[i, j]);

            progressIndicator.Report(new Tuple<int, string>(90, "Writing shapefile..."));
            var cells = new List<IGeometry>();
            var header = new DbaseFileHeader();
            header.AddColumn("WaterCol", 'N', 18, 6);
            header.AddColumn("WaterLev", 'N', 18, 6);
            header.AddColumn("Velocity", 'N', 18, 6);
            header.AddColumn("FloodRisk", 'N', 18, 6);
            var records = new List<object[]>();
            for (int j = 0; j < jub; j++)
                for (int i = 0; i < iub; i++)
                    if (flooded[i, j])
                    {
                        cells.Add(grid.GetPolygon(i, j));
                        records.Add(new object[] { waterColumn.Values[i, j], level(i, j), velocity == null ? 0 : velocity.Values[i, j], risk == null ? 0 : risk.Values[i, j] });
                    }
            string basePath = Path.Combine(Path.GetDirectoryName(outputShapeFile), Path.GetFileNameWithoutExtension(outputShapeFile));
            new ShapefileWriter(GeometryFactory.Default).Write(basePath, GeometryFactory.Default.CreateGeometryCollection(cells.ToArray()));
            header.NumRecords = records.Count;
            var dbf = new DbaseFileWriter(basePath + ".dbf");
            dbf.Write(header);
            foreach (var r in records) dbf.Write(r);
            dbf.Close();
            progressIndicator.Report(new Tuple<int, string>(100, "Done"));
        }

        private static void writeFlooded(GridData source, bool[,] flooded, string fileName, Func<int, int, double> value)
        {
            if (string.IsNullOrEmpty(fileName)) return;
            var result = new GridData(source.Grid) { FillValue = source.FillValue };
            for (int i = 0; i < source.Grid.IUB; i++)
                for (int j = 0; j < source.Grid.JUB; j++)
                {
                    result.Mapping[i, j] = flooded[i, j];
                    result.Values[i, j] = flooded[i, j] ? value(i, j) : source.FillValue;
                }
            result.SaveAs(fileName);
        }

        private static FeatureDataTable readAll(string fileName)
        {
            using (var shapeFile = new ShapeFile(fileName))
            {
                shapeFile.Open();
                var ds = new FeatureDataSet();
                shapeFile.ExecuteIntersectionQuery(shapeFile.GetExtents() ?? new Envelope(0, 0, 0, 0), ds);
                return (FeatureDataTable)ds.Tables[0];
            }
        }
    }
}
