/*
 * Lets the user pick an HDF color layer, a vector arrow layer, or both, plus a line geometry, then
 * builds a vertical cut file and opens it in a new docked map window. On load, the combo boxes are
 * bound to the layer manager's HDF, vector and line-geometry layers, and a choice with no layers
 * is disabled. A change of the chosen line, geometry or data layer runs updateMinMaxValues, which
 * writes the depth range and inverted flag into the shared config that the text boxes show through
 * data binding. The cut button starts the file build on a background task, and a second press
 * while it runs cancels it.
 */
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.LayerManager.Style;
using CalviNor.GIS.UI;
using CalviNor.Shared.Business;
using CalviNor.Shared.Business.Views;
using CalviNor.Shared.Domain;
using GeoAPI.Geometries;
using Ninject;
using SharpMap.Data.Providers;
using SharpMap.Layers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace MOHID.Studio.UI.Tools
{
    public partial class DlgVerticalCut : GenericMapToolWindow
    {
        /// <summary>
        /// Geometry layers whose first named geometry is a line string. The lines binding source is
        /// indexed by position into this list, so the two must keep the same order.
        /// </summary>
        IList<PresistableLayer> lineLayers = new List<PresistableLayer>();
        /// <summary>
        /// Settings shared by the bound depth, distortion and inverted controls. updateMinMaxValues
        /// writes MinZ, MaxZ and Inverted into it, and the cut passes it to the file builder.
        /// </summary>
        VerticalCutConfiguration config = new VerticalCutConfiguration();

        public DlgVerticalCut()
        {
            InitializeComponent();
        }

        private void DlgVerticalCut_Load(object sender, EventArgs e)
        {
            // Bound first so the later updateMinMaxValues call has text boxes to refresh.
            verticalCutConfigurationBindingSource.DataSource = config;
            presistableLayerBindingSourceColor.DataSource = LayerManager.GetLayerByType(PresistableLayer.LayerTypes.HDF);

            // With no HDF layers, the color check box stays unchecked, so updateMinMaxValues reads
            // the arrow layer instead.
            if (presistableLayerBindingSourceColor.Count == 0)
            {
                presistableLayerKryptonComboBox.Enabled = false;
                kryptonCheckBoxColor.Enabled = false;
            }
            else
            {
                kryptonCheckBoxColor.Checked = true;
            }

            presistableLayerBindingSourceArrows.DataSource = LayerManager.GetLayerByType(PresistableLayer.LayerTypes.Vectors);
            if (presistableLayerBindingSourceArrows.Count == 0)
            {
                kryptonComboBoxArrows.Enabled = false;
                kryptonCheckBoxArrows.Enabled = false;
            }
            else
            {
                kryptonCheckBoxArrows.Checked = true;
            }

            // Only the first geometry of each layer is tested, and a layer with no geometries is
            // skipped. The casts expect every Geometry layer to be a VectorLayer backed by a
            // NamedGeometryProvider.
            foreach (var layerMenu in LayerManager.GetLayerByType(PresistableLayer.LayerTypes.Geometry))
            {
                var prov = (NamedGeometryProvider)((VectorLayer)layerMenu.Layer).DataSource;
                if (prov.NamedGeometryCollection.NamedGeometries.Count > 0 &&
                    prov.NamedGeometryCollection.NamedGeometries[0].Geometry is ILineString)
                    lineLayers.Add(layerMenu);
            }
            // Attached before DataSource is set, so filling the list fires CurrentChanged and
            // loads the geometries of the first line layer into the grid.
            presistableLayerBindingSourceLines.CurrentChanged += presistableLayerBindingSourceLines_CurrentChanged;
            presistableLayerBindingSourceLines.DataSource = lineLayers;
            namedGeometryBindingSource.CurrentChanged += namedGeometryBindingSource_CurrentChanged;
            // Called directly because the grid may have been filled before this handler was
            // attached, and that change raised no recomputation.
            namedGeometryBindingSource_CurrentChanged(null, null);

            kryptonButtonDoCut.Enabled = kryptonCheckBoxColor.Checked || kryptonCheckBoxArrows.Checked;

            // The color and arrow handlers are attached only after this call, so setting their
            // data sources above caused no extra recomputations.
            updateMinMaxValues();
            presistableLayerBindingSourceColor.CurrentChanged += presistableLayerBindingSourceColor_CurrentChanged;
            presistableLayerBindingSourceArrows.CurrentChanged += presistableLayerBindingSourceArrows_CurrentChanged;
        }

        private void presistableLayerBindingSourceArrows_CurrentChanged(object sender, EventArgs e)
        {
            updateMinMaxValues();
        }

        private void presistableLayerBindingSourceColor_CurrentChanged(object sender, EventArgs e)
        {
            updateMinMaxValues();
        }

        private void presistableLayerBindingSourceLines_CurrentChanged(object sender, EventArgs e)
        {
            // Position is -1 when the list is empty, and indexing lineLayers with it would throw.
            if (presistableLayerBindingSourceLines.Position < 0)
                return;
            namedGeometryBindingSource.DataSource = ((NamedGeometryProvider)((VectorLayer)lineLayers[presistableLayerBindingSourceLines.Position].Layer).DataSource).NamedGeometryCollection.NamedGeometries;
        }

        private void namedGeometryBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            updateMinMaxValues();
        }


        /// <summary>
        /// Reads top and bottom values along the selected line from the color file, or from the
        /// arrow file when color is off, and sets the config's depth range. Example: bathy = 2.3
        /// and bathy2 = 10.6 take the first branch, giving MinZ = -10 and MaxZ = -3.
        /// </summary>
        private void updateMinMaxValues()
        {
            if (namedGeometryBindingSource.Current != null)
            {
                string filename = "";
                if (kryptonCheckBoxColor.Checked)
                {
                    filename = ((PresistableLayer)presistableLayerBindingSourceColor.Current).FileName;
                }
                else if (kryptonCheckBoxArrows.Checked)
                {
                    filename = ((PresistableLayer)presistableLayerBindingSourceArrows.Current).FileName;
                }

                // Stays empty when neither check box is checked, which leaves config unchanged.
                if (!String.IsNullOrEmpty(filename))
                {
                    double bathy, bathy2;
                    HDFFileHandler.GetLineTopAndBottomValues(filename, LayerManager.IsGeographic, 
                        ((NamedGeometry)namedGeometryBindingSource.Current).Geometry, 
                        config.DensifyFactor, out bathy, out bathy2);

                    if(bathy2 > bathy)
                    {
                        // Files whose name starts with "Porous Media" keep Inverted false; all
                        // others in this branch are inverted.
                        if (Path.GetFileName(filename).StartsWith("Porous Media"))
                            config.Inverted = false;
                        else
                            config.Inverted = true;
                        config.MinZ = -1 * Math.Floor(bathy2);
                        config.MaxZ = -1 * Math.Ceiling(bathy);
                    }
                    else
                    {
                        // Pauses only when a debugger is attached; otherwise execution goes
                        // straight on.
                        if (Debugger.IsAttached) Debugger.Break();
                        config.Inverted = false;
                        // Here bathy2 <= bathy. For example, bathy = 5.2 and bathy2 = 1.7 give
                        // MinZ = 1 and MaxZ = 6, with no sign flip.
                        config.MinZ = Math.Floor(bathy2);
                        config.MaxZ = Math.Ceiling(bathy);
                    }
                    // The config is changed in code, not through the controls, so the bindings
                    // must be told to reread its values.
                    verticalCutConfigurationBindingSource.ResetBindings(false);
            }
        }
    }

        /// <summary>
        /// A press while a task runs cancels it and restores the button. Otherwise the method
        /// gathers the chosen files and styles, locks the settings, builds the cut file in the
        /// background and, unless cancelled, shows it in a new map window.
        /// </summary>
        private async void kryptonButton1_Click(object sender, EventArgs e)
        {
            if (runningBackgroundTask)
            {
                cts.Cancel();
                kryptonLabel5.Text = "Press to create cut window ->";
                kryptonButtonDoCut.Values.Image = Properties.Resources.Execute;
                return;
            }

            // GetTempFileName creates an empty file, so it is deleted to leave the path free
            // before the builder runs.
            var tempFileName = Path.GetTempFileName();
            if (File.Exists(tempFileName))
                File.Delete(tempFileName);

            config.Geographic = LayerManager.IsGeographic;

            string colorFileName = String.Empty;
            string parameterName = string.Empty;
            LayerStyle colorStyle = null;
            if (kryptonCheckBoxColor.Checked)
            {
                var l = presistableLayerBindingSourceColor.Current as PresistableLayer;
                var a = l.Layer as HDFGridDataAnimation;
                colorFileName = a.FileName;
                parameterName = a.ParameterName;
                // The settings below are set on the clone, not on the source layer's style object.
                colorStyle = (LayerStyle)a.LayerStyle.Clone();
                colorStyle.DrawNonComputePoints = kryptonCheckBox1.Checked;
                colorStyle.NonComputePointsColor = System.Drawing.Color.DarkGray;
            }

            String arrowsFileName = String.Empty;
            String arrowParameter = string.Empty;
            LayerStyle arrowsStyle = null;
            if (kryptonCheckBoxArrows.Checked)
            {
                var l = presistableLayerBindingSourceArrows.Current as PresistableLayer;
                var a = l.Layer as HDFVectorAnimation;
                arrowsFileName = a.FileName;
                arrowParameter = a.ParameterName;
                arrowsStyle = (LayerStyle)a.LayerStyle.Clone();
            }

            // Locking these groups keeps the chosen layers, line and config fixed while the task
            // reads them.
            kryptonHeaderGroup1.Enabled = kryptonHeaderGroup2.Enabled = kryptonHeaderGroup4.Enabled = false;
            kryptonLabel5.Text = "Press to cancel ->";
            kryptonButtonDoCut.Values.Image = Properties.Resources.Cancel;

            StartProgress(100);
            progressIndicator.ProgressChanged += progressIndicator_ProgressChanged;
            // The await resumes on the UI thread, so the code below can touch controls directly.
            await Task.Factory.StartNew(() => HDFFileHandler.CreateVerticalFile(
                tempFileName,
                config,
                colorFileName, parameterName,
                arrowsFileName, arrowParameter,
                ((NamedGeometry)namedGeometryBindingSource.Current).Geometry,
                progressIndicator,
                cts.Token));

            // After a cancel, no window is opened, but the cleanup and control reset below still
            // run.
            if (!cts.IsCancellationRequested)
            {
                var mapWindow = new MapWindow2();
                mapWindow.CloseButton = true;
                mapWindow.CloseButtonVisible = true;
                mapWindow.HideOnClose = false;
                // Each cut window gets its own LayerManager bound to its own Map, so its layers
                // stay apart from the main map's.
                mapWindow.LayerManager = new LayerManager(true);
                mapWindow.StyleManager = StyleManager;

                mapWindow.TabText = Properties.Resources.DlgVerticalCut_kryptonButton1_Click_Vertical_Cut;
                mapWindow.CloseButton = true;

                mapWindow.Show(this.DockPanel);

                mapWindow.FormClosing += mapWindow_FormClosing;

                mapWindow.LayerManager.Map = mapWindow.Map;

                if (!string.IsNullOrEmpty(colorFileName))
                {
                    var layer = new HDFGridDataAnimation("Color", tempFileName, parameterName,
                        "WaterPoints2D", 0, config.Geographic, "/Results", false);

                    var l = new PresistableLayer(PresistableLayer.LayerTypes.HDF, layer);
                    l.LayerStyle = colorStyle;
                    mapWindow.LayerManager.AddLayer(l);
                }

                if (!string.IsNullOrEmpty(arrowsFileName))
                {
                    var layer = new HDFVectorAnimation("Vector", tempFileName, arrowParameter,
                        "WaterPoints2D", 0, config.Geographic, "/Results");

                    var l = new PresistableLayer(PresistableLayer.LayerTypes.Vectors, layer);
                    l.LayerStyle = arrowsStyle;
                    // Inserted on top so the arrows are drawn above the color layer.
                    mapWindow.LayerManager.InsertTopLayer(l);
                }
            }
            if (File.Exists(tempFileName))
                File.Delete(tempFileName);

            kryptonLabel5.Text = "Press to create cut window ->";
            kryptonButtonDoCut.Values.Image = Properties.Resources.Execute;
            kryptonHeaderGroup1.Enabled = kryptonHeaderGroup2.Enabled = kryptonHeaderGroup4.Enabled = true;
            EndProgress();
        }

        private void progressIndicator_ProgressChanged(object sender, Tuple<int, String> value)
        {
            ReportProgressUpdate(value);
        }


        /// <summary>
        /// With HideOnClose false the window is really closed, so its layers are cleared and its
        /// map control is disposed here.
        /// </summary>
        private void mapWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            var window = sender as MapWindow2;
            window.LayerManager.RemoveAllLayers();
            window.LayerManager = null;
            window.MapControl.Dispose();
        }

        /// <summary>
        /// Returns a message when there are no HDF layers, and an empty string when the tool can be
        /// used.
        /// </summary>
        public override string ValidateWindow()
        {
            if (LayerManager.GetLayerByType(PresistableLayer.LayerTypes.HDF).Count == 0)
                return Properties.Resources.DlgVerticalCut_ValidateWindow_;
            return "";
        }

        private void kryptonCheckBoxColor_CheckedChanged(object sender, EventArgs e)
        {
            // The button is enabled only while color, arrows or both are checked.
            kryptonButtonDoCut.Enabled = kryptonCheckBoxColor.Checked || kryptonCheckBoxArrows.Checked;
        }

        private void kryptonCheckBoxArrows_CheckedChanged(object sender, EventArgs e)
        {
            kryptonButtonDoCut.Enabled = kryptonCheckBoxColor.Checked || kryptonCheckBoxArrows.Checked;
        }
    }
}
