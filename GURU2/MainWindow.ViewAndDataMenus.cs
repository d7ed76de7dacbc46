/*
 * Builds the View and Data dropdown menus of the main window each time their header labels are
 * released, rebuilding every dynamic submenu from the current viewport sets, saved views, data
 * series, bindings and mosaic groups. The viewport selectors are miniature grids made from the
 * "GridDefinition" template, with one cell per render surface in row-major order. Clicking a cell
 * toggles that surface between the selector's viewport set and the viewport it held when
 * SetPreviousDataViewports last ran. The partial class also docks the chat tabs into one render
 * surface's grid cell, and it resolves host and sensor names to numeric IDs before streaming
 * plots.
 */
using GURU2.Data;
using GURU2.Exports;
using GURU2.Operations;
using GURU2.Rendering;
using GURU2.Rendering.Viewports;
using GURU2.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using System.IO;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using Microsoft.VisualBasic;
using GURU.Core;

namespace GURU2
{
    public partial class MainWindow : Window, GURUApplication
    {
        /// <summary>
        /// Puts the chat tab control in the grid cell and span of render surface Frame and hides
        /// that surface. DockedChatFrame records the surface so UndockChat can make it visible
        /// again.
        /// </summary>
        private void DockChat(int Frame)
        {
            // Any existing dock is undone first so at most one surface is hidden at a time.
            // Without this, the earlier surface would stay hidden and its index would be
            // overwritten.
            if (chatWindow.isDocked) UndockChat();

            RenderSurface rs = RenderSurfaces[Frame];
            rs.control.Visibility = Visibility.Hidden;
            DockedChatFrame = Frame;

            DockedChatTabs = chatWindow.Dock();

            Grid.SetColumn(DockedChatTabs, rs.Col);
            Grid.SetColumnSpan(DockedChatTabs, rs.ColSpan);
            Grid.SetRow(DockedChatTabs, rs.Row);
            Grid.SetRowSpan(DockedChatTabs, rs.RowSpan);

            DataGrid.Children.Add(DockedChatTabs);
        }
        /// <summary>
        /// Reverses DockChat. It expects DockedChatFrame to hold a valid surface index. It sets the
        /// tabs' grid attached properties back to the single top-left cell, removes them from
        /// DataGrid, and hands them back to the chat window.
        /// </summary>
        private void UndockChat()
        {
            RenderSurface rs = RenderSurfaces[DockedChatFrame];
            rs.control.Visibility = Visibility.Visible;

            // The tab control to detach comes from another chatWindow.Dock() call, not from the
            // stored field.
            DockedChatTabs = chatWindow.Dock();
            Grid.SetColumn(DockedChatTabs, 0);
            Grid.SetColumnSpan(DockedChatTabs, 1);
            Grid.SetRow(DockedChatTabs, 0);
            Grid.SetRowSpan(DockedChatTabs, 1);
            DataGrid.Children.Remove(DockedChatTabs);
            // -1 marks that no surface currently holds the chat.
            DockedChatFrame = -1;

            chatWindow.Undock(DockedChatTabs);
            DockedChatTabs = null;

            // The dock setting is cleared to 0 and written to the general settings.
            App.DockChat = 0;
            App.WriteGeneralSettings();
        }

        private void MiALPACASTracking_Click(object sender, RoutedEventArgs e)
        {
            // Tag must hold a boxed long. Unboxing any other numeric type here throws
            // InvalidCastException.
            long track = (long)((MenuItem)sender).Tag;
            OperationsManager.ToggleALPACASTracker(track);
        }
        /// <summary>
        /// Opens the View context menu below the label. It then rebuilds four submenus in this
        /// order: viewport assignment selectors, save view, recall view and startup location.
        /// </summary>
        private void View_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            (sender as Label).ContextMenu.IsEnabled = true;
            (sender as Label).ContextMenu.PlacementTarget = sender as Label;
            (sender as Label).ContextMenu.Placement = PlacementMode.Bottom;
            (sender as Label).ContextMenu.IsOpen = true;
            // The viewport snapshot is taken before the selectors are built, so a click on an
            // already highlighted cell can revert to what the surface showed when the menu opened.
            SetPreviousDataViewports();

            AssignViewportsMenuItem.Items.Clear();
            // Each ViewportSet gets a submenu whose only child is a miniature selector grid. The
            // child's Tag carries the set, and SetupViewportSelector and the cell click handler
            // read it.
            foreach (ViewportSet vs in ViewportSet.AllSets)
            {
                MenuItem mi = new MenuItem();
                mi.Header = vs.ID.ToString();
                AssignViewportsMenuItem.Items.Add(mi);
                mi.Click += ViewportBind_Click;

                MenuItem tempMenuItem = new MenuItem();
                mi.Items.Add(tempMenuItem);
                tempMenuItem.Tag = vs;

                // StaysOpenOnClick keeps the selector open so several cells can be toggled in one
                // visit.
                tempMenuItem.StaysOpenOnClick = true;

                SetupViewportSelector(tempMenuItem);
                // The snapshot and grid are redrawn whenever the selector's visibility changes, so
                // it reflects assignments made since the menu was built.
                tempMenuItem.IsVisibleChanged += DataViewportSelector_IsVisibleChanged;
            }

            MenuItem save = SaveViewMenuItem;
            save.Items.Clear();
            // Entries are numbered from 1, so AllSets[0] appears as "Viewport 1".
            for (int i = 0; i < ViewportSet.AllSets.Count; i++)
            {
                MenuItem miViewport = new MenuItem();
                miViewport.Header = "Viewport " + (i + 1).ToString();
                miViewport.Tag = ViewportSet.AllSets[i];
                miViewport.PreviewMouseUp += SaveViewport_PreviewMouseUp;
                save.Items.Add(miViewport);
            }

            MenuItem recall = RecallViewMenuItem;
            recall.Items.Clear();
            // SavedSets is keyed by save name. Each name gets a submenu with one entry per current
            // viewport set. All entries under one name carry the same saved set in Tag, and only
            // the header text differs by position.
            List<KeyValuePair<string, ViewportSet>> SavedViews = ViewportSet.SavedSets.ToList();
            for(int svn = 0; svn < SavedViews.Count(); svn++)
            {
                MenuItem miSavedViewport = new MenuItem();
                string saveName = SavedViews[svn].Key;
                miSavedViewport.Header = saveName;
                recall.Items.Add(miSavedViewport);

                for (int i = 0; i < ViewportSet.AllSets.Count(); i++)
                {
                    MenuItem miViewport = new MenuItem();
                    miViewport.Header = "Viewport " + (i + 1).ToString();
                    miViewport.Tag = ViewportSet.SavedSets[saveName];
                    miViewport.Click += RecallSavedViewport_Click;
                    miSavedViewport.Items.Add(miViewport);
                }
            }
            // Recall is disabled when there are no saved views.
            if (recall.Items.Count == 0) recall.IsEnabled = false; else recall.IsEnabled = true;

            MenuItem sslm = SetStartupLocationMenuItem;
            sslm.Items.Clear();
            for (int i = 0; i < ViewportSet.AllSets.Count; i++)
            {
                MenuItem mi = new MenuItem();
                mi.Header = "Viewport " + (i + 1).ToString();
                mi.Tag = ViewportSet.AllSets[i];
                mi.PreviewMouseUp += SetStartupLocation_PreviewMouseUp;
                sslm.Items.Add(mi);
            }
        }

        /// <summary>
        /// Stores the viewport's geographic origin as the startup position and persists it.
        /// Origin.Y becomes the latitude, Origin.X the longitude, and MetersPerPixel is kept as the
        /// zoom.
        /// </summary>
        private void SetStartupLocation_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            ViewportSet vps = (sender as MenuItem).Tag as ViewportSet;
            App.StartupLatitude = vps.GeoVP.Origin.Y;
            App.StartupLongitude = vps.GeoVP.Origin.X;
            App.StartupMetersPerPixel = vps.GeoVP.MetersPerPixel;
            App.WriteGeneralSettings();
        }

        private void DataViewportSelector_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SetPreviousDataViewports();
            SetupViewportSelector(sender as MenuItem);
        }
        /// <summary>
        /// Copies each surface's current viewport into prevViewport. Only the first Rows*Columns
        /// surfaces, the ones in the grid layout, are covered.
        /// </summary>
        public void SetPreviousDataViewports()
        {
            for (int i = 0; i < Rows * Columns; i++)
            {
                RenderSurfaces[i].prevViewport = RenderSurfaces[i].viewport;
            }
        }
        private void ViewportBind_Click(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Draws the selector grid into mi. The width is fixed at 300 and the height keeps
        /// DataGrid's aspect ratio; for example, a 1200x800 DataGrid gives 300x200. The template's
        /// row and column definitions are shared out among Rows by Columns cells.
        /// </summary>
        private void SetupViewportSelector(MenuItem mi)
        {
            mi.Width = 300;
            // This relies on DataGrid having a non-zero ActualWidth, meaning it has been laid out.
            mi.Height = DataGrid.ActualHeight * (mi.Width / DataGrid.ActualWidth);

            ControlTemplate ct = (ControlTemplate)this.FindResource("GridDefinition");

            mi.Template = ct;
            mi.ApplyTemplate();
            Grid innerGrid = (Grid)mi.Template.FindName("LayoutGrid", mi);
            // Clearing first makes repeated calls on the same item safe; visibility changes and
            // cell clicks both call this again.
            innerGrid.Children.Clear();

            // Integer division gives the template rows and columns per cell. With 12 template
            // columns and 3 layout columns, pcols is 4 and cell c starts at column 4c. Any
            // remainder is left unused.
            int prows = innerGrid.RowDefinitions.Count() / Rows;
            int pcols = innerGrid.ColumnDefinitions.Count() / Columns;

            // A white background spans every template row and column, so the 1-pixel margins
            // around cells show white.
            Rectangle background = new Rectangle();
            background.Visibility = Visibility.Visible;
            background.Fill = Brushes.White;
            innerGrid.Children.Add(background);
            Grid.SetColumn(background, 0);
            Grid.SetColumnSpan(background, innerGrid.ColumnDefinitions.Count());
            Grid.SetRow(background, 0);
            Grid.SetRowSpan(background, innerGrid.RowDefinitions.Count());

            // counter walks RenderSurfaces in row-major order, so the surface at row r, column c
            // is index r*Columns+c.
            int counter = 0;
            for (int r = 0; r < Rows; r++)
            {
                for (int c = 0; c < Columns; c++)
                {
                    RenderSurface CurView = RenderSurfaces[counter];

                    Brush fillBrush = Brushes.LightGray;
                    // A cell is blue when its surface currently shows the set this selector
                    // belongs to, and light gray otherwise.
                    if (CurView.viewport.ID == (mi.Tag as ViewportSet).ID)
                    {
                        fillBrush = Brushes.DeepSkyBlue;
                    }

                    Rectangle viewRect = new Rectangle();
                    viewRect.Visibility = Visibility.Visible;
                    viewRect.Margin = new Thickness(1, 1, 1, 1);
                    
                    viewRect.StrokeThickness = 1;
                    viewRect.Stroke = Brushes.DarkGray;
                    viewRect.Fill = fillBrush;
                    // The rectangle's Tag holds its surface for ViewportRect_MouseLeftButtonUp.
                    viewRect.Tag = CurView;
                    
                    viewRect.MouseLeftButtonUp += ViewportRect_MouseLeftButtonUp;

                    Label viewLabel = new Label();
                    viewLabel.Content = CurView.viewport.ID.ToString();
                    viewLabel.HorizontalAlignment = HorizontalAlignment.Stretch;
                    viewLabel.VerticalAlignment = VerticalAlignment.Stretch;
                    viewLabel.HorizontalContentAlignment = HorizontalAlignment.Center;
                    viewLabel.VerticalContentAlignment = VerticalAlignment.Center;
                    // The label ignores hit testing so a click on the number reaches the rectangle
                    // beneath it.
                    viewLabel.IsHitTestVisible = false;

                    innerGrid.Children.Add(viewRect);
                    Grid.SetColumn(viewRect, c * pcols);
                    Grid.SetColumnSpan(viewRect, pcols);
                    Grid.SetRow(viewRect, r * prows);
                    Grid.SetRowSpan(viewRect, prows);

                    innerGrid.Children.Add(viewLabel);
                    Grid.SetColumn(viewLabel, c * pcols);
                    Grid.SetColumnSpan(viewLabel, pcols);
                    Grid.SetRow(viewLabel, r * prows);
                    Grid.SetRowSpan(viewLabel, prows);
                    counter++;
                }
            }
        }
        /// <summary>
        /// Finds the selector's viewport set by walking from the rectangle to its template Grid and
        /// then to the templated MenuItem. A surface showing another set is switched to this one. A
        /// surface already showing it reverts to its snapshot. Afterwards the surface is resized,
        /// the selector redrawn and all surfaces rerendered.
        /// </summary>
        private void ViewportRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Rectangle r = sender as Rectangle;
            Grid g = r.Parent as Grid;
            MenuItem mi = g.TemplatedParent as MenuItem;
            ViewportSet vp = mi.Tag as ViewportSet;
            RenderSurface rs = r.Tag as RenderSurface;
            if (rs.viewport.ID != vp.ID)
            {
                rs.viewport = vp;
            }
            else
            {
                // If the surface already showed this set when the snapshot was taken, prevViewport
                // equals the set, so this click leaves it unchanged.
                rs.viewport = rs.prevViewport;
            }
            UpdateRenderSurfaceSize(rs);
            SetupViewportSelector(mi);
            Renderer.RerenderAll();
        }

        /// <summary>
        /// Opens the Data context menu and rebuilds its dynamic parts: series entries, management
        /// submenu, binding selection, binding attachment and mosaic groups.
        /// </summary>
        private void Data_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            (sender as Label).ContextMenu.IsEnabled = true;
            (sender as Label).ContextMenu.PlacementTarget = (sender as Label);
            (sender as Label).ContextMenu.Placement = PlacementMode.Bottom;
            (sender as Label).ContextMenu.IsOpen = true;

            DataManager.UpdateBindingNames();

            PopulateLiveDataSources();

            while (DataMenu.Items.IndexOf(CreateDataSeriesMenuItem) > 0) DataMenu.Items.RemoveAt(0);

            // The loop above removed every item before CreateDataSeriesMenuItem. Series entries
            // are inserted from index 0 so the fixed items stay below them.
            int insertIndex = 0;
            List<DataSeries> ListOfDataSeries = DataManager.GetAllSeries();
            if (ListOfDataSeries.Count > 0)
            {
                foreach (DataSeries ds in ListOfDataSeries)
                {
                    MenuItem mi = new MenuItem();
                    mi.Header = ds.Name;
                    SetupDataSeriesManagementMenu(mi, ds);
                    DataMenu.Items.Insert(insertIndex++, mi);
                }
            }
            else
            {
                // When no series exist, a disabled placeholder takes the place of the series
                // entries.
                MenuItem m = new MenuItem();
                m.Header = "no active data series";
                m.IsEnabled = false;
                DataMenu.Items.Insert(insertIndex++, m);
            }

            // The separator also sits above CreateDataSeriesMenuItem, so the removal loop deletes
            // it on the next opening.
            DataMenu.Items.Insert(insertIndex++, new Separator());

            ManageDataSeriesMenuItem.Items.Clear();
            bool ManageDataItemContainsSeries = false;

            // The management submenu lists live, perusal and analysis series in that order. It is
            // enabled only if at least one of the three dictionaries is non-empty.
            List<DataSeries> LiveDataSeries = DataManager.LiveDataSeriesDict.Values.ToList();
            if (LiveDataSeries.Count > 0)
            {
                ManageDataItemContainsSeries = true;
                foreach (DataSeries ds in LiveDataSeries)
                {
                    MenuItem mi = new MenuItem();
                    SetupDataSeriesManagementMenu(mi, ds);
                    ManageDataSeriesMenuItem.Items.Add(mi);
                }
            }

            List<DataSeries> PerusalDataSeries = DataManager.PerusalDataSeriesDict.Values.ToList();
            if (PerusalDataSeries.Count > 0)
            {
                ManageDataItemContainsSeries = true;
                foreach (DataSeries ds in PerusalDataSeries)
                {
                    MenuItem mi = new MenuItem();
                    SetupDataSeriesManagementMenu(mi, ds);
                    ManageDataSeriesMenuItem.Items.Add(mi);
                }
            }

            List<DataSeries> AnalysisDataSeries = DataManager.AnalysisDataSeriesDict.Values.ToList();
            if (AnalysisDataSeries.Count > 0)
            {
                ManageDataItemContainsSeries = true;
                foreach (DataSeries ds in AnalysisDataSeries)
                {
                    MenuItem mi = new MenuItem();
                    SetupDataSeriesManagementMenu(mi, ds);
                    ManageDataSeriesMenuItem.Items.Add(mi);
                }
            }

            if (ManageDataItemContainsSeries) ManageDataSeriesMenuItem.IsEnabled = true; else ManageDataSeriesMenuItem.IsEnabled = false;

            SelectDataBindingMenuItem.Items.Clear();
            List<DataBinding> SelectableBindings = DataManager.GetBindings();
            if (SelectableBindings.Count > 0)
            {
                SelectDataBindingMenuItem.IsEnabled = true;
                foreach (DataBinding db in SelectableBindings)
                {
                    MenuItem mi = new MenuItem();
                    mi.Header = db.Name;
                    SelectDataBindingMenuItem.Items.Add(mi);
                    // The currently selected binding is checked by comparing names, not object
                    // identity.
                    if (DataManager.GetSelectedDataBinding() != null && db.Name == DataManager.GetSelectedDataBinding().Name) mi.IsChecked = true;
                    mi.Tag = db;
                    mi.Click += SelectDataBinding_Click;
                }
            }
            else
            {
                SelectDataBindingMenuItem.IsEnabled = false;
            }

            // The binding snapshot is taken before the binding selectors are built, matching the
            // order used for viewports.
            SetPreviousDataBindings();
            List<DataBinding> Bindings = new List<DataBinding>();
            // Attachable bindings are the bindings of every series from GetAllSeries, concatenated
            // in series order.
            foreach (DataSeries ds in ListOfDataSeries) Bindings = Bindings.Concat(ds.Bindings).ToList();
            AttachDataBindingMenuItem.Items.Clear();

            foreach (DataBinding binding in Bindings)
            {
                MenuItem mi = new MenuItem();
                mi.Header = binding.Name;
                AttachDataBindingMenuItem.Items.Add(mi);
                mi.Click += DataBindingAttach_Click;

                // As with viewports, each binding gets a submenu holding one selector item, with
                // the binding in its Tag.
                MenuItem tempMenuItem = new MenuItem();
                mi.Items.Add(tempMenuItem);
                tempMenuItem.Tag = binding;

                tempMenuItem.StaysOpenOnClick = true;

                SetupBindingSelector(tempMenuItem);
                tempMenuItem.IsVisibleChanged += DataBindingSelector_IsVisibleChanged;
            }

            BindMosaicMenuItem.Items.Clear();
            Dictionary<string, List<string>> ProdGroups = DataManager.MosaicOptions;
            foreach (KeyValuePair<string, List<string>> kvp in ProdGroups)
            {
                // Groups with fewer than two products are skipped, because
                // CreateMosaicOption_Click needs more than one series.
                if (kvp.Value.Count < 2) continue;
                MenuItem mosaic = new MenuItem();
                mosaic.Header = kvp.Key;
                List<MenuItem> products = new List<MenuItem>();

                foreach (string product in kvp.Value)
                {
                    MenuItem options = new MenuItem();
                    options.Header = product;
                    options.IsCheckable = true;
                    // Products are checkable and keep the menu open, so several can be ticked
                    // before choosing Create Mosaic.
                    options.StaysOpenOnClick = true;
                    options.Tag = product;

                    products.Add(options);
                    mosaic.Items.Add(options);
                }

                mosaic.Items.Add(new Separator());
                MenuItem create = new MenuItem();
                create.Header = "Create Mosaic";
                create.Click += CreateMosaicOption_Click;
                // The Create item's Tag holds the product checkboxes so the click handler can read
                // which are checked.
                create.Tag = products;
                mosaic.Items.Add(create);

                BindMosaicMenuItem.Items.Add(mosaic);
            }

            // With no eligible groups, the submenu gets a lone separator and is disabled.
            if (BindMosaicMenuItem.Items.Count == 0)
            {
                BindMosaicMenuItem.Items.Add(new Separator());                
                BindMosaicMenuItem.IsEnabled = false;
            }
            else
            {
                BindMosaicMenuItem.IsEnabled = true;
            }
        }

        /// <summary>
        /// Resolves each checked product name to a series from GetAllSeries. A mosaic is created
        /// only when more than one series is selected, every name resolved, and all share one Tag.
        /// For example, three checked series tagged X, X and Y create nothing.
        /// </summary>
        private void CreateMosaicOption_Click(object sender, RoutedEventArgs e)
        {
            var selected = (sender as MenuItem).Tag as List<MenuItem>;

            List<DataSeries> source = DataManager.GetAllSeries();
            List<DataSeries> series = new List<DataSeries>();
            foreach(MenuItem mi in selected)
            {
                if (mi.IsChecked)
                {
                    series.Add(DataManager.GetDataseriesByShortname(mi.Tag as string, source));
                }                
            }

            // && short-circuits, so the null count runs before any x.Tag is read.
            if (series.Count > 1 && series.Where(x => x == null).Count() == 0 && series.Select(x => x.Tag).Distinct().Count() == 1)
            {
                MosaicBinding msb = MosaicBinding.Create(series);
            }
        }

        private void SelectDataBinding_Click(object sender, RoutedEventArgs e)
        {
            DataManager.SetSelectedDataBinding((sender as MenuItem).Tag as DataBinding);
        }
        private void DataBindingSelector_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SetPreviousDataBindings();
            SetupBindingSelector(sender as MenuItem);
        }

        /// <summary>
        /// Fills a series submenu with its actions. Add Binding and Show in all Frames are always
        /// present. Create Volumes appears unless the Tag is "NEXRAD-L2". Live series add archive,
        /// loading-limit and streaming entries. Series held in the analysis dictionary add Clear
        /// Data.
        /// </summary>
        private void SetupDataSeriesManagementMenu(MenuItem mi, DataSeries ds)
        {
            mi.Header = ds.Name;

            MenuItem miSelectNewBinding = new MenuItem();
            miSelectNewBinding.Header = "Add Binding";
            miSelectNewBinding.Tag = ds;
            miSelectNewBinding.Click += AddBinding_Click;
            mi.Items.Add(miSelectNewBinding);

            MenuItem miSelectAllFrames = new MenuItem();
            miSelectAllFrames.Header = "Show in all Frames";
            miSelectAllFrames.Tag = ds;
            miSelectAllFrames.Click += ShowInAllFrames_Click;
            mi.Items.Add(miSelectAllFrames);
            
            if(ds.Tag != "NEXRAD-L2")
            {
                MenuItem miCreateVolumes = new MenuItem();
                miCreateVolumes.Header = "Create Volumes";
                miCreateVolumes.Tag = ds;
                miCreateVolumes.Click += CreateVolumes_Click;
                // Create Volumes stays visible but disabled when CanCreateVolumes returns false.
                if (ds.CanCreateVolumes()) miCreateVolumes.IsEnabled = true; else miCreateVolumes.IsEnabled = false;
                mi.Items.Add(miCreateVolumes);
            }

            if (ds.Type == DataSeriesType.Live)
            {
                LiveDataSeries lds = ds as LiveDataSeries;

                MenuItem miArchive = new MenuItem();
                miArchive.Header = "Get Archive";
                miArchive.Tag = lds;
                miArchive.Click += RunArchiver_Click;
                // Get Archive is disabled while the series' poller reports an active archiver.
                if (!lds.Poller.ArchiverActive) miArchive.IsEnabled = true; else miArchive.IsEnabled = false;
                mi.Items.Add(miArchive);

                // The loading-limit toggle appears only when nmp is set, and its check mark
                // mirrors DiscardAboveBase.
                if (lds.nmp != null)
                {
                    MenuItem miLoadingLimit = new MenuItem();
                    miLoadingLimit.Header = "Ignore >0.5";
                    miLoadingLimit.Tag = ds;
                    miLoadingLimit.Click += LoadingLimit_Click;
                    miLoadingLimit.IsCheckable = true;
                    miLoadingLimit.IsChecked = lds.nmp.DiscardAboveBase;
                    mi.Items.Add(miLoadingLimit);
                }

                // Each candidate is an object array: [0] is the index into
                // StreamingTargetManager.Hosts and the PlottingListeners key, [1] is the sensor ID
                // passed to StreamPlots, and [2] is the display name.
                List<object[]> TargetCandidates = StreamingTargetManager.GetTargetCandidates(ds.SensorName);

                foreach (object[] StreamTarget in TargetCandidates)
                {
                    bool StreamActive = lds.PlottingListeners.ContainsKey((int)StreamTarget[0]);
                    // Substring(7) drops the first seven characters of the host string, so the
                    // string must be at least that long.
                    string Host = StreamingTargetManager.Hosts[(int)StreamTarget[0]].Substring(7);

                    MenuItem miStream = new MenuItem();

                    // The header shows "Stop streaming" when a listener already exists for this
                    // host index, and offers to start streaming otherwise.
                    if (!StreamActive) miStream.Header = "Stream to '" + StreamTarget[2]?.ToString() + "' on " + Host;
                    else miStream.Header = "Stop streaming to " + Host;

                    // The Tag packs the series, host index and sensor ID in the order Stream_Click
                    // unpacks them.
                    miStream.Tag = new object[] { lds, StreamTarget[0], StreamTarget[1] };
                    miStream.Click += Stream_Click;

                    mi.Items.Add(miStream);
                }
            }

            if(DataManager.AnalysisDataSeriesDict.Values.Contains(ds))
            {
                MenuItem miClear = new MenuItem();
                miClear.Header = "Clear Data";
                miClear.Tag = ds;
                miClear.Click += ClearSeries_Click;
                mi.Items.Add(miClear);
            }
        }

        /// <summary>
        /// Removes datasets one at a time from index 0 until none remain, which relies on
        /// RemoveDataset shrinking Datasets. For analysis series it also empties the ingestor's
        /// LoadedFiles list, so the ingestor no longer lists those files as loaded.
        /// </summary>
        private void ClearSeries_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            if(mi != null)
            {
                DataSeries ds = mi.Tag as DataSeries;
                while(ds != null && ds.Datasets.Count > 0)
                {
                    ds.RemoveDataset(ds.Datasets[0]);
                }

                AnalysisDataSeries ads = ds as AnalysisDataSeries;
                if (ads != null) ads.Ingestor.LoadedFiles.Clear();
            }
        }

        /// <summary>
        /// Creates another binding on the series. The series must already have at least one
        /// binding. If the first binding has a selected dataset, the new binding selects by that
        /// dataset's start time.
        /// </summary>
        private void AddBinding_Click(object sender, RoutedEventArgs e)
        {
            DataSeries ds = (sender as MenuItem).Tag as DataSeries;
            DataBinding db = new DataBinding(ds);
            Dataset d = ds.Bindings[0].GetSelectedDataset();
            if(d != null) db.SelectByTime(d.GetStartTime(), false);
        }

        /// <summary>
        /// Makes the series' first binding the selected one and attaches it to every visible
        /// surface. Its products are then assigned round-robin over all surfaces, hidden ones
        /// included; with products A, B, C and four surfaces, they get A, B, C, A. Any exception is
        /// caught and ignored, leaving earlier steps applied.
        /// </summary>
        private void ShowInAllFrames_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem mi = sender as MenuItem;
                DataSeries ds = mi.Tag as DataSeries;
                DataBinding db = ds.Bindings[0];
                DataManager.SetSelectedDataBinding(db);

                foreach (RenderSurface rs in RenderSurfaces)
                {
                    if(rs.control.IsVisible) rs.SetDataBinding(db);
                }
                DatasetLayerGroup dlg = db.GetSelectedDatasetLayerGroup();
                int iter = 0;
                List<string> Prods = dlg.GetAllProducts();

                if (dlg != null && Prods.Count > 0)
                {
                    foreach (RenderSurface rs in RenderSurfaces)
                    {
                        rs.SelectProduct(Prods[iter++]);
                        if (iter == Prods.Count) iter = 0;
                    }
                }
            }
            catch
            {

            }            
        }

        private void LoadingLimit_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            LiveDataSeries ds = mi.Tag as LiveDataSeries;
            // Tag was set to the series itself, and this item is built only for live series with
            // nmp set, so the cast and nmp access match.
            ds.nmp.DiscardAboveBase = !ds.nmp.DiscardAboveBase;
        }

        private void Stream_Click(object sender, RoutedEventArgs e)
        {
            object[] ll = (sender as MenuItem).Tag as object[];

            LiveDataSeries lds = ll[0] as LiveDataSeries;
            int Host = (int)ll[1];
            int Sensor = (int)ll[2];

            StreamPlots(lds, Host, Sensor);
        }


        /// <summary>
        /// Reads the plotter source, sensor and host from settings. It creates a live series for
        /// the sensor, assigns it to unassigned frames, and selects its first binding. It then
        /// starts streaming by resolving the host and sensor names.
        /// </summary>
        private void StartAutoPlotting()
        {
            string Source = App.PlotterDataSource;
            string SensorName = App.PlotterSensor;
            string Host = App.PlotterHost;
            
            string CurSensor = SensorName;
            List<LiveDataSeries> newill = new List<LiveDataSeries>();
            LiveDataSeries ds = DataManager.CreateGURULiveDataSeries(CurSensor, this) as LiveDataSeries;
            ds.OverrideSensorName = CurSensor;
            newill.Add(ds);

            DataManager.AssignUnassignedFrames(newill);
            DataManager.SetSelectedDataBinding(ds.Bindings[0]);

            StreamPlots(ds, Host, SensorName);
        }

        /// <summary>
        /// Resolves names to IDs. The host matches by case-insensitive substring, and the first
        /// match in Hosts wins. The sensor must equal one of that host's sensor names ignoring case
        /// and is then mapped to its ID. If either lookup fails, the method returns without
        /// streaming.
        /// </summary>
        private void StreamPlots(LiveDataSeries lds, string Host, string Sensor)
        {
            int HostID = -1;
            List<string> HostCands = StreamingTargetManager.Hosts.Where(x => x.ToLower().Contains(Host.ToLower())).ToList();
            if (HostCands.Count == 0) return;
            // IndexOf returns the first position of that string, so duplicate host entries resolve
            // to the earliest one.
            HostID = StreamingTargetManager.Hosts.IndexOf(HostCands[0]);

            int SensorID = -1;
            List<string> SensorCands = StreamingTargetManager.HostSensorsByID[HostID].Values.Where(x => x.ToLower() == Sensor.ToLower()).ToList();
            if (SensorCands.Count() == 0) return;
            SensorID = StreamingTargetManager.HostSensorIDsByName[HostID][SensorCands[0]];

            StreamPlots(lds, HostID, SensorID);
        }
    }
}
