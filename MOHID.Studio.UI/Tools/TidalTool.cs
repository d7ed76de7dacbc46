/*
 * Defines BasePluginTool, the shared IPlugInTool implementation, and the exported tidal file tool.
 * Each derived tool passes its dialog type, icon and menu texts to the constructor, which sizes
 * the icon to 32×32 and stores the rest in properties with private setters. When the host starts a
 * tool, InitializeTool creates a new dialog from the stored type and docks it into the main
 * window, along with the layer manager, map control and explorer.
 */
using CalviNor.Plugins.Modules.TidalTool;
using MOHID.Studio.UI.Properties.Tida.Properties;
using PT.FrameworkIntegration.UI.Forms;
using PT.FrameworkIntegration.UI.Interfaces;
using System;
using System.ComponentModel.Composition;

namespace MOHID.Studio.UI.Tools
{
    public class BasePluginTool : IPlugInTool
    {
        /// <summary>
        /// The dialog type created on each InitializeTool call; overrides of that method may build
        /// a different window.
        /// </summary>
        private Type _baseTool;

        public BasePluginTool(Type tool,
                               System.Drawing.Image icon,
                               string groupName,
                               string subGroupName,
                               string name,
                               string description)
        {
            _baseTool = tool;
            if (icon != null)
            {
                // Any size other than 32×32 is redrawn into a new 32×32 bitmap, as with a 16×16 or
                // a 32×48 image; a null icon leaves CustomToolIcon null.
                if (icon.Size.Height != 32 ||
                    icon.Size.Width != 32)
                {
                    icon = new System.Drawing.Bitmap(icon, new System.Drawing.Size(32, 32));
                }
                CustomToolIcon = icon;
            }
            ToolGroupName = groupName;
            ToolSubGroupName = subGroupName;
            ToolName = name;
            ToolDescription = description;
        }

        #region IPlugInTool

        public System.Drawing.Image CustomToolIcon { get; private set; }
        public string ToolGroupName { get; private set; }
        public string ToolSubGroupName { get; private set; }
        public string ToolName { get; private set; }
        public string ToolDescription { get; private set; }
        public virtual bool ToolActive { get { return true; } }
        public bool ToolLicensed { get; set; }

        public virtual void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow)
        {
            // Activator needs a public parameterless constructor, and the as cast gives null when
            // the type is not a GenericMapToolWindow.
            var dlg = (Activator.CreateInstance(_baseTool) as GenericMapToolWindow);

            GenericMapToolWindow.ShowToolWindow(
                                                        dlg,
                                                        (CalviNor.GIS.LayerManager.LayerManager)layerManager,
                                                        (CalviNor.GIS.UI.MapControl)mapControl,
                                                        mainWindow.dockPanelMain,
                                                        (CalviNor.Studio.API.IExplorerWindowAPI)explorerWindow);
        }
        /// <summary>
        /// Always 0 here, and not virtual, so derived tools do not override it.
        /// </summary>
        public long PluginLicenseKey
        {
            get { return 0; }
        }

        #endregion IPlugInTool
    }

    [Export(typeof(IPlugInTool))]
    public class TidalTool : BasePluginTool
    {
        public TidalTool()
            : base(typeof(DlgTidalTool),
                    Resources.TidalTool,
                    "MOHID Files",
                    "MOHID Water",
                    "Generate Tidal File",
                    "Generate a tide input file from FES global data set.")
        {

        }
    }
}
