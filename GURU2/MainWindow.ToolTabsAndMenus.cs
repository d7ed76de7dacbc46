/*
 * Main-window event handlers that connect menus, tool tabs, combo boxes and text fields to static
 * tool singletons, DataManager bindings, App settings and the renderer. Choosing a tool moves that
 * tool's tab pages into ToolTabs, and later tab switches are reported back to Tool.SelectedTool.
 * The binding combo boxes are rebuilt on mouse-down with their SelectionChanged handler detached;
 * a later user selection passes the chosen DataBinding to the tool. Live-data menu items create a
 * polling series the first time, remember its name in PollingDOWs or PollingSMN, and stop or
 * restart it on later clicks. Export handlers stop looping, store the DataGrid's pixel size in
 * DGWidth and DGHeight, then call the export routine.
 */
using GURU.Core;
using GURU2.Data;
using GURU2.DirectX;
using GURU2.GIS;
using GURU2.Operations;
using GURU2.Rendering;
using GURU2.Tools;
using GURU2.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace GURU2
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, GURUApplication
    {
        private void SelectTool(Tool t)
        {
            // The static selection is set before the tab items change, so any SelectionChanged
            // raised while clearing or refilling ToolTabs reaches the new tool. A null tool leaves
            // the strip empty and calls no OnSelect.
            Tool.SelectedTool = t;
            ToolTabs.Items.Clear();
            if (t != null)
            {
                foreach (TabItem ti in Tool.SelectedTool.TabPages)
                {
                    // Each page is forced visible, whatever visibility it had before, as it is
                    // added to the shared tab strip.
                    ti.Visibility = System.Windows.Visibility.Visible;
                    ToolTabs.Items.Add(ti);
                }

                // SelectedTab of -1 means the tool has no remembered tab, so the first page is
                // shown.
                if (Tool.SelectedTool.SelectedTab != -1)
                    ToolTabs.SelectedIndex = Tool.SelectedTool.SelectedTab;
                else
                    ToolTabs.SelectedIndex = 0;

                // OnSelect runs only after the tool's pages are in place and one is selected.
                t.OnSelect();
            }


        }

        private void ToolTabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is null while the strip is being cleared, so nothing is forwarded then.
            if (Tool.SelectedTool != null && ToolTabs.SelectedItem != null)
            {
                // Only TabItems are added in SelectTool, so the cast holds; the Tag is passed only
                // if it is a string, otherwise null.
                Tool.SelectedTool.OnChangeTab(ToolTabs.SelectedIndex, (ToolTabs.SelectedItem as TabItem).Tag as string);
            }
        }


        private void GeneralSettings_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // ShowDialog blocks until the settings window closes, so ApplySettings reads the
            // values the user has just saved.
            configWindow.ShowDialog();
            ApplySettings();
        }

        private void ApplySettings()
        {
            // Each App flag is an integer where any value above zero means on.
            if (App.IQTabsVisible > 0) tabIQ.Visibility = System.Windows.Visibility.Visible; else tabIQ.Visibility = System.Windows.Visibility.Collapsed;
            if (App.NMEATabVisible > 0) tabHeading.Visibility = System.Windows.Visibility.Visible; else tabHeading.Visibility = System.Windows.Visibility.Collapsed;
            if (App.GPSTabVisible > 0) tabGPS.Visibility = System.Windows.Visibility.Visible; else tabGPS.Visibility = System.Windows.Visibility.Collapsed;

            if (App.GPS_Enable > 0) LocalGNSS.Begin(); else LocalGNSS.End();
            // With autoconnect on, the manual button is disabled and UserConnect is forced true.
            // Example: GPS_Autoconnect = 1 gives a disabled button labelled "Disconnect"; 0 gives
            // an enabled button whose label follows UserConnect, now false, so "Connect".
            btnConnectGPS.IsEnabled = App.GPS_Autoconnect == 0;
            LocalGNSS.UserConnect = App.GPS_Autoconnect > 0;

            btnConnectGPS.Content = LocalGNSS.UserConnect ? "Disconnect" : "Connect";

            // Four row heights in pixels (28, 28, 22) plus one star row that takes the remaining
            // space; only the row order differs between the two layouts.
            RowDefinition ndt = new RowDefinition();
            ndt.Height = new GridLength(28);
            RowDefinition ndb = new RowDefinition();
            ndb.Height = new GridLength(28);
            RowDefinition ndb2 = new RowDefinition();
            ndb2.Height = new GridLength(22);
            RowDefinition ndm = new RowDefinition();
            ndm.Height = new GridLength(1, GridUnitType.Star);

            // The top layout is checked first, so it wins if both flags are set; if neither is set
            // the grid rows stay as they were.
            if (App.Layout_LooperPositionTop > 0)
            {
                LayoutGrid.RowDefinitions.Clear();
                LayoutGrid.RowDefinitions.Add(ndt);
                LayoutGrid.RowDefinitions.Add(ndb);
                LayoutGrid.RowDefinitions.Add(ndm);
                LayoutGrid.RowDefinitions.Add(ndb2);

                // Top layout: the looper bar sits in row 1 below row 0, and the tabs and data
                // views share the star row 2.
                Grid.SetRow(TabGrid, 2);
                Grid.SetRowSpan(TabGrid, 1);
                TabGrid.Margin = new Thickness(0, 0, 0, 0);
                Grid.SetRow(LooperGrid, 1);

                Grid.SetRow(DataGrid, 2);
                Grid.SetRow(UserLayoutGrid, 2);
                Grid.SetRow(SolarToolGrid, 2);
            }
            else if (App.Layout_LooperPositionBottom > 0)
            {
                LayoutGrid.RowDefinitions.Clear();
                LayoutGrid.RowDefinitions.Add(ndt);
                LayoutGrid.RowDefinitions.Add(ndm);
                LayoutGrid.RowDefinitions.Add(ndb);
                LayoutGrid.RowDefinitions.Add(ndb2);

                // Bottom layout: content moves up to star row 1, the looper goes to row 2, and
                // TabGrid spans both rows with a 20-pixel top margin.
                Grid.SetRow(TabGrid, 1);
                Grid.SetRowSpan(TabGrid, 2);
                TabGrid.Margin = new Thickness(0, 20, 0, 0);
                Grid.SetRow(LooperGrid, 2);

                Grid.SetRow(DataGrid, 1);
                Grid.SetRow(UserLayoutGrid, 1);
                Grid.SetRow(SolarToolGrid, 1);
            }
        }

        private void ColorPaletteSettings_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // A new palette window is built for each click and shown modally.
            PaletteWindow pw = new PaletteWindow();
            pw.ShowDialog();
        }

        private void AppDataMenuItem_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Process.Start on a folder path opens it through the shell, which shows the folder
            // named by the "Root" key.
            Process.Start(ApplicationData.Folders["Root"]);
        }

        private void ExitMenu_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens the sender Label's context menu just below the label on mouse-up, in place of a
        /// right-click; the sender must be a Label with a ContextMenu.
        /// </summary>
        private void Tools_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            (sender as Label).ContextMenu.IsEnabled = true;
            (sender as Label).ContextMenu.PlacementTarget = (sender as Label);
            (sender as Label).ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            (sender as Label).ContextMenu.IsOpen = true;
        }

        private void cbBoundingBoxes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // IgnoreCBChange lets the tool refill the combo box without this handler acting on the
            // resulting selection changes.
            BoundsTool t = BoundsTool.Get() as BoundsTool;
            if (t.IgnoreCBChange)
                return;

            // Entry 0 is not a stored box, and -1 means nothing is selected; both clear the
            // selection and put the tool into Creating state.
            if (cbBoundingBoxes.SelectedIndex == 0 || cbBoundingBoxes.SelectedIndex == -1)
            {
                t.SelectBoundingBox(-1);
                t.SetState(BoundsToolState.Creating);
            }
            else
            {
                // Box indices are one less than combo indices because entry 0 comes first.
                // Example: combo index 3 selects box 2 and sets state None.
                t.SelectBoundingBox(cbBoundingBoxes.SelectedIndex - 1);
                t.SetState(BoundsToolState.None);
            }

            // Redraws every view so the change in selected box or tool state shows at once.
            Renderer.RerenderAll();
        }

        private void txtBoundingBoxName_TextChanged(object sender, TextChangedEventArgs e)
        {
            BoundsTool t = BoundsTool.Get() as BoundsTool;
            // Runs on every keystroke, so the name is updated character by character.
            t.UpdateBoundingBoxName(txtBoundingBoxName.Text);
        }

        private void BoundingBoxParameters_TextChanged(object sender, TextChangedEventArgs e)
        {
            BoundsTool t = BoundsTool.Get() as BoundsTool;
            // The tool reads the parameter fields itself; this handler only tells it that one of
            // them changed.
            t.UpdateBoundingBoxFromText();
        }

        private void cbGriddingDB_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Refills the list each time the combo box is pressed, so it shows the bindings that
            // exist at that moment.
            GriddingTool t = GriddingTool.Get() as GriddingTool;
            List<DataBinding> bindings = DataManager.GetBindings();
            // Detached while clearing and refilling so that those changes do not send a binding,
            // or null, to the tool.
            cbGriddingDB.SelectionChanged -= cbGriddingDB_SelectionChanged;
            int selected = -1;
            cbGriddingDB.Items.Clear();
            DataBinding selectedBinding = t.GetSelectedDataBinding();

            foreach (DataBinding d in bindings)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = d.Name;
                int i = cbGriddingDB.Items.Add(item);
                item.Tag = d;
                // Matched by reference to the tool's current binding. Example: bindings [A, B, C]
                // with B current gives index 1; if the current binding is no longer listed, the
                // index stays -1 and nothing is selected.
                if (d == selectedBinding)
                    selected = i;
            }

            cbGriddingDB.SelectedIndex = selected;
            // Reattached only after the list is rebuilt, so only the user's later choice reaches
            // the tool.
            cbGriddingDB.SelectionChanged += cbGriddingDB_SelectionChanged;
        }

        private void cbGriddingDB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GriddingTool t = GriddingTool.Get() as GriddingTool;
            ComboBox cb = sender as ComboBox;
            try
            {
                // With no selected item, i is null and reading i.Tag throws; the catch then clears
                // the tool's binding.
                ComboBoxItem i = (cb.SelectedItem as ComboBoxItem);
                t.SetDataBinding(i.Tag as DataBinding);
            }
            catch
            {
                t.SetDataBinding(null);
            }
        }

        private void CoprocessorMenuItem_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Toggles the coprocessor window; Activate brings it to the front when shown.
            if (winCoprocessor.IsVisible)
                winCoprocessor.Hide();
            else
            {
                winCoprocessor.Show();
                winCoprocessor.Activate();
            }
        }


        private void ConsoleMenuItem_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Along with the window, the menu check mark and the ShowConsole setting (0 or 1) are
            // updated together and then written out, so the console state is restored on next
            // start.
            if (winConsole.IsVisible)
            {
                winConsole.Hide();
                ConsoleMenuItem.IsChecked = false;
                App.ShowConsole = 0;
            }
            else
            {
                winConsole.Show();
                winConsole.Activate();
                ConsoleMenuItem.IsChecked = true;
                App.ShowConsole = 1;
            }

            App.WriteGeneralSettings();
        }

        private void GriddingParameters_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Does nothing until Rendered is set, so text changes made before then never reach the
            // gridding tool.
            if (!Rendered)
                return;

            GriddingTool t = GriddingTool.Get() as GriddingTool;

            // Every field is parsed again on each change, each in its own try, so one bad field
            // falls back to its default without touching the others. Example: an empty or "abc"
            // cell size gives 100.
            try
            {
                // Invariant culture makes "." the decimal mark on any system, and thousands
                // separators are accepted: "1.5" reads as 1.5, but "1,5" reads as 15.
                t.CellSize = Convert.ToDouble(txtGriddingCellSize.Text, CultureInfo.InvariantCulture);
            }
            catch
            {
                t.CellSize = 100;
            }

            try
            {
                // Integer fields are parsed without a culture argument, so the current culture
                // applies; a decimal such as "2.5" fails and falls back to 1.
                t.ZLayers = Convert.ToInt32(txtGriddingLayerCount.Text);
            }
            catch
            {
                t.ZLayers = 1;
            }

            try
            {
                t.ZLayerSpacing = Convert.ToDouble(txtGriddingLayerSpacing.Text, CultureInfo.InvariantCulture);
            }
            catch
            {
                t.ZLayerSpacing = 100;
            }

            try
            {
                t.Coarseness = Convert.ToDouble(txtGriddingCoarseness.Text, CultureInfo.InvariantCulture);
            }
            catch
            {
                t.Coarseness = 250;
            }

            try
            {
                t.SmoothingParameter = Convert.ToDouble(txtGriddingSmoothingParameter.Text, CultureInfo.InvariantCulture);
            }
            catch
            {
                t.SmoothingParameter = 1.33;
            }

            try
            {
                t.ConvergenceParameter = Convert.ToDouble(txtGriddingConvergenceParameter.Text, CultureInfo.InvariantCulture);
            }
            catch
            {
                t.ConvergenceParameter = 0.3;
            }

            try
            {
                // A blank or non-integer pass count falls back to 2.
                t.Passes = Convert.ToInt32(txtGriddingPasses.Text);
            }
            catch
            {
                t.Passes = 2;
            }

            try
            {
                t.CutoffRadius = Convert.ToDouble(txtGriddingCutoffRadius.Text, CultureInfo.InvariantCulture);
            }
            catch
            {
                t.CutoffRadius = 1000;
            }

            try
            {
                t.LowestLayer = Convert.ToDouble(txtGriddingLowestLayer.Text, CultureInfo.InvariantCulture);
            }
            catch
            {
                t.LowestLayer = 0;
            }

            try
            {
                t.MotionU = Convert.ToDouble(txtGriddingU.Text, CultureInfo.InvariantCulture);
            }
            catch
            {
                t.MotionU = 0;
            }

            try
            {
                t.MotionV = Convert.ToDouble(txtGriddingV.Text, CultureInfo.InvariantCulture);
            }
            catch
            {
                t.MotionV = 0;
            }

            try
            {
                // The velocity product is taken as raw text with no parsing.
                t.VelocityProduct = txtGriddingVelocity.Text;
            }
            catch
            {
            }
        }

        private void ckbGriddingMotionCorrection_CheckChanged(object sender, RoutedEventArgs e)
        {
            GriddingTool t = GriddingTool.Get() as GriddingTool;
        }

        private void cbGriddingBoundingBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Empty when nothing is selected; a Tag that is not a BoundingBox also ends up as
            // null.
            GriddingTool t = GriddingTool.Get() as GriddingTool;
            ComboBoxItem i = (sender as ComboBox).SelectedItem as ComboBoxItem;
            if (i != null)
            {
                t.SelectedBoundingBox = i.Tag as BoundingBox;
            }
            else
            {
                t.SelectedBoundingBox = null;
            }
        }

        private void btnExecuteGridding_Click(object sender, RoutedEventArgs e)
        {
            GriddingTool t = GriddingTool.Get() as GriddingTool;
            // Launch uses the binding, bounding box and parameters already pushed into the tool by
            // the handlers above.
            t.Launch();
        }

        private void FleetPositions_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // During PreviewMouseUp the item's own click handling has not yet run, so IsChecked
            // still holds the state from before this click.
            MenuItem mi = sender as MenuItem;
            // Unchecked before the click means the user is turning tracking on.
            if (!mi.IsChecked)
                VehicleTracker.Begin();
            else
                VehicleTracker.End();
        }

        private void SetupDeploymentMenuItem_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Shown modally; the handler returns only when the deployment window closes.
            winDeployment.ShowDialog();
        }

        private void DeploymentOverlay_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            // The Tag string selects which overlay to toggle; an unknown tag changes nothing, but
            // settings are still written and views redrawn.
            string tag = mi.Tag as string;
            switch (tag)
            {
                case "radars":
                    // Negating the state from before the click gives the new state; the flag is
                    // stored as 0 or 1 through Convert.ToInt32.
                    Deployment.RenderRadars = !mi.IsChecked;
                    App.Deployment_ShowRadars = Convert.ToInt32(Deployment.RenderRadars);
                    break;
                case "duals":
                    Deployment.RenderDuals = !mi.IsChecked;
                    App.Deployment_ShowDualLobes = Convert.ToInt32(Deployment.RenderDuals);
                    break;
                case "mesonets":
                    Deployment.RenderMesonetVehicles = !mi.IsChecked;
                    App.Deployment_ShowMesonets = Convert.ToInt32(Deployment.RenderMesonetVehicles);
                    break;
                case "transects":
                    // Transects change only the render flag; no App setting is written for them.
                    Deployment.RenderTransects = !mi.IsChecked;
                    break;
                case "nonmesonets":
                    Deployment.RenderNonmesonetVehicles = !mi.IsChecked;
                    App.Deployment_ShowNonmesonets = Convert.ToInt32(Deployment.RenderNonmesonetVehicles);
                    break;
                case "pods":
                    Deployment.RenderDeployableMesonet = !mi.IsChecked;
                    App.Deployment_ShowDeployableMesonet = Convert.ToInt32(Deployment.RenderDeployableMesonet);
                    break;
            }

            // Settings are written after each toggle so overlay choices persist, then every view
            // is redrawn.
            App.WriteGeneralSettings();
            Renderer.RerenderAll();
        }

        private void LiveDOWData_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            // The menu header text is the sensor name and the Tag holds its folder under
            // "/upload/".
            string name = mi.Header as string;

            string bindingName = name + " / Live";
            string downloadfolder = mi.Tag as string;

            // Create live data series for DOW data
            if (!PollingDOWs.Contains(name))
            {
                string sensorName = name;
                var live = DataManager.CreateRELAMPAGOLiveDataSeries(sensorName, "/upload/" + downloadfolder + "/");
                live.BeginPolling();

                PollingDOWs.Add(name);
            }
            else
            {
                // Later clicks look the series up by short name in the live-series dictionary.
                LiveDataSeries live = DataManager.GetDataseriesByShortname(name, DataManager.LiveDataSeriesDict) as LiveDataSeries;
                // Checked before this click means the user is turning it off, so polling stops;
                // otherwise it restarts.
                if (mi.IsChecked)
                {
                    live.Poller.End();
                }
                else
                {
                    live.BeginPolling();
                }
            }
        }

        private void LiveCSUData_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            string name = mi.Header as string;

            string bindingName = name + " / Live";
            string downloadfolder = mi.Tag as string;
            // The %UTC_DATE% token is left in the path unchanged here.
            string path = "/download/relampago/cfradial/" + downloadfolder + "/%UTC_DATE%/";

            // Create live data series for CSU data
            if (!PollingSMN.Contains(name))
            {
                var live = DataManager.CreateRELAMPAGOLiveDataSeries(name, path);
                // The " (C)" suffix is added to the shown sensor name only; the series is still
                // looked up by the plain name.
                live.OverrideSensorName = name + " (C)";
                live.BeginPolling();

                PollingSMN.Add(name);
            }
            else
            {
                LiveDataSeries live = DataManager.GetDataseriesByShortname(name, DataManager.LiveDataSeriesDict) as LiveDataSeries;
                if (mi.IsChecked)
                {
                    live.Poller.End();
                }
                else
                {
                    live.BeginPolling();
                }
            }
        }

        private void LiveSMNData_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            // A WPF menu header shows "__" as a single underscore, so the raw header text is
            // reduced to the name as displayed.
            string name = (mi.Header as string).Replace("__", "_");

            string bindingName = name + " / Live";
            string downloadfolder = mi.Tag as string;
            string path = "/download/relampago/cfradial/" + downloadfolder + "/";

            // The name suffix chooses the range subfolder. Example: header "X__SR" becomes "X_SR",
            // giving ".../cfradial/<tag>/short_range/%UTC_DATE%/"; a name without either suffix
            // adds no subfolder.
            if (name.EndsWith("_SR"))
                path += "short_range/";
            else if (name.EndsWith("_LR"))
                path += "long_range/";

            path += "%UTC_DATE%/";

            // Create live data series for SMN data
            if (!PollingSMN.Contains(name))
            {
                var live = DataManager.CreateRELAMPAGOLiveDataSeries(name, path);
                live.OverrideSensorName = name + " (C)";
                live.BeginPolling();

                PollingSMN.Add(name);
            }
            else
            {
                LiveDataSeries live = DataManager.GetDataseriesByShortname(name, DataManager.LiveDataSeriesDict) as LiveDataSeries;
                if (mi.IsChecked)
                {
                    live.Poller.End();
                }
                else
                {
                    live.BeginPolling();
                }
            }
        }

        private void LiveMosaicSMNData_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            string name = (mi.Header as string).Replace("__", "_");

            string bindingName = name + " / Live";
            string downloadfolder = mi.Tag as string;
            // Mosaic items read from the "mdv/radar" tree instead of "cfradial", with no range
            // subfolder.
            string path = "/download/relampago/mdv/radar/" + downloadfolder + "/%UTC_DATE%/";

            // Create live data series for SMN data
            if (!PollingSMN.Contains(name))
            {
                var live = DataManager.CreateRELAMPAGOLiveDataSeries(name, path);
                live.OverrideSensorName = name + " (C)";
                live.BeginPolling();

                PollingSMN.Add(name);
            }
            else
            {
                LiveDataSeries live = DataManager.GetDataseriesByShortname(name, DataManager.LiveDataSeriesDict) as LiveDataSeries;
                if (mi.IsChecked)
                {
                    live.Poller.End();
                }
                else
                {
                    live.BeginPolling();
                }
            }
        }

        private void btnJumpBgn_Click(object sender, RoutedEventArgs e)
        {
            // Each looper button acts on the currently selected binding and does nothing when none
            // is selected.
            DataBinding bind = DataManager.GetSelectedDataBinding();
            if (bind != null)
            {
                bind.SelectFirstByLevel();
            }
        }

        private void btnStepPrv_Click(object sender, RoutedEventArgs e)
        {
            DataBinding bind = DataManager.GetSelectedDataBinding();
            if (bind != null)
            {
                bind.ChangeSelection(DataBindingMove.PreviousByLevel);
            }
        }

        private void btnPsePlay_Click(object sender, RoutedEventArgs e)
        {
            DataBinding bind = DataManager.GetSelectedDataBinding();
            if (bind != null)
            {
                // Play and pause share one button: the looper's current state decides whether it
                // stops or starts.
                if (bind.DataLooper.isLooping)
                {
                    bind.DataLooper.End();
                }
                else
                {
                    bind.DataLooper.Begin();
                }
            }


            // Runs even with no selected binding, so the controls always match the looper state
            // after a click.
            UpdateLooperControls();
        }

        private void btnStepNxt_Click(object sender, RoutedEventArgs e)
        {
            DataBinding bind = DataManager.GetSelectedDataBinding();
            if (bind != null)
            {
                bind.ChangeSelection(DataBindingMove.NextByLevel);
            }
        }

        private void btnJumpEnd_Click(object sender, RoutedEventArgs e)
        {
            DataBinding bind = DataManager.GetSelectedDataBinding();
            if (bind != null)
            {
                bind.SelectLastByLevel();
            }
        }

        private void txtDummyFocus_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any typed text is discarded. Setting Text to "" raises TextChanged once more, but
            // that call sets "" to "", which changes nothing, so it does not loop.
            txtDummyFocus.Text = "";
        }

        private void FleetPositionsOverlay_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            // Matched against the exact header text; other headers change no flag but still cause
            // a redraw.
            switch(mi.Header as string)
            {
                case "Radars":
                    // Negating the state from before the click gives the new state. These flags
                    // are not written to App settings.
                    VehicleTracker.DrawRadars = !mi.IsChecked;
                    break;

                case "Mesonets":
                    VehicleTracker.DrawMesonets = !mi.IsChecked;
                    break;

                case "Roamers":
                    VehicleTracker.DrawRoamers = !mi.IsChecked;
                    break;

                case "Other":
                    VehicleTracker.DrawOther = !mi.IsChecked;
                    break;
            }

            Renderer.RerenderAll();
        }

        private void ManagePlacemarks_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Non-modal, so the placemark window stays open alongside the main window.
            winPlacemarks.Show();
        }

        private void ckbIgnoreZ_Checked(object sender, RoutedEventArgs e)
        {
            GriddingTool t = GriddingTool.Get() as GriddingTool;
            // Copies the check state into the gridding tool each time the box is checked.
            t.IgnoreZ = ckbIgnoreZ.IsChecked.Value;
        }

        /// <summary>
        /// Same refill pattern as the gridding combo box, here for the dual-Doppler primary
        /// binding.
        /// </summary>
        private void cbDDPrimaryDB_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            DualDopplerTool t = DualDopplerTool.Get() as DualDopplerTool;
            List<DataBinding> bindings = DataManager.GetBindings();
            // Detached while refilling so the tool's primary binding is not reset by the rebuild.
            cbDDPrimaryDB.SelectionChanged -= cbDDPrimaryDB_SelectionChanged;
            int selected = -1;
            cbDDPrimaryDB.Items.Clear();
            DataBinding selectedBinding = t.GetPrimaryDataBinding();

            foreach (DataBinding d in bindings)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = d.Name;
                int i = cbDDPrimaryDB.Items.Add(item);
                item.Tag = d;
                if (d == selectedBinding)
                    selected = i;
            }

            cbDDPrimaryDB.SelectedIndex = selected;
            cbDDPrimaryDB.SelectionChanged += cbDDPrimaryDB_SelectionChanged;
        }

        private void cbDDPrimaryDB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DualDopplerTool t = DualDopplerTool.Get() as DualDopplerTool;
            ComboBox cb = sender as ComboBox;
            try
            {
                // A null selected item makes i.Tag throw, and the catch clears the primary
                // binding.
                ComboBoxItem i = (cb.SelectedItem as ComboBoxItem);
                t.SetPrimaryDataBinding(i.Tag as DataBinding);
            }
            catch
            {
                t.SetPrimaryDataBinding(null);
            }
        }

        /// <summary>
        /// Same refill pattern for the secondary binding, matched against the tool's current
        /// secondary.
        /// </summary>
        private void cbDDSecondaryDB_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            DualDopplerTool t = DualDopplerTool.Get() as DualDopplerTool;
            List<DataBinding> bindings = DataManager.GetBindings();
            cbDDSecondaryDB.SelectionChanged -= cbDDSecondaryDB_SelectionChanged;
            int selected = -1;
            cbDDSecondaryDB.Items.Clear();
            DataBinding selectedBinding = t.GetSecondaryDataBinding();

            foreach (DataBinding d in bindings)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = d.Name;
                int i = cbDDSecondaryDB.Items.Add(item);
                item.Tag = d;
                if (d == selectedBinding)
                    selected = i;
            }

            cbDDSecondaryDB.SelectedIndex = selected;
            cbDDSecondaryDB.SelectionChanged += cbDDSecondaryDB_SelectionChanged;
        }

        private void cbDDSecondaryDB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DualDopplerTool t = DualDopplerTool.Get() as DualDopplerTool;
            ComboBox cb = sender as ComboBox;
            try
            {
                // A null selected item makes i.Tag throw, and the catch clears the secondary
                // binding.
                ComboBoxItem i = (cb.SelectedItem as ComboBoxItem);
                t.SetSecondaryDataBinding(i.Tag as DataBinding);
            }
            catch
            {
                t.SetSecondaryDataBinding(null);
            }
        }

        private void btnDDLaunch_Click(object sender, RoutedEventArgs e)
        {
            DualDopplerTool t = DualDopplerTool.Get() as DualDopplerTool;
            // Launch uses the primary and secondary bindings and the auto-select flag set by the
            // handlers above.
            t.Launch();
        }

        private void rbDDPrimaryDBAutomatic_Checked(object sender, RoutedEventArgs e)
        {
            DualDopplerTool t = DualDopplerTool.Get() as DualDopplerTool;
            // Copies the radio button's check state into the tool when it becomes checked.
            t.PrimaryDBAutoSelect = rbDDPrimaryDBAutomatic.IsChecked.Value;
        }

        private void ExportLoopMenuItem_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            DataBinding bind = DataManager.GetSelectedDataBinding();
            // A loop export needs a selected binding; without one nothing happens.
            if (bind == null)
                return;

            // Looping is stopped so frames are not advanced by the looper while the export steps
            // through them.
            if (bind.DataLooper.isLooping)
                bind.DataLooper.End();

            // DPI holds the horizontal and vertical dots per inch of the DataGrid's display.
            DPI = D3DControl.GetDPI(DataGrid);

            Rect bounds = VisualTreeHelper.GetDescendantBounds(DataGrid);
            // DesiredSize is in 1/96-inch units, so it is scaled by DPI/96 to get pixels. Here the
            // size is rounded up before scaling and truncated after: 799 at 144 DPI gives
            // Ceiling(800) = 800, then 800 × 1.5 = 1200.
            DGWidth = (int)(Math.Ceiling(DataGrid.DesiredSize.Width + 1) * DPI[0] / 96.0);
            DGHeight = (int)(Math.Ceiling(DataGrid.DesiredSize.Height + 1) * DPI[1] / 96.0);

            ExportVideoLoop();
        }

        private void ExportScreenshotLoopMenuItem_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            DataBinding bind = DataManager.GetSelectedDataBinding();
            if (bind == null)
                return;

            // Stops looping through the play/pause handler, so the looper controls are also
            // refreshed.
            if (bind.DataLooper.isLooping)
                btnPsePlay_Click(null, null);

            DPI = D3DControl.GetDPI(DataGrid);

            Rect bounds = VisualTreeHelper.GetDescendantBounds(DataGrid);
            DGWidth = (int)(Math.Ceiling(DataGrid.DesiredSize.Width + 1) * DPI[0] / 96.0);
            // Here the height is scaled before rounding up. Example: 800.3 at 120 DPI gives 801.3
            // × 1.25 = 1001.625, rounded up to 1002.
            DGHeight = (int)Math.Ceiling((DataGrid.DesiredSize.Height + 1) * DPI[1] / 96.0);

            ExportScreenshotLoop();
        }

        private void ExportLMAScreenshotLoopMenuItem_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            DataBinding bind = DataManager.GetSelectedDataBinding();
            if (bind == null)
                return;

            // Stops looping through the play/pause handler, so the looper controls are also
            // refreshed.
            if (bind.DataLooper.isLooping)
                btnPsePlay_Click(null, null);

            DPI = D3DControl.GetDPI(DataGrid);

            Rect bounds = VisualTreeHelper.GetDescendantBounds(DataGrid);
            // Same pixel-size calculation as the screenshot loop; DGWidth and DGHeight are read by
            // the export routine.
            DGWidth = (int)(Math.Ceiling(DataGrid.DesiredSize.Width + 1) * DPI[0] / 96.0);
            DGHeight = (int)Math.Ceiling((DataGrid.DesiredSize.Height + 1) * DPI[1] / 96.0);

            ExportLMAScreenshotLoop();
        }

        private void SaveScreenshotMenuItem_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // A single screenshot needs no selected binding; only the DataGrid's current pixel
            // size is computed before saving.
            DPI = D3DControl.GetDPI(DataGrid);

            Rect bounds = VisualTreeHelper.GetDescendantBounds(DataGrid);
            DGWidth = (int)(Math.Ceiling(DataGrid.DesiredSize.Width + 1) * DPI[0] / 96.0);
            DGHeight = (int)(Math.Ceiling(DataGrid.DesiredSize.Height + 1) * DPI[1] / 96.0);

            SaveScreenshot();
        }
    }
}
