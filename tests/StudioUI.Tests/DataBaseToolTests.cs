/*
 * Drives the studio's data-base, risk-management and graph tools through their real Windows Forms
 * dialogs. Each test seeds the shared database in a session scope, opens the tool as the ribbon
 * does by calling InitializeTool on a shown GenericMainForm, finds the dialog among the open
 * forms, and pumps messages with Application.DoEvents so its load handlers fill the controls.
 * Windows a click opens are handled through StudioUIFixture.Answer, which pairs an action with
 * handlers for those windows; private controls are reached by reflection through Field. Results
 * are then read from the controls or back from the database.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalviNor.Comunication.DAL;
using CalviNor.Comunication.Domain;
using CalviNor.GeographicFeatures.DAL;
using CalviNor.GeographicFeatures.UI;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.LogicalTests.Domain;
using CalviNor.LogicalTests.UI;
using CalviNor.RiskManagement.Domain;
using CalviNor.RiskManagement.UI;
using CalviNor.Utils.Presenter;
using CalviNor.Utils.Presenter.UI;
using CalviNor.XYGraph.UI;
using PT.FrameworkIntegration.DAL;
using PT.FrameworkIntegration.UI.Forms;
using Tests.Common;
using Xunit;

namespace StudioUI.Tests
{
    /// <summary>The studio tools of the "Data Base" and "Risk Management" pages and the graph window, each opened as the ribbon does.</summary>
    [Collection("StudioUI")]
    public class DataBaseToolTests
    {
        private readonly StudioUIFixture fixture;

        public DataBaseToolTests(StudioUIFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void LogicalTests_ListsTestsOfSeveralKindsInTheirColumns()
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                // The combination is saved after its two operands so it can refer to them.
                var night = new TimeOfDayTest { Name = "Night" };
                var sundays = new DayOfWeekTest { Name = "Sundays", DayOfWeek = DayOfWeekTypes.Sunday };
                scope.Save(night);
                scope.Save(sundays);
                scope.Save(new LogicalCombination(LogicalCombination.LogicalOperators.And, night, sundays) { Name = "Sunday nights" });
            }
            using (var main = new GenericMainForm())
            {
                main.Show();
                // The tool gets the main form and null for its other arguments, and opens the
                // dialog the next line expects to be the only one of its kind.
                new LogicalTestsTool().InitializeTool(main, null, null, null);
                var dialog = Application.OpenForms.OfType<DlgLogicalTest>().Single();
                Application.DoEvents();

                // Each row's cells are joined into one string; rows starting "Alqueva" are dropped
                // because other tests in the collection save tests of that name in the shared
                // database, and the rest are expected sorted by name.
                var rows = Forms.Descendants(dialog).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>();
                Assert.Equal(new[] { "Night Night TimeOfDay", "Sunday nights (Night And Sundays) LogicalCombination", "Sundays Sundays DayOfWeek" },
                    rows.Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).Where(r => !r.StartsWith("Alqueva")));
                dialog.Close();
            }
        }

        [Fact]
        public void LogicalTests_WaterLevelTestChoosesAmongTheWaterContainers()
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(new ValleyDamedReservoir { Name = "Odivelas" });
                scope.Save(new ValleyDamedReservoir { Name = "Alqueva" });
                // The water level test names its container as a string rather than holding a
                // reference to it.
                scope.Save(new WaterLevelInWaterContainer { Name = "Alqueva high", WaterContainerName = "Alqueva", WaterLevel = 150 });
            }
            using (var main = new GenericMainForm())
            {
                main.Show();
                new LogicalTestsTool().InitializeTool(main, null, null, null);
                var dialog = Application.OpenForms.OfType<DlgLogicalTest>().Single();
                Application.DoEvents();
                var grid = Forms.Descendants(dialog).OfType<DataGridView>().Single();
                // Making this row current chooses the test the Edit button opens.
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => "Alqueva high".Equals(r.Cells[0].Value)).Cells[0];

                ComboBox reservoirs = null;
                // Edit opens a dialog; the handler keeps its first combo box and confirms with OK,
                // so the box can be checked after the dialog is gone.
                StudioUIFixture.Answer(() => StudioUIFixture.Click(dialog, "Edit"), edit =>
                {
                    reservoirs = Forms.Descendants(edit).OfType<ComboBox>().First();
                    StudioUIFixture.Click(edit, "OK");
                });
                // Both saved reservoirs are offered, sorted here because the list order is not
                // checked, and the test's own container is preselected.
                Assert.Equal(new[] { "Alqueva", "Odivelas" }, reservoirs.Items.Cast<string>().OrderBy(n => n));
                Assert.Equal("Alqueva", reservoirs.SelectedItem);
                dialog.Close();
            }
        }

        [Fact]
        public void LogicalTests_DayOfWeekTestNamesTheWorkingDaysWorkday()
        {
            // As Add other > Day of Week opens it.
            var pumpingDays = new DayOfWeekTest { Name = "Alqueva pumping days" };
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            using (var dialog = new DlgLogicalDayOfWeekAddOrEdit(scope, pumpingDays))
            {
                dialog.Show();
                var days = Forms.Descendants(dialog).OfType<ComboBox>().First();
                Assert.Equal(new[] { "Sunday", "Saturday", "Workday" }, days.Items.Cast<object>().Select(d => d.ToString()));
                // Index 2 is "Workday", the third entry listed above.
                days.SelectedIndex = 2;
                StudioUIFixture.Click(dialog, "OK");
            }
            // The working days chosen, the test passes on a Tuesday.
            CalviNor.LogicalTests.Business.LogicalTestHandler.PerformLogicalTest(pumpingDays, null, new DateTime(2020, 1, 7));
            // With the working days chosen, evaluation on that Tuesday is expected to set the
            // result to Pass.
            Assert.Equal(LogicalTest.Results.Pass, pumpingDays.CurrentResult);
        }

        [Fact]
        public void SendNotification_QueuesAnSmsForEachPersonOfTheGroupWhenTheDialogCloses()
        {
            var group = new PersonGroup("Wardens");
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                group.Persons.Add(new Person("Ana", "Silva", "+351910000001", "ana@localhost"));
                group.Persons.Add(new Person("Bruno", "Costa", "+351910000002", "bruno@localhost"));
                // Persons are saved before the group that lists them.
                foreach (Person person in group.Persons) scope.Save(person);
                scope.Save(group);
            }
            // The mail server is down: nothing listens on its port.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var mail = CalviNor.Utils.Configuration.CurrentConfiguration;
            mail.SMTPPort = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            mail.Save();
            listener.Stop();
            string caption = null;
            using (var main = new GenericMainForm())
            {
                main.Show();
                new RiskNotificationTool().InitializeTool(main, null, null, null);
                var dialog = Application.OpenForms.OfType<DlgSendCustomNotification>().Single();
                Application.DoEvents();
                var to = Forms.Descendants(dialog).OfType<ComboBox>().Single();
                // The group saved above is picked by ID among the recipients the combo offers.
                to.SelectedItem = to.Items.Cast<RiskInformationRecipient>().Single(r => r.ID == group.ID);
                Forms.Descendants(dialog).OfType<CheckBox>().Single(c => c.Text == "SMS").Checked = true;
                Forms.Descendants(dialog).OfType<CheckBox>().Single(c => c.Text == "E-mail").Checked = true;
                Forms.Descendants(dialog).OfType<RichTextBox>().Single().Text = "Dam gate opening at 14:00";

                // Send raises a message box; its caption is kept and the box closed with OK.
                StudioUIFixture.Answer(() => StudioUIFixture.Click(dialog, "Send"), box => { caption = box.Text; StudioUIFixture.Click(box, "OK"); });
                // The SMS messages are expected to be queued when the dialog closes, so the
                // database is read only after Close.
                StudioUIFixture.Click(dialog, "Close");
            }
            // The e-mails were not sent, and the box says so.
            Assert.Equal("WARNING", caption);
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                // The outbox is shared by the collection, so at most ten messages are read and
                // filtered to this test's text; one SMS per group member is expected.
                var queued = new ComunicationDal(scope).SMSMessage.GetOutboxMessages(10).Where(s => s.Message == "Dam gate opening at 14:00");
                Assert.Equal(new[] { "+351910000001", "+351910000002" }, queued.Select(s => s.PhoneNumber).OrderBy(p => p));
            }
        }

        [Fact]
        public void ImportAreasFromShapefile_SavesTheTickedFeaturesAsAreas()
        {
            // The three names are passed to the shapefile helper, whose returned path is fed to
            // the dialog below.
            string file = Shapefile.Squares("Tagus", "Sado", "Aveiro");
            using (var main = new GenericMainForm())
            {
                main.Show();
                new GeoReferenceBaseImportTool().InitializeTool(main, null, null, null);
                var dialog = Application.OpenForms.OfType<DlgGeoReferenceBaseImportFromShapeFile>().Single();
                Application.DoEvents();
                // The private file dialog gets its file name before Browse, so the open dialog
                // only needs Open.
                Field<OpenFileDialog>(dialog, "openFileDialogBrowse").FileName = file;
                StudioUIFixture.Answer(() => StudioUIFixture.Click(dialog, "Browse..."), open => StudioUIFixture.Click(open, "Open"));

                var rows = Field<DataGridView>(dialog, "namedGeometryKryptonDataGridView").Rows.Cast<DataGridViewRow>().ToList();
                // Features are listed sorted by name in column 1; ticking column 0 of rows 0 and 2
                // chooses Aveiro and Tagus.
                Assert.Equal(new[] { "Aveiro", "Sado", "Tagus" }, rows.Select(r => r.Cells[1].Value));
                rows[0].Cells[0].Value = rows[2].Cells[0].Value = true;
                // Import raises a message box, closed with OK, before OK closes the dialog.
                StudioUIFixture.Answer(() => StudioUIFixture.Click(dialog, "Import"), box => StudioUIFixture.Click(box, "OK"));
                StudioUIFixture.Click(dialog, "OK");
            }
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                Assert.Equal(new[] { "Aveiro", "Tagus" }, new GeographicFeaturesDAL(scope).GeoReferenceBase.GetAll().Select(g => g.Name).OrderBy(n => n));
        }

        [Fact]
        public void TimeSeriesFileOpensInAGraphWindowWithASeriesPerColumn()
        {
            // The file has a header with the initial time and hour units, a column-name line, then
            // rows between the series markers.
            string file = Path.Combine(fixture.Folder, "Lisbon_Tide.srh");
            File.WriteAllLines(file, new[] { "NAME : Lisbon", "SERIE_INITIAL_DATA : 2026 12 10 0 0 0", "TIME_UNITS : HOURS", "", "Hours water_level temperature", "<BeginTimeSerie>" }
                .Concat(Enumerable.Range(0, 49).Select(h => h + " " + (2 + Math.Sin(h / 2.0)) + " " + (14 + h % 3))).Concat(new[] { "<EndTimeSerie>" }));
            using (var main = new GenericMainForm())
            {
                main.Show();
                // Opening the file docks a GraphWindow into the main form's dock panel, where the
                // next line expects exactly one.
                new XYGraphModuleStudio(main.dockPanelMain).NewWindowFromFile(file);
                var window = main.dockPanelMain.Contents.OfType<GraphWindow>().Single();
                Application.DoEvents();

                Assert.True(window.Visible);
                // Series are named from the column headers, underscores turned to spaces, each
                // after " - "; the time column gives none.
                Assert.Equal(new[] { " - water level", " - temperature" }, window.Series.Select(s => s.Name));
                Assert.All(window.Series, s => Assert.Equal(49, s.Points.Count));
                // X values are OLE Automation dates; the last point, hour 48, falls two days after
                // the initial time.
                Assert.Equal(new DateTime(2026, 12, 12), DateTime.FromOADate(window.Series[0].Points.Last().XValue));
                var split = Field<ComponentFactory.Krypton.Toolkit.KryptonSplitContainer>(window, "kryptonSplitContainer1");
                // The second assert message states the layout rule checked: the chart side of the
                // split is wider.
                Assert.True(split.Panel2.Width > split.Panel1.Width, "the chart gets the wider side of the window");

                // A click on a series' Visible box (the grid's content click, as the mouse gives it) hides the series.
                var grid = Field<DataGridView>(window, "kryptonDataGridView1");
                grid.CurrentCell = grid.Rows[1].Cells[0];
                // OnCellContentClick is protected, so it is invoked by reflection to raise the
                // grid's CellContentClick for column 0 of row 1, the second series' Visible box.
                typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 1) });
                Assert.Equal(new[] { true, false }, window.Series.Select(s => s.Enabled));

                // A change in the series editor (its property grid sets the width of the series it shows) redraws the chart.
                bool redrawn = false;
                // The flag records any invalidation of the chart after the edit.
                Field<GraphControl>(window, "graphControl1").Chart.Invalidated += (s, e) => redrawn = true;
                var series = Field<UCSeriesControl>(window, "ucSeriesControl1").Series;
                // The value is set through the same property descriptor a PropertyGrid uses, so
                // its change notifications fire as in the editor.
                System.ComponentModel.TypeDescriptor.GetProperties(series)["BorderWidth"].SetValue(series, 8);
                Assert.True(redrawn, "the chart is redrawn with the edited series");
            }
        }

        [Fact]
        public void GraphExport_PlacesTheGraphsImageInThePresentersArea()
        {
            string file = Path.Combine(fixture.Folder, "Cascais_Tide.srh");
            File.WriteAllLines(file, new[] { "SERIE_INITIAL_DATA : 2026 12 10 0 0 0", "TIME_UNITS : HOURS", "Hours water_level temperature", "<BeginTimeSerie>", "0 2 14", "1 3 15", "<EndTimeSerie>" });
            using (var main = new GenericMainForm())
            {
                main.Show();
                new XYGraphModuleStudio(main.dockPanelMain).NewWindowFromFile(file);
                var window = main.dockPanelMain.Contents.OfType<GraphWindow>().Single();
                Application.DoEvents();
                // The export button's click handler is private; it is invoked with the window as
                // sender.
                var export = typeof(GraphWindow).GetMethod("buttonSpecHeaderGroupExport_Click", BindingFlags.NonPublic | BindingFlags.Instance);

                StudioUIFixture.Answer(() => export.Invoke(window, new object[] { window, EventArgs.Empty }), dialog =>
                {
                    var areas = Forms.Descendants(dialog).OfType<CheckedListBox>().Single();
                    // Every area the dialog lists is ticked before OK.
                    for (int i = 0; i < areas.Items.Count; i++) areas.SetItemChecked(i, true);
                    StudioUIFixture.Click(dialog, "OK");
                });

                // Export is expected to dock one presenter layout window whose root holds one
                // child container with a single PresenterContent.
                var presenter = main.dockPanelMain.Contents.OfType<PresenterLayoutWindow>().Single();
                var image = (Bitmap)Assert.IsType<PresenterContent>(presenter.RootContainer.ChildContainer.Single().Controls.Cast<Control>().Single()).BackgroundImage;
                // The middle column of the image is scanned top to bottom; the check passes if any
                // pixel there is SteelBlue.
                Assert.Contains(Color.SteelBlue.ToArgb(), Enumerable.Range(0, image.Height).Select(y => image.GetPixel(image.Width / 2, y).ToArgb()));
            }
        }

        /// <summary>
        /// GetField on the runtime type does not return private fields declared on a base class, so
        /// the field must be declared on the form's own type.
        /// </summary>
        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }
    }
}
