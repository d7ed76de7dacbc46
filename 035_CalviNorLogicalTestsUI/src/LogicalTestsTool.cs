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
    public class LogicalTestsTool : DialogPlugInTool
    {
        /// <summary>
        /// Opens the list; no reservoir names are known here.
        /// </summary>
        public LogicalTestsTool()
            : base("Data Base", "Logical Tests", "Logical Tests", "Lists, adds, edits and removes the logical tests.", Resources.Edit, () => new DlgLogicalTest(new List<string>())) { }
    }
}
