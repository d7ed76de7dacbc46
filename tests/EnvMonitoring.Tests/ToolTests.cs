/*
 * Loads the studio tools into a host and drives their WinForms dialogs. The first test opens every
 * EnvironmentalMonitoringTool and checks that each shows a visible dialog. The second fills the
 * insert-values dialog, adds three values and saves, then checks that a visit was stored. Controls
 * are found by name, so renaming a control in a dialog breaks these tests.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CalviNor.EnvironmentalMonitoring.Business.Views;
using CalviNor.EnvironmentalMonitoring.DAL;
using CalviNor.EnvironmentalMonitoring.Domain;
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

                // Nine tools are expected, all licensed and all in the "Data Base" group.
                Assert.Equal(9, tools.Count);
                Assert.All(tools, t => Assert.True(t.ToolLicensed && t.ToolGroupName == "Data Base"));
                foreach (var tool in tools)
                {
                    // DoEvents lets the new dialog show before OpenForms is read. The last open
                    // form is taken as the dialog just opened, so each one is closed before the
                    // next tool runs.
                    tool.InitializeTool(host, null, null, null);
                    Application.DoEvents();
                    Form dialog = Application.OpenForms.Cast<Form>().Last();
                    Assert.StartsWith("Dlg", dialog.GetType().Name);
                    Assert.True(dialog.Visible);
                    dialog.Close();
                }
            }
        }

        [Fact]
        public void InsertCampaignValuesShowsItsAddButtonAndSavesTheAddedValues()
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                // The campaign runs from yesterday to tomorrow so any time today lies inside it.
                scope.Save(new FieldCampaign(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1), "Insert visit"));
                scope.Save(new Parameter("dissolved oxygen"));
                scope.Save(new MonitoringStation("Alvito", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(1, 2)));
            }
            using (var host = new ToolHost())
            {
                host.LoadTools();
                Form dialog = Forms.Open(host.Tools.OfType<TimeSeriesValuesInsertTool>().Single(), host);
                var campaign = (ComboBox)dialog.Controls.Find("fieldCampaignKryptonComboBox", true).Single();
                campaign.SelectedItem = campaign.Items.Cast<FieldCampaign>().Single(c => c.Description == "Insert visit");
                var add = (Button)dialog.Controls.Find("btnAdd", true).Single();
                var time = (DateTimePicker)dialog.Controls.Find("kryptonDateTimePickerTime", true).Single();

                // The fields above it fill the panel: the button must still lie inside it to be clicked.
                Assert.True(add.Parent.ClientRectangle.Contains(add.Bounds), add.Bounds + " lies outside " + add.Parent.ClientRectangle);
                // The time is set from the text length: "4.5" goes in at 03:00 and "< 0.5 LQ" at
                // 08:00. The picker still shows that last time after the add.
                foreach (string value in new[] { "4.5", "< 0.5 LQ" })
                {
                    dialog.Controls.Find("kryptonTextBoxValue", true).Single().Text = value;
                    time.Value = DateTime.Today.AddHours(value.Length);
                    add.PerformClick();
                }
                Assert.Equal("08:00", time.Text);
                // A limit text with the same limit also picked is scaled once.
                ((ComboBox)dialog.Controls.Find("kryptonComboBoxLimit", true).Single()).SelectedItem = "Quantification";
                // The text box still holds "< 0.5 LQ", so the third add repeats that text with the
                // limit now also picked.
                time.Value = DateTime.Today.AddHours(9);
                add.PerformClick();
                var grid = (DataGridView)dialog.Controls.Find("timeSeriesKryptonDataGridView", true).Single();
                // The third row holds 0.5 × -1e50 = -5e49, the limit applied once, not twice.
                Assert.Equal(-5e49, ((TimeSeriesValuesParseFromExcelView)grid.Rows[2].DataBoundItem).Value);
                ((Button)dialog.Controls.Find("kryptonButtonSave", true).Single()).PerformClick();
                dialog.Close();
            }

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var campaign = new EnvironmentalMonitoringDAL(scope).FieldCampaign.GetAll().Single(c => c.Description == "Insert visit");
                // Only one station exists and all three values fall on one day, and a single visit
                // results.
                Assert.Single(new EnvironmentalMonitoringDAL(scope).VisitedPoint.GetByFieldCampaign(campaign));
            }
        }
    }
}
