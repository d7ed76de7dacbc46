/*
 * Base ribbon main window that loads plugins at startup and gives them places in the ribbon.
 * LoadModulePlugins scans the search folder by reflection, creates each IPlugInModule
 * implementation, initializes it against this form and keeps it in pluginList. LoadToolPlugins
 * lets MEF fill toolList with IPlugInTool exports, then marks or drops each tool. Both loaders
 * mark matching StudioPlugin entries as installed and follow their LoadPlugin value, while
 * licensedPlugins sets the licence flag. Plugins call GetPanelForTool to find or create their page
 * and panel, and GetToolByGroupSubGroupAndName finds tools later.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using Common.Logging;
using PT.FrameworkIntegration.UI.Interfaces;
using Qios.DevSuite.Components;
using Qios.DevSuite.Components.Ribbon;
using PT.FrameworkIntegration.UI.Properties;

namespace PT.FrameworkIntegration.UI.Forms
{
    public class GenericMainForm : QRibbonForm
    {
        private readonly ILog logger;

        public GenericMainForm()
        {
            logger = LogManager.GetLogger(typeof(GenericMainForm));
            logger.Info("In Generic Base Form Main");
            InitializeComponent();
        }

        /// <summary>
        /// Modules in load order; a later module whose PluginName is already here is skipped, so
        /// the first file found wins a name clash.
        /// </summary>
        protected IList<IPlugInModule> pluginList = new List<IPlugInModule>();
        /// <summary>
        /// MEF fills this through ImportMany in LoadToolPlugins; tools switched off by the user are
        /// removed, while unlicensed tools stay with ToolLicensed false.
        /// </summary>
        [ImportMany(typeof(IPlugInTool))]
        protected IList<IPlugInTool> toolList = new List<IPlugInTool>();

        protected void LoadModulePlugins(SplashScreenHandler splash, string applicationName, object layerManager, object mapControl, object ExplorerWindow, IList<StudioPlugin> studioPluginsWithLicense, IList<string> licensedPlugins)
        {
            // When no relative search path is set (null or empty), the application base directory
            // is scanned instead.
            string searchFolder = AppDomain.CurrentDomain.RelativeSearchPath;

            if (string.IsNullOrEmpty(searchFolder))
                searchFolder = AppDomain.CurrentDomain.BaseDirectory;

            var menuPluginType = typeof(IPlugInModule); //Used to compare the referenced IPlugInModule in the other assebly

            // Matches any DLL with Plugins.Modules in its name; GetFiles returns full paths, so
            // the Path.Combine below leaves each path as it is.
            var pluginfiles = Directory.GetFiles(searchFolder, "*Plugins.Modules*.dll");
            foreach (var pluginfile in pluginfiles)
            {
                try
                {
                    var assemblyFile = Assembly.LoadFile(Path.Combine(searchFolder, pluginfile));
                    Type[] types = assemblyFile.GetTypes();
                    foreach (Type item in types)
                    {
                        var interfaces = item.GetInterfaces();

                        // GetInterfaces lists each interface once, so this list holds at most one
                        // entry and the inner loop makes at most one instance per type; the match
                        // is by Type identity, not by name.
                        IList<Type> lista = interfaces.Where((interfaces1) => interfaces1 == menuPluginType).ToList();
                        foreach (var plugintype in lista)
                        {
                            try
                            {
                                // Needs a public parameterless constructor; if creation or any
                                // later step throws, the error is logged below and the next type
                                // is tried, and because Add comes last this module stays out of
                                // pluginList.
                                var menu = Activator.CreateInstance(item) as IPlugInModule;
                                //Check do plugin available
                                bool loadPluginModulePlugin = true;
                                // A key of 0 marks a free module. For a nonzero key, a module with
                                // no StudioPlugin entry (matched on the key as a decimal string,
                                // e.g. 42 to "42") still loads; a matching entry is flagged
                                // installed and its LoadPlugin value decides.
                                if (menu.PluginLicenseKey != 0)
                                {
                                    //Find if this is the plugin that are not licensed so we do not show it.
                                    var foundStudioPluginsNotLicensed =
                                        studioPluginsWithLicense.FirstOrDefault(x => x.PluginId == menu.PluginLicenseKey.ToString());
                                    //Identify that we have found the plugin so we know that 
                                    //we should import it to the next for load depending on if
                                    //user has it installed or not. This for the last view for user
                                    //were needed.
                                    if (foundStudioPluginsNotLicensed != null)
                                    {
                                        foundStudioPluginsNotLicensed.InstalledPlugin = true;
                                        loadPluginModulePlugin = foundStudioPluginsNotLicensed.LoadPlugin;
                                    }
                                }
                                if (menu.PluginLicenseKey == 0 || loadPluginModulePlugin)
                                {
                                    //Exclude plugin that have same plugin name as this one, first in first choice rule
                                    if (pluginList.All((x) => x.PluginName != menu.PluginName))
                                    {
                                        // The last argument is true for a free module or one whose
                                        // key string is in licensedPlugins, so a module kept by
                                        // user choice can still start unlicensed.
                                        menu.InitializeModule(this, 6, applicationName, layerManager, mapControl,
                                            ExplorerWindow, menu.PluginLicenseKey == 0 || licensedPlugins.Contains(menu.PluginLicenseKey.ToString()));

                                        menu.LoadModuleState();
                                        splash.SetNewMessage(Resources.GenericMainForm_LoadModulePlugins_Loading_ + menu.PluginName);

                                        logger.InfoFormat("{0} Plugin, Version {1},  loaded with success", menu.PluginName, menu.PluginVersion.ToString());
                                        pluginList.Add(menu);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // plugintype is the matched interface, not the implementing class,
                                // so the message names the interface and the DLL path.
                                logger.Error(string.Format("Error loading plugin from {0} in Assembly {1}", plugintype.ToString(), pluginfile),ex);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        protected void LoadToolPlugins(string applicationName, object layerManager, object mapControl, IList<StudioPlugin> studioPluginsWithLicense, IList<string> licensedPlugins)
        {
            // Catalogs files from the folder of the executing assembly, not the AppDomain search
            // folder used for modules.
            var catalog = new AggregateCatalog();

            //collect all the parts from the current assembly and folder (CalviNor.Tools.*.dll)
            var directoryPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Assemblies can match more than one pattern, for example CalviNor.Plugins.X.UI.dll.
            // Each matching file is catalogued once, so its exports are imported once.
            foreach (var file in new[] { "*.UI.dll", "CalviNor.Tools.*.dll", "CalviNor.Plugins.*.dll" }
                .SelectMany(pattern => Directory.GetFiles(directoryPath, pattern)).Distinct())
                catalog.Catalogs.Add(new DirectoryCatalog(directoryPath, Path.GetFileName(file)));

            var container = new CompositionContainer(catalog);
            try
            {
                // ComposeParts fills toolList through its ImportMany attribute; any exception here
                // or in the loop goes to the catch below.
                container.ComposeParts(this);
                // The loop walks a copy because tools can be removed from toolList inside it;
                // removing from a list while indexing it would skip entries.
                IPlugInTool[] pluginToolsArray = toolList.ToArray();
                for (int a = 0; a < pluginToolsArray.Length; a++)
                {
                    //Start with assumption that this tool is on
                    var plugInTool = pluginToolsArray[a];
                    bool loadPluginTool = true;
                    //Check if it is "free" plugin, 0 is free plugin id
                    if (plugInTool.PluginLicenseKey != 0)
                    {
                        //Find if this is the plugin that are not licensed so we do not show it.
                        var foundStudioPluginsNotLicensed =
                            studioPluginsWithLicense.FirstOrDefault(x => x.PluginId == plugInTool.PluginLicenseKey.ToString());
                        //Identify that we have found the plugin so we know that 
                        //we should import it to the next for load depending on if
                        //user has it installed or not. This for the last view for user
                        //were needed.
                        if (foundStudioPluginsNotLicensed != null)
                        {
                            //Mark it found
                            foundStudioPluginsNotLicensed.InstalledPlugin = true;
                            loadPluginTool = foundStudioPluginsNotLicensed.LoadPlugin;
                        }
                    }
                    if (plugInTool.PluginLicenseKey == 0 || loadPluginTool)
                    {
                        // Free tools (key 0) or tools whose key string is in licensedPlugins, e.g.
                        // key 17 with licensedPlugins ["17"], get ToolLicensed true; all others
                        // get false.
                        if (plugInTool.PluginLicenseKey == 0 || licensedPlugins.Contains(plugInTool.PluginLicenseKey.ToString()))
                        {
                            //If the license key is 0 the no license check need to be done. The tool is licensed to be used in the tool.
                            plugInTool.ToolLicensed = true;
                        }
                        else
                        {
                            //Mark the tool to not be licensed
                            plugInTool.ToolLicensed = false;
                            // An unlicensed tool stays in toolList, so
                            // GetToolByGroupSubGroupAndName still returns it, with ToolLicensed
                            // false.
                            logger.WarnFormat(
                                "The plugin Tool [{0}] is not available due to license. It will not be activated.",
                                plugInTool.ToolName);
                        }
                    }
                    else
                    {
                        logger.WarnFormat(
                                "The plugin Tool [{0}] is not available due to user choice. It will not be activated.",
                                plugInTool.ToolName);
                        // Tools the user switched off leave toolList entirely, so later lookups
                        // return null for them.
                        toolList.Remove(plugInTool);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the exception at Error level and shows a blocking dialog; flags already set
                // on earlier tools stay as they are.
                MessageBoxHandler.ShowErrorMessage("Error loading tools.", "Error", ex);
            }
        }

        public IPlugInTool GetToolByGroupSubGroupAndName(string groupName, string subGroupName, string toolName)
        {
            // All three names must match exactly, case-sensitive; returns null when none does, and
            // SingleOrDefault throws InvalidOperationException if two tools share group, subgroup
            // and name.
            return toolList.SingleOrDefault(x => x.ToolName == toolName && x.ToolSubGroupName == subGroupName && x.ToolGroupName == groupName);
        }

        #region [ Protected methods ]

        /// <summary>
        /// Activates the first QTabPage child of the ribbon whose Text equals name; an unknown name
        /// does nothing.
        /// </summary>
        protected void activePageByName(string name)
        {
            var page = ((QTabControl)qRibbonMain).Controls.Cast<Control>()
                .Where(control => control is QTabPage && control.Text == name)
                .Select(control => control as QTabPage).FirstOrDefault();

            if (page != null)
                ((QTabControl) qRibbonMain).ActivateTabPage(page);
        }

        public QRibbonPanel GetPanelForTool(string ribbonPageName, string ribbonPanelName)
        {
            // Every child control of the ribbon is cast to QRibbonPage, so Cast throws
            // InvalidCastException if any is not one; the first page with matching Text is used,
            // and a missing one is created and added, so the result is never null.
            var page = ((QTabControl) qRibbonMain).Controls.Cast<QRibbonPage>()
                .FirstOrDefault(qRibbonPage => qRibbonPage.Text == ribbonPageName);
            if (page == null)
            {
                page = new QRibbonPage {Text = ribbonPageName};
                ((QTabControl) qRibbonMain).Controls.Add(page);
            }
            // The panel is looked up by Title among the page's controls; when none matches, a new
            // one is created and added to the page's Items.
            var panel = page.Controls.Cast<QRibbonPanel>().FirstOrDefault(qRibbonPanel => qRibbonPanel.Title == ribbonPanelName);
            if (panel == null)
            {
                panel = new QRibbonPanel
                            {
                                Title = ribbonPanelName
                            };
                page.Items.Add(panel);
            }
            return panel;
        }

        #endregion [ Protected methods ]

        protected override void Dispose(bool disposing)
        {
            // components starts as null and InitializeComponent does not assign it, hence the
            // check; base.Dispose runs either way.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The designer controls are public, so code outside this form can reach the ribbon, dock
        /// panel and status bar directly.
        /// </summary>
        public QRibbonCaption qRibbonCaptionMain;
        public QRibbonApplicationButton qRibbonApplicationButtonMain;
        public QRibbon qRibbonMain;
        public WeifenLuo.WinFormsUI.Docking.DockPanel dockPanelMain;

        public QStatusBar qStatusBar1;
        public QStatusBarPanel qStatusBarPanel1;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericMainForm));
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            this.qRibbonCaptionMain = new Qios.DevSuite.Components.Ribbon.QRibbonCaption();
            this.qRibbonApplicationButtonMain = new Qios.DevSuite.Components.Ribbon.QRibbonApplicationButton();
            this.qRibbonMain = new Qios.DevSuite.Components.Ribbon.QRibbon();
            this.dockPanelMain = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.qStatusBar1 = new Qios.DevSuite.Components.QStatusBar();
            this.qStatusBarPanel1 = new Qios.DevSuite.Components.QStatusBarPanel();
            ((System.ComponentModel.ISupportInitialize)(this.qRibbonCaptionMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.qRibbonMain)).BeginInit();
            this.SuspendLayout();
            // 
            // qRibbonCaptionMain
            // 
            this.qRibbonCaptionMain.ApplicationButton = this.qRibbonApplicationButtonMain;
            // 
            // 
            // 
            this.qRibbonCaptionMain.Configuration.IconConfiguration.Visible = Qios.DevSuite.Components.QTristateBool.True;
            resources.ApplyResources(this.qRibbonCaptionMain, "qRibbonCaptionMain");
            this.qRibbonCaptionMain.Name = "qRibbonCaptionMain";
            // 
            // qRibbonApplicationButtonMain
            // 
            resources.ApplyResources(this.qRibbonApplicationButtonMain, "qRibbonApplicationButtonMain");
            // 
            // qRibbonMain
            // 
            resources.ApplyResources(this.qRibbonMain, "qRibbonMain");
            this.qRibbonMain.Name = "qRibbonMain";
            this.qRibbonMain.PersistGuid = new System.Guid("8631aedb-9346-48f6-a4a4-c921942c13d6");
            // 
            // dockPanelMain
            // 
            resources.ApplyResources(this.dockPanelMain, "dockPanelMain");
            this.dockPanelMain.DockBackColor = System.Drawing.Color.White;
            this.dockPanelMain.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.dockPanelMain.Name = "dockPanelMain";
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.InactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.InactiveCaptionText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.dockPanelMain.Theme = new DockPanelSkinTheme(dockPanelSkin1);
            // 
            // qStatusBar1
            // 
            resources.ApplyResources(this.qStatusBar1, "qStatusBar1");
            this.qStatusBar1.Name = "qStatusBar1";
            this.qStatusBar1.Panels.AddRange(new Qios.DevSuite.Components.QStatusBarPanel[] {
            this.qStatusBarPanel1});
            this.qStatusBar1.TextVerticalMargin = 0;
            // 
            // qStatusBarPanel1
            // 
            resources.ApplyResources(this.qStatusBarPanel1, "qStatusBarPanel1");
            // 
            // GenericMainForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.qStatusBar1);
            this.Controls.Add(this.dockPanelMain);
            this.Controls.Add(this.qRibbonMain);
            this.Controls.Add(this.qRibbonCaptionMain);
            this.Name = "GenericMainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.qRibbonCaptionMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.qRibbonMain)).EndInit();
            this.ResumeLayout(false);
        }
    
        #endregion

    }
}
