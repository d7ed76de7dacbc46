using System.Drawing;
using PT.FrameworkIntegration.UI.Forms;

namespace PT.FrameworkIntegration.UI.Interfaces
{
    /// <summary>
    /// A tool exported through MEF that GenericMainForm.LoadToolPlugins finds and places on the
    /// ribbon page ToolGroupName, panel ToolSubGroupName.
    /// </summary>
    public interface IPlugInTool
    {
        Image CustomToolIcon { get; }
        string ToolGroupName { get; }
        string ToolSubGroupName { get; }
        string ToolName { get; }
        string ToolDescription { get; }
        bool ToolActive { get; }
        /// <summary>Set by the loader: true for key 0 or a licensed key.</summary>
        bool ToolLicensed { get; set; }
        /// <summary>0 for a free tool; otherwise matched in decimal text against StudioPlugin.PluginId.</summary>
        long PluginLicenseKey { get; }
        /// <summary>Opens the tool in the main window.</summary>
        void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow);
    }
}
