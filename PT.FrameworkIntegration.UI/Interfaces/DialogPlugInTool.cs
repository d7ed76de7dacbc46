using System;
using System.Drawing;
using System.Windows.Forms;
using PT.FrameworkIntegration.DAL;
using PT.FrameworkIntegration.UI.Forms;

namespace PT.FrameworkIntegration.UI.Interfaces
{
    /// <summary>
    /// A free studio tool (key 0) on the ribbon page groupName, panel subGroupName that opens its dialog beside the
    /// main window; GenericMainForm.LoadToolPlugins finds each exported one through MEF.
    /// </summary>
    public abstract class DialogPlugInTool : IPlugInTool
    {
        private readonly Func<Form> createDialog;

        protected DialogPlugInTool(string groupName, string subGroupName, string toolName, string toolDescription, Image icon, Func<Form> createDialog)
        {
            ToolGroupName = groupName;
            ToolSubGroupName = subGroupName;
            ToolName = toolName;
            ToolDescription = toolDescription;
            CustomToolIcon = icon;
            this.createDialog = createDialog;
        }

        /// <summary>A tool whose add/edit dialog works in a session scope of its own, closed with the dialog.</summary>
        protected DialogPlugInTool(string groupName, string subGroupName, string toolName, string toolDescription, Image icon, Func<ISessionScope, Form> createDialog)
            : this(groupName, subGroupName, toolName, toolDescription, icon, InOwnScope(createDialog)) { }

        /// <summary>The dialog in a session scope of its own, closed with the dialog.</summary>
        protected static Func<Form> InOwnScope(Func<ISessionScope, Form> createDialog)
        {
            return () =>
            {
                ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope();
                Form dialog = createDialog(scope);
                dialog.FormClosed += (s, e) => scope.Dispose();
                return dialog;
            };
        }

        public Image CustomToolIcon { get; private set; }
        public string ToolGroupName { get; private set; }
        public string ToolSubGroupName { get; private set; }
        public string ToolName { get; private set; }
        public string ToolDescription { get; private set; }
        public bool ToolActive { get { return true; } }
        public bool ToolLicensed { get; set; }
        public long PluginLicenseKey { get { return 0; } }

        public virtual void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow)
        {
            createDialog().Show(mainWindow);
        }
    }
}
