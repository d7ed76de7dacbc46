/*
 * Builds a finer nested grid from a rectangular cell range of an existing grid layer and shows it
 * on the map as a preview before it is saved. Load binds the form to every FastGridLayer layer.
 * Choosing one sets the read-only base bounds and clamps the range spinners. Any range or split
 * change, or a map query, calls generateSubGrid, which rebuilds grd and then creates the preview
 * layer, swaps its grid or removes it. grd and presistableLayer are the shared state: saving needs
 * a non-null grd, and closing removes an unsaved preview by its name.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.LayerManager.Style;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using Common.Logging;
using MOHID.Studio.UI.Properties;
using SharpMap.Data;
using SharpMap.Forms;
using SharpMap.Layers;
using CalviNor.LicenseManager;

#endregion

namespace MOHID.Studio.UI.Tools
{
    /// <summary>
    /// Tool window that cuts a cell range out of the selected grid layer, splits each cell by
    /// dxSplit and dySplit, and keeps a live preview layer named "New Nested Grid" until it is
    /// saved or discarded. x ranges address grid columns (J) and y ranges address rows (I), both
    /// shown one-based.
    /// </summary>
    public class DlgConstructNestedGrid : GenericMapToolWindow
    {
        #region Members

        /// <summary>
        /// The grid
        /// </summary>
        private Grid grd = null;

        /// <summary>
        /// The current grid
        /// </summary>
        private PresistableLayer presistableLayer = null;

        /// <summary>
        /// The logger
        /// </summary>
        private ILog logger = LogManager.GetLogger(typeof (DlgConstructNestedGrid));        

        #endregion

        /// <summary>
        /// Executed when [load].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void DlgConstructNestedGrid_Load(object sender, EventArgs e)
        {
            //watch for changes of the selected layers
            presistableLayerBindingSource.CurrentChanged += presistableLayerBindingSource_CurrentChanged;
            //just in case reload all grid layers
            presistableLayerBindingSource.DataSource = LayerManager.GetLayerByType(typeof(FastGridLayer));
            //watch for releasing the select button without selecting an object
            MapBox.ActiveToolChanged += MapBox_ActiveToolChanged;
        }

        /// <summary>
        /// Presistables the layer binding source_ current changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void presistableLayerBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // The binding source is filled only with FastGridLayer layers in Load, so both casts
            // are expected to succeed.
            PresistableLayer p = presistableLayerBindingSource.Current as PresistableLayer;
            FastGridLayer g = p.Layer as FastGridLayer;
            // Bounds are shown one-based: a grid with JLB 0 and JUB 50 gives columns 1..50.
            xMinBase.Value = g.Grid.JLB + 1;
            xMaxBase.Value = g.Grid.JUB;
            yMinBase.Value = g.Grid.ILB + 1;
            yMaxBase.Value = g.Grid.IUB;
            //reset all
            grd = null;
            //disable save button
            kryptonButtonSaveAndClose.Enabled = false;
            // A preview built from the previous source grid no longer matches and is dropped.
            if (presistableLayer != null)
            {
                // The preview is removed from the layer manager and the field is cleared, so the
                // next successful generateSubGrid creates a fresh layer instead of swapping the
                // grid of one that is gone.
                LayerManager.RemoveLayer(presistableLayer, true, true);
                presistableLayer = null;
            }
            // Each min stays at least one below the base max and each max at least one above the
            // base min, so a valid min < max pair always exists.
            xMin.Minimum = xMinBase.Value;
            // Changing Minimum or Maximum on a NumericUpDown pulls Value into the new range, which
            // can raise ValueChanged and so run any_ValueChanged while the limits are still being
            // set one by one. For example, base columns 1..50 give xMin 1..49 and xMax 2..50.
            xMin.Maximum = xMaxBase.Value-1;
            xMax.Minimum = xMinBase.Value+1;
            xMax.Maximum = xMaxBase.Value;
            yMin.Minimum = yMinBase.Value;
            yMin.Maximum = yMaxBase.Value-1;
            yMax.Minimum = yMinBase.Value+1;
            yMax.Maximum = yMaxBase.Value;
            
        }

        /// <summary>
        /// Handles the ActiveToolChanged event of the MapBox control.
        /// </summary>
        /// <param name="tool">The tool.</param>
        private void MapBox_ActiveToolChanged(MapBox.Tools tool)
        {
            // This keeps the toggle in step when the tool is changed elsewhere or restored after a
            // query.
            kryptonCheckButtonSelectOnMap.Checked = (MapBox.ActiveTool == MapBox.Tools.Query);
        }

        /// <summary>
        /// Executed to compute the windows window click
        /// </summary>
        /// <param name="data">The data.</param>
        protected override void MapBox_MapQueried(FeatureDataTable data)
        {
            //set to inverse values to get correct min and max in cycle
            int xMinTemp = int.MaxValue;
            int xMaxTemp = int.MinValue;
            int yMinTemp = int.MaxValue;
            int yMaxTemp = int.MinValue;
            bool valid = false;
            try
            {
                // An empty result leaves valid false, so the range is left unchanged.
                foreach (FeatureDataRow row in data.Rows)
                {
                    // Columns 0 and 1 of each row are read as cell indices of the queried grid
                    // layer. Convert.ToInt32 rounds a fractional value to the nearest integer and
                    // throws on a value it cannot convert, which the catch below handles.
                    int x = Convert.ToInt32(row[0]);
                    int y = Convert.ToInt32(row[1]);
                    xMinTemp = Math.Min(xMinTemp, x);
                    xMaxTemp = Math.Max(xMaxTemp, x);
                    yMinTemp = Math.Min(yMinTemp, y);
                    yMaxTemp = Math.Max(yMaxTemp, y);
                    valid = true;
                }
            }
            catch (Exception ex)
            {
                // One unconvertible row discards the whole selection, not just that row.
                logger.Error("Execption after MapBox_MapQueried",ex);
                valid = false;
            }
            if (valid)
            {
                //remove event to avoid changes while changing
                xMin.ValueChanged -= any_ValueChanged;
                xMax.ValueChanged -= any_ValueChanged;
                yMin.ValueChanged -= any_ValueChanged;
                yMax.ValueChanged -= any_ValueChanged;
                // Column 0 of each queried row feeds the y range and column 1 feeds the x range.
                // Each value is clamped to the source grid's bounds.
                xMin.Value = Math.Max(yMinTemp, xMinBase.Value);
                xMax.Value = Math.Min(yMaxTemp, xMaxBase.Value);
                yMin.Value = Math.Max(xMinTemp, yMinBase.Value);
                yMax.Value = Math.Min(xMaxTemp, yMaxBase.Value);
                //add event back
                xMin.ValueChanged += any_ValueChanged;
                xMax.ValueChanged += any_ValueChanged;
                yMin.ValueChanged += any_ValueChanged;
                yMax.ValueChanged += any_ValueChanged;
                
            }
            //go back to the last tool
            MapBox.ActiveTool = previousTool;
            // This runs even when the query gave nothing usable. The grid is then rebuilt from the
            // current range values.
            generateSubGrid();
        }

        /// <summary>
        /// Handles the Click event of the kryptonCheckButtonSelectOnMap control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void kryptonCheckButtonSelectOnMap_Click(object sender, EventArgs e)
        {
            // Checking starts a map query. Unchecking returns to the stored tool without querying.
            if (kryptonCheckButtonSelectOnMap.Checked)
            {
                // The tool is remembered so it can be restored after the query or on uncheck.
                previousTool = MapBox.ActiveTool;
                // Querying the source grid layer makes each returned row carry that grid's cell
                // indices.
                MapControl.SetQueryLayer((PresistableLayer) presistableLayerBindingSource.Current);
                // Switching to Query raises ActiveToolChanged, which keeps the toggle checked. The
                // selection is then handled by the MapBox_MapQueried override.
                MapBox.ActiveTool = MapBox.Tools.Query;
            }
            else
            {
                // previousTool still holds the tool saved at the last check, so the map returns to
                // it.
                MapBox.ActiveTool = previousTool;
            }     
        }              

        /// <summary>
        /// Handles the FormClosing event of the DlgConstructNestedGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
        private void DlgConstructNestedGrid_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The name must match the one given to the preview layer in generateSubGrid. Only a
            // layer without a file name is removed, so a saved grid layer survives closing.
            PresistableLayer temp = LayerManager.GetLayerByName("New Nested Grid");
            if (temp != null && string.IsNullOrEmpty(temp.FileName))
            {
                LayerManager.RemoveLayer(temp, true, true);
            }
            // Load subscribes this handler to the shared MapBox. Detaching it here stops a closed
            // window from reacting to later tool changes.
            MapBox.ActiveToolChanged -= MapBox_ActiveToolChanged;
        }

        /// <summary>
        /// Handles the Click event of the kryptonButtonSaveAndClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void kryptonButtonSaveAndClose_Click(object sender, EventArgs e)
        {
            // grd is null until a build succeeds and is reset on a source change, a failed build
            // or an invalid range. The button is disabled in each of those cases, but the click is
            // still guarded.
            if (grd == null)
            {
                MessageBox.Show(Resources.DlgConstructNestedGrid_kryptonButtonSaveAndClose_Click_Grid_not_ready);
            }
            else
            {

                //licensing
                string licenseError = CalviNor.LicenseManager.LicenseManager.Instance.CheckNumberOfGridPoints(grd.IUB * grd.JUB);
                // A non-empty string from the license check blocks saving. The point count passed
                // is grd.IUB * grd.JUB, for example 30 × 45 = 1350.
                if (!string.IsNullOrEmpty(licenseError))
                {
                    MessageBox.Show(licenseError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // saved tells a written file apart from a cancelled dialog or a failed write. In
                // both of those cases the preview stays unsaved and nothing more happens.
                bool saved = false;
                try
                {
                    // The source layer is read again only to find the folder of its grid file for
                    // the dialog.
                    PresistableLayer p = presistableLayerBindingSource.Current as PresistableLayer;
                    FastGridLayer g = p.Layer as FastGridLayer;

                    // The save dialog opens in the source grid's folder. The suggested name is
                    // e.g. "Nested_Grid_30_45" for IUB 30 and JUB 45.
                    saveFileDialog1.InitialDirectory = Path.GetDirectoryName(g.Grid.FileName);
                    saveFileDialog1.FileName = "Nested_Grid_" + grd.IUB + "_" + grd.JUB;
                    // A cancelled dialog leaves saved false, so no layer is added and the window
                    // stays open.
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        // The file name is set on grd before Save, so the layer built below from
                        // grd.FileName loads the file that was just written.
                        grd.FileName = saveFileDialog1.FileName;
                        grd.Save();
                        saved = true;
                        // Only a save that did not throw reaches the recent-file list, because an
                        // exception in Save jumps straight to the catch.
                        RecentFileManager.Instance.AddFile(grd.FileName, FileTypes.Grid, FileSubTypes.None);
                    }
                }
                catch (Exception)
                {
                    // Any exception from the dialog setup, the path lookup or Save lands here and
                    // leaves saved false.
                    MessageBox.Show(Resources.DlgConstructNestedGrid_kryptonButtonSaveAndClose_Click_Failed_to_save_Grid, Resources.DlgConstructNestedGrid_kryptonButtonSaveAndClose_Click_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if (saved)
                {
                    // grd is only non-null after generateSubGrid has created the preview layer, so
                    // its style is available to clone here.
                    PresistableLayer gridLayer = LayerFactory.GridLayer(grd.FileName, presistableLayer.LayerStyle.Clone() as LayerStyle);
                    // A layer with the same name is not added twice. The user is told instead.
                    if (LayerManager.GetLayerByName(gridLayer.LayerName) == null)
                        LayerManager.InsertLayer(1, gridLayer);
                    else
                        MessageBox.Show(Resources.DlgConstructNestedGrid_kryptonButtonSaveAndClose_Click_, Resources.DlgConstructNestedGrid_kryptonButtonSaveAndClose_Click_Add_Layer, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // The question is asked whether or not the new layer was added in the step
                    // above.
                    if (MessageBox.Show(Resources.DlgConstructNestedGrid_kryptonButtonSaveAndClose_Click_1, Resources.DlgConstructNestedGrid_kryptonButtonSaveAndClose_Click_Points, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Declining keeps the preview and the window open for another cut.
                        LayerManager.RemoveLayer(presistableLayer, true, true);
                        // Closing raises FormClosing, which looks up any remaining layer named New
                        // Nested Grid without a file name and detaches the tool handler.
                        this.Close();
                    }
                }
            }
        }


        /// <summary>
        /// Generates and renders the sub grid
        /// </summary>
        private void generateSubGrid()
        {
            PresistableLayer p;
            FastGridLayer g;
            // Every exception inside is turned into an error message and a null grd by the catch
            // below. That includes an index beyond the source connection arrays and a failed cast
            // of the current layer.
            try
            {
                p = presistableLayerBindingSource.Current as PresistableLayer;
                g = p.Layer as FastGridLayer;
                Grid og = g.Grid;
                // Spinner values are one-based cell numbers, and the code reads the first corner
                // of cell k at connection index k-1. This is why the origin below uses [yMi - 1,
                // xMi - 1].
                int xMi = Convert.ToInt32(xMin.Value);
                int xMa = Convert.ToInt32(xMax.Value);
                int yMi = Convert.ToInt32(yMin.Value);
                int yMa = Convert.ToInt32(yMax.Value);
                switch (g.Grid.GridType)
                {
                    case Grid.GridTypes.Constant:
                        // Spacing is taken from the first cells of the source grid and divided by
                        // the split, e.g. 300 / 3 = 100.
                        double dx = (og.ConnectionX[0, 1] - og.ConnectionX[0, 0]) / Convert.ToDouble((dxSplit.Value));
                        double dy =
                            (og.ConnectionY[2, 0] - og.ConnectionY[1, 0]) / Convert.ToDouble(dySplit.Value);
                        // The new grid starts at the connection point [yMi - 1, xMi - 1]. It has
                        // (xMa - xMi + 1) × dxSplit columns and (yMa - yMi + 1) × dySplit rows.
                        // For example, cells 10..12 with split 3 give 9 columns.
                        if (og.GridAngle != 0)
                        {
                            // GridAngle is in degrees.
                            double rads = og.GridAngle * Math.PI / 180;
                            // A nonzero angle divides each spacing by the cosine of the angle. At
                            // 60 degrees the cosine is 0.5, so a dx of 100 becomes 200.
                            dx = dx / Math.Cos(rads);
                            dy = dy / Math.Cos(rads);
                        }
                        //originX,originY,gridAngle,dx,dy,iSize,jSize,type,projstring,utmZone
                        grd = Grid.BuildConstantGrid(og.ConnectionX[yMi - 1, xMi - 1], og.ConnectionY[yMi - 1, xMi - 1], og.GridAngle,
                                                     dx, dy,
                                                     (xMa - xMi + 1) * Convert.ToInt32(dxSplit.Value),
                                                     (yMa - yMi + 1) * Convert.ToInt32(dySplit.Value), og.Coord_tip,
                                                     og.ProjProjectionString, og.UtmZone);
                        break;
                    case Grid.GridTypes.Variable:
                        // dXn and dYn hold cumulative distances from the origin, starting at 0.
                        // Each source cell contributes split equal steps. For example, widths 100
                        // and 200 with split 2 give 0, 50, 100, 200, 300.
                        IList<double> dXn = new List<double>();
                        IList<double> dYn = new List<double>();
                        dXn.Add(0);
                        double sum = 0;
                        // The loop runs once per source column in the range and appends dxSplit
                        // entries each time. dXn therefore ends with (xMa - xMi + 1) × dxSplit + 1
                        // values, so cells 10..12 with split 3 give 10 values.
                        for (int i = xMi - 1; i <= xMa - 1; i++)
                        {
                            // Column spacing is sampled along connection row yMi and row spacing
                            // along connection column xMi.
                            double nT =
                                (og.ConnectionX[yMi, i + 1] - og.ConnectionX[yMi, i]) /
                                Convert.ToDouble((dxSplit.Value));
                            if (og.GridAngle != 0)
                            {
                                // On a rotated grid the step is the straight-line length between
                                // neighbouring corners, split equally.
                                nT = Math.Sqrt(Math.Pow((og.ConnectionX[yMi, i+1]-og.ConnectionX[yMi, i]), 2) + Math.Pow((og.ConnectionY[yMi, i+1] - og.ConnectionY[yMi, i]), 2))/Convert.ToDouble((dxSplit.Value));
                            }
                            for (int n = 0; n < Convert.ToInt32(dxSplit.Value); n++)
                            {
                                sum = sum + nT;
                                dXn.Add(sum);
                            }
                        }
                        // sum is reset so that row distances start again from 0 instead of
                        // continuing from the column total.
                        dYn.Add(0);
                        sum = 0;
                        // Each pass appends dySplit entries, so dYn ends with (yMa - yMi + 1) ×
                        // dySplit + 1 values.
                        for (int i = yMi-1; i <= yMa-1; i++)
                        {
                            double nT =
                                (og.ConnectionY[i + 1, xMi] - og.ConnectionY[i, xMi]) /
                                Convert.ToDouble((dySplit.Value));
                            // A rotated variable grid uses the straight-line corner distance
                            // instead of dividing by the cosine as the constant case does.
                            // Neighbours 30 apart in X and 40 apart in Y give a length of 50, or
                            // steps of 25 with split 2.
                            if (og.GridAngle != 0)
                            {
                                nT = Math.Sqrt(Math.Pow((og.ConnectionX[i+1, xMi] - og.ConnectionX[i, xMi]), 2) + Math.Pow((og.ConnectionY[i+1, xMi] - og.ConnectionY[i, xMi]), 2)) / Convert.ToDouble((dySplit.Value));
                            }
                            for (int n = 0; n < Convert.ToInt32(dySplit.Value); n++)
                            {
                                sum = sum + nT;
                                dYn.Add(sum);
                            }
                        }
                        // As in the constant case, the origin is the connection point at [yMi - 1,
                        // xMi - 1], and the angle, coordinate type and projection string come from
                        // the source grid.
                        grd = Grid.BuildVariableGrid(og.ConnectionX[yMi - 1, xMi - 1], og.ConnectionY[yMi - 1, xMi - 1],
                                                     og.GridAngle, dXn, dYn,
                                                     og.Coord_tip, og.ProjProjectionString, -999);
                        break;                       
                    // No grid is built for this type, so grd keeps whatever value it already had.
                    case Grid.GridTypes.VariableMercator:
                        MessageBox.Show(Resources.DlgConstructNestedGrid_generateSubGrid_Not_implemented);
                        break;
                }
                
            }
            catch (Exception)
            {
                MessageBox.Show(Resources.DlgConstructNestedGrid_generateSubGrid_Failed_to_generate_grid, Resources.DlgConstructNestedGrid_kryptonButtonSaveAndClose_Click_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Any failure while building leaves no grid and no way to save. The block below
                // then removes the preview.
                grd = null;
                kryptonButtonSaveAndClose.Enabled = false;
            }
            // Three outcomes follow: a new preview, a preview whose grid is swapped, or removal of
            // the existing preview when grd is null. A null grd with no preview changes nothing.
            if (grd != null)
            {
                // The first successful build creates the preview layer. Later builds only swap its
                // grid, so the layer and its style persist.
                if (presistableLayer == null)
                {
                    FastGridLayer gridLayerTemp = new FastGridLayer("New Nested Grid", grd);

                    // This style stays on the PresistableLayer and is cloned for the saved layer
                    // in the save handler.
                    SimpleVectorLayerStyle s = new SimpleVectorLayerStyle("Default Simple Style",
                                                                          SimpleVectorLayerStyle.GeometryTypes
                                                                                               .Polygon);
                    s.LineColor = System.Drawing.Color.DarkBlue;                    
                    s.CacheOnGpu = true;
                    presistableLayer = new PresistableLayer(PresistableLayer.LayerTypes.GridModule, gridLayerTemp,s);
                    LayerManager.InsertTopLayer(presistableLayer);
                    //force refresh to compute the extents of the new or modified layers 
                    //and avoid messing up the cached layers
                    LayerManager.ForceRefresh();
                }
                else
                {
                    //just update the grid
                    ((FastGridLayer) presistableLayer.Layer).Grid = grd;
                }
                // ForceRefresh runs after both branches, so a swapped grid is redrawn as well as a
                // newly added layer.
                LayerManager.ForceRefresh();
                // This is the only place where Save is enabled, after a grid has been built and
                // put on the map.
                kryptonButtonSaveAndClose.Enabled = true;
            }
            else if(presistableLayer!=null) //discard if new and invalid
            {               
                LayerManager.RemoveLayer(presistableLayer, true, true);
                presistableLayer = null;
            }    
        }

        /// <summary>
        /// Anies the value_ changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void any_ValueChanged(object sender, EventArgs e)
        {
            // Strict comparison keeps at least two source cells in each direction. Split changes
            // are also routed here.
            if (xMax.Value > xMin.Value && yMax.Value > yMin.Value)
                generateSubGrid();
            else
            {
                // A split change made while the range is invalid also ends up here. The preview
                // and grd are dropped just as when a build fails, so the map shows nothing stale.
                MessageBox.Show("Invalid grid parameter", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                grd = null;
                kryptonButtonSaveAndClose.Enabled = false;
                if (presistableLayer != null)
                {
                    LayerManager.RemoveLayer(presistableLayer, true, true);
                    presistableLayer = null;
                }
            }
        }

        /// <summary>
        /// Validates the window.
        /// </summary>
        /// <returns></returns>
        public override string ValidateWindow()
        {
            // exist grids?
            if (LayerManager.GetLayerByType(typeof (FastGridLayer)).Count <= 0)
                return Resources.DlgConstructNestedGrid_ValidateWindow_1;
            // An empty string means the window can open. The check above needs at least one grid
            // layer.
            return "";
        }

        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="DlgConstructNestedGrid"/> class.
        /// </summary>
        public DlgConstructNestedGrid()
        {
            // Each spinner's Value is set before its ValueChanged handler is attached, so building
            // the form triggers no grid build before Load has bound the layers.
            InitializeComponent();
        }            

        #endregion

        #region Designer

        /// <summary>
        /// Filled in Load with the FastGridLayer layers. Its Current is the source grid that every
        /// handler reads.
        /// </summary>
        private System.Windows.Forms.BindingSource presistableLayerBindingSource;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox presistableLayerKryptonComboBox;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup2;
        private System.Windows.Forms.BindingSource gridDataPointBindingSource;
        /// <summary>
        /// Toggle that switches the map to the query tool so a cell range can be picked on the map.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonCheckButton kryptonCheckButtonSelectOnMap;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup3;
        /// <summary>
        /// Enabled only after a successful build. It is disabled again on a source change, a failed
        /// build or an invalid range.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonSaveAndClose;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup4;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        /// <summary>
        /// Number of new rows per source row. InitializeComponent sets its minimum to 1, so the
        /// divisions in generateSubGrid never divide by zero.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown dySplit;
        /// <summary>
        /// Number of new columns per source column. InitializeComponent sets its minimum to 1.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown dxSplit;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel10;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel11;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel9;
        /// <summary>
        /// Upper end of the chosen row range, one-based. Its limits are reset from the base bounds
        /// whenever the source layer changes.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown yMax;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown yMin;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel8;
        /// <summary>
        /// Upper end of the chosen column range, one-based. Its limits are reset from the base
        /// bounds whenever the source layer changes.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown xMax;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown xMin;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel7;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel12;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel13;
        /// <summary>
        /// Read-only display of the source grid's row bounds, shown one-based. It also supplies the
        /// limits and clamps for the row range.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown yMaxBase;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown yMinBase;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel14;
        /// <summary>
        /// Read-only display of the source grid's column bounds, shown one-based. It also supplies
        /// the limits and clamps for the column range.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown xMaxBase;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown xMinBase;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel15;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel16;
        /// <summary>
        /// Opened in the source grid's folder with a name suggested from the new grid's size.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel17;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns both binding sources, because they were created with it in
            // InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgConstructNestedGrid));
            kryptonHeaderGroup1 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            kryptonLabel7 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel12 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel13 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            yMaxBase = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            yMinBase = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            kryptonLabel14 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            xMaxBase = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            xMinBase = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            kryptonLabel15 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel16 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            presistableLayerKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            presistableLayerBindingSource = new System.Windows.Forms.BindingSource(components);
            kryptonHeaderGroup2 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel10 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel11 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel9 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            yMax = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            yMin = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            kryptonLabel8 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            xMax = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            xMin = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonCheckButtonSelectOnMap = new ComponentFactory.Krypton.Toolkit.KryptonCheckButton();
            kryptonHeaderGroup3 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            kryptonLabel17 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonButtonSaveAndClose = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            kryptonHeaderGroup4 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            dySplit = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            dxSplit = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            gridDataPointBindingSource = new System.Windows.Forms.BindingSource(components);
            saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(kryptonSplitContainerBasePanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonSplitContainerBasePanel.Panel1)).BeginInit();
            kryptonSplitContainerBasePanel.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonSplitContainerBasePanel.Panel2)).BeginInit();
            kryptonSplitContainerBasePanel.Panel2.SuspendLayout();
            kryptonSplitContainerBasePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonPanelToolDescription)).BeginInit();
            kryptonPanelToolDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonPanelMain)).BeginInit();
            kryptonPanelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonHeaderGroup1.Panel)).BeginInit();
            kryptonHeaderGroup1.Panel.SuspendLayout();
            kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(presistableLayerKryptonComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(presistableLayerBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonHeaderGroup2.Panel)).BeginInit();
            kryptonHeaderGroup2.Panel.SuspendLayout();
            kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonHeaderGroup3.Panel)).BeginInit();
            kryptonHeaderGroup3.Panel.SuspendLayout();
            kryptonHeaderGroup3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonHeaderGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonHeaderGroup4.Panel)).BeginInit();
            kryptonHeaderGroup4.Panel.SuspendLayout();
            kryptonHeaderGroup4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gridDataPointBindingSource)).BeginInit();
            SuspendLayout();
            // 
            // kryptonSplitContainerBasePanel
            // 
            kryptonSplitContainerBasePanel.Panel1.Controls.Add(kryptonHeaderGroup1);
            kryptonSplitContainerBasePanel.Panel1.Controls.Add(kryptonHeaderGroup3);
            kryptonSplitContainerBasePanel.Panel1.Controls.Add(kryptonHeaderGroup4);
            kryptonSplitContainerBasePanel.Panel1.Controls.Add(kryptonHeaderGroup2);
            resources.ApplyResources(kryptonSplitContainerBasePanel, "kryptonSplitContainerBasePanel");
            // 
            // kryptonPanelToolDescription
            // 
            resources.ApplyResources(kryptonPanelToolDescription, "kryptonPanelToolDescription");
            kryptonPanelToolDescription.StateNormal.Color1 = System.Drawing.Color.White;
            // 
            // kryptonPanelMain
            // 
            resources.ApplyResources(kryptonPanelMain, "kryptonPanelMain");
            kryptonPanelMain.StateNormal.Color1 = System.Drawing.Color.DarkGray;
            kryptonPanelMain.StateNormal.Color2 = System.Drawing.Color.LightGray;
            kryptonPanelMain.StateNormal.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Rounding3;
            // 
            // kryptonHeaderGroup1
            // 
            resources.ApplyResources(kryptonHeaderGroup1, "kryptonHeaderGroup1");
            kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            kryptonHeaderGroup1.InitialStateCollapsed = false;
            kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            resources.ApplyResources(kryptonHeaderGroup1.Panel, "kryptonHeaderGroup1.Panel");
            kryptonHeaderGroup1.Panel.Controls.Add(kryptonLabel7);
            kryptonHeaderGroup1.Panel.Controls.Add(kryptonLabel12);
            kryptonHeaderGroup1.Panel.Controls.Add(kryptonLabel13);
            kryptonHeaderGroup1.Panel.Controls.Add(yMaxBase);
            kryptonHeaderGroup1.Panel.Controls.Add(yMinBase);
            kryptonHeaderGroup1.Panel.Controls.Add(kryptonLabel14);
            kryptonHeaderGroup1.Panel.Controls.Add(xMaxBase);
            kryptonHeaderGroup1.Panel.Controls.Add(xMinBase);
            kryptonHeaderGroup1.Panel.Controls.Add(kryptonLabel15);
            kryptonHeaderGroup1.Panel.Controls.Add(kryptonLabel16);
            kryptonHeaderGroup1.Panel.Controls.Add(kryptonLabel1);
            kryptonHeaderGroup1.Panel.Controls.Add(presistableLayerKryptonComboBox);
            kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonLabel7
            // 
            resources.ApplyResources(kryptonLabel7, "kryptonLabel7");
            kryptonLabel7.Name = "kryptonLabel7";
            kryptonLabel7.Values.Text = resources.GetString("kryptonLabel7.Values.Text");
            // 
            // kryptonLabel12
            // 
            resources.ApplyResources(kryptonLabel12, "kryptonLabel12");
            kryptonLabel12.Name = "kryptonLabel12";
            kryptonLabel12.Values.Text = resources.GetString("kryptonLabel12.Values.Text");
            // 
            // kryptonLabel13
            // 
            resources.ApplyResources(kryptonLabel13, "kryptonLabel13");
            kryptonLabel13.Name = "kryptonLabel13";
            kryptonLabel13.Values.Text = resources.GetString("kryptonLabel13.Values.Text");
            // 
            // yMaxBase
            // 
            resources.ApplyResources(yMaxBase, "yMaxBase");
            yMaxBase.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            yMaxBase.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            yMaxBase.Name = "yMaxBase";
            yMaxBase.ReadOnly = true;
            yMaxBase.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // yMinBase
            // 
            resources.ApplyResources(yMinBase, "yMinBase");
            yMinBase.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            yMinBase.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            yMinBase.Name = "yMinBase";
            yMinBase.ReadOnly = true;
            yMinBase.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // kryptonLabel14
            // 
            resources.ApplyResources(kryptonLabel14, "kryptonLabel14");
            kryptonLabel14.Name = "kryptonLabel14";
            kryptonLabel14.Values.Text = resources.GetString("kryptonLabel14.Values.Text");
            // 
            // xMaxBase
            // 
            resources.ApplyResources(xMaxBase, "xMaxBase");
            xMaxBase.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            xMaxBase.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            xMaxBase.Name = "xMaxBase";
            xMaxBase.ReadOnly = true;
            xMaxBase.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // xMinBase
            // 
            resources.ApplyResources(xMinBase, "xMinBase");
            xMinBase.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            xMinBase.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            xMinBase.Name = "xMinBase";
            xMinBase.ReadOnly = true;
            xMinBase.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // kryptonLabel15
            // 
            resources.ApplyResources(kryptonLabel15, "kryptonLabel15");
            kryptonLabel15.Name = "kryptonLabel15";
            kryptonLabel15.Values.Text = resources.GetString("kryptonLabel15.Values.Text");
            // 
            // kryptonLabel16
            // 
            resources.ApplyResources(kryptonLabel16, "kryptonLabel16");
            kryptonLabel16.Name = "kryptonLabel16";
            kryptonLabel16.Values.Text = resources.GetString("kryptonLabel16.Values.Text");
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(kryptonLabel1, "kryptonLabel1");
            kryptonLabel1.Name = "kryptonLabel1";
            kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // presistableLayerKryptonComboBox
            // 
            resources.ApplyResources(presistableLayerKryptonComboBox, "presistableLayerKryptonComboBox");
            presistableLayerKryptonComboBox.DataSource = presistableLayerBindingSource;
            presistableLayerKryptonComboBox.DisplayMember = "LayerName";
            presistableLayerKryptonComboBox.DropDownWidth = 234;
            presistableLayerKryptonComboBox.Name = "presistableLayerKryptonComboBox";
            presistableLayerKryptonComboBox.ValueMember = "DataChanged";
            // 
            // presistableLayerBindingSource
            // 
            presistableLayerBindingSource.DataSource = typeof(PresistableLayer);
            // 
            // kryptonHeaderGroup2
            // 
            resources.ApplyResources(kryptonHeaderGroup2, "kryptonHeaderGroup2");
            kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            kryptonHeaderGroup2.InitialStateCollapsed = false;
            kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            // 
            // kryptonHeaderGroup2.Panel
            // 
            resources.ApplyResources(kryptonHeaderGroup2.Panel, "kryptonHeaderGroup2.Panel");
            kryptonHeaderGroup2.Panel.Controls.Add(kryptonLabel2);
            kryptonHeaderGroup2.Panel.Controls.Add(kryptonLabel10);
            kryptonHeaderGroup2.Panel.Controls.Add(kryptonLabel11);
            kryptonHeaderGroup2.Panel.Controls.Add(kryptonLabel9);
            kryptonHeaderGroup2.Panel.Controls.Add(yMax);
            kryptonHeaderGroup2.Panel.Controls.Add(yMin);
            kryptonHeaderGroup2.Panel.Controls.Add(kryptonLabel8);
            kryptonHeaderGroup2.Panel.Controls.Add(xMax);
            kryptonHeaderGroup2.Panel.Controls.Add(xMin);
            kryptonHeaderGroup2.Panel.Controls.Add(kryptonLabel6);
            kryptonHeaderGroup2.Panel.Controls.Add(kryptonLabel5);
            kryptonHeaderGroup2.Panel.Controls.Add(kryptonCheckButtonSelectOnMap);
            kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(kryptonLabel2, "kryptonLabel2");
            kryptonLabel2.Name = "kryptonLabel2";
            kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonLabel10
            // 
            resources.ApplyResources(kryptonLabel10, "kryptonLabel10");
            kryptonLabel10.Name = "kryptonLabel10";
            kryptonLabel10.Values.Text = resources.GetString("kryptonLabel10.Values.Text");
            // 
            // kryptonLabel11
            // 
            resources.ApplyResources(kryptonLabel11, "kryptonLabel11");
            kryptonLabel11.Name = "kryptonLabel11";
            kryptonLabel11.Values.Text = resources.GetString("kryptonLabel11.Values.Text");
            // 
            // kryptonLabel9
            // 
            resources.ApplyResources(kryptonLabel9, "kryptonLabel9");
            kryptonLabel9.Name = "kryptonLabel9";
            kryptonLabel9.Values.Text = resources.GetString("kryptonLabel9.Values.Text");
            // 
            // yMax
            // 
            resources.ApplyResources(yMax, "yMax");
            yMax.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            yMax.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            yMax.Name = "yMax";
            yMax.Value = new decimal(new int[] { 3, 0, 0, 0 });
            yMax.ValueChanged += any_ValueChanged;
            // 
            // yMin
            // 
            resources.ApplyResources(yMin, "yMin");
            yMin.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            yMin.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            yMin.Name = "yMin";
            yMin.Value = new decimal(new int[] { 3, 0, 0, 0 });
            yMin.ValueChanged += any_ValueChanged;
            // 
            // kryptonLabel8
            // 
            resources.ApplyResources(kryptonLabel8, "kryptonLabel8");
            kryptonLabel8.Name = "kryptonLabel8";
            kryptonLabel8.Values.Text = resources.GetString("kryptonLabel8.Values.Text");
            // 
            // xMax
            // 
            resources.ApplyResources(xMax, "xMax");
            xMax.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            xMax.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            xMax.Name = "xMax";
            xMax.Value = new decimal(new int[] { 3, 0, 0, 0 });
            xMax.ValueChanged += any_ValueChanged;
            // 
            // xMin
            // 
            resources.ApplyResources(xMin, "xMin");
            xMin.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            xMin.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            xMin.Name = "xMin";
            xMin.Value = new decimal(new int[] { 3, 0, 0, 0 });
            xMin.ValueChanged += any_ValueChanged;
            // 
            // kryptonLabel6
            // 
            resources.ApplyResources(kryptonLabel6, "kryptonLabel6");
            kryptonLabel6.Name = "kryptonLabel6";
            kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
            // 
            // kryptonLabel5
            // 
            resources.ApplyResources(kryptonLabel5, "kryptonLabel5");
            kryptonLabel5.Name = "kryptonLabel5";
            kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
            // 
            // kryptonCheckButtonSelectOnMap
            // 
            resources.ApplyResources(kryptonCheckButtonSelectOnMap, "kryptonCheckButtonSelectOnMap");
            kryptonCheckButtonSelectOnMap.Name = "kryptonCheckButtonSelectOnMap";
            kryptonCheckButtonSelectOnMap.Values.Image = Resources.Select_Area;
            kryptonCheckButtonSelectOnMap.Values.Text = resources.GetString("kryptonCheckButtonSelectOnMap.Values.Text");
            kryptonCheckButtonSelectOnMap.Click += kryptonCheckButtonSelectOnMap_Click;
            // 
            // kryptonHeaderGroup3
            // 
            resources.ApplyResources(kryptonHeaderGroup3, "kryptonHeaderGroup3");
            kryptonHeaderGroup3.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            kryptonHeaderGroup3.HeaderVisibleSecondary = false;
            kryptonHeaderGroup3.InitialStateCollapsed = false;
            kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            // 
            // kryptonHeaderGroup3.Panel
            // 
            kryptonHeaderGroup3.Panel.Controls.Add(kryptonLabel17);
            kryptonHeaderGroup3.Panel.Controls.Add(kryptonButtonSaveAndClose);
            resources.ApplyResources(kryptonHeaderGroup3.Panel, "kryptonHeaderGroup3.Panel");
            kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // kryptonLabel17
            // 
            resources.ApplyResources(kryptonLabel17, "kryptonLabel17");
            kryptonLabel17.Name = "kryptonLabel17";
            kryptonLabel17.Values.Text = resources.GetString("kryptonLabel17.Values.Text");
            // 
            // kryptonButtonSaveAndClose
            // 
            resources.ApplyResources(kryptonButtonSaveAndClose, "kryptonButtonSaveAndClose");
            kryptonButtonSaveAndClose.Name = "kryptonButtonSaveAndClose";
            kryptonButtonSaveAndClose.Values.Image = Resources.Save;
            kryptonButtonSaveAndClose.Values.Text = resources.GetString("kryptonButtonSaveAndClose.Values.Text");
            kryptonButtonSaveAndClose.Click += kryptonButtonSaveAndClose_Click;
            // 
            // kryptonHeaderGroup4
            // 
            resources.ApplyResources(kryptonHeaderGroup4, "kryptonHeaderGroup4");
            kryptonHeaderGroup4.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            kryptonHeaderGroup4.HeaderVisibleSecondary = false;
            kryptonHeaderGroup4.InitialStateCollapsed = false;
            kryptonHeaderGroup4.Name = "kryptonHeaderGroup4";
            // 
            // kryptonHeaderGroup4.Panel
            // 
            kryptonHeaderGroup4.Panel.Controls.Add(kryptonLabel4);
            kryptonHeaderGroup4.Panel.Controls.Add(kryptonLabel3);
            kryptonHeaderGroup4.Panel.Controls.Add(dySplit);
            kryptonHeaderGroup4.Panel.Controls.Add(dxSplit);
            resources.ApplyResources(kryptonHeaderGroup4.Panel, "kryptonHeaderGroup4.Panel");
            kryptonHeaderGroup4.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup4.ValuesPrimary.Heading");
            kryptonHeaderGroup4.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup4.ValuesPrimary.Image")));
            // 
            // kryptonLabel4
            // 
            resources.ApplyResources(kryptonLabel4, "kryptonLabel4");
            kryptonLabel4.Name = "kryptonLabel4";
            kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(kryptonLabel3, "kryptonLabel3");
            kryptonLabel3.Name = "kryptonLabel3";
            kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // dySplit
            // 
            resources.ApplyResources(dySplit, "dySplit");
            dySplit.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            dySplit.Name = "dySplit";
            dySplit.Value = new decimal(new int[] { 3, 0, 0, 0 });
            dySplit.ValueChanged += any_ValueChanged;
            // 
            // dxSplit
            // 
            resources.ApplyResources(dxSplit, "dxSplit");
            dxSplit.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            dxSplit.Name = "dxSplit";
            dxSplit.Value = new decimal(new int[] { 3, 0, 0, 0 });
            dxSplit.ValueChanged += any_ValueChanged;
            // 
            // gridDataPointBindingSource
            // 
            gridDataPointBindingSource.DataSource = typeof(GridDataPoint);
            // 
            // saveFileDialog1
            // 
            resources.ApplyResources(saveFileDialog1, "saveFileDialog1");
            // 
            // DlgConstructNestedGrid
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            Name = "DlgConstructNestedGrid";
            FormClosing += DlgConstructNestedGrid_FormClosing;
            Load += DlgConstructNestedGrid_Load;
            ((System.ComponentModel.ISupportInitialize)(kryptonSplitContainerBasePanel.Panel1)).EndInit();
            kryptonSplitContainerBasePanel.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(kryptonSplitContainerBasePanel.Panel2)).EndInit();
            kryptonSplitContainerBasePanel.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(kryptonSplitContainerBasePanel)).EndInit();
            kryptonSplitContainerBasePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(kryptonPanelToolDescription)).EndInit();
            kryptonPanelToolDescription.ResumeLayout(false);
            kryptonPanelToolDescription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonPanelMain)).EndInit();
            kryptonPanelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(kryptonHeaderGroup1.Panel)).EndInit();
            kryptonHeaderGroup1.Panel.ResumeLayout(false);
            kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonHeaderGroup1)).EndInit();
            kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(presistableLayerKryptonComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(presistableLayerBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonHeaderGroup2.Panel)).EndInit();
            kryptonHeaderGroup2.Panel.ResumeLayout(false);
            kryptonHeaderGroup2.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonHeaderGroup2)).EndInit();
            kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(kryptonHeaderGroup3.Panel)).EndInit();
            kryptonHeaderGroup3.Panel.ResumeLayout(false);
            kryptonHeaderGroup3.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonHeaderGroup3)).EndInit();
            kryptonHeaderGroup3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(kryptonHeaderGroup4.Panel)).EndInit();
            kryptonHeaderGroup4.Panel.ResumeLayout(false);
            kryptonHeaderGroup4.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonHeaderGroup4)).EndInit();
            kryptonHeaderGroup4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(gridDataPointBindingSource)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
