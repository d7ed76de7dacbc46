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

        /// <summary>Runs the tool as its ribbon button does and returns the dialog it opened.</summary>
        public static Form Open(IPlugInTool tool, GenericMainForm host)
        {
            tool.InitializeTool(host, null, null, null);
            Application.DoEvents();
            return Application.OpenForms.Cast<Form>().Last();
        }

        /// <summary>Clicks the OK button of a dialog of the project's base form.</summary>
        public static void ClickOk(Form dialog)
        {
            ((Button)typeof(CalviNor.Generic.UI.Controls.GenericForm).GetField("btnOK", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dialog)).PerformClick();
            Application.DoEvents();
        }
    }
}
