/*
 * Drives the risk management tools of the ribbon through a ToolHost the way a user would. Each
 * test stores its own rows through a session scope, opens a tool's form, fills its controls and
 * clicks its buttons. It then reads the result back from a layout or configuration file, or from a
 * fresh session. The static helpers share this path: Open starts a tool and returns the form it
 * shows, Combo finds a named box, Click commits the bindings before pressing a button, and Stored
 * queries in a scope of its own. Dialogs are closed at the end, since a form left open would break
 * the Single lookups on Application.OpenForms in later tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using CalviNor.GeographicFeatures.Domain;
using CalviNor.LogicalTests.Domain;
using CalviNor.RiskManagement.Business;
using CalviNor.RiskManagement.DAL;
using CalviNor.RiskManagement.Domain;
using CalviNor.RiskManagement.UI;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;
using PT.FrameworkIntegration.UI.Interfaces;
using Tests.Common;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;
using RiskConfiguration = CalviNor.RiskManagement.Domain.Configuration;

namespace Risk.Tests
{
    /// <summary>The risk management tools of the studio's ribbon, each run on rows of its own.</summary>
    [Collection("Database")]
    public class RiskManagementToolsTests
    {
        /// <summary>
        /// Loads the studio's tools, starts the only one of type TTool and pumps the message queue
        /// once so the form it opened is listed. Single fails the test when the tool opened no
        /// TForm, or more than one, for instance one left open by an earlier test.
        /// </summary>
        static TForm Open<TTool, TForm>(ToolHost studio) where TForm : Form
        {
            studio.LoadTools();
            studio.Tools.OfType<TTool>().Cast<IPlugInTool>().Single().InitializeTool(studio, null, null, null);
            Application.DoEvents();
            return Application.OpenForms.OfType<TForm>().Single();
        }

        /// <summary>
        /// Searches the whole control tree, not only the form's direct children; Single throws if
        /// no combo box carries the name, or if two do.
        /// </summary>
        static ComboBox Combo(Control form, string name)
        {
            return Forms.Descendants(form).OfType<ComboBox>().Single(c => c.Name == name);
        }

        /// <summary>Clicks the button after the form's bindings took what was typed (as leaving a text box does).</summary>
        static void Click(Form form, string text)
        {
            // Setting Text in code does not move focus out of the box, so ValidateChildren is what
            // makes the editors push their text into their bindings before the click reads them.
            form.ValidateChildren();
            // Only visible buttons count, so a hidden button with the same text is skipped; the
            // first match in tree order is clicked.
            Forms.Descendants(form).OfType<Button>().First(b => b.Text == text && b.Visible).PerformClick();
        }

        static T Stored<T>(Func<IRiskManagementDAL, T> query)
        {
            // A new scope reads what the dialogs committed rather than objects held by another
            // session. Callers finish their query with ToList or Single inside the lambda, so
            // nothing is enumerated after the scope is disposed.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                return query(new RiskManagementDAL(scope));
        }

        [Fact]
        public void FloodRiskLevelShowsTheLevelOfTheLogicalTestsOfEachAreaAddedAndKeepsItInItsLayout()
        {
            RiskManagementDeploy.SetUpFloodRisk();
            AreaAtRisk area;
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                area = new AreaAtRisk(RiskManagementTests.SaveArea(scope, "Tomar", "1418", GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits, 300), new RiskManagementDAL(scope).RiskType.GetByType(RiskType.RiskTypes.FloodRisk));
                scope.Save(area);
                var series = new TimeSeries();
                // Five values of 20, one per hour from three hours ago to one hour ahead, so every
                // value in the test's three-hour backward step lies above its threshold of 10.
                for (int hour = -3; hour <= 1; hour++) series.AddSeriesValue(new TimeSeriesValue(DateTime.Now.AddHours(hour), 20));
                scope.Save(series);
                var above = new LogicalTimeSeriesTest { Name = "Nabao above 10", TimeSeries = series, BackwardStepTimeSpan = TimeSpan.FromHours(3), Duration = LogicalTimeSeriesTest.RefDate.AddHours(1), ThresholdValue = 10 };
                scope.Save(above);
                // Every level of the area is bound to that same test, which holds for all of them.
                foreach (RiskLevel level in area.RiskType.RiskLevels)
                    scope.Save(new RiskLevelAtAreaAtRisk(area) { RiskLevel = level, LogicalTest = above });
            }
            using (var studio = new ToolHost())
            {
                studio.Show();
                studio.LoadTools();
                studio.Tools.OfType<FloodRiskLevelTool>().Single().InitializeTool(studio, null, null, null);
                var dialog = Application.OpenForms.OfType<DlgDashBoardWindowAdd>().Single();
                ((System.Threading.Timer)typeof(UCDashBoardManager).GetField("refreshTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog.UCManager)).Dispose();
                Application.DoEvents();
                // The combo holds the areas the dialog loaded itself, not the instance saved
                // above, so the item is matched by ID.
                Combo(dialog, "areaAtRiskKryptonComboBox").SelectedItem = Combo(dialog, "areaAtRiskKryptonComboBox").Items.Cast<AreaAtRisk>().Single(a => a.ID == area.ID);

                Click(dialog, "Add");
                Application.DoEvents();
                dialog.UCManager.ForceRefresh();

                // Single also proves the tool docked exactly one window with this title.
                var window = studio.dockPanelMain.Contents.OfType<DockContent>().Single(w => w.Text == "Flood Risk Level");
                var gauge = Assert.Single(window.Controls.OfType<UCDashBoard>());
                Assert.Equal(90, gauge.DashBoard.Value);
                // The added area's ID is written to the tool's layout file, which is how the
                // layout keeps it.
                Assert.Contains("<DashBoardAreaAtRiskIDs>" + area.ID + "</DashBoardAreaAtRiskIDs>", File.ReadAllText(FloodRiskLevelTool.LayoutFile));
                // Once added, the area leaves the combo, so it cannot be added twice.
                Assert.DoesNotContain(area, Combo(dialog, "areaAtRiskKryptonComboBox").Items.Cast<AreaAtRisk>());

                // The gauge's remove button (the header button beside the collapse arrow) offers the area again.
                Forms.Descendants(gauge).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripButton>()).Single(b => b.Image != null).PerformClick();
                // Pumps the queue so the removal reaches both the window and the combo before they
                // are checked.
                Application.DoEvents();
                Assert.Empty(window.Controls.OfType<UCDashBoard>());
                Assert.Contains(area, Combo(dialog, "areaAtRiskKryptonComboBox").Items.Cast<AreaAtRisk>());
                // Closing the dialog lets the next test find a single dialog of this type.
                dialog.Close();
            }
        }

        [Fact]
        public void FloodRiskLevelScrollsToTheFifthGaugeAt1280By1000()
        {
            RiskManagementDeploy.SetUpFloodRisk();
            var areas = new System.Collections.Generic.List<AreaAtRisk>();
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                // A time-of-day test from midnight to one second before the next midnight, inside
                // the period, so it holds whenever the test runs.
                var wholeDay = new TimeOfDayTest { Name = "whole day", StartInstant = DateTime.Today, EndInstant = DateTime.Today.AddDays(1).AddSeconds(-1), InsidePeriod = true };
                scope.Save(wholeDay);
                foreach (string name in new[] { "Abrantes", "Constancia", "Santarem", "Coimbra", "Leiria" })
                {
                    // The last argument grows by 20 per area: 400, 420, 440, 460 and 480, one
                    // distinct value for each.
                    var area = new AreaAtRisk(RiskManagementTests.SaveArea(scope, name, name, GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits, 400 + 20 * areas.Count), new RiskManagementDAL(scope).RiskType.GetByType(RiskType.RiskTypes.FloodRisk));
                    scope.Save(area);
                    foreach (RiskLevel level in area.RiskType.RiskLevels)
                        scope.Save(new RiskLevelAtAreaAtRisk(area) { RiskLevel = level, LogicalTest = wholeDay });
                    areas.Add(area);
                }
            }
            // The host's fixed size sets the window height that the scroll check below depends on.
            using (var studio = new ToolHost { Size = new System.Drawing.Size(1280, 1000) })
            {
                studio.Show();
                studio.LoadTools();
                studio.Tools.OfType<FloodRiskLevelTool>().Single().InitializeTool(studio, null, null, null);
                var dialog = Application.OpenForms.OfType<DlgDashBoardWindowAdd>().Single();
                ((System.Threading.Timer)typeof(UCDashBoardManager).GetField("refreshTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog.UCManager)).Dispose();
                foreach (AreaAtRisk area in areas)
                {
                    // Each added area drops out of the combo, so every lookup runs on the list as
                    // it stands after the previous Add.
                    Combo(dialog, "areaAtRiskKryptonComboBox").SelectedItem = Combo(dialog, "areaAtRiskKryptonComboBox").Items.Cast<AreaAtRisk>().Single(a => a.ID == area.ID);
                    Click(dialog, "Add");
                    Application.DoEvents();
                }

                var window = studio.dockPanelMain.Contents.OfType<DockContent>().Single(w => w.Text == "Flood Risk Level");
                var fifth = window.Controls.OfType<UCDashBoard>().Single(g => g.AreaAtRisk.ID == areas[4].ID);
                // Scrolled down, the fifth gauge (below the window's 809 px) is seen whole.
                window.ScrollControlIntoView(fifth);
                Application.DoEvents();
                // A Bottom between Height and the client height puts the gauge's top at 0 or lower
                // and its bottom inside the view. For example, a 200 px gauge must end between 200
                // and the client height.
                Assert.InRange(fifth.Bottom, fifth.Height, window.ClientSize.Height);
                dialog.Close();
            }
            // Deleting the layout keeps these five gauges from being restored in later tests.
            File.Delete(FloodRiskLevelTool.LayoutFile);
        }

        [Fact]
        public void AreaAtRiskSavesTheAreaChosenForTheRiskTypeChosen()
        {
            RiskManagementDeploy.SetUpFloodRisk();
            RiskManagementDeploy.SetUpMeteorologicRisk();
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                RiskManagementTests.SaveArea(scope, "Castelo de Bode", "CB", GeoReferenceBase.GeoReferenceBaseTypes.WaterBodies, 400);
            using (var studio = new ToolHost())
            {
                var dialog = Open<AreaAtRiskAddTool, DlgAreaAtRiskAddOrEdit>(studio);
                // SelectedIndex is set from the enum's value, so this relies on the combo listing
                // risk types in the enum's order; the same holds for the reference type on the
                // next line.
                Combo(dialog, "riskType_RiskTypesKryptonComboBox").SelectedIndex = (int)RiskType.RiskTypes.MeteorologicalRisk;
                Combo(dialog, "geoReferenceBase_GeoReferenceBaseTypesKryptonComboBox").SelectedIndex = (int)GeoReferenceBase.GeoReferenceBaseTypes.WaterBodies;

                // OK saves a new area with the selected risk type and geo reference base.
                Click(dialog, "OK");
            }

            // Read back by risk type, the only area of the meteorological type must be the water
            // body saved above.
            var saved = Stored(dal => dal.AreaAtRisk.GetAllSortByName(RiskType.RiskTypes.MeteorologicalRisk).Select(a => a.GeoReferenceBase.Name).ToList());
            Assert.Equal(new[] { "Castelo de Bode" }, saved);
        }

        [Fact]
        public void GroupSavesItsNameAndThePersonsMovedIntoIt()
        {
            // Two persons exist, so the group can be checked to hold only the one moved into it.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(new Person("Rui", "Costa", "+351930000001", "rui@localhost"));
                scope.Save(new Person("Eva", "Lima", "+351930000002", "eva@localhost"));
            }
            using (var studio = new ToolHost())
            {
                var dialog = Open<PersonGroupAddTool, DlgPersonGroupAddOrEdit>(studio);
                Forms.Descendants(dialog).OfType<TextBox>().First(t => t.Name == "nameKryptonTextBox").Text = "Firemen";
                var available = Forms.Descendants(dialog).OfType<DataGridView>().Single(g => g.Name == "personsOutGroupKryptonDataGridView");
                // The selection is cleared first so that only the one chosen row is selected when
                // Add runs.
                available.ClearSelection();
                available.Rows.Cast<DataGridViewRow>().Single(r => ((Person)r.DataBoundItem).FirstName == "Eva").Selected = true;

                // Add moves the selected rows into the group; OK then stores the name and the
                // members.
                Click(dialog, "Add");
                Click(dialog, "OK");
            }

            Assert.Equal(new[] { "Eva" }, Stored(dal => dal.PersonGroup.GetAll().Single(g => g.Name == "Firemen").Persons.Select(p => p.FirstName).ToList()));
        }

        [Fact]
        public void RiskInformationSavesTheRuleOfAnAreaLevelAndRecipient()
        {
            RiskManagementDeploy.SetUpFloodRisk();
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(new AreaAtRisk(RiskManagementTests.SaveArea(scope, "Abrantes", "1401", GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits, 500), new RiskManagementDAL(scope).RiskType.GetByType(RiskType.RiskTypes.FloodRisk)));
                scope.Save(new Person("Ana", "Reis", "+351930000003", "ana@localhost"));
            }
            using (var studio = new ToolHost())
            {
                var dialog = Open<RiskInfoAddTool, DlgRiskInfoAddOrEdit>(studio);
                Forms.Descendants(dialog).OfType<TextBox>().First(t => t.Name == "nameKryptonTextBox").Text = "Abrantes alert";
                var areas = Combo(dialog, "areaAtRiskKryptonComboBox");
                // The area is chosen by name among the areas the dialog loaded.
                areas.SelectedItem = areas.Items.Cast<AreaAtRisk>().Single(a => a.GeoReferenceBase.Name == "Abrantes");
                // The assertion below expects index 3 of the level combo to be stored as level 3.
                Combo(dialog, "riskLevelKryptonComboBox").SelectedIndex = 3;
                var recipients = Combo(dialog, "riskInformationRecipientKryptonComboBox");
                // The recipient combo mixes persons with groups, so OfType keeps only persons
                // before matching the first name.
                recipients.SelectedItem = recipients.Items.OfType<Person>().Single(p => p.FirstName == "Ana");

                Click(dialog, "OK");
            }

            // The values are projected into an array inside the scope, so the related area, level
            // and recipient are read while the session is open.
            var rule = Stored(dal => dal.RiskInformation.GetAll().Where(r => r.Name == "Abrantes alert")
                .Select(r => new object[] { r.AreaAtRisk.GeoReferenceBase.Name, r.RiskLevel.Level, ((Person)r.RiskInformationRecipient).FirstName }).Single());
            Assert.Equal(new object[] { "Abrantes", 3, "Ana" }, rule);
        }

        /// <summary>Opens the tool's list, selects the object's row and clicks Edit; its dialog gets the change and OK.</summary>
        static void EditInList<TTool, T, TDialog>(ToolHost studio, Func<T, bool> which, Action<TDialog> change) where T : class where TDialog : Form
        {
            // Opens the tool's generic object list for T; its grid is expected to be the only one
            // on the form.
            var list = Open<TTool, DlgObjectList<T>>(studio);
            var grid = Forms.Descendants(list).OfType<DataGridView>().Single();
            // Setting the current cell on the row that matches which makes it the row Edit acts
            // on.
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => which((T)r.DataBoundItem)).Cells[0];
            // A refused OK's message box is closed, and then its dialog, so that a refusal fails the test instead of waiting.
            EventHandler edit = null, refused = (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().DeclaringType == typeof(MessageBox)).ToList().ForEach(f => f.Close());
            // The handlers are attached before Edit is clicked and removed after it returns, so
            // they act while the click is still running, on idle ticks of the edit dialog's
            // message loop. On the first tick that finds TDialog open, edit detaches itself before
            // changing anything, so any pumping inside change or Click cannot run it again. It
            // then applies the change, clicks OK, and closes the dialog if OK left it open.
            edit = (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<TDialog>().FirstOrDefault();
                if (dialog == null) return;
                Application.Idle -= edit;
                change(dialog);
                Click(dialog, "OK");
                if (dialog.Visible) dialog.Close();
            };
            Application.Idle += edit;
            Application.Idle += refused;
            Click(list, "Edit");
            // refused is removed only after the edit click returns, so message boxes are closed
            // for the whole edit.
            Application.Idle -= refused;
            // The list is closed so that the next call's Open finds a single list form.
            list.Close();
        }

        [Fact]
        public void AreasRulesAndGroupsAreEditedThroughTheirLists()
        {
            RiskManagementDeploy.SetUpFloodRisk();
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                RiskType flood = new RiskManagementDAL(scope).RiskType.GetByType(RiskType.RiskTypes.FloodRisk);
                // Two flood areas whose codes are 140 and 141 and whose last arguments are 600 and
                // 610, both derived from the index i.
                var areas = new[] { "Ourem", "Alcanena" }.Select((name, i) => new AreaAtRisk(RiskManagementTests.SaveArea(scope, name, "14" + i, GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits, 600 + 10 * i), flood)).ToList();
                areas.ForEach(a => scope.Save(a));
                // A third geo reference with no area at risk, offered later as the replacement for
                // one of the areas.
                RiskManagementTests.SaveArea(scope, "Ferreira do Zezere", "1409", GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits, 650);
                var persons = new[] { new Person("Rita", "Sousa", "+351930000011", "rita@localhost"), new Person("Luis", "Mota", "+351930000012", "luis@localhost") };
                var groups = new[] { new PersonGroup("Ourem duty"), new PersonGroup("Alcanena duty") };
                foreach (var x in persons.Cast<object>().Concat(groups)) scope.Save(x);
                // Only the first group gets a member here; the second person is added through the
                // group list later.
                groups[0].Persons.Add(persons[0]);
                // The levels are sorted by Level, so levels[2] is the third lowest.
                var levels = flood.RiskLevels.OrderBy(l => l.Level).ToList();
                for (int i = 0; i < 2; i++)
                    scope.Save(new RiskInformation { Name = "Rule " + areas[i], AreaAtRisk = areas[i], RiskLevel = levels[2], RiskInformationRecipient = persons[i] });
            }

            using (var studio = new ToolHost())
            {
                EditInList<AreasAtRiskTool, AreaAtRisk, DlgAreaAtRiskAddOrEdit>(studio, a => a.ToString() == "Alcanena", dialog =>
                {
                    var area = Combo(dialog, "kryptonComboBox1");
                    area.SelectedItem = area.Items.Cast<GeoReferenceBase>().Single(g => g.Name == "Ferreira do Zezere");
                });
                EditInList<NotificationRulesTool, RiskInformation, DlgRiskInfoAddOrEdit>(studio, r => r.Name == "Rule Ourem", dialog =>
                {
                    Forms.Descendants(dialog).OfType<TextBox>().First(t => t.Name == "nameKryptonTextBox").Text = "Ourem duty call";
                    var recipients = Combo(dialog, "riskInformationRecipientKryptonComboBox");
                    recipients.SelectedItem = recipients.Items.OfType<PersonGroup>().Single(g => g.Name == "Ourem duty");
                });
                EditInList<PersonGroupsTool, PersonGroup, DlgPersonGroupAddOrEdit>(studio, g => g.Name == "Ourem duty", dialog =>
                {
                    var available = Forms.Descendants(dialog).OfType<DataGridView>().Single(g => g.Name == "personsOutGroupKryptonDataGridView");
                    available.ClearSelection();
                    available.Rows.Cast<DataGridViewRow>().Single(r => ((Person)r.DataBoundItem).FirstName == "Luis").Selected = true;
                    // Inside the group dialog, Add moves the selected person into the group before
                    // EditInList clicks OK.
                    Click(dialog, "Add");
                });
            }

            var areaNames = Stored(dal => dal.AreaAtRisk.GetAll().Select(a => a.ToString()).ToList());
            // Contains together with DoesNotContain shows that the edit replaced the area's geo
            // reference rather than adding another area.
            Assert.Contains("Ferreira do Zezere", areaNames);
            Assert.DoesNotContain("Alcanena", areaNames);
            Assert.Equal("Ourem duty", Stored(dal => dal.RiskInformation.GetAll().Single(r => r.Name == "Ourem duty call").RiskInformationRecipient.ToString()));
            // Names are sorted, so the check does not depend on the order in which the group
            // returns its members.
            Assert.Equal(new[] { "Luis", "Rita" }, Stored(dal => dal.PersonGroup.GetAll().Single(g => g.Name == "Ourem duty").Persons.Select(p => p.FirstName).OrderBy(n => n).ToList()));
        }

        [Fact]
        public void ConfigurationsAreSavedWhenTheDialogIsClosed()
        {
            using (var studio = new ToolHost())
            {
                var dialog = Open<ConfigurationsTool, DlgConfigurations>(studio);
                Forms.Descendants(dialog).OfType<TextBox>().First(t => t.Name == "reportMailKryptonTextBox").Text = "duty@localhost";

                // The dialog saves on Close; no OK button is pressed.
                Click(dialog, "Close");
            }

            // The mail is read back from the default configuration file the dialog wrote.
            Assert.Contains("<ReportMail>duty@localhost</ReportMail>", File.ReadAllText(RiskConfiguration.DefaultConfigFile));
        }
    }
}
