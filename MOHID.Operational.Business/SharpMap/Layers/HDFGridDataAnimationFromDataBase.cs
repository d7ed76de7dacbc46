/*
 * Shows a time-animated raster for one model domain and parameter by keeping a small cache of
 * child grid layers, one per dataset, and enabling whichever dataset lies nearest the shared
 * display time. The dataset list comes from ModelledHDFFileHandler and is reloaded at most once
 * per ten minutes; the time-range properties, Envelope and SetLayerVisibility all read it through
 * updateDataSets. SetLayerVisibility must run after the display time changes, because Render draws
 * just the child that it left enabled. Render and SetLayerVisibility share one lock around the
 * child collection, and the constructor arguments round-trip through a '$'-joined string for
 * persistence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalviNor.GIS.LayerManager.Style;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using MOHID.Operational.Business;
using SharpMap;
using SharpMap.Base;
using CalviNor.GIS.LayerManager;
using GeoAPI.Geometries;
using OpenTK.Graphics;
using OpenTK.Platform;

namespace SharpMap.Layers
{
    public class HDFGridDataAnimationFromDataBase : LayerGroup, IDisposable, ITimeBasedAnimation, IStyledLayer, IPresistableLayer
    {
        public string ModelDomain { get; set; }
        public string ParameterName { get; set; }
        public string Mapping { get; set; }
        public int Slice { get; set; }
        public bool UseLatLon { get; set; }
        public string RootGroup { get; set; }
        public IGraphicsContext GraphicsContext { get; set; }
        public IWindowInfo WindowInfo { get; set; }

        /// <summary>
        /// Persisted form of the constructor arguments, built once in the constructor and exposed
        /// as ConstructorInfo.
        /// </summary>
        private readonly string _connectionInfo;

        /// <summary>
        /// Dataset list from the last refresh; null until updateDataSets first runs, so every
        /// reader calls that method before touching it.
        /// </summary>
        private IList<HDFDataSet> _hdfDataSets;

        private readonly object _lockObject = new object();
        /// <summary>
        /// One instance handed to every child grid layer this group creates, so all of them hold
        /// the same vertex buffer identifier object.
        /// </summary>
        private readonly SharedVertexBufferID _sharedVertexBufferID = new SharedVertexBufferID();

        /// <summary>
        /// Time of the last dataset reload; null forces a reload on the next call.
        /// </summary>
        private DateTime? lastUpDateTime = null;

        /// <summary>
        /// Cached extent; stays null while no datasets exist, so it is retried on each access until
        /// one is found.
        /// </summary>
        private Envelope _envelope = null;

        /// <summary>
        /// Style kept here so that child layers created later also get it, not just those present
        /// when it was set.
        /// </summary>
        private LayerStyle layerStyle;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="layerName"></param>
        /// <param name="modelDomain"></param>
        /// <param name="parameterName"></param>
        /// <param name="mapping"></param>
        /// <param name="slice"></param>
        /// <param name="useLatLon"></param>
        /// <param name="rootGroup"></param>
        public HDFGridDataAnimationFromDataBase(string layerName, string modelDomain, string parameterName, string mapping, int slice, bool useLatLon, string rootGroup)
            : base(layerName)
        {
            LayerName = layerName;
            ModelDomain = modelDomain;
            ParameterName = parameterName;
            Mapping = mapping;
            Slice = slice;
            UseLatLon = useLatLon;
            RootGroup = rootGroup;

            // Fields are joined with '$' in the order RebuildFromInfo reads them, e.g. domain "D",
            // parameter "P", mapping "M", slice 3, useLatLon true and root "R" give
            // "D$P$M$3$True$R"; a value containing '$' would shift the tokens on rebuild.
            _connectionInfo = modelDomain + "$" + parameterName + "$" + mapping + "$" + slice + "$" + useLatLon + "$" + rootGroup;
        }

        /// <summary>
        /// Update the HDFDataSets
        /// </summary>
        private void updateDataSets()
        {
            // Reloads when nothing was loaded yet or the last load is more than ten minutes old: a
            // call five minutes after a load reuses the list, one eleven minutes after reloads it.
            if (lastUpDateTime == null || lastUpDateTime < DateTime.Now.AddMinutes(-10))
            {
                Console.WriteLine("Updating Datasets");
                _hdfDataSets = ModelledHDFFileHandler.GetDataSetsByModelDomainAndParameter(ModelDomain, ParameterName);
                lastUpDateTime = DateTime.Now;
            }
        }

        public override void Render(System.Drawing.Graphics g, SharpMap.Map map)
        {
            lock (_lockObject)
            {
                // SetLayerVisibility leaves at most one child enabled; SingleOrDefault would throw
                // if two were, and nothing is drawn when none is, e.g. when no dataset is close
                // enough to the display time.
                var layer = Layers.SingleOrDefault(x => x.Enabled);
                layer?.Render(g, map);
            }
        }


        #region ITimeBasedAnimation Members

        public DateTime? MinInstant
        {
            get
            {
                updateDataSets();
                // Takes the instant of the first dataset in the handler's order, so it is the
                // earliest instant only if that list is sorted by time; MaxInstant likewise takes
                // the last one.
                return _hdfDataSets.Count > 0 ? _hdfDataSets.Select(x => x.DataSetInstant).First() : (DateTime?)null;
            }
        }

        public DateTime? MaxInstant
        {
            get
            {
                updateDataSets();
                return _hdfDataSets.Count > 0 ? _hdfDataSets.Select(x => x.DataSetInstant).Last() : (DateTime?)null;
            }
        }

        public IList<DateTime> Instants
        {
            get
            {
                updateDataSets();
                return _hdfDataSets.Select(x => x.DataSetInstant).ToList();
            }
            set
            {
                // The time axis comes from the database listing, so callers cannot replace it.
                throw new InvalidOperationException("Not possible to change instants");
            }
        }

        public void SetLayerVisibility()
        {
            //update the hdfDataSets
            updateDataSets();

            lock (_lockObject)
            {
                //Set all layers to invisible
                foreach (var layer in Layers)
                {
                    // Everything is disabled first so that, after this call, the one enabled child
                    // is the one for the chosen dataset, or there is none.
                    layer.Enabled = false;
                }

                //find the nearest dataset configuration

                HDFDataSet nearestDataSet = null;

                var timeSpan = TimeSpan.MaxValue;

                foreach (var hdfDataSet in _hdfDataSets)
                {
                    var diffTimeSpan = hdfDataSet.DataSetInstant - DateTimeManager.Instance.DisplayTime;

                    // Datasets farther than MaxOffsetFromDisplayTime in either direction are
                    // skipped; among the rest the smallest absolute gap wins, and on a tie the
                    // earlier one in the list is kept because the comparison is strict. Example:
                    // display time 12:00 and max offset 1 h with datasets at 11:30, 12:20 and
                    // 13:30 give gaps of 30 min, 20 min and 90 min, so 12:20 is chosen.
                    if (diffTimeSpan.Duration() <= DateTimeManager.Instance.MaxOffsetFromDisplayTime)
                    {
                        if (nearestDataSet == null)
                        {
                            nearestDataSet = hdfDataSet;
                            timeSpan = diffTimeSpan.Duration();
                        }
                        else if ((hdfDataSet.DataSetInstant - DateTimeManager.Instance.DisplayTime).Duration() < timeSpan)
                        {
                            nearestDataSet = hdfDataSet;
                            timeSpan = (nearestDataSet.DataSetInstant - DateTimeManager.Instance.DisplayTime).Duration();
                        }
                    }
                }

                if (nearestDataSet != null)
                {
                    //If there is no layer from that dataset add it.
                    var gridLayer = Layers.SingleOrDefault(x => x.LayerName == Convert.ToString(nearestDataSet.ID)) as FastGridDataLayer;

                    if (gridLayer == null)
                    {
                        // If loading fails, the exception is discarded and all children stay
                        // disabled, so Render draws nothing for this display time.
                        try
                        {
                            // The HDF file is opened just for the extraction and closed by the
                            // using block; the child layer keeps the extracted grid data.
                            using (var gridBasedHdfFile = HDFFileHandler.LoadGridBasedHDFFile(nearestDataSet.HDFFile.Path, this.RootGroup, this.UseLatLon))
                            {
                                var gridData = gridBasedHdfFile.GetGridData(nearestDataSet.FullDataSetPath, Mapping, Slice);

                                gridData.Instant = nearestDataSet.DataSetInstant;

                                // New children take the shared vertex buffer ID and the current
                                // style so they match the ones already cached.
                                var layer = new FastGridDataLayer(Convert.ToString(nearestDataSet.ID), gridData) { SharedVertexBufferId = this._sharedVertexBufferID, LayerStyle = layerStyle };
                                layer.GraphicsContext = this.GraphicsContext;
                                layer.WindowInfo = this.WindowInfo;

                                //If we have more than 10 layers remove one of the old ones
                                if (Layers.Count > 10)
                                {
                                    // Children are appended, so First is the earliest one still
                                    // cached; removal happens before the add, so the group holds
                                    // at most eleven children afterwards.
                                    var layerToRemove = Layers.First() as FastGridDataLayer;
                                    Layers.Remove(layerToRemove);
                                    layerToRemove?.Dispose();
                                }

                                layer.Enabled = true;
                                Layers.Add(layer);
                            }
                        }
                        catch (Exception exception)
                        {

                        }
                    }
                    else
                    {
                        //First make sure it is enabled
                        gridLayer.Enabled = true;
                    }
                }
            }

        }

        #endregion

        #region IDisposable Members

        public bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Clean up all the resouces.

                    /* Code to cleanup managed resources */
                    foreach (var layer in Layers)
                    {
                        // Each child is cast to FastGridDataLayer and disposed before the
                        // collection is cleared; when called from the finalizer (disposing false)
                        // the children are left alone and just the flag is set.
                        var layerToDispose = (FastGridDataLayer)layer;
                        layerToDispose.Dispose();
                    }
                    Layers.Clear();
                }
            }
            disposed = true;
        }





        #endregion

        /// <summary>
        /// Passes false so child layers are not touched from the finalizer.
        /// </summary>
        ~HDFGridDataAnimationFromDataBase()
        {
            Dispose(false);
        }

        #region ILayer Members

        public override Envelope Envelope
        {
            get
            {
                if (_envelope == null)
                {
                    updateDataSets();
                    if (_hdfDataSets.Count > 0)
                    {
                        // The extent of the first dataset's grid is used for the whole animation
                        // and cached, so later datasets are not consulted.
                        using (var gridBasedHdfFile = HDFFileHandler.LoadGridBasedHDFFile(_hdfDataSets[0].HDFFile.Path, RootGroup, UseLatLon))
                            _envelope = gridBasedHdfFile.GetGridData(_hdfDataSets[0].FullDataSetPath, Mapping, Slice).Grid.Envelope;
                    }
                }
                return _envelope;
            }
        }

        #endregion

        #region IStyledLayer Members

        public LayerStyle LayerStyle
        {
            get
            {
                return layerStyle;
            }
            // Setting the style pushes it to every child already loaded, casting each to
            // FastGridDataLayer.
            set //Set style must be called to update all styles
            {
                layerStyle = value;
                foreach (var layer in Layers)
                {
                    var gridLayer = (FastGridDataLayer)layer;
                    gridLayer.LayerStyle = value;
                }
            }
        }

        #endregion

        #region IPresistableLayer Members

        public string ConstructorInfo => _connectionInfo;

        /// <summary>
        /// Inverse of ConstructorInfo: tokens are read by position, slice through Convert.ToInt32
        /// and the flag through Convert.ToBoolean, which accepts the "True"/"False" text produced
        /// when the string was built.
        /// </summary>
        public static HDFGridDataAnimationFromDataBase RebuildFromInfo(string layerName, string info)
        {
            var tokens = info.Split('$');
            return new HDFGridDataAnimationFromDataBase(layerName, tokens[0], tokens[1], tokens[2],
                                                               Convert.ToInt32(tokens[3]), Convert.ToBoolean(tokens[4]), tokens[5]);
        }

        #endregion
    }
}
