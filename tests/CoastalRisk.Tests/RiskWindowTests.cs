/*
 * Drives the studio's coastal risk windows and the drift model run against the shared test
 * database. Each test builds its world with CoastalWorld: settings, a named coast, forcing fields
 * and a cargo ship at a stamped position. It then either opens a tool in the ToolHost that Studio
 * builds and works the tool's Krypton controls, found by name through Control, or calls
 * CoastalRiskHandler directly. Results that arrive on the window's thread are awaited with
 * WaitFor, which pumps messages. DriftModel and DriftForcing prepare the model folder and the
 * hourly stored grids the drift run reads, and Entries lists what the run archives.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CalviNor.CoastalRisk.Business;
using CalviNor.CoastalRisk.UI;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.UI;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using ComponentFactory.Krypton.Toolkit;
using GeoAPI.Geometries;
using ICSharpCode.SharpZipLib.Zip;
using MOHID.Operational.Business;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;
using PT.FrameworkIntegration.DAL;
using Tests.Common;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace CoastalRisk.Tests
{
    /// <summary>The coastal risk windows of the studio and the drift run they start.</summary>
    [Collection("Database")]
    public class RiskWindowTests
    {
        [Fact]
        public void RiskOnDemandWithoutTheDriftModelShowsTheRisksAndKeepsTheModelFolder()
        {
            var instant = new DateTime(2021, 7, 1, 12, 0, 0);
            var configuration = CoastalWorld.Settings();
            CoastalWorld.Coast("On Demand Coast", 3, 4);
            CoastalWorld.Forcing(instant);
            CoastalWorld.Cargo("264300001", -9.05, 38.5, instant.AddMinutes(-5));
            string model = Temp.Folder();
            // The model file is written before the run and checked after it, so the test shows
            // whether a run with the drift model off leaves this folder's files in place.
            File.WriteAllText(Path.Combine(model, "Model_1.dat"), "START : 2021 7 1 0 0 0");
            // The model root and the working root are the same folder, so the File.Exists check
            // below sees this very folder after the run.
            configuration.ModelRootDirectory = configuration.WorkingModelRootDirectory = model;

            using (var form = Studio(out LayerManager layerManager, out MapWindow2 map))
            {
                // Initializing the tool docks a DlgRiskOnDemand in the main dock panel, and Single
                // expects exactly one.
                form.Tools.OfType<RiskOnDemandTool>().Single().InitializeTool(form, layerManager, map.MapControl, null);
                var dlg = form.dockPanelMain.Contents.OfType<DlgRiskOnDemand>().Single();
                // Start date, start time and end date all take the instant, and the end time is
                // six hours later, so the window runs from 12:00 to 18:00 on 1 July.
                foreach (var picker in new[] { "StartDate", "StartTime", "EndDate" })
                    Control<KryptonDateTimePicker>(dlg, "kryptonDateTimePicker" + picker).Value = instant;
                Control<KryptonDateTimePicker>(dlg, "kryptonDateTimePickerEndTime").Value = instant.AddHours(6);
                var button = Control<KryptonButton>(dlg, "kryptonButtonDetermineRisk");
                button.PerformClick();
                // WaitFor returns once the button reads Determine Risk again, or after a minute,
                // and the checks below assume the run has ended by then.
                WaitFor(() => button.Text == "Determine Risk");

                Assert.True(File.Exists(Path.Combine(model, "Model_1.dat")));
                var results = form.dockPanelMain.Contents.OfType<VesselGeoLocationRiskImpactCollapsableWindow>().Single();
                // Grid rows are bound to VesselGeoLocationRiskView items, and the cargo ship
                // placed five minutes before the instant must be one of them.
                Assert.Contains(Forms.Descendants(results).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>(), r => ((VesselGeoLocationRiskView)r.DataBoundItem).MMSI == "264300001");
                // The on-demand run also leaves a layer under this name in the layer manager.
                Assert.NotNull(layerManager.GetLayerByName("On Demand - Vessel Risks"));
            }
        }

        [Fact]
        public void DriftRunOnStoredForcingFeedsTheModelledSeverityAndArchivesTheRun()
        {
            var instant = new DateTime(2021, 7, 2, 12, 0, 0);
            var configuration = CoastalWorld.Settings();
            // With the Lagrangian option on and a run time of 2 hours, a run at 12:00 covers 12:00
            // to 14:00.
            configuration.DetermineRiskUsingLagrangian = true;
            configuration.LagrangianRunTimeInHours = 2;
            CoastalWorld.Coast("Drift Coast", 3, 4);
            CoastalWorld.Forcing(instant);
            // Hourly drift forcing from 3 hours before the instant to 3 hours after the end of the run: it covers
            // the window the check asks for, 2 hours wider than the run on each side.
            DriftForcing(instant.AddHours(-3), instant.AddHours(5));
            CoastalWorld.Cargo("264400001", -9.3, 38.3, instant.AddMinutes(-5));
            // DriftModel builds a fresh model folder with its engine, data files and bathymetry.
            configuration.ModelRootDirectory = DriftModel();
            // The run writes its input and result archives here, and Entries reads them back from
            // this folder.
            configuration.CustomStorageDirectory = Temp.Folder();
            var progress = new Progress<Tuple<int, string>>();

            // Each run gets an empty working folder of its own.
            configuration.WorkingModelRootDirectory = Temp.Folder();
            // RunLagrangianModel reports through error, which is empty on success.
            // DetermineVesselRisk is then expected to take the ship's modelled severity from that
            // run's output.
            CoastalRiskHandler.RunLagrangianModel(instant, configuration, progress, CancellationToken.None, out string error);
            CoastalRiskHandler.DetermineVesselRisk(instant, false, configuration, progress, CancellationToken.None, out IList<CalviNor.CoastalRisk.Domain.VesselRisk> risks);

            Assert.Equal("", error);
            Assert.True(risks.Single(r => r.Vessel.UniqueIdentification == "264400001").SeverityIndexFounderingModelled > 0);
            // The input archive holds the stored MM5 forcing written as meteo.hdf5 under the
            // model's imposed solution folder.
            Assert.Contains("GeneralData/ImposedSolution/METEO-IST_MM5/meteo.hdf5", Entries(configuration.CustomStorageDirectory, "Input_Files_"));
            // The result archive holds a per-ship file named by MMSI under Run1, the results
            // folder that Nomfich.dat names.
            Assert.Contains("Run1/264400001.tro", Entries(configuration.CustomStorageDirectory, "Result_Files_"));

            // Later in the day the stored forcing no longer reaches the end of the widened window.
            configuration.WorkingModelRootDirectory = Temp.Folder();
            // A run at 14:00 covers 14:00 to 16:00, so its widened window reaches 18:00. That is
            // an hour past the 17:00 end of the stored forcing, so MM5 validation finds no values.
            CoastalRiskHandler.RunLagrangianModel(instant.AddHours(2), configuration, progress, CancellationToken.None, out error);
            Assert.Equal("Coastal Risk Calculation - Validate HDF Failed on Model Domain: MM5! - No values found on DB", error);
        }

        [Fact]
        public void AnalyzeRiskListsTheVesselsThatPutThePickedShorelineAtRisk()
        {
            using (var form = Studio(out LayerManager layerManager, out MapWindow2 map))
            {
                // AnalyzeRisk stores the risks through the service and picks the coast before this
                // click starts the run.
                var dlg = AnalyzeRisk("264500001", form, layerManager, map);
                Control<KryptonButton>(dlg, "executeKryptonButton").PerformClick();

                var results = form.dockPanelMain.Contents.OfType<VesselGeoLocationRiskImpactCollapsableWindow>().Single();
                var grid = Forms.Descendants(results).OfType<DataGridView>().Single();
                // The grid only fills once the run's end is handled on the window's thread, and
                // WaitFor pumps messages until then.
                WaitFor(() => grid.Rows.Count > 0);
                Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => ((VesselGeoLocationRiskView)r.DataBoundItem).MMSI == "264500001");
                // Closed as a user closes it, so the clock's minute no longer reaches it.
                dlg.Close();
            }
        }

        [Fact]
        public void AnalyzeRiskClickOnNoFeatureKeepsThePickedShoreline()
        {
            using (var form = Studio(out LayerManager layerManager, out MapWindow2 map))
            {
                var dlg = AnalyzeRisk("264500003", form, layerManager, map);

                // A click at -9.8, 37.2, where no shoreline feature is expected, must leave the
                // earlier pick in the grid and the execute button enabled.
                map.MapControl.mapBox.ToolClick(layerManager.Map.WorldToImage(new Coordinate(-9.8, 37.2)));

                Assert.Equal("Analyzed Coast", Forms.Descendants(dlg).OfType<DataGridView>().Single().Rows[0].Cells["LabelProperty"].Value);
                Assert.True(Control<KryptonButton>(dlg, "executeKryptonButton").Enabled);
                dlg.Close();
            }
        }

        [Fact]
        public void AnalyzeRiskClickDuringARunCancelsItAndTheNextClickRunsAgain()
        {
            using (var form = Studio(out LayerManager layerManager, out MapWindow2 map))
            {
                var dlg = AnalyzeRisk("264500002", form, layerManager, map);
                var determine = Control<KryptonButton>(dlg, "executeKryptonButton");
                var bar = Forms.Descendants(dlg).OfType<ProgressBar>().Single();
                var grid = Forms.Descendants(form.dockPanelMain.Contents.OfType<VesselGeoLocationRiskImpactCollapsableWindow>().Single()).OfType<DataGridView>().Single();

                // The second click comes before the end of the run is handled on the window's thread.
                determine.PerformClick();
                // This second click, made while the first run is going, cancels it: the bar hides
                // and the grid stays empty.
                determine.PerformClick();
                WaitFor(() => !bar.Visible);
                Assert.Equal(0, grid.Rows.Count);

                // A third click starts a new run, which fills the grid and hides the bar when it
                // ends.
                determine.PerformClick();
                WaitFor(() => grid.Rows.Count > 0);
                Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => ((VesselGeoLocationRiskView)r.DataBoundItem).MMSI == "264500002");
                Assert.False(bar.Visible);
                dlg.Close();
            }
        }

        [Fact]
        public void VulnerabilityIndexToolPutsItsLayerOnTheMapAndAClickListsTheShorelineIndex()
        {
            CoastalWorld.Coast("Indexed Coast", 3, 4);
            using (var form = Studio(out LayerManager layerManager, out MapWindow2 map))
            {
                // Three vulnerability index tools are loaded, and only the one picked by its
                // ToolName is initialized.
                Assert.Equal(3, form.Tools.OfType<VulnerabilityIndexLayerTool>().Count());
                form.Tools.Single(t => t.ToolName == "Socio-Economic Vulnerability Index").InitializeTool(form, layerManager, map.MapControl, null);
                string shown = null;
                // shown is checked right after ToolClick returns, so the tick has to run while the
                // click is still in progress. It reads the first row of the DlgGeoLocationRiskView
                // and closes it from this same thread.
                var closer = new System.Windows.Forms.Timer { Interval = 100 };
                closer.Tick += (s, e) =>
                {
                    closer.Stop();
                    var dlg = Application.OpenForms.OfType<DlgGeoLocationRiskView>().Single();
                    var row = Forms.Descendants(dlg).OfType<DataGridView>().Single().Rows[0];
                    shown = dlg.Text + ": " + row.Cells[0].Value + " " + row.Cells[1].Value;
                    dlg.Close();
                };
                closer.Start();
                map.MapControl.mapBox.ToolClick(layerManager.Map.WorldToImage(new Coordinate(-9, 38.5)));
                closer.Dispose();

                Assert.Equal("Socio-Economic Vulnerability Indexes: Indexed Coast 4", shown);
            }
        }

        /// <summary>
        /// Builds and shows a ToolHost with its tools loaded, and docks a MapWindow2 as a document
        /// in form.dockPanelMain, where the tools also put their windows. The map's layer manager
        /// is handed back for tool initialization, and callers dispose the form through using.
        /// </summary>
        static ToolHost Studio(out LayerManager layerManager, out MapWindow2 map)
        {
            var form = new ToolHost { Size = new Size(1000, 700) };
            form.Show();
            form.LoadTools();
            layerManager = new LayerManager();
            map = new MapWindow2 { LayerManager = layerManager };
            map.Show(form.dockPanelMain, DockState.Document);
            return form;
        }

        /// <summary>
        /// Risks stored by the service 20 minutes ago, so within the half hour the layers show (the position is
        /// older than the half hour other tests take vessels from), and the Analyze Risk window with the coast picked
        /// (a coast of an earlier call, inactive, keeps the same name).
        /// </summary>
        static DlgAnalyzeRisk AnalyzeRisk(string mmsi, ToolHost form, LayerManager layerManager, MapWindow2 map)
        {
            var stored = DateTime.Now.AddMinutes(-20);
            CoastalWorld.Settings();
            CoastalWorld.Coast("Analyzed Coast", 3, 4);
            CoastalWorld.Forcing(stored);
            CoastalWorld.Cargo(mmsi, -9.05, 38.5, stored.AddMinutes(-15));
            // The service stores the vessel risks first, then the risk for each geographic
            // location at the same stamp. The window reads these stored results.
            CoastalRiskHandler.DetermineVesselRiskService(stored);
            CoastalRiskHandler.DetermineRiskForGeoLocationWithService(stored, false);

            form.Tools.OfType<AnalyzeRiskTool>().Single().InitializeTool(form, layerManager, map.MapControl, null);
            var dlg = form.dockPanelMain.Contents.OfType<DlgAnalyzeRisk>().Single();
            // Pending messages are pumped so the dialog is laid out before the combo box's bounds
            // are checked against its parent.
            Application.DoEvents();
            var layers = Forms.Descendants(dlg).OfType<KryptonComboBox>().Single();
            Assert.True(layers.Right <= layers.Parent.ClientSize.Width);
            layers.SelectedItem = layers.Items.Cast<PresistableLayer>().Single(l => l.LayerName == "Shoreline Contamination Risk (non-modelled)");
            // Checking the button arms the pick, and the map click that follows must put the coast
            // under -9, 38.5 in the dialog's grid.
            Forms.Descendants(dlg).OfType<KryptonCheckButton>().Single().Checked = true;
            map.MapControl.mapBox.ToolClick(layerManager.Map.WorldToImage(new Coordinate(-9, 38.5)));
            Assert.Equal("Analyzed Coast", Forms.Descendants(dlg).OfType<DataGridView>().Single().Rows[0].Cells["LabelProperty"].Value);
            return dlg;
        }

        /// <summary>
        /// Finds the single descendant of parent of type T with this name. Single throws if none or
        /// several match.
        /// </summary>
        static T Control<T>(Control parent, string name) where T : Control
        {
            return Forms.Descendants(parent).OfType<T>().Single(c => c.Name == name);
        }

        /// <summary>
        /// Polls done every 20 ms while pumping window messages, so work posted back to this thread
        /// can finish. After one minute it gives up silently and leaves the caller's asserts to
        /// fail.
        /// </summary>
        static void WaitFor(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < TimeSpan.FromMinutes(1))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>A model folder: model and Lagrangian files, the file list, the engine stand-in and the bathymetry.</summary>
        static string DriftModel()
        {
            // Creates a new root with data, exe, res and GeneralData/Batim under it, plus one
            // imposed solution folder for each forcing domain.
            string root = Temp.Folder(), data = Path.Combine(root, "data"), exe = Path.Combine(root, "exe"), batim = Path.Combine(root, "GeneralData", "Batim");
            foreach (string folder in new[] { data, exe, batim, Path.Combine(root, "res") })
                Directory.CreateDirectory(folder);
            foreach (string folder in new[] { "METEO-IST_MM5", "PCOMS_MOHID", "IST_WW3" })
                Directory.CreateDirectory(Path.Combine(root, "GeneralData", "ImposedSolution", folder));
            File.WriteAllLines(Path.Combine(data, "Model_1.dat"), new[] { "START : 2000 1 1 0 0 0", "END : 2000 1 1 0 0 0" });
            File.WriteAllLines(Path.Combine(data, "Lagrangian_x.dat"), new[] { "<BeginGeneralKeywords>", "OIL : 1", "<EndGeneralKeywords>",
                "<BeginOrigin>", "ORIGIN_NAME : x", "POSITION_COORDINATES : 0 0", "<EndOrigin>" });
            // Nomfich.dat in exe names, by paths relative to exe, the model and particle files in
            // data and res/Run1 for the results.
            File.WriteAllLines(Path.Combine(exe, "Nomfich.dat"), new[] { "IN_MODEL : ../data/Model_1.dat", "PARTIC_DATA : ../data/Lagrangian_1.dat", "ROOT_SRT : ../res/Run1/" });
            // The engine executable is taken from a build folder four levels above the test
            // binaries.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "build", "MohidEngine.exe"), Path.Combine(exe, "MOHIDWater_release_single.exe"));
            // The grid uses the same arguments as DriftForcing. Its Values and Mapping arrays are
            // 6 by 4, and every cell gets depth 50 and is marked mapped.
            var bathymetry = new GridData(Grid.BuildConstantGrid(-10, 37, 0, 0.5, 0.5, 4, 6, 4, null));
            for (int i = 0; i < 6; i++) for (int j = 0; j < 4; j++) { bathymetry.Values[i, j] = 50; bathymetry.Mapping[i, j] = true; }
            bathymetry.SaveAs(Path.Combine(batim, "Portugal_20080707Final.dat"));
            return root;
        }

        /// <summary>The parameters the drift run checks (MM5 air temperature, MOHID temperature, WW3 peak frequency), hourly.</summary>
        static void DriftForcing(DateTime from, DateTime to)
        {
            // For each domain it writes one grid per hour from from to to inclusive, every value
            // 1. The 09:00 to 17:00 range in the drift test gives nine grids per domain.
            var grid = Grid.BuildConstantGrid(-10, 37, 0, 0.5, 0.5, 4, 6, 4, null);
            foreach (var field in new[] { Tuple.Create("MM5", "air temperature"), Tuple.Create("MOHID", "temperature"), Tuple.Create("WW3", "peak frequency") })
            {
                ModelDomain domain;
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                    domain = new OperationalDAL(scope).ModelDomain.GetByName(field.Item1);
                var levels = new List<GridData>();
                for (DateTime t = from; t <= to; t = t.AddHours(1))
                {
                    var g = new GridData(grid) { Instant = t };
                    for (int i = 0; i < 6; i++) for (int j = 0; j < 4; j++) { g.Values[i, j] = 1; g.Mapping[i, j] = true; }
                    levels.Add(g);
                }
                // Each domain's file goes to a new temporary folder and is named after the domain.
                string file = Path.Combine(Temp.Folder(), field.Item1 + ".hdf5");
                HDFFileHandler.WriteGridBasedHDFFile(file, new Parameter(field.Item2), levels, levels[0]);
                ModelledHDFFileHandler.InsertHDFFileIntoDB(file, domain);
            }
        }

        /// <summary>
        /// Returns the entry names of the single zip in folder whose name starts with prefix.
        /// Single throws if there are none or several.
        /// </summary>
        static IList<string> Entries(string folder, string prefix)
        {
            using (var zip = new ZipFile(Directory.GetFiles(folder, prefix + "*.zip").Single()))
                return zip.Cast<ZipEntry>().Select(e => e.Name).ToList();
        }
    }
}
