/*
 * Smooths the data of one loaded grid layer into a new grid file and adds that file to the map.
 * Load fills two lists: grid layers for the source combo box, and polygon vector layers whose rows
 * can be ticked to limit smoothing to their shapes. The run button reads the settings on the UI
 * thread, collects polygons from the ticked layers, and calls GridDataHandler.SmoothGridData on a
 * background task. After the task it replaces any same-named layer with the result. While the task
 * runs, the same button is used to cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using GeoAPI.Geometries;
using MOHID.Studio.UI.Properties;
using PT.FrameworkIntegration.UI.Forms;
using SharpMap.Data;
using SharpMap.Layers;

namespace MOHID.Studio.UI.Tools
{
    /// <summary>
    /// Map tool window that smooths one grid layer into a new file, over the whole grid or only
    /// inside polygons from checked layers, then puts the result on the map.
    /// </summary>
    public class DlgSmoothGridData : GenericMapToolWindow
    {
        #region Private Fields

        private System.Windows.Forms.BindingSource dTMDepressionBindingSource;
        private global::ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private global::PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup1;
        private global::ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        /// <summary>
        /// Bound to presistableLayerBindingSource and shows each layer's LayerName, so picking an
        /// entry moves that source's Current, which is the grid that gets smoothed.
        /// </summary>
        private global::ComponentFactory.Krypton.Toolkit.KryptonComboBox presistableLayerKryptonComboBox;
        /// <summary>
        /// Holds the loaded FastGridDataLayer layers. Its Current feeds both the default output
        /// path and the grid passed to the smoothing task.
        /// </summary>
        private System.Windows.Forms.BindingSource presistableLayerBindingSource;
        /// <summary>
        /// Browse button that opens saveFileDialog1 to choose the output path.
        /// </summary>
        private global::ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton3;
        private global::ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private global::PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup2;
        /// <summary>
        /// Smoothing radius. It is limited to 1..10 with a default of 3 and is passed to
        /// SmoothGridData as an int.
        /// </summary>
        private global::ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown kryptonNumericUpDown1;
        /// <summary>
        /// Filter factor typed as text. It is parsed and checked to be within 0..1 only when the
        /// run button is clicked.
        /// </summary>
        private global::ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox1;
        private global::ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private global::ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private global::PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup3;
        /// <summary>
        /// Run button whose image switches between Execute and Cancel to show which action a click
        /// will take.
        /// </summary>
        private global::ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton2;
        private global::ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel8;
        /// <summary>
        /// Polygon layers found in Load. kryptonDataGridView1 is bound to it, so grid row i is
        /// List[i]; the run handler depends on that match.
        /// </summary>
        private System.Windows.Forms.BindingSource presistableLayerBindingSourcePolys;
        /// <summary>
        /// Output path. It is filled from the selected grid, can be edited or browsed, and is read
        /// again after the task.
        /// </summary>
        private global::ComponentFactory.Krypton.Toolkit.KryptonTextBox fileNameTextBox;
        /// <summary>
        /// Whole-grid mode, checked by default.
        /// </summary>
        private global::ComponentFactory.Krypton.Toolkit.KryptonRadioButton kryptonRadioButton1;
        /// <summary>
        /// Polygon mode. It is disabled in Load when no polygon layer is found.
        /// </summary>
        private global::ComponentFactory.Krypton.Toolkit.KryptonRadioButton kryptonRadioButton2;
        /// <summary>
        /// One row per polygon layer, with a tick box and a read-only display name. Users cannot
        /// add or delete rows, so the rows stay aligned with the bound list.
        /// </summary>
        private global::ComponentFactory.Krypton.Toolkit.KryptonDataGridView kryptonDataGridView1;
        /// <summary>
        /// Unbound tick column. Its cells have no value until the user ticks them, and the run
        /// handler reads the raw value.
        /// </summary>
        private global::ComponentFactory.Krypton.Toolkit.KryptonDataGridViewCheckBoxColumn UsePolygon;
        private global::ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn layerDisplayNameDataGridViewTextBoxColumn;
        #endregion Private Fields

        #region Public Methods

        public override string ValidateWindow()
        {
            // The window only validates when at least one FastGridDataLayer is loaded; otherwise
            // it returns the resource message.
            return (LayerManager.GetLayerByType(typeof (FastGridDataLayer)).Count == 0) ? Resources.DlgRemoveDepressions_ValidateWindow_1 : ""; 
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Owns the binding sources created with it in InitializeComponent, and Dispose releases
        /// them through it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only builds the controls. The layer lists depend on LayerManager and are filled when the
        /// window loads.
        /// </summary>
        public DlgSmoothGridData()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Called when [load].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void DlgRemoveDepressions_Load(object sender, EventArgs e)
        {
            // Subscribe before setting DataSource so the first Current change fills in the default
            // output file name.
            presistableLayerBindingSource.CurrentChanged += presistableLayerBindingSource_CurrentChanged;
            // Assigning a non-empty list makes the first layer Current and raises CurrentChanged,
            // which writes the default output path before the user sees the form.
            presistableLayerBindingSource.DataSource = LayerManager.GetLayerByType(typeof(FastGridDataLayer));
            // The default filter factor is written with the current culture, so the
            // double.TryParse in the run handler reads it back.
            var radious = 0.5;
            kryptonTextBox1.Text = radious.ToString();
            // Collects polygon layers from two layer types. If it stays empty, the polygon option
            // is switched off below.
            IList<PresistableLayer> list = new List<PresistableLayer>();
            foreach (PresistableLayer layer in LayerManager.GetLayerByType(PresistableLayer.LayerTypes.GIS_Shape))
            {
                var vl = ((VectorLayer) layer.Layer);
                // The data source is opened only long enough to count and inspect features, then
                // closed again after the check.
                vl.DataSource.Open();
                // Only the first feature is checked to classify a layer. Layers with no features
                // are never offered.
                if (vl.DataSource.GetFeatureCount() > 0 && (vl.DataSource.GetFeature(0).Geometry is IPolygon || vl.DataSource.GetFeature(0).Geometry is IMultiPolygon))
                    list.Add(layer);
                vl.DataSource.Close();
            }
            foreach (PresistableLayer layer in LayerManager.GetLayerByType(PresistableLayer.LayerTypes.Mestre))
            {
                if (layer.Layer is VectorLayer)
                {
                    var vl = ((VectorLayer)layer.Layer);
                    // Unlike shape layers, these are not opened first, and only IPolygon counts
                    // here.
                    if (vl.DataSource.GetFeatureCount() > 0 && vl.DataSource.GetFeature(0).Geometry is IPolygon)
                        list.Add(layer);
                }
            }

            // With no polygon layers, the polygon option is disabled, so the grid stays empty and
            // whole-grid smoothing is the only choice.
            if (list.Count > 0)
                presistableLayerBindingSourcePolys.DataSource = list;
            else
                kryptonRadioButton2.Enabled = false;

            // Subscribed last, so enabling or disabling the radio button above does not run the
            // handler during Load.
            kryptonRadioButton2.CheckedChanged += kryptonRadioButton2_CheckedChanged;
        }

        /// <summary>
        /// Handles the OnCheckedChanged event of the radioButton2 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        void kryptonRadioButton2_CheckedChanged(object sender, EventArgs e)
        {
            // The grid can only be edited in polygon mode. The run handler reads the ticks only
            // when kryptonRadioButton2 is checked.
            kryptonDataGridView1.Enabled = kryptonRadioButton2.Checked;
        }

        /// <summary>
        /// Updates the output file name
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void presistableLayerBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when no grid layer is bound.
            if (presistableLayerBindingSource.Current != null)
            {
                var l = presistableLayerBindingSource.Current as PresistableLayer;
                var gridData = l.Layer as FastGridDataLayer;
                // The output goes in the same folder as the source grid file.
                string lPath = Path.GetDirectoryName(gridData.GridData.FileName);
                // Always a .dat file in the source folder, e.g. "depth.asc" becomes
                // "depth_Smoothed.dat".
                string lFileName = Path.GetFileNameWithoutExtension(gridData.GridData.FileName) + "_Smoothed.dat";
                fileNameTextBox.Text = Path.Combine(lPath, lFileName);
            }
        }

        /// <summary>
        /// Handles the Click event of the kryptonButtonBrowse control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void kryptonButtonBrowse_Click(object sender, EventArgs e)
        {
            // The dialog opens at the current path. If the dialog is cancelled, the text box keeps
            // its value.
            saveFileDialog1.FileName = fileNameTextBox.Text;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                fileNameTextBox.Text = saveFileDialog1.FileName;

        }

        /// <summary>
        /// Handles the Click event of the kryptonButton2 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private async void kryptonButton2_Click(object sender, EventArgs e)
        {
            // While a task runs, this button acts as Cancel.
            if (runningBackgroundTask)
            {
                // Request cancellation.
                cts.Cancel();
                // Only the image is reset here. The controls are re-enabled by the finally block
                // when the awaited task returns.
                kryptonButton2.Values.Image = Resources.Execute;
            }
            else
            {
                // An empty path prompts for one, and cancelling the dialog aborts. An existing
                // file needs an explicit Yes; No and Cancel both abort.
                if (string.IsNullOrEmpty(fileNameTextBox.Text))
                {
                    // The path is empty here, so the dialog opens with no preset name.
                    saveFileDialog1.FileName = fileNameTextBox.Text;
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                        fileNameTextBox.Text = saveFileDialog1.FileName;
                    else
                    {
                        return;
                    }
                }
                else if (File.Exists(fileNameTextBox.Text) && MessageBox.Show(Resources.DlgConstructGridDataFromGridAndXYZ_kryptonButtonbtnProcess_Click_1, Resources.DlgConstructGridDataFromGridAndXYZ_kryptonButtonbtnProcess_Click_Replace_File, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                {
                    return;
                }
                // Control values are copied to locals so the background task never reads controls
                // off the UI thread.
                var gridData = ((FastGridDataLayer) ((PresistableLayer) presistableLayerBindingSource.Current).Layer).GridData;
                // Copied before the controls are disabled, so the task gets the path as it was
                // when Run was clicked.
                var outputFileName = fileNameTextBox.Text;
                // The spinner is limited to 1..10 (default 3), so the conversion always fits.
                var radius = Convert.ToInt32(kryptonNumericUpDown1.Value);
                double filterFactor;

                // Accepted range is 0 to 1 inclusive.
                if (!double.TryParse(kryptonTextBox1.Text, out filterFactor) || filterFactor < 0 || filterFactor > 1)
                {
                    // For example, "0.5" passes, while "1.2", "-0.1" or non-numeric text shows
                    // this warning and returns before anything is disabled.
                    MessageBox.Show("Filter factor has an invalid value.\nAllowed values are between 0 and 1", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Stays null in whole-grid mode, and also when no checked layer yields a polygon
                // inside the grid envelope.
                IList<IPolygon> polygons = null;
                // Polygons are gathered only in polygon mode. In whole-grid mode, null is passed
                // on.
                if (kryptonRadioButton2.Checked)
                {
                    // Row index into presistableLayerBindingSourcePolys.List.
                    var i = 0;
                    foreach (DataGridViewRow row in kryptonDataGridView1.Rows)
                    {
                        // Row order matches presistableLayerBindingSourcePolys.List, because the
                        // grid is bound to it. That is why i is used as the list index below.
                        DataGridViewCheckBoxCell checkbox = row.Cells[0] as DataGridViewCheckBoxCell;
                        // The cell value is null until the user ticks it, since the column's
                        // True/False values are null.
                        if (checkbox.Value != null && ((bool)checkbox.Value))
                        {
                            // A fresh dataset for each ticked layer. The query uses the grid's
                            // envelope, so only features meeting the grid's bounding box are
                            // returned, and they are read from Tables[0].
                            var fFeatureDataSet = new FeatureDataSet();
                            ((ICanQueryLayer)((PresistableLayer)presistableLayerBindingSourcePolys.List[i]).Layer).ExecuteIntersectionQuery(gridData.Grid.Envelope, fFeatureDataSet);
                            foreach (FeatureDataRow row2 in fFeatureDataSet.Tables[0].Rows)
                            {
                                // Polygons and the parts of multi-polygons are collected. Other
                                // geometry types returned by the query are skipped.
                                if (row2.Geometry is IPolygon)
                                {
                                    if (polygons == null)
                                        polygons = new List<IPolygon>();
                                    // Polygons from all ticked layers go into one list, in row
                                    // order and then in query order.
                                    polygons.Add(row2.Geometry as IPolygon);
                                }
                                else if (row2.Geometry is IMultiPolygon)
                                {
                                    var multiPolygon = (IMultiPolygon)row2.Geometry;
                                    // Each polygon part is added on its own; a multi-polygon with
                                    // three parts adds three entries.
                                    for (var n = 0; n < multiPolygon.NumGeometries; n++)
                                    {
                                        var part = multiPolygon.GetGeometryN(n) as IPolygon;
                                        if (part == null)
                                            continue;
                                        if (polygons == null)
                                            polygons = new List<IPolygon>();
                                        polygons.Add(part);
                                    }
                                }
                            }
                        }
                        // Increment for every row, checked or not, so i stays aligned with the
                        // list.
                        i++;
                    }
                }

                // Inputs are locked during the run, but the run button stays enabled so it can
                // cancel.
                kryptonHeaderGroup1.Enabled = false;
                // Disabling the settings group stops the tick boxes, radius and factor from
                // changing during the run. The polygon list was already built above.
                kryptonHeaderGroup2.Enabled = false;
                // From now on, a click on this button takes the cancel branch.
                kryptonButton2.Values.Image = Resources.Cancel;

                // Shows progress with no maximum. EndProgress in the finally block ends it on
                // every path.
                StartProgressWithoutMax();
                try
                {
                    // await resumes on the UI thread, so the code after it can touch controls and
                    // LayerManager.
                    await
                    Task.Factory.StartNew(() => GridDataHandler.SmoothGridData(gridData, outputFileName, radius,
                            filterFactor, polygons));


                    // The layer is only added when the output file exists after the task.
                    if (File.Exists(fileNameTextBox.Text))
                    {
                        // Reads fileNameTextBox again, which still holds outputFileName because
                        // its group is disabled during the run.
                        MessageBox.Show("Smoothed Grid Data created!","Information",MessageBoxButtons.OK,MessageBoxIcon.Information);
                        // Builds a map layer from the written file. Its LayerName is used below to
                        // find an earlier result.
                        var newPresistableLayer = LayerFactory.GridDataLayer(fileNameTextBox.Text);
                        // A layer with the same name is removed first, so the map never holds the
                        // old and new result together.
                        var oldPresistableLayer = LayerManager.GetLayerByName(newPresistableLayer.LayerName);
                        if (oldPresistableLayer!=null)
                        {
                            // Drops the earlier layer with the same name before the new one is
                            // inserted.
                            LayerManager.RemoveLayer(oldPresistableLayer,false,true);
                        }
                        // The result is placed on top of the map's layer list.
                        LayerManager.InsertTopLayer(newPresistableLayer);
                        // Redraws the map so the new layer shows at once.
                        LayerManager.ForceRefresh(true, true);
                        // Adds the output to the recent files list as grid data.
                        RecentFileManager.Instance.AddFile(fileNameTextBox.Text, FileTypes.GridData, FileSubTypes.GridData);
                    }
                }
                catch (Exception)
                {
                    // Any failure gets the same message. The finally block still restores the
                    // controls.
                    MessageBox.Show("Smoothing failed","Error",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                    // Leaves the handler after the error message; the finally block still runs.
                    return;
                }
                finally
                {
                    // Runs on every path, including the return in catch.
                    kryptonHeaderGroup1.Enabled = true;
                    kryptonHeaderGroup2.Enabled = true;
                    kryptonButton2.Values.Image = Resources.Execute;
                    // Ends the progress display started before the task.
                    EndProgress();
                }
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSmoothGridData));
            this.kryptonHeaderGroup1 = new global::PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonLabel1 = new global::ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.fileNameTextBox = new global::ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.presistableLayerKryptonComboBox = new global::ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.presistableLayerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonButton3 = new global::ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonLabel3 = new global::ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonHeaderGroup2 = new global::PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonRadioButton2 = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonRadioButton1 = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonDataGridView1 = new global::ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.UsePolygon = new global::ComponentFactory.Krypton.Toolkit.KryptonDataGridViewCheckBoxColumn();
            this.layerDisplayNameDataGridViewTextBoxColumn = new global::ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.presistableLayerBindingSourcePolys = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonNumericUpDown1 = new global::ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.kryptonLabel4 = new global::ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBox1 = new global::ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel2 = new global::ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonHeaderGroup3 = new global::PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonButton2 = new global::ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonLabel8 = new global::ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.dTMDepressionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonPanel = new global::ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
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
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSourcePolys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dTMDepressionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonSplitContainerBasePanel
            // 
            resources.ApplyResources(this.kryptonSplitContainerBasePanel, "kryptonSplitContainerBasePanel");
            // 
            // kryptonSplitContainerBasePanel.Panel1
            // 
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
            resources.ApplyResources(this.kryptonPanelMain, "kryptonPanelMain");
            this.kryptonPanelMain.StateNormal.Color1 = System.Drawing.Color.DarkGray;
            this.kryptonPanelMain.StateNormal.Color2 = System.Drawing.Color.LightGray;
            this.kryptonPanelMain.StateNormal.ColorStyle = global::ComponentFactory.Krypton.Toolkit.PaletteColorStyle.TwoColorDiagonalDown;
            // 
            // kryptonHeaderGroup1
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.HeaderStylePrimary = global::ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.InitialStateCollapsed = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.fileNameTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.presistableLayerKryptonComboBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButton3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel3);
            resources.ApplyResources(this.kryptonHeaderGroup1.Panel, "kryptonHeaderGroup1.Panel");
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // fileNameTextBox
            // 
            resources.ApplyResources(this.fileNameTextBox, "fileNameTextBox");
            this.fileNameTextBox.Name = "fileNameTextBox";
            // 
            // presistableLayerKryptonComboBox
            // 
            resources.ApplyResources(this.presistableLayerKryptonComboBox, "presistableLayerKryptonComboBox");
            this.presistableLayerKryptonComboBox.DataSource = this.presistableLayerBindingSource;
            this.presistableLayerKryptonComboBox.DisplayMember = "LayerName";
            this.presistableLayerKryptonComboBox.DropDownWidth = 220;
            this.presistableLayerKryptonComboBox.Name = "presistableLayerKryptonComboBox";
            this.presistableLayerKryptonComboBox.ValueMember = "DataChanged";
            // 
            // presistableLayerBindingSource
            // 
            this.presistableLayerBindingSource.DataSource = typeof(CalviNor.GIS.LayerManager.PresistableLayer);
            // 
            // kryptonButton3
            // 
            resources.ApplyResources(this.kryptonButton3, "kryptonButton3");
            this.kryptonButton3.Name = "kryptonButton3";
            this.kryptonButton3.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Open;
            this.kryptonButton3.Values.Text = resources.GetString("kryptonButton3.Values.Text");
            this.kryptonButton3.Click += new System.EventHandler(this.kryptonButtonBrowse_Click);
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // kryptonHeaderGroup2
            // 
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.HeaderStylePrimary = global::ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup2.InitialStateCollapsed = false;
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            // 
            // kryptonHeaderGroup2.Panel
            // 
            resources.ApplyResources(this.kryptonHeaderGroup2.Panel, "kryptonHeaderGroup2.Panel");
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonRadioButton2);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonRadioButton1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonDataGridView1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonNumericUpDown1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonTextBox1);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            this.kryptonHeaderGroup2.ValuesSecondary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesSecondary.Heading");
            // 
            // kryptonRadioButton2
            // 
            resources.ApplyResources(this.kryptonRadioButton2, "kryptonRadioButton2");
            this.kryptonRadioButton2.Name = "kryptonRadioButton2";
            this.kryptonRadioButton2.Values.Text = resources.GetString("kryptonRadioButton2.Values.Text");
            // 
            // kryptonRadioButton1
            // 
            resources.ApplyResources(this.kryptonRadioButton1, "kryptonRadioButton1");
            this.kryptonRadioButton1.Checked = true;
            this.kryptonRadioButton1.Name = "kryptonRadioButton1";
            this.kryptonRadioButton1.Values.Text = resources.GetString("kryptonRadioButton1.Values.Text");
            // 
            // kryptonDataGridView1
            // 
            this.kryptonDataGridView1.AllowUserToAddRows = false;
            this.kryptonDataGridView1.AllowUserToDeleteRows = false;
            this.kryptonDataGridView1.AllowUserToResizeColumns = false;
            this.kryptonDataGridView1.AllowUserToResizeRows = false;
            resources.ApplyResources(this.kryptonDataGridView1, "kryptonDataGridView1");
            this.kryptonDataGridView1.AutoGenerateColumns = false;
            this.kryptonDataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.UsePolygon,
            this.layerDisplayNameDataGridViewTextBoxColumn});
            this.kryptonDataGridView1.DataSource = this.presistableLayerBindingSourcePolys;
            this.kryptonDataGridView1.MultiSelect = false;
            this.kryptonDataGridView1.Name = "kryptonDataGridView1";
            this.kryptonDataGridView1.RowHeadersVisible = false;
            this.kryptonDataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.kryptonDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.NullValue = false;
            this.UsePolygon.DefaultCellStyle = dataGridViewCellStyle9;
            this.UsePolygon.FalseValue = null;
            resources.ApplyResources(this.UsePolygon, "UsePolygon");
            this.UsePolygon.IndeterminateValue = null;
            this.UsePolygon.Name = "UsePolygon";
            this.UsePolygon.TrueValue = null;
            // 
            // layerDisplayNameDataGridViewTextBoxColumn
            // 
            this.layerDisplayNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.layerDisplayNameDataGridViewTextBoxColumn.DataPropertyName = "LayerDisplayName";
            resources.ApplyResources(this.layerDisplayNameDataGridViewTextBoxColumn, "layerDisplayNameDataGridViewTextBoxColumn");
            this.layerDisplayNameDataGridViewTextBoxColumn.Name = "layerDisplayNameDataGridViewTextBoxColumn";
            this.layerDisplayNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // presistableLayerBindingSourcePolys
            // 
            this.presistableLayerBindingSourcePolys.DataSource = typeof(CalviNor.GIS.LayerManager.PresistableLayer);
            // 
            // kryptonNumericUpDown1
            // 
            resources.ApplyResources(this.kryptonNumericUpDown1, "kryptonNumericUpDown1");
            this.kryptonNumericUpDown1.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.kryptonNumericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.kryptonNumericUpDown1.Name = "kryptonNumericUpDown1";
            this.kryptonNumericUpDown1.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // kryptonLabel4
            // 
            resources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // 
            // kryptonTextBox1
            // 
            resources.ApplyResources(this.kryptonTextBox1, "kryptonTextBox1");
            this.kryptonTextBox1.Name = "kryptonTextBox1";
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonHeaderGroup3
            // 
            resources.ApplyResources(this.kryptonHeaderGroup3, "kryptonHeaderGroup3");
            this.kryptonHeaderGroup3.HeaderStylePrimary = global::ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup3.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup3.InitialStateCollapsed = false;
            this.kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            // 
            // kryptonHeaderGroup3.Panel
            // 
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButton2);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel8);
            resources.ApplyResources(this.kryptonHeaderGroup3.Panel, "kryptonHeaderGroup3.Panel");
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // kryptonButton2
            // 
            resources.ApplyResources(this.kryptonButton2, "kryptonButton2");
            this.kryptonButton2.Name = "kryptonButton2";
            this.kryptonButton2.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Execute;
            this.kryptonButton2.Values.Text = resources.GetString("kryptonButton2.Values.Text");
            this.kryptonButton2.Click += new System.EventHandler(this.kryptonButton2_Click);
            // 
            // kryptonLabel8
            // 
            resources.ApplyResources(this.kryptonLabel8, "kryptonLabel8");
            this.kryptonLabel8.Name = "kryptonLabel8";
            this.kryptonLabel8.Values.Text = resources.GetString("kryptonLabel8.Values.Text");
            // 
            // dTMDepressionBindingSource
            // 
            this.dTMDepressionBindingSource.DataSource = typeof(CalviNor.Shared.Domain.DTMDepression);
            // 
            // kryptonPanel
            // 
            resources.ApplyResources(this.kryptonPanel, "kryptonPanel");
            this.kryptonPanel.Name = "kryptonPanel";
            // 
            // saveFileDialog1
            // 
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // DlgSmoothGridData
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.kryptonPanel);
            this.Name = "DlgSmoothGridData";
            this.Load += new System.EventHandler(this.DlgRemoveDepressions_Load);
            this.Controls.SetChildIndex(this.kryptonPanel, 0);
            this.Controls.SetChildIndex(this.kryptonPanelMain, 0);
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
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup2.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presistableLayerBindingSourcePolys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup3.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dTMDepressionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion Private Methods
    }
}
