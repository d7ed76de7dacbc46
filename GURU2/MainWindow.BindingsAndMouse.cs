/*
 * Handles the main window's menu actions, panel layout, window lifecycle and mouse interaction
 * with the render surfaces. Menu handlers take their target object from the clicked item's Tag.
 * They toggle per-host streaming listeners, start archiving, open layer grouping, and build a
 * small grid of the panels where clicking a cell binds the menu's DataBinding to that surface or
 * reverts it. Mouse down, move and up share ClickedSurface, MousedRenderSurface, DisplayDrag and
 * LastMouse. A press starts a drag, each move pans by the delta since the last event and updates
 * coordinates, OpenStreetMap road names and the data explorer, and release ends the drag.
 * Window_Loaded restores the saved layout and then lets ShowSplash's wait loop finish.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

using GURU.Core;

using Gavaghan.Geodesy;

using GURU2.DirectX;
using GURU2.Data;
using GURU2.Exports;
using GURU2.GIS;
using GURU2.Rendering;
using GURU2.Tools;

using SlimDX;


using System.Security.Cryptography.X509Certificates;
using GURU2.Events;
using GURU2.Events.Tasks;

namespace GURU2
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, GURUApplication
    {
        #region Streaming plots to external WebPlot Publisher

        /// <summary>
        /// Toggles streaming for one host. If listeners are already stored under the host key they
        /// are unregistered and the key is removed. Otherwise two listeners are created: one runs
        /// an ImageStreamTask on RadarVolumeLoaded and one runs an UpdateWebPlotConfigTask on
        /// DataSourcePolled. Both are stored under the host, so calling twice turns streaming on
        /// and then off again.
        /// </summary>
        private void StreamPlots(LiveDataSeries lds, int Host, int Sensor)
        {
            if (lds.PlottingListeners.ContainsKey(Host))
            {
                // Each stored listener is unregistered before its key is dropped; otherwise the
                // dispatcher would keep running the tasks with no entry left to undo them.
                foreach (Listener L in lds.PlottingListeners[Host])
                    GURU2.Events.Dispatcher.UnregisterListerner(L);
                lds.PlottingListeners.Remove(Host);
            }
            else
            {
                // Host is both the key into PlottingListeners and the index into
                // StreamingTargetManager.Hosts, so it has to be valid for both.
                Listener ImageStreamer = GURU2.Events.Dispatcher.CreateListener(
                    EventType.RadarVolumeLoaded,
                    new ImageStreamTask(lds, StreamingTargetManager.Hosts[Host], Sensor));
                Listener ConfigStreamer = GURU2.Events.Dispatcher.CreateListener(
                    EventType.DataSourcePolled,
                    new UpdateWebPlotConfigTask(lds, StreamingTargetManager.Hosts[Host], Sensor));
                // The key is only added once both listeners exist, so ContainsKey above means
                // exactly "streaming is on for this host".
                lds.PlottingListeners.Add(Host, new List<Listener>());
                lds.PlottingListeners[Host].Add(ImageStreamer);
                lds.PlottingListeners[Host].Add(ConfigStreamer);

            }
        }

        #endregion
        #region Archiving

        private void RunArchiver_Click(object sender, RoutedEventArgs e)
        {
            // The menu item's Tag must hold a LiveDataSeries; any other Tag gives null and the
            // next call throws.
            LiveDataSeries dw = (sender as MenuItem).Tag as LiveDataSeries;
            dw.Poller.GetArchive(60);
        }

        #endregion
        #region Layers

        private void CreateVolumes_Click(object sender, RoutedEventArgs e)
        {
            // The Tag carries the DataSeries to group; ShowDialog blocks until the grouping window
            // is closed.
            DataSeries ld = (sender as MenuItem).Tag as DataSeries;
            LayerGroupingWindow lgw = new LayerGroupingWindow(ld);
            lgw.ShowDialog();
        }

        #endregion
        #region Data Bindings

        /// <summary>
        /// Only the first Rows * Columns surfaces, the visible ones, are saved.
        /// DataBindingRect_MouseLeftButtonUp falls back to this saved binding when a cell that
        /// already shows the menu's binding is clicked again.
        /// </summary>
        public void SetPreviousDataBindings()
        {
            //Store current data bindings so that we can restore them later
            for (int i = 0; i < Rows * Columns; i++)
            {
                RenderSurfaces[i].prevDataBinding = RenderSurfaces[i].dataBinding;
            }
        }

        private void DataBindingAttach_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Turns the menu item into a small copy of the panel layout. Its width is fixed at 300 and
        /// its height follows the DataGrid's aspect ratio, so a 1200x800 DataGrid gives a height of
        /// 300*800/1200 = 200. Each visible surface gets one clickable rectangle and one label, and
        /// surfaces already bound to the menu's DataBinding are highlighted. The click handler
        /// calls this method again to rebuild the grid after every change.
        /// </summary>
        private void SetupBindingSelector(MenuItem mi)
        {
            mi.Width = 300;
            mi.Height = DataGrid.ActualHeight * (mi.Width / DataGrid.ActualWidth);

            ControlTemplate ct = (ControlTemplate)FindResource("GridDefinition");
            mi.Template = ct;
            // ApplyTemplate builds the template's visual tree now, so that FindName on the next
            // line can find LayoutGrid.
            mi.ApplyTemplate();

            Grid ORIGIN = (Grid)mi.Template.FindName("LayoutGrid", mi);
            ORIGIN.Children.Clear();

            // Each panel covers a whole block of the template grid's cells. With 12 template rows
            // and Rows = 3, each panel spans 4 rows. Integer division drops any remainder, so
            // counts that don't divide evenly leave unused cells at the edge.
            int RowMultiplier = ORIGIN.RowDefinitions.Count() / Rows;
            int ColumnMultiplier = ORIGIN.ColumnDefinitions.Count() / Columns;

            // This white rectangle is added first and spans the whole grid, so it lies behind the
            // cells and shows through their 1-pixel margins as separator lines.
            Rectangle r = new Rectangle();
            r.Visibility = Visibility.Visible;
            r.Fill = Brushes.White;
            ORIGIN.Children.Add(r);
            Grid.SetColumn(r, 0);
            Grid.SetColumnSpan(r, ORIGIN.ColumnDefinitions.Count());
            Grid.SetRow(r, 0);
            Grid.SetRowSpan(r, ORIGIN.RowDefinitions.Count());

            // j walks RenderSurfaces in row-major order, so the cell at row i, column k stands for
            // surface i*Columns + k; with 2 columns, row 1, column 0 is surface 2.
            int j = 0;
            for (int i = 0; i < Rows; i++)
            {
                for (int k = 0; k < Columns; k++)
                {
                    RenderSurface rs = RenderSurfaces[j];

                    Brush fill = Brushes.LightGray;
                    // Bindings are compared by Name, not by reference. The menu item's Tag must be
                    // a DataBinding, or this throws whenever the surface has a binding.
                    if (rs.dataBinding != null && rs.dataBinding.Name.Equals((mi.Tag as DataBinding).Name))
                    {
                        fill = Brushes.DeepSkyBlue;
                    }

                    Rectangle rect = new Rectangle();
                    rect.Visibility = Visibility.Visible;
                    rect.Margin = new Thickness(1, 1, 1, 1);
                    rect.StrokeThickness = 1;
                    rect.Stroke = Brushes.DarkGray;
                    rect.Fill = fill;
                    // The surface is stored in the Tag so the click handler knows which panel this
                    // cell represents.
                    rect.Tag = rs;
                    rect.MouseLeftButtonUp += DataBindingRect_MouseLeftButtonUp;

                    Label l = new Label();
                    l.Content = "n/a";
                    if (rs.dataBinding != null) l.Content = rs.dataBinding.Name;
                    l.HorizontalAlignment = HorizontalAlignment.Stretch;
                    l.VerticalAlignment = VerticalAlignment.Stretch;
                    l.HorizontalContentAlignment = HorizontalAlignment.Center;
                    l.VerticalContentAlignment = VerticalAlignment.Center;
                    // The label does not take hit tests, so clicks pass through to the rectangle
                    // underneath, which owns the handler.
                    l.IsHitTestVisible = false;

                    ORIGIN.Children.Add(rect);
                    Grid.SetColumn(rect, k * ColumnMultiplier);
                    Grid.SetColumnSpan(rect, ColumnMultiplier);
                    Grid.SetRow(rect, i * RowMultiplier);
                    Grid.SetRowSpan(rect, RowMultiplier);

                    ORIGIN.Children.Add(l);
                    Grid.SetColumn(l, k * ColumnMultiplier);
                    Grid.SetColumnSpan(l, ColumnMultiplier);
                    Grid.SetRow(l, i * RowMultiplier);
                    Grid.SetRowSpan(l, RowMultiplier);

                    j++;
                }
            }
        }


        /// <summary>
        /// Finds the menu item by walking from the rectangle to its Grid and then to the grid's
        /// TemplatedParent. This only works because the grid was created from the menu item's
        /// template in SetupBindingSelector.
        /// </summary>
        private void DataBindingRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Rectangle rect = (sender as Rectangle);
            Grid parent = rect.Parent as Grid;
            MenuItem menu = parent.TemplatedParent as MenuItem;

            DataBinding dw = menu.Tag as DataBinding;
            RenderSurface rs = (rect.Tag as RenderSurface);

            // An unbound surface, or one bound to a different name, gets the menu's binding. A
            // surface already showing it reverts to prevDataBinding, or stays as it is if nothing
            // was saved, so a second click undoes the first.
            if (rs.dataBinding == null || (!rs.dataBinding.Name.Equals(dw.Name)))
            {
                rs.SetDataBinding(dw);
            }
            else
            {
                if (rs.prevDataBinding != null) rs.SetDataBinding(rs.prevDataBinding);
            }

            // The surface is resized for its new content, and the selector is rebuilt so the
            // highlights match the new bindings before everything is rerendered.
            UpdateRenderSurfaceSize(rs);

            SetupBindingSelector(menu);
            Renderer.RerenderAll();
        }

        #endregion

        private void Panels_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The Tag encodes the layout. Negative values set both sizes: -1 gives 1x1, -2 gives
            // 1x2 and -4 gives 2x2. Values 11 to 14 set rows to 1 to 4 and keep the columns.
            // Values 21 to 24 set columns to 1 to 4 and keep the rows. Convert.ToInt32 also
            // accepts a string Tag such as "12".
            int cmd = Convert.ToInt32((sender as MenuItem).Tag);

            switch (cmd)
            {
                case -1:
                    Rows = 1;
                    Columns = 1;
                    break;
                case -2:
                    Rows = 1;
                    Columns = 2;
                    break;
                case -4:
                    Rows = 2;
                    Columns = 2;
                    break;
                case 11:
                    Rows = 1;
                    break;
                case 12:
                    Rows = 2;
                    break;
                case 13:
                    Rows = 3;
                    break;
                case 14:
                    Rows = 4;
                    break;
                case 21:
                    Columns = 1;
                    break;
                case 22:
                    Columns = 2;
                    break;
                case 23:
                    Columns = 3;
                    break;
                case 24:
                    Columns = 4;
                    break;
                // These values change nothing, but they still fall through to the save and
                // re-layout steps below.
                case -3:
                    break;
                case 15:
                    break;
                case 16:
                    break;
                case 17:
                    break;
                case 18:
                    break;
                case 19:
                    break;
                case 20:
                    break;


            }

            // The chosen grid is saved and the custom layout is turned off, so the next start in
            // Window_Loaded uses Rows and Columns rather than App.CustomLayout.
            App.PanelRows = Rows;
            App.PanelCols = Columns;
            App.UseCustomLayout = 0;
            App.WriteGeneralSettings();
            LayoutRenderSurfaces();
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Every size change resizes all surfaces and rerenders them.
            UpdateRenderSurfaceSizes();
            Renderer.RerenderAll();

            // Bounds are recorded only in the Normal state, so maximizing or minimizing does not
            // overwrite the restored window's position and size. They reach disk when
            // WriteGeneralSettings runs, for example on the 30-second timer.
            if (WindowState == WindowState.Normal)
            {
                App.WindowStartupTop = Top;
                App.WindowStartupLeft = Left;
                App.WindowStartupWidth = Width;
                App.WindowStartupHeight = Height;
            }
        }

        private void Window_Activated(object sender, EventArgs e)
        {
        }

        private void ShowSplash()
        {
            // The flag is reset first, so that a true left over from an earlier splash does not
            // end the wait loop at once.
            SplashClose.Value = false;
            splash = new SplashScreen();
            splash.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // The splash gets a reference to this window through mw.
            splash.mw = this;
            splash.ShowDialog();

            //Wait for SplashScreen to close
            while (!SplashClose.Value)
            {
                System.Threading.Thread.Sleep(1);
            }

            splash = null;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //Setup view save timer


            ViewSaveTimer = new DispatcherTimer();
            // Sets up a 30-second timer that saves general settings, including the window bounds
            // recorded in Window_SizeChanged.
            ViewSaveTimer.Interval = new TimeSpan(0, 0, 30);
            ViewSaveTimer.Tick += ViewSaveTimer_Tick;
            ViewSaveTimer.Start();


            Rows = App.PanelRows;
            Columns = App.PanelCols;


            // Both conditions are needed. A flag of 1 with a null CustomLayout falls back to the
            // plain Rows x Columns grid.
            if (App.UseCustomLayout == 1 && App.CustomLayout != null)
                LayoutRenderSurfaces(App.CustomLayout);
            else
                LayoutRenderSurfaces();

            // Chat is docked only when DockChat is positive and a frame other than -1 is stored.
            if (App.DockChat > 0 && App.DockChatFrame != -1)
            {
                DockChat(App.DockChatFrame);
            }


            //Override layout settings if being run as WebPlot Publisher
            if (App.PlotterMode)
            {
                // Plotter mode overrides the saved layout after it has been applied. It forces a
                // single panel, disables the panel selector, shrinks the window to its minimum
                // size, lays out again and starts auto-plotting. These overrides are not written
                // back to the panel settings here.
                Rows = 1;
                Columns = 1;
                lbPanels.IsEnabled = false;

                Width = MinWidth;
                Height = MinHeight;

                LayoutRenderSurfaces();
                StartAutoPlotting();
            }



            Activate();

            // The splash is closed last, so ShowSplash's wait ends only after setup is complete.
            // splash must already have been assigned by ShowSplash before this handler runs.
            splash.InvokeClose();
            SplashClose.Value = true;

        }

        void ViewSaveTimer_Tick(object sender, EventArgs e)
        {
            App.WriteGeneralSettings();
        }

        private void SelectRenderSurface(RenderSurface rs)
        {
            // With no surfaces the selection is left unchanged; otherwise rs is recorded as
            // selected, and null is accepted.
            if (RenderSurfaces.Count() == 0) return;

            SelectedRenderSurface = rs;
        }

        private void RenderSurface_MouseDown(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Panning is armed only for a left press while the current tool allows dragging; any
            // other press clears it.
            if (e.LeftButton == MouseButtonState.Pressed && Tool.AllowDrag())
                DisplayDrag = true;
            else
            {
                DisplayDrag = false;
            }

            // The surface is found through the control's TabIndex, so each control's TabIndex must
            // equal its surface's index in RenderSurfaces.
            ClickedSurface = RenderSurfaces[(sender as D3DControl).TabIndex];
            SelectRenderSurface(ClickedSurface);

            UpdateContextMenu();
            // Capturing the mouse keeps move and up events coming to this control even when the
            // cursor leaves it while dragging.
            ClickedSurface.control.CaptureMouse();
            txtDummyFocus.Focus();

            if (Tool.ToolCursor != Cursors.Arrow)
                ClickedSurface.control.Cursor = Tool.ToolCursor;
            else
                ClickedSurface.control.Cursor = Cursors.Arrow;

            // The press point is given to the viewport under the selected layer's type. An unbound
            // surface registers as GeoPPI, while a bound surface with no selected dataset or layer
            // registers nothing.
            Point LeftClickDownLocation = e.GetPosition(ClickedSurface.control as IInputElement);
            if (ClickedSurface.dataBinding == null)
                ClickedSurface.viewport.RegisterClick(DatasetLayerType.GeoPPI, ClickedSurface.GetClientSize(), LeftClickDownLocation);
            else
            {
                Dataset ds = ClickedSurface.dataBinding.GetSelectedDataset();
                if (ds != null && ClickedSurface.dataBinding.GetSelectedDatasetLayer(ClickedSurface.Product) != null)
                    ClickedSurface.viewport.RegisterClick(
                        ClickedSurface.dataBinding.GetSelectedDatasetLayer(ClickedSurface.Product).Type,
                        ClickedSurface.GetClientSize(),
                        LeftClickDownLocation);
            }


            //If not a click handled by the tool engine, then allow the context menu to be shown
            if (Tool.MouseDown(e, (sender as D3DControl).Tag as RenderSurface))
            {
                // When the tool consumes the press, the context menu is removed and the event is
                // marked handled, so no menu opens. Otherwise PanelContextMenu is put back,
                // because an earlier press may have removed it.
                ClickedSurface.control.ContextMenu = null;
                e.Handled = true;
            }
            else
            {
                ClickedSurface.control.ContextMenu = PanelContextMenu;
            }

            // The press point becomes the starting point for RenderSurface_MouseMove, which pans
            // by the distance from LastMouse to the current position.
            LastMouseX = LeftClickDownLocation.X;
            LastMouseY = LeftClickDownLocation.Y;
            LastMouse = LeftClickDownLocation;
        }

        private void RenderSurface_MouseUp(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Releasing any button ends panning and gives back the capture taken in
            // RenderSurface_MouseDown.
            DisplayDrag = false;

            // ClickedSurface can still be null if no press has reached a surface yet, so each use
            // of it is guarded.
            if (ClickedSurface != null)
                ClickedSurface.control.ReleaseMouseCapture();
            Tool.MouseUp(e, (sender as D3DControl).Tag as RenderSurface);

            if (ClickedSurface != null)
            {
                if (Tool.ToolCursor != Cursors.Arrow)
                    ClickedSurface.control.Cursor = Tool.ToolCursor;
                else
                    ClickedSurface.control.Cursor = Cursors.Arrow;

                Point LeftClickDownLocation = e.GetPosition(ClickedSurface.control as IInputElement);
                LastMouseX = LeftClickDownLocation.X;
                LastMouseY = LeftClickDownLocation.Y;
                LastMouse = LeftClickDownLocation;
            }
        }

        /// <summary>
        /// Position relative to the control that raised the event; it feeds the coordinate label,
        /// the road lookup, the data explorer and LastMouse.
        /// </summary>
        private void RenderSurface_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Point LeftClickDownLocation = e.GetPosition((D3DControl)sender);

            // If the tool stops allowing drags partway through a press, panning is cancelled for
            // the rest of that press.
            if (e.LeftButton == MouseButtonState.Pressed && !Tool.AllowDrag() && DisplayDrag)
                DisplayDrag = false;

            // AwaitCursorMove suspends panning and all hover updates while it is set. During a pan
            // the position is taken relative to the clicked surface, because capture can place the
            // cursor over another panel.
            if (DisplayDrag && e.LeftButton == MouseButtonState.Pressed && ClickedSurface != null && !AwaitCursorMove)
            {
                LeftClickDownLocation = e.GetPosition(ClickedSurface.control as IInputElement);

                ClickedSurface.viewport.Move(
                    MousedRenderSurface.GetSelectedDatasetType(),
                    ClickedSurface.GetClientSize(),
                    LastMouse,
                    LeftClickDownLocation);
                // Indicators are hidden on every surface during a pan and are not redrawn while
                // DisplayDrag is set.
                ClearMouseIndicators();
                Renderer.RerenderAll();
            }

            if (MousedRenderSurface != null && !AwaitCursorMove)
            {

                if (Tool.ToolCursor != Cursors.Arrow)
                    MousedRenderSurface.control.Cursor = GURU2.Tools.Tool.ToolCursor;
                else
                    MousedRenderSurface.control.Cursor = Cursors.Arrow;

                if (!DisplayDrag)
                {
                    UpdateMouseIndicators(e);
                }

                // The coordinate text uses the hovered surface's selected layer type, so the label
                // follows that layer's coordinate system.
                DatasetLayerType type = MousedRenderSurface.GetSelectedDatasetType();
                LblCoordinates.Content = MousedRenderSurface.viewport.GetCoordinateString(type,
                                                                                            MousedRenderSurface.GetClientSize(),
                                                                                            LeftClickDownLocation);

                // The road lookup samples pixels from the OpenStreetMap sampling panel. It is only
                // valid when the hovered surface shares that panel's viewport and has the same
                // texture size, so that a pixel offset here points to the same place there.
                if (OpenStreetMap.SamplingPanel > -1 && //Check that an OpenStreetMap layer is active
                    Renderer.RenderSurfaces[OpenStreetMap.SamplingPanel].viewport == MousedRenderSurface.viewport && //Check that the current RenderSurface is in the same view as our OSM reference layer
                    MousedRenderSurface.control.RenderEngine.TextureWidth == Renderer.RenderSurfaces[OpenStreetMap.SamplingPanel].control.RenderEngine.TextureWidth && //Make sure that both textures are the same dimensions
                    MousedRenderSurface.control.RenderEngine.TextureHeight == Renderer.RenderSurfaces[OpenStreetMap.SamplingPanel].control.RenderEngine.TextureHeight)
                {
                    // Subtracting the control's screen origin from the cursor's screen position
                    // gives pixels relative to the control. A cursor at (900,400) over a control
                    // at (700,300) gives (200,100).
                    Point Cursor = MousedRenderSurface.control.PointToScreen(LeftClickDownLocation);
                    Point Parent = MousedRenderSurface.control.PointToScreen(new Point());
                    string osmRoad = OpenStreetMap.GetRoadName(
                        Cursor.X - Parent.X, Cursor.Y - Parent.Y);

                    if (App.OSM_LookupStatusBar > 0)
                        lblOSMRoadName.Content = osmRoad;
                    else
                        lblOSMRoadName.Content = "";

                    // When enabled, a label with the road name is placed at the cursor's spatial
                    // position at the base font size plus 2. The old label is disposed only after
                    // the new one has replaced it in OSM_RoadLabel, and only the hovered surface
                    // is rerendered.
                    if (App.OSM_LookupDataFrame > 0)
                    {
                        double[] spatial = MousedRenderSurface.viewport.ClientToSpatial(
                                    DatasetLayerType.GeoPPI,
                                    MousedRenderSurface.GetClientSize(),
                                    LeftClickDownLocation);

                        PlaceLabelGeometry lg = Renderer.OpenSans.labelFactory.GeneratePlaceLabelVBO(
                                new List<double[]>() { spatial },
                                new List<float>() { App.BasePlaceLabelFontSize + 2f },
                                new List<string>() { osmRoad },
                                0,
                                0);

                        PlaceLabelGeometry plg = OpenStreetMap.OSM_RoadLabel;
                        OpenStreetMap.OSM_RoadLabel = lg;

                        if (plg != null)
                            plg.Dispose();

                        MousedRenderSurface.control.Rerender();
                    }
                }


                // The data explorer needs a binding, a selected dataset and a layer for the
                // surface's product. It then dispatches on the layer type, casting the dataset,
                // layer group and layer to the matching concrete types.
                DataBinding db = MousedRenderSurface.dataBinding;
                if (db != null)
                {
                    Dataset ds = db.GetSelectedDataset();
                    if (ds != null)
                    {
                        DatasetLayerGroup layerGroup = db.GetSelectedDatasetLayerGroup();
                        DatasetLayer curLayer = db.GetSelectedDatasetLayer(MousedRenderSurface.Product);
                        if (curLayer != null)
                        {
                            try
                            {
                                switch (curLayer.Type)
                                {
                                    case DatasetLayerType.GeoPPI:
                                        {
                                            RadarVolume rv = ds as RadarVolume;
                                            Cut cut = layerGroup as Cut;
                                            GeoreferencedPPI ppi = curLayer as GeoreferencedPPI;
                                            UpdateDataExplorerGPPI(rv, cut, ppi, LeftClickDownLocation);
                                        }
                                        break;
                                    case DatasetLayerType.GeoRHI:
                                        {
                                            RadarVolume rv = ds as RadarVolume;
                                            Cut cut = layerGroup as Cut;
                                            RHI rhi = curLayer as RHI;
                                            UpdateDataExplorerGRHI(rv, cut, rhi, LeftClickDownLocation);
                                        }
                                        break;
                                    case DatasetLayerType.AirborneVertical:
                                        {
                                            RadarVolume rv = ds as RadarVolume;
                                            Cut cut = layerGroup as Cut;
                                            AirborneVerticalSweep rhi = curLayer as AirborneVerticalSweep;
                                            UpdateDataExplorerAIR(rv, cut, rhi, LeftClickDownLocation);
                                        }
                                        break;
                                    case DatasetLayerType.GeoGrid:
                                        {
                                            GriddedDataset gd = ds as GriddedDataset;
                                            DataGridLayerGroup dc = layerGroup as DataGridLayerGroup;
                                            DataGridLayer dl = curLayer as DataGridLayer;

                                            // Conformal and dual-Doppler conformal grids both go
                                            // through the projected-grid path, and are skipped if
                                            // the layer is not a ProjectedSquareGrid. Other grid
                                            // types show nothing.
                                            switch (dl.GridType)
                                            {
                                                case GridType.TangentialGrid:
                                                    TangentialGridLayer tg = dl as TangentialGridLayer;
                                                    UpdateDataExplorerTangentialGrid(gd, dc, tg, LeftClickDownLocation);
                                                    break;
                                                case GridType.ConformalDualDopplerGrid:
                                                case GridType.ConformalGrid:
                                                    ProjectedSquareGrid pg = dl as ProjectedSquareGrid;
                                                    if (pg != null)
                                                        UpdateDataExplorerProjectedGrid(gd, dc, pg, LeftClickDownLocation);
                                                    break;
                                            }
                                        }
                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Errors from the explorer are printed in red under "RS" and
                                // swallowed, so the tool update and position tracking below still
                                // run.
                                Program.Print(System.Drawing.Color.Red, "RS", ex.Message);
                                Program.Print(System.Drawing.Color.Red, "RS", ex.StackTrace);
                            }
                        }
                    }
                }
            }

            // The tool receives every move, even while AwaitCursorMove is set or when no surface
            // is hovered.
            Tool.MouseMove(e, (sender as D3DControl).Tag as RenderSurface);

            // Stored after panning, so the next move pans only by the distance covered since this
            // event.
            LastMouseX = LeftClickDownLocation.X;
            LastMouseY = LeftClickDownLocation.Y;
            LastMouse = LeftClickDownLocation;
        }

        private void ClearMouseIndicators()
        {
            // Loops over all MaxRows * MaxColumns surfaces, not only the visible ones, so panels
            // hidden by a smaller layout do not keep old indicators.
            for (int i = 0; i < MaxRows * MaxColumns; i++)
            {
                RenderSurfaces[i].MouseIndicator.Visibility = Visibility.Hidden;
                RenderSurfaces[i].ToolTip.Visibility = Visibility.Hidden;
                RenderSurfaces[i].ToolTipLabel.Visibility = Visibility.Hidden;
            }
        }




        /// <summary>
        /// Builds the hover tooltip for GeoPPI layers only. It returns true and fills ToolTipLabel
        /// when the cursor falls on a ray of a layer that has the surface's product and on a valid
        /// gate. Otherwise it returns false and leaves the label unchanged. The cursor position is
        /// read relative to MousedRenderSurface's control but converted with rs's viewport.
        /// </summary>
        private bool UpdateRenderSurfaceTooltip(RenderSurface rs, System.Windows.Input.MouseEventArgs e)
        {
            DatasetLayer curLayer = rs.GetSelectedDatasetLayer(rs.Product);
            if (curLayer == null) return false;


            // A product code of -1 leaves the value line as a bare "Val: ".
            int prodCode = curLayer.GetProductCode(rs.Product);

            Point p = e.GetPosition(MousedRenderSurface.control as IInputElement);


            string tooltip = "";
            if (curLayer.Type == DatasetLayerType.GeoPPI)
            {
                var ppi = curLayer as GeoreferencedPPI;

                GeodeticCalculator geoCalc = new GeodeticCalculator();
                GlobalCoordinates radar = new GlobalCoordinates(ppi.RadarInfo.Latitude, ppi.RadarInfo.Longitude);
                double[] target = rs.viewport.ClientToSpatial(DatasetLayerType.GeoPPI, rs.GetClientSize(), p);

                // ClientToSpatial returns longitude first, so target[1] is passed as the latitude.
                GlobalCoordinates targetGC = new GlobalCoordinates(target[1], target[0]);

                // A WPF Label treats a single underscore as an access-key marker; doubling it
                // shows one literal underscore in the radar name.
                string sweepName = ppi.RadarInfo.Name.Replace("_", "__");

                GeodeticCurve gc = geoCalc.CalculateGeodeticCurve(Ellipsoid.WGS84, radar, targetGC);

                //Using our coordinate system, what is the azimuth from radar to target?
                double az = Haversine.GetGreatCircleAzimuth(radar.Latitude.Degrees, radar.Longitude.Degrees, targetGC.Latitude.Degrees, targetGC.Longitude.Degrees);

                //Which ray is closest to the computed azimuth?
                int index = ppi.GetRay(az);

                //Is this mouse location within any sweep region?
                if (index != -1 && ppi.Products.Contains(MousedRenderSurface.Product))
                {
                    // Converting the cursor's spatial point to beam geometry gives the range along
                    // the beam, which is used to pick the gate.
                    BeamGeometry targetBG = ppi.GeometryFromTarget(target[0], target[1]);

                    //Gather all the data that we need
                    double raw_sweepAzimuth = ppi.Rays[index].Azimuth;
                    string sweepAzimuth = raw_sweepAzimuth.ToString("0.00");
                    double raw_sweepElevation = ppi.Rays[index].RawElevation;
                    string sweepElevation = raw_sweepElevation.ToString("0.00");
                    double raw_trueSweepElevation = ppi.Rays[index].Elevation;
                    string trueSweepElevation = raw_trueSweepElevation.ToString("0.00");

                    // An index of -1 means the ray has no gate at that range, for example beyond
                    // its last gate.
                    int gateIndex = ppi.Rays[index].GetGateIndex((float)targetBG.BeamRange, true);

                    //Is there a valid data gate at this range?
                    if (gateIndex != -1)
                    {
                        double raw_sweepRange = ppi.Rays[index].GetGateRange(gateIndex);
                        string sweepRange = raw_sweepRange.ToString("0.00") + " m";
                        // Ranges above 10,000 m are shown in km: 12345.6 m becomes "12.35 km",
                        // while 9500 m stays "9500.00 m".
                        if (raw_sweepRange > 10000)
                        {
                            sweepRange = (raw_sweepRange / 1000.0).ToString("0.00") + " km";
                        }

                        // The geometry is recomputed from the ray's own azimuth, elevation and
                        // gate range, so the heights below describe the chosen gate rather than
                        // the exact cursor point.
                        targetBG = ppi.GeometryToTarget(ppi.Rays[index].Azimuth, ppi.Rays[index].Elevation, raw_sweepRange);

                        double raw_sweepHeightASL = targetBG.BeamHeightASL;
                        string sweepHeightASL = raw_sweepHeightASL.ToString("0.00") + " m";
                        if (raw_sweepHeightASL > 10000)
                        {
                            sweepHeightASL = (raw_sweepHeightASL / 1000.0).ToString("0.00") + " km";
                        }

                        double raw_sweepHeightARL = targetBG.BeamHeightARL;
                        string sweepHeightARL = raw_sweepHeightARL.ToString("0.00") + " m";
                        if (raw_sweepHeightARL > 10000)
                        {
                            sweepHeightARL = (raw_sweepHeightARL / 1000.0).ToString("0.00") + " km";
                        }


                        // The quoted literals in the format string add a space between date and
                        // time and a trailing Z.
                        string sweepDate = ppi.Rays[index].Time.ToString("yyyy/MM/dd' 'HH:mm:ss' ''Z'");

                        string valueStr = "Val: ";
                        if (prodCode != -1)
                        {
                            // NaN is shown as "RF" and negative infinity as "ND". Any other value
                            // is printed with two decimals followed by the layer's units for the
                            // surface's product.
                            if (float.IsNaN(ppi.Rays[index].Moments[prodCode][gateIndex]))
                                valueStr = valueStr + "RF";
                            else if (float.IsNegativeInfinity(ppi.Rays[index].Moments[prodCode][gateIndex]))
                                valueStr = valueStr + "ND";
                            else
                                valueStr = valueStr + ppi.Rays[index].Moments[prodCode][gateIndex].ToString("0.00") + " " + ppi.Units[rs.Product];
                        }

                        // The tooltip has six lines: radar name, azimuth and range, elevation and
                        // CEl, MSL altitude, ARL altitude, and the value.
                        tooltip = tooltip + sweepName + "\n";
                        tooltip = tooltip + "Az: " + sweepAzimuth + " / Rng: " + sweepRange + "\n";
                        tooltip = tooltip + "El: " + sweepElevation + " / CEl: " + trueSweepElevation + "\n";
                        tooltip = tooltip + "Alt MSL: " + sweepHeightASL + "\n";
                        tooltip = tooltip + "Alt ARL: " + sweepHeightARL + "\n";
                        tooltip = tooltip + valueStr;

                        rs.ToolTipLabel.Content = tooltip;

                        return true;
                    }
                }
            }

            // Reached for non-GeoPPI layers, for a cursor outside every ray or with the product
            // missing from the layer, and when no gate lies at the cursor's range.
            return false;
        }
    }
}
