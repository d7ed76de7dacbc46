namespace CalviNor.Shared.Business
{
    using CalviNor.Shared.Domain;
    using GeoAPI.Geometries;
    using NetTopologySuite.Densify;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    public static partial class HDFFileHandler
    {
        /// <summary>
        /// The top and the bottom of the 3D results under the line (densified to the grid spacing
        /// divided by densifyFactor), from the first VerticalZ of the file: the top face and the bottom
        /// face of the lowest mapped layer of each cell crossed. With depths (bottoms above tops in
        /// value) the shallowest top and the deepest bottom, else the highest top and the lowest bottom.
        /// </summary>
        public static void GetLineTopAndBottomValues(string fileName, bool isGeographic, IGeometry line, int densifyFactor, out double top, out double bottom)
        {
            var tops = new List<double>();
            var bottoms = new List<double>();
            using (var hdfFile = LoadGridBasedHDFFile(fileName, "/Results", isGeographic))
            {
                GridData3D verticalZ = hdfFile.GetGridData3D("/Grid/VerticalZ/Vertical_00001", "WaterPoints3D");
                foreach (Coordinate c in densifyLine(hdfFile.Grid, line, densifyFactor).Coordinates)
                {
                    GridPoint gp = hdfFile.Grid.GetGridPoint(c);
                    int kBottom = gp == null ? -1 : Enumerable.Range(0, verticalZ.KUB - 1).Where(k => verticalZ.Mapping[gp.I, gp.J, k]).DefaultIfEmpty(-1).First();
                    if (kBottom < 0) continue;
                    tops.Add(verticalZ.Values[gp.I, gp.J, verticalZ.KUB - 1]);
                    bottoms.Add(verticalZ.Values[gp.I, gp.J, kBottom]);
                }
            }
            bool depths = bottoms.Sum() > tops.Sum();
            top = tops.Count == 0 ? 0 : depths ? tops.Min() : tops.Max();
            bottom = bottoms.Count == 0 ? 0 : depths ? bottoms.Max() : bottoms.Min();
        }

        /// <summary>
        /// Writes fileName, a 2D results file holding the vertical sections along the line (densified as
        /// in GetLineTopAndBottomValues; config gives the depth range and the layers), one per instant:
        /// parameterName from colorFileName and, from arrowsFileName, the arrows of arrowParameter as its
        /// X component (the horizontal velocity along the line) and its Y component (the vertical
        /// velocity: W for a U component, else Z). An empty file name is left out. Without a line the sections are
        /// cut along the grid axis of config (cells StartI..EndI or StartJ..EndJ, layers StartK..EndK), the arrows
        /// being the velocity along that axis.
        /// </summary>
        public static void CreateVerticalFile(string fileName, VerticalCutConfiguration config, string colorFileName, string parameterName,
            string arrowsFileName, string arrowParameter, IGeometry line, IProgress<Tuple<int, string>> progress, CancellationToken ct)
        {
            var sections = new Dictionary<Parameter, IList<GridData>>();
            if (!string.IsNullOrEmpty(colorFileName))
                sections.Add(ParameterManager.Instance.GetByName(parameterName), verticalSections(colorFileName, config, line, parameterName, progress, ct));

            if (!string.IsNullOrEmpty(arrowsFileName))
            {
                string nameX, nameY;
                ParameterManager.Instance.TranslateXYNames(arrowParameter, out nameX, out nameY);
                string nameZ = nameX.Substring(0, nameX.Length - 1) + (nameX.EndsWith("U") ? "W" : "Z");
                IList<GridData> u = verticalSections(arrowsFileName, config, line, line == null && config.CutDirection == VerticalCutConfiguration.VerticalCutDirections.AxisY ? nameY : nameX, progress, ct);
                if (line != null)
                {
                    IList<GridData> v = verticalSections(arrowsFileName, config, line, nameY, progress, ct);
                    IList<Coordinate> c;
                    using (var hdfFile = LoadGridBasedHDFFile(arrowsFileName, "/Results", config.Geographic))
                        c = densifyLine(hdfFile.Grid, line, config.DensifyFactor).Coordinates;
                    for (int n = 0; n < u.Count; n++)
                        for (int col = 0; col < u[n].Grid.JUB; col++)
                        {
                            double dx = c[col + 1].X - c[col].X, dy = c[col + 1].Y - c[col].Y, length = Math.Sqrt(dx * dx + dy * dy);
                            for (int row = 0; row < u[n].Grid.IUB; row++)
                                if (u[n].Mapping[row, col])
                                    u[n].Values[row, col] = (u[n].Values[row, col] * dx + v[n].Values[row, col] * dy) / length;
                        }
                }
                sections.Add(ParameterManager.Instance.GetByName(nameX), u);
                sections.Add(ParameterManager.Instance.GetByName(nameY), verticalSections(arrowsFileName, config, line, nameZ, progress, ct));
            }

            if (!ct.IsCancellationRequested)
                WriteGridBasedHDFFile(fileName, sections, new Dictionary<Parameter, IList<GridData3D>>());
        }

        private static IList<GridData> verticalSections(string hdfFileName, VerticalCutConfiguration config, IGeometry line, string parameterName, IProgress<Tuple<int, string>> progress, CancellationToken ct)
        {
            var sections = new List<GridData>();
            using (var hdfFile = LoadGridBasedHDFFile(hdfFileName, "/Results", config.Geographic))
            {
                GridData dtm = hdfFile.GetGridData("/Grid/Bathymetry", "WaterPoints3D");
                IGeometry cut = line == null ? null : densifyLine(hdfFile.Grid, line, config.DensifyFactor);
                var dataSets = hdfFile.HDFDataSets.Where(x => x.Parameter.Name == parameterName && x.Rank == 3).ToList();
                foreach (HDFDataSet dataSet in dataSets)
                {
                    if (ct.IsCancellationRequested) break;
                    GridData3D verticalZ = hdfFile.GetGridData3D("/Grid/VerticalZ/Vertical_" + dataSet.DataSetIndex.ToString("00000"), "WaterPoints3D");
                    GridData3D data = hdfFile.GetGridData3D(dataSet.FullDataSetPath, "WaterPoints3D");
                    GridData section = cut == null ? GridDataFactory.ExtractVerticalGridDataAlongGridAxis(config, dtm, verticalZ, data)
                        : GridDataFactory.ExtractVerticalGridDataAlongLine(cut, config, dtm, verticalZ, data);
                    section.Instant = dataSet.DataSetInstant;
                    sections.Add(section);
                    progress.Report(new Tuple<int, string>(100 * sections.Count / dataSets.Count, "Vertical cut of " + parameterName));
                }
            }
            return sections;
        }

        private static IGeometry densifyLine(Grid grid, IGeometry line, int densifyFactor)
        {
            return Densifier.Densify(line, grid.MinGridSpacing / Math.Max(1, densifyFactor));
        }
    }
}
