/*
 * Builds a grid whose column widths and row heights are typed as space-separated lists, shows it
 * as a preview on the map, and saves it to a file. Dialog fields feed updateGrid. It turns the
 * widths into running positions, picks a coordinate type and projection string from the
 * coordinate-system combo, calls Grid.BuildVariableGrid, and keeps one preview layer in step with
 * the result. The fields grd and presistableLayer are the shared state: updateGrid sets both, the
 * combo handler and build failures null grd, and the save handler needs a non-null grd. Load
 * writes defaults before attaching TextChanged handlers. Map clicks fill the origin, and the
 * add-cells button appends or prepends graded widths to either list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using MOHID.Studio.UI.Properties;
using SharpMap.Forms;
using SharpMap.Layers;
using PT.FrameworkIntegration.UI.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.LicenseManager;
using CalviNor.GIS.LayerManager.Style;
using GeoAPI.Geometries;
using System.ComponentModel.Composition;
using DotSpatial.Projections;
using NetTopologySuite.Geometries;
using SharpMap.Data.Providers;
using SharpMap.Forms.Editor.Tools;
using SharpMap.Styles;
using SharpMap;
using SharpMap.Data;
using CalviNor.Shared.Domain;
using CalviNor.Shared.Business;
using CalviNor.Utils;

namespace MOHID.Studio.UI.Tools
{
    /// <summary>
    /// Tool window that builds a grid whose cell widths differ per column and row, keeps a live
    /// preview layer on the map, and saves the result as a grid file.
    /// </summary>
    public class DlgConstructVariableSpacedGrid : GenericMapToolWindow
    {
        /// <summary>
        /// Latest grid built by updateGrid, or null when the widths are missing, the build failed
        /// or the coordinate system was just switched. Only updateGrid sets it to a non-null value,
        /// and it then also makes sure presistableLayer exists, which the save handler relies on
        /// when it clones the preview's style.
        /// </summary>
        private Grid grd;
        /// <summary>
        /// The single preview layer on the map. It is created on the first successful build and
        /// reused after that. It is removed and reset to null when a build yields no grid, and
        /// FormClosing removes it if it is still listed.
        /// </summary>
        private PresistableLayer presistableLayer = null;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup1;
        private KryptonLabel kryptonLabel7;
        private KryptonLabel kryptonLabel8;
        private KryptonTextBox dYkryptonTextBox;
        private KryptonTextBox dXkryptonTextBox;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup collapsingHeaderGroup1;
        private KryptonLabel kryptonLabel2;
        private KryptonButton kryptonButtonGenerate;
        private SaveFileDialog saveFileDialog1;
        private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup3;
        private KryptonButton kryptonButton1;
        private KryptonCheckBox kryptonCheckBox1;
        private KryptonLabel kryptonLabel3;
        private KryptonComboBox kryptonComboBox1;
        private KryptonLabel kryptonLabel1;
        private KryptonCheckButton kryptonCheckButton1;
        private KryptonTextBox kryptonTextBoxUTM;
        private KryptonTextBox originYkryptonTextBox;
        private KryptonTextBox originXkryptonTextBox;
        private KryptonLabel kryptonLabel6;
        private KryptonLabel kryptonLabel5;
        private KryptonTextBox anglekryptonTextBox;
        private KryptonLabel kryptonLabel4;
        private KryptonLabel kryptonLabel14;
        private KryptonTextBox kryptonTextBoxRangeTo;
        private KryptonTextBox kryptonTextBoxRangeFrom;
        private KryptonDomainUpDown kryptonDomainUpDownAxis;
        private KryptonLabel kryptonLabel11;
        private KryptonLabel kryptonLabel10;
        private KryptonLabel kryptonLabel9;
        private KryptonNumericUpDown kryptonNumericUpDownNCells;
        private KryptonButton kryptonButton4;
        private KryptonButton kryptonButton3;
        private KryptonButton kryptonButton2;
        private KryptonLabel kryptonLabel15;
        private KryptonDomainUpDown kryptonDomainUpDownPosition;
        /// <summary>
        /// Designer container, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent wires Load, FormClosing, the combo and the button handlers. The text
        /// box TextChanged handlers are attached later, in the Load handler.
        /// </summary>
        public DlgConstructVariableSpacedGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wired as this window's Load handler in InitializeComponent. It sets the angle and origin
        /// defaults, picks the coordinate system from the map, attaches the preview handlers and
        /// selects the first axis and position entries.
        /// </summary>
        private void DlgConstructConstantSpacedGrid_Load(object sender, EventArgs e)
        {
            // The angle keeps this N2 text. The origin boxes are rewritten by the combo handler
            // when the index set below changes the selection.
            double aux = 0.0f;

            anglekryptonTextBox.Text = aux.ToString("N2");
            originXkryptonTextBox.Text = aux.ToString("N2");
            originYkryptonTextBox.Text = aux.ToString("N2");

            // The default coordinate system follows the map. Geographic or Web Mercator maps use
            // index 0, a UTM projection uses 1, and anything else uses the map's own projection,
            // 2. Setting SelectedIndex runs the SelectedIndexChanged handler, which resets the
            // fields.
            if (LayerManager.IsGeographic || LayerManager.MapInWebMercator)
            {
                kryptonComboBox1.SelectedIndex = 0;
            }
            else
            {
                // A case-insensitive substring test on the proj4 text. For example, a string
                // containing "+proj=utm" selects index 1.
                if ((LayerManager.ProjectionInfo != null) && LayerManager.ProjectionInfo.ToProj4String().ToLower().Contains("utm"))
                {
                    kryptonComboBox1.SelectedIndex = 1;
                }
                else
                    kryptonComboBox1.SelectedIndex = 2;
            }

            // Preview handlers are attached only after the defaults are written, so filling the
            // boxes on load builds no grid.
            anglekryptonTextBox.TextChanged += parameterChanged;
            originXkryptonTextBox.TextChanged += parameterChanged;
            originYkryptonTextBox.TextChanged += parameterChanged;
            dXkryptonTextBox.TextChanged += parameterChanged;
            dYkryptonTextBox.TextChanged += parameterChanged;
            // Subscribed here and unsubscribed in FormClosing, so the closed window stops
            // following map tool changes.
            MapBox.ActiveToolChanged += MapBoxOnActiveToolChanged;

            // Axis index 0 means the X widths and position index 0 means append, as read by the
            // add-cells handler.
            kryptonDomainUpDownAxis.SelectedIndex = 0;
            kryptonDomainUpDownPosition.SelectedIndex = 0;
        }

        private void MapBoxOnActiveToolChanged(MapBox.Tools tool)
        {
            // Keeps the pick button's pressed state in step when the tool is changed from
            // elsewhere.
            kryptonCheckButton1.Checked = MapBox.ActiveTool == MapBox.Tools.DrawPoint;
        }

        private void DlgConstructVariableSpacedGrid_FormClosing(object sender, FormClosingEventArgs e)
        {
            // removes the potentialGrid layer if it is still there
            if (presistableLayer != null)
            {
                // The preview layer may already have been taken off the map, so it is removed only
                // if still listed.
                if (LayerManager.Layers.Contains(presistableLayer))
                    LayerManager.RemoveLayer((PresistableLayer)presistableLayer, true, true);
            }
            // Pairs with the subscription made in the Load handler.
            MapBox.ActiveToolChanged -= MapBoxOnActiveToolChanged;
        }

        private void parameterChanged(object sender, EventArgs e)
        {
            // The preview follows edits only while auto update is checked. Otherwise the refresh
            // button calls updateGrid.
            if (kryptonCheckBox1.Checked)
                updateGrid();
        }

        /// <summary>
        /// Rebuilds grd from the dialog fields and syncs the preview layer. A null grd removes the
        /// preview and leaves saving disabled.
        /// </summary>
        private void updateGrid()
        {
            // Any exception thrown while reading the fields, resolving the projection or building
            // the grid lands in the catch below.
            try
            {
                // Without widths on both axes there is no grid, and the preview is removed below.
                if (string.IsNullOrEmpty(dXkryptonTextBox.Text) || string.IsNullOrEmpty(dYkryptonTextBox.Text))
                {
                    grd = null;
                    // Saving needs a grid, so the save button is turned off until a build
                    // succeeds.
                    kryptonButtonGenerate.Enabled = false;
                }
                else
                {
                    // Coordinate System
                    int horCoordType;
                    // -999 is passed as the zone for every system except UTM.
                    int zone = -999;
                    string proj_cs = string.Empty;

                    if (kryptonComboBox1.SelectedIndex == 0)
                    {
                        // The type code and the proj4 string always travel together into
                        // BuildVariableGrid. Here they are 4 with WGS84 geographic, 2 with a UTM
                        // zone, and 5 with the map's projection.
                        horCoordType = 4;
                        proj_cs = KnownCoordinateSystems.Geographic.World.WGS1984.ToProj4String();
                    }
                    else if (kryptonComboBox1.SelectedIndex == 1)
                    {
                        // UTM
                        horCoordType = 2;
                        // A zone that is not a number throws here. The catch below then reports
                        // the failure and clears the grid.
                        zone = Convert.ToInt32(kryptonTextBoxUTM.Text);
                        // For example, zone 29 gives the label "WGS1984UTMZone29N", which is
                        // looked up among the WGS84 UTM projections.
                        string label = "WGS1984UTMZone" + zone.ToString() + "N";

                        var coordinateSystem = KnownCoordinateSystems.Projected.UtmWgs1984.GetProjection(label);

                        // When the lookup returns null, proj_cs stays empty and the grid is still
                        // built with the zone number.
                        if (coordinateSystem != null)
                            proj_cs = coordinateSystem.ToProj4String();
                    }
                    else if (kryptonComboBox1.SelectedIndex == 2) // grid
                    {
                        // The grid option takes the map's projection. This line throws when the
                        // map has none, and the catch handles it.
                        horCoordType = 5;
                        proj_cs = LayerManager.ProjectionInfo.ToProj4String();
                    }
                    else
                        throw new InvalidOperationException("Invalid selection");

                    // Widths are turned into running positions that start at zero. For example, X
                    // widths "10 20 5" give 0, 10, 30, 35, which is four lines bounding three
                    // cells.
                    var valuesX = new List<double>();
                    var valuesY = new List<double>();
                    // The leading zero makes every position relative to the origin passed below.
                    valuesX.Add(0);
                    valuesY.Add(0);

                    foreach (double num in EnterData.ValuesFromSpaceSeparatedLine(dXkryptonTextBox.Text))
                    {
                        // Each position is the previous one plus the next width, so n widths give
                        // n + 1 positions.
                        valuesX.Add(valuesX.Last() + num);
                    }

                    foreach (double num in EnterData.ValuesFromSpaceSeparatedLine(dYkryptonTextBox.Text))
                    {
                        valuesY.Add(valuesY.Last() + num);
                    }

                    // The origin and angle are parsed here, so a bad number in those boxes also
                    // ends in the catch.
                    grd = Grid.BuildVariableGrid(
                        NumberConverter.ConvertToDouble(originXkryptonTextBox.Text),
                        NumberConverter.ConvertToDouble(originYkryptonTextBox.Text),
                        NumberConverter.ConvertToDouble(anglekryptonTextBox.Text),               
                        valuesX,
                        valuesY,
                        horCoordType,
                        proj_cs,
                        zone
                        );
                }
            }
            catch (Exception)
            {
                MessageBox.Show(Resources.DlgConstructVariableSpacedGrid_updateGrid_Failed_to_generate_grid, Resources.DlgConstructVariableSpacedGrid_updateGrid_Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                grd = null;
                kryptonButtonGenerate.Enabled = false;
                // The refresh button is disabled along with saving, and the next successful build
                // enables both again.
                kryptonButton1.Enabled = false;
            }

            // The preview layer is created once and reused afterwards. Later builds swap in the
            // grid and its projection, then reapply the map transformation.
            if (grd != null)
            {
                if (presistableLayer == null)
                {
                    // The layer wraps the grid object itself and is named "New Grid".
                    var layer = new FastGridLayer("New Grid", grd);
                    var style = new SimpleVectorLayerStyle("Default Simple Style", SimpleVectorLayerStyle.GeometryTypes.Face);
                    style.CacheOnGpu = true;
                    presistableLayer = new PresistableLayer(PresistableLayer.LayerTypes.Grid, layer, style);
                    // The preview is placed on top of the other layers.
                    LayerManager.InsertTopLayer(presistableLayer);
                }
                else
                {
                    ((FastGridLayer)presistableLayer.Layer).Grid = grd;
                    presistableLayer.ProjectionInfoString = grd.ProjProjectionString;
                    // Reprojects the preview into the map's coordinate system after its grid or
                    // projection changed.
                    LayerManager.applyTransformationToSingleLayer(presistableLayer.Layer as Layer);
                }
                // Redraws the map so both a new layer and an updated one appear at once.
                LayerManager.ForceRefresh();

                // Saving and manual refresh become available only once a grid exists.
                kryptonButtonGenerate.Enabled = true;
                kryptonButton1.Enabled = true;
            }
            else
            {
                if (presistableLayer != null)
                {
                    // Resetting the field means the next successful build creates a fresh preview
                    // layer.
                    LayerManager.RemoveLayer(presistableLayer, true, true);
                    presistableLayer = null;
                }
            }
        }

        /// <summary>
        /// Pressing the button stores the current tool in previousTool and switches to point
        /// drawing. Releasing it puts that stored tool back.
        /// </summary>
        private void kryptonCheckButton1_Click(object sender, EventArgs e)
        {
            if (kryptonCheckButton1.Checked)
            {
                previousTool = MapBox.ActiveTool;
                MapBox.ActiveTool = MapBox.Tools.DrawPoint;
            }
            else
            {
                MapBox.ActiveTool = previousTool;
            }
        }

        /// <summary>
        /// Runs when a geometry is finished on the map and treats it as a point. The map
        /// coordinates are converted into the coordinate system chosen in the combo, written to the
        /// origin boxes, and then used to rebuild the grid.
        /// </summary>
        protected override void MapBox_GeometryDefined(IGeometry geometry)
        {
            // These handlers are detached while both origin boxes are written. Otherwise setting X
            // would rebuild the grid with the old Y. One rebuild happens at the end instead.
            originXkryptonTextBox.TextChanged -= parameterChanged;
            originYkryptonTextBox.TextChanged -= parameterChanged;

            // When the map has no projection, nothing can be converted, so the raw map coordinates
            // are used whatever the combo says.
            if (LayerManager.ProjectionInfo != null)
            {
                // The point is converted from the map projection to WGS84 longitude and latitude.
                if (kryptonComboBox1.SelectedIndex == 0)
                {
                    // Geographic coordinates keep four decimals and projected ones keep two. This
                    // matches the formats set when the coordinate system changes.
                    var point = (IPoint)GeometryTransform.TransformPoint(geometry as IPoint, LayerManager.ProjectionInfo, KnownCoordinateSystems.Geographic.World.WGS1984, GeometryFactory.Default);
                    originXkryptonTextBox.Text = point.X.ToString("F04", cultureInfoUS);
                    originYkryptonTextBox.Text = point.Y.ToString("F04", cultureInfoUS);
                }
                else if (kryptonComboBox1.SelectedIndex == 1)
                {
                    // The UTM target is always built as a northern zone from the zone box text.
                    string label = "WGS1984UTMZone" + kryptonTextBoxUTM.Text.ToString() + "N";

                    var projectionInfo = KnownCoordinateSystems.Projected.UtmWgs1984.GetProjection(label);
                    // If the zone label matches no projection, the origin boxes keep their
                    // previous values and the rebuild below uses them.
                    if (projectionInfo != null)
                    {
                        var point = (IPoint)GeometryTransform.TransformPoint(geometry as IPoint, LayerManager.ProjectionInfo, projectionInfo, GeometryFactory.Default);
                        originXkryptonTextBox.Text = point.X.ToString("F02", cultureInfoUS);
                        originYkryptonTextBox.Text = point.Y.ToString("F02", cultureInfoUS);
                    }
                }
                else
                {
                    // The grid option shares the map's projection, so the point needs no
                    // conversion.
                    originXkryptonTextBox.Text = ((IPoint)geometry).X.ToString("F02", cultureInfoUS);
                    originYkryptonTextBox.Text = ((IPoint)geometry).Y.ToString("F02", cultureInfoUS);
                }
            }
            else
            {
                originXkryptonTextBox.Text = ((IPoint)geometry).X.ToString("F02", cultureInfoUS);
                originYkryptonTextBox.Text = ((IPoint)geometry).Y.ToString("F02", cultureInfoUS);
            }

            this.originXkryptonTextBox.TextChanged += this.parameterChanged;
            this.originYkryptonTextBox.TextChanged += this.parameterChanged;

            // Holding Control keeps the point tool active so the origin can be picked again.
            // Otherwise the tool active before picking is restored.
            if (ModifierKeys != Keys.Control)
                MapBox.ActiveTool = previousTool;

            // Called directly rather than through parameterChanged, so a picked origin rebuilds
            // the grid even when auto update is off.
            updateGrid();
        }

        /// <summary>
        /// Save grid and optionally add it to the map
        /// </summary>
        private void kryptonButtonGenerate_Click(object sender, EventArgs e)
        {
            // grd is null after a failed build, after a coordinate system switch, or while a width
            // list is empty.
            if (grd == null)
            {
                MessageBox.Show(Resources.DlgConstructConstantSpacedGrid_kryptonButtonGenerate_Click_Grid_not_ready);
                return;
            }

            // The point count IUB * JUB is checked against the licence before anything is written.
            // A non-empty reply is the reason for refusal.
            var checkPoints = CalviNor.LicenseManager.LicenseManager.Instance.CheckNumberOfGridPoints((grd.IUB) * (grd.JUB));
            if (!string.IsNullOrEmpty(checkPoints))
            {
                MessageBox.Show(checkPoints, "Error", 
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            var saved = false;

            try
            {
                // Cancelling the save dialog leaves saved false, so no layer is added.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The grid takes the chosen path before Save writes it, and that path is then
                    // added to the recent file list.
                    grd.FileName = saveFileDialog1.FileName;
                    grd.Save();
                    RecentFileManager.Instance.AddFile(grd.FileName, FileTypes.Model, FileSubTypes.Bathymetry);
                    saved = true;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(Resources.DlgConstructVariableSpacedGrid_kryptonButtonGenerate_Click_Failed_to_save_Grid, Resources.DlgConstructVariableSpacedGrid_updateGrid_Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }

            if (saved)
            {
                // The saved layer takes a copy of the preview's style, so changing one does not
                // restyle the other.
                var layer = LayerFactory.GridLayer(grd.FileName, presistableLayer.LayerStyle.Clone() as LayerStyle);

                // A layer with the same name is not added twice, and the user is told instead.
                if (LayerManager.GetLayerByName(layer.LayerName) == null)
                    LayerManager.InsertLayer(1, layer);
                else
                    MessageBox.Show(Resources.DlgConstructVariableSpacedGrid_kryptonButtonGenerate_Click_1, Resources.DlgConstructVariableSpacedGrid_kryptonButtonGenerate_Click_Add_Layer,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);

                // Answering Yes drops the preview and closes the window. Answering No keeps both
                // so the grid can still be edited.
                if (MessageBox.Show(Resources.DlgConstructVariableSpacedGrid_kryptonButtonGenerate_Click_2, Resources.DlgConstructVariableSpacedGrid_kryptonButtonGenerate_Click_Points,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The preview is removed before Close, so FormClosing no longer finds it
                    // listed and does not remove it a second time.
                    LayerManager.RemoveLayer(presistableLayer, true, true);
                    Close();
                }
            }
        }
        /// <summary>
        /// Wired to kryptonButton1, the refresh button, in InitializeComponent. It rebuilds on
        /// demand when auto update is off.
        /// </summary>
        private void kryptonButton3_Click(object sender, EventArgs e)
        {
            updateGrid();
        }

        /// <summary>
        /// Switching the coordinate system resets the origin, clears both width lists and restores
        /// default range values. The defaults are small for degrees and 100 for metric units. The
        /// pending grid is dropped and saving is disabled.
        /// </summary>
        private void kryptonComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The zone box is only read for UTM, so it is enabled only for index 1.
            this.kryptonTextBoxUTM.Enabled = (this.kryptonComboBox1.SelectedIndex == 1);

            double num = 0.0;
            if (kryptonComboBox1.SelectedIndex == 0)
            {
                originXkryptonTextBox.Text = num.ToString("F04", cultureInfoUS);
                originYkryptonTextBox.Text = num.ToString("F04", cultureInfoUS);
                string str = "";
                dXkryptonTextBox.Text = str;
                dYkryptonTextBox.Text = str;
                // The range defaults are formatted in the current culture, unlike the origins,
                // which use US formatting. For example, N4 of 0.001 gives 0.0010 and N2 of 100
                // gives 100.00.
                kryptonTextBoxRangeFrom.Text = 0.001.ToString("N4");
                kryptonTextBoxRangeTo.Text = 0.001.ToString("N4");
            }
            else
            {
                originXkryptonTextBox.Text = num.ToString("F02", cultureInfoUS);
                originYkryptonTextBox.Text = num.ToString("F02", cultureInfoUS);
                string str = "";
                dXkryptonTextBox.Text = str;
                dYkryptonTextBox.Text = str;
                kryptonTextBoxRangeFrom.Text = 100.ToString("N2");
                kryptonTextBoxRangeTo.Text = 100.ToString("N2");
            }
            // Only the field is cleared here. The preview layer goes away when clearing the width
            // boxes raises TextChanged with auto update on, because updateGrid then finds them
            // empty.
            grd = null;
            kryptonButtonGenerate.Enabled = false;
            kryptonButton1.Enabled = false;
        }

        /// <summary>
        /// Wired to kryptonButton4 and clears the X widths. With auto update on, the resulting
        /// TextChanged makes updateGrid remove the preview.
        /// </summary>
        private void kryptonButton4_Click(object sender, EventArgs e)
        {
            // Only Yes clears. No and Cancel both leave the values as they are.
            if (MessageBox.Show("Clear XX values?", "Clear Values", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                dXkryptonTextBox.Text = "";
        }

        /// <summary>
        /// Wired to kryptonButton3 in InitializeComponent and clears the Y widths in the same way
        /// as the X clear button.
        /// </summary>
        private void kryptonButton3_Click_1(object sender, EventArgs e)
        {
            if (MessageBox.Show("Clear YY values?", "Clear Values", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                dYkryptonTextBox.Text = "";
        }

        /// <summary>
        /// Generates NCells widths graded between the range values and joins them to the chosen
        /// axis's width list. Position 0 appends them and position 1 prepends them, and the list is
        /// then written back as space-separated text.
        /// </summary>
        private void kryptonButton2_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Add " + kryptonNumericUpDownNCells.Value + " cells to the " + kryptonDomainUpDownPosition.SelectedItem +
                                " of the " + kryptonDomainUpDownAxis.SelectedItem + " axis?", "Add cells", MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
            {
                IList<double> originVector;
                // Axis index 0 edits the X widths and any other index edits Y.
                if (kryptonDomainUpDownAxis.SelectedIndex == 0)
                    originVector = EnterData.ValuesFromSpaceSeparatedLine(dXkryptonTextBox.Text);
                else
                    originVector = EnterData.ValuesFromSpaceSeparatedLine(dYkryptonTextBox.Text);

                IList<double> newEnterData = new List<double>();

                // Both range ends are parsed at the moment of the click, so the defaults set by
                // the coordinate system switch apply until edited.
                double valueFrom = EnterData.ConvertToDouble(kryptonTextBoxRangeFrom.Text);
                double valueTo = EnterData.ConvertToDouble(kryptonTextBoxRangeTo.Text);

                // The NCells control allows 1 to 9999, so the divisor is never zero.
                for (int i = 0; i < kryptonNumericUpDownNCells.Value; i++)
                {
                    // Widths are graded linearly from valueFrom toward valueTo. For example, from
                    // 100 to 200 with 4 cells gives 100, 125, 150, 175. The step is (to - from) /
                    // n, so the last cell stops one step short of valueTo. When from equals to,
                    // every cell is the same width.
                    double newValue = (valueFrom * Convert.ToDouble(kryptonNumericUpDownNCells.Value - i) + valueTo * Convert.ToDouble(i)) / Convert.ToDouble(kryptonNumericUpDownNCells.Value);
                    newEnterData.Add(newValue);
                }

                IList<double> finalValues = new List<double>();

                // Position index 0 appends the new widths after the existing ones, and index 1
                // puts them before. The rewritten text box raises TextChanged, so the preview
                // rebuilds when auto update is on.
                if (kryptonDomainUpDownPosition.SelectedIndex == 0)
                {
                    // The new widths follow the existing ones. For example, existing "10 20" plus
                    // two new cells of 100 and 125 gives 10, 20, 100, 125.
                    finalValues = originVector;
                    foreach (var value in newEnterData)
                    {
                        finalValues.Add(value);
                    }

                }
                else if (kryptonDomainUpDownPosition.SelectedIndex == 1)
                {
                    // The existing widths follow the new ones. With the same numbers the result is
                    // 100, 125, 10, 20.
                    finalValues = newEnterData;
                    foreach (var value in originVector)
                    {
                        finalValues.Add(value);
                    }
                }

                // Each value is followed by a space so the line can be read back by
                // ValuesFromSpaceSeparatedLine.
                var finalString = "";
                foreach (var finalValue in finalValues)
                {
                    // Each number uses the default double-to-string conversion, so the example
                    // above becomes "10 20 100 125 " with a trailing space.
                    finalString += finalValue + " ";
                }
                // Writing the box raises TextChanged, so with auto update on the preview rebuilds
                // once with the extended list.
                if (kryptonDomainUpDownAxis.SelectedIndex == 0)
                    dXkryptonTextBox.Text = finalString;
                else
                    dYkryptonTextBox.Text = finalString;
            }
        }

        /// <summary>
        /// Releases the designer container's components before the base class disposes the window.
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
        /// Designer layout loaded from the form's resources. Besides placing controls, it wires the
        /// handlers: kryptonButton1 goes to kryptonButton3_Click, the refresh, and kryptonButton3
        /// goes to kryptonButton3_Click_1, the Y clear. It limits NCells to 1 through 9999 with a
        /// default of 1, and it starts auto update checked.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgConstructVariableSpacedGrid));
            this.kryptonHeaderGroup1 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonButton4 = new KryptonButton();
            this.kryptonButton3 = new KryptonButton();
            this.kryptonButton2 = new KryptonButton();
            this.kryptonLabel15 = new KryptonLabel();
            this.kryptonDomainUpDownPosition = new KryptonDomainUpDown();
            this.kryptonLabel14 = new KryptonLabel();
            this.kryptonTextBoxRangeTo = new KryptonTextBox();
            this.kryptonTextBoxRangeFrom = new KryptonTextBox();
            this.kryptonDomainUpDownAxis = new KryptonDomainUpDown();
            this.kryptonLabel11 = new KryptonLabel();
            this.kryptonLabel10 = new KryptonLabel();
            this.kryptonLabel9 = new KryptonLabel();
            this.kryptonNumericUpDownNCells = new KryptonNumericUpDown();
            this.anglekryptonTextBox = new KryptonTextBox();
            this.kryptonLabel4 = new KryptonLabel();
            this.kryptonLabel3 = new KryptonLabel();
            this.kryptonComboBox1 = new KryptonComboBox();
            this.kryptonLabel1 = new KryptonLabel();
            this.kryptonCheckButton1 = new KryptonCheckButton();
            this.kryptonTextBoxUTM = new KryptonTextBox();
            this.originYkryptonTextBox = new KryptonTextBox();
            this.originXkryptonTextBox = new KryptonTextBox();
            this.kryptonLabel6 = new KryptonLabel();
            this.kryptonLabel5 = new KryptonLabel();
            this.dYkryptonTextBox = new KryptonTextBox();
            this.dXkryptonTextBox = new KryptonTextBox();
            this.kryptonLabel7 = new KryptonLabel();
            this.kryptonLabel8 = new KryptonLabel();
            this.collapsingHeaderGroup1 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonLabel2 = new KryptonLabel();
            this.kryptonButtonGenerate = new KryptonButton();
            this.kryptonHeaderGroup3 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
            this.kryptonButton1 = new KryptonButton();
            this.kryptonCheckBox1 = new KryptonCheckBox();
            this.saveFileDialog1 = new SaveFileDialog();
            ((ISupportInitialize)(this.kryptonSplitContainerBasePanel)).BeginInit();
            ((ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel1)).BeginInit();
            this.kryptonSplitContainerBasePanel.Panel1.SuspendLayout();
            ((ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel2)).BeginInit();
            this.kryptonSplitContainerBasePanel.Panel2.SuspendLayout();
            this.kryptonSplitContainerBasePanel.SuspendLayout();
            ((ISupportInitialize)(this.kryptonPanelToolDescription)).BeginInit();
            this.kryptonPanelToolDescription.SuspendLayout();
            ((ISupportInitialize)(this.kryptonPanelMain)).BeginInit();
            this.kryptonPanelMain.SuspendLayout();
            ((ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((ISupportInitialize)(this.kryptonComboBox1)).BeginInit();
            ((ISupportInitialize)(this.collapsingHeaderGroup1)).BeginInit();
            ((ISupportInitialize)(this.collapsingHeaderGroup1.Panel)).BeginInit();
            this.collapsingHeaderGroup1.Panel.SuspendLayout();
            this.collapsingHeaderGroup1.SuspendLayout();
            ((ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonSplitContainerBasePanel
            // 
            // 
            // kryptonSplitContainerBasePanel.Panel1
            // 
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup3);
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.collapsingHeaderGroup1);
            this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup1);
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
            this.kryptonPanelMain.StateNormal.ColorStyle = PaletteColorStyle.Rounding5;
            // 
            // kryptonHeaderGroup1
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.HeaderStylePrimary = HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.InitialStateCollapsed = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1.Panel, "kryptonHeaderGroup1.Panel");
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButton4);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButton3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButton2);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel15);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonDomainUpDownPosition);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel14);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBoxRangeTo);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBoxRangeFrom);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonDomainUpDownAxis);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel11);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel10);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel9);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonNumericUpDownNCells);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.anglekryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonComboBox1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonCheckButton1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBoxUTM);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.originYkryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.originXkryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel6);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.dYkryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.dXkryptonTextBox);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel7);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel8);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonButton4
            // 
            resources.ApplyResources(this.kryptonButton4, "kryptonButton4");
            this.kryptonButton4.Name = "kryptonButton4";
            this.kryptonButton4.Values.Image = Resources.Delete;
            this.kryptonButton4.Values.Text = resources.GetString("kryptonButton4.Values.Text");
            this.kryptonButton4.Click += new System.EventHandler(this.kryptonButton4_Click);
            // 
            // kryptonButton3
            // 
            resources.ApplyResources(this.kryptonButton3, "kryptonButton3");
            this.kryptonButton3.Name = "kryptonButton3";
            this.kryptonButton3.Values.Image = Resources.Delete;
            this.kryptonButton3.Values.Text = resources.GetString("kryptonButton3.Values.Text");
            this.kryptonButton3.Click += new System.EventHandler(this.kryptonButton3_Click_1);
            // 
            // kryptonButton2
            // 
            resources.ApplyResources(this.kryptonButton2, "kryptonButton2");
            this.kryptonButton2.Name = "kryptonButton2";
            this.kryptonButton2.Values.Image = Resources.Execute;
            this.kryptonButton2.Values.Text = resources.GetString("kryptonButton2.Values.Text");
            this.kryptonButton2.Click += new System.EventHandler(this.kryptonButton2_Click);
            // 
            // kryptonLabel15
            // 
            resources.ApplyResources(this.kryptonLabel15, "kryptonLabel15");
            this.kryptonLabel15.Name = "kryptonLabel15";
            this.kryptonLabel15.Values.Text = resources.GetString("kryptonLabel15.Values.Text");
            // 
            // kryptonDomainUpDownPosition
            // 
            this.kryptonDomainUpDownPosition.Items.Add(resources.GetString("kryptonDomainUpDownPosition.Items"));
            this.kryptonDomainUpDownPosition.Items.Add(resources.GetString("kryptonDomainUpDownPosition.Items1"));
            resources.ApplyResources(this.kryptonDomainUpDownPosition, "kryptonDomainUpDownPosition");
            this.kryptonDomainUpDownPosition.Name = "kryptonDomainUpDownPosition";
            // 
            // kryptonLabel14
            // 
            resources.ApplyResources(this.kryptonLabel14, "kryptonLabel14");
            this.kryptonLabel14.Name = "kryptonLabel14";
            this.kryptonLabel14.Values.Text = resources.GetString("kryptonLabel14.Values.Text");
            // 
            // kryptonTextBoxRangeTo
            // 
            resources.ApplyResources(this.kryptonTextBoxRangeTo, "kryptonTextBoxRangeTo");
            this.kryptonTextBoxRangeTo.Name = "kryptonTextBoxRangeTo";
            // 
            // kryptonTextBoxRangeFrom
            // 
            resources.ApplyResources(this.kryptonTextBoxRangeFrom, "kryptonTextBoxRangeFrom");
            this.kryptonTextBoxRangeFrom.Name = "kryptonTextBoxRangeFrom";
            // 
            // kryptonDomainUpDownAxis
            // 
            this.kryptonDomainUpDownAxis.Items.Add(resources.GetString("kryptonDomainUpDownAxis.Items"));
            this.kryptonDomainUpDownAxis.Items.Add(resources.GetString("kryptonDomainUpDownAxis.Items1"));
            resources.ApplyResources(this.kryptonDomainUpDownAxis, "kryptonDomainUpDownAxis");
            this.kryptonDomainUpDownAxis.Name = "kryptonDomainUpDownAxis";
            // 
            // kryptonLabel11
            // 
            resources.ApplyResources(this.kryptonLabel11, "kryptonLabel11");
            this.kryptonLabel11.Name = "kryptonLabel11";
            this.kryptonLabel11.Values.Text = resources.GetString("kryptonLabel11.Values.Text");
            // 
            // kryptonLabel10
            // 
            resources.ApplyResources(this.kryptonLabel10, "kryptonLabel10");
            this.kryptonLabel10.Name = "kryptonLabel10";
            this.kryptonLabel10.Values.Text = resources.GetString("kryptonLabel10.Values.Text");
            // 
            // kryptonLabel9
            // 
            this.kryptonLabel9.LabelStyle = LabelStyle.BoldControl;
            resources.ApplyResources(this.kryptonLabel9, "kryptonLabel9");
            this.kryptonLabel9.Name = "kryptonLabel9";
            this.kryptonLabel9.Values.Text = resources.GetString("kryptonLabel9.Values.Text");
            // 
            // kryptonNumericUpDownNCells
            // 
            resources.ApplyResources(this.kryptonNumericUpDownNCells, "kryptonNumericUpDownNCells");
            this.kryptonNumericUpDownNCells.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.kryptonNumericUpDownNCells.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.kryptonNumericUpDownNCells.Name = "kryptonNumericUpDownNCells";
            this.kryptonNumericUpDownNCells.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // anglekryptonTextBox
            // 
            resources.ApplyResources(this.anglekryptonTextBox, "anglekryptonTextBox");
            this.anglekryptonTextBox.Name = "anglekryptonTextBox";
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
            this.kryptonCheckButton1.Values.Image = Resources.Location;
            this.kryptonCheckButton1.Values.Text = resources.GetString("kryptonCheckButton1.Values.Text");
            this.kryptonCheckButton1.Click += new System.EventHandler(this.kryptonCheckButton1_Click);
            // 
            // kryptonTextBoxUTM
            // 
            resources.ApplyResources(this.kryptonTextBoxUTM, "kryptonTextBoxUTM");
            this.kryptonTextBoxUTM.Name = "kryptonTextBoxUTM";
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
            // collapsingHeaderGroup1
            // 
            resources.ApplyResources(this.collapsingHeaderGroup1, "collapsingHeaderGroup1");
            this.collapsingHeaderGroup1.HeaderStylePrimary = HeaderStyle.Secondary;
            this.collapsingHeaderGroup1.HeaderVisibleSecondary = false;
            this.collapsingHeaderGroup1.InitialStateCollapsed = false;
            this.collapsingHeaderGroup1.Name = "collapsingHeaderGroup1";
            // 
            // collapsingHeaderGroup1.Panel
            // 
            this.collapsingHeaderGroup1.Panel.Controls.Add(this.kryptonLabel2);
            this.collapsingHeaderGroup1.Panel.Controls.Add(this.kryptonButtonGenerate);
            resources.ApplyResources(this.collapsingHeaderGroup1.Panel, "collapsingHeaderGroup1.Panel");
            this.collapsingHeaderGroup1.ValuesPrimary.Heading = resources.GetString("collapsingHeaderGroup1.ValuesPrimary.Heading");
            this.collapsingHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("collapsingHeaderGroup1.ValuesPrimary.Image")));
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
            this.kryptonButtonGenerate.Values.Image = Resources.Save;
            this.kryptonButtonGenerate.Values.Text = resources.GetString("kryptonButtonGenerate.Values.Text");
            this.kryptonButtonGenerate.Click += new System.EventHandler(this.kryptonButtonGenerate_Click);
            // 
            // kryptonHeaderGroup3
            // 
            resources.ApplyResources(this.kryptonHeaderGroup3, "kryptonHeaderGroup3");
            this.kryptonHeaderGroup3.HeaderStylePrimary = HeaderStyle.Secondary;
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
            this.kryptonButton1.Values.Image = Resources.Refresh;
            this.kryptonButton1.Values.Text = resources.GetString("kryptonButton1.Values.Text");
            this.kryptonButton1.Click += new System.EventHandler(this.kryptonButton3_Click);
            // 
            // kryptonCheckBox1
            // 
            this.kryptonCheckBox1.Checked = true;
            this.kryptonCheckBox1.CheckState = CheckState.Checked;
            this.kryptonCheckBox1.LabelStyle = LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBox1, "kryptonCheckBox1");
            this.kryptonCheckBox1.Name = "kryptonCheckBox1";
            this.kryptonCheckBox1.Values.Text = resources.GetString("kryptonCheckBox1.Values.Text");
            // 
            // saveFileDialog1
            // 
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // DlgConstructVariableSpacedGrid
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.None;
            this.Name = "DlgConstructVariableSpacedGrid";
            this.FormClosing += new FormClosingEventHandler(this.DlgConstructVariableSpacedGrid_FormClosing);
            this.Load += new System.EventHandler(this.DlgConstructConstantSpacedGrid_Load);
            ((ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel1)).EndInit();
            this.kryptonSplitContainerBasePanel.Panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel2)).EndInit();
            this.kryptonSplitContainerBasePanel.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.kryptonSplitContainerBasePanel)).EndInit();
            this.kryptonSplitContainerBasePanel.ResumeLayout(false);
            ((ISupportInitialize)(this.kryptonPanelToolDescription)).EndInit();
            this.kryptonPanelToolDescription.ResumeLayout(false);
            this.kryptonPanelToolDescription.PerformLayout();
            ((ISupportInitialize)(this.kryptonPanelMain)).EndInit();
            this.kryptonPanelMain.ResumeLayout(false);
            ((ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((ISupportInitialize)(this.kryptonComboBox1)).EndInit();
            ((ISupportInitialize)(this.collapsingHeaderGroup1.Panel)).EndInit();
            this.collapsingHeaderGroup1.Panel.ResumeLayout(false);
            this.collapsingHeaderGroup1.Panel.PerformLayout();
            ((ISupportInitialize)(this.collapsingHeaderGroup1)).EndInit();
            this.collapsingHeaderGroup1.ResumeLayout(false);
            ((ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup3.Panel.PerformLayout();
            ((ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
