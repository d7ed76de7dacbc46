/*
 * Drives two add-tool dialogs against the shared test database and then reads back what they
 * stored. The test seeds a parameter, a campaign and a station in one session scope. It then
 * accepts the INAG parameter dialog as opened, and fills the visit dialog's two combo boxes before
 * pressing OK. A fresh scope checks the stored rows. Being in the "Database" collection, it runs
 * one test at a time with the other database tests over the same fixture.
 */
using System;
using System.Linq;
using System.Windows.Forms;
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
    public class AddToolTests
    {
        /// <summary>
        /// Searches the whole control tree for the named combo box and selects the one item the
        /// predicate matches. Single throws if the control is missing or repeated, or if no item or
        /// several items match, so a renamed control or a duplicate seed fails here.
        /// </summary>
        static void Select(Form dialog, string comboName, Func<object, bool> match)
        {
            var combo = (ComboBox)dialog.Controls.Find(comboName, true).Single();
            combo.SelectedItem = combo.Items.Cast<object>().Single(match);
        }

        [Fact]
        public void AddToolsSaveAnInagParameterFromTheShippedListAndAVisitOfAStationInACampaign()
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(new Parameter("wind modulus"));
                scope.Save(new FieldCampaign(DateTime.Today.AddDays(-1), DateTime.Today, "December visit"));
                scope.Save(new MonitoringStation("Amoreira", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(1, 2)));
            }
            using (var host = new ToolHost())
            {
                host.LoadTools();
                // The INAG dialog is confirmed without any change, so its initial selection is
                // what gets stored.
                Forms.ClickOk(Forms.Open(host.Tools.OfType<InagParameterAddTool>().Single(), host));

                Form visit = Forms.Open(host.Tools.OfType<VisitedPointAddTool>().Single(), host);
                Select(visit, "fieldCampaignKryptonComboBox", item => ((FieldCampaign)item).Description == "December visit");
                Select(visit, "monitoringPointKryptonComboBox", item => ((MonitoringStation)item).Name == "Amoreira");
                // Raises the validation events of the dialog's controls with the new selections
                // before OK is pressed.
                visit.ValidateChildren();
                Forms.ClickOk(visit);
            }

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var dal = new EnvironmentalMonitoringDAL(scope);
                // Single fails unless exactly one INAG link exists in the database.
                InagParameter link = dal.InagParameter.GetAll().Single();
                Assert.Equal((1629555930L, "Caudal instantaneo", "channel flow"), (link.InagID, link.InagName, link.Parameter.Name));
                VisitedPoint saved = dal.VisitedPoint.GetAll().Single(v => v.MonitoringPoint.Name == "Amoreira");
                // The visit date is expected to be today, the last day of the seeded campaign that
                // runs from yesterday to today.
                Assert.Equal(("December visit", "Amoreira", DateTime.Today), (saved.FieldCampaign.Description, saved.MonitoringPoint.Name, saved.DateOfVisit));
            }
        }
    }
}
