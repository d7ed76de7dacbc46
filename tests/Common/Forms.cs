using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PT.FrameworkIntegration.UI.Forms;
using PT.FrameworkIntegration.UI.Interfaces;

namespace Tests.Common
{
    /// <summary>The studio's main form with its tool list open to the tests.</summary>
    public class ToolHost : GenericMainForm
    {
        public IList<IPlugInTool> Tools { get { return toolList; } }

        public void LoadTools(IList<StudioPlugin> studioPlugins = null, IList<string> licensedPlugins = null)
        {
            LoadToolPlugins("Tests", null, null, studioPlugins ?? new List<StudioPlugin>(), licensedPlugins ?? new List<string>());
        }
    }

    public static class Forms
    {
        /// <summary>The controls of the control, at every depth.</summary>
        public static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }
    }
}
