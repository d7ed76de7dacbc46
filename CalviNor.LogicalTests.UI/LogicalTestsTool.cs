using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.LogicalTests.UI.Properties;
using PT.FrameworkIntegration.DAL;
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
        /// Opens the list; the water-level tests choose among the names of the water containers.
        /// </summary>
        public LogicalTestsTool()
            : base("Data Base", "Logical Tests", "Logical Tests", "Lists, adds, edits and removes the logical tests.", Resources.Edit, () => new DlgLogicalTest(WaterContainerNames())) { }

        private static IList<string> WaterContainerNames()
        {
            using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                return new HydraulicStructuresDAL(scope).WaterContainer.GetAll().Select(w => w.Name).ToList();
        }
    }
}
