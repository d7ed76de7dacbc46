/*
 * Seeds two shorelines with risks and opens the shoreline risk list for them through the modelled
 * layer's query action, which blocks until the list closes. Timers on the same thread double-click
 * the second row and record the row count of the details dialog it opens. They then close each
 * dialog in turn so the blocking call returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalviNor.CoastalRisk.Business;
using CalviNor.CoastalRisk.Domain;
using CalviNor.CoastalRisk.UI;
using Tests.Common;
using Xunit;

namespace CoastalRisk.Tests
{
    [Collection("Database")]
    public class GeoLocationRiskDetailsTests
    {
        [Fact]
        public void ShorelineRiskLayerListsTheShorelinesClickedAndADoubleClickShowsTheRisksRecordedForOne()
        {
            var day = new DateTime(2021, 8, 1);
            var line = CoastalWorld.CoastLine;
            var estoril = new GeoLocation("Estoril", "", line);
            var carcavelos = new GeoLocation("Carcavelos", "", line);
            estoril.AddRisk(new GeoLocationRisk(day, estoril, 3, 1, 1, 1, 0, 0, 0));
            // Carcavelos gets two risks six hours apart and Estoril one, so an expected count of 2
            // also names the row that was clicked.
            carcavelos.AddRisk(new GeoLocationRisk(day, carcavelos, 4, 1, 1, 2, 0, 0, 0));
            carcavelos.AddRisk(new GeoLocationRisk(day.AddHours(6), carcavelos, 5, 1, 1, 3, 0, 0, 0));
            Db.Save(estoril, carcavelos);
            var shown = new List<string>();
            // A timer does not tick again while its handler waits in a dialog: the one that double-clicks starts
            // the one that reads and closes the dialogs.
            var closer = new Timer { Interval = 100 };
            // Each tick either records and closes a visible details dialog or, with none open,
            // closes the list, which lets the call at the bottom return.
            closer.Tick += (s, e) =>
            {
                var details = Application.OpenForms.OfType<DlgGeoLocationRiskDetails>().SingleOrDefault(f => f.Visible);
                if (details != null)
                {
                    shown.Add(details.HeaderText + ": " + Forms.Descendants(details).OfType<DataGridView>().Single().Rows.Count);
                    details.Close();
                }
                else
                    Application.OpenForms.OfType<DlgGeoLocationRiskView>().Single().Close();
            };
            var clicker = new Timer { Interval = 100 };
            clicker.Tick += (s, e) =>
            {
                clicker.Stop();
                closer.Start();
                var grid = Forms.Descendants(Application.OpenForms.OfType<DlgGeoLocationRiskView>().Single()).OfType<DataGridView>().Single();
                grid.CurrentCell = grid.Rows[1].Cells[0];
                // OnCellDoubleClick is protected, so it is invoked by reflection for row 1
                // (Carcavelos) after the current cell is set to match.
                typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 1) });
            };
            clicker.Start();

            new CoastalRiskCalculationModelledBOActions().DoQueryLayerAction(new[] { estoril, carcavelos }.Select(g => new GeoLocationView(line, 0, g.Name, g.ID)).ToList());

            closer.Dispose();
            clicker.Dispose();
            Assert.Equal(new[] { "Carcavelos: 2" }, shown);
        }
    }
}
