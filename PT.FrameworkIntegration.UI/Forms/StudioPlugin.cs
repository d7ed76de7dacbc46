namespace PT.FrameworkIntegration.UI.Forms
{
    /// <summary>
    /// This is a class for storeing a View of a plugin so user can select to use it or not
    /// </summary>
    public class StudioPlugin
    {
        /// <summary>
        /// Name shown to the user in the plugin selection view.
        /// </summary>
        private string _pluginName;
        /// <summary>
        /// The name of the plugin
        /// </summary>
        public string PluginName
        {
            get { return _pluginName; }
            set { _pluginName = value; }
        }
        /// <summary>
        /// Decimal text of a plugin's PluginLicenseKey; the loaders match on exact string equality.
        /// </summary>
        private string _pluginId;
        /// <summary>
        /// The id of the plugin so we can match with the loaded plugins
        /// </summary>
        public string PluginId
        {
            get { return _pluginId; }
            set { _pluginId = value; }
        }
        private bool _isLicensed;
        /// <summary>
        /// True if the plugin is licensed to be used else false
        /// </summary>
        public bool LicensedPlugin
        {
            get { return _isLicensed; }
            set { _isLicensed = value; }
        }
        /// <summary>
        /// Starts false and is set true only by the loaders, when a loaded module or tool has a key
        /// equal to PluginId.
        /// </summary>
        private bool _installedPlugin;
        /// <summary>
        /// In the viewplugin variable that has it set to false it identifies if plugin
        /// is installed or not so we can show that it is not installed to enable the user
        /// to buy it.
        /// </summary>
        public bool InstalledPlugin
        {
            get { return _installedPlugin; }
            set { _installedPlugin = value; }
        }
        /// <summary>
        /// Read by the loaders; false removes a keyed tool and stops a keyed module from loading.
        /// Entries with key 0 never consult this.
        /// </summary>
        private bool _viewPlugin;
        /// <summary>
        /// True if the plugin should be loaded
        /// </summary>
        public bool LoadPlugin
        {
            get { return _viewPlugin; }
            set { _viewPlugin = value; }
        }
    }
}
