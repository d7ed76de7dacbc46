using System;
using System.Collections.Generic;
using System.Linq;
using CalviNor.Utils;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// Results on a grid: 2D data sets [i, j] and 3D data sets [i, j, k] with layer k = 1 at the
    /// bottom; /Grid holds the grid corners and the mapping data sets.
    /// </summary>
    public class GridBasedHDFFile : HDFFile
    {
        public Grid Grid { get; set; }
        public bool Is3D { get; set; }
        public int NumberOfLayers { get; set; }

        /// <summary>
        /// A grid read as longitude and latitude whose corners fall outside those ranges is
        /// projected, so it is marked Cartesian.
        /// </summary>
        public void CheckLatLon(HDFReader reader)
        {
            if (Grid.Coord_tip == 4 && (Grid.ConnectionX.Cast<double>().Any(x => Math.Abs(x) > 360) || Grid.ConnectionY.Cast<double>().Any(y => Math.Abs(y) > 90)))
                Grid.Coord_tip = 5;
        }

        /// <summary>
        /// The values of a 2D data set, or of layer slice (1-based) of a 3D one, mapped by the
        /// /Grid mapping data set (2D, or the same layer of a 3D one).
        /// </summary>
        public GridData GetGridData(string dataSetPath, string mappingElement, int slice = 1)
        {
            GridData gridData = new GridData(Grid);
            Array values = ReadArray(dataSetPath);
            Array mapping = ReadArray("/Grid/" + mappingElement);
            for (int i = 0; i < Grid.IUB; i++)
                for (int j = 0; j < Grid.JUB; j++)
                {
                    gridData.Values[i, j] = At(values, i, j, slice);
                    gridData.Mapping[i, j] = At(mapping, i, j, slice) != 0;
                }
            gridData.Instant = Instant(dataSetPath);
            return gridData;
        }

        public GridData3D GetGridData3D(string dataSetPath, string mappingElement3D)
        {
            Array values = ReadArray(dataSetPath);
            Array mapping = ReadArray("/Grid/" + mappingElement3D);
            GridData3D gridData = new GridData3D(Grid, values.GetLength(2));
            for (int i = 0; i < Grid.IUB; i++)
                for (int j = 0; j < Grid.JUB; j++)
                    for (int k = 0; k < gridData.KUB; k++)
                    {
                        gridData.Values[i, j, k] = (double)values.GetValue(i, j, k);
                        gridData.Mapping[i, j, k] = k < mapping.GetLength(2) && (double)mapping.GetValue(i, j, k) != 0;
                    }
            gridData.Instant = Instant(dataSetPath);
            return gridData;
        }

        public GridVectorField GetVectorField(string xDataSetPath, string yDataSetPath, string mappingElement, int slice)
        {
            return new GridVectorField(Grid, GetGridData(xDataSetPath, mappingElement, slice), GetGridData(yDataSetPath, mappingElement, slice))
            {
                Instant = Instant(xDataSetPath)
            };
        }

        private static double At(Array values, int i, int j, int slice)
        {
            return values.Rank == 2 ? (double)values.GetValue(i, j) : (double)values.GetValue(i, j, Math.Min(slice, values.GetLength(2)) - 1);
        }

        private DateTime? Instant(string dataSetPath)
        {
            HDFDataSet dataSet = HDFDataSets.FirstOrDefault(d => d.FullDataSetPath == dataSetPath);
            return dataSet == null ? (DateTime?)null : dataSet.DataSetInstant;
        }
    }

    /// <summary>
    /// Results on a drainage network: per reach (and per node) values.
    /// </summary>
    public class NetworkBasedHDFFile : HDFFile
    {
        public Network Network { get; set; }

        /// <summary>
        /// The node values of the first data set (when given) and the reach values of the second.
        /// </summary>
        public NetworkData GetNetworkData(string nodeDataSetPath, string reachDataSetPath)
        {
            NetworkData data = new NetworkData { Network = Network };
            if (nodeDataSetPath != null) data.NodeValues = ReadArray(nodeDataSetPath).Cast<double>().ToList();
            if (reachDataSetPath != null) data.ReachValues = ReadArray(reachDataSetPath).Cast<double>().ToList();
            HDFDataSet dataSet = HDFDataSets.FirstOrDefault(d => d.FullDataSetPath == reachDataSetPath);
            if (dataSet != null) data.Instant = dataSet.DataSetInstant;
            return data;
        }
    }

    /// <summary>
    /// Results of particle tracking: per particle values, with the positions in the Longitude and
    /// Latitude (or X Pos and Y Pos) data sets beside each property.
    /// </summary>
    public class ParticleBasedHDFFile : HDFFile
    {
        /// <summary>
        /// One point per particle: X and Y its position, Z the value of the data set.
        /// </summary>
        public IList<IPoint> GetParticles(string dataSetPath, string parameterName, bool useLatLon)
        {
            double[] x = ReadArray(dataSetPath.Replace(parameterName, useLatLon ? "Longitude" : "X Pos")).Cast<double>().ToArray();
            double[] y = ReadArray(dataSetPath.Replace(parameterName, useLatLon ? "Latitude" : "Y Pos")).Cast<double>().ToArray();
            double[] z = ReadArray(dataSetPath).Cast<double>().ToArray();
            return z.Select((value, i) => (IPoint)new Point(x[i], y[i], value)).ToList();
        }
    }

    /// <summary>
    /// Results per polygon.
    /// </summary>
    public class PolygonBasedHDFFile : HDFFile
    {
    }
}
