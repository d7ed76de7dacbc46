using System.ComponentModel.Composition;
using System.Drawing;
using CalviNor.RiskManagement.UI.Properties;
using PT.FrameworkIntegration.UI.Forms;
using PT.FrameworkIntegration.UI.Interfaces;

namespace CalviNor.RiskManagement.UI
{
    /// <summary>
    /// The studio tool that sends a notification by e-mail or SMS to a person or group (GenericMainForm.LoadToolPlugins
    /// finds it through MEF).
    /// </summary>
    [Export(typeof(IPlugInTool))]
    public class RiskNotificationTool : IPlugInTool
    {
        public Image CustomToolIcon { get { return Resources.PropertiesMulti; } }
        public string ToolGroupName { get { return Resources.RiskManagementModule_InitializeModule_Risk_Management; } }
        public string ToolSubGroupName { get { return Resources.RiskManagementModule_InitializeModule_Administration.Trim(); } }
        public string ToolName { get { return "Send Notification"; } }
        public string ToolDescription { get { return "Sends a message by e-mail or SMS to a person or a group."; } }
        public bool ToolActive { get { return true; } }
        public bool ToolLicensed { get; set; }
        public long PluginLicenseKey { get { return 0; } }

        public void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow)
        {
            new DlgSendCustomNotification().Show(mainWindow);
        }
    }
}
