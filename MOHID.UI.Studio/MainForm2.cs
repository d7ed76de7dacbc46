/*
 * Builds the main window while a splash screen is shown. It loads the numerical models and wires
 * one LayerManager and one StyleManager into the map and the explorer. It then starts the studio
 * module, loads module and tool plugins, and gives each tool a ribbon item. After that it docks
 * the windows and asks for a workspace once the window is first shown. keepCurrentWorkSpace is the
 * common step before opening another workspace, saving, or closing. Closing also records the
 * license manager's last used day in the configuration, which the program reads on its next start.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.UI;
using CalviNor.Generic.UI.Controls;
using CalviNor.LicenseManager.Forms;
using CalviNor.XYGraph.UI;
using Common.Logging;
using MOHID.Studio.Business;
using MOHID.Studio.UI;
using MOHID.Studio.UI.ModuleProperties;
using PT.FrameworkIntegration.UI.Forms;
using PT.FrameworkIntegration.UI.Interfaces;
using Qios.DevSuite.Components;
using Qios.DevSuite.Components.Ribbon;
using WeifenLuo.WinFormsUI.Docking;

namespace MOHID.UI.Studio
{
    /// <summary>
    /// The studio's main window: the map, the solution explorer and the project ribbon page, the modules and tools
    /// found beside the program on their ribbon pages, and the workspace they work in, asked for when the window
    /// opens and saved when it closes.
    /// </summary>
    public class MainForm2 : GenericMainForm
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(MainForm2));
        /// <summary>
        /// One instance is shared by the map, the explorer, every tool and the workspace
        /// operations.
        /// </summary>
        private readonly LayerManager layerManager = new LayerManager();
        private readonly MapWindow2 mapWindow = new MapWindow2 { Text = "Map", TabText = "Map", CloseButtonVisible = false, HideOnClose = true };
        private readonly ExplorerWindow explorer = new ExplorerWindow { CloseButtonVisible = false };
        private readonly StudioModule studioModule = new StudioModule();

        public MainForm2()
        {
            var splash = new SplashScreenHandler("Starting", "Version " + Assembly.GetExecutingAssembly().GetName().Version);
            splash.LaunchSplashScreen();
            try
            {
                splash.SetNewMessage("Loading numerical models");
                SolutionHandler.LoadInstalledModels(splash, new List<string>());

                mapWindow.LayerManager = layerManager;
                mapWindow.StyleManager = new StyleManager();
                explorer.LayerManager = layerManager;
                // The explorer gets the map's StyleManager instance rather than its own, so both
                // use the same styles.
                explorer.StyleManager = mapWindow.StyleManager;
                explorer.XYGraphModule = new XYGraphModuleStudio(dockPanelMain);
                SolutionHandler.ExplorerAPI = explorer;
                ModulePropertiesManager.Instance.DockPanel = dockPanelMain;

                studioModule.Explorer = explorer;
                studioModule.InitializeModule(splash, this, 1, CalviNorApplications.CalviNorHydrology);
                var studioPlugins = new List<StudioPlugin>();
                // The same studioPlugins list is passed to both the module loader and the tool
                // loader.
                LoadModulePlugins(splash, Text, layerManager, mapWindow.MapControl, explorer, studioPlugins, new List<string>());
                splash.SetNewMessage("Loading tools");
                LoadToolPlugins(Text, layerManager, mapWindow.MapControl, studioPlugins, new List<string>());
                // Ribbon items are created only after both plugin loads have run.
                foreach (var tool in toolList)
                    addToolToRibbon(tool);
                studioModule.SetLagrangianWizardMenu();
                qRibbonApplicationButtonMain.CustomChildWindow = new QrmwMainMenuWindow();
            }
            finally
            {
                // The splash always closes. An exception from loading still leaves the constructor
                // after this.
                splash.EndSplashScreen();
            }

            mapWindow.Show(dockPanelMain, DockState.Document);
            explorer.Show(dockPanelMain, DockState.DockLeft);
            // The auto-hide strip spans the whole dock panel; the side dock windows go above it so that it does not
            // paint over them.
            foreach (var window in dockPanelMain.DockWindows.Where(w => w.DockState != DockState.Document))
                window.BringToFront();
            WorkSpaceManager.Instance.WorkSpaceChanged += (s, e) => updateTitle();
            FormClosing += MainForm_FormClosing;
            // Runs the open-workspace action once the window is visible, so its dialogs appear
            // over the main window.
            Shown += (s, e) => qRibbonItemWSOpen_ItemActivated(this, null);
            updateTitle();
        }

        /// <summary>
        /// A ribbon item on the tool's page and panel; it opens the tool, and is enabled when the tool is active and
        /// licensed.
        /// </summary>
        private void addToolToRibbon(IPlugInTool tool)
        {
            // Enabled is worked out once, when the item is created.
            var item = new QRibbonItem { Title = tool.ToolName, Enabled = tool.ToolActive && tool.ToolLicensed };
            // Only Bitmap icons are used; any other icon type leaves the item without one.
            if (tool.CustomToolIcon is Bitmap)
                item.Icon = Icon.FromHandle(((Bitmap)tool.CustomToolIcon).GetHicon());
            item.Configuration.Direction = QPartDirection.Vertical;
            item.ItemActivated += (s, e) =>
            {
                try
                {
                    // A failure while opening the tool is shown to the user here, so it does not
                    // escape the event handler.
                    tool.InitializeTool(this, layerManager, mapWindow.MapControl, explorer);
                }
                catch (Exception ex)
                {
                    MessageBoxHandler.ShowErrorMessage("Error opening the tool " + tool.ToolName + ".", "Error", ex);
                }
            };
            // The ribbon panel is looked up by the tool's group and subgroup names.
            GetPanelForTool(tool.ToolGroupName, tool.ToolSubGroupName).Items.Add(item);
        }

        private void updateTitle()
        {
            var workSpace = WorkSpaceManager.Instance.CurrentWorkSpace;
            // A workspace named "Coast" gives "Studio - Coast"; with no workspace the title is
            // just "Studio".
            Text = "Studio" + (workSpace == null ? "" : " - " + workSpace.Name);
        }

        /// <summary>
        /// Keeps the open workspace: a stored one is saved; a new one is saved under a name, or discarded, as the
        /// user chooses. False when the user cancels.
        /// </summary>
        private bool keepCurrentWorkSpace(bool exitMode)
        {
            var workSpace = WorkSpaceManager.Instance.CurrentWorkSpace;
            if (workSpace == null)
                return true;
            // A nonzero ID means the workspace is already stored, so it is saved without asking.
            if (workSpace.ID != 0)
            {
                WorkSpaceManager.Instance.SaveCurrentWorkSpace(layerManager);
                return true;
            }
            // An ID of 0 is a workspace never stored. exitMode tells the dialog whether the
            // application is exiting.
            using (var dlg = new DlgSaveOrDischardWorkSpace(exitMode, workSpace))
            {
                switch (dlg.ShowDialog(this))
                {
                    case DialogResult.OK:
                        WorkSpaceManager.Instance.SetNewToCurrentWorkSpace(dlg.WorkSpaceName);
                        WorkSpaceManager.Instance.SaveCurrentWorkSpace(layerManager);
                        return true;
                    case DialogResult.Ignore:
                        WorkSpaceManager.Instance.CloseWorkSpaceWithoutSaving(layerManager);
                        return true;
                    // Any other result, such as Cancel, leaves the workspace open and reports that
                    // the user cancelled.
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Keeps the workspace and records the last day of use; false when the user cancels.
        /// </summary>
        public bool closeApplication()
        {
            if (!keepCurrentWorkSpace(true))
                return false;
            var configuration = MOHID.Studio.Configuration.Configuration.CurrentConfiguration;
            // At startup, the program sets LastUsedDay to the later of today and this stored date.
            configuration.LastUsageDate = CalviNor.LicenseManager.LicenseManager.Instance.LastUsedDay;
            configuration.Save();
            return true;
        }

        public void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the workspace dialog keeps the window open.
            e.Cancel = !closeApplication();
        }

        public void qRibbonItemWSOpen_ItemActivated(object sender, QCompositeEventArgs e)
        {
            // The current workspace is saved or discarded first; cancelling here stops the whole
            // open.
            if (!keepCurrentWorkSpace(false))
                return;
            using (var dlg = new DlgCreateOrOpenWorkSpace_v2(false))
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                // The old workspace was already saved or discarded above, so closing it here loses
                // nothing kept.
                WorkSpaceManager.Instance.CloseWorkSpaceWithoutSaving(layerManager);
                string message = dlg.CreateNewWorkSpace
                    ? WorkSpaceManager.Instance.CreateNewWorkSpace(dlg.WorkSpaceName, layerManager)
                    : WorkSpaceManager.Instance.LoadWorkSpaceByName(dlg.WorkSpaceName, layerManager, new Progress<Tuple<int, string>>(), CancellationToken.None);
                // Create and load each return a message; a non-empty one is shown as a warning.
                if (!string.IsNullOrEmpty(message))
                    MessageBox.Show(message, "Workspace", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public void qRibbonItemWSSave_ItemActivated(object sender, QCompositeEventArgs e)
        {
            // The same path as before opening: a stored workspace is saved, and a new one asks for
            // a name. Cancelling has no further effect.
            keepCurrentWorkSpace(false);
        }

        /// <summary>
        /// Edits the studio settings (executables, folders) and saves them.
        /// </summary>
        public void qRibbonItemSettingsGeneral_ItemActivated(object sender, QCompositeEventArgs e)
        {
            var configuration = MOHID.Studio.Configuration.Configuration.CurrentConfiguration;
            using (var dlg = new Form { Text = "Settings", ClientSize = new Size(480, 360), StartPosition = FormStartPosition.CenterParent })
            {
                var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                // The grid edits the live configuration object, so changes stay in memory even
                // without OK; only the save depends on OK.
                dlg.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = configuration });
                // The bottom-docked button is added after the grid, so it takes its strip first
                // and the grid fills the rest.
                dlg.Controls.Add(ok);
                dlg.AcceptButton = ok;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    configuration.Save();
            }
        }

        public void qRibbonItemLicense_ItemActivated(object sender, QCompositeEventArgs e)
        {
            using (var dlg = new DlgLicenseManagement(""))
                dlg.ShowDialog(this);
        }

        public void qRibbonItemHelpHelp_ItemActivated(object sender, QCompositeEventArgs e)
        {
            // Text includes the workspace name, as set by updateTitle.
            MessageBox.Show(Text + "\nVersion " + Assembly.GetExecutingAssembly().GetName().Version, "Help", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Opens the page in a document window of the main window.
        /// </summary>
        public void showSiteInBrowser(string title, string url)
        {
            // Every call opens a new document window; existing ones are not reused.
            var window = new DockContent { Text = title, TabText = title };
            var browser = new WebBrowser { Dock = DockStyle.Fill };
            window.Controls.Add(browser);
            window.Show(dockPanelMain, DockState.Document);
            // Navigation starts only after the window is docked and shown.
            browser.Navigate(url);
        }
    }
}
