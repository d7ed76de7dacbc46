using System.Linq;
using System.Windows.Forms;
using CalviNor.EnvironmentalMonitoring.UI;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;
using Tests.Common;
using Xunit;

namespace EnvMonitoring.Tests
{
    [Collection("Database")]
    public class ToolTests
    {
        [Fact]
        public void StudioFindsTheToolsAndEachOpensItsDialog()
        {
            // The INAG parameter dialog links to a stored parameter: a new database needs one.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                scope.Save(new Parameter("water temperature"));
            using (var host = new ToolHost())
            {
                host.LoadTools();
                var tools = host.Tools.OfType<EnvironmentalMonitoringTool>().ToList();

                Assert.Equal(9, tools.Count);
                Assert.All(tools, t => Assert.True(t.ToolLicensed && t.ToolGroupName == "Data Base"));
                foreach (var tool in tools)
                {
                    tool.InitializeTool(host, null, null, null);
                    Application.DoEvents();
                    Form dialog = Application.OpenForms.Cast<Form>().Last();
                    Assert.StartsWith("Dlg", dialog.GetType().Name);
                    Assert.True(dialog.Visible);
                    dialog.Close();
                }
            }
        }
    }
}
