/*
 * Lets the user pick a grid (DTM) layer, copies its file to a new path, loads the copy as a layer
 * and removes depressions from that copy by raising or lowering them, one at a time or in an
 * automatic loop. kryptonButton2_Click makes the copy and sets newDTMLayer, which the zoom, raise,
 * lower and automatic handlers all need. Each edit ends in updateDepressions, whose background
 * worker recomputes drainage directions and depressions, then draws each depression's area and a
 * center-to-exit line into geoTempLayer. On completion the list is rebound, largest first. The two
 * flags allow one recount at a time, and closing the window saves the edited copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.LicenseManager;
using CalviNor.Shared.DAL.DataImporter;
using CalviNor.Shared.Domain;
using CalviNor.Shared.Business;
using CalviNor.Utils;
using DotSpatial.Projections;
using NetTopologySuite.Geometries;
using SharpMap.Data;
using SharpMap.Data.Providers;
using SharpMap.Layers;
using GeometryTransform = DotSpatial.Projections.GeometryTransform;

namespace MOHID.Studio.UI.Tools {
    public partial class DlgRemoveDepressions : GenericMapToolWindow {
        #region Properties
        #region Length of DTM elements
        /// <summary>
        /// Re-parsed from kryptonTextBox1 on every read, so each raise or lower uses whatever the
        /// box holds at that moment. The Load handler puts 0.0001 in it.
        /// </summary>
        private double minSlope {
            get {
                return NumberConverter.ConvertToDouble(kryptonTextBox1.Text);
            }
       
        }
        #endregion

        #region Length of DTM elements
        /// <summary>
        /// Used only when kryptonCheckBox1MinElevation is checked; otherwise the lower calls pass
        /// the fixed value -99999999 instead. The Load handler puts 0 in it.
        /// </summary>
        private double minElevation {
            get {
                return NumberConverter.ConvertToDouble(kryptonTextBoxMinElevation.Text);
            }

        }
        #endregion
        #endregion


        /// <summary>
        /// Returns the resource message when the layer manager has no FastGridDataLayer, and an
        /// empty string when at least one exists.
        /// </summary>
        public override string ValidateWindow() {
            if (LayerManager.GetLayerByType(typeof (FastGridDataLayer)).Count == 0)
                return Studio.UI.Properties.Resources.DlgRemoveDepressions_ValidateWindow_1;
            return "";
        }

        /// <summary>
        /// Stays null until kryptonButton2_Click copies the source grid; the zoom, raise, lower and
        /// automatic handlers all dereference it.
        /// </summary>
        PresistableLayer newDTMLayer = null;
        /// <summary>
        /// Written by the background worker and by the automatic loop. Null means no search has run
        /// yet, which the closing check treats the same as "depressions remain".
        /// </summary>
        IList<DTMDepression> depressions = null;
        /// <summary>
        /// Set while a BackgroundWorker recount is in flight; cleared first thing in
        /// bw_RunWorkerCompleted.
        /// </summary>
        bool depressionsWorkerRunning = false;
        /// <summary>
        /// Records that a recount was asked for during a running one, so exactly one more run
        /// follows however many requests arrived.
        /// </summary>
        bool depressionsUpdatePending = false;

        #region Constructors
        #region DlgRemoveDepressions
        public DlgRemoveDepressions() {
            InitializeComponent();
        }
        #endregion
        #endregion

        #region Event Handlers
        #region DlgRemoveDepressions_Load
        /// <summary>
        /// Subscribing before the DataSource is assigned lets any current-item change raised by
        /// that assignment fill in the default output file name.
        /// </summary>
        private void DlgRemoveDepressions_Load(object sender, EventArgs e) {
            presistableLayerBindingSource.CurrentChanged += presistableLayerBindingSource_CurrentChanged;
            presistableLayerBindingSource.DataSource = LayerManager.GetLayerByType(typeof(FastGridDataLayer));
            // geoTempLayer is the vector layer that bw_DoWork and MapBox_MapQueried fill with
            // geometries.
            LayerManager.InsertTopLayer(geoTempLayer);
            var d = 0.0001;
            kryptonTextBox1.Text = d.ToString();
            var d2 = 0.0;
            kryptonTextBoxMinElevation.Text = d2.ToString();
            kryptonCheckBox1MinElevation.Checked = false;
            kryptonTextBoxMinElevation.Enabled = false;
            dTMDepressionBindingSource.CurrentChanged += dTMDepressionBindingSource_CurrentChanged;
            // Called directly once so that Zoom, Raise and Lower start disabled, since depressions
            // is still null.
            dTMDepressionBindingSource_CurrentChanged(sender, e);
        }
        #endregion

        #region dTMDepressionBindingSource_CurrentChanged
        /// <summary>
        /// The three buttons act on the selected depression, so they are enabled only when the last
        /// search found at least one.
        /// </summary>
        private void dTMDepressionBindingSource_CurrentChanged(object sender, EventArgs e) {
            bool changesEnabled = depressions != null && depressions.Count != 0;
            kryptonButtonZoom.Enabled = changesEnabled;
            kryptonButtonRaise.Enabled = changesEnabled;
            kryptonButtonLower.Enabled = changesEnabled;
        }
        #endregion

        #region presistableLayerBindingSource_CurrentChanged
        /// <summary>
        /// Builds the default output path beside the source grid: a grid at C:\data\dem.asc gives
        /// C:\data\dem_ND.dat. The cast to FastGridDataLayer holds because the list is filled only
        /// with layers of that type.
        /// </summary>
        private void presistableLayerBindingSource_CurrentChanged(object sender, EventArgs e) {
            if (presistableLayerBindingSource.Current != null) {
                var layer = presistableLayerBindingSource.Current as PresistableLayer;
                var gridDataLayer = layer.Layer as FastGridDataLayer;
                var paht = Path.GetDirectoryName(gridDataLayer.GridData.FileName);
                var file = Path.GetFileNameWithoutExtension(gridDataLayer.GridData.FileName) + "_ND.dat";

                fileNameTextBox.Text = Path.Combine(paht, file);
            }

        }
        #endregion

        #region kryptonButtonBrowse_Click
        /// <summary>
        /// Seeds the dialog with the current path; cancelling leaves the text box unchanged.
        /// </summary>
        private void kryptonButtonBrowse_Click(object sender, EventArgs e) {
            saveFileDialog1.FileName = fileNameTextBox.Text;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                fileNameTextBox.Text = saveFileDialog1.FileName;
        }
        #endregion

        #region MapBox_MapQueried
        /// <summary>
        /// Adds every queried feature to geoTempLayer, named by its first attribute or by an empty
        /// name when it has none, then restores the previous map tool and redraws.
        /// </summary>
        protected override void MapBox_MapQueried(FeatureDataTable data) {
            var fastDll = (NamedGeometryProvider)((VectorLayer)geoTempLayer.Layer).DataSource;
            foreach (FeatureDataRow item in data) {
                var name = "";
                if (item.ItemArray.Count() > 0)
                    name = item.ItemArray[0].ToString();
                fastDll.AddNamedGeometry(new NamedGeometry(name, item.Geometry));
            }
            MapBox.ActiveTool = previousTool;
            LayerManager.ForceRefresh();
        }
        #endregion

        #region kryptonButton2_Click
        /// <summary>
        /// Makes the working copy only while kryptonHeaderGroup1 is enabled; disabling that group
        /// afterwards keeps the copy from being made twice.
        /// </summary>
        private void kryptonButton2_Click(object sender, EventArgs e) {
            if (kryptonHeaderGroup1.Enabled) {
                var layer = presistableLayerBindingSource.Current as PresistableLayer;
                var gridDataLayertemp = layer.Layer as FastGridDataLayer;

                // An empty path forces a save dialog, and cancelling it aborts without changing
                // anything.
                if (string.IsNullOrEmpty(fileNameTextBox.Text)) {
                    saveFileDialog1.FileName = fileNameTextBox.Text;
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                        fileNameTextBox.Text = saveFileDialog1.FileName;
                    else
                        return;
                }
                else {
                    if (File.Exists(fileNameTextBox.Text)) {
                        // No or Cancel both abort; only Yes lets the existing file be replaced.
                        if (MessageBox.Show(Studio.UI.Properties.Resources.DlgRemoveDepressions_kryptonButtonSaveAndClose_Click_1, Studio.UI.Properties.Resources.DlgRemoveDepressions_kryptonButtonSaveAndClose_Click_Replace_File, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes) return;
                    }
                }

                kryptonHeaderGroup1.Enabled = false;
                kryptonHeaderGroup2.Enabled = true;
                kryptonHeaderGroup3.Enabled = true;
                kryptonHeaderGroup4.Enabled = true;
                // All later edits go to this copy, opened as newDTMLayer; the source layer's grid
                // is not modified by this dialog.
                File.Copy(gridDataLayertemp.GridData.FileName, fileNameTextBox.Text, true);

                newDTMLayer = LayerFactory.GridDataLayer(fileNameTextBox.Text);
                // The copy gets a clone of the source layer's style, so restyling one does not
                // change the other.
                newDTMLayer.LayerStyle = layer.LayerStyle.Clone() as CalviNor.GIS.LayerManager.Style.LayerStyle;
                LayerManager.InsertLayer(1, newDTMLayer);

            }
            updateDepressions();
        }
        #endregion

        #region updateDepressions
        /// <summary>
        /// Shows a marquee bar because the worker reports no progress. Each run uses a fresh
        /// BackgroundWorker.
        /// </summary>
        private void updateDepressions() {
            // A recount requested while one is running is queued and started when it completes.
            if (depressionsWorkerRunning) {
                depressionsUpdatePending = true;
                return;
            }
            depressionsWorkerRunning = true;
            progressBarForTools.Value = 0;
            progressBarForTools.Style = ProgressBarStyle.Marquee;
            progressBarForTools.Visible = true;

            var bw = new BackgroundWorker();

            bw.DoWork +=bw_DoWork;
            bw.WorkerReportsProgress = true;
            bw.RunWorkerCompleted +=bw_RunWorkerCompleted;
            bw.RunWorkerAsync();
        }
        #endregion

        #region bw_DoWork
        /// <summary>
        /// Runs off the UI thread on the current state of the copied grid. Drainage directions are
        /// recomputed first because FindDepressions needs them for the edited grid.
        /// </summary>
        void bw_DoWork(object sender, DoWorkEventArgs e) {
            var gridDataLayertemp = newDTMLayer.Layer as FastGridDataLayer;
            var gridData = gridDataLayertemp.GridData;
            var gridDrainageDirection = GridDataHandler.CalculateDrainageDirection(gridData);
            depressions = GridDataHandler.FindDepressions(gridData, gridDrainageDirection);

              var fastDll = (NamedGeometryProvider)((VectorLayer)geoTempLayer.Layer).DataSource;
              // Clearing drops every geometry in geoTempLayer, including any added by map queries,
              // before the new depressions are drawn.
              fastDll.NamedGeometryCollection.NamedGeometries.Clear();

              string proj4 = "";
              // Target projection: WGS84 when the map shows mouse coordinates in WGS84, else the
              // map's projection, else an empty string.
              if (LayerManager.TransformMouseCoordinatesToWGS84) {
                  proj4 = KnownCoordinateSystems.Geographic.World.WGS1984.ToProj4String();
              }

              else {
                  if (LayerManager.ProjectionInfo != null)
                      proj4 = LayerManager.ProjectionInfo.ToProj4String();
              }

              var transform = LayerManager.CreateCoordinateTransformationBetweenLayers(gridDataLayertemp.GridData.Grid.ProjProjectionString, proj4);
            
            
            
                  // Each depression adds two geometries under the same ID: its area polygon and a
                  // two-point line between the centers of its center cell and exit cell. Both are
                  // reprojected only when a transform exists; otherwise they stay in grid
                  // coordinates.
                  foreach (var item in depressions) {

                      var geo = item.DepressionArea;
                      
                      if (transform != null) {
                          geo = GeometryTransform.TransformGeometry(geo, transform.Source, transform.Target, GeometryFactory.Default);
                      }
              
                      fastDll.AddNamedGeometry(new NamedGeometry(item.ID.ToString(), geo));

                      var geoml = new GeoAPI.Geometries.Coordinate[2];

                      var p = item.CenterPoint.Grid.CenterPoint(item.CenterPoint.I, item.CenterPoint.J);
                      geoml[0] = new GeoAPI.Geometries.Coordinate(p.X, p.Y);

                      p = item.ExitPoint.Grid.CenterPoint(item.ExitPoint.I, item.ExitPoint.J);
                      geoml[1] = new GeoAPI.Geometries.Coordinate(p.X, p.Y);

                      GeoAPI.Geometries.ILineString l = new LineString(geoml);
                      
                      if (transform != null) {
                          l = GeometryTransform.TransformLineString(l, transform.Source, transform.Target, GeometryFactory.Default);
                      }

                      fastDll.AddNamedGeometry(new NamedGeometry(item.ID.ToString(), l));
                
                  }
        }
        #endregion

        #region bw_RunWorkerCompleted
        /// <summary>
        /// The running flag is cleared before the pending check so that the nested
        /// updateDepressions call can start. A pending request skips binding this now stale result.
        /// </summary>
        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e){
            depressionsWorkerRunning = false;
            if (depressionsUpdatePending) {
                depressionsUpdatePending = false;
                updateDepressions();
                return;
            }

            dTMDepressionBindingSource.Clear();
            // Sorted by NumberPoints, largest first: depressions of 3, 12 and 7 points are listed
            // as 12, 7, 3.
            dTMDepressionBindingSource.DataSource = new SortableBindingList<DTMDepression>(depressions).OrderByDescending(a => a.NumberPoints).ToList();
            dTMDepressionBindingSource.ResetBindings(false);
            LayerManager.ForceRefresh();
            progressBarForTools.Visible = false;
        }
        #endregion

        #region GenericMapToolWindow_FormClosing
        /// <summary>
        /// Only acts once a copy exists. When depressions remain or were never counted, any answer
        /// but Yes cancels the close.
        /// </summary>
        protected override void GenericMapToolWindow_FormClosing(object sender, FormClosingEventArgs e) {
            if (newDTMLayer != null) {
                if (depressions == null || depressions.Count > 0) {
                    if (MessageBox.Show("The DTM still contains depressions.\nExit anyway?", "Question", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation) != DialogResult.Yes) {
                        e.Cancel = true;
                        return;
                    }
                }

                try {

                    var gridDataLayertemp = newDTMLayer.Layer as FastGridDataLayer;
                    var gridData = gridDataLayertemp.GridData;
                    // Writes the edited grid back to the copy's path; the path box cannot change
                    // after the copy because its group is disabled.
                    gridData.SaveAs(fileNameTextBox.Text);
                }
                catch (Exception) {
                    // A failed save is reported, but the window still closes.
                    MessageBox.Show(Studio.UI.Properties.Resources.DlgRemoveDepressions_kryptonButtonSaveAndClose_Click_3 + fileNameTextBox.Text, Studio.UI.Properties.Resources.DlgRemoveDepressions_kryptonButtonSaveAndClose_Click_Remove_Depressions, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            base.GenericMapToolWindow_FormClosing(sender, e);
        }
        #endregion

        #region kryptonButtonZoom_Click
        /// <summary>
        /// Unlike bw_DoWork, the target projection here comes only from the map's projection,
        /// falling back to an empty string.
        /// </summary>
        private void kryptonButtonZoom_Click(object sender, EventArgs e) {
            string proj4 = "";
            if (LayerManager.ProjectionInfo != null)
                proj4 = LayerManager.ProjectionInfo.ToProj4String();

            var gridDataLayertemp = newDTMLayer.Layer as FastGridDataLayer;
            var transform = LayerManager.CreateCoordinateTransformationBetweenLayers(gridDataLayertemp.GridData.Grid.ProjProjectionString, proj4);

            var geo = ((DTMDepression)dTMDepressionBindingSource.Current).DepressionArea;

            if (transform != null) {
                geo = GeometryTransform.TransformGeometry(geo, transform.Source, transform.Target, GeometryFactory.Default);
            }
            
            // Zooms to the bounding envelope of the selected depression's area.
            MapBox.Map.ZoomToBox(geo.EnvelopeInternal);

            MapBox.Refresh();
        }
        #endregion

        #region kryptonButtonLower_Click
        /// <summary>
        /// Drainage directions are recomputed for the grid as it is now, because earlier edits
        /// change them.
        /// </summary>
        private void kryptonButtonLower_Click(object sender, EventArgs e) {
            var gridDataLayertemp = newDTMLayer.Layer as FastGridDataLayer;
            var gridData = gridDataLayertemp.GridData;
            var gridDrainageDirection = GridDataHandler.CalculateDrainageDirection(gridData);
            var depresion = dTMDepressionBindingSource.Current as DTMDepression;
            if (kryptonCheckBox1MinElevation.Checked) {
                GridDataHandler.LowerDepression(gridData, gridDrainageDirection, depresion, minSlope, minElevation);
            }
            else {
                GridDataHandler.LowerDepression(gridData, gridDrainageDirection, depresion, minSlope, -99999999);
            }

            // After the grid changes, the listed depressions are out of date, so the buttons stay
            // off until the recount rebinds the list.
            kryptonButtonZoom.Enabled = false;
            kryptonButtonRaise.Enabled = false;
            kryptonButtonLower.Enabled = false;
            updateDepressions();
        }
        #endregion

        #region kryptonButtonRaise_Click
        /// <summary>
        /// Raising needs only the grid, the selected depression and the slope, not drainage
        /// directions.
        /// </summary>
        private void kryptonButtonRaise_Click(object sender, EventArgs e) {
            var gridDataLayertemp = newDTMLayer.Layer as FastGridDataLayer;
            var gridData = gridDataLayertemp.GridData;
            var depresion = dTMDepressionBindingSource.Current as DTMDepression;
            GridDataHandler.RaiseDepression(gridData, depresion, minSlope);

            kryptonButtonZoom.Enabled = false;
            kryptonButtonRaise.Enabled = false;
            kryptonButtonLower.Enabled = false;
            updateDepressions();
        }
        #endregion

        #region kryptonButton1_Click
        /// <summary>
        /// Automatic removal, run synchronously on the UI thread. It runs at most
        /// kryptonNumericUpDown1 passes (default 50) and stops early once a search finds no
        /// depressions.
        /// </summary>
        private void kryptonButton1_Click(object sender, EventArgs e) {
            var gridDataLayertemp = newDTMLayer.Layer as FastGridDataLayer;
            var gridData = gridDataLayertemp.GridData;
            var gridDrainageDirection = GridDataHandler.CalculateDrainageDirection(gridData);

            progressBarForTools.Style = ProgressBarStyle.Continuous;
            progressBarForTools.Maximum = (int)kryptonNumericUpDown1.Value;
            progressBarForTools.Visible = true;
            // Browse and the save-and-close button are locked while the loop edits the grid.
            kryptonButton3.Enabled = false;
            kryptonButtonGenerate.Enabled = false;
            depressions = GridDataHandler.FindDepressions(gridData, gridDrainageDirection);
            int minmax = 0;
            while (depressions.Count > 0 && minmax < kryptonNumericUpDown1.Value) {
                // The bar shows the pass index before incrementing, against a maximum equal to the
                // pass limit.
                progressBarForTools.Value = minmax;
                minmax++;

                foreach (var depresion in depressions) {
                    // A depression with more points than kryptonNumericUpDown2 (default 5) is
                    // lowered and the rest are raised: 6 points is lowered, 5 is raised. All
                    // lowers in one pass share the drainage directions computed before that pass.
                    if (depresion.NumberPoints > kryptonNumericUpDown2.Value) {
                        if (kryptonCheckBox1MinElevation.Checked)
                            GridDataHandler.LowerDepression(gridData, gridDrainageDirection, depresion, minSlope, minElevation);
                        else
                            GridDataHandler.LowerDepression(gridData, gridDrainageDirection, depresion, minSlope, -99999999);
                    }
                    else
                        GridDataHandler.RaiseDepression(gridData, depresion, minSlope);
                }

                // Both values are recomputed after every pass, so the loop condition tests the
                // grid as edited.
                gridDrainageDirection = GridDataHandler.CalculateDrainageDirection(gridData);
                depressions = GridDataHandler.FindDepressions(gridData, gridDrainageDirection);
            }

            // Starts the background recount that redraws geoTempLayer and refills the list from
            // the final grid.
            updateDepressions();
            progressBarForTools.Visible = false;
            kryptonButton3.Enabled = true;
            kryptonButtonGenerate.Enabled = true;
        }
        #endregion

        #region kryptonButtonSaveAndClose_Click
        /// <summary>
        /// The save itself happens in GenericMapToolWindow_FormClosing, which this close triggers.
        /// </summary>
        private void kryptonButtonSaveAndClose_Click(object sender, EventArgs e) {
            this.Close();
        }
        #endregion

        #region kryptonCheckBoxMinElevation_CheckedChanged
        /// <summary>
        /// The text box can be edited only while the option is checked, matching when the lower
        /// calls read minElevation.
        /// </summary>
        private void kryptonCheckBoxMinElevation_CheckedChanged(object sender, EventArgs e) {
            kryptonTextBoxMinElevation.Enabled = kryptonCheckBox1MinElevation.Checked;
        }
        #endregion
        #endregion
    }
}
