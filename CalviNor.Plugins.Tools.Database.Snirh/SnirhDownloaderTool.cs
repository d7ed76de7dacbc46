/*
 * Exposes a downloader tool to the host through a MEF export of IPlugInTool, supplying a fixed
 * icon, group names and descriptive text for listing it. When the host calls InitializeTool, it
 * opens a new DlgSnirh dialog as a map tool window inside the main form's dock panel, handing over
 * the host's layer manager, map control and explorer window.
 */
using System;
using System.Drawing;

using PTUI = PT.FrameworkIntegration.UI;

using GIS = CalviNor.GIS;
using System.ComponentModel.Composition;
using CalviNor.Plugins.Tools.Database.Snirh.Properties;
using CalviNor.Studio.API;
using MOHID.Studio.UI.Tools;

namespace CalviNor.Plugins.Tools.Database.Snirh
{
    [Export(typeof(PT.FrameworkIntegration.UI.Interfaces.IPlugInTool))]
    public class SnirhDownloaderTool : PT.FrameworkIntegration.UI.Interfaces.IPlugInTool
    {     

        public Image CustomToolIcon
        {
            get { return Resources.INAG; }
        }

        public String ToolGroupName
        {
            get { return "Data Base"; }
        }
        public String ToolSubGroupName
        {
            get { return "Online Data"; }
        }
        public String ToolName
        {
            get { return "Download INAG"; }
        }
        public String ToolDescription
        {
            get { return "Tool to download times series from SNIRH (Portugal)."; }
        }
        public Boolean ToolActive
        {
            get { return true; }
        }

        public bool ToolLicensed { get; set; }

        public void InitializeTool(PTUI.Forms.GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow)
        {
            // Each `as` cast gives null instead of throwing when the host passes an object of
            // another type. mainWindow is dereferenced directly, so it must not be null.
            GenericMapToolWindow.ShowToolWindow(new DlgSnirh(), layerManager as GIS.LayerManager.LayerManager, mapControl as GIS.UI.MapControl, mainWindow.dockPanelMain, explorerWindow as IExplorerWindowAPI);
        }
        
        public long PluginLicenseKey
        {
            get { return 0; }
        }
    }
}
