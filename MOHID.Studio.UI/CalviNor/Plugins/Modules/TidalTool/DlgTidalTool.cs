/*
 * Collects named points picked on the map, writes them to an XYZ text file, and runs the external
 * mohid-tide program on a tide file, that points file and an output path. ValidateWindow fills
 * gridDatas with eligible grids, and Load binds that list to the grid combo box. The points list
 * drives both the data grid and the temp map layer, which is rebuilt from it after every change.
 * The Run handler writes the points, sets fileXYZ and calls processTidalTool. Only when
 * tidalToolSucceeded is set does it rewrite the output's gauge coordinates into a UTM grid's
 * projection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using CalviNor.Utils.Geometries;
using Common.Logging;
using DotSpatial.Projections;
using GeoAPI.Geometries;
using MOHID.Studio.API.Backgrounds;
using MOHID.Studio.API.BindingLists;
using MOHID.Studio.Business.Views;
using MOHID.Studio.Domain;
using MOHID.Studio.UI.Tools;
using NetTopologySuite.Geometries;
using Ninject;
using SharpMap.Data.Providers;
using SharpMap.Forms;
using SharpMap.Layers;

using MOHID.Studio.UI.Properties.Tida;

namespace CalviNor.Plugins.Modules.TidalTool
{
    /// <summary>
    /// Dialog to build and run the tidal tool
    /// </summary>
    public class DlgTidalTool : GenericMapToolWindow
    {
        /// <summary>
        /// Master list of picked points. Each handler that changes it also updates
        /// namedPointBindingSource and calls refreshTempLayerDataSource, so the grid and the map
        /// stay in step with it. savePoints writes it in list order.
        /// </summary>
        private  IList<NamedPoint> points = new List<NamedPoint>();

        /// <summary>
        /// Grids accepted by ValidateWindow. Load binds this list to the grid combo box, whose
        /// Current item is the grid Run checks and reprojects into.
        /// </summary>
        private IList<PresistableLayer> gridDatas = new List<PresistableLayer>();

        /// <summary>
        /// Path of the points file passed to mohid-tide as its second argument. Run sets it just
        /// before processTidalTool and empties it afterwards.
        /// </summary>
        private string fileXYZ = "";

        /// <summary>
        /// Cleared at the start of processTidalTool and set only after the process finished and its
        /// output was rewritten. Run reads it to decide whether to reproject the output.
        /// </summary>
        private bool tidalToolSucceeded;

        /// <summary>
        /// Creates a new <see cref="DlgTidalTool"/>
        /// </summary>
        public DlgTidalTool()
        {
            // Builds the controls and attaches most event handlers, including Load and
            // FormClosing. The map tool and current-row handlers are attached later, in Load.
            InitializeComponent();
        }

        /// <summary>
        /// Marked for Ninject property injection, which fills it after the constructor has run.
        /// </summary>
        [Inject]
        public ISolution Solution { get; set; }

        #region ValidateWindow
        /// <summary>
        /// An empty string means the window can open. Any other text is the message shown to the
        /// user.
        /// </summary>
        public override string ValidateWindow()
        {
            // Grids are appended to gridDatas, which feeds the grid combo box. Only grids in UTM
            // or geographic coordinates are kept.
            if (LayerManager.GetLayerByType(typeof(FastGridDataLayer)).Count == 0)
               return "No Grid Data available! \n" + "Please load/create a grid first.";
            else
                foreach (PresistableLayer pl in LayerManager.GetLayerByType(typeof(FastGridDataLayer)))
                {
                    // Passing true lets geographic grids through here, unlike the check Run makes
                    // after the tool has finished.
                    if (PresistableLayerIsUTMOrGeogrphic(pl, true))
                        gridDatas.Add(pl);
                }
                // Reached only when grid layers exist but none passed the coordinate check; the
                // earlier message covers the case with no grid layers at all.
                if (gridDatas.Count == 0) 
                    return "No Grid Data available in coordinate system WGS84 or UTM! \n" + "The tool will only work on this two systems.";
                else
                    return "";
        }

        /// <summary>
        /// Reads COORD_TIP from the grid file. UTM always passes, and geographic passes only when
        /// checkGeographic is true.
        /// </summary>
        private bool PresistableLayerIsUTMOrGeogrphic(PresistableLayer pl, bool checkGeographic)
        {
            bool ret = false;

            // The grid file is opened read-only and closed by the using block before the result is
            // returned.
            using (EnterData EnterDataGrid = new EnterData(pl.FileName, FileAccess.Read, true))
            {
                // The value stays -99 when the file has no COORD_TIP, and the grid is then
                // rejected.
                int CoordTip = -99;
                EnterDataGrid.GetData("COORD_TIP", ref CoordTip);
                // Example: with checkGeographic false, a grid whose COORD_TIP is geographic fails
                // this test and the method returns false.
                if (CoordTip == (int)CoordinateSystemNumber.UTM || (checkGeographic && CoordTip == (int)CoordinateSystemNumber.Geographic))
                {
                    ret = true;
                }
            }
            return ret;
        }
        #endregion

        #region Window Methods
        /// <summary>
        /// Binds the grid list that ValidateWindow filled, puts the temp layer on the map for the
        /// point handlers to write to, and binds the points list to the data grid.
        /// </summary>
        private void DlgTidalTool_Load(object sender, EventArgs e)
        {
            presistableLayerBindingSource.DataSource = gridDatas;
            // The temp layer holds the picked points in WGS84. Inserting it on top keeps them
            // drawn above the other layers.
            LayerManager.SetGeographicWgs84ProjectionOnLayer(geoTempLayer);
            LayerManager.InsertTopLayer(geoTempLayer);

            //subscribe to events
            MapBox.ActiveToolChanged += MapBox_ActiveToolChanged;
            // Its handler enables or disables both remove buttons, depending on whether a row is
            // current.
            namedPointBindingSource.CurrentChanged += namedPointBindingSource_CurrentChanged;

            //Databind the list of points
            namedPointBindingSource.DataSource = new SortableBindingList<NamedPoint>(points);
        }
        #endregion

        #region Krypton Copmponents
        /// <summary>
        /// Both reference boxes share isNumberFormat. Setting Handled to true drops the key before
        /// it reaches the text.
        /// </summary>
        private void kryptonTextBoxTimeRef_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = isNumberFormat(e);
        }

        private void kryptonTextBoxLevelRef_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = isNumberFormat(e);
        }

        /// <summary>
        /// Returns true to reject the key, since the caller stores it in Handled. Digits, control
        /// keys, the culture's decimal separator and negative sign are let through. A separator
        /// longer than one character never matches a single key.
        /// </summary>
        private bool isNumberFormat(KeyPressEventArgs e)
        {
            // The current culture decides which separator and sign are accepted, e.g. ',' as the
            // decimal mark in a culture that writes 1,5.
            NumberFormatInfo f = CultureInfo.CurrentCulture.NumberFormat;
            string decSeparator = f.NumberDecimalSeparator;
            string negativeSign = f.NegativeSign;

            //Only allow numbers, backspaces and number decimal separator
            if (!(Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar) || e.KeyChar.ToString().Equals(decSeparator) || e.KeyChar.ToString().Equals(negativeSign) || e.KeyChar == (char)Keys.Back))
            {
                // Any other character, such as a letter, is rejected.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs when the time reference box loses focus. It catches text such as a lone '-' or
        /// '1.2.3', which passes the key filter one key at a time but does not parse.
        /// </summary>
        private void kryptonTextBoxkryptonTextBoxTimeRef_Leave(object sender, EventArgs e)
        {
            double tryNumber = 0;
            // Text that does not parse in the current culture is reset to "0.00" when focus
            // leaves, so the external program always gets a number.
            if (!double.TryParse(kryptonTextBoxTimeRef.Text, out tryNumber)) kryptonTextBoxTimeRef.Text = "0.00";
        }

        private void kryptonTextBoxLevelRef_Leave(object sender, EventArgs e)
        {
            double tryNumber = 0;
            // Same rule as for the time reference: unparsable text becomes "0.00".
            if (!double.TryParse(kryptonTextBoxRefLevel.Text, out tryNumber)) kryptonTextBoxRefLevel.Text = "0.00";
        }

        /// <summary>
        /// Only a confirmed dialog changes the path. Run later checks that the file exists.
        /// </summary>
        private void kryptonButtonTideNc_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                kryptonTextBoxPathTideNc.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// The save dialog is shared with the points-file button, so its name and filter are set
        /// again on each click.
        /// </summary>
        private void kryptonButtonOutputFile_Click(object sender, EventArgs e)
        {
            saveFileDialog1.FileName = "Tide_x.dat";
            saveFileDialog1.Filter = "DATA Files|*.dat|All Files|*.*";
            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                kryptonTextBoxPathOutputFile.Text = saveFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Uses the same shared dialog as the output button, set up here for .xyz files.
        /// </summary>
        private void kryptonButtonXYZfile_Click(object sender, EventArgs e)
        {
            saveFileDialog1.FileName = "XYZpoints.xyz";
            saveFileDialog1.Filter = "XYZ|*.xyz|All Files|*.*";
            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                kryptonTextBoxXYZfile.Text = saveFileDialog1.FileName;
            }
        }

        /// <summary>
        /// The checks run in this order: tide file exists, output folder exists, the optional
        /// points folder exists, then a grid is selected. The first failed check shows a warning,
        /// and the external program is not run.
        /// </summary>
        private void kryptonButtonRun_Click(object sender, EventArgs e)
        {
            progressBarForTools.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            progressBarForTools.Visible = true;
            if (File.Exists(kryptonTextBoxPathTideNc.Text) == false)
            {
                MessageBox.Show(MOHID.Studio.UI.Properties.Tida.Properties.Resources.DlgTidalTool_kryptonButtonRun_Click_The_Tide_nc_file_was_not_found,
                                MOHID.Studio.UI.Properties.Tida.Properties.Resources.DlgTidalTool_kryptonButtonRun_Click_File_not_found,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (string.IsNullOrWhiteSpace(kryptonTextBoxPathOutputFile.Text) || Directory.Exists(Path.GetDirectoryName(kryptonTextBoxPathOutputFile.Text)) == false)
            {
                // This warning also appears for a bare file name with no folder. GetDirectoryName
                // returns an empty string for it, and Directory.Exists gives false for an empty
                // string.
                MessageBox.Show(MOHID.Studio.UI.Properties.Tida.Properties.Resources.DlgTidalTool_kryptonButtonRun_Click_The_path_selected_for_the_output_file_is_not_valid_,
                                MOHID.Studio.UI.Properties.Tida.Properties.Resources.DlgTidalTool_kryptonButtonRun_Click_Invalid_path,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
            else
            {
                // An empty box selects the temp file path below. Any other text must name a file
                // in an existing folder.
                if (kryptonTextBoxXYZfile.Text != "")
                {
                    if (Directory.Exists(Path.GetDirectoryName(kryptonTextBoxXYZfile.Text)) == false)
                    {
                        MessageBox.Show(MOHID.Studio.UI.Properties.Tida.Properties.Resources.DlgTidalTool_kryptonButtonRun_Click_The_path_selected_for_the_points_file_is_not_valid_,
                                        MOHID.Studio.UI.Properties.Tida.Properties.Resources.DlgTidalTool_kryptonButtonRun_Click_Invalid_path,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // The points are written to the user's file before fileXYZ is set.
                    // processTidalTool reads fileXYZ for its second argument.
                    savePoints(kryptonTextBoxXYZfile.Text);
                    fileXYZ = kryptonTextBoxXYZfile.Text;
                }
                else
                {
                    // When no points file is chosen, the points go to a fixed temp file that is
                    // overwritten on every run. Its folders are created on demand.
                    fileXYZ = Path.Combine((Path.Combine((Path.Combine(Path.GetTempPath(), @"Action Telnovio")), @"MOHID Studio")), @"XYZtempfile.xyz");
                    if (Directory.Exists(Path.GetDirectoryName(fileXYZ)) == false)
                        createTempDirectory();
                    savePoints(fileXYZ);
                }
                // The grid check comes after the points file is written, so the file exists even
                // when the run stops here.
                if (presistableLayerBindingSource.Current == null)
                {
                    MessageBox.Show(MOHID.Studio.UI.Properties.Tida.Properties.Resources.Dlg_TidalTool_NoDTMSelected,
                                       MOHID.Studio.UI.Properties.Tida.Properties.Resources.DlgTidalTool_processTidalTool_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Blocks the UI thread until the process ends or its 60 s wait runs out.
                processTidalTool();
                // fileXYZ is cleared so that each run decides afresh between the user's points
                // file and the temp file.
                fileXYZ = "";
                progressBarForTools.Visible = false;
                // Reprojection runs only for UTM grids, because the check passes false for the
                // geographic option. Output for geographic grids keeps the WGS84 coordinates the
                // external tool wrote. It must run after processTidalTool, since it edits the
                // output file that tool produced.
                if (tidalToolSucceeded && PresistableLayerIsUTMOrGeogrphic((PresistableLayer)presistableLayerBindingSource.Current, false))
                    ProcessUTMCoordinates((PresistableLayer)presistableLayerBindingSource.Current);
            }
        }

        /// <summary>
        /// Rewrites the METRIC_X and METRIC_Y values of each gauge block in the output file, in
        /// place, from WGS84 into the grid's projection. The grid is loaded once, and its
        /// projection string is reused for every block.
        /// </summary>
        private void ProcessUTMCoordinates( PresistableLayer pl)
        {
            //get porjection string from grid
            GridData grid = new GridData(pl.FileName);

            // ReadWrite access is needed because SetData below edits values inside the extracted
            // blocks.
            using (EnterData oFile = new EnterData(kryptonTextBoxPathOutputFile.Text, FileAccess.ReadWrite, true))
            {
                // Each ExtractBlock call moves to the next gauge block and returns false after the
                // last one.
                while (oFile.ExtractBlock("<begingauge>", "<endgauge>"))
                {
                    double metricx = -999;
                    double metricy = -999;

                    oFile.GetData("METRIC_X", ref metricx);
                    oFile.GetData("METRIC_Y", ref metricy);

                    // The sentinel stays at -999 when a gauge block lacks METRIC_X or METRIC_Y, so
                    // such blocks are left untouched.
                    if (metricx > -999 && metricy > -999)
                    {
                        // X is passed first, matching the longitude-then-latitude order of the
                        // WGS84 source.
                        IPoint point = new Point(metricx, metricy);
                        
                        // A new transformation is built for every block, with the same source and
                        // target each time.
                        CoordinateTransformation ct = new CoordinateTransformation();

                        // Source is WGS84 because the picked points are stored in the WGS84 temp
                        // layer's projection. Target is the grid's own projection string.
                        ct.Source = ProjectionInfo.FromProj4String(KnownCoordinateSystems.Geographic.World.WGS1984.ToProj4String());
                        ct.Target = ProjectionInfo.FromProj4String(grid.Grid.ProjProjectionString);

                        // The result is a new point in the grid's units, e.g. metres for a UTM
                        // grid. It replaces the local variable before being written back.
                        point = GeometryTransform.TransformPoint(point, ct.Source, ct.Target, new GeometryFactory());

                        // SetData writes into the block selected by the current ExtractBlock call.
                        oFile.SetData("METRIC_X", point.X);
                        oFile.SetData("METRIC_Y", point.Y);
                    }
                }
                // Save is called once after every gauge block has been updated, so all edits reach
                // the file together.
                oFile.Save();
            }
        }

        /// <summary>
        /// Creates the two nested temp folders one level at a time and leaves folders that already
        /// exist as they are.
        /// </summary>
        private void createTempDirectory()
        {
            string firstDir = Path.Combine(Path.GetTempPath(), @"Action Telnovio");
            if (Directory.Exists(firstDir) == false)
                Directory.CreateDirectory(firstDir);
            string secondDir = Path.Combine(firstDir, @"MOHID Studio");
            if (Directory.Exists(secondDir) == false)
                Directory.CreateDirectory(secondDir);
        }

        /// <summary>
        /// Each early return below leaves tidalToolSucceeded false, so Run does not try to
        /// reproject an output that was never produced.
        /// </summary>
        private void processTidalTool()
        {
            //Start MOHID Tide
            tidalToolSucceeded = false;
            Process processTidalTool = new Process();
            // The external program is looked up in a TidalTool folder under the application base
            // directory.
            processTidalTool.StartInfo.WorkingDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"TidalTool");
            // The folder and the executable are checked separately, so the warning names the exact
            // path that is missing.
            if (!Directory.Exists(processTidalTool.StartInfo.WorkingDirectory))
            {
                MessageBox.Show(MOHID.Studio.UI.Properties.Tida.Properties.Resources.DlgTidalTool_processTidalTool_ + processTidalTool.StartInfo.WorkingDirectory,
                                MOHID.Studio.UI.Properties.Tida.Properties.Resources.DlgTidalTool_kryptonButtonRun_Click_File_not_found,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            processTidalTool.StartInfo.FileName = Path.Combine(processTidalTool.StartInfo.WorkingDirectory, "mohid-tide.exe");
            if (!File.Exists(processTidalTool.StartInfo.FileName))
            {
                MessageBox.Show(MOHID.Studio.UI.Properties.Tida.Properties.Resources.DlgTidalTool_processTidalTool_ + processTidalTool.StartInfo.FileName,
                                MOHID.Studio.UI.Properties.Tida.Properties.Resources.DlgTidalTool_kryptonButtonRun_Click_File_not_found,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Redirecting output requires UseShellExecute false, and CreateNoWindow hides the
            // console.
            processTidalTool.StartInfo.RedirectStandardOutput = true;
            processTidalTool.StartInfo.RedirectStandardError = true;
            processTidalTool.StartInfo.UseShellExecute = false;
            processTidalTool.StartInfo.CreateNoWindow = true;

            // The argument order is tide file, points file, output file, time reference, reference
            // level. Paths are quoted so spaces survive. The two numbers are read in the current
            // culture and passed with '.' as the decimal mark.
            processTidalTool.StartInfo.Arguments = "\"" + kryptonTextBoxPathTideNc.Text + "\" \"" + fileXYZ +
                                                    "\" \"" + kryptonTextBoxPathOutputFile.Text + "\" " +
                                                    ToInvariantNumber(kryptonTextBoxTimeRef.Text) + " " + ToInvariantNumber(kryptonTextBoxRefLevel.Text);

            // The logger is created before the try so that the catch can record the failure.
            ILog logger = LogManager.GetLogger(typeof(DlgTidalTool));
            try
            {
                // Start throws when the program cannot be launched. That error and the timeout
                // below both land in the catch.
                processTidalTool.Start();
                // No data handlers are attached, so output and error lines are read and dropped.
                // Reading them keeps the child from stalling when a pipe buffer fills.
                processTidalTool.BeginOutputReadLine();
                processTidalTool.BeginErrorReadLine();
                // This waits at most 60000 ms (60 s). The output file is read only once the
                // process has finished.
                if (!processTidalTool.WaitForExit(60000))
                    throw new TimeoutException("mohid-tide did not finish within 60 s.");

                // The output is read and written back whole. File.WriteAllLines writes UTF-8 text
                // with the platform line endings, so the file's encoding and newlines are
                // normalised here.
                string[] words = File.ReadAllLines(kryptonTextBoxPathOutputFile.Text);

                File.WriteAllLines(kryptonTextBoxPathOutputFile.Text, words);

                // Reached only when the wait succeeded and the output file could be read and
                // written. A missing output file makes ReadAllLines throw into the catch.
                tidalToolSucceeded = true;
                MessageBox.Show("Files created!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                logger.Error("An unexpected error has occurred while trying run mohid-tide!", ex);
                MessageBox.Show(MOHID.Studio.UI.Properties.Tida.Properties.Resources.DlgTidalTool_processTidalTool_An_unexpected_error_has_occurred_, MOHID.Studio.UI.Properties.Tida.Properties.Resources.DlgTidalTool_processTidalTool_Error,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Turns text parsed in the current culture into invariant form, e.g. "1,5" in a
        /// comma-decimal culture becomes "1.5". Text that does not parse is passed through
        /// unchanged.
        /// </summary>
        private static string ToInvariantNumber(string text)
        {
            double value;
            return double.TryParse(text, out value) ? value.ToString(CultureInfo.InvariantCulture) : text;
        }

        /// <summary>
        /// Writes the points in list order between &lt;begin_xyz&gt; and &lt;end_xyz&gt; tags.
        /// File.CreateText replaces any existing file at that path.
        /// </summary>
        private void savePoints(string filename)
        {
            StreamWriter sw;

            try
            {
                sw = File.CreateText(filename);
                // With AutoFlush off, writes are buffered until Close flushes them.
                sw.AutoFlush = false;

                sw.WriteLine("<begin_xyz>");

                foreach (NamedPoint point in points)
                {
                    // Invariant culture keeps '.' as the decimal mark whatever the user's locale.
                    // Each line is "X Y Z Name", e.g. "-8.1235 41.15 0 Point_1".
                    sw.WriteLine(point.X.ToString(CultureInfo.InvariantCulture.NumberFormat) + " "
                                 + point.Y.ToString(CultureInfo.InvariantCulture.NumberFormat) + " "
                                 + point.Z.ToString(CultureInfo.InvariantCulture.NumberFormat) + " "
                                 + point.Name);
                }

                // The closing tag is written without a trailing newline.
                sw.Write("<end_xyz>");
                sw.Close();
                sw.Dispose();
            }
            catch (Exception ex)
            {
                // Any I/O failure, such as a path without write access, is logged with the file
                // name and reported to the user. The method still returns normally to its caller.
                ILog logger = LogManager.GetLogger(typeof(DlgTidalTool));
                logger.Error("Error while saving the xyz file @: " + filename + " .", ex);
                MessageBox.Show(MOHID.Studio.UI.Properties.Tida.Properties.Resources.DlgTidalTool_savePoints_Error_while_saving_the_xyz_file,
                                MOHID.Studio.UI.Properties.Tida.Properties.Resources.DlgTidalTool_processTidalTool_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Raised whenever the current row changes, including when the data source is replaced
        /// after a removal.
        /// </summary>
        private void namedPointBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            //disable remove point button when is nothing slected on bindingSource (empty)
            kryptonButtonRemovePoint.Enabled = (namedPointBindingSource.Current != null);
            // Both remove buttons follow whether any row is current, so they are disabled when the
            // list is empty.
            kryptonButtonRemoveAllPoints.Enabled = (namedPointBindingSource.Current != null);
        }

        /// <summary>
        /// Reads MapBox.ActiveTool rather than the tool argument.
        /// </summary>
        private void MapBox_ActiveToolChanged(MapBox.Tools tool)
        {
            // Keeps the check button in step when the tool is changed elsewhere on the map.
            kryptonCheckButtonSelectOnMap.Checked = (MapBox.ActiveTool == MapBox.Tools.PointSelect);
        }

        /// <summary>
        /// After a Yes answer, removes each selected row's NamedPoint from points, rebinds the grid
        /// to a new list built from points, and rebuilds the temp layer.
        /// </summary>
        private void kryptonButtonRemovePoint_Click(object sender, EventArgs e)
        {
            //Confirmation message to remove the selected point(s)
            string message = MOHID.Studio.UI.Properties.Tida.Properties.Resources.DlgTidalTool_kryptonButtonRemovePoint_Click_Remove_the_selected_point_;
            // Only the word in the confirmation text is changed for more than one row.
            if (gridDataPointKryptonDataGridView.SelectedRows.Count > 1)
                message = message.Replace("point", "points");

            if (MessageBox.Show(message, MOHID.Studio.UI.Properties.Tida.Properties.Resources.DlgTidalTool_kryptonButtonRemovePoint_Click_Remove_points,
                                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                //Remove the selected point(s)
                foreach (DataGridViewRow row in gridDataPointKryptonDataGridView.SelectedRows)
                {
                    // DataBoundItem is the NamedPoint shown in that row. Remove finds it in points
                    // using NamedPoint's Equals.
                    var p = row.DataBoundItem as NamedPoint;
                    points.Remove(p);
                }

                //Refresh binding list
                namedPointBindingSource.DataSource = new SortableBindingList<NamedPoint>(points);

                //Refresh to Temp Layer
                refreshTempLayerDataSource();
                LayerManager.ForceRefresh();
            }
        }

        /// <summary>
        /// Clears every point, not only the selected ones. No and Cancel both leave the list
        /// unchanged.
        /// </summary>
        private void kryptonButtonRemoveAllPoints_Click(object sender, EventArgs e)
        {
            //Confirmation message to remove all selected points
            if (MessageBox.Show(MOHID.Studio.UI.Properties.Tida.Properties.Resources.DlgTidalTool_kryptonButtonRemoveAllPoints_Click_Remove_all_the_points_,
                                MOHID.Studio.UI.Properties.Tida.Properties.Resources.DlgTidalTool_kryptonButtonRemoveAllPoints_Click_Remove_all_points,
                                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                //Remove all the selected points
                points.Clear();

                //Refresh binding list
                namedPointBindingSource.DataSource = new SortableBindingList<NamedPoint>(points);

                //Refresh to Temp Layer
                refreshTempLayerDataSource();
                LayerManager.ForceRefresh();
            }
        }

        /// <summary>
        /// Called when the map tool defines a geometry. The geometry is cast to IPoint, so only
        /// point geometries are expected here.
        /// </summary>
        protected override void MapBox_GeometryDefined(IGeometry geometry)
        {
            IPoint point = (IPoint)geometry;

            // The picked point comes in the map's projection and is converted to the temp layer's
            // WGS84. A null transformation means no conversion is needed.
            var ct = LayerManager.CreateCoordinateTransformationBetweenLayers(LayerManager.ProjectionInfoString,
                                                                              geoTempLayer.ProjectionInfoString);

            //reproject layer
            if (ct != null)
                point = GeometryTransform.TransformPoint(point, ct.Source, ct.Target, NetTopologySuite.Geometries.GeometryFactory.Default);

            //add Z to point, default must be 0
            point.Z = 0;

            // X and Y are rounded to the decimal places set in the numeric box (0 to 8, default
            // 4), e.g. -8.123456 becomes -8.1235. The name uses the count plus one, so names can
            // repeat after points are removed.
            var newPoint = new NamedPoint(Math.Round(point.X, (int)kryptonNumericDecimalPlaces.Value), Math.Round(point.Y, (int)kryptonNumericDecimalPlaces.Value), point.Z, "Point_" + (points.Count + 1));

            points.Add(newPoint);
            namedPointBindingSource.Add(newPoint);

            // The map layer is redrawn from points, which now holds the new point.
            refreshTempLayerDataSource();
            LayerManager.ForceRefresh();
        }
        
        /// <summary>
        /// previousTool is written here and read back when the button is unchecked.
        /// </summary>
        private void kryptonCheckButtonSelectOnMap_Click(object sender, EventArgs e)
        {
            if (kryptonCheckButtonSelectOnMap.Checked)
            {
                // The active tool is remembered so that unchecking the button restores it.
                previousTool = MapBox.ActiveTool;
                MapBox.ActiveTool = MapBox.Tools.PointSelect;
            }
            else
            {
                MapBox.ActiveTool = previousTool;
            }
        }

        private void gridDataPointKryptonDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Edited X, Y or name values are pushed back to the map layer.
            refreshTempLayerDataSource();
            LayerManager.ForceRefresh();
        }
        #endregion

        /// <summary>
        /// Clears and refills the NamedGeometryProvider behind the temp layer. The casts require
        /// the layer to be a VectorLayer that uses that provider.
        /// </summary>
        private void refreshTempLayerDataSource()
        {
            // The layer's geometries are rebuilt from the points list every time, so edits,
            // removals and additions all show on the map.
            var source = (NamedGeometryProvider) ((VectorLayer)geoTempLayer.Layer).DataSource;
            source.NamedGeometryCollection.NamedGeometries.Clear();
            
            foreach (var p in points)
                source.AddNamedGeometry(new NamedGeometry(p.Name, new Point(p.X,p.Y,p.Z)));
        }

        /// <summary>
        /// Undoes the InsertTopLayer done in Load, so the picked points leave the map together with
        /// the dialog.
        /// </summary>
        private void DlgTidalTool_FormClosing(object sender, FormClosingEventArgs e)
        {
            // remove temp layer
            LayerManager.RemoveLayer(geoTempLayer, true, true);
        }

        /// <summary>
        /// Process.Start with an address hands it to the system's registered handler instead of
        /// running a program.
        /// </summary>
        private void linkLabelFES_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("ftp://ftp.legos.obs-mip.fr/pub/soa/maree/tide_model/global_solution/fes2004/tide/tide.fes2004.nc");
        }

        #region Designer

        /// <summary>
        /// Holds the components created with this container, such as the two binding sources, so
        /// that Dispose can release them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the container's components only when disposing is true, then lets the base
        /// window release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, suspends layout while setting them up, wires the event handlers,
        /// binds the data grid and combo box to their binding sources, and then resumes layout. The
        /// decimal places box is limited to 8 and starts at 4, and the data grid allows a single
        /// whole-row selection.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgTidalTool));
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabel7 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.linkLabelFES = new System.Windows.Forms.LinkLabel();
            this.kryptonButtonXYZfile = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonTextBoxXYZfile = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButtonRun = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonButtonOutputFile = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonButtonTideNc = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonTextBoxPathOutputFile = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonTextBoxPathTideNc = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonTextBoxRefLevel = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonTextBoxTimeRef = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabel12 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonNumericDecimalPlaces = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.kryptonCheckButtonSelectOnMap = new ComponentFactory.Krypton.Toolkit.KryptonCheckButton();
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonButtonRemovePoint = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonButtonRemoveAllPoints = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.gridDataPointKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.xDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.yDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.namedPointBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.collapsingHeaderGroup1 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonLabel8 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.presistableLayerKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.presistableLayerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel1)).BeginInit();
            this.kryptonSplitContainerBasePanel.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel2)).BeginInit();
            this.kryptonSplitContainerBasePanel.Panel2.SuspendLayout();
            this.kryptonSplitContainerBasePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanelToolDescription)).BeginInit();
            this.kryptonPanelToolDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanelMain)).BeginInit();
            this.kryptonPanelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDataPointKryptonDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.namedPointBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.collapsingHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.collapsingHeaderGroup1.Panel)).BeginInit();
            this.collapsingHeaderGroup1.Panel.SuspendLayout();
            this.collapsingHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonSplitContainerBasePanel.Panel1
            // 
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.collapsingHeaderGroup1);
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup3);
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup2);
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup1);
            // 
            // kryptonPanelToolDescription
            // 
            this.kryptonPanelToolDescription.StateNormal.Color1 = System.Drawing.Color.White;
            // 
            // kryptonPanelMain
            // 
            this.kryptonPanelMain.StateNormal.Color1 = System.Drawing.Color.DarkGray;
            this.kryptonPanelMain.StateNormal.Color2 = System.Drawing.Color.LightGray;
            this.kryptonPanelMain.StateNormal.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Rounding3;
            // 
            // kryptonHeaderGroup3
            // 
            resources.ApplyResources(this.kryptonHeaderGroup3, "kryptonHeaderGroup3");
            this.kryptonHeaderGroup3.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup3.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            // 
            // kryptonHeaderGroup3.Panel
            // 
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel7);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.linkLabelFES);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButtonXYZfile);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonTextBoxXYZfile);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButtonRun);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButtonOutputFile);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButtonTideNc);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonTextBoxPathOutputFile);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonTextBoxPathTideNc);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonTextBoxRefLevel);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonTextBoxTimeRef);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel6);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel3);
            resources.ApplyResources(this.kryptonHeaderGroup3.Panel, "kryptonHeaderGroup3.Panel");
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // kryptonLabel7
            // 
            resources.ApplyResources(this.kryptonLabel7, "kryptonLabel7");
            this.kryptonLabel7.Name = "kryptonLabel7";
            this.kryptonLabel7.Values.Text = resources.GetString("kryptonLabel7.Values.Text");
            // 
            // linkLabelFES
            // 
            resources.ApplyResources(this.linkLabelFES, "linkLabelFES");
            this.linkLabelFES.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.linkLabelFES.Name = "linkLabelFES";
            this.linkLabelFES.TabStop = true;
            this.linkLabelFES.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFES_LinkClicked);
            // 
            // kryptonButtonXYZfile
            // 
            resources.ApplyResources(this.kryptonButtonXYZfile, "kryptonButtonXYZfile");
            this.kryptonButtonXYZfile.Name = "kryptonButtonXYZfile";
            this.kryptonButtonXYZfile.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Open;
            this.kryptonButtonXYZfile.Values.Text = resources.GetString("kryptonButtonXYZfile.Values.Text");
            this.kryptonButtonXYZfile.Click += new System.EventHandler(this.kryptonButtonXYZfile_Click);
            // 
            // kryptonTextBoxXYZfile
            // 
            resources.ApplyResources(this.kryptonTextBoxXYZfile, "kryptonTextBoxXYZfile");
            this.kryptonTextBoxXYZfile.Name = "kryptonTextBoxXYZfile";
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonButtonRun
            // 
            resources.ApplyResources(this.kryptonButtonRun, "kryptonButtonRun");
            this.kryptonButtonRun.Name = "kryptonButtonRun";
            this.kryptonButtonRun.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Execute;
            this.kryptonButtonRun.Values.Text = resources.GetString("kryptonButtonRun.Values.Text");
            this.kryptonButtonRun.Click += new System.EventHandler(this.kryptonButtonRun_Click);
            // 
            // kryptonButtonOutputFile
            // 
            resources.ApplyResources(this.kryptonButtonOutputFile, "kryptonButtonOutputFile");
            this.kryptonButtonOutputFile.Name = "kryptonButtonOutputFile";
            this.kryptonButtonOutputFile.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Open;
            this.kryptonButtonOutputFile.Values.Text = resources.GetString("kryptonButtonOutputFile.Values.Text");
            this.kryptonButtonOutputFile.Click += new System.EventHandler(this.kryptonButtonOutputFile_Click);
            // 
            // kryptonButtonTideNc
            // 
            resources.ApplyResources(this.kryptonButtonTideNc, "kryptonButtonTideNc");
            this.kryptonButtonTideNc.Name = "kryptonButtonTideNc";
            this.kryptonButtonTideNc.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Folder;
            this.kryptonButtonTideNc.Values.Text = resources.GetString("kryptonButtonTideNc.Values.Text");
            this.kryptonButtonTideNc.Click += new System.EventHandler(this.kryptonButtonTideNc_Click);
            // 
            // kryptonTextBoxPathOutputFile
            // 
            resources.ApplyResources(this.kryptonTextBoxPathOutputFile, "kryptonTextBoxPathOutputFile");
            this.kryptonTextBoxPathOutputFile.Name = "kryptonTextBoxPathOutputFile";
            // 
            // kryptonTextBoxPathTideNc
            // 
            resources.ApplyResources(this.kryptonTextBoxPathTideNc, "kryptonTextBoxPathTideNc");
            this.kryptonTextBoxPathTideNc.Name = "kryptonTextBoxPathTideNc";
            // 
            // kryptonTextBoxRefLevel
            // 
            resources.ApplyResources(this.kryptonTextBoxRefLevel, "kryptonTextBoxRefLevel");
            this.kryptonTextBoxRefLevel.Name = "kryptonTextBoxRefLevel";
            this.kryptonTextBoxRefLevel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.kryptonTextBoxLevelRef_KeyPress);
            this.kryptonTextBoxRefLevel.Leave += new System.EventHandler(this.kryptonTextBoxLevelRef_Leave);
            // 
            // kryptonTextBoxTimeRef
            // 
            resources.ApplyResources(this.kryptonTextBoxTimeRef, "kryptonTextBoxTimeRef");
            this.kryptonTextBoxTimeRef.Name = "kryptonTextBoxTimeRef";
            this.kryptonTextBoxTimeRef.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.kryptonTextBoxTimeRef_KeyPress);
            this.kryptonTextBoxTimeRef.Leave += new System.EventHandler(this.kryptonTextBoxkryptonTextBoxTimeRef_Leave);
            // 
            // kryptonLabel6
            // 
            resources.ApplyResources(this.kryptonLabel6, "kryptonLabel6");
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
            // 
            // kryptonLabel5
            // 
            resources.ApplyResources(this.kryptonLabel5, "kryptonLabel5");
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
            // 
            // kryptonLabel4
            // 
            resources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // kryptonHeaderGroup1
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.HeaderStyleSecondary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Primary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel12);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonNumericDecimalPlaces);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonCheckButtonSelectOnMap);
            resources.ApplyResources(this.kryptonHeaderGroup1.Panel, "kryptonHeaderGroup1.Panel");
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonLabel12
            // 
            resources.ApplyResources(this.kryptonLabel12, "kryptonLabel12");
            this.kryptonLabel12.Name = "kryptonLabel12";
            this.kryptonLabel12.Values.Text = resources.GetString("kryptonLabel12.Values.Text");
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonNumericDecimalPlaces
            // 
            resources.ApplyResources(this.kryptonNumericDecimalPlaces, "kryptonNumericDecimalPlaces");
            this.kryptonNumericDecimalPlaces.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.kryptonNumericDecimalPlaces.Name = "kryptonNumericDecimalPlaces";
            this.kryptonNumericDecimalPlaces.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // kryptonCheckButtonSelectOnMap
            // 
            resources.ApplyResources(this.kryptonCheckButtonSelectOnMap, "kryptonCheckButtonSelectOnMap");
            this.kryptonCheckButtonSelectOnMap.Name = "kryptonCheckButtonSelectOnMap";
            this.kryptonCheckButtonSelectOnMap.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Location;
            this.kryptonCheckButtonSelectOnMap.Values.Text = resources.GetString("kryptonCheckButtonSelectOnMap.Values.Text");
            this.kryptonCheckButtonSelectOnMap.Click += new System.EventHandler(this.kryptonCheckButtonSelectOnMap_Click);
            // 
            // kryptonHeaderGroup2
            // 
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            // 
            // kryptonHeaderGroup2.Panel
            // 
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButtonRemovePoint);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButtonRemoveAllPoints);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.gridDataPointKryptonDataGridView);
            resources.ApplyResources(this.kryptonHeaderGroup2.Panel, "kryptonHeaderGroup2.Panel");
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // kryptonButtonRemovePoint
            // 
            resources.ApplyResources(this.kryptonButtonRemovePoint, "kryptonButtonRemovePoint");
            this.kryptonButtonRemovePoint.Name = "kryptonButtonRemovePoint";
            this.kryptonButtonRemovePoint.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Delete;
            this.kryptonButtonRemovePoint.Values.Text = resources.GetString("kryptonButtonRemovePoint.Values.Text");
            this.kryptonButtonRemovePoint.Click += new System.EventHandler(this.kryptonButtonRemovePoint_Click);
            // 
            // kryptonButtonRemoveAllPoints
            // 
            resources.ApplyResources(this.kryptonButtonRemoveAllPoints, "kryptonButtonRemoveAllPoints");
            this.kryptonButtonRemoveAllPoints.Name = "kryptonButtonRemoveAllPoints";
            this.kryptonButtonRemoveAllPoints.Values.Image = global::MOHID.Studio.UI.Properties.Resources.List;
            this.kryptonButtonRemoveAllPoints.Values.Text = resources.GetString("kryptonButtonRemoveAllPoints.Values.Text");
            this.kryptonButtonRemoveAllPoints.Click += new System.EventHandler(this.kryptonButtonRemoveAllPoints_Click);
            // 
            // gridDataPointKryptonDataGridView
            // 
            this.gridDataPointKryptonDataGridView.AllowUserToAddRows = false;
            this.gridDataPointKryptonDataGridView.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.gridDataPointKryptonDataGridView, "gridDataPointKryptonDataGridView");
            this.gridDataPointKryptonDataGridView.AutoGenerateColumns = false;
            this.gridDataPointKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.xDataGridViewTextBoxColumn,
            this.yDataGridViewTextBoxColumn,
            this.nameDataGridViewTextBoxColumn});
            this.gridDataPointKryptonDataGridView.DataSource = this.namedPointBindingSource;
            this.gridDataPointKryptonDataGridView.MultiSelect = false;
            this.gridDataPointKryptonDataGridView.Name = "gridDataPointKryptonDataGridView";
            this.gridDataPointKryptonDataGridView.RowHeadersVisible = false;
            this.gridDataPointKryptonDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gridDataPointKryptonDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // xDataGridViewTextBoxColumn
            // 
            this.xDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.xDataGridViewTextBoxColumn.DataPropertyName = "X";
            resources.ApplyResources(this.xDataGridViewTextBoxColumn, "xDataGridViewTextBoxColumn");
            this.xDataGridViewTextBoxColumn.Name = "xDataGridViewTextBoxColumn";
            // 
            // yDataGridViewTextBoxColumn
            // 
            this.yDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.yDataGridViewTextBoxColumn.DataPropertyName = "Y";
            resources.ApplyResources(this.yDataGridViewTextBoxColumn, "yDataGridViewTextBoxColumn");
            this.yDataGridViewTextBoxColumn.Name = "yDataGridViewTextBoxColumn";
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // namedPointBindingSource
            // 
            this.namedPointBindingSource.DataSource = typeof(MOHID.Studio.Business.Views.NamedPoint);
            // 
            // collapsingHeaderGroup1
            // 
            resources.ApplyResources(this.collapsingHeaderGroup1, "collapsingHeaderGroup1");
            this.collapsingHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.collapsingHeaderGroup1.HeaderVisibleSecondary = false;
            this.collapsingHeaderGroup1.InitialStateCollapsed = false;
            this.collapsingHeaderGroup1.Name = "collapsingHeaderGroup1";
            // 
            // collapsingHeaderGroup1.Panel
            // 
            resources.ApplyResources(this.collapsingHeaderGroup1.Panel, "collapsingHeaderGroup1.Panel");
            this.collapsingHeaderGroup1.Panel.Controls.Add(this.kryptonLabel8);
            this.collapsingHeaderGroup1.Panel.Controls.Add(this.presistableLayerKryptonComboBox);
            this.collapsingHeaderGroup1.ValuesPrimary.Heading = resources.GetString("collapsingHeaderGroup1.ValuesPrimary.Heading");
            this.collapsingHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("collapsingHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonLabel8
            // 
            resources.ApplyResources(this.kryptonLabel8, "kryptonLabel8");
            this.kryptonLabel8.Name = "kryptonLabel8";
            this.kryptonLabel8.Values.Text = resources.GetString("kryptonLabel8.Values.Text");
            // 
            // presistableLayerKryptonComboBox
            // 
            resources.ApplyResources(this.presistableLayerKryptonComboBox, "presistableLayerKryptonComboBox");
            this.presistableLayerKryptonComboBox.DataSource = this.presistableLayerBindingSource;
            this.presistableLayerKryptonComboBox.DisplayMember = "LayerName";
            this.presistableLayerKryptonComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.presistableLayerKryptonComboBox.DropDownWidth = 234;
            this.presistableLayerKryptonComboBox.Name = "presistableLayerKryptonComboBox";
            this.presistableLayerKryptonComboBox.ValueMember = "DataChanged";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "tide.nc";
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "dat";
            // 
            // presistableLayerBindingSource
            // 
            this.presistableLayerBindingSource.DataSource = typeof(CalviNor.GIS.LayerManager.PresistableLayer);
            // 
            // DlgTidalTool
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Name = "DlgTidalTool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgTidalTool_FormClosing);
            this.Load += new System.EventHandler(this.DlgTidalTool_Load);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel1)).EndInit();
            this.kryptonSplitContainerBasePanel.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel2)).EndInit();
            this.kryptonSplitContainerBasePanel.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel)).EndInit();
            this.kryptonSplitContainerBasePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanelToolDescription)).EndInit();
            this.kryptonPanelToolDescription.ResumeLayout(false);
            this.kryptonPanelToolDescription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanelMain)).EndInit();
            this.kryptonPanelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup3.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridDataPointKryptonDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.namedPointBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.collapsingHeaderGroup1.Panel)).EndInit();
            this.collapsingHeaderGroup1.Panel.ResumeLayout(false);
            this.collapsingHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.collapsingHeaderGroup1)).EndInit();
            this.collapsingHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup3;
        /// <summary>
        /// MultiSelect is off and whole rows are selected, so the remove button acts on one row at
        /// a time.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView gridDataPointKryptonDataGridView;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonRemoveAllPoints;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonOutputFile;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonTideNc;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxPathOutputFile;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxPathTideNc;
        /// <summary>
        /// Its text, converted by ToInvariantNumber, is the fifth argument passed to mohid-tide.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxRefLevel;
        /// <summary>
        /// Its text, converted by ToInvariantNumber, is the fourth argument passed to mohid-tide.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxTimeRef;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonRemovePoint;
        /// <summary>
        /// Used only for the tide file, with tide.nc as its default name.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// Shared by the output and points-file buttons, each of which sets its own file name and
        /// filter before showing it.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonRun;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown kryptonNumericDecimalPlaces;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckButton kryptonCheckButtonSelectOnMap;
        /// <summary>
        /// Feeds the data grid. Load replaces its DataSource with a binding list built from points.
        /// </summary>
        private System.Windows.Forms.BindingSource namedPointBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonXYZfile;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxXYZfile;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private System.Windows.Forms.LinkLabel linkLabelFES;
        private System.Windows.Forms.DataGridViewTextBoxColumn xDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn yDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel7;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel12;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup collapsingHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel8;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox presistableLayerKryptonComboBox;
        /// <summary>
        /// Source of the grid combo box. Its Current item is the grid that Run checks and
        /// reprojects into.
        /// </summary>
        private System.Windows.Forms.BindingSource presistableLayerBindingSource;

        #endregion
    }
}
