/*
 * Serves a CSV vessel list, a KMZ of positions and a ship details page from a local HTTP folder.
 * It then clicks the vessel dialog's three download buttons in turn and checks that the grid shows
 * one vessel from the list and one named from its details page.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CalviNor.VehicleTracking.UI;
using ComponentFactory.Krypton.Toolkit;
using Tests.Common;
using Xunit;

namespace CoastalRisk.Tests
{
    [Collection("Database")]
    public class VesselDownloadTests
    {
        [Fact]
        public void VesselListButtonsDownloadTheListAndTheKmzPositionsThenUpdateTheDetailsOfTheVesselsDue()
        {
            var configuration = VehicleTrackingTests.Region();
            configuration.ThreadSleepTimeAfterDownloadRequest = 0;
            using (var server = LocalServer.Http(Temp.Folder()))
            using (var vessels = new DlgVessel())
            {
                configuration.MarineTrafficExportUrl = server.Url + "export.csv?";
                configuration.MarineTrafficKmzUrl = server.Url + "ships.kmz";
                // The details file is named by the KMZ placemark's MMSI, 265200001, under ships/,
                // so only that vessel has a page to update from.
                configuration.MarineTrafficShipDetailsUrl = server.Url + "ships/";
                File.WriteAllLines(Path.Combine(server.Folder, "export.csv"), new[] { "MMSI,LAT,...",
                    "265100001,38.5,-9.5,125,270,2021-05-01 10:00:00,LISTED CARGO,70,9500001,CS1,PT,,,,SINES,,100,20,8,5000,1000,2001" });
                VehicleTrackingTests.WriteKmz(Path.Combine(server.Folder, "ships.kmz"), "<kml><Document>" +
                    VehicleTrackingTests.Placemark("KMZ TANKER", "red", -9.2, 38.2, "265200001") + "<!--" + new string(' ', 30000) + "--></Document></kml>");
                Directory.CreateDirectory(Path.Combine(server.Folder, "ships"));
                // The assertion below expects the name DETAILED TANKER, the title text before " -
                // Ship details".
                File.WriteAllText(Path.Combine(server.Folder, "ships", "265200001"), "<html><head><title>DETAILED TANKER - Ship details</title></head></html>");

                vessels.Show();
                foreach (var text in new[] { "Download Vessels", "Download KMZ", "Update Details" })
                {
                    var button = Forms.Descendants(vessels).OfType<KryptonButton>().Single(b => b.Text == text);
                    button.PerformClick();
                    // Waits while the clicked button stays disabled, for at most 600 polls of 50
                    // ms (about 30 seconds), pumping messages so the dialog can finish; the next
                    // button is clicked only after that.
                    for (int i = 0; i < 600 && !button.Enabled; i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(50);
                    }
                }

                var names = Forms.Descendants(vessels).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value as string).ToList();
                Assert.Contains("LISTED CARGO", names);
                Assert.Contains("DETAILED TANKER", names);
            }
        }
    }
}
