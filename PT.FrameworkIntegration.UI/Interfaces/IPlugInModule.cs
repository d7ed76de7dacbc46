using System;
using PT.FrameworkIntegration.UI.Forms;

namespace PT.FrameworkIntegration.UI.Interfaces
{
    /// <summary>A module found by GenericMainForm.LoadModulePlugins in a *Plugins.Modules*.dll file.</summary>
    public interface IPlugInModule
    {
        /// <summary>0 for a free module; otherwise matched in decimal text against StudioPlugin.PluginId.</summary>
        long PluginLicenseKey { get; }
        /// <summary>Only the first module of each name is loaded.</summary>
        string PluginName { get; }
        Version PluginVersion { get; }
        /// <summary>Adds the module to the main window at ribbon position index; licensed tells whether its licence allows use.</summary>
        void InitializeModule(GenericMainForm mainForm, int index, string applicationName, object layerManager, object mapControl, object explorerWindow, bool licensed);
        void LoadModuleState();
    }
}
