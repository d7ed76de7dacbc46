/*
 * Runs the server program as a child process against a test database and checks its REST API over
 * HTTP. ServerFixture rewrites the program's config file with a free port and the database's
 * connection string, then starts the server in console mode. It waits until the plugin list shows
 * the SMS plugin, and on dispose it stops the process and drops the database. The ServerTests
 * share that one process: data tests store rows through a named session manager on the server's
 * database, then read them back through the API. CheckDbTests instead points the manager at a
 * missing database and checks that CheckDb creates and seeds it through its setup dialog.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using CalviNor.BDManager;
using CalviNor.Generic.UI.Controls;
using CalviNor.Server;
using CalviNor.Shared.Domain;
using CalviNor.Shared.DAL;
using CalviNor.EnvironmentalMonitoring.DAL;
using CalviNor.RiskManagement.DAL;
using MOHID.Operational.Domain;
using NetTopologySuite.Geometries;
using PT.FrameworkIntegration.DAL;
using Newtonsoft.Json.Linq;
using Tests.Common;
using Xunit;

namespace Server.Tests
{
    /// <summary>
    /// Runs the server program with -console, on a free port and the test database, until it is disposed (Enter).
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        /// <summary>
        /// The fixture owns its database: it is created with the fixture and dropped in Dispose,
        /// after the server has stopped.
        /// </summary>
        private readonly DatabaseFixture database = new DatabaseFixture();
        public string ConnectionString { get { return database.ConnectionString; } }
        private readonly Process process;
        public readonly HttpClient Client = new HttpClient();

        public ServerFixture()
        {
            int port = LocalServer.FreePort();
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string configFile = Path.Combine(folder, "CalviNor.Server.exe.config");
            XDocument config = XDocument.Load(configFile);
            // The config is edited in place before the process starts, so the server reads this
            // port and connection string on start-up; Single fails if either entry is absent or
            // appears twice.
            config.Descendants("add").Single(a => (string)a.Attribute("key") == "REST API Port").SetAttributeValue("value", port);
            config.Descendants("add").Single(a => (string)a.Attribute("name") == "CalviNor").SetAttributeValue("connectionString", database.ConnectionString);
            config.Save(configFile);

            // Standard input is redirected because Dispose stops the server by writing an empty
            // line to it.
            var start = new ProcessStartInfo("mono", "CalviNor.Server.exe -console")
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["GSMCOMM_DEVICES"] = Path.Combine(Path.GetTempPath(), "no-modem");
            process = Process.Start(start);
            // Output is read asynchronously and discarded, so the child is not held up by a full
            // output pipe.
            process.OutputDataReceived += (s, e) => { };
            process.BeginOutputReadLine();

            Client.BaseAddress = new Uri("http://localhost:" + port + "/api/");
            // Every request from this client carries a Basic authorization header; a client
            // without one is refused, as the first test checks.
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("user:password")));
            // Polls every 500 ms, at most 120 times (about a minute). While the server is not yet
            // listening, Get returns no answer, which does not contain the plugin's name. If the
            // time runs out, the constructor returns anyway and the tests fail on their own
            // requests.
            for (int i = 0; i < 120 && !Get("ServerManager/list").Contains(SmsPlugin); i++)
                Thread.Sleep(500);
        }

        public const string SmsPlugin = "SMS Send and Receive Plugin";

        /// <summary>The body of a GET, or the status code when it fails.</summary>
        public string Get(string path)
        {
            try
            {
                // Blocks on Result, so a failure to connect surfaces as an AggregateException.
                HttpResponseMessage response = Client.GetAsync(path).Result;
                // For example, an unknown plugin gives 404 and a refused stop gives 500, both
                // returned as those digits.
                return response.IsSuccessStatusCode ? response.Content.ReadAsStringAsync().Result : ((int)response.StatusCode).ToString();
            }
            catch (AggregateException)
            {
                return "no answer";
            }
        }

        public void Dispose()
        {
            // An empty line is the Enter that console mode waits for before shutting down; a
            // process still running after 20 s is killed.
            process.StandardInput.WriteLine();
            if (!process.WaitForExit(20000))
                process.Kill();
            // The database is dropped only after the process has exited or been killed.
            database.Dispose();
        }
    }

    /// <summary>
    /// IClassFixture makes all tests of this class share one server, so each test leaves the
    /// plugins running for the next.
    /// </summary>
    public class ServerTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture server;

        public ServerTests(ServerFixture server)
        {
            this.server = server;
        }

        private string Status()
        {
            // Element 0 of the list is the version and element 1 is the plugins' array; the SMS
            // plugin's status is read from its entry there.
            var plugin = JArray.Parse(server.Get("ServerManager/list"))[1].Single(p => (string)p["PluginName"] == ServerFixture.SmsPlugin);
            return (string)plugin["PluginStatus"];
        }

        [Fact]
        public async Task ListAsksForAUserAndShowsTheVersionAndTheLoadedPlugins()
        {
            // A fresh HttpClient has no authorization header, so the same request is refused with
            // 401.
            Assert.Equal(HttpStatusCode.Unauthorized, (await new HttpClient().GetAsync(server.Client.BaseAddress + "ServerManager/list")).StatusCode);
            JArray list = JArray.Parse(server.Get("ServerManager/list"));
            Assert.Equal(typeof(PluginManager).Assembly.GetName().Version.ToString(), (string)list[0]);
            Assert.Equal("Running", Status());
        }

        [Fact]
        public void StopAndStartAPluginByName()
        {
            string name = Uri.EscapeDataString(ServerFixture.SmsPlugin);
            Assert.Equal("Stopped", (string)JObject.Parse(server.Get("ServerManager/stop?pluginName=" + name))["PluginStatus"]);
            // Stopping a plugin that is already stopped answers 500.
            Assert.Equal("500", server.Get("ServerManager/stop?pluginName=" + name));
            // Starting the plugin again leaves it running for the other tests; an unknown name
            // answers 404 to both start and stop.
            Assert.Equal("Running", (string)JObject.Parse(server.Get("ServerManager/start?pluginName=" + name))["PluginStatus"]);
            Assert.Equal("404", server.Get("ServerManager/start?pluginName=Unknown"));
            Assert.Equal("404", server.Get("ServerManager/stop?pluginName=Unknown"));
        }

        [Fact]
        public void StopAllAndStartAll()
        {
            server.Get("ServerManager/stopall");
            Assert.Equal("Stopped", Status());
            server.Get("ServerManager/startall");
            Assert.Equal("Running", Status());
        }

        [Fact]
        public async Task ConfigurationGetListsTheSettingsThatBaseGives()
        {
            JArray list = JArray.Parse(server.Get("Configuration/Get"));
            HttpResponseMessage response = await server.Client.PostAsync("Configuration/Base", new StringContent(""));
            // Get lists exactly one settings object, and it must equal the object that the Base
            // post returns.
            Assert.Equal(list.Single().ToString(), JObject.Parse(await response.Content.ReadAsStringAsync()).ToString());
        }

        [Fact]
        public void OperationalTimeSeriesOfADomainAndParameterAreFoundByTheirTimeWindow()
        {
            var domain = new ModelDomain("Tagus", ModelDomain.ModelTypes.MohidWater);
            var level = new Parameter("water level", "Water level");
            var series = new TimeSeries(level, new Point(-9, 38.7), "Tagus");
            // Two values six hours apart, at 00:00 and 06:00 of the same day.
            series.AddSeriesValue(new TimeSeriesValue(new DateTime(2024, 1, 1, 0, 0, 0), 1));
            series.AddSeriesValue(new TimeSeriesValue(new DateTime(2024, 1, 1, 6, 0, 0), 2));
            // A named manager on the server's database, so the other test classes keep their own.
            BDManagerBaseClass.CreateNamedBDManager("server", server.ConnectionString);
            using (var scope = BDManagerBaseClass.Instance.NewNamedISessionScope("server"))
            {
                scope.Save(domain);
                scope.Save(level);
                scope.Save(series);
            }

            string path = "TimeSeries/getByDomainAndParameter?modelDomainId=" + domain.ID + "&parameterId=" + level.ID;
            // The window from 03:00 finds one result; the window starting exactly at 06:00, the
            // later value's instant, finds none.
            Assert.Single(JArray.Parse(server.Get(path + "&start=2024-01-01T03:00:00&end=2024-01-02T00:00:00")));
            Assert.Empty(JArray.Parse(server.Get(path + "&start=2024-01-01T06:00:00&end=2024-01-02T00:00:00")));
        }

        [Fact]
        public void ValuesOfAStationWithAnUnknownDomainAreThoseOfItsSeriesWithoutDomain()
        {
            var salinity = new Parameter("salinity", "Salinity");
            var station = new MonitoringStation("Cascais buoy", MonitoringStation.MonitoringStationTypes.Seawater, new Point(-9.4, 38.7));
            // The measured series has a location but no model domain.
            var measured = new TimeSeries(salinity, station.Location);
            measured.AddSeriesValue(new TimeSeriesValue(new DateTime(2024, 1, 1), 35.5));
            station.AddTimeSeries(measured);
            BDManagerBaseClass.CreateNamedBDManager("server", server.ConnectionString);
            using (var scope = BDManagerBaseClass.Instance.NewNamedISessionScope("server"))
            {
                scope.Save(salinity);
                scope.Save(station);
            }

            // An unknown domain name falls back to the station's series without a domain, whose
            // only value is 35.5.
            JArray values = JArray.Parse(server.Get("TimeSeriesValue/GetByMonitoringStationParameterAndModelDomain?monitoringStationName=Cascais%20buoy&monitoringStationType="
                + (int)MonitoringStation.MonitoringStationTypes.Seawater + "&parameterName=salinity&modelDomainName=unknown"));
            Assert.Equal(35.5, (double)values.Single()["Value"]);
        }

        [Fact]
        public void ATopBelowThePageSizeLimitsTheListedValues()
        {
            var series = new TimeSeries(new Parameter("discharge", "Discharge"), new Point(-8.6, 41.1));
            // Six hourly values, 0 to 5.
            for (int hour = 0; hour < 6; hour++)
                series.AddSeriesValue(new TimeSeriesValue(new DateTime(2024, 2, 1, hour, 0, 0), hour));
            BDManagerBaseClass.CreateNamedBDManager("server", server.ConnectionString);
            using (var scope = BDManagerBaseClass.Instance.NewNamedISessionScope("server"))
            {
                scope.Save(series.Parameter);
                scope.Save(series);
            }

            // The server's database also holds values from other tests, so $top bounds the count
            // rather than the total: list returns 2 items, and list2, whose paged answer wraps
            // them in Items, returns 1.
            Assert.Equal(2, JArray.Parse(server.Get("TimeSeriesValue/list?$top=2")).Count);
            Assert.Single(JObject.Parse(server.Get("TimeSeriesValue/list2?$top=1&$skip=4"))["Items"]);
        }

        [Fact]
        public void OperationalDomainsAndFilesAreListedWithTheirRunsAndDataSets()
        {
            var temperature = new Parameter("air temperature", "Air temperature");
            var domain = new ModelDomain("Sado", ModelDomain.ModelTypes.MohidWater);
            var run = new ModelRun { StartInstant = new DateTime(2024, 1, 1), EndInstant = new DateTime(2024, 1, 2) };
            domain.AddModelRun(run);
            var file = new HDFFile { Path = "/results/Sado.hdf5" };
            file.AddHDFDataSet(new HDFDataSet(temperature, "air temperature_00001", "/Results/air temperature", 1, 2) { DataSetInstant = run.StartInstant });
            run.AddHDFFileToModelRun(new HDFFileInModelRun(run, file));
            BDManagerBaseClass.CreateNamedBDManager("server", server.ConnectionString);
            using (var scope = BDManagerBaseClass.Instance.NewNamedISessionScope("server"))
            {
                scope.Save(temperature);
                // Only the parameter and the domain are saved here; the listings below still
                // expect the domain's run and the file with its data set.
                scope.Save(domain);
            }

            JToken listedDomain = JArray.Parse(server.Get("ModelDomain/list")).Single(d => (string)d["Name"] == "Sado");
            // The run's ID is known after the save, and it must be the one the listed domain
            // carries.
            Assert.Equal(run.ID, (long)listedDomain["ModelRuns"].Single()["ID"]);
            JToken listedFile = JArray.Parse(server.Get("HDFFile/list")).Single(f => (string)f["Path"] == file.Path);
            Assert.Equal("air temperature_00001", (string)listedFile["HDFDataSets"].Single()["DataSetName"]);
        }
    }

    public class CheckDbTests
    {
        [Fact]
        public void CheckDbCreatesAMissingDatabaseThroughTheSetupDialog()
        {
            // The static connection string is kept so that the finally block can restore it for
            // later tests.
            string saved = BDManagerBaseClassNH.ConnectionString;
            // A GUID makes the database name unique, so the database cannot exist yet.
            BDManagerBaseClassNH.ConnectionString = TestDatabase.Server + "server_checkdb_" + Guid.NewGuid().ToString("N");
            // The timer ticks every 200 ms in the message loop that shows the setup dialog. Once
            // it finds the dialog, it stops itself so that Create is pressed only once.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                DlgSetupDatabase_v2 dialog = Application.OpenForms.OfType<DlgSetupDatabase_v2>().FirstOrDefault();
                if (dialog != null)
                {
                    timer.Stop();
                    ((Button)dialog.Controls.Find("btnCreate", true)[0]).PerformClick();
                }
            };
            // The deploy of the new database opens the manager's own sessions: they must reach this database, and the
            // other classes' afterwards.
            BDManagerBaseClass.CompanyType = BDManagerBaseClass.CompanyTypes.calvinor;
            // The cached session factory is cleared so the manager builds new sessions on the new
            // connection string. It is cleared again in finally so the restored string is used
            // afterwards.
            var sessionFactory = typeof(BDManagerBaseClassNH).GetField("sessionFactory", BindingFlags.NonPublic | BindingFlags.Instance);
            sessionFactory.SetValue(BDManagerBaseClass.Instance, null);
            try
            {
                // The database must be missing before CheckDb runs, so that the creation is what
                // the later check observes.
                Assert.False(BDManagerBaseClassNH.ValidateDatabaseExistence());
                timer.Start();
                // CheckDb is reached through reflection on the server assembly and invoked with no
                // arguments.
                typeof(PluginManager).Assembly.GetType("CalviNor.Server.Program").GetMethod("CheckDb").Invoke(null, null);
                Assert.True(BDManagerBaseClassNH.ValidateDatabaseExistence());
                // The counts of monitoring stations, parameters and risk types in the new database
                // after its deploy are checked together as one tuple.
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                    Assert.Equal((34, 6, 5), (new SharedDAL(scope).MonitoringStation.GetAll().Count, new EnvironmentalMonitoringDAL(scope).InagParameter.GetAll().Count,
                        new RiskManagementDAL(scope).RiskType.GetAll().Count));
            }
            finally
            {
                sessionFactory.SetValue(BDManagerBaseClass.Instance, null);
                timer.Dispose();
                // The database is dropped before the connection string is restored, since Drop is
                // given the string that still points at it.
                TestDatabase.Drop(BDManagerBaseClassNH.ConnectionString);
                BDManagerBaseClassNH.ConnectionString = saved;
            }
        }
    }
}
