/*
 * Runs the WRF runner job end to end on a fake GFS cycle and checks what it stores. The first test
 * builds a cycle folder of forecast files, a work folder of namelists, and one built executable
 * linked under each program name. It points the shared configuration at these folders, calls the
 * job once without a scheduler, and checks the NetCDF file in storage, the cleaned work folder and
 * the model run saved in the database. The second test clears the configuration's private static
 * cache by reflection so that a truncated settings file is read. Afterwards it restores both the
 * cache and the file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using CalviNor.Plugins.Server.WrfRunner;
using MOHID.Operational.Business.GFS;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;
using PT.FrameworkIntegration.DAL;
using Quartz;
using Tests.Common;
using Xunit;

namespace Operational.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, which matters here because both tests
    /// change the process-wide configuration and the database.
    /// </summary>
    [Collection("Operational database")]
    public class WrfRunnerTests
    {
        [Fact]
        public void WrfRunnerRunsTheLatestGfsCycleAndStoresItsResultsInANewStorageFolder()
        {
            // The job finds the cycle under this same time, so the folder below is named from it
            // in yyyyMMddHH form.
            DateTime cycle = GfsDownloadHandler.GetResultCyleTime();
            string gfs = DatabaseFixture.Temp(), work = DatabaseFixture.Temp();
            string cycleFolder = Directory.CreateDirectory(Path.Combine(gfs, cycle.ToString("yyyyMMddHH"))).FullName;
            // Forecast hours 0, 3 and 6 cover the 6-hour run set below at the 3-hour step that the
            // namelists give as 10800 seconds.
            foreach (string hour in new[] { "000", "003", "006" })
                File.WriteAllText(Path.Combine(cycleFolder, "gfs.t00z.pgrb2.0p50.f" + hour), "GRIB2");
            File.WriteAllText(Path.Combine(cycleFolder, "Status.log"), "STATUS : OK");
            // The WPS/WRF run folder: its namelists and the stand-in linked under each program's name.
            File.WriteAllText(Path.Combine(work, "namelist.wps"), "&share\n start_date = '',\n end_date = '',\n interval_seconds = 10800\n/\n&geogrid\n e_we = 6,\n e_sn = 5,\n dx = 111195,\n ref_lat = 0,\n ref_lon = 0,\n/\n");
            // Every time_control date and length key starts at 0 for the runner to fill in;
            // history_interval is in minutes, so 180 equals the 3-hour input interval.
            File.WriteAllText(Path.Combine(work, "namelist.input"), "&time_control\n" + string.Concat(new[] { "run_days", "run_hours", "run_minutes", "run_seconds", "start_year", "start_month", "start_day", "start_hour", "start_minute", "start_second", "end_year", "end_month", "end_day", "end_hour", "end_minute", "end_second" }.Select(k => " " + k + " = 0,\n")) + " interval_seconds = 10800,\n history_interval = 180,\n/\n");
            // The action file names the WRF output file to read and the HDF5 file to write.
            File.WriteAllText(Path.Combine(work, "ConvertToHDF5Action.dat"), "ACTION : CONVERT WRF FORMAT\nFILENAME : wrfout\nOUTPUTFILENAME : out.hdf5\n");
            // Four levels up from the test output folder, into the build folder.
            string engine = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "build", "WrfEngine.exe"));
            // Each program name gets a symbolic link to the same executable; the wait makes sure
            // every link exists before the job starts, and ln means this needs a Unix-like host.
            foreach (string program in new[] { "ungrib", "metgrid", "real", "wrf", "ConvertToHdf5_release_double_x86" })
                Process.Start("ln", "-s \"" + engine + "\" \"" + Path.Combine(work, program + ".exe") + "\"").WaitForExit();
            // The configuration is a shared singleton, so the values set on it here are the ones
            // the job reads.
            WrfRunnerConfiguration configuration = WrfRunnerConfiguration.CurrentConfiguration;
            configuration.WorkingDirectory = work;
            configuration.GfsStorageDirectory = gfs;
            configuration.StorageDirectory = Path.Combine(DatabaseFixture.Temp(), "Storage WRF");
            // 0.25 days is 6 hours, which gives the end instant of cycle + 6 h checked below.
            configuration.ForecastDays = 0.25;
            configuration.ModelDomainName = "wrf domain";
            configuration.ExtractTimeSeries = false;

            // The job is called directly with a context built for its own type, so no scheduler is
            // involved.
            new WrfRunnerJob().Execute(new JobContext { JobDetail = JobBuilder.Create<WrfRunnerJob>().Build() });

            // The stored name is the model domain name, an underscore and the cycle in yyyyMMddHH
            // form, with a .nc extension.
            Assert.True(File.Exists(Path.Combine(configuration.StorageDirectory, "wrf domain_" + cycle.ToString("yyyyMMddHH") + ".nc")));
            // The run clears what metgrid wrote (met_em.d01.<date>.nc) from the working directory.
            Assert.Empty(Directory.GetFiles(work, "met_em*"));
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                // The run creates the domain under the configured name as a meteorological model,
                // with one run from the cycle to 6 hours later and one HDF file of three datasets.
                ModelDomain domain = new OperationalDAL(scope).ModelDomain.GetByName("wrf domain");
                Assert.Equal(ModelDomain.ModelTypes.MeteorologicalModel, domain.ModelType);
                ModelRun run = domain.ModelRuns.Single();
                Assert.Equal(new[] { cycle, cycle.AddHours(6) }, new[] { run.StartInstant, run.EndInstant });
                Assert.Equal(3, run.HDFFiles.Single().HDFFile.HDFDataSets.Count);
            }
        }

        [Fact]
        public void AnUnreadableSettingsFileGivesTheDefaultsAndIsKept()
        {
            // The private static field "config" holds the loaded configuration; setting it to null
            // makes the next CurrentConfiguration read the file again.
            FieldInfo cache = typeof(WrfRunnerConfiguration).GetField("config", BindingFlags.NonPublic | BindingFlags.Static);
            object current = cache.GetValue(null);
            // The text is cut off inside a closing tag, so it is not well-formed XML.
            string file = WrfRunnerConfiguration.DefaultConfigFile, text = "<WrfRunnerConfiguration><ForecastDays>2</Forecast";
            // The current file text is saved first so that the finally block can put it back, or
            // delete the file if there was none.
            string kept = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                cache.SetValue(null, null);
                File.WriteAllText(file, text);
                // The 2 in the broken file is not taken; the default of 7 forecast days is used
                // instead.
                Assert.Equal(7, WrfRunnerConfiguration.CurrentConfiguration.ForecastDays);
                // The unreadable file is left exactly as written and is not replaced by one
                // holding the defaults.
                Assert.Equal(text, File.ReadAllText(file));
            }
            finally
            {
                // The cache and the file are restored even when an assert fails, so later tests
                // see the configuration they had.
                cache.SetValue(null, current);
                if (kept == null) File.Delete(file); else File.WriteAllText(file, kept);
            }
        }
    }
}
