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
            File.WriteAllText(Path.Combine(root, "snirh/_dadosbase/site/janela_verdados.php"),
                "<table><tr><td nowrap=\"nowrap\" align=\"center\" class=\"tbl_val\">07/03/2014 10:00</td><td align=\"right\" class=\"tbl_val\">2.5</td></tr>" +
                "<tr><td nowrap=\"nowrap\" align=\"center\" class=\"tbl_val\">08/03/2014 10:00</td><td align=\"right\" class=\"tbl_val\">-</td></tr></table>");
            using (var server = LocalServer.Http(root))
            {
                CalviNor.EnvironmentalMonitoring.Configuration.Configuration.CurrentConfiguration.SnirhUrl = server.Url;

                var series = INAGDownloader.DownloadTimeSeries(new InagMonitoringStation("Pisão", "25J/01H", 1627580, -7.9, 38.7, false, true),
                    new InagParameter(1629555930, "Caudal", new Parameter("channel flow")), new DateTime(2014, 3, 7), new DateTime(2014, 3, 8), 1000, 10);

                Assert.Equal(new[] { (new DateTime(2014, 3, 7, 10, 0, 0), 2510.0), (new DateTime(2014, 3, 8, 10, 0, 0), 10.0) }, series.Values.Select(v => (v.Instant, v.Value)));
                Assert.Equal("channel flow", series.Parameter.Name);
            }
        }

        [Fact]
        public void StationAndParameterFilesGiveMeteoThenHydroStationsAndSortedParameters()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string Line(string code, string id, string name, string lon, string lat, string alt, string status) =>
                string.Join(";", new[] { code, id, name, lon, lat, "", "", alt }.Concat(Enumerable.Repeat("", 12)).Concat(new[] { "NAO", status }));
            File.WriteAllLines(Path.Combine(dir, "InagMeteoMonitoringStations.txt"), new[] { Line("19J/01C", "1", "Beja", "-7,86", "38,02", "246,5", "ACTIVA") });
            File.WriteAllLines(Path.Combine(dir, "InagHidroMonitoringStations.txt"), new[] { Line("25J/01H", "2", "Pisao", "-7,9", "38,7071", "-", "EXTINTA") });
            File.WriteAllLines(Path.Combine(dir, "Parameters.txt"), new[] { "5;Nivel", "3;Caudal" });
            try
            {
                var stations = INAGImportFiles.LoadInagMonitoringStationFromFile();
                var parameters = INAGImportFiles.LoadInagParametersFromFile();

                Assert.Equal(new[] { ("Beja", MonitoringStation.MonitoringStationTypes.QualityStationWithMeteo, true), ("Pisao", MonitoringStation.MonitoringStationTypes.Hidro, false) },
                    stations.Select(s => (s.Name, s.StationType, s.IsActive)));
                Assert.Equal((38.02, 246.5), (stations[0].Location.Coordinate.Y, stations[0].Location.Coordinate.Z));
                Assert.Equal(38.7071, stations[1].Location.Coordinate.Y);
                Assert.Equal(new[] { (3L, "Caudal"), (5L, "Nivel") }, parameters.Select(p => (p.InagID, p.InagName)));
            }
            finally
            {
                foreach (var file in new[] { "InagMeteoMonitoringStations.txt", "InagHidroMonitoringStations.txt", "Parameters.txt" })
                    File.Delete(Path.Combine(dir, file));
            }
        }
    }
}
