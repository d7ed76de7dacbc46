// Part of the MohidEngine stand-in: the result files of a run, holding the initial state the module files give, since
// the stand-in computes nothing. Each HDF output named in Nomfich.dat (a value ending in .hdf; the engine adds the 5)
// is written on the grid of IN_BATIM (none without a grid there): the corners, the bathymetry, the water points
// (cells deeper than the initial level) in 2D and in the layers of the DOMAIN file, the vertical faces of equal layers
// from the bottom to the surface, the START and END instants, and the results: the water level at INITIAL_ELEVATION_VALUE of
// IN_DAD3D and velocities of 0 for the hydrodynamic output (OUT_DESF), each property at its DEFAULTVALUE of DISPQUAL
// for the water properties output (EUL_HDF). A MOHID Land run (RUNOFF_DATA) writes in ROOT_SRT, on the mapped cells,
// MaxWaterColumn.dat, the largest water column of the run: INITIAL_WATER_COLUMN of the RunOff file (0 when missing),
// VelocityAtMaxWaterColumn.dat, the velocity of the water held at rest (0), and MaxFloodRisk.dat, the largest flood
// risk of the run: the water column times its velocity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HDF5DotNet;
using MohidFiles;

namespace MohidEngine
{
    internal static class Results
    {
        public static void Write(Dictionary<string, string> nomfich, DateTime start, DateTime end)
        {
            string bathymetryFile;
            if (!nomfich.TryGetValue("IN_BATIM", out bathymetryFile) || !File.Exists(bathymetryFile) || !File.ReadAllText(bathymetryFile).Contains("ILB_IUB")) return;
            var grid = new GridDataFile(bathymetryFile);
            if (nomfich.ContainsKey("RUNOFF_DATA") && nomfich.ContainsKey("ROOT_SRT"))
            {
                double column = Value(nomfich["RUNOFF_DATA"], "INITIAL_WATER_COLUMN", 0), velocity = 0;
                string folder = nomfich["ROOT_SRT"].TrimEnd('\\', '/');
                grid.Write(Path.Combine(folder, "MaxWaterColumn.dat"), (i, j) => grid.Mapped(i, j) ? column : grid.Fill);
                grid.Write(Path.Combine(folder, "VelocityAtMaxWaterColumn.dat"), (i, j) => grid.Mapped(i, j) ? velocity : grid.Fill);
                grid.Write(Path.Combine(folder, "MaxFloodRisk.dat"), (i, j) => grid.Mapped(i, j) ? column * velocity : grid.Fill);
            }
            if (nomfich.Values.Any(v => v.EndsWith(".hdf", StringComparison.OrdinalIgnoreCase)))
                WriteHdf(nomfich, grid, start, end);
        }

        /// <summary>Apart from Write, so that the HDF5 library is loaded only for a run with HDF outputs.</summary>
        private static void WriteHdf(Dictionary<string, string> nomfich, GridDataFile grid, DateTime start, DateTime end)
        {

            string domain;
            int layers = nomfich.TryGetValue("DOMAIN", out domain) && File.Exists(domain)
                ? Math.Max(1, File.ReadAllLines(domain).Select(l => l.Split(':')).Where(p => p.Length == 2 && p[0].Trim() == "LAYERS").Sum(p => (int)GridDataFile.Number(p[1])))
                : 1;
            string hydrodynamic;
            double level = nomfich.TryGetValue("IN_DAD3D", out hydrodynamic) ? Value(hydrodynamic, "INITIAL_ELEVATION_VALUE", 0) : 0;
            int iub = grid.IUB, jub = grid.JUB;
            Func<int, int, bool> water = (i, j) => grid.Mapped(i, j) && grid.Values[i, j] > -level;
            Func<Func<int, int, int, object>, int, Array> field = (value, k) =>
            {
                var a = k == 0 ? (Array)new double[iub, jub] : new double[iub, jub, k];
                for (int i = 0; i < iub; i++)
                    for (int j = 0; j < jub; j++)
                        for (int l = 0; l < Math.Max(k, 1); l++)
                            if (k == 0) a.SetValue(Convert.ToDouble(value(i, j, l)), i, j); else a.SetValue(Convert.ToDouble(value(i, j, l)), i, j, l);
                return a;
            };

            foreach (var output in nomfich.Where(n => n.Value.EndsWith(".hdf", StringComparison.OrdinalIgnoreCase)))
            {
                var results = new Dictionary<string, Array>();
                if (output.Key == "OUT_DESF")
                {
                    results["water level"] = field((i, j, k) => water(i, j) ? level : 0, 0);
                    foreach (string velocity in new[] { "velocity U", "velocity V", "velocity W" })
                        results[velocity] = field((i, j, k) => 0, layers);
                }
                string properties;
                if (output.Key == "EUL_HDF" && nomfich.TryGetValue("DISPQUAL", out properties) && File.Exists(properties))
                {
                    string name = null;
                    foreach (var p in File.ReadAllLines(properties).Select(l => l.Split(':')).Where(p => p.Length == 2))
                        if (p[0].Trim() == "NAME") name = p[1].Trim();
                        else if (p[0].Trim() == "DEFAULTVALUE" && name != null) results[name] = field((i, j, k) => GridDataFile.Number(p[1]), layers);
                }

                var file = H5F.create(output.Value + "5", H5F.CreateMode.ACC_TRUNC);
                foreach (string group in new[] { "/Grid", "/Grid/VerticalZ", "/Time", "/Results" }.Concat(results.Keys.Select(r => "/Results/" + r)))
                    H5G.close(H5G.create(file, group));
                var connectionX = new double[iub + 1, jub + 1];
                var connectionY = new double[iub + 1, jub + 1];
                for (int i = 0; i <= iub; i++)
                    for (int j = 0; j <= jub; j++)
                    {
                        connectionX[i, j] = grid.Origin[0] + grid.XX[j];
                        connectionY[i, j] = grid.Origin[1] + grid.YY[i];
                    }
                DataSet(file, "/Grid/ConnectionX", connectionX);
                DataSet(file, "/Grid/ConnectionY", connectionY);
                DataSet(file, "/Grid/Longitude", connectionX);
                DataSet(file, "/Grid/Latitude", connectionY);
                DataSet(file, "/Grid/Bathymetry", grid.Values);
                DataSet(file, "/Grid/WaterPoints2D", Array.ConvertAll(field((i, j, k) => water(i, j) ? 1 : 0, 0).Cast<double>().ToArray(), v => (int)v), iub, jub);
                DataSet(file, "/Grid/WaterPoints3D", Array.ConvertAll(field((i, j, k) => water(i, j) ? 1 : 0, layers).Cast<double>().ToArray(), v => (int)v), iub, jub, layers);
                var instants = new[] { start, end };
                for (int n = 0; n < instants.Length; n++)
                {
                    string index = "_" + (n + 1).ToString("00000");
                    var t = instants[n];
                    DataSet(file, "/Time/Time" + index, new float[] { t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second });
                    DataSet(file, "/Grid/VerticalZ/Vertical" + index, field((i, j, k) => water(i, j) ? grid.Values[i, j] - k * (grid.Values[i, j] + level) / layers : 0, layers + 1));
                    foreach (var result in results)
                        DataSet(file, "/Results/" + result.Key + "/" + result.Key + index, result.Value);
                }
                H5F.close(file);
            }
        }

        /// <summary>The number of a keyword of a module file, or the default.</summary>
        private static double Value(string file, string keyword, double missing)
        {
            string value;
            return File.Exists(file) && GridDataFile.Keywords(File.ReadAllLines(file).Where(l => !l.TrimStart().StartsWith("!"))).TryGetValue(keyword, out value) && value.Length > 0
                ? GridDataFile.Number(value.Split(' ')[0]) : missing;
        }

        private static void DataSet(H5FileId file, string path, Array values, params int[] shape)
        {
            long[] dims = shape.Length > 0 ? shape.Select(d => (long)d).ToArray() : Enumerable.Range(0, values.Rank).Select(r => (long)values.GetLength(r)).ToArray();
            var type = values is int[] ? H5T.H5Type.NATIVE_INT : values is float[] ? H5T.H5Type.NATIVE_FLOAT : H5T.H5Type.NATIVE_DOUBLE;
            var space = H5S.create_simple(dims.Length, dims);
            var link = H5P.create(H5P.PropertyListClass.LINK_CREATE);
            var create = H5P.create(H5P.PropertyListClass.DATASET_CREATE);
            var access = H5P.create(H5P.PropertyListClass.DATASET_ACCESS);
            var dataSet = H5D.create(file, path, type, space, link, create, access);
            H5D.write(dataSet, new H5DataTypeId(type), new H5Array<object>(values));
            H5D.close(dataSet);
            H5P.close(link);
            H5P.close(create);
            H5P.close(access);
            H5S.close(space);
        }
    }
}
