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
    public class RiskNotificationTool : DialogPlugInTool
    {
        public RiskNotificationTool()
            : base(Resources.RiskManagementModule_InitializeModule_Risk_Management, Resources.RiskManagementModule_InitializeModule_Administration.Trim(),
                   "Send Notification", "Sends a message by e-mail or SMS to a person or a group.", Resources.PropertiesMulti, () => new DlgSendCustomNotification()) { }
    }
}
