using System;
using System.IO;
using System.Xml.Serialization;
using CalviNor.Utils;

namespace CalviNor.VehicleTracking.Business
{
    /// <summary>
    /// Settings of the vessel downloads, stored as XML in VehicleTracking.config (like the coastal-risk
    /// configuration): a missing or unreadable file gives the defaults, written only where no file exists.
    /// </summary>
    [Serializable]
    public class Configuration
    {
        static Configuration _config = null;

        public static String DefaultConfigFile
        {
            get { return Path.Combine(ConfigurationBase.ApplicationConfigurationFolder, "VehicleTracking.config"); }
        }

        public static Configuration CurrentConfiguration
        {
            get
            {
                try
                {
                    if (_config == null) _config = Deserialize(DefaultConfigFile);
                    return _config;
                }
                catch (Exception)
                {
                    _config = new Configuration();
                    _config.ConfigurationInitialize();
                    if (!File.Exists(DefaultConfigFile))
                        _config.Save();
                    return _config;
                }
            }
        }

        #region Properties
        /// <summary>The box (degrees) outside which downloaded vessels are dropped.</summary>
        public double DownloadRegionLongitudeWest { get; set; }
        public double DownloadRegionLongitudeEast { get; set; }
        public double DownloadRegionLatitudeSouth { get; set; }
        public double DownloadRegionLatitudeNorth { get; set; }
        /// <summary>Minutes between two stored positions of a vessel.</summary>
        public int VesselPositionUpdateInterval { get; set; }
        /// <summary>Minutes between two reads of a vessel's details page.</summary>
        public int VesselPropertiesUpdateInterval { get; set; }
        /// <summary>Milliseconds to wait after each details request.</summary>
        public int ThreadSleepTimeAfterDownloadRequest { get; set; }
        public string StorageDirectory { get; set; }
        public bool SaveCopyOfDownloadedKmzFile { get; set; }
        public bool FilterVesselTypebyCargoFishingTanker { get; set; }
        public string MarineTrafficKey { get; set; }
        /// <summary>The export service; the key and the query follow it.</summary>
        public string MarineTrafficExportUrl { get; set; }
        /// <summary>The ship details page; the MMSI follows it.</summary>
        public string MarineTrafficShipDetailsUrl { get; set; }
        /// <summary>The KMZ file of the vessel positions that DownloadAndExtractVesselFileFromMarineTraffic reads.</summary>
        public string MarineTrafficKmzUrl { get; set; }
        #endregion Properties

        public void ConfigurationInitialize()
        {
            DownloadRegionLongitudeWest = -12.0;
            DownloadRegionLongitudeEast = -6.0;
            DownloadRegionLatitudeSouth = 36.0;
            DownloadRegionLatitudeNorth = 43.0;
            VesselPositionUpdateInterval = 10;
            VesselPropertiesUpdateInterval = 60;
            ThreadSleepTimeAfterDownloadRequest = 5000;
            StorageDirectory = Path.Combine(ConfigurationBase.ApplicationDataFolder, "Storage", "VehicleTracking");
            SaveCopyOfDownloadedKmzFile = false;
            FilterVesselTypebyCargoFishingTanker = true;
            MarineTrafficKey = "";
            MarineTrafficExportUrl = "http://services.marinetraffic.com/api/exportvessels/";
            MarineTrafficShipDetailsUrl = "http://new.marinetraffic.com/en/ais/details/ships/";
            MarineTrafficKmzUrl = "";
        }

        public static void Serialize(String file, Configuration configuration)
        {
            var serializer = new XmlSerializer(typeof(Configuration));
            using (var fileWriter = File.CreateText(file))
                serializer.Serialize(fileWriter, configuration);
        }

        public static Configuration Deserialize(String file)
        {
            var serializer = new XmlSerializer(typeof(Configuration));
            using (var fileReader = File.OpenText(file))
                return (Configuration)serializer.Deserialize(fileReader);
        }

        public void Save()
        {
            Serialize(DefaultConfigFile, this);
        }
    }
}
