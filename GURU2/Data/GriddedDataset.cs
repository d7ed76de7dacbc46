/*
 * Holds a stack of horizontal grid layers as one dataset, and lets callers step through it by time
 * or by altitude. Each factory builds its layers from one source, collects one altitude per layer,
 * and wraps each layer in a layer group (or adopts a given group). It then files every group into
 * a per-altitude bucket, names the dataset and finally calls UpdateIndices. Layers, LayerGroups,
 * LayerGroupsByAltitude and Altitudes share the same objects and must stay consistent with the
 * Index, AltitudeIndex and IndexByAltitude values stored on each group. The time-stepping methods
 * index LayerGroups directly, and the altitude-stepping methods index into the buckets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GURU2.Utilities;

namespace GURU2.Data {
    /// <summary>
    /// The same layer and group objects appear in several of the lists below, so membership changes
    /// must be mirrored in every list and followed by UpdateIndices.
    /// </summary>
    public class GriddedDataset : Dataset {
        public override List<List<string>> GetProducts(DatasetLayerGroup LayerGroup) {
            return LayerGroup.GetProducts();
        }
        /// <summary>
        /// Relies on Layers being sorted by start time, which UpdateIndices does. The factories
        /// call this while building the name, before UpdateIndices runs, so at that point it reads
        /// the first layer in build order. First throws on an empty list.
        /// </summary>
        public override DateTime GetStartTime() {
            return Layers.First().GetStartTime();
        }
        /// <summary>
        /// Takes the end time of the last layer by start time, so it presumes that layer also ends
        /// last.
        /// </summary>
        public override DateTime GetEndTime() {
            return Layers.Last().GetEndTime();
        }
        /// <summary>
        /// ID is a position in LayerGroups, which is time order after UpdateIndices, not a search
        /// by group Index; an out-of-range ID throws.
        /// </summary>
        public override DatasetLayerGroup GetLayerGroup(int ID) {
            return LayerGroups[ID];
        }
        /// <summary>
        /// Counts groups, not layers; a dataset from FromLayerGroup has one group that may hold
        /// many layers.
        /// </summary>
        public override int GetLayerCount() {
            return LayerGroups.Count;
        }
        /// <summary>
        /// Returns a new list typed to the base class, so adding or removing entries in it leaves
        /// LayerGroups untouched, though the group objects are shared.
        /// </summary>
        public override List<DatasetLayerGroup> GetAllLayerGroups() {
            List<DatasetLayerGroup> groups = new List<DatasetLayerGroup>();
            foreach (DataGridLayerGroup group in LayerGroups)
                groups.Add(group);
            return groups;
        }
        /// <summary>
        /// Moves to the bucket one altitude above the group's own AltitudeIndex, or returns false
        /// from the top bucket. Inside that bucket it takes position layer.Index, the group's
        /// overall time-order index, clamped to the last entry. It takes the last entry when
        /// IndexByAltitude is past the bucket's size. Example: upper bucket of 2, IndexByAltitude
        /// 1, Index 4 gives attempt 4, clamped to 1. LayerGroup must be a DataGridLayerGroup, or
        /// the as-cast yields null and the property reads throw.
        /// </summary>
        public override bool HasLayerUp(DatasetLayerGroup LayerGroup, out DatasetLayerGroup RequestedLayer) {
            DataGridLayerGroup layer = LayerGroup as DataGridLayerGroup;
            int aindex = Statistics.GetClosestIndex(Altitudes, layer.Altitude);
            int lindex = layer.AltitudeIndex;
            if (lindex >= LayerGroupsByAltitude.Count - 1) { RequestedLayer = null; return false; }

            List<DataGridLayerGroup> glistup = LayerGroupsByAltitude[lindex + 1];
            DataGridLayerGroup gup = null;
            if (layer.IndexByAltitude < glistup.Count) {
                int attempt = layer.Index;
                if (attempt >= glistup.Count) attempt = glistup.Count - 1;
                gup = LayerGroupsByAltitude[lindex + 1][attempt];
            } else {
                gup = LayerGroupsByAltitude[lindex + 1][LayerGroupsByAltitude[lindex + 1].Count - 1];
            }
            if (gup != null) {
                RequestedLayer = gup;
                return true;
            }

            RequestedLayer = null;
            return false;
        }

        /// <summary>
        /// Mirror of HasLayerUp, stepping to the bucket below and returning false from bucket 0.
        /// The same clamping picks the entry.
        /// </summary>
        public override bool HasLayerDown(DatasetLayerGroup LayerGroup, out DatasetLayerGroup RequestedLayer) {
            DataGridLayerGroup layer = LayerGroup as DataGridLayerGroup;
            int aindex = Statistics.GetClosestIndex(Altitudes, layer.Altitude);
            int lindex = layer.AltitudeIndex;
            if (lindex <= 0) { RequestedLayer = null; return false; }

            List<DataGridLayerGroup> glistup = LayerGroupsByAltitude[lindex - 1];
            DataGridLayerGroup gup = null;
            if (layer.IndexByAltitude < glistup.Count) {
                int attempt = layer.Index;
                if (attempt >= glistup.Count) attempt = glistup.Count - 1;
                gup = LayerGroupsByAltitude[lindex - 1][attempt];
            } else {
                gup = LayerGroupsByAltitude[lindex - 1][LayerGroupsByAltitude[lindex - 1].Count - 1];
            }
            if (gup != null) {
                RequestedLayer = gup;
                return true;
            }

            RequestedLayer = null;
            return false;
        }
        /// <summary>
        /// A null group starts from the first group in time order. Otherwise it steps to Index + 1,
        /// which assumes Index equals the group's position in LayerGroups as UpdateIndices sets it.
        /// Example: with 3 groups, Index 2 returns false and Index 1 returns LayerGroups[2].
        /// </summary>
        public override bool HasLayerNextByTime(DatasetLayerGroup LayerGroup, out DatasetLayerGroup RequestedLayer) {
            if (LayerGroup == null) {
                RequestedLayer = LayerGroups[0];
                return true;
            } else if (LayerGroup.Index == (LayerGroups.Count() - 1)) {
                RequestedLayer = null;
                return false;
            } else {
                RequestedLayer = LayerGroups[LayerGroup.Index + 1];
                return true;
            }
        }

        /// <summary>
        /// A null group starts from the last group. Index 0 returns false; any other Index returns
        /// the group just before it in LayerGroups.
        /// </summary>
        public override bool HasLayerPreviousByTime(DatasetLayerGroup LayerGroup, out DatasetLayerGroup RequestedLayer) {
            if (LayerGroup == null) {
                RequestedLayer = LayerGroups.Last();
                return true;
            } else if (LayerGroup.Index == 0) {
                RequestedLayer = null;
                return false;
            } else {
                RequestedLayer = LayerGroups[LayerGroup.Index - 1];
                return true;
            }
        }

        /// <summary>
        /// The bucket is chosen from Level via GetClosestIndex over Altitudes, not from the group's
        /// own AltitudeIndex. The step is taken using the group's IndexByAltitude within that
        /// bucket. False comes back when the bucket index is past the end or the group already sits
        /// at the bucket's last position. A null group yields the bucket's first entry.
        /// </summary>
        public override bool HasLayerNextByLevel(DatasetLayerGroup LayerGroup, double Level, out DatasetLayerGroup RequestedLayer) {
            int lindex = Statistics.GetClosestIndex(Altitudes, Level);
            if (LayerGroup != null) {
                DataGridLayerGroup layer = LayerGroup as DataGridLayerGroup;
                int gindex = layer.IndexByAltitude;

                if (lindex >= LayerGroupsByAltitude.Count || gindex == (LayerGroupsByAltitude[lindex].Count - 1)) {
                    RequestedLayer = null;
                    return false;
                } else {
                    DataGridLayerGroup r = LayerGroupsByAltitude[lindex][gindex + 1];
                    RequestedLayer = r;
                    return true;
                }
            } else {
                DataGridLayerGroup gnext = LayerGroupsByAltitude[lindex][0];
                RequestedLayer = gnext;
                return true;
            }
        }

        /// <summary>
        /// Same bucket choice from Level. IndexByAltitude 0 returns false, otherwise it returns the
        /// entry one position earlier. A null group yields the bucket's last entry.
        /// </summary>
        public override bool HasLayerPreviousByLevel(DatasetLayerGroup LayerGroup, double Level, out DatasetLayerGroup RequestedLayer) {
            int lindex = Statistics.GetClosestIndex(Altitudes, Level);
            if (LayerGroup != null) {
                DataGridLayerGroup layer = LayerGroup as DataGridLayerGroup;
                int gindex = layer.IndexByAltitude;

                if (gindex == 0) {
                    RequestedLayer = null;
                    return false;
                } else {
                    DataGridLayerGroup r = LayerGroupsByAltitude[lindex][gindex - 1];
                    RequestedLayer = r;
                    return true;
                }
            } else {
                DataGridLayerGroup gnext = LayerGroupsByAltitude[lindex].Last();
                RequestedLayer = gnext;
                return true;
            }
        }
        /// <summary>
        /// Bucket 0 matches Altitudes[0], so this is the lowest layer only when Altitudes is in
        /// ascending order. It throws when there are no buckets or bucket 0 is empty.
        /// </summary>
        public override DatasetLayerGroup GetLowestLayer() {
            return LayerGroupsByAltitude[0][0];
        }

        /// <summary>
        /// The last group of the last bucket, under the same ascending-altitude assumption.
        /// </summary>
        public override DatasetLayerGroup GetHighestLayer() {
            return LayerGroupsByAltitude.Last().Last();
        }

        /// <summary>
        /// Builds a one-layer dataset. Altitudes always gets exactly one entry here, so the null
        /// branch below is not reached from this method.
        /// </summary>
        public static GriddedDataset FromSingleLayer(DataSeries ds, DataGridLayer swp) {
            List<DataGridLayer> layers = new List<DataGridLayer>();
            layers.Add(swp);
            List<double> altitudes = new List<double>();
            altitudes.Add(swp.AltitudeMSL);

            if (altitudes.Count > 0) {
                GriddedDataset olddata = new GriddedDataset();
                olddata.Layers = layers;
                olddata.Altitudes = altitudes;

                List<DataGridLayerGroup> LayerGroups = new List<DataGridLayerGroup>();

                // Add the groups
                int count = 0;
                for (int i = 0; i < layers.Count; i++) {
                    List<DataGridLayer> ll = new List<DataGridLayer>();
                    ll.Add(layers[i]);
                    // The group's position counter comes from count. The Average over a
                    // one-element list is just that layer's AltitudeMSL.
                    LayerGroups.Add(new DataGridLayerGroup(ll, count++, Statistics.GetClosestIndex(altitudes, ll.Average(x => x.AltitudeMSL))));
                }
                olddata.LayerGroups = LayerGroups;
                olddata.LayerGroupsByAltitude = new List<List<DataGridLayerGroup>>();
                // Only the number of altitudes matters here; one empty bucket is created per
                // altitude, parallel to Altitudes.
                foreach (float q in altitudes) {
                    olddata.LayerGroupsByAltitude.Add(new List<DataGridLayerGroup>());
                }

                // IndexByAltitude is the group's position inside its bucket, assigned in the
                // current LayerGroups order, which is build order. UpdateIndices later re-sorts
                // LayerGroups but does not rebuild the buckets or these positions.
                foreach (DataGridLayerGroup g in olddata.LayerGroups) {
                    olddata.LayerGroupsByAltitude[g.AltitudeIndex].Add(g);
                    g.IndexByAltitude = olddata.LayerGroupsByAltitude[g.AltitudeIndex].Count - 1;
                }
                // Name is the start time formatted as date, a literal underscore and time,
                // followed by an underscore and the first layer's radar name.
                olddata.Name = $"{olddata.GetStartTime().ToString("yyyyMMdd'_'HHmmss")}_{layers[0].RadarInfo.Name}";

                // Must run last: it sorts by time and assigns the Index, LayerIndex and
                // AltitudeIndex values the navigation methods read.
                olddata.UpdateIndices();
                return olddata;
            } else return null;

        }

        /// <summary>
        /// Adopts an existing group as the dataset's single group, keeping all of its layers
        /// together. The passed group is changed in place: AltitudeIndex and IndexByAltitude here,
        /// and Index and LayerIndex in UpdateIndices.
        /// </summary>
        public static GriddedDataset FromLayerGroup(DataSeries ds, DataGridLayerGroup Sweep) {
            List<double> altitudes = new List<double>();
            altitudes.Add(Sweep.Altitude);
            if (Sweep != null) {
                GriddedDataset olddata = new GriddedDataset();
                // ToList makes a new list, but the layer objects are the group's own. Disposing
                // this dataset disposes layers that Sweep still holds.
                olddata.Layers = Sweep.Layers.ToList();
                olddata.Altitudes = altitudes;

                List<DataGridLayerGroup> LayerGroups = new List<DataGridLayerGroup>();
                LayerGroups.Add(Sweep);
                // Set before bucketing because the loop below files the group by this index.
                Sweep.AltitudeIndex = Statistics.GetClosestIndex(altitudes, Sweep.Altitude);
                olddata.LayerGroups = LayerGroups;
                olddata.LayerGroupsByAltitude = new List<List<DataGridLayerGroup>>();
                foreach (float q in altitudes) {
                    olddata.LayerGroupsByAltitude.Add(new List<DataGridLayerGroup>());
                }

                foreach (DataGridLayerGroup g in olddata.LayerGroups) {
                    olddata.LayerGroupsByAltitude[g.AltitudeIndex].Add(g);
                    g.IndexByAltitude = olddata.LayerGroupsByAltitude[g.AltitudeIndex].Count - 1;
                }
                olddata.Name = $"{olddata.GetStartTime().ToString("yyyyMMdd'_'HHmmss")}_{Sweep.Layers[0].RadarInfo.Name}";

                olddata.UpdateIndices();
                return olddata;
            } else return null;
        }

        /// <summary>
        /// Create a new data cube from a single Barnes result
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="BarnesData"></param>
        /// <returns></returns>
        public static GriddedDataset FromBarnesResults(DataSeries ds, CUDA.Tasks.Barnes BarnesData) {
            // Each Z level i of the Barnes result becomes one layer. NumLayerGroups is threaded by
            // ref through every layer call, and its final value is not read here.
            int NumLayerGroups = 0;
            List<DataGridLayer> layers = new List<DataGridLayer>();
            for (int i = 0; i < BarnesData.ZLayers; i++)
                layers.Add(ProjectedSquareGrid.FromBarnesResults(ds, BarnesData, i, ref NumLayerGroups));

            // Altitudes follow Z order. The list is empty, and null is returned, only when ZLayers
            // is 0.
            List<double> altitudes = layers.Select(x => x.AltitudeMSL).ToList();
            if (altitudes.Count > 0) {
                GriddedDataset olddata = new GriddedDataset();
                olddata.Layers = layers;
                olddata.Altitudes = altitudes;
                
                List<DataGridLayerGroup> LayerGroups = new List<DataGridLayerGroup>();
                
                // Add the groups
                int count = 0;
                for (int i = 0; i < layers.Count; i++) {
                    List<DataGridLayer> ll = new List<DataGridLayer>();
                    ll.Add(layers[i]);
                    LayerGroups.Add(new DataGridLayerGroup(ll, count++, Statistics.GetClosestIndex(altitudes, ll.Average(x => x.AltitudeMSL))));
                }
                olddata.LayerGroups = LayerGroups;
                olddata.LayerGroupsByAltitude = new List<List<DataGridLayerGroup>>();
                foreach (float q in altitudes) {
                    olddata.LayerGroupsByAltitude.Add(new List<DataGridLayerGroup>());
                }

                foreach (DataGridLayerGroup g in olddata.LayerGroups) {
                    olddata.LayerGroupsByAltitude[g.AltitudeIndex].Add(g);
                    g.IndexByAltitude = olddata.LayerGroupsByAltitude[g.AltitudeIndex].Count - 1;
                }
                olddata.Name = $"{olddata.GetStartTime().ToString("yyyyMMdd'_'HHmmss")}_{layers[0].RadarInfo.Name}";

                olddata.UpdateIndices();
                return olddata;
            } else return null;
        }

        /// <summary>
        /// Builds one dual-Doppler layer per Z level of BarnesA, combining it with BarnesB at the
        /// same level. The as-cast gives null for any returned layer of another type.
        /// </summary>
        public static GriddedDataset FromDualDopplerResults(DataSeries ds, CUDA.Tasks.Barnes BarnesA, CUDA.Tasks.Barnes BarnesB) {
            int NumLayerGroups = 0;
            List<DualDopplerGridLayer> layers = new List<DualDopplerGridLayer>();
            for (int i = 0; i < BarnesA.ZLayers; i++)
                layers.Add(DualDopplerGridLayer.FromBarnesResults(ds, BarnesA, BarnesB, i, ref NumLayerGroups) as DualDopplerGridLayer);

            // Wind magic happens here
            List<double> densities = layers.Select(x => StandardAtmosphere.GetDensity(x.AltitudeMSL)).ToList();
            // Densities line up with layers by position. Vertical velocity is integrated over the
            // stack in list order before the 3D wind products are computed, and this order of the
            // two calls is kept.
            DualDopplerGridLayer.IntegrateVerticalVelocityUpward(layers, densities);
            DualDopplerGridLayer.Calculate3DWindProducts(layers);
            // Upcasts to the base layer type so the shared assembly steps below can use it.
            List<DataGridLayer> interim = layers.Select(x => x as DataGridLayer).ToList();

            List<double> altitudes = interim.Select(x => x.AltitudeMSL).ToList();
            if (altitudes.Count > 0) {
                GriddedDataset datacube = new GriddedDataset();
                datacube.Layers = interim;
                datacube.Altitudes = altitudes;
                
                List<DataGridLayerGroup> LayerGroups = new List<DataGridLayerGroup>();

                // Add the groups
                int count = 0;
                for (int i = 0; i < interim.Count; i++) {
                    List<DataGridLayer> ll = new List<DataGridLayer>();
                    ll.Add(interim[i]);
                    LayerGroups.Add(new DataGridLayerGroup(ll, count++, Statistics.GetClosestIndex(altitudes, ll.Average(x => x.AltitudeMSL))));
                }
                datacube.LayerGroups = LayerGroups;
                datacube.LayerGroupsByAltitude = new List<List<DataGridLayerGroup>>();
                foreach (float q in altitudes) {
                    datacube.LayerGroupsByAltitude.Add(new List<DataGridLayerGroup>());
                }

                foreach(DataGridLayerGroup g in datacube.LayerGroups) {
                    datacube.LayerGroupsByAltitude[g.AltitudeIndex].Add(g);
                    g.IndexByAltitude = datacube.LayerGroupsByAltitude[g.AltitudeIndex].Count - 1;
                }
                // Uses the first layer in build order for the radar name.
                datacube.Name = $"{datacube.GetStartTime().ToString("yyyyMMdd'_'HHmmss")}_{interim[0].RadarInfo.Name}";

                datacube.UpdateIndices();
                return datacube;
            } else return null;
        }

        /// <summary>
        /// Reads one layer per vertical level from the MDV master header. The projection is taken
        /// from the first field header only.
        /// </summary>
        public static GriddedDataset FromMDVFile(DataSeries ds, DataSources.DataFile df) {
            int NumLayerGroups = 0;
            DataSources.MDVFile mdv = new DataSources.MDVFile(df);
            List<DataGridLayer> layers = new List<DataGridLayer>();
            for (int i = 0; i < mdv.MasterHeader.max_nz; i++) {                
                // Only the Lambert tangential projection adds a layer. Any other type leaves
                // layers empty, so the method returns null.
                switch(mdv.FieldHeaders[0].proj_type) {
                    case (int)DataSources.MDVFile.Projection_types.PROJ_LAMBERT_TANGENTIAL:
                        layers.Add(TangentialGridLayer.FromMDVFile(ds, df, mdv, i, ref NumLayerGroups));
                        break;
                }
                
            }

            List<double> altitudes = layers.Select(x => x.AltitudeMSL).ToList();
            if (altitudes.Count > 0) {
                GriddedDataset olddata = new GriddedDataset();
                olddata.Layers = layers;
                olddata.Altitudes = altitudes;
                
                List<DataGridLayerGroup> LayerGroups = new List<DataGridLayerGroup>();
                
                // Add the groups
                int count = 0;
                for (int i = 0; i < layers.Count; i++) {
                    List<DataGridLayer> ll = new List<DataGridLayer>();
                    ll.Add(layers[i]);
                    LayerGroups.Add(new DataGridLayerGroup(ll, count++, Statistics.GetClosestIndex(altitudes, ll.Average(x => x.AltitudeMSL))));
                }
                olddata.LayerGroups = LayerGroups;
                olddata.LayerGroupsByAltitude = new List<List<DataGridLayerGroup>>();
                foreach (float q in altitudes) {
                    olddata.LayerGroupsByAltitude.Add(new List<DataGridLayerGroup>());
                }

                foreach (DataGridLayerGroup g in olddata.LayerGroups) {
                    olddata.LayerGroupsByAltitude[g.AltitudeIndex].Add(g);
                    g.IndexByAltitude = olddata.LayerGroupsByAltitude[g.AltitudeIndex].Count - 1;
                }
                olddata.Name = $"{olddata.GetStartTime().ToString("yyyyMMdd'_'HHmmss")}_{layers[0].RadarInfo.Name}";

                olddata.UpdateIndices();
                return olddata;
            } else return null;
        }

        public static GriddedDataset FromGURUGridFile(DataSeries ds, DataSources.DataFile df) {
            int NumLayerGroups = 0;
            DataSources.GURUGridFile grid = new DataSources.GURUGridFile(df);
            List<DataGridLayer> layers = new List<DataGridLayer>();

            // Loops over the grid's third dimension, one layer per level.
            for (int i = 0; i < grid.Dimensions[2]; i++) {
                // Grid types other than the two cases add no layer, which leads to a null return.
                switch(grid.GridType) {
                    case GridType.ConformalDualDopplerGrid:
                        layers.Add(DualDopplerGridLayer.FromGURUGridFile(ds, df, grid, i, ref NumLayerGroups));
                        break;
                    case GridType.ConformalGrid:
                        layers.Add(ProjectedSquareGrid.FromGURUGridFile(ds, df, grid, i, ref NumLayerGroups));
                        break;
                }
            }
            
            List<double> altitudes = layers.Select(x => x.AltitudeMSL).ToList();
            if (altitudes.Count > 0) {
                GriddedDataset olddata = new GriddedDataset();
                olddata.Layers = layers;
                olddata.Altitudes = altitudes;

                List<DataGridLayerGroup> LayerGroups = new List<DataGridLayerGroup>();

                // Add the groups
                int count = 0;
                for (int i = 0; i < layers.Count; i++) {
                    List<DataGridLayer> ll = new List<DataGridLayer>();
                    ll.Add(layers[i]);
                    LayerGroups.Add(new DataGridLayerGroup(ll, count++, Statistics.GetClosestIndex(altitudes, ll.Average(x => x.AltitudeMSL))));
                }
                olddata.LayerGroups = LayerGroups;
                olddata.LayerGroupsByAltitude = new List<List<DataGridLayerGroup>>();
                foreach (float q in altitudes) {
                    olddata.LayerGroupsByAltitude.Add(new List<DataGridLayerGroup>());
                }

                foreach (DataGridLayerGroup g in olddata.LayerGroups) {
                    olddata.LayerGroupsByAltitude[g.AltitudeIndex].Add(g);
                    g.IndexByAltitude = olddata.LayerGroupsByAltitude[g.AltitudeIndex].Count - 1;
                }
                olddata.Name = $"{olddata.GetStartTime().ToString("yyyyMMdd'_'HHmmss")}_{layers[0].RadarInfo.Name}";

                olddata.UpdateIndices();
                return olddata;
            } else return null;
        }

        /// <summary>
        /// Re-establishes time order after construction. It sorts Layers by start time and
        /// LayerGroups by their first layer's start time. OrderBy is stable, so equal times keep
        /// build order.
        /// </summary>
        public void UpdateIndices() {
            Layers = Layers.OrderBy(x => x.GetStartTime().Ticks).ToList();
            // A group with no layers would throw here, since Layers[0] is read.
            LayerGroups = LayerGroups.OrderBy(x => x.Layers[0].GetStartTime().Ticks).ToList();            
            for (int i = 0; i < Layers.Count; i++) {
                Layers[i].Index = i;
            }
            // Index and LayerIndex both become the group's time-order position. HasLayerNextByTime
            // and HasLayerPreviousByTime depend on Index matching the position in LayerGroups.
            // Example: groups built with start times later then earlier swap, so the earlier one
            // gets 0.
            for (int i = 0; i < LayerGroups.Count; i++) {
                LayerGroups[i].Index = i;
                LayerGroups[i].LayerIndex = i;
            }
            // AltitudeIndex is recomputed from each group's Altitude. The bucket lists and
            // IndexByAltitude are left as built.
            foreach(DataGridLayerGroup g in LayerGroups) {
                g.AltitudeIndex = Statistics.GetClosestIndex(Altitudes, g.Altitude);
            }
        }

        /// <summary>
        /// Returns the live Altitudes list, not a copy, so changes by the caller affect bucket
        /// lookup.
        /// </summary>
        public override List<double> GetSlices() {
            return Altitudes;
        }

        public override double GetSliceEquality() {
            return 100;
        }
        
        /// <summary>
        /// Get the layers at a particular slice
        /// Altitudes must be ordered!
        /// </summary>
        /// <param name="Index">Index of the altitude to retrieve</param>
        /// <returns>A list of layer groups at that altitude</returns>
        public override List<DatasetLayerGroup> GetSliceLayerGroups(int Index) {
            // An index past the end returns null; a negative index throws. A new list is returned
            // each call.
            if (Index >= LayerGroupsByAltitude.Count) return null;
            return LayerGroupsByAltitude[Index].Select(x => x as DatasetLayerGroup).ToList();
        }
        
        /// <summary>
        /// One altitude per layer in build order; the bucket lists are parallel to it.
        /// </summary>
        public List<double> Altitudes = new List<double>();
        /// <summary>
        /// Owned by this dataset: Dispose disposes every layer in it.
        /// </summary>
        public List<DataGridLayer> Layers = new List<DataGridLayer>();
        /// <summary>
        /// Time-ordered after UpdateIndices; time navigation indexes it directly.
        /// </summary>
        public List<DataGridLayerGroup> LayerGroups = new List<DataGridLayerGroup>();
        /// <summary>
        /// One bucket per entry of Altitudes, each holding the groups filed to that altitude.
        /// </summary>
        public List<List<DataGridLayerGroup>> LayerGroupsByAltitude = new List<List<DataGridLayerGroup>>();

        #region IDisposable Support
        /// <summary>
        /// The disposed flag makes repeat calls do nothing. handle is released only on an explicit
        /// Dispose, while layers are disposed and all lists cleared either way. After this,
        /// navigation and GetStartTime fail on the empty lists, and the memory totals become 0.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (!disposed) {
                if (disposing) {
                    handle.Dispose();
                }
                foreach (DataGridLayer g in Layers)
                    g.Dispose();
                Layers.Clear();
                LayerGroups.Clear();
                LayerGroupsByAltitude.Clear();
                disposed = true;
            }
        }

        /// <summary>
        /// The finalizer body is empty, so cleanup happens only through Dispose.
        /// </summary>
        ~GriddedDataset() {
        }

        /// <summary>
        /// Suppressing finalization after Dispose(true) keeps the garbage collector from queueing
        /// the empty finalizer.
        /// </summary>
        public override void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Returns false unconditionally for gridded datasets, as do the two RHI checks below.
        /// </summary>
        public override bool CanExportMsg31() {
            return false;
        }

        public override bool CanExtractRHI() {
            return false;
        }

        public override bool CanExtractTrackedRHI() {
            return false;
        }
        /// <summary>
        /// Sums each layer's own total. The three methods below split the same sum into texture,
        /// geometry and data parts.
        /// </summary>
        public override long GetMemoryUsageBytes() {
            return Layers.Sum(x => x.GetTotalMemoryUsageBytes());
        }

        public override long GetTextureMemoryUsageBytes() {
            return Layers.Sum(x => x.GetTextureMemoryUsageBytes());
        }

        public override long GetGeometryMemoryUsageBytes() {
            return Layers.Sum(x => x.GetGeometryMemoryUsageBytes());
        }

        public override long GetDataMemoryUsageBytes() {
            return Layers.Sum(x => x.GetDataMemoryUsageBytes());
        }
    }
}
