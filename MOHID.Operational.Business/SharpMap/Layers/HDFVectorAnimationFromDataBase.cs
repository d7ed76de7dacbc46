/*
 * Shows a time-animated vector field for one model domain by pairing an X-component and a
 * Y-component parameter and keeping a small cache of child vector layers, one per X dataset. Both
 * dataset lists come from ModelledHDFFileHandler and are reloaded together at most once per ten
 * minutes through updateDataSets; the time axis offered to the animation is taken from the X list
 * alone. SetLayerVisibility picks the X and Y datasets nearest the shared display time
 * independently, builds or re-enables one child from the pair and disables the rest, so Render,
 * which holds the same lock, draws just that child. The constructor arguments round-trip through a
 * '$'-joined string for persistence.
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
    public class HDFVectorAnimationFromDataBase : LayerGroup, IDisposable, ITimeBasedAnimation, IStyledLayer, IPresistableLayer
    {
        public double MinValue { get; set; } = 0;

        public double MaxValue { get; set; } = 0;

        public string ModelDomain { get; set; }

        public string ParameterNameX { get; set; }

        public string ParameterNameY { get; set; }

        public string Mapping { get; set; }

        public int Slice { get; set; }

        public bool UseLatLon { get; set; }

        public string RootGroup { get; set; }

        public IGraphicsContext GraphicsContext { get; set; }

        public IWindowInfo WindowInfo { get; set; }

        /// <summary>
        /// Persisted form of the constructor arguments, seven '$'-separated fields.
        /// </summary>
        private readonly string _connectionInfo;

        /// <summary>
        /// The X and Y lists are filled by the same refresh; both are null until updateDataSets
        /// first runs.
        /// </summary>
        private IList<HDFDataSet> _hdfDataSetsX;
        private IList<HDFDataSet> _hdfDataSetsY;

        private readonly object _lockObject = new object();

        /// <summary>
        /// Time of the last reload of both lists; null forces a reload on the next call.
        /// </summary>
        private DateTime? lastUpDateTime = null;

        /// <summary>
        /// Kept here so children created later get the current style too.
        /// </summary>
        private LayerStyle layerStyle;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="layerName"></param>
        /// <param name="modelDomain"></param>
        /// <param name="parameterX"></param>
        /// <param name="parameterY"></param>
        /// <param name="mapping"></param>
        /// <param name="slice"></param>
        /// <param name="useLatLon"></param>
        /// <param name="rootGroup"></param>
        public HDFVectorAnimationFromDataBase(string layerName, string modelDomain, string parameterX, string parameterY, string mapping, int slice, bool useLatLon, string rootGroup)
            : base(layerName)
        {
            LayerName = layerName;
            MinValue = 0;
            MaxValue = 0;
            ModelDomain = modelDomain;
            ParameterNameX = parameterX;
            ParameterNameY = parameterY;
            Mapping = mapping;
            Slice = slice;
            UseLatLon = useLatLon;
            RootGroup = rootGroup;

            // Order matches RebuildFromInfo: domain, X parameter, Y parameter, mapping, slice,
            // useLatLon, root group, e.g. "D$U$V$M$0$False$R"; a '$' inside any value would shift
            // the tokens on rebuild.
            _connectionInfo = modelDomain + "$" + ParameterNameX + "$" + ParameterNameY + "$" + mapping + "$" + slice + "$" + useLatLon + "$" + rootGroup;
        }

        /// <summary>
        /// Update the HDFDataSets
        /// </summary>
        private void updateDataSets()
        {
            // Reloads both lists when none was loaded yet or the last load is over ten minutes
            // old: a call eleven minutes after the last load reloads, one after nine minutes
            // reuses the lists.
            if (lastUpDateTime == null || lastUpDateTime < DateTime.Now.AddMinutes(-10))
            {
                _hdfDataSetsX = ModelledHDFFileHandler.GetDataSetsByModelDomainAndParameter(ModelDomain, ParameterNameX);
                _hdfDataSetsY = ModelledHDFFileHandler.GetDataSetsByModelDomainAndParameter(ModelDomain, ParameterNameY);
                lastUpDateTime = DateTime.Now;
            }
        }

        public override void Render(System.Drawing.Graphics g, SharpMap.Map map)
        {
            lock (_lockObject)
            {
                // SetLayerVisibility leaves at most one child enabled, which keeps SingleOrDefault
                // from throwing; none is enabled when no matching pair was found or loading
                // failed.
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
                // Min, max and the instant list are read from the X datasets alone, in the order
                // the handler returned them; the Y datasets do not affect the time axis.
                return _hdfDataSetsX.Count > 0 ? _hdfDataSetsX.Select(x => x.DataSetInstant).First() : (DateTime?)null;
            }
        }

        public DateTime? MaxInstant
        {
            get
            {
                updateDataSets();
                return _hdfDataSetsX.Count > 0 ? _hdfDataSetsX.Select(x => x.DataSetInstant).Last() : (DateTime?)null;
            }
        }

        public IList<DateTime> Instants
        {
            get
            {
                updateDataSets();
                return _hdfDataSetsX.Select(x => x.DataSetInstant).ToList();
            }
            set
            {
                // The time axis comes from the database listing, so it cannot be assigned.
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
                    // Disabling all children first leaves at most the chosen pair's child enabled
                    // when the method ends.
                    layer.Enabled = false;
                }

                //find the nearest dataset configuration

                HDFDataSet nearestDataSetXSet = null;

                var timeSpan = TimeSpan.MaxValue;

                foreach (var hdfDataSet in _hdfDataSetsX)
                {
                    var hdfDataSetX = hdfDataSet;

                    var diffTimeSpan = hdfDataSetX.DataSetInstant - DateTimeManager.Instance.DisplayTime;

                    // Gaps beyond MaxOffsetFromDisplayTime are skipped, the smallest absolute gap
                    // wins and ties keep the earlier entry. Example: display time 06:00 and max
                    // offset 30 min with X datasets at 05:45 and 06:10 give gaps of 15 and 10 min,
                    // so 06:10 is chosen.
                    if (diffTimeSpan.Duration() <= DateTimeManager.Instance.MaxOffsetFromDisplayTime)
                    {
                        if (nearestDataSetXSet == null)
                        {
                            nearestDataSetXSet = hdfDataSetX;
                            timeSpan = diffTimeSpan.Duration();
                        }
                        else if ((hdfDataSetX.DataSetInstant - DateTimeManager.Instance.DisplayTime).Duration() < timeSpan)
                        {
                            nearestDataSetXSet = hdfDataSetX;
                            timeSpan = (nearestDataSetXSet.DataSetInstant - DateTimeManager.Instance.DisplayTime).Duration();
                        }
                    }
                }


                // Now for the Y parameter
                HDFDataSet nearestDataSetYSet = null;

                // The running minimum is reset so the Y search is not bounded by the X result; the
                // two choices are independent and can land on different instants when the lists
                // differ.
                timeSpan = TimeSpan.MaxValue;

                foreach (var hdfDataSet in _hdfDataSetsY)
                {
                    var hdfDataSetX = hdfDataSet;

                    var diffTimeSpan = hdfDataSetX.DataSetInstant - DateTimeManager.Instance.DisplayTime;

                    if (diffTimeSpan.Duration() <= DateTimeManager.Instance.MaxOffsetFromDisplayTime)
                    {
                        if (nearestDataSetYSet == null)
                        {
                            nearestDataSetYSet = hdfDataSetX;
                            timeSpan = diffTimeSpan.Duration();
                        }
                        else if ((hdfDataSetX.DataSetInstant - DateTimeManager.Instance.DisplayTime).Duration() < timeSpan)
                        {
                            nearestDataSetYSet = hdfDataSetX;
                            timeSpan = (nearestDataSetYSet.DataSetInstant - DateTimeManager.Instance.DisplayTime).Duration();
                        }
                    }
                }

            
                // A layer is built or enabled just when both components have a dataset within the
                // offset; if either is missing, all children stay disabled.
                if (nearestDataSetXSet != null && nearestDataSetYSet != null)
                {
                    //If there is no layer from that dataset add it.
                    var vectorLayerX = Layers.SingleOrDefault(x => (x.LayerName == Convert.ToString(nearestDataSetXSet.ID))) as FastGridVectorFieldLayer;

                    if (vectorLayerX == null)
                    {
                        // If reading or building fails, the exception is discarded and no child is
                        // enabled for this display time.
                        try
                        {
                            // The file opened is the X dataset's; the Y dataset's path is passed
                            // to GetVectorField on that same file.
                            using (var gridBasedHdfFile = HDFFileHandler.LoadGridBasedHDFFile(nearestDataSetXSet.HDFFile.Path, this.RootGroup, this.UseLatLon))
                            {
                                var vectorField = gridBasedHdfFile.GetVectorField(nearestDataSetXSet.FullDataSetPath, nearestDataSetYSet.FullDataSetPath, Mapping, Slice);

                                // The field carries the X dataset's instant, matching the child's
                                // name and the X-based time axis.
                                vectorField.Instant = nearestDataSetXSet.DataSetInstant;

                                // The child is named by the X dataset ID, which is the key the
                                // lookup above searches for.
                                var layer = new FastGridVectorFieldLayer(Convert.ToString(nearestDataSetXSet.ID), vectorField) { LayerStyle = this.layerStyle };
                                layer.GraphicsContext = this.GraphicsContext;
                                layer.WindowInfo = this.WindowInfo;

                                //If we have more than 10 layers remove the oldest one
                                if (Layers.Count > 10)
                                {
                                    // Children are appended, so First is the earliest one still
                                    // cached; removal precedes the add, so at most eleven children
                                    // remain afterwards.
                                    var layerToRemove = Layers.First() as FastGridVectorFieldLayer;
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
                        vectorLayerX.Enabled = true;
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
                        // Each child is cast to FastGridVectorFieldLayer and disposed before the
                        // collection is cleared; the finalizer path (disposing false) skips this
                        // and only sets the flag.
                        var layerToDispose = (FastGridVectorFieldLayer)layer;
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
        ~HDFVectorAnimationFromDataBase()
        {
            Dispose(false);
        }

        #region ILayer Members

        /// <summary>
        /// Not cached: the extent is that of the earliest cached child, and null until
        /// SetLayerVisibility has loaded at least one.
        /// </summary>
        public override Envelope Envelope => Layers.Count > 0 ? Layers.First().Envelope : null;

        #endregion

        #region IStyledLayer Members

        public LayerStyle LayerStyle
        {
            get
            {
                return layerStyle;
            }
            // Pushes the style to every loaded child; children created later take it from
            // layerStyle when they are built.
            set //Set style must be called to update all styles
            {
                this.layerStyle = value;
                foreach (var layer in Layers)
                {
                    var vectorLayer = (FastGridVectorFieldLayer)layer;
                    vectorLayer.LayerStyle = value;
                }
            }
        }

        #endregion

        #region IPresistableLayer Members

        public string ConstructorInfo => _connectionInfo;

        /// <summary>
        /// Reads the seven tokens by position, slice through Convert.ToInt32 and the flag through
        /// Convert.ToBoolean, which accepts the "True"/"False" text written by the constructor.
        /// </summary>
        public static HDFVectorAnimationFromDataBase RebuildFromInfo(string layerName, string info)
        {
            var tokens = info.Split('$');
            return new HDFVectorAnimationFromDataBase(layerName, tokens[0], tokens[1], tokens[2], tokens[3],
                                                               Convert.ToInt32(tokens[4]), Convert.ToBoolean(tokens[5]), tokens[6]);
        }

        #endregion
    }
}
