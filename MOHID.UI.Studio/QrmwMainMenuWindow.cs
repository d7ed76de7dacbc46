/*
 * Builds the application menu opened from the ribbon's main button. Most entries forward to the
 * hosting MainForm2, which is found through ParentItem.ParentControl.Parent on every access, so
 * the handlers only work once the menu sits inside that form. Workspace open and save, settings,
 * license and help go to the form's own ribbon handlers, while the solution entries call
 * WorkSpaceManager.Instance directly. After laying out its items, construction starts an
 * asynchronous update check. Its result decides whether the Update entry is visible, which image
 * the main ribbon button shows, and which page the Update entry opens.
 */
using CalviNor.LicenseManager;
using Common.Logging;
using MOHID.Studio.UI;
using MOHID.Studio.UI.ProcessManagers;
using MOHID.UI.Studio.Managers;
using Qios.DevSuite.Components;
using Qios.DevSuite.Components.Ribbon;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;


namespace MOHID.UI.Studio
{
    /// <summary>
    /// Class implementing the Mohid Studio main menu.
    /// </summary>
    public class QrmwMainMenuWindow : QRibbonMenuWindow
    {
        /// <summary>
        /// Gets the reference to the Main Window Form.
        /// </summary>
        /// <value>The mainWindow.</value>
        private MainForm2 mainWindow => ParentItem.ParentControl.Parent as MainForm2;

        /// <summary>
        /// Set once a check has actually queried versions, so later runs of CheckUpdate on this
        /// instance skip the license calls; it stays false when no serial number is present.
        /// </summary>
        bool _updateChecked;
        /// <summary>
        /// Result of the last version comparison, read after the await to drive the Update item's
        /// visibility and the ribbon button image; it stays false when the check fails or is
        /// skipped.
        /// </summary>
        private bool _needsUpdate;
        /// <summary>
        /// Page opened by the Update entry; it is replaced only when a newer version is found and
        /// the license manager returns a non-empty address for it.
        /// </summary>
        private string _updateUrl = "http://www.dalsalio.com/";

        private System.ComponentModel.IContainer components;
        private Qios.DevSuite.Components.QCompositeMenuItem qCompositeMenuItemWorkSpace;
        private Qios.DevSuite.Components.QCompositeMenuItem qCompositeMenuItemSolution;
        private Qios.DevSuite.Components.QCompositeSeparator qCompositeSeparator1;
        private Qios.DevSuite.Components.QCompositeMenuItem qCompositeMenuItemLicense;
        private Qios.DevSuite.Components.QCompositeSeparator qCompositeSeparator2;
        private Qios.DevSuite.Components.QCompositeMenuItem qCompositeMenuItemHelp;
        private Qios.DevSuite.Components.Ribbon.QRibbonSubMenuWindow qrsmwMainMenuWorkSpace;
        private Qios.DevSuite.Components.QCompositeLargeMenuItem qCompositeLargeMenuItemWSOpen;
        private Qios.DevSuite.Components.QCompositeLargeMenuItem qCompositeLargeMenuItemWSSave;
        private Qios.DevSuite.Components.Ribbon.QRibbonSubMenuWindow qRibbonSubMenuWindowSolution;
        private Qios.DevSuite.Components.QCompositeLargeMenuItem qCompositeLargeMenuItemSolutionOpen;
        private Qios.DevSuite.Components.QCompositeLargeMenuItem qCompositeLargeMenuItemSolutionClose;
        private Qios.DevSuite.Components.Ribbon.QRibbonSubMenuWindow qRibbonSubMenuWindowGettingStarted;
        private Qios.DevSuite.Components.QCompositeButton qCompositeButtonSettings;
        private Qios.DevSuite.Components.QCompositeButton qCompositeButtonExit;
        private Qios.DevSuite.Components.QCompositeMenuItem qCompositeMenuItemUpdate;

        /// <summary>
        /// Initializes a new instance of the <see cref="MOHID.UI.Studio.QrmwMainMenuWindow"/> class.
        /// </summary>
        public QrmwMainMenuWindow() : base()
        {   // Call the initialization function.
            InitializeComponent();
            // This must run after InitializeComponent, because CheckUpdate's continuation writes
            // qCompositeMenuItemUpdate.Visible. Being async void, the call returns at its first
            // await, so the constructor does not wait for the check.
            CheckUpdate();
        }

        /// <summary>
        /// Handles the ItemActivated event of the qCompositeMenuItemHelp control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event args of the event.</param>
        void qCompositeMenuItemHelp_ItemActivated(object sender, QCompositeEventArgs e)
        {   // Just arrenge for the main form to handle the event.
            mainWindow.qRibbonItemHelpHelp_ItemActivated(sender,e);
        }

        /// <summary>
        /// Handles the ItemActivated event of the qCompositeButtonExit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="QCompositeEventArgs"/> instance containing the event data.</param>
        private void qCompositeButtonExit_ItemActivated(object sender, QCompositeEventArgs e)
        {   // This just exits.
            // Call the close application function.
            if (mainWindow.closeApplication())  
            {   // Call the event handler to detach from the windows form closing event.
                mainWindow.FormClosing -= mainWindow.MainForm_FormClosing;
                // Reached only when closeApplication returned true; otherwise the application
                // keeps running. The process then ends with exit code 0, with the form's closing
                // handler already removed above.
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Handles the ItemActivated event of the qCompositeButtonSettings control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="QCompositeEventArgs"/> instance containing the event data.</param>
        private void qCompositeButtonSettings_ItemActivated(object sender, QCompositeEventArgs e)
        {   // Just arrenge for the main form to handle the event.
            mainWindow.qRibbonItemSettingsGeneral_ItemActivated(sender, e);
        }

        /// <summary>
        /// Handles the ItemActivated event of the qCompositeMenuItemLicense control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event args of the event.</param>
        void qCompositeMenuItemLicense_ItemActivated(object sender, QCompositeEventArgs e)
        {   // Just arrenge for the main form to handle the event.
            mainWindow.qRibbonItemLicense_ItemActivated(sender, e);
        }

        /// <summary>
        /// Handles the ItemActivated event of the qCompositeLargeMenuItemSolutionOpen control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event args of the event.</param>
        private void qCompositeLargeMenuItemSolutionOpen_ItemActivated(object sender, QCompositeEventArgs e)
        {
            // Stays empty when the dialog is cancelled, so the check below leaves the active
            // solution unchanged.
            var newSolution = string.Empty;
            // The dialog is disposed before the solution is switched, so only the chosen name
            // outlives it.
            using (var dlg = new DlgSolution(false))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    newSolution = dlg.NewSolutionName;
                }
            }
            if (!string.IsNullOrEmpty(newSolution))
                WorkSpaceManager.Instance.SetActiveSolution(newSolution);
        }

        /// <summary>
        /// Handles the ItemActivated event of the qCompositeLargeMenuItemSolutionClose control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event args of the event.</param>
        void qCompositeLargeMenuItemSolutionClose_ItemActivated(object sender, QCompositeEventArgs e)
        {
            // Acts on the workspace manager singleton directly instead of routing through the main
            // form like the other entries.
            WorkSpaceManager.Instance.CloseCurrentSolution();
        }

        /// <summary>
        /// Handles the ItemActivated event of the qCompositeLargeMenuItemWSOpen control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event args of the event.</param>
        private void qCompositeLargeMenuItemWSOpen_ItemActivated(object sender, QCompositeEventArgs e)
        {   // Just arrenge for the main form to handle the event.
            mainWindow.qRibbonItemWSOpen_ItemActivated(sender, e);
        }

        /// <summary>
        /// Handles the ItemActivated event of the qCompositeLargeMenuItemWSSave control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event args of the event.</param>
        private void qCompositeLargeMenuItemWSSave_ItemActivated(object sender, QCompositeEventArgs e)
        {   // Just arrenge for the main form to handle the event.
            mainWindow.qRibbonItemWSSave_ItemActivated(sender, e);
        }

        /// <summary>
        /// Runs the license manager queries on a background task, then updates the menu and ribbon
        /// button after the await on the captured context.
        /// </summary>
        private async void CheckUpdate()
        {
            try
            {
                // Any exception thrown inside the task, for example a FormatException from an
                // unparsable version string, surfaces at this await and lands in the catch below.
                await new TaskFactory().StartNew(() =>
                {
                    var licenseManager = CalviNor.LicenseManager.LicenseManager.Instance;
                    // Skipped entirely when already checked or when no serial number exists;
                    // _needsUpdate then keeps its previous value, which is false on a fresh
                    // instance.
                    if (!_updateChecked && !string.IsNullOrEmpty(licenseManager.LicenseSerialNumber))
                    {
                        var actualVersion = licenseManager.GetActualVersion();
                        var latestVersion = licenseManager.GetLatestAvailableVersion();
                        var actual = new Version(actualVersion);
                        // An empty latest version leaves _needsUpdate untouched, yet the check is
                        // still marked done below.
                        if (!string.IsNullOrEmpty(latestVersion))
                        {
                            var latest = new Version(latestVersion);
                            // Version compares major, minor, build and revision in that order:
                            // installed 2.1.0 against latest 2.2.0 gives a positive result and
                            // flags an update, while an equal or older latest clears the flag.
                            if (latest.CompareTo(actual) > 0)
                            {
                                _needsUpdate = true;
                                var newUrl = licenseManager.GetLatestAvailableVersionUrl();
                                if (!string.IsNullOrEmpty(newUrl))
                                    _updateUrl = newUrl;
                            }
                            else
                            {
                                _needsUpdate = false;
                            }
                        }
                        _updateChecked = true;
                    }
                    // The returned value is not used; the code after the await reads the field
                    // instead.
                    return _needsUpdate;
                });
            }
            catch (Exception ex)
            {
                // The logger is fetched only on failure; the error is logged and not rethrown, so
                // the menu still finishes updating below.
                ILog _logger = LogManager.GetLogger(typeof(QrmwMainMenuWindow));
                _logger.Error($"Error during Check update", ex);
            }
            // Runs after both success and failure, so a failed check on a fresh instance hides the
            // Update entry.
            qCompositeMenuItemUpdate.Visible = _needsUpdate;
            if (_needsUpdate)
            {
                // Swaps the main ribbon button's image to the update-available resource, so a
                // pending update shows without opening the menu.
                mainWindow.qRibbonApplicationButtonMain.ForegroundImage = Properties.Resources.softwareupdateavailable;
            }
            else
            {
                mainWindow.qRibbonApplicationButtonMain.ForegroundImage = Properties.Resources.DalsaLio401;
            }
        }

        private void qCompositeMenuItemUpdate_ItemActivated(object sender, QCompositeEventArgs e)
        {
            // Opens whatever _updateUrl holds: the address returned for a newer version when there
            // was one, otherwise the initial value.
            mainWindow.showSiteInBrowser("DalsaLio - Application Update", _updateUrl);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose(true) call; the base class is
            // disposed in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates each item and applies its localized resources and icon, then wires the
        /// ItemActivated handlers. The Workspace and Solution items are linked to their submenus
        /// through CustomChildWindow, and items are added to Items and FooterItems in display
        /// order. Layout is suspended throughout and resumed without forcing an immediate layout
        /// pass.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QrmwMainMenuWindow));
            this.qrsmwMainMenuWorkSpace = new Qios.DevSuite.Components.Ribbon.QRibbonSubMenuWindow();
            this.qCompositeLargeMenuItemWSOpen = new Qios.DevSuite.Components.QCompositeLargeMenuItem();
            this.qCompositeLargeMenuItemWSSave = new Qios.DevSuite.Components.QCompositeLargeMenuItem();
            this.qCompositeMenuItemWorkSpace = new Qios.DevSuite.Components.QCompositeMenuItem();
            this.qCompositeMenuItemSolution = new Qios.DevSuite.Components.QCompositeMenuItem();
            this.qRibbonSubMenuWindowSolution = new Qios.DevSuite.Components.Ribbon.QRibbonSubMenuWindow();
            this.qCompositeLargeMenuItemSolutionOpen = new Qios.DevSuite.Components.QCompositeLargeMenuItem();
            this.qCompositeLargeMenuItemSolutionClose = new Qios.DevSuite.Components.QCompositeLargeMenuItem();
            this.qRibbonSubMenuWindowGettingStarted = new Qios.DevSuite.Components.Ribbon.QRibbonSubMenuWindow();
            this.qCompositeSeparator1 = new Qios.DevSuite.Components.QCompositeSeparator();
            this.qCompositeMenuItemLicense = new Qios.DevSuite.Components.QCompositeMenuItem();
            this.qCompositeSeparator2 = new Qios.DevSuite.Components.QCompositeSeparator();
            this.qCompositeMenuItemHelp = new Qios.DevSuite.Components.QCompositeMenuItem();
            this.qCompositeButtonSettings = new Qios.DevSuite.Components.QCompositeButton();
            this.qCompositeButtonExit = new Qios.DevSuite.Components.QCompositeButton();
            this.qCompositeMenuItemUpdate = new Qios.DevSuite.Components.QCompositeMenuItem();
            this.SuspendLayout();
            // 
            // qrsmwMainMenuWorkSpace
            // 
            resources.ApplyResources(this.qrsmwMainMenuWorkSpace, "qrsmwMainMenuWorkSpace");
            this.qrsmwMainMenuWorkSpace.Items.Add(this.qCompositeLargeMenuItemWSOpen);
            this.qrsmwMainMenuWorkSpace.Items.Add(this.qCompositeLargeMenuItemWSSave);
            this.qrsmwMainMenuWorkSpace.Name = "qrsmwMainMenuSaveAs";
            // 
            // qCompositeLargeMenuItemWSOpen
            // 
            resources.ApplyResources(this.qCompositeLargeMenuItemWSOpen, "qCompositeLargeMenuItemWSOpen");
            this.qCompositeLargeMenuItemWSOpen.Icon = ((System.Drawing.Icon)(resources.GetObject("qCompositeLargeMenuItemWSOpen.Icon")));
            this.qCompositeLargeMenuItemWSOpen.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qCompositeLargeMenuItemWSOpen_ItemActivated);
            // 
            // qCompositeLargeMenuItemWSSave
            // 
            resources.ApplyResources(this.qCompositeLargeMenuItemWSSave, "qCompositeLargeMenuItemWSSave");
            this.qCompositeLargeMenuItemWSSave.Icon = ((System.Drawing.Icon)(resources.GetObject("qCompositeLargeMenuItemWSSave.Icon")));
            this.qCompositeLargeMenuItemWSSave.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qCompositeLargeMenuItemWSSave_ItemActivated);
            // 
            // qCompositeMenuItemWorkSpace
            // 
            this.qCompositeMenuItemWorkSpace.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qCompositeMenuItemWorkSpace.CustomChildWindow = this.qrsmwMainMenuWorkSpace;
            this.qCompositeMenuItemWorkSpace.Icon = ((System.Drawing.Icon)(resources.GetObject("qCompositeMenuItemWorkSpace.Icon")));
            resources.ApplyResources(this.qCompositeMenuItemWorkSpace, "qCompositeMenuItemWorkSpace");
            // 
            // qCompositeMenuItemSolution
            // 
            this.qCompositeMenuItemSolution.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qCompositeMenuItemSolution.CustomChildWindow = this.qRibbonSubMenuWindowSolution;
            this.qCompositeMenuItemSolution.Icon = ((System.Drawing.Icon)(resources.GetObject("qCompositeMenuItemSolution.Icon")));
            resources.ApplyResources(this.qCompositeMenuItemSolution, "qCompositeMenuItemSolution");
            // 
            // qRibbonSubMenuWindowSolution
            // 
            resources.ApplyResources(this.qRibbonSubMenuWindowSolution, "qRibbonSubMenuWindowSolution");
            this.qRibbonSubMenuWindowSolution.Items.Add(this.qCompositeLargeMenuItemSolutionOpen);
            this.qRibbonSubMenuWindowSolution.Items.Add(this.qCompositeLargeMenuItemSolutionClose);
            this.qRibbonSubMenuWindowSolution.Name = "qrsmwMainMenuSaveAs";
            // 
            // qCompositeLargeMenuItemSolutionOpen
            // 
            resources.ApplyResources(this.qCompositeLargeMenuItemSolutionOpen, "qCompositeLargeMenuItemSolutionOpen");
            this.qCompositeLargeMenuItemSolutionOpen.Icon = ((System.Drawing.Icon)(resources.GetObject("qCompositeLargeMenuItemSolutionOpen.Icon")));
            this.qCompositeLargeMenuItemSolutionOpen.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qCompositeLargeMenuItemSolutionOpen_ItemActivated);
            // 
            // qCompositeLargeMenuItemSolutionClose
            // 
            resources.ApplyResources(this.qCompositeLargeMenuItemSolutionClose, "qCompositeLargeMenuItemSolutionClose");
            this.qCompositeLargeMenuItemSolutionClose.Icon = ((System.Drawing.Icon)(resources.GetObject("qCompositeLargeMenuItemSolutionClose.Icon")));
            this.qCompositeLargeMenuItemSolutionClose.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qCompositeLargeMenuItemSolutionClose_ItemActivated);
            // 
            // qRibbonSubMenuWindowGettingStarted
            // 
            resources.ApplyResources(this.qRibbonSubMenuWindowGettingStarted, "qRibbonSubMenuWindowGettingStarted");
            this.qRibbonSubMenuWindowGettingStarted.Name = "qrsmwMainMenuSaveAs";
            // 
            // qCompositeMenuItemLicense
            // 
            this.qCompositeMenuItemLicense.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qCompositeMenuItemLicense.Icon = ((System.Drawing.Icon)(resources.GetObject("qCompositeMenuItemLicense.Icon")));
            resources.ApplyResources(this.qCompositeMenuItemLicense, "qCompositeMenuItemLicense");
            this.qCompositeMenuItemLicense.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qCompositeMenuItemLicense_ItemActivated);
            // 
            // qCompositeMenuItemHelp
            // 
            this.qCompositeMenuItemHelp.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qCompositeMenuItemHelp.Icon = ((System.Drawing.Icon)(resources.GetObject("qCompositeMenuItemHelp.Icon")));
            resources.ApplyResources(this.qCompositeMenuItemHelp, "qCompositeMenuItemHelp");
            this.qCompositeMenuItemHelp.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qCompositeMenuItemHelp_ItemActivated);
            // 
            // qCompositeButtonSettings
            // 
            this.qCompositeButtonSettings.Configuration.AlignmentHorizontal = Qios.DevSuite.Components.QPartAlignment.Far;
            this.qCompositeButtonSettings.Icon = ((System.Drawing.Icon)(resources.GetObject("qCompositeButtonSettings.Icon")));
            resources.ApplyResources(this.qCompositeButtonSettings, "qCompositeButtonSettings");
            this.qCompositeButtonSettings.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qCompositeButtonSettings_ItemActivated);
            // 
            // qCompositeButtonExit
            // 
            this.qCompositeButtonExit.Configuration.AlignmentHorizontal = Qios.DevSuite.Components.QPartAlignment.Far;
            this.qCompositeButtonExit.Icon = ((System.Drawing.Icon)(resources.GetObject("qCompositeButtonExit.Icon")));
            resources.ApplyResources(this.qCompositeButtonExit, "qCompositeButtonExit");
            this.qCompositeButtonExit.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qCompositeButtonExit_ItemActivated);
            // 
            // qCompositeMenuItemUpdate
            // 
            this.qCompositeMenuItemUpdate.ColorScheme.CompositeItemBackground1.SetColor("LunaBlue", System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128))))), false);
            this.qCompositeMenuItemUpdate.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
            this.qCompositeMenuItemUpdate.Icon = ((System.Drawing.Icon)(resources.GetObject("qCompositeMenuItemUpdate.Icon")));
            resources.ApplyResources(this.qCompositeMenuItemUpdate, "qCompositeMenuItemUpdate");
            this.qCompositeMenuItemUpdate.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.qCompositeMenuItemUpdate_ItemActivated);
            // 
            // QrmwMainMenuWindow
            // 
            this.CompositeConfiguration.ContentConfiguration.DocumentAreaConfiguration.Visible = Qios.DevSuite.Components.QTristateBool.False;
            this.FooterItems.Add(this.qCompositeButtonSettings);
            this.FooterItems.Add(this.qCompositeButtonExit);
            this.Items.Add(this.qCompositeMenuItemWorkSpace);
            this.Items.Add(this.qCompositeMenuItemSolution);
            this.Items.Add(this.qCompositeSeparator1);
            this.Items.Add(this.qCompositeMenuItemLicense);
            this.Items.Add(this.qCompositeSeparator2);
            this.Items.Add(this.qCompositeMenuItemUpdate);
            this.Items.Add(this.qCompositeMenuItemHelp);
            this.Name = "QrmwMainMenuWindow";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

    }
}
