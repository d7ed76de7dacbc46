/*
 * Declares the abstract grouping of dataset layers, which subclasses implement to list products
 * per layer, find the layer that serves a product, and report a start time and slice.
 */
using Gavaghan.Geodesy;
using System;
using System.Collections.Generic;

namespace GURU2.Data
{
    public abstract class DatasetLayerGroup
    {
        /// <summary>
        /// All three index fields stay -1 until they are assigned.
        /// </summary>
        public int Index = -1;
        public int LayerIndex = -1;
        public int IndexWithinLayer = -1;

        public LayerGroupType Type = LayerGroupType.Unknown;
        public GlobalCoordinates MarkerLocation;

        public bool Marked = false;

        public abstract List<List<String>> GetProducts();
        public abstract List<List<String>> GetRGBProducts();
        public abstract List<List<String>> GetNonDataProducts();
        public abstract List<String> GetAllProducts();
        public abstract List<DatasetLayer> GetAllLayers();
        public abstract DatasetLayer GetLayer(String Product);
        public abstract DateTime GetStartTime();
        public abstract double GetSlice();
        public abstract String SelectUniqueProduct();
    }
}
