/*
 * Holds the WRF runner settings, keeps them as XML in WrfRunner.config under the application
 * configuration folder, and hands out one cached instance through CurrentConfiguration. The first
 * read of CurrentConfiguration loads that file. When no file exists, it builds the constructor
 * defaults and writes them. Every later read returns the same object without touching the disk.
 * Save writes the current values back through Serialize, and Deserialize reads them with DTD
 * processing prohibited and no external resolver. Settings missing from the file keep their
 * constructor defaults, because XmlSerializer creates the object through the parameterless
 * constructor before it assigns the elements it finds.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using CalviNor.Utils;

namespace CalviNor.Plugins.Server.WrfRunner
{
    [Serializable]
    public class WrfRunnerConfiguration
    {
        /// <summary>
        /// Cache filled by the first read of CurrentConfiguration and never cleared, so later edits
        /// to the file are not seen by this process.
        /// </summary>
        private static WrfRunnerConfiguration config = null;

        #region Public Properties

        private string _cronExpression;
        private string _storageDirectory;
        /// <summary>
        /// The constructor gives no default, so this stays null until the file sets it; the job
        /// builds every executable, namelist, action-file and log path from it.
        /// </summary>
        private string _workingDirectory;
        private Boolean _convertToHDF5;
        private Boolean _insertIntoDataBase;
        private Boolean _extractTimeSeries;
        private double _forecastDays;
        private String _pathToExecutables;
        private int _maxParallelThreads;
        private string _modelDomainName;
        /// <summary>
        /// No constructor default; the job looks here for the cycle folder named yyyyMMddHH, which
        /// holds the GFS files and Status.log.
        /// </summary>
        private string _gfsStorageDirectory;
        /// <summary>
        /// Whole hours; the job turns this into a TimeSpan for the HDF5 database import and the
        /// time-series extraction.
        /// </summary>
        private long _spinUpHours;
        private bool _useMpi;
        /// <summary>
        /// Passed to mpiexec as the -n count; with no value in the file it stays 0.
        /// </summary>
        private int _numberOfCores;
        private string _pathToMpiExec;
        [XmlElement(IsNullable = true)]
        public static String DefaultConfigFile
        {
            get
            {
                return Path.Combine(
                    ConfigurationBase.ApplicationConfigurationFolder,
                    "WrfRunner.config"
                    );
            }
        }
        public string CronExpression
        {
            get { return _cronExpression; }
            set { _cronExpression = value; }
        }
        public string StorageDirectory
        {
            get { return _storageDirectory; }
            set { _storageDirectory = value; }
        }
        public string WorkingDirectory
        {
            get { return _workingDirectory; }
            set { _workingDirectory = value; }
        }
        public Boolean ConvertToHDF5
        {
            get { return _convertToHDF5; }
            set { _convertToHDF5 = value; }
        }
        public Boolean InsertIntoDataBase
        {
            get { return _insertIntoDataBase; }
            set { _insertIntoDataBase = value; }
        }
        public Boolean ExtractTimeSeries
        {
            get { return _extractTimeSeries; }
            set { _extractTimeSeries = value; }
        }
        public double ForecastDays
        {
            get { return _forecastDays; }
            set { _forecastDays = value; }
        }
        public String PathToExecutables
        {
            get { return _pathToExecutables; }
            set { _pathToExecutables = value; }
        }
        public int MaxParallelThreads
        {
            get { return _maxParallelThreads; }
            set { _maxParallelThreads = value; }
        }
        public string ModelDomainName
        {
            get { return _modelDomainName; }
            set { _modelDomainName = value; }
        }
        public string GfsStorageDirectory
        {
            get { return _gfsStorageDirectory; }
            set { _gfsStorageDirectory = value; }
        }
        public long SpinUpHours
        {
            get { return _spinUpHours; }
            set { _spinUpHours = value; }
        }
        public bool UseMpi
        {
            get { return _useMpi; }
            set { _useMpi = value; }
        }
        public int NumberOfCores
        {
            get { return _numberOfCores; }
            set { _numberOfCores = value; }
        }
        public string PathToMpiExec
        {
            get { return _pathToMpiExec; }
            set { _pathToMpiExec = value; }
        }

        #endregion

        public WrfRunnerConfiguration()
        {
            // Quartz fields are second, minute, hour, day of month, month and day of week, so
            // second 0, minute 30 and hours starting at 7 every 6 fire at 07:30, 13:30 and 19:30
            // each day.
            CronExpression = "0 30 7/6 * * ?";
            ConvertToHDF5 = true;
            InsertIntoDataBase = true;
            ExtractTimeSeries = true;

            StorageDirectory = Path.Combine(ConfigurationBase.ApplicationDataFolder, "Storage WRF");
            PathToExecutables = "D:\\Software\\WGRIB2\\wgrib2.exe";
            MaxParallelThreads = 8;
            ForecastDays = 7;
            ModelDomainName = "My Meteorological Model";
            PathToMpiExec= "C:\\Program Files\\MPICH2\\bin\\mpiexec.exe";
        }

        #region Serializing
        private static void Serialize(String file, WrfRunnerConfiguration configuration)
        {
            // Serializing by the runtime type writes every public read/write instance property;
            // the static DefaultConfigFile is not written.
            XmlSerializer serializer = new XmlSerializer(configuration.GetType());

            // File.CreateText truncates an existing file, so each save replaces the whole file;
            // the folder must already exist.
            using (StreamWriter streamWriter = File.CreateText(file))
            {
                serializer.Serialize(streamWriter, configuration);
                streamWriter.Flush();
                streamWriter.Close();
            }
        }

        private static WrfRunnerConfiguration Deserialize(String file)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(WrfRunnerConfiguration));

            WrfRunnerConfiguration result;


            using (StreamReader streamReader = File.OpenText(file))
            {
                // DTDs are refused and no external entities are resolved while the file is read.
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (XmlReader xmlReader = XmlReader.Create(streamReader, settings))
                {
                    result = (WrfRunnerConfiguration)serializer.Deserialize(xmlReader);
                }

                streamReader.Close();
            }


            return result;
        }
        public void Save()
        {
            // Always writes to DefaultConfigFile, whatever file the instance was loaded from.
            Serialize(DefaultConfigFile, this);
        }

        /// <summary>
        /// Loads the configuration. It will create default settings if none exist.
        /// </summary>
        /// <returns>The configuration.</returns>

        public static WrfRunnerConfiguration CurrentConfiguration
        {
            // On any error while loading, the error is traced and the cached settings become the
            // defaults. Those defaults are written only when no file exists yet. An exception
            // thrown by that save reaches the caller.
            get
            {
                try
                {
                    // Loading runs only while the cache is empty, so at most one successful load
                    // happens per process.
                    if (config == null)
                    {
                        if (File.Exists(DefaultConfigFile))
                            config = Deserialize(DefaultConfigFile);
                        else
                        {
                            config = new WrfRunnerConfiguration();
                            config.Save();
                        }
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceError("Failed to load " + DefaultConfigFile + ": " + ex);
                    config = new WrfRunnerConfiguration();
                    if (!File.Exists(DefaultConfigFile))
                        config.Save();
                }
                return config;
            }
        }
        #endregion
    }
}
