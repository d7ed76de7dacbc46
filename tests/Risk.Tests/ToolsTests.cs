/*
 * Checks that the studio finds the logical test, geo reference import and notification tools, that
 * each reports itself licensed, and that starting them leaves exactly one visible form of each
 * expected type open. All four are started before a single pump of the message queue.
 */
using System.Linq;
using System.Windows.Forms;
using CalviNor.GeographicFeatures.UI;
using CalviNor.LogicalTests.UI;
using CalviNor.RiskManagement.UI;
using PT.FrameworkIntegration.UI.Interfaces;
using Tests.Common;
using Xunit;

namespace Risk.Tests
{
    [Collection("Database")]
    public class ToolsTests
    {
        [Fact]
        public void StudioFindsEachToolAndTheToolOpensItsForm()
        {
            using (var studio = new ToolHost())
            {
                studio.LoadTools();
                var tools = new IPlugInTool[] { studio.Tools.OfType<LogicalTestsTool>().Single(), studio.Tools.OfType<GeoReferenceBaseImportTool>().Single(), studio.Tools.OfType<GeoReferenceBaseImportFromNamedGeometryCollectionTool>().Single(), studio.Tools.OfType<RiskNotificationTool>().Single() };

                foreach (var tool in tools)
                {
                    Assert.True(tool.ToolLicensed);
                    tool.InitializeTool(studio, null, null, null);
                }
                Application.DoEvents();

                var forms = Application.OpenForms.Cast<Form>().ToList();
                Assert.Single(forms.OfType<DlgLogicalTest>(), f => f.Visible);
                Assert.Single(forms.OfType<DlgGeoReferenceBaseImportFromShapeFile>(), f => f.Visible);
                Assert.Single(forms.OfType<DlgGeoReferenceBaseImportFromNamedGeometryCollection>(), f => f.Visible);
                Assert.Single(forms.OfType<DlgSendCustomNotification>(), f => f.Visible);
                // Closing every open form keeps later tests' Single lookups on
                // Application.OpenForms from seeing these.
                forms.ForEach(f => f.Close());
            }
        }
    }
}
