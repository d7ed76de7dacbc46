/*
 * Builds a grid with constant cell spacing from an origin, a rotation angle, X and Y spacings and
 * two cell counts, shows it as a preview layer on the map, and saves it to a file on request. Load
 * sets the default values and picks a coordinate-system choice before it attaches the change
 * handlers. After that, edits with live preview on, the refresh button and map clicks all call
 * updateGrid. updateGrid builds the grid and creates or updates the preview layer, and shares the
 * grd and presistableLayer fields with the Generate and close handlers. A null grd means there is
 * no usable grid, so Generate refuses to save and shows a message instead.
 */
using DotSpatial.Projections;
using NetTopologySuite.Geometries;
using PT.FrameworkIntegration.UI.Forms;
using SharpMap.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.LayerManager.Style;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using CalviNor.Utils;

namespace MOHID.Studio.UI.Tools
{
    /// <summary>
    /// Map tool window whose grid, preview layer and button states are driven by the private
    /// handlers below.
    /// </summary>
    public class DlgConstructConstantSpacedGrid : GenericMapToolWindow
    {
        /// <summary>
        /// Last grid built by updateGrid. It is null after a failed build or a coordinate-system
        /// change, and Generate saves only this object.
        /// </summary>
        Grid grd;

        /// <summary>
        /// Preview layer on the map. It is created on the first successful build, reused by later
        /// builds, and removed after a failed build, on Generate with Yes, or on close.
        /// </summary>
        PresistableLayer presistableLayer = null;

        private System.ComponentModel.IContainer components = null;

        #region Constructors

        /// <summary>
        /// Only the controls are built here. Default values and event wiring are left to Load.
        /// </summary>
        public DlgConstructConstantSpacedGrid()
        {
            InitializeComponent();
        }
        #endregion

        #region Form Events

        private void DlgConstructConstantSpacedGrid_Load(object sender, EventArgs e)
        {
            double zero = 0;
            // The defaults are 100 x 100 cells at angle 0.00.
            this.iubkryptonNumericUpDown.Value = 100;
            this.jubkryptonNumericUpDown.Value = 100;
            // Zero formatted with "F02" in the US culture gives "0.00".
            this.anglekryptonTextBox.Text = zero.ToString("F02", this.cultureInfoUS);

            // Web Mercator maps also start in Lat/Long.
            if (LayerManager.IsGeographic || LayerManager.MapInWebMercator)
            {
                // Changing SelectedIndex from its initial -1 raises
                // kryptonComboBox1_SelectedIndexChanged, which fills the origin and spacing boxes
                // with the defaults for the chosen system.
                kryptonComboBox1.SelectedIndex = 0; //Lat / Long
            }
            else
            {
                // UTM is detected by a case-insensitive "utm" inside the map's proj4 string.
                if (LayerManager.ProjectionInfo != null && LayerManager.ProjectionInfo.ToProj4String().ToLower().Contains("utm"))
                    kryptonComboBox1.SelectedIndex = 1; // UTM
                else
                    kryptonComboBox1.SelectedIndex = 2; //Coordinate systems
            }

            // The handlers are attached only after the defaults and the combo index are set above,
            // so loading the form does not build a grid.
            this.anglekryptonTextBox.TextChanged += new System.EventHandler(this.parameterChanged);
            this.originXkryptonTextBox.TextChanged += new System.EventHandler(this.parameterChanged);
            this.originYkryptonTextBox.TextChanged += new System.EventHandler(this.parameterChanged);
            this.dXkryptonTextBox.TextChanged += new System.EventHandler(this.parameterChanged);
            this.dYkryptonTextBox.TextChanged += new System.EventHandler(this.parameterChanged);
            this.iubkryptonNumericUpDown.ValueChanged += new System.EventHandler(this.parameterChanged);
            this.jubkryptonNumericUpDown.ValueChanged += new System.EventHandler(this.parameterChanged);

            // This subscription is removed again in FormClosing, so every window that loads and
            // closes leaves no handler behind on MapBox.
            MapBox.ActiveToolChanged += new MapBox.ActiveToolChangedHandler(MapBox_ActiveToolChanged);
        }

        /// <summary>
        /// The tool argument is not used. The current MapBox.ActiveTool is read instead.
        /// </summary>
        void MapBox_ActiveToolChanged(MapBox.Tools tool)
        {
            // This keeps the check button in step when the tool is changed from outside this
            // window.
            this.kryptonCheckButton1.Checked = MapBox.ActiveTool == MapBox.Tools.ShowCoordinates;
        }

        private void DlgConstructConstantSpacedGrid_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The preview layer exists only while the window is open. A saved grid is added as a
            // separate layer.
            if ((presistableLayer != null) && (LayerManager.Layers.Contains(presistableLayer)))
            {
                LayerManager.RemoveLayer(presistableLayer, true, true);
            }
            // Detaching here matches the subscription made in Load.
            MapBox.ActiveToolChanged -= MapBox_ActiveToolChanged;
        }

        /// <summary>
        /// Shared handler for the angle, origin, spacing and both count controls.
        /// </summary>
        private void parameterChanged(object sender, EventArgs e)
        {

            // Edits rebuild the grid only while live preview is checked. Otherwise the refresh
            // button calls updateGrid.
            if (this.kryptonCheckBox1.Checked)
                updateGrid();

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reads the combo choice to get a height computation method, a proj4 string and a zone,
        /// then passes the parsed fields to Grid.BuildConstantGrid. It then brings the preview
        /// layer and both buttons in line with the outcome. Parameter edits, the refresh button and
        /// map clicks all call it.
        /// </summary>
        private void updateGrid()
        {
            try
            {
                // Every branch below either assigns this or throws, so the build call always gets
                // a value.
                int heightComputationMethod;
                // -999 is the zone passed for the non-UTM choices.
                int zone = -999;
                string projection = String.Empty;

                // Index 0, Lat/Long, uses constant height computation and the WGS84 geographic
                // proj4 string.
                if (kryptonComboBox1.SelectedIndex == 0)
                {
                    heightComputationMethod = (int)Grid.HeightComputation.CONSTANT;
                    projection = DotSpatial.Projections.KnownCoordinateSystems.Geographic.World.WGS1984.ToProj4String();
                }
                else if (kryptonComboBox1.SelectedIndex == 1)
                {
                    heightComputationMethod = (int)Grid.HeightComputation.UTM;
                    // A non-numeric zone throws here, and the catch below handles it. Unlike a map
                    // click, this path does not check the 1 to 60 range.
                    zone = Convert.ToInt32(this.kryptonTextBoxUTM.Text);
                    // Only northern zones are built, e.g. zone 29 gives "WGS1984UTMZone29N".
                    string projString = "WGS1984UTMZone" + zone.ToString() + "N"; //Northern is assumed

                    // When the zone name is not found, projInfo is null and projection stays
                    // String.Empty, which is passed to the build as is.
                    ProjectionInfo projInfo = KnownCoordinateSystems.Projected.UtmWgs1984.GetProjection(projString);
                    if (projInfo != null)
                        projection = projInfo.ToProj4String();
                }
                else if (kryptonComboBox1.SelectedIndex == 2)
                {
                    // Index 2 uses the map's own projection. A null ProjectionInfo throws here and
                    // ends in the catch below.
                    heightComputationMethod = (int)Grid.HeightComputation.PROJ4;
                    projection = LayerManager.ProjectionInfo.ToProj4String();
                }
                else
                {
                    // This branch is reached when SelectedIndex is -1, and the catch handles it
                    // like any other build failure.
                    throw new InvalidOperationException("Invalid selection");
                }

                // All text inputs are parsed with the US culture, matching how this form formats
                // them, so "." is the decimal separator whatever the user's locale. The j count is
                // passed before the i count.
                grd = Grid.BuildConstantGrid(NumberConverter.ConvertToDouble(this.originXkryptonTextBox.Text, cultureInfoUS),
                    NumberConverter.ConvertToDouble(this.originYkryptonTextBox.Text, cultureInfoUS),
                    NumberConverter.ConvertToDouble(this.anglekryptonTextBox.Text, cultureInfoUS),
                    NumberConverter.ConvertToDouble(this.dXkryptonTextBox.Text, cultureInfoUS),
                    NumberConverter.ConvertToDouble(this.dYkryptonTextBox.Text, cultureInfoUS),
                    (int)jubkryptonNumericUpDown.Value, (int)iubkryptonNumericUpDown.Value, heightComputationMethod,
                    projection, zone);
            }
            catch (Exception )
            {
                // On any failure, the grid is dropped and both buttons are disabled. The branch
                // below then removes the preview layer.
                MessageBox.Show(Properties.Resources.DlgConstructConstantSpacedGrid_updateGrid_Failed_to_generate_grid, Properties.Resources.DlgConstructConstantSpacedGrid_updateGrid_Error, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                grd = null;
                kryptonButtonGenerate.Enabled = false;
                kryptonButton1.Enabled = false;
            }

            if (grd != null)
            {
                // The first successful build creates the preview layer on top. Later builds swap
                // the grid into that same layer instead of adding another.
                if (presistableLayer == null)
                {
                    // The layer is named "New Grid" and holds the grid object just built.
                    SharpMap.Layers.FastGridLayer layer = new SharpMap.Layers.FastGridLayer("New Grid", grd);
                    var layerStyle = new SimpleVectorLayerStyle("Default Simple Style", SimpleVectorLayerStyle.GeometryTypes.Polygon);
                    layerStyle.CacheOnGpu = true;
                    presistableLayer = new PresistableLayer(PresistableLayer.LayerTypes.Grid, layer, layerStyle);
                    // InsertTopLayer places the new preview layer on top, as the comment above
                    // describes.
                    LayerManager.InsertTopLayer(presistableLayer);
                }
                else
                {
                    (presistableLayer.Layer as SharpMap.Layers.FastGridLayer).Grid = grd;
                    // The projection string is updated before the transformation is reapplied, so
                    // the layer is reprojected with the grid's current coordinate system, which
                    // changes with the combo choice.
                    presistableLayer.ProjectionInfoString = grd.ProjProjectionString;
                    LayerManager.applyTransformationToSingleLayer(presistableLayer.Layer as SharpMap.Layers.Layer);
                }

                // One refresh covers both the new-layer path and the update path.
                LayerManager.ForceRefresh();

                // A successful build re-enables both buttons, which a failure or a combo change
                // had disabled.
                kryptonButtonGenerate.Enabled = true;
                kryptonButton1.Enabled = true;
            }
            else if (presistableLayer != null)
            {
                // This uses the same two true flags as the removal in FormClosing.
                LayerManager.RemoveLayer(presistableLayer, true, true);
                // The reference is cleared so the next successful build creates a fresh layer.
                presistableLayer = null;
            }

        }

        #endregion

        #region Map events

        /// <summary>
        /// The check button switches the map into and out of the coordinate-picking tool.
        /// </summary>
        private void kryptonCheckButton1_Click(object sender, EventArgs e)
        {
            if (kryptonCheckButton1.Checked)
            {
                // The current tool is remembered so that unchecking the button, or a map click
                // without Ctrl, restores it.
                previousTool = MapBox.ActiveTool;
                MapBox.ActiveTool = MapBox.Tools.ShowCoordinates;
            }
            else
            {
                MapBox.ActiveTool = previousTool;
            }
        }

        /// <summary>
        /// Called with the geometry defined on the map. It is read as a point, converted into the
        /// coordinate system chosen in the combo, and written into the origin boxes.
        /// </summary>
        protected override void MapBox_GeometryDefined(GeoAPI.Geometries.IGeometry geometry)
        {
            // Both origin handlers are detached while the clicked point is written, so setting X
            // and then Y does not rebuild the grid twice, once with a new X and an old Y. The
            // single rebuild happens at the end of this method.
            this.originXkryptonTextBox.TextChanged -= new System.EventHandler(this.parameterChanged);
            this.originYkryptonTextBox.TextChanged -= new System.EventHandler(this.parameterChanged);

            if (LayerManager.ProjectionInfo != null)
            {
                if (kryptonComboBox1.SelectedIndex == 0)
                {
                    // For Lat/Long, the clicked point is converted from the map projection to
                    // WGS84 and shown with four decimals, since the values are degrees.
                    var targetGeomtry = GeometryTransform.TransformPoint(geometry as GeoAPI.Geometries.IPoint, LayerManager.ProjectionInfo,
                        KnownCoordinateSystems.Geographic.World.WGS1984, GeometryFactory.Default);

                    this.originXkryptonTextBox.Text = targetGeomtry.X.ToString("F04", this.cultureInfoUS);
                    this.originYkryptonTextBox.Text = targetGeomtry.Y.ToString("F04", this.cultureInfoUS);
                }
                else if (kryptonComboBox1.SelectedIndex == 1)
                {
                    // For example, "31" passes both checks, while "0", "61" and "abc" each show
                    // the message below.
                    Boolean isNumericZone = Int32.TryParse(this.kryptonTextBoxUTM.Text, out int zone);
                    Boolean isWithinBoundsZone = true;
                    if (isNumericZone) {
                        // Valid UTM zones run from 1 to 60.
                        if (zone < 1 || zone > 60) isWithinBoundsZone = false;
                    }
                    if (!isNumericZone || !isWithinBoundsZone) {
                        MessageBox.Show("UTM Zone with not valid characters. Please select numeric simbols between 1 and 60 ",
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        // Every early return must re-attach both handlers, or typing in the origin
                        // boxes would stop updating the preview.
                        this.originXkryptonTextBox.TextChanged += new System.EventHandler(this.parameterChanged);
                        this.originYkryptonTextBox.TextChanged += new System.EventHandler(this.parameterChanged);
                        return;
                    }
    
                    // Builds the same northern zone name as updateGrid does, for example
                    // "WGS1984UTMZone31N".
                    string projString = "WGS1984UTMZone" + this.kryptonTextBoxUTM.Text.ToString() + "N"; //Northern is assumed
                    // The point goes from the map projection into this zone's projection.
                    ProjectionInfo pi = KnownCoordinateSystems.Projected.UtmWgs1984.GetProjection(projString);

                    var targetGeomtry = GeometryTransform.TransformPoint(geometry as GeoAPI.Geometries.IPoint, LayerManager.ProjectionInfo,
                    pi, GeometryFactory.Default);

                    // The transform yields NaN when the clicked point lies outside what the chosen
                    // zone can represent.
                    if (Double.IsNaN(targetGeomtry.X) || Double.IsNaN(targetGeomtry.Y))
                    {
                        MessageBox.Show("UTM Zone wrong for the specified area. Please specify the correct UTM Zone for the study area ",
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        this.originXkryptonTextBox.TextChanged += new System.EventHandler(this.parameterChanged);
                        this.originYkryptonTextBox.TextChanged += new System.EventHandler(this.parameterChanged);
                        return;
                    }

                    // UTM values are metres, so they are shown with two decimals.
                    this.originXkryptonTextBox.Text = targetGeomtry.X.ToString("F02", this.cultureInfoUS);
                    this.originYkryptonTextBox.Text = targetGeomtry.Y.ToString("F02", this.cultureInfoUS);
                }
                else
                {
                    // For the third choice, the grid uses the map's own projection, so the clicked
                    // coordinates are taken as they are.
                    this.originXkryptonTextBox.Text = (geometry as GeoAPI.Geometries.IPoint).X.ToString("F02", this.cultureInfoUS);
                    this.originYkryptonTextBox.Text = (geometry as GeoAPI.Geometries.IPoint).Y.ToString("F02", this.cultureInfoUS);
                }
            }
            else
            {
                // With no map projection, the clicked coordinates are used unconverted.
                this.originXkryptonTextBox.Text = (geometry as GeoAPI.Geometries.IPoint).X.ToString("F02", this.cultureInfoUS);
                this.originYkryptonTextBox.Text = (geometry as GeoAPI.Geometries.IPoint).Y.ToString("F02", this.cultureInfoUS);
            }

            // The normal path re-attaches the handlers here, as both early returns do above.
            this.originXkryptonTextBox.TextChanged += new System.EventHandler(this.parameterChanged);
            this.originYkryptonTextBox.TextChanged += new System.EventHandler(this.parameterChanged);

            //Check if we should go back to pan/zoom
            if (!(Control.ModifierKeys == Keys.Control))
                MapBox.ActiveTool = previousTool;

            // One rebuild after both origin fields are set. It runs even when live preview is
            // unchecked.
            updateGrid();
        }

        /// <summary>
        /// Saves the current grid after a licence check on its point count. It then adds the saved
        /// file as a map layer and offers to close the window.
        /// </summary>
        private void kryptonButtonGenerate_Click(object sender, EventArgs e)
        {
            if (grd == null)
            {
                MessageBox.Show(Properties.Resources.DlgConstructConstantSpacedGrid_kryptonButtonGenerate_Click_Grid_not_ready);
                return;
            }

            // The licence check counts grid points as IUB times JUB, e.g. 100 x 100 = 10000. The
            // 10000 upper limit on both spinners keeps this product within int range.
            string errorMessage = CalviNor.LicenseManager.LicenseManager.Instance.CheckNumberOfGridPoints(grd.IUB * grd.JUB);

            if (!String.IsNullOrEmpty(errorMessage))
            {
                MessageBox.Show(errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // This stays false unless Save returns without throwing.
            bool saved = false;

            try
            {
                // If the dialog is cancelled, saved stays false and no layer is added.
                if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // Save is called with no path, so the chosen file name is stored on the grid
                    // first.
                    grd.FileName = this.saveFileDialog1.FileName;
                    grd.Save();
                    saved = true;

                    // The file goes into the recent-files list only after the save has succeeded.
                    RecentFileManager.Instance.AddFile(grd.FileName, FileTypes.Grid, FileSubTypes.NotSet);
                }
            }
            catch (Exception )
            {
                // A save failure leaves saved false, so no layer is added and the window stays
                // open.
                MessageBox.Show(Properties.Resources.DlgConstructConstantSpacedGrid_kryptonButtonGenerate_Click_Failed_to_save_Grid, Properties.Resources.DlgConstructConstantSpacedGrid_updateGrid_Error, MessageBoxButtons.OK,
                   MessageBoxIcon.Error);
            }

            if (saved)
            {
                // A non-null grd means updateGrid succeeded, and that always leaves
                // presistableLayer set, so its style can be cloned here.
                var layer = LayerFactory.GridLayer(grd.FileName, (this.presistableLayer.LayerStyle.Clone() as LayerStyle));

                // A layer whose name already exists is not added a second time; the user is only
                // informed.
                if (LayerManager.GetLayerByName(layer.LayerName) == null)
                    LayerManager.InsertLayer(1, layer);
                else
                    MessageBox.Show(Properties.Resources.DlgConstructConstantSpacedGrid_kryptonButtonGenerate_Click_1, Properties.Resources.DlgConstructConstantSpacedGrid_kryptonButtonGenerate_Click_Add_Layer, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);

                // Answering No keeps the window and its preview open, so another grid can be built
                // and saved.
                DialogResult result = MessageBox.Show(Properties.Resources.DlgConstructConstantSpacedGrid_kryptonButtonGenerate_Click_2, Properties.Resources.DlgConstructConstantSpacedGrid_kryptonButtonGenerate_Click_Points, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    // The preview layer is removed before closing. FormClosing checks Contains, so
                    // it does not remove the layer again.
                    LayerManager.RemoveLayer(presistableLayer, true, true);
                    // Close raises FormClosing, which detaches the MapBox handler.
                    this.Close();
                }
            }
        }
        #endregion

        /// <summary>
        /// The refresh button rebuilds at once, whether live preview is checked or not.
        /// </summary>
        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            this.updateGrid();
        }

        /// <summary>
        /// Runs on every coordinate-system change, including the first one set in Load. It resets
        /// the origin and spacing to values that suit the new units.
        /// </summary>
        private void kryptonComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The zone box is editable only for the UTM choice, index 1.
            kryptonTextBoxUTM.Enabled = (kryptonComboBox1.SelectedIndex == 1);
            double zero = 0;

            // Lat/Long defaults use four decimals and a spacing of 0.001. The other systems use
            // two decimals and a spacing of 100.
            if (kryptonComboBox1.SelectedIndex == 0)
            {
                // Four decimals, so zero shows as "0.0000" and the spacing as "0.0010".
                this.originXkryptonTextBox.Text = zero.ToString("F04", this.cultureInfoUS);
                this.originYkryptonTextBox.Text = zero.ToString("F04", this.cultureInfoUS);

                this.dXkryptonTextBox.Text = (0.001).ToString("F04", this.cultureInfoUS);
                this.dYkryptonTextBox.Text = (0.001).ToString("F04", this.cultureInfoUS);
            }
            else
            {
                // Two decimals, so zero shows as "0.00" and the spacing as "100.00".
                this.originXkryptonTextBox.Text = zero.ToString("F02", this.cultureInfoUS);
                this.originYkryptonTextBox.Text = zero.ToString("F02", this.cultureInfoUS);

                this.dXkryptonTextBox.Text = (100).ToString("F02", this.cultureInfoUS);
                this.dYkryptonTextBox.Text = (100).ToString("F02", this.cultureInfoUS);
            }

            // This runs after the field resets above, so the grid is cleared and both buttons stay
            // disabled until the next rebuild.
            grd = null;
            kryptonButtonGenerate.Enabled = false;
            kryptonButton1.Enabled = false;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit dispose, not when called from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgConstructConstantSpacedGrid));
            this.kryptonHeaderGroup1 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonComboBox1 = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonCheckButton1 = new ComponentFactory.Krypton.Toolkit.KryptonCheckButton();
            this.kryptonTextBoxUTM = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.anglekryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.iubkryptonNumericUpDown = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.jubkryptonNumericUpDown = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.dYkryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.dXkryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.originYkryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.originXkryptonTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel9 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel10 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel7 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel8 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonHeaderGroup2 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButtonGenerate = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonHeaderGroup3 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonButton1 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonCheckBox1 = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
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
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonSplitContainerBasePanel
            // 
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup1);
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup2);
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup3);
            resources.ApplyResources(this.kryptonSplitContainerBasePanel, "kryptonSplitContainerBasePanel");
            // 
            // kryptonPanelToolDescription
            // 
            resources.ApplyResources(this.kryptonPanelToolDescription, "kryptonPanelToolDescription");
            this.kryptonPanelToolDescription.StateNormal.Color1 = System.Drawing.Color.White;
            // 
            // kryptonPanelMain
            // 
            resources.ApplyResources(this.kryptonPanelMain, "kryptonPanelMain");
            this.kryptonPanelMain.StateNormal.Color1 = System.Drawing.Color.DarkGray;
            this.kryptonPanelMain.StateNormal.Color2 = System.Drawing.Color.LightGray;
            this.kryptonPanelMain.StateNormal.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.OfficeMixed2007;
            // 
            // kryptonHeaderGroup1
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.InitialStateCollapsed = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1.Panel, "kryptonHeaderGroup1.Panel");
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonComboBox1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonCheckButton1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBoxUTM);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.anglekryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.iubkryptonNumericUpDown);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.jubkryptonNumericUpDown);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.dYkryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.dXkryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.originYkryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.originXkryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel9);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel10);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel7);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel8);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel6);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // kryptonComboBox1
            // 
            resources.ApplyResources(this.kryptonComboBox1, "kryptonComboBox1");
            this.kryptonComboBox1.DropDownWidth = 222;
            this.kryptonComboBox1.Items.AddRange(new object[] {
            resources.GetString("kryptonComboBox1.Items"),
            resources.GetString("kryptonComboBox1.Items1"),
            resources.GetString("kryptonComboBox1.Items2")});
            this.kryptonComboBox1.Name = "kryptonComboBox1";
            this.kryptonComboBox1.SelectedIndexChanged += new System.EventHandler(this.kryptonComboBox1_SelectedIndexChanged);
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonCheckButton1
            // 
            resources.ApplyResources(this.kryptonCheckButton1, "kryptonCheckButton1");
            this.kryptonCheckButton1.Name = "kryptonCheckButton1";
            this.kryptonCheckButton1.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Location;
            this.kryptonCheckButton1.Values.Text = resources.GetString("kryptonCheckButton1.Values.Text");
            this.kryptonCheckButton1.Click += new System.EventHandler(this.kryptonCheckButton1_Click);
            // 
            // kryptonTextBoxUTM
            // 
            resources.ApplyResources(this.kryptonTextBoxUTM, "kryptonTextBoxUTM");
            this.kryptonTextBoxUTM.Name = "kryptonTextBoxUTM";
            // 
            // anglekryptonTextBox
            // 
            resources.ApplyResources(this.anglekryptonTextBox, "anglekryptonTextBox");
            this.anglekryptonTextBox.Name = "anglekryptonTextBox";
            // 
            // iubkryptonNumericUpDown
            // 
            resources.ApplyResources(this.iubkryptonNumericUpDown, "iubkryptonNumericUpDown");
            this.iubkryptonNumericUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.iubkryptonNumericUpDown.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.iubkryptonNumericUpDown.Name = "iubkryptonNumericUpDown";
            this.iubkryptonNumericUpDown.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // jubkryptonNumericUpDown
            // 
            resources.ApplyResources(this.jubkryptonNumericUpDown, "jubkryptonNumericUpDown");
            this.jubkryptonNumericUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.jubkryptonNumericUpDown.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.jubkryptonNumericUpDown.Name = "jubkryptonNumericUpDown";
            this.jubkryptonNumericUpDown.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // dYkryptonTextBox
            // 
            resources.ApplyResources(this.dYkryptonTextBox, "dYkryptonTextBox");
            this.dYkryptonTextBox.Name = "dYkryptonTextBox";
            // 
            // dXkryptonTextBox
            // 
            resources.ApplyResources(this.dXkryptonTextBox, "dXkryptonTextBox");
            this.dXkryptonTextBox.Name = "dXkryptonTextBox";
            // 
            // originYkryptonTextBox
            // 
            resources.ApplyResources(this.originYkryptonTextBox, "originYkryptonTextBox");
            this.originYkryptonTextBox.Name = "originYkryptonTextBox";
            // 
            // originXkryptonTextBox
            // 
            resources.ApplyResources(this.originXkryptonTextBox, "originXkryptonTextBox");
            this.originXkryptonTextBox.Name = "originXkryptonTextBox";
            // 
            // kryptonLabel9
            // 
            resources.ApplyResources(this.kryptonLabel9, "kryptonLabel9");
            this.kryptonLabel9.Name = "kryptonLabel9";
            this.kryptonLabel9.Values.Text = resources.GetString("kryptonLabel9.Values.Text");
            // 
            // kryptonLabel10
            // 
            resources.ApplyResources(this.kryptonLabel10, "kryptonLabel10");
            this.kryptonLabel10.Name = "kryptonLabel10";
            this.kryptonLabel10.Values.Text = resources.GetString("kryptonLabel10.Values.Text");
            // 
            // kryptonLabel7
            // 
            resources.ApplyResources(this.kryptonLabel7, "kryptonLabel7");
            this.kryptonLabel7.Name = "kryptonLabel7";
            this.kryptonLabel7.Values.Text = resources.GetString("kryptonLabel7.Values.Text");
            // 
            // kryptonLabel8
            // 
            resources.ApplyResources(this.kryptonLabel8, "kryptonLabel8");
            this.kryptonLabel8.Name = "kryptonLabel8";
            this.kryptonLabel8.Values.Text = resources.GetString("kryptonLabel8.Values.Text");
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
            // kryptonHeaderGroup2
            // 
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup2.InitialStateCollapsed = false;
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            // 
            // kryptonHeaderGroup2.Panel
            // 
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButtonGenerate);
            resources.ApplyResources(this.kryptonHeaderGroup2.Panel, "kryptonHeaderGroup2.Panel");
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonButtonGenerate
            // 
            resources.ApplyResources(this.kryptonButtonGenerate, "kryptonButtonGenerate");
            this.kryptonButtonGenerate.Name = "kryptonButtonGenerate";
            this.kryptonButtonGenerate.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Save;
            this.kryptonButtonGenerate.Values.Text = resources.GetString("kryptonButtonGenerate.Values.Text");
            this.kryptonButtonGenerate.Click += new System.EventHandler(this.kryptonButtonGenerate_Click);
            // 
            // kryptonHeaderGroup3
            // 
            resources.ApplyResources(this.kryptonHeaderGroup3, "kryptonHeaderGroup3");
            this.kryptonHeaderGroup3.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup3.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup3.InitialStateCollapsed = false;
            this.kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            // 
            // kryptonHeaderGroup3.Panel
            // 
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButton1);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonCheckBox1);
            resources.ApplyResources(this.kryptonHeaderGroup3.Panel, "kryptonHeaderGroup3.Panel");
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // kryptonButton1
            // 
            resources.ApplyResources(this.kryptonButton1, "kryptonButton1");
            this.kryptonButton1.Name = "kryptonButton1";
            this.kryptonButton1.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Refresh;
            this.kryptonButton1.Values.Text = resources.GetString("kryptonButton1.Values.Text");
            this.kryptonButton1.Click += new System.EventHandler(this.kryptonButton1_Click);
            // 
            // kryptonCheckBox1
            // 
            this.kryptonCheckBox1.Checked = true;
            this.kryptonCheckBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.kryptonCheckBox1.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBox1, "kryptonCheckBox1");
            this.kryptonCheckBox1.Name = "kryptonCheckBox1";
            this.kryptonCheckBox1.Values.Text = resources.GetString("kryptonCheckBox1.Values.Text");
            // 
            // saveFileDialog1
            // 
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // DlgConstructConstantSpacedGrid
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgConstructConstantSpacedGrid";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgConstructConstantSpacedGrid_FormClosing);
            this.Load += new System.EventHandler(this.DlgConstructConstantSpacedGrid_Load);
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
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup2.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup3.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox originYkryptonTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox originXkryptonTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel9;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel10;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel7;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel8;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox anglekryptonTextBox;
        /// <summary>
        /// InitializeComponent gives both spinners a range of 3 to 10000 and a start value of 3.
        /// Load then sets both to 100.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown iubkryptonNumericUpDown;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown jubkryptonNumericUpDown;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox dYkryptonTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox dXkryptonTextBox;
        /// <summary>
        /// Its result is read in kryptonButtonGenerate_Click, and the chosen path becomes the
        /// grid's FileName.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        /// <summary>
        /// Generate button. It is disabled whenever grd is cleared and enabled after a successful
        /// build.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonGenerate;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup2;
        /// <summary>
        /// Toggles the coordinate-picking tool and is kept in step by MapBox_ActiveToolChanged.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonCheckButton kryptonCheckButton1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup3;
        /// <summary>
        /// Live preview checkbox. InitializeComponent starts it checked, so edits rebuild the grid
        /// by default.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox kryptonCheckBox1;
        /// <summary>
        /// Refresh button. It calls updateGrid and is enabled and disabled together with the
        /// Generate button.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        /// <summary>
        /// Its three items come from resources. Index 0 is Lat/Long, 1 is UTM and 2 is the map's
        /// coordinate system, as the index checks in this class use them.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBox1;
        /// <summary>
        /// UTM zone text. updateGrid parses it with Convert.ToInt32, and map clicks parse it with
        /// TryParse and a 1 to 60 check.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxUTM;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
    }
}
