/*
 * Holds the main window's child windows, timers and context menus, and handles the menu, slider
 * and data-menu events that change the clicked render surface, its data binding, colour palettes
 * or viewports. Most handlers take their target from the MenuItem's Tag or from ClickedSurface,
 * change it, then call Renderer.RerenderAll so every surface redraws. The palette handlers keep
 * the net offset, UserOffset × UserScaler, fixed when the scaler changes. The GOES menu records
 * source, sector and product as the mouse enters each level, and the final click joins the three
 * into a series short name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using GURU.Core;
using GURU2.Data;
using GURU2.Data.DataSources;
using GURU2.Operations;
using GURU2.Rendering;
using GURU2.Rendering.Viewports;
using GURU2.Tools;

namespace GURU2
{
    /// <summary>
    /// The main window's child windows, context menus, timers, and the handlers of the menus the
    /// other partial files build.
    /// </summary>
    public partial class MainWindow : Window, GURUApplication
    {
        #region Members
        public ConsoleWindow winConsole;
        public ChatWindow chatWindow;
        public CoprocessorWindow winCoprocessor;
        public DeploymentWindow winDeployment;
        public PlacemarkWindow winPlacemarks;
        public ShapefileWindow winShapefiles;
        public ConfigurationWindow configWindow;
        public IO.FileLoaderDaemon fld;
        public Utilities.MonitorDaemon md;
        private MenuItem ZoomMenu, FrameOptions, DataBindingOptions, ToolsContextMenu, DataBindingContextMenu, PaletteContextMenu,
            SynchronizationContextMenu, FilterContextMenu, ProductContextMenu, ViewportContextMenu;
        private DispatcherTimer ALPACAS_dispatcherTimer, ViewSaveTimer, UIDispatcherTimer;
        private DateTime ScreenshotTime;
        private string ScreenshotName = "";
        private Point LastMouse;
        private string crashmon_title;
        private Rect MaximizeRect;
        /// <summary>
        /// Set by the MouseEnter handlers of the GOES menu levels and read on the final click, so
        /// the mouse must pass through each level before it.
        /// </summary>
        private string GOESSource, GOESSector, GOESProduct;
        #endregion

        #region Window state
        /// <summary>
        /// Moves the looper slider and labels to the selected binding's cursor time.
        /// </summary>
        public void UpdateLooperControls()
        {
            DataBinding db = DataManager.GetSelectedDataBinding();
            // The duration check avoids dividing by zero. The slider runs 0..1: start 10:00,
            // duration 600 s and cursor 10:05 give 0.5.
            if (db != null && db.DataLooper.DataDuration.TotalSeconds > 0)
                sldLooper.Value = (db.DataLooper.CursorTime - db.DataLooper.DataStart).TotalSeconds / db.DataLooper.DataDuration.TotalSeconds;
            // The label is refreshed even when no binding is selected.
            UpdateLooperLabel();
        }

        /// <summary>
        /// Keeps the bounds the window returns to from maximized.
        /// </summary>
        private void UpdateMaximizeRect()
        {
            MaximizeRect = new Rect(Left, Top, Width, Height);
        }

        /// <summary>
        /// The GPS tab shows only while GPS is enabled.
        /// </summary>
        private void UpdateGNSSConstellation()
        {
            tabGPS.Visibility = App.GPS_Enable > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        private void UpdateSolarDetectionLabels()
        {
            SolarTool st = SolarTool.Get() as SolarTool;
            // Both angles are shown to two decimals.
            lblSolarAz.Content = "AZ: " + st.SunAzimuth.ToString("0.00");
            lblSolarEl.Content = "EL: " + st.SunElevation.ToString("0.00");
        }

        /// <summary>
        /// Places each other surface's indicator on the geographic point under the mouse.
        /// </summary>
        private void UpdateMouseIndicators(MouseEventArgs e)
        {
            // Runs only while indicators are enabled and the mouse is over a surface.
            if (!ShowMouseIndicator || MousedRenderSurface == null) return;
            Point p = e.GetPosition(MousedRenderSurface.control);
            DatasetLayerType type = MousedRenderSurface.GetSelectedDatasetType();
            // Both conversions go through GeoPPI space, so surfaces with different viewports mark
            // the same geographic point.
            double[] spatial = MousedRenderSurface.viewport.ClientToSpatial(DatasetLayerType.GeoPPI, MousedRenderSurface.GetClientSize(), p);
            foreach (RenderSurface rs in RenderSurfaces)
            {
                // The surface under the mouse and surfaces without an indicator are skipped.
                if (rs == MousedRenderSurface || rs.MouseIndicator == null) continue;
                double[] client = rs.viewport.SpatialToClient(DatasetLayerType.GeoPPI, rs.GetClientSize(), new Point(spatial[0], spatial[1]));
                // Margin places the top-left corner, so subtracting 3 moves the indicator up and
                // left of the point.
                rs.MouseIndicator.Margin = new Thickness(client[0] - 3, client[1] - 3, 0, 0);
                rs.MouseIndicator.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Lists the saved frame layouts.
        /// </summary>
        private void PopulateLayoutListbox()
        {
            lbPanels.Items.Clear();
            foreach (RenderSurfaceLayout layout in LayoutManager.SavedLayouts) lbPanels.Items.Add(layout.Name);
        }

        [DllImport("user32.dll")] static extern bool EnumThreadWindows(int dwThreadId, EnumThreadDelegate lpfn, IntPtr lParam);
        [DllImport("user32.dll")] static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        delegate bool EnumThreadDelegate(IntPtr hWnd, IntPtr lParam);

        /// <summary>
        /// The top-level windows of every thread of the process.
        /// </summary>
        private static IEnumerable<IntPtr> EnumerateProcessWindowHandles(int processId)
        {
            List<IntPtr> handles = new List<IntPtr>();
            // Windows are listed per thread; the callback collects each handle and returns true so
            // enumeration continues.
            foreach (ProcessThread thread in Process.GetProcessById(processId).Threads)
                EnumThreadWindows(thread.Id, (hWnd, lParam) => { handles.Add(hWnd); return true; }, IntPtr.Zero);
            return handles;
        }

        /// <summary>
        /// Asks a window to close (WM_CLOSE).
        /// </summary>
        private static void SendExitSignal(IntPtr hWnd)
        {
            // PostMessage queues the message and returns without waiting for the window to close.
            PostMessage(hWnd, 0x0010, IntPtr.Zero, IntPtr.Zero);
        }
        #endregion

        #region Console and tool actions
        /// <summary>
        /// Extracts the RHI through a point (longitude x, latitude y) of the selected volume into a new analysis series.
        /// </summary>
        public void ExtractRHIConsole(double x, double y)
        {
            DataBinding db = DataManager.GetSelectedDataBinding();
            // Only a radar volume can give an RHI; anything else returns without effect.
            RadarVolume rv = db == null ? null : db.GetSelectedDataset() as RadarVolume;
            if (rv == null) return;
            // The series is named after the radar of the first sweep, so the volume must have at
            // least one sweep.
            DataSeries ds = DataManager.CreateAnalysisDataSeries(rv.Sweeps[0].RadarInfo.Name + " RHI", this);
            RadarVolume rhi = rv.ExtractRHI(ds, new double[] { x, y });
            // A null result means nothing was extracted, and nothing is added.
            if (rhi != null) ds.AddDataset(rhi);
        }

        /// <summary>
        /// Extracts the RHIs at every whole azimuth from x to y degrees into a new analysis series.
        /// </summary>
        public void ExtractMultiRHIConsole(int x, int y)
        {
            DataBinding db = DataManager.GetSelectedDataBinding();
            RadarVolume rv = db == null ? null : db.GetSelectedDataset() as RadarVolume;
            if (rv == null) return;
            DataSeries ds = DataManager.CreateAnalysisDataSeries(rv.Sweeps[0].RadarInfo.Name + " RHI", this);
            // Both ends are included: 10 to 12 gives three RHIs; x greater than y leaves the
            // series empty.
            for (int az = x; az <= y; az++)
            {
                RadarVolume rhi = rv.ExtractRHI(ds, az);
                if (rhi != null) ds.AddDataset(rhi);
            }
        }

        /// <summary>
        /// Shares the deployment, with the element just added, with the selected ALPACAS group.
        /// </summary>
        public void ShareDeploymentAction(AnnotationCreationType Type, string Name, double Latitude, double Longitude)
        {
            // Needs a signed-in client and a chosen group.
            if (!GURU.Core.ALPACAS.Client.Authenticated || cmbDeployInstrumentsALPACAS.SelectedIndex < 0) return;
            // The item's Tag holds the group ID as a long.
            long group = (long)(cmbDeployInstrumentsALPACAS.SelectedItem as ComboBoxItem).Tag;
            // The whole deployment config is sent; ASCII encoding turns characters outside ASCII
            // into '?'.
            byte[] contents = System.Text.Encoding.ASCII.GetBytes(File.ReadAllText(Utilities.ApplicationData.Folders["Configuration"] + "Deployment.cfg"));
            // MD5 of those bytes as 32 lowercase hex digits.
            string hash = string.Concat(System.Security.Cryptography.MD5.Create().ComputeHash(contents).Select(x => x.ToString("x2")));
            GURU.Core.ALPACAS.Client.ShareDeployment(group, Type + " " + Name, contents, hash);
        }
        #endregion

        #region Context menu handlers
        private void Smoothing_Click(object sender, RoutedEventArgs e)
        {
            ClickedSurface.Smoothe = !ClickedSurface.Smoothe;
            Renderer.RerenderAll();
        }

        private void DockChat_Click(object sender, RoutedEventArgs e)
        {
            // The surface's position in RenderSurfaces is stored so docking can be restored to the
            // same frame.
            int surface = RenderSurfaces.IndexOf(ClickedSurface);
            DockChat(surface);
            App.DockChat = 1;
            App.DockChatFrame = surface;
            // Persists the docked state and frame.
            App.WriteGeneralSettings();
        }

        private void SynchronizeLow_Click(object sender, RoutedEventArgs e)
        {
            ClickedSurface.dataBinding.SynchronizeLow = !ClickedSurface.dataBinding.SynchronizeLow;
            Renderer.RerenderAll();
        }

        /// <summary>
        /// Restricts the binding to the chosen layer type; choosing the current one lifts the restriction.
        /// </summary>
        private void Topology_Click(object sender, RoutedEventArgs e)
        {
            object[] tag = (sender as MenuItem).Tag as object[];
            DataBinding db = tag[0] as DataBinding;
            DatasetLayerType type = (DatasetLayerType)tag[1];
            // Choosing the type already set clears the restriction to Unset.
            db.TopologyRestriction = db.TopologyRestriction == type ? DatasetLayerType.Unset : type;
            Renderer.RerenderAll();
        }

        /// <summary>
        /// Puts the surface on the chosen viewport set, or on a new copy of its current one.
        /// </summary>
        private void ViewportSelect_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            RenderSurface rs = item.Tag as RenderSurface;
            if ((item.Header as string) == "Clone current...")
            {
                // A new set copies the current view, so the surface stops sharing its old set.
                ViewportSet copy = new ViewportSet(new Point(), rs.viewport.GeoVP.MetersPerPixel);
                copy.RecallFrom(rs.viewport);
                rs.viewport = copy;
            }
            else rs.viewport = ViewportSet.AllSets.First(x => x.ID.ToString() == (item.Header as string));
            Renderer.RerenderAll();
        }

        private void DataBindingSelect_Click(object sender, RoutedEventArgs e)
        {
            ClickedSurface.SetDataBinding((sender as MenuItem).Tag as DataBinding);
        }

        private void MosaicBindingAssign_Click(object sender, RoutedEventArgs e)
        {
            ClickedSurface.Mosaic = (sender as MenuItem).Tag as MosaicBinding;
            ClickedSurface.RenderMode = RenderMode.RadarMosaic;
            Renderer.RerenderAll();
        }

        /// <summary>
        /// Synchronizes the surface's binding with the chosen one, or ends the synchronization.
        /// </summary>
        private void SynchronizeBinding_Click(object sender, RoutedEventArgs e)
        {
            DataBinding target = (sender as MenuItem).Tag as DataBinding;
            // The same target toggles: a binding already synchronized with it ends the
            // synchronization.
            if (ClickedSurface.dataBinding.isSynchronized(target)) ClickedSurface.dataBinding.EndSynchronization();
            else ClickedSurface.dataBinding.BeginSynchronization(target);
        }

        private void ProductSelect_Click(object sender, RoutedEventArgs e)
        {
            ClickedSurface.SelectProduct((sender as MenuItem).Tag as string);
            // Rebuilds the menu so its check marks follow the new product.
            UpdateContextMenu();
        }

        private void MosaicProductSelect_Click(object sender, RoutedEventArgs e)
        {
            object[] tag = (sender as MenuItem).Tag as object[];
            (tag[0] as MosaicBinding).SelectedProducts[tag[1] as string] = tag[2] as string;
            Renderer.RerenderAll();
            UpdateContextMenu();
        }

        /// <summary>
        /// Index 0 ("[none]") removes the filter; the slider goes back to its minimum.
        /// </summary>
        private void FilterProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox box = sender as ComboBox;
            // Choosing "[none]" leaves FilterProduct holding that string.
            ClickedSurface.dataBinding.FilterProduct = box.SelectedItem as string;
            // Reset to negative infinity until the slider sets a value.
            ClickedSurface.dataBinding.FilterValue = float.NegativeInfinity;
            (box.Tag as Slider).Value = (box.Tag as Slider).Minimum;
            Renderer.RerenderAll();
        }

        private void ComparisonSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The comparison is stored as the combo box index.
            ClickedSurface.dataBinding.FilterOperation = (sender as ComboBox).SelectedIndex;
            Renderer.RerenderAll();
        }

        /// <summary>
        /// The slider spans the filter product's range in the selected layer.
        /// </summary>
        private void FilterSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider slider = sender as Slider;
            DatasetLayer layer = ClickedSurface.GetSelectedDatasetLayer(ClickedSurface.dataBinding.FilterProduct);
            if (layer == null || !layer.Minima.ContainsKey(ClickedSurface.dataBinding.FilterProduct)) return;
            float min = layer.Minima[ClickedSurface.dataBinding.FilterProduct], max = layer.Maxima[ClickedSurface.dataBinding.FilterProduct];
            // Maps the slider linearly onto the layer's range. Example: min -10, max 70 and a
            // 0..100 slider at 25 give 10.
            ClickedSurface.dataBinding.FilterValue = (float)(min + (max - min) * (slider.Value - slider.Minimum) / (slider.Maximum - slider.Minimum));
            (slider.Tag as Label).Content = ClickedSurface.dataBinding.FilterValue.ToString("0.00");
            Renderer.RerenderAll();
        }

        private ColorPaletteInstance SelectedPalette()
        {
            return ColorPaletteManager.Get(ClickedSurface.Product);
        }

        /// <summary>
        /// The slider spans -MaxUserOffset..MaxUserOffset of net offset (UserOffset x UserScaler).
        /// </summary>
        private void OffsetSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider slider = sender as Slider;
            ColorPaletteInstance inst = SelectedPalette();
            // Treats the slider as starting at 0. Example: MaxUserOffset 20 and a 0..100 slider at
            // 75 give -20 + 40 × 0.75 = 10.
            double net = -inst.MaxUserOffset + 2 * inst.MaxUserOffset * slider.Value / slider.Maximum;
            // UserOffset is stored before scaling, so the net offset is divided by the current
            // scaler.
            inst.UserOffset = net / inst.UserScaler;
            ((TextBox)((MenuItem)slider.Tag).Template.FindName("OffsetTextBox", (MenuItem)slider.Tag)).Text = net.ToString("0.00");
            Renderer.RerenderAll();
        }

        private void OffsetSlider_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Slider slider = sender as Slider;
            // The middle of a slider starting at 0 gives a net offset of 0.
            slider.Value = slider.Maximum / 2;
        }

        private void OffsetTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double net;
            // Text that does not parse is ignored until it does.
            if (!double.TryParse((sender as TextBox).Text, out net)) return;
            ColorPaletteInstance inst = SelectedPalette();
            inst.UserOffset = net / inst.UserScaler;
            Renderer.RerenderAll();
        }

        /// <summary>
        /// The middle of the slider is a scaler of 1; each SliderDivisor steps multiply it by ScalerBase.
        /// </summary>
        private void ScalerSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider slider = sender as Slider;
            ColorPaletteInstance inst = SelectedPalette();
            // The net offset is taken before the scaler changes so it can be restored after.
            double net = inst.UserOffset * inst.UserScaler;
            // A slider at half its range gives an exponent of 0 and a scaler of 1.
            inst.UserScaler = Math.Pow(ScalerBase, (slider.Value - (slider.Maximum - slider.Minimum) / 2) / SliderDivisor);
            // Dividing by the new scaler keeps the product UserOffset × UserScaler unchanged.
            inst.UserOffset = net / inst.UserScaler;
            ((TextBox)((MenuItem)slider.Tag).Template.FindName("ScalerTextBox", (MenuItem)slider.Tag)).Text = inst.UserScaler.ToString("0.00");
            Renderer.RerenderAll();
        }

        private void ScalerSlider_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Slider slider = sender as Slider;
            slider.Value = (slider.Maximum - slider.Minimum) / 2;
        }

        private void ScalerTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double scaler;
            // Zero or negative scalers are refused, since the offset is divided by the scaler.
            if (!double.TryParse((sender as TextBox).Text, out scaler) || scaler <= 0) return;
            ColorPaletteInstance inst = SelectedPalette();
            double net = inst.UserOffset * inst.UserScaler;
            inst.UserScaler = scaler;
            inst.UserOffset = net / scaler;
            Renderer.RerenderAll();
        }

        /// <summary>
        /// Fits the palette to the selected layer's range of the product.
        /// </summary>
        private void AutorangeButton_Click(object sender, RoutedEventArgs e)
        {
            ColorPaletteInstance inst = SelectedPalette();
            DatasetLayer layer = ClickedSurface.GetSelectedDatasetLayer(ClickedSurface.Product);
            if (layer == null || !layer.Minima.ContainsKey(ClickedSurface.Product)) return;
            double min = layer.Minima[ClickedSurface.Product], max = layer.Maxima[ClickedSurface.Product];
            // A flat or empty range would divide by zero.
            if (max <= min) return;
            // Chosen so that (min + UserOffset) × UserScaler equals inst.Min and (max +
            // UserOffset) × UserScaler equals inst.Max. Example: palette -30..70 and data 0..50
            // give scaler 2 and offset -15.
            inst.UserScaler = (inst.Max - inst.Min) / (max - min);
            inst.UserOffset = inst.Min / inst.UserScaler - min;
            Renderer.RerenderAll();
        }

        private void PlaceMarker_Click(object sender, RoutedEventArgs e)
        {
            ((sender as MenuItem).Tag as DatasetLayerGroup).Marked = true;
            Renderer.RerenderAll();
        }

        private void RemoveMarker_Click(object sender, RoutedEventArgs e)
        {
            ((sender as MenuItem).Tag as DatasetLayerGroup).Marked = false;
            Renderer.RerenderAll();
        }

        /// <summary>
        /// Adds the radar of the selected sweep to the deployment.
        /// </summary>
        private void AddToDeployment_Click(object sender, RoutedEventArgs e)
        {
            // The radar is taken from the first sweep among the group's layers; a group with none
            // is skipped.
            Sweep swp = ((sender as MenuItem).Tag as DatasetLayerGroup).GetAllLayers().OfType<Sweep>().FirstOrDefault();
            if (swp == null) return;
            Deployment.AddItem(AnnotationCreationType.Radar, swp.RadarInfo.Name, swp.RadarInfo.Latitude, swp.RadarInfo.Longitude);
            Renderer.RerenderAll();
        }

        /// <summary>
        /// Writes the NEXRAD messages of the selected volume's file, as Message 31 records, to the exports folder.
        /// </summary>
        private void LegacyExport_Click(object sender, RoutedEventArgs e)
        {
            Dataset ds = ClickedSurface.dataBinding.GetSelectedDataset();
            // Only NEXRAD message files can be exported this way.
            if (ds.FileInfo == null || ds.FileInfo.Format != FileFormat.NEXRADMessage) return;
            NEXRADVolume vol = new NEXRADVolume(ds.FileInfo, true);
            // Named after the source file with .msg31 in the exports folder; File.Create
            // overwrites an existing file, and the writer is big-endian.
            using (GURU.Core.IO.BinaryWriterBE bw = new GURU.Core.IO.BinaryWriterBE(File.Create(Utilities.ApplicationData.Folders["Exports"] + ds.FileInfo.FileName + ".msg31")))
                foreach (Message31 m in vol.RadarDataGenericMessages) m.Write(bw);
        }

        private void ExportGridToFile_Click(object sender, RoutedEventArgs e)
        {
            DataGridLayer layer = ClickedSurface.GetSelectedDatasetLayer() as DataGridLayer;
            // Other layer types do nothing.
            if (layer is ProjectedSquareGrid) (layer as ProjectedSquareGrid).TestExportGridFloat();
            else if (layer is ProjectedHexagonalGrid) (layer as ProjectedHexagonalGrid).TestExportGridFloat();
        }

        /// <summary>
        /// Recomputes the derived wind products of the selected dual-Doppler grid's dataset.
        /// </summary>
        private void RecalculateWinds_Click(object sender, RoutedEventArgs e)
        {
            GriddedDataset gd = ClickedSurface.dataBinding.GetSelectedDataset() as GriddedDataset;
            if (gd == null) return;
            // All dual-Doppler layers of the dataset are passed at once.
            DualDopplerGridLayer.Calculate3DWindProducts(gd.Layers.OfType<DualDopplerGridLayer>().ToList());
            Renderer.RerenderAll();
        }

        /// <summary>
        /// Saves the viewport set under the next free "View n" name.
        /// </summary>
        private void SaveViewport_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            ViewportSet set = (sender as MenuItem).Tag as ViewportSet;
            // Starts at count + 1 and climbs past names in use. Example: "View 1" and "View 3"
            // saved gives n = 3, which is taken, so "View 4".
            int n = ViewportSet.SavedSets.Count + 1;
            while (ViewportSet.SavedSets.ContainsKey("View " + n)) n++;
            set.Save("View " + n);
            // Writes the saved sets to storage so they persist.
            ViewportSet.StoreSavedViewports();
        }

        private void RecallSavedViewport_Click(object sender, RoutedEventArgs e)
        {
            ViewportSet saved = (sender as MenuItem).Tag as ViewportSet;
            (ClickedSurface != null ? ClickedSurface.viewport : ViewportSet.AllSets[0]).RecallFrom(saved);
            // With no clicked surface, the first viewport set takes the view.
            Renderer.RerenderAll();
        }
        #endregion

        #region GOES data menu
        private void DataMenu_Source_MouseEnter(object sender, MouseEventArgs e)
        {
            GOESSource = (sender as MenuItem).Tag as string;
        }

        private void DataMenu_GOESSector_MouseEnter(object sender, MouseEventArgs e)
        {
            GOESSector = (sender as MenuItem).Tag as string;
        }

        private void DataMenu_GOESProduct_MouseEnter(object sender, MouseEventArgs e)
        {
            GOESProduct = (sender as MenuItem).Tag as string;
        }

        /// <summary>
        /// Starts the live series of the satellite, sector and product under the mouse, or removes it when it exists.
        /// </summary>
        private void GOES_CreateLiveSeries_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Live series are found by the short name "source sector product", so the same menu
            // path toggles one series.
            DataSeries existing = DataManager.GetDataseriesByShortname(GOESSource + " " + GOESSector + " " + GOESProduct, DataManager.LiveDataSeriesDict);
            if (existing != null) DataManager.RemoveDataSeries(existing);
            else DataManager.CreateAWSGOESLiveDataSeries(GOESSource, GOESSector, GOESProduct, this);
        }
        #endregion
    }
}
