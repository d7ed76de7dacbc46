/*
 * Tests the INAG download against a local HTTP server that serves a fixed table page, and the
 * loading of the shipped station and parameter files. The download test points the shared
 * configuration's SnirhUrl at the server before calling the downloader. The downloader then reads
 * the table cells from the page under that site root.
 */
using System;
using System.IO;
using System.Linq;
using CalviNor.EnvironmentalMonitoring.Business;
using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.Shared.Domain;
using Tests.Common;
using Xunit;

namespace EnvMonitoring.Tests
{
    public class InagTests
    {
        [Fact]
        public void DownloaderReadsTheSnirhTableFromTheConfiguredSite()
        {
            string root = Temp.Folder();
            Directory.CreateDirectory(Path.Combine(root, "snirh/_dadosbase/site"));
            // Two table rows; the second has "-" instead of a number.
            File.WriteAllText(Path.Combine(root, "snirh/_dadosbase/site/janela_verdados.php"),
                "<table><tr><td nowrap=\"nowrap\" align=\"center\" class=\"tbl_val\">07/03/2014 10:00</td><td align=\"right\" class=\"tbl_val\">2.5</td></tr>" +
                "<tr><td nowrap=\"nowrap\" align=\"center\" class=\"tbl_val\">08/03/2014 10:00</td><td align=\"right\" class=\"tbl_val\">-</td></tr></table>");
            using (var server = LocalServer.Http(root))
            {
                // Sets shared configuration state, and nothing here restores it afterwards.
                CalviNor.EnvironmentalMonitoring.Configuration.Configuration.CurrentConfiguration.SnirhUrl = server.Url;

                // The expected values fit value × 1000 + 10 for the last two arguments: 2.5 gives
                // 2510, and the "-" row gives 10.
                var series = INAGDownloader.DownloadTimeSeries(new InagMonitoringStation("Pisão", "25J/01H", 1627580, -7.9, 38.7, false, true),
                    new InagParameter(1629555930, "Caudal", new Parameter("channel flow")), new DateTime(2014, 3, 7), new DateTime(2014, 3, 8), 1000, 10);

                Assert.Equal(new[] { (new DateTime(2014, 3, 7, 10, 0, 0), 2510.0), (new DateTime(2014, 3, 8, 10, 0, 0), 10.0) }, series.Values.Select(v => (v.Instant, v.Value)));
                // The series takes its parameter from the INAG parameter's linked Parameter.
                Assert.Equal("channel flow", series.Parameter.Name);
            }
        }

        [Fact]
        public void ShippedStationAndParameterFilesGiveMeteoThenHydroStationsAndSortedParameters()
        {
            var stations = INAGImportFiles.LoadInagMonitoringStationFromFile();
            var parameters = INAGImportFiles.LoadInagParametersFromFile();

            // Stations with meteo come before the hydro ones, and inactive stations are still
            // loaded.
            Assert.Equal(new[] { ("Beja", MonitoringStation.MonitoringStationTypes.QualityStationWithMeteo, true), ("Moura", MonitoringStation.MonitoringStationTypes.QualityStationWithMeteo, true),
                ("Viana do Alentejo", MonitoringStation.MonitoringStationTypes.QualityStationWithMeteo, false), ("Pisao", MonitoringStation.MonitoringStationTypes.Hidro, true), ("Serpa", MonitoringStation.MonitoringStationTypes.Hidro, true) },
                stations.Select(s => (s.Name, s.StationType, s.IsActive)));
            // The first station's location carries the latitude in Y and the value 246.5 in Z.
            Assert.Equal((38.0151, 246.5), (stations[0].Location.Coordinate.Y, stations[0].Location.Coordinate.Z));
            Assert.Equal(38.7071, stations[3].Location.Coordinate.Y);
            Assert.Equal((1629555930L, "Caudal instantaneo"), (parameters[0].InagID, parameters[0].InagName));
            Assert.Equal(6, parameters.Count);
        }
    }
}
