using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using CalviNor.Plugins.Server.Base;
using CalviNor.Server;
using CalviNor.Utils;
using Common.Logging;
using MOHID.Operational.Business.GFS;
using MOHID.Operational.DAL;
using Quartz;

namespace CalviNor.Plugins.Server.GfsDownloader
{
    /// <summary>
    /// Gfs download plugin configuration
    /// </summary>
    [Serializable]
    public class GfsDownloadConfiguration
    {
        #region Properties

        /// <summary>
        /// Default application configuration file
        /// </summary>
        [XmlElement(IsNullable = true)]
        public static string DefaultConfigFile => Path.Combine(ConfigurationBase.ApplicationConfigurationFolder, "GfsDownload.config");

        /// <summary>
        /// CronExpression to the job scheduler
        /// </summary>
        public string CronExpression { get; set; }

        /// <summary>
        /// Directory where the .hdf files are stored
        /// </summary>
        public string StorageDirectoryHdf { get; set; }

        /// <summary>
        /// Directory where the .bin GFS files are stored
        /// </summary>
        public string StorageDirectoryBin { get; set; }

        /// <summary>
        /// Surface storage directory hdf
        /// </summary>
        public string SurfaceStorageDirectoryHdf { get; set; }

        /// <summary>
        /// Surface storage directory bin
        /// </summary>
        public string SurfaceStorageDirectoryBin { get; set; }

        /// <summary>
        /// Convert the downloaded global GFS file to .hdf file
        /// </summary>
        public bool ConvertToHDF5 { get; set; }

        /// <summary>
        /// Insert the GFS .hdf file into the database
        /// </summary>
        public bool InsertIntoDataBase { get; set; }

        /// <summary>
        /// Extract Times Series from the GFS .hdf file into the DB
        /// </summary>
        public bool ExtractTimeSeries { get; set; }

        /// <summary>
        /// Time out for the download process.
        /// </summary>
        public double TimeOutMinutes { get; set; }

        /// <summary>
        /// Number of forecast days to download
        /// </summary>
        public int ForecastDays { get; set; }

        /// <summary>
        /// Download 0.5 degree .bin
        /// </summary>
        public bool Download3D { get; set; }

        /// <summary>
        /// Download 0.25 degree surface .bin
        /// </summary>
        public bool DownloadSurface { get; set; }

        /// <summary>
        /// Path to wgrib2.exe
        /// </summary>
        public string PathToWgribTool { get; set; }

        /// <summary>
        /// Maximum parallel threads
        /// </summary>
        public int MaxParallelThreads { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public GfsDownloadConfiguration()
        {
            // Quartz cron with a seconds field: second 0, minute 30, every 6 hours from 05:00, so
            // runs are at 05:30, 11:30, 17:30 and 23:30.
            CronExpression = "0 30 5/6 * * ?";
            ConvertToHDF5 = true;
            InsertIntoDataBase = true;
            ExtractTimeSeries = true;
            // Both default storage directories are the same folder, so binary and HDF5 files sit
            // side by side unless changed.
            StorageDirectoryBin = Path.Combine(ConfigurationBase.ApplicationDataFolder,
                                                           "Storage GFS");
            StorageDirectoryHdf = Path.Combine(ConfigurationBase.ApplicationDataFolder,
                                                           "Storage GFS");
            // Download3D, DownloadSurface and ForecastDays stay at false and 0, and the surface
            // directories at null, so a freshly written default file downloads nothing until
            // edited.
            TimeOutMinutes = 45;
            PathToWgribTool = @"D:\Software\WGRIB2\wgrib2.exe";
            MaxParallelThreads = 8;
        }

        #endregion

        #region Static members

        /// <summary>
        /// Loaded configuration
        /// </summary>
        private static GfsDownloadConfiguration config = null;

        /// <summary>
        /// Serialize instance to a configuration file
        /// </summary>
        /// <param name="file">File</param>
        /// <param name="configuration">Configuration</param>
        private static void Serialize(String file, GfsDownloadConfiguration configuration)
        {
            XmlSerializer serializer = new XmlSerializer(configuration.GetType());

            // File.CreateText truncates an existing file, so saving replaces the whole
            // configuration file rather than merging into it.
            using (StreamWriter writer = File.CreateText(file))
            {
                serializer.Serialize(writer, configuration);
                writer.Flush();
                writer.Close();
            }
        }

        /// <summary>
        /// Load instance from a configuration file
        /// </summary>
        /// <param name="file">File</param>
        /// <returns></returns>
        private static GfsDownloadConfiguration Deserialize(string file)
        {
            // XmlSerializer runs the default constructor before reading, so elements missing from
            // the file keep the constructor defaults.
            XmlSerializer serializer = new XmlSerializer(typeof(GfsDownloadConfiguration));
            GfsDownloadConfiguration configuration;

            using (StreamReader reader = File.OpenText(file))
            {
                configuration = (GfsDownloadConfiguration)serializer.Deserialize(reader);
                reader.Close();
            }

            return configuration;
        }

        /// <summary>
        /// Save the current instance to the configuration file
        /// </summary>
        public void Save()
        {
            GfsDownloadConfiguration.Serialize(DefaultConfigFile, this);
        }

        /// <summary>
        /// Current in use application configuration file.
        /// </summary>
        public static GfsDownloadConfiguration CurrentConfiguration
        {
            get
            {
                // The file is read only on first access; later edits to it are not picked up by
                // this property while the process runs.
                try
                {
                    if (config == null)
                    {
                        if (File.Exists(DefaultConfigFile))
                            config = GfsDownloadConfiguration.Deserialize(DefaultConfigFile);
                        else
                        {
                            config = new GfsDownloadConfiguration();
                            config.Save();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while loading, such as malformed XML or an unreadable file,
                    // is logged and defaults are returned for this access, leaving the file untouched.
                    LogManager.GetLogger(typeof(GfsDownloadConfiguration)).Error("Failed to load GFS download configuration", ex);
                    return new GfsDownloadConfiguration();
                }

                return config;
            }
        }

        #endregion
    }

    [Export(typeof(IServerPlugin))]
    public class GfsPlugin : ServerPluginBase
    {
        #region Properties

        /// <summary>
        /// Get plugin name
        /// </summary>
        public override string Name
        {
            get { return "Gfs Download Plugin"; }
        }

        /// <summary>
        /// Cron expression which define the execution period of the job.
        /// </summary>
        public override string CronExpression
        {
            get
            {
                return GfsDownloadConfiguration.CurrentConfiguration.CronExpression;
            }
        }

        /// <summary>
        /// Quartz job detail for running triggers
        /// </summary>
        public override IJobDetail JobDetail
        {
            get
            {
                // Built once and reused, so the job key stays "Gfs Download Plugin Job" in "Group
                // 1" across calls.
                if (jobDetail == null)
                    jobDetail = JobBuilder.Create<GfsDownloadJob>().WithIdentity(Name + " Job", "Group 1").Build();

                return jobDetail;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public GfsPlugin()
        {
            logger = LogManager.GetLogger(typeof(GfsPlugin));
            status = ServerPluginStatus.Idle;
        }

        #endregion
    }
}
