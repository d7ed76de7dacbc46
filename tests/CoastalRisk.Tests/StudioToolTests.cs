/*
 * Integration tests of the coastal risk studio that use the shared database and real WinForms
 * windows. The first test loads the host's tools and initializes the vessel and risk tools on a
 * docked map. It then checks the windows and map layers those tools add. The second edits a vessel
 * through its details dialog and reads it back in a new session. The third seeds positions and
 * checks which one the vessel layer draws and how its symbol is turned.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalviNor.CoastalRisk.UI;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.UI;
using CalviNor.Utils;
using CalviNor.VehicleTracking.DAL;
using CalviNor.VehicleTracking.Domain;
using ComponentFactory.Krypton.Toolkit;
using PT.FrameworkIntegration.DAL;
using CalviNor.VehicleTracking.UI;
using PT.FrameworkIntegration.UI.Interfaces;
using Tests.Common;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace CoastalRisk.Tests
{
    /// <summary>
    /// Classes in the "Database" collection run one after another, not in parallel, because they
    /// share one database and static configuration.
    /// </summary>
    [Collection("Database")]
    public class StudioToolTests
    {
        [Fact]
        public void StudioFindsTheVesselAndCoastalRiskToolsAndTheyOpen()
        {
            // This row is the one the vessel list is later expected to show by name.
            Db.Save(new Vessel("LISTED", "PT", "264000001", Vessel.VesselTypes.Tanker));
            using (var form = new ToolHost { Size = new Size(1000, 700) })
            {
                form.Show();
                // Tools must be loaded before the Tools collection is searched below. Each
                // OfType(...).Single() fails if a tool is missing or loaded twice.
                form.LoadTools();
                var layerManager = new LayerManager();
                var map = new MapWindow2 { LayerManager = layerManager };
                map.Show(form.dockPanelMain, DockState.Document);

                // AnalyzeRiskTool is initialized twice and the other tools once. The check below
                // expects two analysis windows docked left, one for each call.
                foreach (var tool in new IPlugInTool[] { form.Tools.OfType<VesselsTool>().Single(), form.Tools.OfType<AnalyzeRiskTool>().Single(), form.Tools.OfType<RiskOnDemandTool>().Single(), form.Tools.OfType<AnalyzeRiskTool>().Single() })
                {
                    Assert.True(tool.ToolLicensed);
                    tool.InitializeTool(form, layerManager, map.MapControl, null);
                }
                // Pumps pending window messages so the windows the tools opened are created and
                // docked before they are inspected.
                Application.DoEvents();

                var vessels = Application.OpenForms.OfType<DlgVessel>().Single();
                Assert.True(vessels.Visible);
                Assert.Contains(Forms.Descendants(vessels).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>(), r => r.Cells[0].Value as string == "LISTED");
                Assert.Equal(2, form.dockPanelMain.Contents.OfType<DlgAnalyzeRisk>().Count(w => w.DockState == DockState.DockLeft));
                Assert.Single(form.dockPanelMain.Contents.OfType<DlgRiskOnDemand>(), w => w.DockState == DockState.DockLeft);
                // Assert.Equal on sequences also checks order, so the layers must be registered in
                // exactly this order.
                Assert.Equal(new[] { "Vessels", "Environmental Vulnerability Index", "Socio-Economic Vulnerability Index", "Ecological Vulnerability Index",
                    "Shoreline Contamination Risk (non-modelled)", "Shoreline Contamination Risk (modelled)", "Vessel Accident Risk" }, layerManager.AllLayersAvailable.Select(l => l.LayerName));
                Assert.NotNull(layerManager.GetLayerByName("Vessels"));
                // Application.OpenForms is global, so a vessel dialog left open would make the
                // Single lookup above fail on a later run in the same process.
                vessels.Close();
            }
        }

        [Fact]
        public void VesselDetailsDialogSavesTheEditedVessel()
        {
            var vessel = new Vessel("BEFORE", "PT", "264200001", Vessel.VesselTypes.Cargo);
            Db.Save(vessel);
            // The dialog receives the scope and a vessel loaded through that same scope, so both
            // share one session.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            using (var dlg = new DlgVesselDetails(scope, new VehicleTrackingDAL(scope).Vessel.GetByID(vessel.ID)))
            {
                dlg.Show();
                // The first text box in control order is taken to be the name field.
                Forms.Descendants(dlg).OfType<KryptonTextBox>().First().Text = "AFTER";
                Forms.Descendants(dlg).OfType<KryptonComboBox>().Single().SelectedItem = Vessel.VesselTypes.Tanker;
                Forms.Descendants(dlg).OfType<KryptonButton>().Single(b => b.Text == "OK").PerformClick();
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            }
            // A separate scope reads the vessel back, so the checks see what was stored and not
            // the objects edited in the dialog's session.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var stored = new VehicleTrackingDAL(scope).Vessel.GetByID(vessel.ID);
                Assert.Equal("AFTER", stored.Name);
                Assert.Equal(Vessel.VesselTypes.Tanker, stored.VesselType);
            }
        }

        [Fact]
        public void VesselLayerDrawsThePositionNearestTheDisplayTimeTurnedToTheCourse()
        {
            var now = DateTime.Now;
            var underway = new Vessel("UNDERWAY", "PT", "264100001", Vessel.VesselTypes.Cargo);
            // Both underway positions, at +25 and +10 minutes, lie within the 30-minute offset set
            // below. With the display time at about now, +10 is nearer and is the one expected, at
            // -9.1.
            underway.AddNewPosition(new VehiclePosition(-9, 38, 10, 180, VehiclePosition.VehicleStatusTypes.Underway, now.AddMinutes(25)));
            underway.AddNewPosition(new VehiclePosition(-9.1, 38, 10, 120, VehiclePosition.VehicleStatusTypes.Underway, now.AddMinutes(10)));
            var moored = new Vessel("MOORED", "PT", "264100002", Vessel.VesselTypes.Fishing);
            // The moored +20 minute position is inside the 30-minute offset and the +2 hour one is
            // outside it, so only -9.2 is expected.
            moored.AddNewPosition(new VehiclePosition(-9.2, 38, 0, 120, VehiclePosition.VehicleStatusTypes.Moored, now.AddMinutes(20)));
            moored.AddNewPosition(new VehiclePosition(-9.3, 38, 0, 120, VehiclePosition.VehicleStatusTypes.Moored, now.AddHours(2)));
            Db.Save(underway, moored);
            DateTimeManager.Instance.MaxOffsetFromDisplayTime = TimeSpan.FromMinutes(30);
            var actions = new VesselPositionBOActions();

            // Filtering by name ignores vessels saved by other tests. Ordering by longitude puts
            // the moored -9.2 first and the underway -9.1 second.
            var positions = actions.GetDataAction().Cast<VehiclePosition>().Where(p => p.Vehicle.Name == "UNDERWAY" || p.Vehicle.Name == "MOORED").OrderBy(p => p.Longitude).ToList();

            Assert.Equal(new[] { -9.2, -9.1 }, positions.Select(p => p.Longitude));
            var moving = actions.GetVectorStyle(positions[1]);
            // The expected rotation of 30 is the course of 120 less 90.
            Assert.Equal(new object[] { 30f, new PointF(-2, 0) }, new object[] { moving.SymbolRotation, moving.SymbolOffset });
            var still = actions.GetVectorStyle(positions[0]);
            // The moored position has the same course of 120, but with speed 0 and Moored status
            // it is expected unturned and without offset.
            Assert.Equal(new object[] { 0f, new PointF(0, 0) }, new object[] { still.SymbolRotation, still.SymbolOffset });
            Assert.NotNull(still.Symbol);
        }
    }
}
