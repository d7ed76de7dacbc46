/*
 * Lets the user pick loaded 3D HDF5 animation layers (colour grid data, vector arrows and
 * particles) and a line of grid cells, then builds vertical cut layers for them in a new map
 * window. ValidateWindow counts the candidate layers on the map and runs VerifyFiles on each one,
 * which fills three lists of cutable layers. The lists are only filled there, so Load sees them
 * empty unless ValidateWindow ran first. Load binds the lists to the combo boxes and hooks
 * selection changes. updateMinMaxValues loads the grid of the chosen file into _currentGrid and
 * resets the index spinners, and the spinner handlers redraw the cut line on geoTempLayer. The
 * button handler copies the spinners into config and runs LayerFactory.CreateVerticalCutLayers as
 * a background task, or cancels a task that is already running.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.LayerManager.Style;
using SharpMap.Layers;
using SharpMap.Data.Providers;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using System.Drawing;
using System.Threading.Tasks;
using MOHID.Studio.Common.UI;
using CalviNor.Shared.Business.Views;
using CalviNor.GIS.UI;
using CalviNor.GIS.UI.InfoWindows;
using PT.FrameworkIntegration.UI.Services;
using Studio.UI.Tools.Panels.Properties;
using Studio.API.Views;
using Studio.Business;
using CalviNor.Shared.UI.Core;
using Studio.UI.Presenter;
using Studio.UI.Tools.Base;
using CalviNor.Gis.Common;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using DotSpatial.Projections;


namespace MOHID.Studio.UI.Tools
{
    public partial class DlgVerticalCut_v2 : GenericMapToolWindow
    {
        /// <summary>
        /// Single configuration shared by the distortion text box (through
        /// verticalCutConfigurationBindingSource), by updateMinMaxValues, which sets Inverted, and
        /// by the button handler, which sets indices, direction and Geographic before passing the
        /// whole object to CreateVerticalCutLayers.
        /// </summary>
        CalviNor.Shared.Domain.VerticalCutConfiguration config = new CalviNor.Shared.Domain.VerticalCutConfiguration();
        /// <summary>
        /// Grid of the file chosen in updateMinMaxValues, which sets this to null before each
        /// reload. It stays null when no kind is ticked or the ticked kind has no current layer.
        /// The radio and spinner handlers read it directly for their bounds, and updateCutLineLayer
        /// draws nothing while it is null.
        /// </summary>
        CalviNor.Shared.Domain.Grid _currentGrid = null;

        /// <summary>
        /// One list per layer kind. Entries are only ever added, by VerifyFiles.
        /// updateVectorBindingSource and updateParticleBindingSource filter from these full lists
        /// each time, and bind the filtered copy rather than the list itself.
        /// </summary>
        IList<PresistableLayer> hdfColorFilesCutable = new List<PresistableLayer>();
        IList<PresistableLayer> hdfVectorFilesCutable = new List<PresistableLayer>();
        IList<PresistableLayer> hdfParticleFilesCutable = new List<PresistableLayer>();

        /// <summary>
        /// Builds only the designer controls. The lists, the bindings and the map layer are set up
        /// later, in ValidateWindow and Load.
        /// </summary>
        public DlgVerticalCut_v2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns an empty string when the window may open, otherwise a resource message. The
        /// first test needs no file access: for example, with zero grid-data, zero vector and zero
        /// particle animation layers, the sum is 0 and the window is refused at once. Otherwise
        /// every such layer is opened by VerifyFiles, so the time taken grows with the number of
        /// loaded layers.
        /// </summary>
        public override string ValidateWindow()
        {
            if (LayerManager.GetLayerByType(PresistableLayer.LayerTypes.GridDataHDF5Animation).Count+
                LayerManager.GetLayerByType(PresistableLayer.LayerTypes.VectorHDF5Animation).Count+
                LayerManager.GetLayerByType(PresistableLayer.LayerTypes.ParticleHDF5Animation).Count ==0)
                return (global::MOHID.Studio.UI.Properties.Resources.DlgVerticalCut_ValidateWindow_);

            this.verticalCutConfigurationBindingSource.DataSource = config;

            foreach (PresistableLayer pl in LayerManager.GetLayerByType(PresistableLayer.LayerTypes.GridDataHDF5Animation))
            {
                VerifyFiles(pl);
            }           
            foreach (PresistableLayer pl in LayerManager.GetLayerByType(PresistableLayer.LayerTypes.VectorHDF5Animation))
            {
                VerifyFiles(pl);
            }
            foreach (PresistableLayer pl in LayerManager.GetLayerByType(PresistableLayer.LayerTypes.ParticleHDF5Animation))
            {
                VerifyFiles(pl);
            }

            // Layers exist, but none passed the 3D and rank checks in VerifyFiles, so nothing can
            // be cut.
            if (hdfColorFilesCutable.Count == 0 && hdfVectorFilesCutable.Count == 0 && hdfParticleFilesCutable.Count == 0)
            {
                return global::MOHID.Studio.UI.Properties.Resources.DlgVerticalCut_kryptonButton1_Click_HDF_File_does_not_contains_3D_data;
            }
            // With no colour layer, the error box is shown but the empty string still lets the
            // window open. Load then disables the colour check box and combo because their list is
            // empty.
            if (hdfColorFilesCutable.Count == 0)
            {
                MessageBox.Show("Need to provide at least one 3D polygon HDF for the vertical cut ", "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }

            return "";
        }

        /// <summary>
        /// Opens the layer's HDF5 file and adds the layer to the list of its kind only when the
        /// file is 3D and the layer's data qualifies. The lock on the HDFReader type object makes
        /// this method wait for any other code that locks the same object, so two files are never
        /// read at once that way.
        /// </summary>
        public void VerifyFiles(PresistableLayer pl)
        {
            lock (typeof(HDFReader))
            {
                string proj4 = pl.Layer.Proj4Projection;
                // geographicProj is true only when the layer has a proj4 string and it parses as
                // latitude/longitude. A null or empty string leaves it false, so the file is
                // loaded as projected. The same pattern repeats in the methods below.
                bool geographicProj = false;
                if (!string.IsNullOrEmpty(proj4))
                {
                    ProjectionInfo pi = DotSpatial.Projections.ProjectionInfo.FromProj4String(proj4);
                    geographicProj = pi.IsLatLon;
                }

                // The using block disposes the file before the lock is released, including on the
                // early return below.
                using (CalviNor.Shared.Domain.GridBasedHDFFile hdfFile = HDFFileHandler.LoadGridBasedHDFFile(pl.FileName, "/Results", geographicProj))
                {
                    // A file counts as 3D only if it has both the VerticalZ group and the
                    // WaterPoints3D dataset under /Grid. A 2D result file fails here even when its
                    // datasets are rank 3.
                    bool is3D = hdfFile.GetReader(pl.FileName).CheckIfGroupExists("/Grid/VerticalZ") && hdfFile.GetReader(pl.FileName).CheckIfDataSetExists("/Grid/WaterPoints3D");
                    bool isValidDataSet = false;
                    // Grid data qualifies only when a dataset named after the layer's parameter
                    // exists and has rank 3. A missing dataset leaves isValidDataSet false.
                    if (pl.LayerType == PresistableLayer.LayerTypes.GridDataHDF5Animation)
                    {
                        string parameterName = (pl.Layer as SharpMap.Layers.HDFGridDataAnimation).ParameterName;
                        var dataSet = hdfFile.HDFDataSets.FirstOrDefault(x => x.Parameter.Name == parameterName);

                        if (dataSet != null)
                            isValidDataSet = dataSet.Rank == 3;
                    }
                    else if (pl.LayerType == PresistableLayer.LayerTypes.VectorHDF5Animation)
                    {
                        // TranslateXYNames maps the layer's parameter to the names of its X and Y
                        // component datasets.
                        string parameterName = (pl.Layer as SharpMap.Layers.HDFVectorAnimation).ParameterName;
                        string nameX;
                        string nameY;
                        ParameterManager.Instance.TranslateXYNames(parameterName, out nameX, out nameY);

                        // An empty X name means the parameter has no known components. The method
                        // returns and the layer joins no list.
                        if (nameX.Length == 0)
                            return;

                        string nameZ;
                        // The Z component name is the X name with its last character replaced: a
                        // trailing U becomes W, and any other final character becomes Z. For
                        // example, "velocity U" gives "velocity W" and "flux X" gives "flux Z".
                        // nameX is non-empty here, so Substring cannot fail.
                        if (nameX.EndsWith("U"))
                            nameZ = nameX.Substring(0, nameX.Length - 1) + "W";
                        else
                            nameZ = nameX.Substring(0, nameX.Length - 1) + "Z";

                        var dataSetX = hdfFile.HDFDataSets.FirstOrDefault(x => x.Parameter.Name == nameX);
                        var dataSetY = hdfFile.HDFDataSets.FirstOrDefault(x => x.Parameter.Name == nameY);
                        var dataSetZ = hdfFile.HDFDataSets.FirstOrDefault(x => x.Parameter.Name == nameZ);

                        // All three components must exist and each must be rank 3. One 2D
                        // component rejects the whole vector layer.
                        if (dataSetX != null && dataSetY != null && dataSetZ != null)
                        {
                            if (dataSetX.Rank == 3 && dataSetY.Rank == 3 && dataSetZ.Rank == 3)
                            {
                                isValidDataSet = true;
                            }
                        }
                    }
                    else if (pl.LayerType == PresistableLayer.LayerTypes.ParticleHDF5Animation)
                    {
                        // Particle layers need only the is3D check, with no dataset test.
                        isValidDataSet = true;
                    }

                    // A qualifying layer goes into exactly one list, chosen by its own layer type.
                    if (is3D && isValidDataSet == true)
                    {
                        if (pl.LayerType == PresistableLayer.LayerTypes.GridDataHDF5Animation)
                        {
                            hdfColorFilesCutable.Add(pl);
                        }
                        else if (pl.LayerType == PresistableLayer.LayerTypes.VectorHDF5Animation)
                        {
                            hdfVectorFilesCutable.Add(pl);
                        }
                        else if (pl.LayerType == PresistableLayer.LayerTypes.ParticleHDF5Animation)
                        {
                            hdfParticleFilesCutable.Add(pl);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The order of steps matters. The binding sources get their lists before their counts are
        /// tested. The spinner handlers are attached before updateMinMaxValues, whose
        /// disable/enable pair then leaves exactly one subscription. The CurrentChanged handlers
        /// are hooked only after the lists are bound, so binding does not trigger them. Finally the
        /// colour handler is called once by hand to load the grid and filter the arrow and particle
        /// lists against the selected colour file.
        /// </summary>
        private void DlgVerticalCut_Load(object sender, EventArgs e)
        {
            verticalCutConfigurationBindingSource.DataSource = config;
            // Under Mono the distortion box's binding is never checked once the window is shown (its parents took their context
            // from a getter, which tells no child), so it showed nothing and kept no typed value; its own context binds it.
            kryptonTextBox3.BindingContext = new BindingContext();

            // With no entries, both the combo and its check box are disabled, so that kind can
            // never be ticked. Otherwise it starts ticked.
            presistableLayerBindingSourceColor.DataSource = hdfColorFilesCutable;
            if (presistableLayerBindingSourceColor.Count == 0)
            {
                presistableLayerKryptonComboBox.Enabled = false;
                kryptonCheckBoxColor.Enabled = false;
            }
            else
            {
                kryptonCheckBoxColor.Checked = true;
            }

            presistableLayerBindingSourceArrows.DataSource = hdfVectorFilesCutable;
            if (presistableLayerBindingSourceArrows.Count == 0)
            {
                kryptonComboBoxArrows.Enabled = false;
                kryptonCheckBoxArrows.Enabled = false;
            }
            else
            {
                kryptonCheckBoxArrows.Checked = true;
            }

            presistableLayerBindingSourceParticle.DataSource = hdfParticleFilesCutable;
            if (presistableLayerBindingSourceParticle.Count == 0)
            {
                kryptonComboBoxParticle.Enabled = false;
                kryptonCheckBoxParticle.Enabled = false;
            }
            else
            {
                kryptonCheckBoxParticle.Checked = true;
            }

            // The cut button is enabled while at least one kind is ticked. The three
            // CheckedChanged handlers keep this same rule afterwards.
            kryptonButtonDoCut.Enabled = (kryptonCheckBoxColor.Checked || kryptonCheckBoxArrows.Checked) || kryptonCheckBoxParticle.Checked;
            enableUpdateEvents();

            updateMinMaxValues();

            this.presistableLayerBindingSourceColor.CurrentChanged += new System.EventHandler(presistableLayerBindingSourceColor_CurrentChanged);
            this.presistableLayerBindingSourceArrows.CurrentChanged += new System.EventHandler(presistableLayerBindingSourceArrows_CurrentChanged);
            this.presistableLayerBindingSourceParticle.CurrentChanged += new System.EventHandler(presistableLayerBindingSourceParticle_CurrentChanged);
            // The sender argument is ignored by the handler, so false serves only to fill the
            // parameter.
            presistableLayerBindingSourceColor_CurrentChanged(false, null);
            // Puts the cut-line layer on top of the map layers, so the line drawn by
            // updateCutLineLayer shows above the data it crosses.
            LayerManager.InsertTopLayer(geoTempLayer);
        }


        void presistableLayerBindingSourceParticle_CurrentChanged(object sender, EventArgs e)
        {
            updateMinMaxValues();
        }

        void presistableLayerBindingSourceArrows_CurrentChanged(object sender, EventArgs e)
        {
            updateMinMaxValues();
        }

        /// <summary>
        /// A new colour layer changes the reference grid. The spinners are reset, and the vector
        /// and particle lists are refiltered to layers that match the new file.
        /// </summary>
        void presistableLayerBindingSourceColor_CurrentChanged(object sender, EventArgs e)
        {
            updateMinMaxValues();
            if (hdfVectorFilesCutable.Count > 0)
                updateVectorBindingSource();
            if (hdfParticleFilesCutable.Count > 0)
                updateParticleBindingSource();
        }

        /// <summary>
        /// Keeps only vector layers whose grid has the same ILB, IUB, JLB and JUB and the same
        /// NumberOfLayers as the current colour file, and that share at least one time instant with
        /// it. For example, with a colour file of 1..50 by 1..80 cells and 20 layers, a vector file
        /// of 1..50 by 1..60 cells is dropped even if its instants match. Every candidate file is
        /// opened on each call, using the colour file's geographic flag.
        /// </summary>
        void updateVectorBindingSource()
        {
            if (presistableLayerBindingSourceColor.Current != null)
            {
                string file = (presistableLayerBindingSourceColor.Current as PresistableLayer).FileName;
                string proj4 = (presistableLayerBindingSourceColor.Current as PresistableLayer).Layer.Proj4Projection;
                bool geographicProj = false;
                if (!string.IsNullOrEmpty(proj4))
                {
                    ProjectionInfo pi = DotSpatial.Projections.ProjectionInfo.FromProj4String(proj4);
                    geographicProj = pi.IsLatLon;
                }

                IList<PresistableLayer> filteredVectors = new List<PresistableLayer>();
                using (CalviNor.Shared.Domain.GridBasedHDFFile hdfFile = CalviNor.Shared.Business.HDFFileHandler.LoadGridBasedHDFFile(file, "/Results", geographicProj))
                {
                    CalviNor.Shared.Domain.Grid currentGrid = hdfFile.Grid;

                    foreach (PresistableLayer pl in hdfVectorFilesCutable)
                    {
                        using (CalviNor.Shared.Domain.GridBasedHDFFile hdfFileOther = CalviNor.Shared.Business.HDFFileHandler.LoadGridBasedHDFFile(pl.FileName, "/Results", geographicProj))
                        {
                            CalviNor.Shared.Domain.Grid otherGrid = hdfFileOther.Grid;

                            if (otherGrid.ILB == currentGrid.ILB &&
                                otherGrid.IUB == currentGrid.IUB &&
                                otherGrid.JLB == currentGrid.JLB &&
                                otherGrid.JUB == currentGrid.JUB &&
                                hdfFile.NumberOfLayers == hdfFileOther.NumberOfLayers &&
                               hdfFile.Instants.Intersect(hdfFileOther.Instants).Any())
                            {
                                filteredVectors.Add(pl);
                            }
                        }
                    }
                    // A new filtered list replaces the data source each time, so the full
                    // hdfVectorFilesCutable list stays intact for the next filtering.
                    // ResetBindings makes the combo show the new items.
                    presistableLayerBindingSourceArrows.DataSource = filteredVectors;
                    presistableLayerBindingSourceArrows.ResetBindings(false);

                    // Setting Checked also raises the arrows CheckedChanged handler, which updates
                    // the cut button. An empty result unticks arrows, so the cut cannot include a
                    // layer that does not match.
                    if (presistableLayerBindingSourceArrows.Count == 0)
                    {
                        kryptonComboBoxArrows.Enabled = false;
                        kryptonCheckBoxArrows.Enabled = false;
                        kryptonCheckBoxArrows.Checked = false;
                    }
                    else
                    {
                        kryptonComboBoxArrows.Enabled = true;
                        kryptonCheckBoxArrows.Enabled = true;
                        kryptonCheckBoxArrows.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same grid, layer-count and shared-instant tests as
        /// updateVectorBindingSource, but to the particle layers and their combo and check box.
        /// </summary>
        void updateParticleBindingSource()
        {
            if (presistableLayerBindingSourceColor.Current != null)
            {
                string file = (presistableLayerBindingSourceColor.Current as PresistableLayer).FileName;
                string proj4 = (presistableLayerBindingSourceColor.Current as PresistableLayer).Layer.Proj4Projection;
                bool geographicProj = false;
                if (!string.IsNullOrEmpty(proj4))
                {
                    ProjectionInfo pi = DotSpatial.Projections.ProjectionInfo.FromProj4String(proj4);
                    geographicProj = pi.IsLatLon;
                }

                IList<PresistableLayer> filteredVectors = new List<PresistableLayer>();
                using (CalviNor.Shared.Domain.GridBasedHDFFile hdfFile = CalviNor.Shared.Business.HDFFileHandler.LoadGridBasedHDFFile(file, "/Results", geographicProj))
                {
                    CalviNor.Shared.Domain.Grid currentGrid = hdfFile.Grid;

                    foreach (PresistableLayer pl in hdfParticleFilesCutable)
                    {
                        using (CalviNor.Shared.Domain.GridBasedHDFFile hdfFileOther = CalviNor.Shared.Business.HDFFileHandler.LoadGridBasedHDFFile(pl.FileName, "/Results", geographicProj))
                        {
                            CalviNor.Shared.Domain.Grid otherGrid = hdfFileOther.Grid;

                            if (otherGrid.ILB == currentGrid.ILB &&
                                otherGrid.IUB == currentGrid.IUB &&
                                otherGrid.JLB == currentGrid.JLB &&
                                otherGrid.JUB == currentGrid.JUB &&
                                hdfFile.NumberOfLayers == hdfFileOther.NumberOfLayers &&
                               hdfFile.Instants.Intersect(hdfFileOther.Instants).Any())
                            {
                                filteredVectors.Add(pl);
                            }
                        }
                    }
                    presistableLayerBindingSourceParticle.DataSource = filteredVectors;
                    presistableLayerBindingSourceParticle.ResetBindings(false);

                    if (presistableLayerBindingSourceParticle.Count == 0)
                    {
                        kryptonComboBoxParticle.Enabled = false;
                        kryptonCheckBoxParticle.Enabled = false;
                        kryptonCheckBoxParticle.Checked = false;
                    }
                    else
                    {
                        kryptonComboBoxParticle.Enabled = true;
                        kryptonCheckBoxParticle.Enabled = true;
                        kryptonCheckBoxParticle.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Picks one file by priority: the colour layer if ticked, else arrows, else particles,
        /// each only when its binding source has a current item. If none is found, _currentGrid
        /// stays null and the spinners and cut line are left unchanged.
        /// </summary>
        void updateMinMaxValues()
        {
            string fileName = "";
            string proj4 = "";

            if (kryptonCheckBoxColor.Checked)
            {
                if (presistableLayerBindingSourceColor.Current != null)
                {
                    fileName = (presistableLayerBindingSourceColor.Current as PresistableLayer).FileName;
                    proj4 = (presistableLayerBindingSourceColor.Current as PresistableLayer).Layer.Proj4Projection;
                }
            }
            else if (kryptonCheckBoxArrows.Checked)
            {
                if (presistableLayerBindingSourceArrows.Current != null)
                {
                    fileName = (presistableLayerBindingSourceArrows.Current as PresistableLayer).FileName;
                    proj4 = (presistableLayerBindingSourceArrows.Current as PresistableLayer).Layer.Proj4Projection;
                }
            }
            else if (kryptonCheckBoxParticle.Checked)
            {
                if (presistableLayerBindingSourceParticle.Current != null)
                {
                    fileName = (presistableLayerBindingSourceParticle.Current as PresistableLayer).FileName;
                    proj4 = (presistableLayerBindingSourceParticle.Current as PresistableLayer).Layer.Proj4Projection;
                }
            }

            _currentGrid = null;
            if (!string.IsNullOrEmpty(fileName))
            {
                // The spinner handlers are detached while the ranges change, so each new Minimum
                // or Maximum does not run the start/end constraint handler or redraw the line
                // part-way through.
                disableUpdateEvents();

                bool geographicProj = false;
                if (!string.IsNullOrEmpty(proj4))
                {
                    ProjectionInfo pi = DotSpatial.Projections.ProjectionInfo.FromProj4String(proj4);
                    geographicProj = pi.IsLatLon;
                }
                using (CalviNor.Shared.Domain.GridBasedHDFFile hdfFile = CalviNor.Shared.Business.HDFFileHandler.LoadGridBasedHDFFile(fileName, "/Results", geographicProj))
                {
                    _currentGrid = hdfFile.Grid;
                    // The file's projection is kept on the grid so that updateCutLineLayer can
                    // transform the line from file coordinates into the map's coordinates.
                    _currentGrid.ProjProjectionString = proj4;

                    // The spinners are 1-based: X runs along columns up to JUB, Y along rows up to
                    // IUB, and Z over the vertical layers. For example, a grid with JUB 80, IUB 50
                    // and 20 layers allows X 1..80, Y 1..50 and Z 1..20.
                    kryptonNumericUpDownStartX.Minimum = 1;
                    kryptonNumericUpDownStartX.Maximum = hdfFile.Grid.JUB;
                    kryptonNumericUpDownEndX.Minimum = 1;
                    kryptonNumericUpDownEndX.Maximum = hdfFile.Grid.JUB;
                    kryptonNumericUpDownStartY.Minimum = 1;
                    kryptonNumericUpDownStartY.Maximum = hdfFile.Grid.IUB;
                    kryptonNumericUpDownEndY.Minimum = 1;
                    kryptonNumericUpDownEndY.Maximum = hdfFile.Grid.IUB;
                    kryptonNumericUpDownStartZ.Minimum = 1;
                    kryptonNumericUpDownStartZ.Maximum = hdfFile.NumberOfLayers;
                    kryptonNumericUpDownEndZ.Minimum = 1;
                    kryptonNumericUpDownEndZ.Maximum = hdfFile.NumberOfLayers;
                }

                // As the line cut: depths (the bottom deeper than the top, here across the grid) are inverted, but
                // not for Porous Media files.
                double top, bottom;
                HDFFileHandler.GetLineTopAndBottomValues(fileName, geographicProj, NetTopologySuite.Geometries.GeometryFactory.Default.CreateLineString(new[] { _currentGrid.GetCenter(0, 0),
                    _currentGrid.GetCenter(_currentGrid.IUB - 1, _currentGrid.JUB - 1) }), config.DensifyFactor, out top, out bottom);
                // Only the comparison matters, not the sign. With top 0.5 and bottom 35, Inverted
                // is true; with top 35 and bottom 0.5, it is false.
                config.Inverted = bottom > top && !System.IO.Path.GetFileName(fileName).StartsWith("Porous Media");

                enableUpdateEvents();
                // The handler is also called directly, so the spinners are reset and the line is
                // drawn even when the radio button was already checked and setting Checked raises
                // no event.
                kryptonRadioButton1.Checked = true;
                kryptonRadioButton1_CheckedChanged(this, null);
            }
        }

        /// <summary>
        /// The same button starts and cancels a run. While runningBackgroundTask is set, a click
        /// only signals cts and restores the start label and icon. Otherwise the configuration is
        /// assembled, the work is awaited on a background task, and the UI thread resumes after the
        /// await to show or discard the result window.
        /// </summary>
        async private void kryptonButton1_Click(object sender, EventArgs e)
        {
            if (runningBackgroundTask)
            {
                cts.Cancel();
                kryptonLabel5.Text = "Press to create cut window ->";
                kryptonButtonDoCut.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Execute;
            }
            else
            {
                // _currentGrid comes from the last updateMinMaxValues call, so the geographic flag
                // follows whichever file that method picked.
                config.Geographic = _currentGrid.GeographicCoordinates;

                string colorFileName = string.Empty;
                string parameterName = string.Empty;
                CalviNor.GIS.LayerManager.Style.LayerStyle colorStyle = null;
                if (kryptonCheckBoxColor.Checked)
                {
                    PresistableLayer srcPl = presistableLayerBindingSourceColor.Current as PresistableLayer;
                    SharpMap.Layers.HDFGridDataAnimation pl = srcPl.Layer as SharpMap.Layers.HDFGridDataAnimation;

                    colorFileName = pl.FileName;
                    parameterName = pl.ParameterName;
                    // The style is cloned before the non-compute-point settings change, so those
                    // settings go to the copy passed to the cut. kryptonCheckBox1 decides whether
                    // cells outside the computed domain are drawn, in dark gray.
                    colorStyle = (LayerStyle)srcPl.LayerStyle.Clone();
                    colorStyle.DrawNonComputePoints = kryptonCheckBox1.Checked;
                    colorStyle.NonComputePointsColor = Color.DarkGray;
                }
                string arrowsFileName = string.Empty;
                string arrowParameter = string.Empty;
                CalviNor.GIS.LayerManager.Style.LayerStyle arrowStyle = null;
                if (kryptonCheckBoxArrows.Checked)
                {
                    PresistableLayer srcPl = presistableLayerBindingSourceArrows.Current as PresistableLayer;
                    SharpMap.Layers.HDFVectorAnimation pl = srcPl.Layer as SharpMap.Layers.HDFVectorAnimation;

                    arrowsFileName = pl.FileName;
                    arrowParameter = pl.ParameterName;
                    arrowStyle = (LayerStyle)srcPl.LayerStyle.Clone();
                }

                string particleFileName = string.Empty;
                string particleParameterName = string.Empty;
                CalviNor.GIS.LayerManager.Style.LayerStyle particleStyle = null;
                if (kryptonCheckBoxParticle.Checked)
                {
                    PresistableLayer srcPl = presistableLayerBindingSourceParticle.Current as PresistableLayer;
                    SharpMap.Layers.HDFParticleAnimation pl = srcPl.Layer as SharpMap.Layers.HDFParticleAnimation;

                    particleFileName = pl.FileName;
                    particleParameterName = pl.ParameterName;
                    particleStyle = (LayerStyle)srcPl.LayerStyle.Clone();
                }

                // The Y spinners give the I (row) indices, the X spinners give J (column) and the
                // Z spinners give K (layer). For example, Start Y 26 with X from 1 to 80 gives
                // StartI 26, StartJ 1 and EndJ 80.
                config.StartI = Convert.ToInt32(kryptonNumericUpDownStartY.Value);
                config.StartJ = Convert.ToInt32(kryptonNumericUpDownStartX.Value);
                config.StartK = Convert.ToInt32(kryptonNumericUpDownStartZ.Value);
                config.EndI = Convert.ToInt32(kryptonNumericUpDownEndY.Value);
                config.EndJ = Convert.ToInt32(kryptonNumericUpDownEndX.Value);
                config.EndK = Convert.ToInt32(kryptonNumericUpDownEndZ.Value);
                // The first radio button means a HorizontalCut, which runs along X at a fixed row.
                // The other button means a VerticalCut, which runs along Y at a fixed column.
                if (kryptonRadioButton1.Checked)
                    config.CutDirection = VerticalCutConfiguration.VerticalCutDirections.HorizontalCut;
                else
                    config.CutDirection = VerticalCutConfiguration.VerticalCutDirections.VerticalCut;

                // A line of a single cell is rejected before any control is disabled. For a
                // HorizontalCut, the X spinners are compared, and for a VerticalCut, the Y
                // spinners. For example, Start X 10 and End X 10 give 0, so the message is shown
                // and the method returns. The displayed Text is compared, not Value.
                if ((config.CutDirection == VerticalCutConfiguration.VerticalCutDirections.HorizontalCut &&
                    (Convert.ToInt32(kryptonNumericUpDownEndX.Text) - Convert.ToInt32(kryptonNumericUpDownStartX.Text)) == 0) ||
                    (config.CutDirection == VerticalCutConfiguration.VerticalCutDirections.VerticalCut &&
                    (Convert.ToInt32(kryptonNumericUpDownEndY.Text) - Convert.ToInt32(kryptonNumericUpDownStartY.Text)) == 0))
                {
                    MessageBox.Show("Cut line with only one cell. Please select a line with at least two cells", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The option groups are locked during the run, but the button stays enabled so
                // that the next click can cancel.
                kryptonHeaderGroup1.Enabled = false;
                kryptonHeaderGroup4.Enabled = false;
                kryptonLabel5.Text = "Press to cancel ->";
                kryptonButtonDoCut.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Cancel;

                //generate map window to show the result
                StartProgress(100);
                // Progress reported by the layer factory is passed on through
                // progressIndicator_ProgressChanged.
                progressIndicator.ProgressChanged += this.progressIndicator_ProgressChanged;

                // The result window gets its own new LayerManager, separate from the main map, and
                // shares only the StyleManager. Its manager is linked to the window's own map.
                MapWindow2 mapWindow = new MapWindow2();
                mapWindow.ShowMouseCoordinates = false;
                mapWindow.CloseButton = true;
                mapWindow.CloseButtonVisible = true;
                mapWindow.HideOnClose = false;
                mapWindow.LayerManager = new LayerManager(true);
                mapWindow.StyleManager = StyleManager;
                mapWindow.TabText = global::MOHID.Studio.UI.Properties.Resources.DlgVerticalCut_kryptonButton1_Click_Vertical_Cut;
                mapWindow.CloseButton = true;
                mapWindow.LayerManager.Map = mapWindow.Map;

                try
                {
                    // The layers are built on a thread-pool task. An exception there is rethrown
                    // at the await, caught and shown. Execution then continues below, so the
                    // window is still either shown or disposed.
                    await Task.Factory.StartNew(() =>
                    LayerFactory.CreateVerticalCutLayers(mapWindow.LayerManager, StyleManager, config,
                        colorFileName, parameterName, colorStyle,
                        arrowsFileName, arrowParameter, arrowStyle,
                        particleFileName, particleParameterName, particleStyle,
                        progressIndicator, cts.Token));
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error ocurred!\n" + ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // After a cancellation, the layers are removed and the window and its map control
                // are disposed without being shown. Otherwise the window is docked, and its
                // FormClosing handler frees the same resources when it closes.
                if (!cts.IsCancellationRequested)
                {
                    mapWindow.Show(DockPanel);
                    mapWindow.FormClosing += mapWindow_FormClosing;
                    mapWindow.LayerManager.ForceRefresh(true, false);
                }
                else
                {
                    mapWindow.LayerManager.RemoveAllLayers();
                    mapWindow.LayerManager = null;
                    mapWindow.MapControl.Dispose();
                    mapWindow.Dispose();
                }
                // The start label, the icon and the enabled groups are restored on every path that
                // reaches the run, whether it completed, failed or was cancelled.
                kryptonLabel5.Text = "Press to create cut window ->";
                kryptonButtonDoCut.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Execute;

                kryptonHeaderGroup1.Enabled = true;
                kryptonHeaderGroup4.Enabled = true;

                //stop progress
                EndProgress();
            }
        }

        /// <summary>
        /// Forwards each progress tuple of percentage and message unchanged to
        /// ReportProgressUpdate.
        /// </summary>
        void progressIndicator_ProgressChanged(object sender, System.Tuple<int, string> value)
        {
            ReportProgressUpdate(value);
        }

        /// <summary>
        /// Rebuilds the single "CutLine" geometry in the temporary layer's provider from the cell
        /// centres picked by the spinners. The collection is cleared first, so there is never more
        /// than one line, and with no grid the map simply shows none. Spinner values are 1-based,
        /// so 1 is subtracted before GetCenter, whose first argument is the row and second the
        /// column.
        /// </summary>
        void updateCutLineLayer()
        {
            NamedGeometryProvider provider = (NamedGeometryProvider)(geoTempLayer.Layer as SharpMap.Layers.VectorLayer).DataSource;
            provider.NamedGeometryCollection.NamedGeometries.Clear();
            if (_currentGrid != null)
            {
                IList<Coordinate> coords = new List<Coordinate>();
                if (kryptonRadioButton1.Checked)
                {
                    // HorizontalCut case: a fixed row at Start Y, with columns from Start X to End
                    // X. For example, Start Y 26, Start X 1 and End X 80 give 80 points,
                    // GetCenter(25,0) through GetCenter(25,79).
                    int startI = Convert.ToInt32(kryptonNumericUpDownStartX.Value) - 1;
                    int endI = Convert.ToInt32(kryptonNumericUpDownEndX.Value) - 1;
                    int startJ = Convert.ToInt32(kryptonNumericUpDownStartY.Value) - 1;

                    for (int i = startI; i <= endI; ++i)
                        coords.Add(_currentGrid.GetCenter(startJ, i));
                }
                else
                {
                    // VerticalCut case: a fixed column at Start X, with rows from Start Y to End Y
                    // inclusive.
                    int startI = Convert.ToInt32(kryptonNumericUpDownStartX.Value) - 1;
                    int startJ = Convert.ToInt32(kryptonNumericUpDownStartY.Value) - 1;
                    int endJ = Convert.ToInt32(kryptonNumericUpDownEndY.Value) - 1;

                    for (int j = startJ; j <= endJ; ++j)
                        coords.Add(_currentGrid.GetCenter(j, startI));
                }

                // The target projection is WGS84 when the map shows mouse coordinates in WGS84.
                // Otherwise it is the map's own projection, or an empty string when the map has
                // none.
                string proj4 = "";
                string cutfileproj4Projection = _currentGrid.ProjProjectionString;
                if (LayerManager.TransformMouseCoordinatesToWGS84)
                {
                    proj4 = DotSpatial.Projections.KnownCoordinateSystems.Geographic.World.WGS1984.ToProj4String();
                }
                else
                {
                    if (LayerManager.ProjectionInfo != null)
                        proj4 = LayerManager.ProjectionInfo.ToProj4String();
                }

                DotSpatial.Projections.CoordinateTransformation tranformationLayer = CalviNor.GIS.LayerManager.LayerManager.CreateCoordinateTransformationBetweenLayers(cutfileproj4Projection, proj4);
                // When no transformation is built between the file and map projections, the line
                // is added in the file's own coordinates.
                if (tranformationLayer == null)
                {
                    provider.NamedGeometryCollection.NamedGeometries.Add(new NamedGeometry("CutLine",
                        NetTopologySuite.Geometries.GeometryFactory.Default.CreateLineString(coords.ToArray())));
                }
                else
                {
                    provider.NamedGeometryCollection.NamedGeometries.Add(new NamedGeometry("CutLine",
                        DotSpatial.Projections.GeometryTransform.TransformLineString(
                        NetTopologySuite.Geometries.GeometryFactory.Default.CreateLineString(coords.ToArray()),
                        tranformationLayer.Source,
                        tranformationLayer.Target,
                        NetTopologySuite.Geometries.GeometryFactory.Default)));
                }
            }
            LayerManager.ForceRefresh();
        }

        /// <summary>
        /// Runs when a result window closes. HideOnClose is false for these windows, so the layers
        /// and map control are released here before the window goes.
        /// </summary>
        void mapWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            //clean memory
            MapWindow2 window = sender as MapWindow2;
            window.LayerManager.RemoveAllLayers();
            window.LayerManager = null;
            window.MapControl.Dispose();
        }

        /// <summary>
        /// These handlers also run when updateVectorBindingSource or updateParticleBindingSource
        /// unticks a kind, so the button follows those filters as well.
        /// </summary>
        void kryptonCheckBoxColor_CheckedChanged(object sender, EventArgs e)
        {
            kryptonButtonDoCut.Enabled = (kryptonCheckBoxColor.Checked || kryptonCheckBoxArrows.Checked) || kryptonCheckBoxParticle.Checked;
        }

        void kryptonCheckBoxArrows_CheckedChanged(object sender, EventArgs e)
        {
            kryptonButtonDoCut.Enabled = (kryptonCheckBoxColor.Checked || kryptonCheckBoxArrows.Checked) || kryptonCheckBoxParticle.Checked;
        }

        /// <summary>
        /// Resets every X and Y range to the full grid, then sets up the chosen direction. Handlers
        /// are detached so the many value assignments do not trigger the constraint handler, and
        /// the line is drawn once at the end. The cut row or column starts in the middle: with a
        /// maximum of 50, Floor(50/2)+1 gives 26, and with 51, Floor(25.5)+1 also gives 26. The
        /// other axis spans the full range, and End Z goes to the deepest layer.
        /// </summary>
        void kryptonRadioButton1_CheckedChanged(object sender, EventArgs e)
        {
            disableUpdateEvents();
            kryptonNumericUpDownStartX.Minimum = 1;
            kryptonNumericUpDownStartX.Maximum = _currentGrid.JUB;
            kryptonNumericUpDownEndX.Minimum = 1;
            kryptonNumericUpDownEndX.Maximum = _currentGrid.JUB;
            kryptonNumericUpDownStartY.Minimum = 1;
            kryptonNumericUpDownStartY.Maximum = _currentGrid.IUB;
            kryptonNumericUpDownEndY.Minimum = 1;
            kryptonNumericUpDownEndY.Maximum = _currentGrid.IUB;
            if (kryptonRadioButton1.Checked)
            {
                kryptonLabel3.Visible = false;
                kryptonNumericUpDownEndY.Visible = false;
                kryptonLabel7.Visible = true;
                kryptonNumericUpDownEndX.Visible = true;
                kryptonNumericUpDownStartY.Value = Math.Floor(kryptonNumericUpDownStartY.Maximum / 2) + 1;
                kryptonLabel8.Text = "Cut";
                kryptonLabel2.Text = "Start X";
                kryptonNumericUpDownStartX.Value = 1;
                kryptonNumericUpDownEndX.Value = kryptonNumericUpDownEndX.Maximum;
                kryptonNumericUpDownEndZ.Value = kryptonNumericUpDownEndZ.Maximum;
            }
            else
            {
                kryptonLabel3.Visible = true;
                kryptonNumericUpDownEndY.Visible = true;
                kryptonLabel7.Visible = false;
                kryptonNumericUpDownEndX.Visible = false;
                kryptonNumericUpDownStartX.Value = Math.Floor(kryptonNumericUpDownStartX.Maximum / 2) + 1;
                kryptonLabel8.Text = "Start Y";
                kryptonLabel2.Text = "Cut";
                kryptonNumericUpDownStartY.Value = 1;
                kryptonNumericUpDownEndY.Value = kryptonNumericUpDownEndY.Maximum;
                kryptonNumericUpDownEndZ.Value = kryptonNumericUpDownEndZ.Maximum;
            }
            enableUpdateEvents();
            updateCutLineLayer();
        }

        /// <summary>
        /// Keeps the start of the cut axis strictly below its end. For a HorizontalCut with JLB 1,
        /// End X 80 and Start X 1, Start X may reach at most Max(79, 2) = 79, and End X may go no
        /// lower than 2. The JLB+1 or ILB+1 floor keeps the start maximum above 1 when the end is
        /// small. The Z spinners are not constrained here.
        /// </summary>
        void kryptonNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (kryptonRadioButton1.Checked)
            {
                kryptonNumericUpDownStartX.Maximum = Math.Max(kryptonNumericUpDownEndX.Value - 1, _currentGrid.JLB + 1);
                kryptonNumericUpDownEndX.Minimum = kryptonNumericUpDownStartX.Value + 1;
            }
            else
            {
                kryptonNumericUpDownStartY.Maximum = Math.Max(kryptonNumericUpDownEndY.Value - 1, _currentGrid.ILB + 1);
                kryptonNumericUpDownEndY.Minimum = kryptonNumericUpDownStartY.Value + 1;
            }
            updateCutLineLayer();
        }


        /// <summary>
        /// Subscribes the constraint handler to the four X and Y spinners. Every call must be
        /// paired with disableUpdateEvents, since a second subscription would run the handler twice
        /// per change.
        /// </summary>
        void enableUpdateEvents()
        {
            kryptonNumericUpDownStartX.ValueChanged += new System.EventHandler(this.kryptonNumericUpDown_ValueChanged);
            kryptonNumericUpDownEndX.ValueChanged += new System.EventHandler(this.kryptonNumericUpDown_ValueChanged);
            kryptonNumericUpDownStartY.ValueChanged += new System.EventHandler(this.kryptonNumericUpDown_ValueChanged);
            kryptonNumericUpDownEndY.ValueChanged += new System.EventHandler(this.kryptonNumericUpDown_ValueChanged);
        }

        /// <summary>
        /// Removing a handler that is not subscribed does nothing, so this is harmless when the
        /// handlers are already detached.
        /// </summary>
        void disableUpdateEvents()
        {
            kryptonNumericUpDownStartX.ValueChanged -= new System.EventHandler(this.kryptonNumericUpDown_ValueChanged);
            kryptonNumericUpDownEndX.ValueChanged -= new System.EventHandler(this.kryptonNumericUpDown_ValueChanged);
            kryptonNumericUpDownStartY.ValueChanged -= new System.EventHandler(this.kryptonNumericUpDown_ValueChanged);
            kryptonNumericUpDownEndY.ValueChanged -= new System.EventHandler(this.kryptonNumericUpDown_ValueChanged);
        }

        /// <summary>
        /// Detaches the spinner handlers and the colour and arrow selection handlers when the
        /// dialog closes.
        /// </summary>
        void DlgVerticalCut_v2_FormClosing(object sender, FormClosingEventArgs e)
        {
            disableUpdateEvents();
            this.presistableLayerBindingSourceColor.CurrentChanged -= new System.EventHandler(presistableLayerBindingSourceColor_CurrentChanged);
            this.presistableLayerBindingSourceArrows.CurrentChanged -= new System.EventHandler(presistableLayerBindingSourceArrows_CurrentChanged);
        }

        private void kryptonCheckBoxParticle_CheckedChanged(object sender, EventArgs e)
        {
            kryptonButtonDoCut.Enabled = (kryptonCheckBoxColor.Checked || kryptonCheckBoxArrows.Checked) || kryptonCheckBoxParticle.Checked;
        }
    }
}
