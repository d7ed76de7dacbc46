using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using CalviNor.LogicalTests.UI.Properties;
using PT.FrameworkIntegration.UI.Forms;
using PT.FrameworkIntegration.UI.Interfaces;

namespace CalviNor.LogicalTests.UI
{
    /// <summary>
    /// The studio tool that opens the list of logical tests (GenericMainForm.LoadToolPlugins finds it through MEF).
    /// </summary>
    [Export(typeof(IPlugInTool))]
    public class LogicalTestsTool : IPlugInTool
    {
        public Image CustomToolIcon { get { return Resources.Edit; } }
        public string ToolGroupName { get { return "Data Base"; } }
        public string ToolSubGroupName { get { return "Logical Tests"; } }
        public string ToolName { get { return "Logical Tests"; } }
        public string ToolDescription { get { return "Lists, adds, edits and removes the logical tests."; } }
        public bool ToolActive { get { return true; } }
        public bool ToolLicensed { get; set; }
        public long PluginLicenseKey { get { return 0; } }

        /// <summary>
        /// Opens the list; no reservoir names are known here.
        /// </summary>
        public void InitializeTool(GenericMainForm mainWindow, object layerManager, object mapControl, object explorerWindow)
        {
            new DlgLogicalTest(new List<string>()).Show(mainWindow);
        }
    }
}
