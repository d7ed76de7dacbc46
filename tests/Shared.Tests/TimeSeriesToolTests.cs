/*
 * Drives the time-series dialog against the shared test database. The first test opens the add
 * tool through a ToolHost and sets the dialog's parameter, station and one value directly on its
 * controls. It presses OK, then reads the series back in a fresh session and deletes what it made.
 * The second saves a two-value series, reloads it in a session disposed before the dialog opens,
 * and checks the dialog still lists both values.
 */
using System.Linq;
using System.Windows.Forms;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using CalviNor.Shared.UI;
using PT.FrameworkIntegration.DAL;
using Tests.Common;
using Xunit;

namespace Shared.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, so tests sharing this database do not
    /// see each other's records mid-test.
    /// </summary>
    [Collection("Shared database")]
    public class TimeSeriesToolTests
    {
        [Fact]
        public void NewTimeSeriesSavesTheSeriesOfTheParameterAndStationChosenWithTheValuesTyped()
        {
            // Saved and committed before the tool opens, so the dialog's combo boxes can list
            // them.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(new Parameter("stage", "Stage"));
                scope.Save(new MonitoringStation("Almourol"));
            }
            using (var studio = new ToolHost())
            {
                studio.LoadTools();
                studio.Tools.OfType<TimeSeriesAddTool>().Single().InitializeTool(studio, null, null, null);
                // Lets the tool show its dialog before it is looked up among the open forms.
                Application.DoEvents();
                var dialog = Application.OpenForms.OfType<DlgTimeSeriesAddOrEdit>().Single();
                var parameters = Forms.Descendants(dialog).OfType<ComboBox>().Single(c => c.Name == "parameterKryptonComboBox");
                parameters.SelectedItem = parameters.Items.Cast<Parameter>().Single(p => p.Name == "stage");
                var stations = Forms.Descendants(dialog).OfType<ComboBox>().Single(c => c.Name == "monitoringStationKryptonComboBox");
                stations.SelectedItem = stations.Items.Cast<MonitoringStation>().Single(s => s.Name == "Almourol");
                var buttons = Forms.Descendants(dialog).OfType<Button>().ToList();
                // Raises Validating and Validated on the child controls, as a user's tab-out
                // would, for the selections made in code.
                dialog.ValidateChildren();

                buttons.Single(b => b.Text == "Add").PerformClick();
                // Remove is enabled after Add, showing a row now exists.
                Assert.True(buttons.Single(b => b.Text == "Remove").Enabled);
                // Column 1 of the new row takes the value; OK then saves the series.
                Forms.Descendants(dialog).OfType<DataGridView>().Single().Rows[0].Cells[1].Value = 20.0;
                buttons.Single(b => b.Text == "OK").PerformClick();
            }

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var dal = new SharedDAL(scope);
                var series = dal.TimeSeries.GetByParameter(dal.Parameter.GetByName("stage")).Single();
                Assert.Equal("Almourol", series.MonitoringStation.Name);
                Assert.Equal(new[] { 20.0 }, series.Values.Select(v => v.Value));
                // The other tests list every parameter of the shared database.
                scope.Delete(series);
                // The series goes before the station and parameter it refers to.
                scope.Delete(series.MonitoringStation);
                scope.Delete(series.Parameter);
            }
        }

        [Fact]
        public void StoredSeriesOpenedFromAnotherSessionShowsItsValues()
        {
            TimeSeries series;
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var parameter = new Parameter("discharge", "Discharge");
                scope.Save(parameter);
                series = new TimeSeries(parameter, TimeSeries.TimeSeriesTypes.Hourly);
                series.AddSeriesValue(new TimeSeriesValue(new System.DateTime(2020, 1, 1), 3));
                series.AddSeriesValue(new TimeSeriesValue(new System.DateTime(2020, 1, 1, 1, 0, 0), 4));
                scope.Save(series);
            }
            // Loaded in a session that is closed when the dialog opens: its values are not read yet.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                series = new SharedDAL(scope).TimeSeries.GetByID(series.ID);

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            using (var dialog = new DlgTimeSeriesAddOrEdit(scope, series, false, true, CalviNor.Generic.UI.Controls.CalviNorApplications.CalviNorHydrology))
            {
                dialog.Show();
                Application.DoEvents();
                // The grid's rows are bound to the series' TimeSeriesValue objects, read through
                // DataBoundItem.
                Assert.Equal(new[] { 3.0, 4 }, Forms.Descendants(dialog).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Select(r => ((TimeSeriesValue)r.DataBoundItem).Value));
                // Cleanup goes through the dialog's own scope, the series before its parameter.
                scope.Delete(series);
                scope.Delete(series.Parameter);
            }
        }
    }
}
