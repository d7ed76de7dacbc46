/*
 * Arranges the main window's render surfaces in the data grid, sizes their drawing areas, runs the
 * application's startup sequence, and refreshes context menus when their labels are clicked. The
 * two LayoutRenderSurfaces overloads share one pattern: clear DataGrid, give each active
 * RenderSurface its seven visuals in a single grid cell, hide the remaining surfaces up to MaxRows
 * * MaxColumns, then call UpdateRenderSurfaceSizes and Renderer.RerenderAll.
 * UpdateRenderSurfaceSizes turns each visible surface's grid span into a pixel client size and
 * asks the OpenStreetMap sampling panel to resample. Initialize must run its steps in order,
 * because later steps use folders, settings, XAML elements and the Direct3D device created by
 * earlier ones. The Operations menu handler copies the current settings and ALPACAS sign-in state
 * into the menu items each time the menu opens.
 */
using GURU.Core;
using GURU.Core.ALPACAS;
using GURU2.DirectX;
using GURU2.Events;
using GURU2.Exports;
using GURU2.GIS;
using GURU2.Operations;
using GURU2.Rendering;
using GURU2.Rendering.Viewports;
using GURU2.Tools;
using GURU2.Utilities;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace GURU2
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Window, GURUApplication
    {
        /// <summary>
        /// Lays out Rows x Columns equally sized surfaces. Each surface takes an equal block of the
        /// grid's row and column definitions.
        /// </summary>
        private void LayoutRenderSurfaces()
        {
            // Undocks any docked chat first, because the grid is cleared below and the frame index
            // the chat is docked in may be hidden or moved by the new layout.
            if (DockedChatFrame != -1)
                UndockChat();

            // Integer division gives the grid rows per surface. With 6 row definitions and Rows =
            // 2, each surface spans 3 rows. With Rows = 4 it spans 1 row and the last 2
            // definitions stay empty. Rows and Columns must be non-zero.
            int rspergridrow = DataGrid.RowDefinitions.Count() / Rows;
            int rspergridcol = DataGrid.ColumnDefinitions.Count() / Columns;

            // Every visual is removed here and only the active surfaces' visuals are added back,
            // so hidden surfaces are not grid children at all.
            DataGrid.Children.Clear();
            // Surfaces fill the grid row by row. In a 2 x 2 layout, surface 0 is top-left, 1
            // top-right, 2 bottom-left and 3 bottom-right.
            int surface = 0;
            for (int r = 0; r < Rows; r++)
            {
                for (int c = 0; c < Columns; c++)
                {
                    var control = RenderSurfaces[surface].control;
                    // The control's 2-pixel margin sits inside the rectangle's 1-pixel margin, so
                    // the rectangle's 1-pixel stroke stays visible as a border around the control.
                    control.Margin = new Thickness(2, 2, 2, 2);
                    control.Visibility = System.Windows.Visibility.Visible;
                    control.UseLayoutRounding = true;
                    control.SnapsToDevicePixels = true;

                    var rect = RenderSurfaces[surface].rect;
                    rect.Visibility = System.Windows.Visibility.Visible;
                    rect.Margin = new Thickness(1, 1, 1, 1);
                    rect.StrokeThickness = 1;
                    // Sets the border stroke to a dark grey, RGB 51, 51, 51.
                    rect.Stroke = new SolidColorBrush(System.Windows.Media.Color.FromRgb(51, 51, 51));
                    rect.UseLayoutRounding = true;
                    rect.SnapsToDevicePixels = true;

                    // Sets the mouse indicator to a hidden 6 x 6 marker, top-left aligned so it
                    // can be placed by its margin. Hit testing is off so mouse input falls through
                    // to the control below it.
                    var mouse = RenderSurfaces[surface].MouseIndicator;
                    mouse.Visibility = System.Windows.Visibility.Hidden;
                    mouse.Width = 6;
                    mouse.Height = 6;
                    mouse.Fill = System.Windows.Media.Brushes.White;
                    mouse.Stroke = System.Windows.Media.Brushes.Black;
                    mouse.StrokeThickness = 1;
                    mouse.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    mouse.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    mouse.IsHitTestVisible = false;

                    // The tooltip rectangle and its label have the same 165 x 100 size and
                    // top-left alignment, so the label lies exactly over the box. Both start
                    // hidden and neither takes mouse input.
                    var tooltip = RenderSurfaces[surface].ToolTip;
                    tooltip.Visibility = System.Windows.Visibility.Hidden;
                    tooltip.Width = 165;
                    tooltip.Height = 100;
                    tooltip.Fill = System.Windows.Media.Brushes.White;
                    tooltip.Stroke = System.Windows.Media.Brushes.Black;
                    tooltip.StrokeThickness = 1;
                    tooltip.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    tooltip.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    tooltip.IsHitTestVisible = false;

                    var ttl = RenderSurfaces[surface].ToolTipLabel;
                    ttl.Visibility = System.Windows.Visibility.Hidden;
                    ttl.Width = 165;
                    ttl.Height = 100;
                    ttl.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    ttl.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    ttl.IsHitTestVisible = false;
                    ttl.Padding = new Thickness(0, 0, 0, 0);

                    var frametl = RenderSurfaces[surface].FrameTimeLabel;
                    var scalel = RenderSurfaces[surface].ScaleLabel;

                    // Records the cell on the RenderSurface object. UpdateRenderSurfaceSizes does
                    // not read these values; it reads the grid's attached span properties set
                    // below.
                    RenderSurfaces[surface].Row = r * rspergridrow;
                    RenderSurfaces[surface].Col = c * rspergridcol;
                    RenderSurfaces[surface].RowSpan = rspergridrow;
                    RenderSurfaces[surface].ColSpan = rspergridcol;

                    // A Grid draws later children on top. Adding in this order puts the border
                    // rectangle at the back, then the control, marker, tooltip box, tooltip label,
                    // and finally the frame-time and scale labels in front.
                    DataGrid.Children.Add(rect);
                    Grid.SetColumn(rect, c * rspergridcol);
                    Grid.SetColumnSpan(rect, rspergridcol);
                    Grid.SetRow(rect, r * rspergridrow);
                    Grid.SetRowSpan(rect, rspergridrow);

                    DataGrid.Children.Add(control);
                    Grid.SetColumn(control, c * rspergridcol);
                    Grid.SetColumnSpan(control, rspergridcol);
                    Grid.SetRow(control, r * rspergridrow);
                    Grid.SetRowSpan(control, rspergridrow);

                    DataGrid.Children.Add(mouse);
                    Grid.SetColumn(mouse, c * rspergridcol);
                    Grid.SetColumnSpan(mouse, rspergridcol);
                    Grid.SetRow(mouse, r * rspergridrow);
                    Grid.SetRowSpan(mouse, rspergridrow);

                    DataGrid.Children.Add(tooltip);
                    Grid.SetColumn(tooltip, c * rspergridcol);
                    Grid.SetColumnSpan(tooltip, rspergridcol);
                    Grid.SetRow(tooltip, r * rspergridrow);
                    Grid.SetRowSpan(tooltip, rspergridrow);
                    DataGrid.Children.Add(ttl);
                    Grid.SetColumn(ttl, c * rspergridcol);
                    Grid.SetColumnSpan(ttl, rspergridcol);
                    Grid.SetRow(ttl, r * rspergridrow);
                    Grid.SetRowSpan(ttl, rspergridrow);

                    DataGrid.Children.Add(frametl);
                    Grid.SetColumn(frametl, c * rspergridcol);
                    Grid.SetColumnSpan(frametl, rspergridcol);
                    Grid.SetRow(frametl, r * rspergridrow);
                    Grid.SetRowSpan(frametl, rspergridrow);
                    DataGrid.Children.Add(scalel);
                    Grid.SetColumn(scalel, c * rspergridcol);
                    Grid.SetColumnSpan(scalel, rspergridcol);
                    Grid.SetRow(scalel, r * rspergridrow);
                    Grid.SetRowSpan(scalel, rspergridrow);

                    surface++;
                }
            }

            // Hides every surface past the active ones, up to MaxRows * MaxColumns, and zeroes its
            // cell. RenderSurfaces must hold at least that many entries.
            for (; surface < MaxRows * MaxColumns; surface++)
            {
                var control = RenderSurfaces[surface].control;
                control.Visibility = System.Windows.Visibility.Hidden;

                var rect = RenderSurfaces[surface].rect;
                rect.Visibility = System.Windows.Visibility.Hidden;

                RenderSurfaces[surface].Row = 0;
                RenderSurfaces[surface].Col = 0;
                RenderSurfaces[surface].RowSpan = 0;
                RenderSurfaces[surface].ColSpan = 0;
            }
            // Sizes are computed before the rerender so that every surface draws at its new
            // dimensions.
            UpdateRenderSurfaceSizes();
            Renderer.RerenderAll();
        }

        /// <summary>
        /// Lays out the surfaces from a RenderSurfaceLayout, in which each entry gives its own row,
        /// column and spans, so surfaces can differ in size.
        /// </summary>
        private void LayoutRenderSurfaces(RenderSurfaceLayout rsl)
        {
            if (DockedChatFrame != -1)
                UndockChat();

            DataGrid.Children.Clear();
            int surface = 0;
            // Only as many surfaces as both lists hold are placed. A layout of 5 cells with 4
            // surfaces places 4, and extra layout entries are ignored. When the loop ends, surface
            // holds that count and the hiding loop below continues from it.
            for (surface = 0; surface < Math.Min(rsl.Surfaces.Count, RenderSurfaces.Count); surface++)
            {
                var control = RenderSurfaces[surface].control;
                control.Margin = new Thickness(2, 2, 2, 2);
                control.Visibility = System.Windows.Visibility.Visible;
                control.UseLayoutRounding = true;
                control.SnapsToDevicePixels = true;

                var rect = RenderSurfaces[surface].rect;
                rect.Visibility = System.Windows.Visibility.Visible;
                rect.Margin = new Thickness(1, 1, 1, 1);
                rect.StrokeThickness = 1;
                rect.Stroke = new SolidColorBrush(System.Windows.Media.Color.FromRgb(51, 51, 51));
                rect.UseLayoutRounding = true;
                rect.SnapsToDevicePixels = true;

                var mouse = RenderSurfaces[surface].MouseIndicator;
                mouse.Visibility = System.Windows.Visibility.Hidden;
                mouse.Width = 6;
                mouse.Height = 6;
                mouse.Fill = System.Windows.Media.Brushes.White;
                mouse.Stroke = System.Windows.Media.Brushes.Black;
                mouse.StrokeThickness = 1;
                mouse.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mouse.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                mouse.IsHitTestVisible = false;

                var tooltip = RenderSurfaces[surface].ToolTip;
                tooltip.Visibility = System.Windows.Visibility.Hidden;
                tooltip.Width = 165;
                tooltip.Height = 100;
                tooltip.Fill = System.Windows.Media.Brushes.White;
                tooltip.Stroke = System.Windows.Media.Brushes.Black;
                tooltip.StrokeThickness = 1;
                tooltip.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tooltip.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                tooltip.IsHitTestVisible = false;

                var ttl = RenderSurfaces[surface].ToolTipLabel;
                ttl.Visibility = System.Windows.Visibility.Hidden;
                ttl.Width = 165;
                ttl.Height = 100;
                ttl.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                ttl.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                ttl.IsHitTestVisible = false;
                ttl.Padding = new Thickness(0, 0, 0, 0);

                var frametl = RenderSurfaces[surface].FrameTimeLabel;
                var scalel = RenderSurfaces[surface].ScaleLabel;


                // The layout's cell values are applied as given. They are not checked against the
                // number of grid definitions.
                int col = rsl.Surfaces[surface].col;
                int row = rsl.Surfaces[surface].row;
                int colspan = rsl.Surfaces[surface].colspan;
                int rowspan = rsl.Surfaces[surface].rowspan;

                RenderSurfaces[surface].Row = row;
                RenderSurfaces[surface].Col = col;
                RenderSurfaces[surface].RowSpan = rowspan;
                RenderSurfaces[surface].ColSpan = colspan;

                DataGrid.Children.Add(rect);
                Grid.SetColumn(rect, col);
                Grid.SetColumnSpan(rect, colspan);
                Grid.SetRow(rect, row);
                Grid.SetRowSpan(rect, rowspan);

                DataGrid.Children.Add(control);
                Grid.SetColumn(control, col);
                Grid.SetColumnSpan(control, colspan);
                Grid.SetRow(control, row);
                Grid.SetRowSpan(control, rowspan);

                DataGrid.Children.Add(mouse);
                Grid.SetColumn(mouse, col);
                Grid.SetColumnSpan(mouse, colspan);
                Grid.SetRow(mouse, row);
                Grid.SetRowSpan(mouse, rowspan);

                DataGrid.Children.Add(tooltip);
                Grid.SetColumn(tooltip, col);
                Grid.SetColumnSpan(tooltip, colspan);
                Grid.SetRow(tooltip, row);
                Grid.SetRowSpan(tooltip, rowspan);
                DataGrid.Children.Add(ttl);
                Grid.SetColumn(ttl, col);
                Grid.SetColumnSpan(ttl, colspan);
                Grid.SetRow(ttl, row);
                Grid.SetRowSpan(ttl, rowspan);

                DataGrid.Children.Add(frametl);
                Grid.SetColumn(frametl, col);
                Grid.SetColumnSpan(frametl, colspan);
                Grid.SetRow(frametl, row);
                Grid.SetRowSpan(frametl, rowspan);
                DataGrid.Children.Add(scalel);
                Grid.SetColumn(scalel, col);
                Grid.SetColumnSpan(scalel, colspan);
                Grid.SetRow(scalel, row);
                Grid.SetRowSpan(scalel, rowspan);
            }

            for (; surface < MaxRows * MaxColumns; surface++)
            {
                var control = RenderSurfaces[surface].control;
                control.Visibility = System.Windows.Visibility.Hidden;

                var rect = RenderSurfaces[surface].rect;
                rect.Visibility = System.Windows.Visibility.Hidden;
                RenderSurfaces[surface].Row = 0;
                RenderSurfaces[surface].Col = 0;
                RenderSurfaces[surface].RowSpan = 0;
                RenderSurfaces[surface].ColSpan = 0;
            }
            UpdateRenderSurfaceSizes();
            Renderer.RerenderAll();
        }

        /// <summary>
        /// Computes each visible surface's client size from its grid span. Afterwards it refreshes
        /// the geographic viewports, triggers OpenStreetMap sampling if a sampling panel is set,
        /// and rerenders.
        /// </summary>
        private void UpdateRenderSurfaceSizes()
        {
            foreach (RenderSurface rs in RenderSurfaces)
            {
                // IsVisible is false for surfaces that are hidden and also whenever the window
                // itself is not shown, so no surface is sized in that state.
                if (!rs.control.IsVisible)
                    continue;

                // Width is the span times the width of column 0, minus the horizontal margins, so
                // all columns are assumed to be equally wide. With column 0 at 200 px, a span of 3
                // and 2 px margins, the width is 3 * 200 - 2 - 2 = 596.
                double width = (Grid.GetColumnSpan(rs.control)) * DataGrid.ColumnDefinitions[0].ActualWidth - rs.control.Margin.Left - rs.control.Margin.Right;
                double height = (Grid.GetRowSpan(rs.control)) * DataGrid.RowDefinitions[0].ActualHeight - rs.control.Margin.Top - rs.control.Margin.Bottom;

                rs.SetClientSize(width, height);

            }
            // This loop tests the Visibility property rather than IsVisible. It therefore
            // refreshes every surface set to Visible, even when the window is not on screen.
            foreach (var surface in RenderSurfaces)
            {
                if (surface.control.Visibility == System.Windows.Visibility.Visible)
                {
                    surface.viewport.GeoVP.Refresh();
                }
            }

            // A SamplingPanel of -1 means no panel is sampling, so no resample is triggered.
            if (OpenStreetMap.SamplingPanel > -1)
                OpenStreetMap.TriggerSampling();
            Renderer.RerenderAll();
        }

        /// <summary>
        /// Sizes one surface by dividing the grid evenly into Rows x Columns blocks, using surface
        /// 0's margins. It triggers resampling only when this surface is the OpenStreetMap sampling
        /// panel.
        /// </summary>
        private void UpdateRenderSurfaceSize(RenderSurface rs)
        {
            int rspergridrow = DataGrid.RowDefinitions.Count() / Rows;
            int rspergridcol = DataGrid.ColumnDefinitions.Count() / Columns;
            rs.SetClientSize(DataGrid.ColumnDefinitions[0].ActualWidth * rspergridcol - RenderSurfaces[0].control.Margin.Left - RenderSurfaces[0].control.Margin.Right, DataGrid.RowDefinitions[0].ActualHeight * rspergridrow - RenderSurfaces[0].control.Margin.Top - RenderSurfaces[0].control.Margin.Bottom);
            if (OpenStreetMap.SamplingPanel > -1 && rs == Renderer.RenderSurfaces[OpenStreetMap.SamplingPanel])
                OpenStreetMap.TriggerSampling();
        }

        private void Initialize()
        {
            // Creates a hardware Direct3D 11 device with BGRA format support that accepts only
            // feature level 11_0. If creation fails, the exception leaves Initialize before any
            // later step runs. Renderer.Initialize receives this same device further down.
            Renderer.device = new SlimDX.Direct3D11.Device(SlimDX.Direct3D11.DriverType.Hardware, SlimDX.Direct3D11.DeviceCreationFlags.BgraSupport, new[] { SlimDX.Direct3D11.FeatureLevel.Level_11_0 });

            // Folders are set up before logging and settings, because later steps read
            // ApplicationData.Folders["Palettes"] and ["Configuration"].
            ApplicationData.SetupFolders();

            Logger.Initialize();

            // Settings are loaded and applied before any window or monitor is created, so the App
            // values read further down are already set.
            App.LoadGeneralSettings();
            App.ApplyGeneralSettings();

            configWindow = new ConfigurationWindow();

            Renderer.LoadAssets();

            // The XAML-named elements such as DataGrid, StatusLabel, UserLayoutGrid and
            // ConsoleMenuItem exist only after this call. Every step below that touches them has
            // to stay after it.
            InitializeComponent();

            SetupRenderSurfaces();
            InitializeTools();
            Renderer.Initialize(Renderer.device);
            Viewport.Initialize();
            ViewportSet.LoadSavedViewports();
            // Only files whose names end in ".pal" are loaded. The comparison is case-sensitive,
            // so a ".PAL" file is skipped.
            List<string> palettes = Directory.GetFiles(ApplicationData.Folders["Palettes"]).Where(x => x.EndsWith(".pal")).ToList();
            foreach (var pal in palettes)
            {
                // The splash text shows just the file name, taken from after the last backslash in
                // the path.
                splash.UpdateText("Loading palette: " + pal.Substring(pal.LastIndexOf('\\') + 1));
                ColorPaletteManager.Load(pal);
            }
            // Palettes that do not come from files are added after the file palettes, and the
            // default is checked only once all palettes are loaded.
            ColorPaletteManager.LoadNonFile();
            ColorPaletteManager.VerifyDefault();

            GIS.Terrain.HeightRetriever.Initialize();
            Data.Metadata.RadarIndex.Ingest(basePath + "Resources\\known_radars.gis");


            // The palette configuration is read after every palette has been loaded.
            splash.UpdateText("Reading palette configuration...");
            ColorPaletteManager.ReadConfiguration();
            winCoprocessor = new CoprocessorWindow();
            winCoprocessor.Setup();
            Pulses.Initialize();

            // Forces a full garbage collection after the loading steps and before the file-loader
            // and monitor daemons are created.
            GC.Collect();
            fld = new GURU2.IO.FileLoaderDaemon(this);
            md = new GURU2.Utilities.MonitorDaemon(this);
            StatusLabel.Content = "";

            winConsole.Initialize();

            splash.UpdateText("Initializing GIS...");
            winDeployment = new DeploymentWindow();
            winPlacemarks = new PlacemarkWindow();
            winShapefiles = new ShapefileWindow();

            splash.UpdateText("Initializing OpenStreetMap...");
            OpenStreetMap.Initialize();

            splash.UpdateText("Initializing live data sources...");
            Data.DataSourceManager.Initialize();

            splash.UpdateText("Initializing streaming targets...");
            StreamingTargetManager.Initialize();

            splash.UpdateText("Initializing ALPACAS...");
            // Chat is switched off in plotter mode. The flag is set before Client.Initialize runs.
            Client.EnableChat = !App.PlotterMode;
            Client.Initialize(ApplicationData.Folders["Configuration"] + "ALPACAS.cfg", ALPACAS_ProcessChatData);

            chatWindow = new ChatWindow();

            LayoutManager.Initialize(UserLayoutGrid);
            GURU2.Events.Dispatcher.Initialize();

            splash.UpdateText("Initializing Winsond data monitor...");
            // Each monitor is enabled only when its poll setting is greater than zero. The same
            // greater-than-zero test is used for the menu check states in the Operations menu.
            GIS.WinsondMonitor.SetStatus(App.Winsond_PollData > 0);

            splash.UpdateText("Initializing LSR monitor...");
            GIS.LSRMonitor.SetStatus(App.LSR_PollIAState > 0);

            splash.UpdateText("Initializing NWS warning monitor...");
            GIS.WarningMonitor.SetStatus(App.WW_PollIAState > 0);

            splash.UpdateText("Initializing local GNSS...");
            GIS.LocalGNSS.Initialize();

            {
                // The console is shown only when ShowConsole is greater than zero, and the menu
                // check is set to match in both branches.
                if (App.ShowConsole > 0)
                {
                    winConsole.Show();
                    ConsoleMenuItem.IsChecked = true;
                }
                else
                {
                    ConsoleMenuItem.IsChecked = false;
                }
            }

            splash.UpdateText("Retrieving system notification sound...");
            GetNotificationSound();
        }

        /// <summary>
        /// Looks up the current user's default notification sound file in the registry and reads
        /// the whole file into a memory stream for the SoundPlayer. Any exception, such as a
        /// missing or non-string value or an unreadable file, is swallowed and Alert keeps its
        /// previous value.
        /// </summary>
        private void GetNotificationSound()
        {
            try
            {
                using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"AppEvents\Schemes\Apps\.Default\Notification.Default\.Current"))
                {
                    if (key != null)
                    {
                        // Passing null to GetValue reads the key's default (unnamed) value, which
                        // should hold the sound file's path.
                        var val = key.GetValue(null);
                        if (val != null)
                        {
                            var filePath = (string)val;
                            Alert = new System.Media.SoundPlayer(new MemoryStream(File.ReadAllBytes(filePath)));
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Plays the loaded notification sound, or the system beep when none could be loaded.
        /// </summary>
        private void PlayNotificationSound()
        {
            if (Alert != null)
                Alert.Play();
            else
                System.Media.SystemSounds.Beep.Play();
        }

        private void InitializeOpenStreetMapMenu()
        {
        }

        /// <summary>
        /// Returns if the right button is still held down. Otherwise it opens the panel's context
        /// menu directly below the panel.
        /// </summary>
        private void Panel_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.RightButton == MouseButtonState.Pressed)
                return;
            var panel = sender as GURU2.DirectX.D3DControl;
            panel.ContextMenu.IsEnabled = true;
            panel.ContextMenu.PlacementTarget = panel;
            panel.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            panel.ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Opens the label's context menu directly below the label on any button release.
        /// </summary>
        private void Menu_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            (sender as System.Windows.Controls.Label).ContextMenu.IsEnabled = true;
            (sender as System.Windows.Controls.Label).ContextMenu.PlacementTarget = (sender as System.Windows.Controls.Label);
            (sender as System.Windows.Controls.Label).ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            (sender as System.Windows.Controls.Label).ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Opens the Operations menu, then sets each item's check state from the current deployment
        /// and App settings. The menu is rebuilt this way on every click, so it always shows the
        /// latest values.
        /// </summary>
        private void Operations_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            (sender as System.Windows.Controls.Label).ContextMenu.IsEnabled = true;
            (sender as System.Windows.Controls.Label).ContextMenu.PlacementTarget = (sender as System.Windows.Controls.Label);
            (sender as System.Windows.Controls.Label).ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            (sender as System.Windows.Controls.Label).ContextMenu.IsOpen = true;

            miDeplRadars.IsChecked = Deployment.RenderRadars;
            miDeplDuals.IsChecked = Deployment.RenderDuals;
            miDeplMesonets.IsChecked = Deployment.RenderMesonetVehicles;
            miDeplNonmesonets.IsChecked = Deployment.RenderNonmesonetVehicles;
            miDeplDeployableMesonet.IsChecked = Deployment.RenderDeployableMesonet;

            miPollLSR.IsChecked = App.LSR_PollIAState > 0;
            miLSRShowTorn.IsChecked = App.LSR_ShowTorn > 0;
            miLSRShowHail.IsChecked = App.LSR_ShowHail > 0;
            miLSRShowWind.IsChecked = App.LSR_ShowWind > 0;
            miLSRShowFlood.IsChecked = App.LSR_ShowFlood > 0;

            miPollWW.IsChecked = App.WW_PollIAState > 0;
            miWWShowTornadoWarning.IsChecked = App.WW_ShowTornadoWarn > 0;
            miWWShowTornadoWatch.IsChecked = App.WW_ShowTornadoWtch > 0;
            miWWShowSvrTstmWarning.IsChecked = App.WW_ShowSvrTstmWarn > 0;
            miWWShowSvrTstmWatch.IsChecked = App.WW_ShowSvrTstmWtch > 0;
            miWWShowFlFloodWarning.IsChecked = App.WW_ShowFlFloodWarn > 0;

            miPollSparv.IsChecked = App.Winsond_PollData > 0;
            miSparvShowBalloon.IsChecked = App.Winsond_ShowBalloons > 0;
            miSparvShowTrail.IsChecked = App.Winsond_ShowTrails > 0;

            // When signed in, the sign-in item is hidden and the chat, tracking, settings, user
            // and sign-out items are shown.
            if (Client.Authenticated)
            {
                miALPACAS_SignIn.Visibility = Visibility.Collapsed;
                miALPACAS_ShowChat.Visibility = Visibility.Visible;
                miALPACAS_AssetTracking.Visibility = Visibility.Visible;
                miALPACAS_Settings.Visibility = Visibility.Visible;
                miALPACAS_User.Visibility = Visibility.Visible;
                miALPACAS_SignOut.Visibility = Visibility.Visible;

                miALPACAS_User.Header = "Signed in as: " + Client.Username;

                miALPACAS_ShowChat.IsEnabled = Client.CanChat && Client.ChatGroupNames.Count > 0;

                // Adds one dock item per visible surface. Its header and tag are the position
                // among the visible surfaces, from zero: with 3 visible surfaces the items are 0,
                // 1 and 2.
                miDockChat.Items.Clear();
                var renderers = RenderSurfaces.Where(x => x.control.IsVisible);
                for (int i = 0; i < renderers.Count(); i++)
                {
                    MenuItem item = new MenuItem();
                    item.Header = i.ToString();
                    item.Tag = i;
                    item.Click += DockChatInFrame_Click;
                    miDockChat.Items.Add(item);
                }

                // Docking is disabled while the chat window is already docked.
                if (chatWindow.isDocked)
                    miDockChat.IsEnabled = false;

                // TrackingGroupNames and TrackingGroupIDs are matched by index. Each item's Tag
                // carries the group ID that MiALPACASTracking_Click receives.
                miALPACAS_AssetTracking.IsEnabled = Client.CanTrack;
                if (Client.TrackingGroupNames.Count == 0)
                {
                    miALPACAS_AssetTracking.Items.Clear();
                    MenuItem item = new MenuItem();
                    item.Header = "no groups available";
                    item.IsEnabled = false;
                    miALPACAS_AssetTracking.Items.Add(item);
                }
                else
                {
                    miALPACAS_AssetTracking.Items.Clear();
                    for (int i = 0; i < Client.TrackingGroupNames.Count; i++)
                    {
                        MenuItem item = new MenuItem();
                        item.Header = Client.TrackingGroupNames[i];
                        item.Tag = Client.TrackingGroupIDs[i];
                        item.StaysOpenOnClick = true;
                        item.IsCheckable = true;
                        item.Click += MiALPACASTracking_Click;
                        // A group is shown checked when OperationsManager already has a tracker
                        // for its ID.
                        if (OperationsManager.ALPACASTrackers.ContainsKey(Client.TrackingGroupIDs[i]))
                            item.IsChecked = true;
                        miALPACAS_AssetTracking.Items.Add(item);
                    }
                }
            }
            else
            {
                // When signed out, sign-in, show-chat and settings are shown, and tracking, user
                // and sign-out are collapsed.
                miALPACAS_SignIn.Visibility = Visibility.Visible;
                miALPACAS_ShowChat.Visibility = Visibility.Visible;
                miALPACAS_AssetTracking.Visibility = Visibility.Collapsed;
                miALPACAS_Settings.Visibility = Visibility.Visible;
                miALPACAS_User.Visibility = Visibility.Collapsed;
                miALPACAS_SignOut.Visibility = Visibility.Collapsed;

                miALPACAS_ShowChat.IsEnabled = Client.CanChat && Client.ChatGroupNames.Count > 0;

                miDockChat.Items.Clear();
                var renderers = RenderSurfaces.Where(x => x.control.IsVisible);
                for (int i = 0; i < renderers.Count(); i++)
                {
                    MenuItem item = new MenuItem();
                    item.Header = i.ToString();
                    item.Tag = i;
                    item.Click += DockChatInFrame_Click;
                    miDockChat.Items.Add(item);
                }

                if (chatWindow.isDocked)
                    miDockChat.IsEnabled = false;
            }

            miALPACAS_Settings.IsEnabled = true;

            // The ALPACAS option checks are synced from settings in both signed-in and signed-out
            // states.
            miALPACAS_UseShortLabels.IsChecked = App.ALPACAS_UseShortLabels > 0;
            miALPACAS_AutoDownloadDeployments.IsChecked = App.ALPACAS_DownloadDeployment > 0;
            miALPACAS_AutoDownloadAnnotations.IsChecked = App.ALPACAS_DownloadAnnotation > 0;
            miALPACAS_PositionBreadCrumbs.IsChecked = App.ALPACAS_PositionBreadcrumbs > 0;
            miALPACAS_BlinkAssets.IsChecked = App.ALPACAS_BlinkTrackingAssets > 0;
        }

        /// <summary>
        /// Docks the chat into the surface index stored in the clicked item's Tag. It then saves
        /// DockChat = 1 and that frame index to the general settings.
        /// </summary>
        private void DockChatInFrame_Click(object sender, RoutedEventArgs e)
        {
            var item = sender as MenuItem;
            int surface = (int)item.Tag;
            DockChat(surface);

            App.DockChat = 1;
            App.DockChatFrame = surface;
            App.WriteGeneralSettings();
        }
    }
}
