/*
 * Lets the user pick a grid layer, build four grids from it (cell slope, soil depth, bottom and
 * initial water level), save each to a file and add it to the map as a layer. Load fills the layer
 * list and default limits, and each change of the selected layer rewrites the four output paths
 * next to that grid's file. The four browse buttons share one file dialog and only change the path
 * boxes. Save and close reads every box at click time, builds the grids in dependency order,
 * writes them, then registers them as layers.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using SharpMap.Layers;
using PT.FrameworkIntegration.UI;
using CalviNor.GIS.LayerManager;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using CalviNor.Utils;

namespace MOHID.Studio.UI.Tools
{
    public partial class DlgConstructSoilData : GenericMapToolWindow
    {
        /// <summary>
        /// Re-read from the binding source on every access, so it always follows the combo
        /// selection. If there is no current item, or its layer is not a FastGridDataLayer, the
        /// as-casts give null and the member access throws.
        /// </summary>
        GridData gridData { get { PresistableLayer layer = presistableLayerBindingSource.Current as PresistableLayer; FastGridDataLayer flayer = layer.Layer as FastGridDataLayer; return flayer.GridData; } }

        /// <summary>
        /// Returns an empty string when at least one FastGridDataLayer is loaded; otherwise it
        /// returns the resource message.
        /// </summary>
        public override string ValidateWindow()
        {
            if (LayerManager.GetLayerByType(typeof(FastGridDataLayer)).Count <= 0)
                return UI.Properties.Resources.DlgConstructSoilData_ValidateWindow_1;
            return "";

        }

        public DlgConstructSoilData()
        {
            InitializeComponent();
        }

        private void DlgConstructSoilData_Load(object sender, EventArgs e)
        {
            // Subscribed before DataSource is set, so assigning the list, which moves the current
            // item, already fills the path boxes.
            presistableLayerBindingSource.CurrentChanged += new EventHandler(presistableLayerBindingSource_CurrentChanged);
            presistableLayerBindingSource.DataSource = LayerManager.GetLayerByType(typeof(FastGridDataLayer));
            double minDepth = 0.5;
            double maxDepth = 3;
            double maxSlope = 1;
            // "N2" gives two decimals, for example 0.50, 3.00 and 1.00; save parses these texts
            // back with NumberConverter.
            kryptonTextBoxMinDepth.Text = minDepth.ToString("N2");
            kryptonTextBoxMaxDepth.Text = maxDepth.ToString("N2");
            kryptonTextBoxMaxSlope.Text = maxSlope.ToString("N2");
            // Called directly so the paths are filled even if assigning the list raised no
            // CurrentChanged; it needs a current layer, as gridData does.
            presistableLayerBindingSource_CurrentChanged(null, null);
        }

        void presistableLayerBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Example: a grid at proj\dem.dat gives proj\dem_Slope.dat, proj\dem_SoilDepth.dat,
            // proj\dem_Bottom.dat and proj\dem_WaterLevel.dat. Any path picked with a browse
            // button is replaced when the selection changes.
            string folder = Path.GetDirectoryName(gridData.FileName);
            string filename = Path.GetFileNameWithoutExtension(gridData.FileName);
            kryptonTextBoxSlope.Text = Path.Combine(folder,filename + "_Slope.dat");
            kryptonTextBoxSoilDepth.Text = Path.Combine(folder, filename + "_SoilDepth.dat");
            kryptonTextBoxBottom.Text = Path.Combine(folder, filename + "_Bottom.dat");
            kryptonTextBoxWaterLevel.Text = Path.Combine(folder, filename + "_WaterLevel.dat");
        }

        private void DlgEditGridData_FormClosing(object sender, FormClosingEventArgs e)
        {
            
        }

        private void kryptonButtonSaveAndClose_Click(object sender, EventArgs e)
        {
            // One prompt covers all four targets; No and Cancel both return before anything is
            // deleted or built.
            if (File.Exists(kryptonTextBoxSlope.Text) || File.Exists(kryptonTextBoxSoilDepth.Text) || File.Exists(kryptonTextBoxBottom.Text) || File.Exists(kryptonTextBoxWaterLevel.Text))
            {
                if (MessageBox.Show(UI.Properties.Resources.DlgConstructSoilData_kryptonButtonSaveAndClose_Click_Replace_existing_file_s_, UI.Properties.Resources.DlgConstructSoilData_kryptonButtonSaveAndClose_Click_Question, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                    return;
            }

            // Old files are deleted before any grid is computed or saved.
            if (File.Exists(kryptonTextBoxSlope.Text))
                File.Delete(kryptonTextBoxSlope.Text);
            if (File.Exists(kryptonTextBoxSoilDepth.Text))
                File.Delete(kryptonTextBoxSoilDepth.Text);
            if (File.Exists(kryptonTextBoxBottom.Text))
                File.Delete(kryptonTextBoxBottom.Text);
            if (File.Exists(kryptonTextBoxWaterLevel.Text))
                File.Delete(kryptonTextBoxWaterLevel.Text);

            // Each grid feeds the next: slope comes from the selected grid, soil depth from slope
            // plus the min depth, max depth and max slope boxes, and bottom and water level from
            // the selected grid plus soil depth.
            GridData slope = GridDataHandler.BuildCellSlopeFromDTM(gridData);
            GridData SoilDepth = GridDataHandler.BuildSoilDepthFromSlope(slope, NumberConverter.ConvertToDouble(kryptonTextBoxMinDepth.Text), NumberConverter.ConvertToDouble(kryptonTextBoxMaxDepth.Text),NumberConverter.ConvertToDouble(kryptonTextBoxMaxSlope.Text));
            GridData bottom = GridDataHandler.BuildBottomFromTopAndDepth(gridData, SoilDepth);
            // The up-down holds a percentage; the default 50 becomes 0.5.
            GridData WaterLevel = GridDataHandler.BuildInitialWaterTableFromTopAndDepth(gridData, SoilDepth, NumberConverter.ConvertToDouble(kryptonNumericUpDown1.Value) / 100);

            // Output paths come from the text boxes, so a browsed path is used as-is.
            slope.FileName = kryptonTextBoxSlope.Text;
            SoilDepth.FileName = kryptonTextBoxSoilDepth.Text;
            bottom.FileName = kryptonTextBoxBottom.Text;
            WaterLevel.FileName = kryptonTextBoxWaterLevel.Text;

            slope.Save();
            bottom.Save();
            WaterLevel.Save();
            SoilDepth.Save();

            MessageBox.Show(UI.Properties.Resources.DlgConstructSoilData_kryptonButtonSaveAndClose_Click_Soil_Data_files_created_, UI.Properties.Resources.DlgConstructSoilData_kryptonButtonSaveAndClose_Click_Soil_Data, MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Layers are added only after all four saves and the message. Each is inserted at the
            // top, in this order.
            addCreatedLayer(slope);
            addCreatedLayer(bottom);
            addCreatedLayer(WaterLevel);
            addCreatedLayer(SoilDepth);

            // The layer manager is refreshed after the window is closed.
            Close();
            LayerManager.ForceRefresh();

        }

        /// <summary>
        /// Used for all four output grids despite the parameter name. A layer with the same name is
        /// removed first, so saving twice replaces the layer instead of adding a duplicate. The
        /// file is also added to the recent-file list.
        /// </summary>
        private void addCreatedLayer(GridData slope)
        {
            PresistableLayer layer = LayerFactory.GridDataLayer(slope.FileName);
            if (LayerManager.GetLayerByName(layer.LayerName) == null)
                LayerManager.InsertTopLayer(layer);
            else
            {
                LayerManager.RemoveLayer(LayerManager.GetLayerByName(layer.LayerName), true, true);
                LayerManager.InsertTopLayer(layer);
            }
            RecentFileManager.Instance.AddFile(slope.FileName, CalviNor.Shared.Domain.FileTypes.Gis, CalviNor.Shared.Domain.FileSubTypes.None);
        }

        /// <summary>
        /// Cancelling the dialog leaves the path unchanged. The open dialog, unless set otherwise,
        /// accepts only existing files, so a browsed target always leads to the replace prompt.
        /// </summary>
        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            openFileDialog1.Title = UI.Properties.Resources.DlgConstructSoilData_kryptonButton1_Click_Select_Slope;
            openFileDialog1.InitialDirectory = Configuration.Configuration.CurrentConfiguration.StudioProjectsFolder;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                kryptonTextBoxSlope.Text = openFileDialog1.FileName;
        }

        private void kryptonButton2_Click(object sender, EventArgs e)
        {
            openFileDialog1.Title = UI.Properties.Resources.DlgConstructSoilData_kryptonButton2_Click_Select_Soil_Depth;
            openFileDialog1.InitialDirectory = Configuration.Configuration.CurrentConfiguration.StudioProjectsFolder;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                kryptonTextBoxSoilDepth.Text = openFileDialog1.FileName;
        }

        private void kryptonButton3_Click(object sender, EventArgs e)
        {
            openFileDialog1.Title = UI.Properties.Resources.DlgConstructSoilData_kryptonButton3_Click_Bottom_Level;
            openFileDialog1.InitialDirectory = Configuration.Configuration.CurrentConfiguration.StudioProjectsFolder;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                kryptonTextBoxBottom.Text = openFileDialog1.FileName;
        }

        private void kryptonButton4_Click(object sender, EventArgs e)
        {
            openFileDialog1.Title = UI.Properties.Resources.DlgConstructSoilData_kryptonButton4_Click_Water_Level;
            openFileDialog1.InitialDirectory = Configuration.Configuration.CurrentConfiguration.StudioProjectsFolder;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                kryptonTextBoxWaterLevel.Text = openFileDialog1.FileName;
        }

    }
}
