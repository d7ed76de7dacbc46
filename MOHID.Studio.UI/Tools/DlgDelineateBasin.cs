/*
 * Builds the keyword input file for an external basin delineation program, runs it, and loads what
 * it writes back onto the map. On load, the grid layers are bound to the combo box, and an outlet
 * marker layer is put on top of the map. Picking a grid fills default output paths next to the
 * grid's file. The outlet point can be typed into the two coordinate boxes or picked on the map,
 * and both routes keep the marker's point in the temp layer's geometry collection, which the
 * Execute handler later reads. The Execute handler writes Basin.dat, runs the program, shows its
 * console output, then patches the network and delineation files' headers and adds them as layers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Models.Base.DataSource;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using MOHID.Shared.Domain;
using GeoAPI.Geometries;
using SharpMap.Data.Providers;
using DotSpatial.Projections;
using CalviNor.GIS.LayerManager;
using ComponentFactory.Krypton.Toolkit;
using NetTopologySuite.Geometries;
using System.IO;
using MOHID.Studio.UI.Properties;
using MOHID.Studio.Configuration;
using MOHID.Shared.Business;
using MOHID.Studio.UI.Repository;
using CalviNor.GIS.LayerManager.Style;

namespace MOHID.Studio.UI.Tools
{
    public partial class DlgDelineateBasin : GenericMapToolWindow
    {
        /// <summary>
        /// Returns the resource message when the layer manager holds no FastGridDataLayer, which is
        /// the only layer type the combo box is fed with and the one the Execute handler reads;
        /// otherwise it returns an empty string.
        /// </summary>
        public override string ValidateWindow()
        {
            if (LayerManager.GetLayerByType(typeof(SharpMap.Layers.FastGridDataLayer)).Count == 0)
                return Resources.DlgDelineateBasin_ValidateWindow_1;

            return "";
        }

        IList<IPoint> points = new List<IPoint>();

        public DlgDelineateBasin()
        {
            InitializeComponent(); 
        }
        /// <summary>
        /// The origin boxes get "0.00" before their TextChanged handlers are attached, so this
        /// first text does not place a marker and no outlet exists until the user types or picks
        /// one. CurrentChanged is hooked before the list is assigned, so the handler is already in
        /// place when the binding source selects its first grid.
        /// </summary>
        private void DlgDelineateBasin_Load(object sender, EventArgs e)
        {
            double value = 0.0;
            originXkryptonTextBox.Text = value.ToString("N2");
            originYkryptonTextBox.Text = value.ToString("N2");


            presistableLayerBindingSource.CurrentChanged += new EventHandler(presistableLayerBindingSource_CurrentChanged);
            presistableLayerBindingSource.DataSource = LayerManager.GetLayerByType(typeof(SharpMap.Layers.FastGridDataLayer));

            // The temp layer holds only the outlet marker and is inserted as the top layer.
            LayerManager.InsertTopLayer(geoTempLayer);

            originXkryptonTextBox.TextChanged += new EventHandler(outletPoint_TextChanged);
            originYkryptonTextBox.TextChanged += new EventHandler(outletPoint_TextChanged);
        }


        /// <summary>
        /// Parses both boxes on every edit of either one. If the temp layer already holds a
        /// geometry, the first entry keeps its NamedGeometry and only its Geometry is swapped.
        /// Otherwise a new entry is added, named by the point's ToString. For example, typing 12.5
        /// in X while Y reads 0.00 moves the marker to (12.5, 0).
        /// </summary>
        void outletPoint_TextChanged(object sender, EventArgs e)
        {
            NamedGeometryProvider geometryProvider = (NamedGeometryProvider)((SharpMap.Layers.VectorLayer)this.geoTempLayer.Layer).DataSource;
            NamedGeometry geometry;

            if (geometryProvider.NamedGeometryCollection.NamedGeometries.Count > 0)
            {
                geometry = ((NamedGeometry)geometryProvider.NamedGeometryCollection.NamedGeometries[0]);
                double x = NumberConverter.ConvertToDouble(originXkryptonTextBox.Text);
                double y = NumberConverter.ConvertToDouble(originYkryptonTextBox.Text);
                geometry.Geometry = new Point(x, y);
            }
            else
            {
                double x = NumberConverter.ConvertToDouble(originXkryptonTextBox.Text);
                double y = NumberConverter.ConvertToDouble(originYkryptonTextBox.Text);
                IPoint point = new Point(x, y);
                geometry = new NamedGeometry(point.ToString(), point);
                geometryProvider.NamedGeometryCollection.AddNamedGeometry(geometry);
            }


            LayerManager.ForceRefresh();
        }

        /// <summary>
        /// Each time a different grid is selected, all six output paths are reset beside the grid
        /// file, so paths the user edited earlier are overwritten. For a grid at data/dem.dat, the
        /// delineation path becomes data/Delineation.xy and the network path becomes data/Drainage
        /// Network.dnt. A null Current, as with an empty list, leaves the boxes untouched.
        /// </summary>
        void presistableLayerBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (presistableLayerBindingSource.Current != null)
            {
                PresistableLayer layer = presistableLayerBindingSource.Current as PresistableLayer;
                SharpMap.Layers.FastGridDataLayer gridDataSource = layer.Layer as SharpMap.Layers.FastGridDataLayer;

                string parentDir = Path.GetDirectoryName(gridDataSource.GridData.FileName);
                this.fileNameTextBox.Text = Path.Combine(parentDir, "Delineation.xy");

                this.textBoxNetworkFile.Text = Path.Combine(parentDir, "Drainage Network.dnt");
                this.textBoxSlope.Text = Path.Combine(parentDir, "CellSlope.dat");
                this.textBoxArea.Text = Path.Combine(parentDir, "DrainageArea.dat");
                this.textBoxDirection.Text = Path.Combine(parentDir, "DrainageDirection.dat");
                this.textBoxBasinGeometry.Text = Path.Combine(parentDir, "BasinGeometryInfo.dat");
            }
        }

        /// <summary>
        /// Receives the geometry drawn with the single-geometry tool and converts it through the
        /// layer manager before showing its coordinates.
        /// </summary>
        protected override void MapBox_GeometryDefined(IGeometry geometry)
        {
            IPoint point = (IPoint)this.LayerManager.GetTransformedGeometry(geometry);

            // The handlers are detached while both boxes are written. Otherwise setting X alone
            // would fire outletPoint_TextChanged and move the marker to the new X with the old Y
            // before Y is set.
            originXkryptonTextBox.TextChanged -= new EventHandler(outletPoint_TextChanged);
            originYkryptonTextBox.TextChanged -= new EventHandler(outletPoint_TextChanged);

            originXkryptonTextBox.Text = point.X.ToString();
            originYkryptonTextBox.Text = point.Y.ToString();

            originXkryptonTextBox.TextChanged += new EventHandler(outletPoint_TextChanged);
            originYkryptonTextBox.TextChanged += new EventHandler(outletPoint_TextChanged);

            // Setting Checked in code does not raise Click, so the previous map tool is restored
            // here explicitly rather than through kryptonCheckButton1_Click.
            kryptonCheckButton1.Checked = false;
            this.MapBox.ActiveTool = previousTool;

            // The collection is cleared before adding, so after a pick the temp layer holds
            // exactly one point, the one the Execute handler reads at index 0.
            NamedGeometryProvider geometryProvider = (NamedGeometryProvider)((SharpMap.Layers.VectorLayer)this.geoTempLayer.Layer).DataSource;
            geometryProvider.NamedGeometryCollection.NamedGeometries.Clear();

            geometryProvider.AddNamedGeometry(new NamedGeometry(point.ToString(), point));


            LayerManager.ForceRefresh();
        }

        private void DlgDefineComputePoints_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Toggles pick mode. Checking it remembers the active map tool in previousTool and
        /// switches to single-geometry drawing. Unchecking it, or finishing a pick in
        /// MapBox_GeometryDefined, puts the remembered tool back.
        /// </summary>
        private void kryptonCheckButton1_Click(object sender, EventArgs e)
        {
            if (kryptonCheckButton1.Checked)
            {
                previousTool = this.MapBox.ActiveTool;
                this.MapBox.ActiveTool = SharpMap.Forms.MapBox.Tools.SingleGeometry;
            }
            else
            {
                this.MapBox.ActiveTool = previousTool;
            }
        }

        /// <summary>
        /// Runs the whole delineation. It checks the configured executable and the outlet, writes
        /// the keyword file, and starts the program, blocking until its output ends. Only after a
        /// zero exit code does it patch and load the result files.
        /// </summary>
        private void kryptonButton5_Click(object sender, EventArgs e)
        {
            if (!File.Exists(MOHID.Studio.Configuration.Configuration.CurrentConfiguration.BasinDelineator))
            {
                MessageBox.Show(string.Format(Resources.DlgDelineateBasin_kryptonButton5_Click_1, MOHID.Studio.Configuration.Configuration.CurrentConfiguration.BasinDelineator), Resources.DlgDelineateBasin_kryptonButton5_Click_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The outlet check applies only when delineation is ticked; the other outputs do not
            // need an outlet point.
            if (this.kryptonCheckBoxDelineateBasin.Checked && ((NamedGeometryProvider)((SharpMap.Layers.VectorLayer)this.geoTempLayer.Layer).DataSource).NamedGeometryCollection.NamedGeometries.Count == 0)
            {
                MessageBox.Show("No outlet defined!\nPlease define the coordinates of the outlet.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The input file is always Basin.dat in the application temp folder, which also
            // becomes the program's working directory below.
            EnterData enterData = new EnterData(Path.Combine(ConfigurationBase.ApplicationTempFolder, "Basin.dat"), FileAccess.Write, true);

            PresistableLayer layer = presistableLayerBindingSource.Current as PresistableLayer;
            SharpMap.Layers.FastGridDataLayer gridDataSource = layer.Layer as SharpMap.Layers.FastGridDataLayer;
            // The grid used is the combo box's current selection, and its file path is the first
            // keyword written.
            enterData.WriteLine("TOPOGRAPHIC_FILE", gridDataSource.GridData.FileName);


            double tresholdArea = NumberConverter.ConvertToDouble(this.kryptonTextBoxTresholdArea.Text);
            enterData.WriteLine("TRESHOLD_AREA", tresholdArea);
            enterData.WriteLine("DELINEATE_BASIN", this.kryptonCheckBoxDelineateBasin.Checked);


            double originX = NumberConverter.ConvertToDouble(this.originXkryptonTextBox.Text);
            double originY = NumberConverter.ConvertToDouble(this.originYkryptonTextBox.Text);

            // The outlet comes from the temp layer's first geometry, not from the text boxes. That
            // point is in map coordinates: WGS84 when mouse coordinates are shown as WGS84,
            // otherwise the layer manager's projection, or an empty string when there is none.
            if (this.kryptonCheckBoxDelineateBasin.Checked)
            {
                NamedGeometryProvider geometryProvider = (NamedGeometryProvider)((SharpMap.Layers.VectorLayer)this.geoTempLayer.Layer).DataSource;
                IPoint point = geometryProvider.NamedGeometryCollection.NamedGeometries[0].Geometry as IPoint;

                string wgs84 = "";
                if (LayerManager.TransformMouseCoordinatesToWGS84)
                {
                    wgs84 = KnownCoordinateSystems.Geographic.World.WGS1984.ToProj4String();
                }
                else
                {
                    if (LayerManager.ProjectionInfo != null)
                        wgs84 = LayerManager.ProjectionInfo.ToProj4String();
                }

                // Builds a transform from the map's coordinates to the grid's own projection
                // string. When it returns null, the point is used as it is.
                CoordinateTransformation ct = CalviNor.GIS.LayerManager.LayerManager.CreateCoordinateTransformationBetweenLayers(wgs84, gridDataSource.GridData.Grid.ProjProjectionString);

                if (ct != null)
                {
                    point = GeometryTransform.TransformPoint(point, ct.Source, ct.Target, GeometryFactory.Default);
                }

                // GetGridPoint gives null for a point outside the grid. In that case the lines
                // written so far are saved and the method returns without starting the program.
                GridPoint potentialoutlet = gridDataSource.GridData.Grid.GetGridPoint(point);

                if (potentialoutlet == null)
                {
                    MessageBox.Show("The selected point is not inside the grid boundaries.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    enterData.Save();
                    enterData.Dispose();
                    return;
                }

                // Each index is written one higher than GetGridPoint reports. For example, I 0 and
                // J 4 become OUTLET_I 1 and OUTLET_J 5.
                enterData.WriteLine("OUTLET_I", potentialoutlet.I + 1);
                enterData.WriteLine("OUTLET_J", potentialoutlet.J + 1);

                // Each optional output adds its flag line and its path line only when its box is
                // ticked, so the flag written is always true and an unticked output is left out of
                // the file. The same pattern follows for direction, slope, area and reaches.
                if (this.kryptonCheckBoxOutDelineation.Checked)
                {
                    enterData.WriteLine("WRITE_DELINEATION", this.kryptonCheckBoxOutDelineation.Checked);
                    enterData.WriteLine("DELINEATION_FILE", this.fileNameTextBox.Text);
                }
            }

            if (this.kryptonCheckBoxDirection.Checked)
            {
                enterData.WriteLine("DRAINAGE_DIRECTION", this.kryptonCheckBoxDirection.Checked);
                enterData.WriteLine("DRAINAGE_DIRECTION_FILE", this.textBoxDirection.Text);
            }

            if (this.kryptonCheckBoxSlope.Checked)
            {
                enterData.WriteLine("CELL_SLOPE", this.kryptonCheckBoxSlope.Checked);
                enterData.WriteLine("CELL_SLOPE_FILE", this.textBoxSlope.Text);
            }

            if (this.kryptonCheckBoxArea.Checked)
            {
                enterData.WriteLine("DRAINED_AREA", this.kryptonCheckBoxArea.Checked);
                enterData.WriteLine("DRAINED_AREA_FILE", this.textBoxArea.Text);
            }

            if (this.kryptonCheckBoxNetworkFile.Checked)
            {
                enterData.WriteLine("WRITE_REACHES", this.kryptonCheckBoxNetworkFile.Checked);
                enterData.WriteLine("REACHES_FILE", this.textBoxNetworkFile.Text);
            }

            // The file is saved and released before the process starts, so the program sees it
            // complete on disk.
            enterData.Save();
            enterData.Dispose();

            // No shell and no window are used, and both output streams are redirected so they can
            // be shown in the rich text box afterwards.
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.FileName = MOHID.Studio.Configuration.Configuration.CurrentConfiguration.BasinDelineator;
            process.StartInfo.WorkingDirectory = ConfigurationBase.ApplicationTempFolder;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;

            richTextBox1.Clear();
            kryptonLabel3.Name = Resources.DlgDelineateBasin_kryptonButton5_Click_Processing;

            // A marquee style is used because the program's run time is not known in advance.
            progressBarForTools.Style = ProgressBarStyle.Marquee;
            progressBarForTools.Value = 0;
            progressBarForTools.Visible = true;

            process.Start();
            // Standard error is read in the background while standard output is read, then the
            // wait of at most 60000 ms, i.e. 60 seconds, runs before the exit code is checked.
            System.Threading.Tasks.Task<string> errorTask = System.Threading.Tasks.Task.Factory.StartNew(() => process.StandardError.ReadToEnd());
            // ReadToEnd blocks the UI thread until the program closes its standard output. Because
            // standard error is drained on its own task, a full error pipe cannot stall the
            // program while this call waits.
            string standardOutput = process.StandardOutput.ReadToEnd();
            process.WaitForExit(60000);

            // Standard output is shown first, then standard error; Result waits until the error
            // task has finished reading.
            richTextBox1.Text = standardOutput;
            richTextBox1.Text += errorTask.Result;
            progressBarForTools.Visible = false;
            kryptonLabel3.Name = Resources.DlgDelineateBasin_kryptonButton5_Click_Status;

            // Results are loaded only on a zero exit code. Otherwise the console text in the rich
            // text box is the only feedback.
            if (process.ExitCode == 0)
            {

                try
                {

                    // Missing header keywords are added at the top of the network file. Both
                    // inserts go to index 0, so PROJ4_STRING ends up above COORDINATE_TYPE. For a
                    // geographic grid with a projection string and neither keyword present, the
                    // file then starts with "PROJ4_STRING : …", followed by "COORDINATE_TYPE : 1",
                    // then the original lines.
                    if (this.kryptonCheckBoxNetworkFile.Checked)
                    {
                        if (File.Exists(this.textBoxNetworkFile.Text))
                        {
                            IList<string> lines = File.ReadAllLines(this.textBoxNetworkFile.Text).ToList();

                            EnterData data = new EnterData(this.textBoxNetworkFile.Text, FileAccess.Read, true);

                            try
                            {
                                string value = "";

                                if (!data.GetData("COORDINATE_TYPE", ref value))
                                {
                                    if (gridDataSource.GridData.Grid.GeographicCoordinates)
                                        lines.Insert(0, "COORDINATE_TYPE : 1");
                                    else
                                        lines.Insert(0, "COORDINATE_TYPE : 2");
                                }

                                if (!data.GetData("PROJ4_STRING", ref value))
                                {
                                    if (!string.IsNullOrEmpty(gridDataSource.GridData.Grid.ProjProjectionString))
                                        lines.Insert(0, "PROJ4_STRING : " + gridDataSource.GridData.Grid.ProjProjectionString);
                                }
                            }
                            finally
                            {
                                // The reader is disposed in finally before File.WriteAllLines
                                // rewrites the same file, so its handle is released even when
                                // GetData throws.
                                data.Dispose();
                            }

                            File.WriteAllLines(this.textBoxNetworkFile.Text, lines);

                            CalviNor.Shared.Domain.Network network = new CalviNor.Shared.Domain.Network(this.textBoxNetworkFile.Text);
                            List<FeatureColumn> columns = new List<FeatureColumn>();
                            columns.Add(new FeatureColumn("Node ID", 1, network.Nodes.Count));

                            // A new layer is inserted at index 1 when no layer has its name. When
                            // one does, only a Yes answer removes the old layer and inserts the
                            // new one; No and Cancel keep the existing layer.
                            PresistableLayer networkLayer = LayerFactory.DrainageNetworkLayer(this.textBoxNetworkFile.Text, StyleFactory.GetDefaultNetworkStyle());

                            if (LayerManager.GetLayerByName(networkLayer.LayerName) == null)
                                LayerManager.InsertLayer(1, networkLayer);
                            else
                            {
                                if (MessageBox.Show(Resources.DlgDelineateBasin_kryptonButton5_Click_2,
                                    Resources.DlgDelineateBasin_kryptonButton5_Click_Replace_Layer,
                                    MessageBoxButtons.YesNoCancel,
                                    MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    LayerManager.RemoveLayer(LayerManager.GetLayerByName(networkLayer.LayerName), true, true);
                                    LayerManager.InsertLayer(1, networkLayer);
                                }
                            }
                        }
                    }

                    // The delineation file gets only the PROJ4_STRING header. Its layer is named
                    // after the file without its extension, so Delineation.xy loads as
                    // "Delineation", and it carries the grid's projection.
                    if (this.kryptonCheckBoxDelineateBasin.Checked)
                    {
                        if (File.Exists(this.fileNameTextBox.Text))
                        {
                            IList<string> lines = File.ReadAllLines(this.fileNameTextBox.Text).ToList();

                            EnterData data = new EnterData(this.fileNameTextBox.Text, FileAccess.Read, true);

                            try
                            {
                                string value = "";

                                if (!data.GetData("PROJ4_STRING", ref value))
                                {
                                    if (!string.IsNullOrEmpty(gridDataSource.GridData.Grid.ProjProjectionString))
                                        lines.Insert(0, "PROJ4_STRING : " + gridDataSource.GridData.Grid.ProjProjectionString);
                                }
                            }
                            finally
                            {
                                data.Dispose();
                            }

                            File.WriteAllLines(this.fileNameTextBox.Text, lines);

                            PresistableLayer delineateLayer = LayerFactory.GeometryLayer(this.fileNameTextBox.Text, StyleFactory.GetDefaultDelineationStyle());
                            delineateLayer.LayerName = Path.GetFileNameWithoutExtension(this.fileNameTextBox.Text);
                            delineateLayer.ProjectionInfoString = gridDataSource.GridData.Grid.ProjProjectionString;

                            if (LayerManager.GetLayerByName(delineateLayer.LayerName) == null)
                                LayerManager.InsertLayer(1, delineateLayer);
                            else
                            {
                                if (MessageBox.Show(Resources.DlgDelineateBasin_kryptonButton5_Click_3,
                                    Resources.DlgDelineateBasin_kryptonButton5_Click_Replace_Layer,
                                    MessageBoxButtons.YesNoCancel,
                                    MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    LayerManager.RemoveLayer(LayerManager.GetLayerByName(delineateLayer.LayerName), true, true);
                                    LayerManager.InsertLayer(1, delineateLayer);
                                }
                            }
                        }
                    }

                    LayerManager.ForceRefresh();

                    // Copies the keyword file written above (Basin.dat in the temp folder) to the
                    // chosen path, overwriting any file already there.
                    if (kryptonCheckBoxBasinGeometry.Checked)
                    {
                        File.Copy(enterData.FileName, this.textBoxBasinGeometry.Text, true);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Resources.DlgDelineateBasin_kryptonButton5_Click_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Each browse button opens its dialog at the current path and changes the text box only
        /// when the dialog returns OK, so cancelling keeps the old path.
        /// </summary>
        private void kryptonButtonBrowse_Click(object sender, EventArgs e)
        {
            saveFileDialog1.FileName = this.fileNameTextBox.Text;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                fileNameTextBox.Text = saveFileDialog1.FileName;
        }

        #region File browse part
        /// <summary>
        /// saveFileDialog2 is used only for the network file. All the other browse buttons share
        /// saveFileDialog1 and its resource-applied settings.
        /// </summary>
        private void kryptonButton3_Click(object sender, EventArgs e)
        {
            saveFileDialog2.FileName = this.textBoxNetworkFile.Text;
            if (saveFileDialog2.ShowDialog() == DialogResult.OK)
                textBoxNetworkFile.Text = saveFileDialog2.FileName;
        }

        private void kryptonButton2_Click(object sender, EventArgs e)
        {
            saveFileDialog1.FileName = this.textBoxSlope.Text;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                textBoxSlope.Text = saveFileDialog1.FileName;
        }

        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            saveFileDialog1.FileName = this.textBoxArea.Text;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                textBoxArea.Text = saveFileDialog1.FileName;
        }

        private void kryptonButton4_Click(object sender, EventArgs e)
        {
            saveFileDialog1.FileName = this.textBoxDirection.Text;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                textBoxDirection.Text = saveFileDialog1.FileName;
        }

        private void kryptonButton6_Click(object sender, EventArgs e)
        {
            saveFileDialog1.FileName = this.textBoxBasinGeometry.Text;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                textBoxBasinGeometry.Text = saveFileDialog1.FileName;
        }
        #endregion
    }
}
