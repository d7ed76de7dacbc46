/*
 * Holds the plugin's job schedules and FTP settings and stores them as XML in the application
 * configuration folder. CurrentConfiguration loads the file once per process and caches it in a
 * static field. If the file is missing, it writes one filled with the constructor defaults. If
 * loading fails, it falls back to defaults in memory. Callers change values on the cached instance
 * and call Save to rewrite the whole file.
 */
using CalviNor.Utils;
using System;
using System.Configuration;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace CalviNor.Plugins.Server.ForestFireRiskDownloader
{
    [Serializable]
    public class ForestFireRiskDownloadConfiguration
    {
        /// <summary>
        /// Static, so XmlSerializer does not write it; it only locates the file that Save and
        /// CurrentConfiguration use.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public static string DefaultConfigFile
        {
            get
            {
                return Path.Combine(ConfigurationBase.ApplicationConfigurationFolder, "ForestFireRiskDownload.config");
            }
        }

        /// <summary>
        /// Quartz cron strings, read by the plugin only when it first schedules its jobs. The
        /// defaults run the download daily at 07:10:00, the message check at second 0 of every
        /// minute, and the inoperational check daily at 09:00:00.
        /// </summary>
        public string FileDownloadCronExpression { get; set; }
        public string IncomingMessageCronExpression { get; set; }
        public string CheckOutdoorsInopCronExpression { get; set; }
        //FileDownload
        [DataMember]
        public string FTPHost { get; set; }
        [DataMember]
        public string FTPUsername { get; set; }
        /// <summary>
        /// Keeps the encoded form in memory but is left out of the XML. The file carries
        /// FTPPassword instead, and its setter rebuilds this value on load.
        /// </summary>
        [XmlIgnore]
        public virtual string FTPPasswordEncoded { get; set; }
        [DataMember]
        public string FTPPassword
        {
            get { return Utils.Configuration.Base64Decode(FTPPasswordEncoded); }
            set { FTPPasswordEncoded = Utils.Configuration.Base64Encode(value); }
        }
        [DataMember]
        public string FTPDirectory { get; set; }
        [DataMember]
        public string FTPStorageDirectory { get; set; }

        /// <summary>
        /// Also runs when XmlSerializer loads the file, so any element missing from the XML keeps
        /// these defaults. Because the storage folder is created here, it exists whenever a
        /// configuration object does.
        /// </summary>
        public ForestFireRiskDownloadConfiguration()
        {
            FileDownloadCronExpression = "0 10 7 * * ?";
            IncomingMessageCronExpression = "0 0/1 * * * ?";
            CheckOutdoorsInopCronExpression = "0 0 9 * * ?";
            FTPHost = "ftpserver.meteo.pt";
            FTPUsername = "<FTP_USERNAME>";
            FTPPassword = "<FTP_PASSWORD>";
            FTPStorageDirectory = Path.Combine(ConfigurationBase.ApplicationDataFolder, "Storage");
            if (!Directory.Exists(FTPStorageDirectory))
                Directory.CreateDirectory(FTPStorageDirectory);
            FTPDirectory = "/";
        }

        /// <summary>
        /// File.CreateText overwrites an existing file, so saving replaces the whole configuration
        /// rather than merging into it.
        /// </summary>
        private static void Serialize(string file, ForestFireRiskDownloadConfiguration configuration)
        {
            XmlSerializer serializer = new XmlSerializer(configuration.GetType());
            using (StreamWriter writer = File.CreateText(file))
            {
                serializer.Serialize(writer, configuration);
                writer.Flush();
                writer.Close();
            }
        }

        private static ForestFireRiskDownloadConfiguration Deserialize(string file)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ForestFireRiskDownloadConfiguration));

            ForestFireRiskDownloadConfiguration configuration;
            using (StreamReader reader = File.OpenText(file))
            {
                configuration = (ForestFireRiskDownloadConfiguration)serializer.Deserialize(reader);
                reader.Close();
            }
            return configuration;
        }

        public void Save()
        {
            Serialize(DefaultConfigFile, this);
        }

        /// <summary>
        /// Cached for the rest of the process and never reset by this class, so edits made to the
        /// file on disk are not seen after the first access.
        /// </summary>
        private static ForestFireRiskDownloadConfiguration config = null;
        public static ForestFireRiskDownloadConfiguration CurrentConfiguration
        {
            get
            {
                try
                {
                    if (config == null)
                    {
                        if (File.Exists(DefaultConfigFile))
                            config = Deserialize(DefaultConfigFile);
                        else
                        {
                            config = new ForestFireRiskDownloadConfiguration();
                            config.Save();
                        }
                    }
                }
                catch (Exception)
                {
                    // Any read or parse failure yields defaults in memory. An existing but
                    // unreadable file is left as it is; the file is written only when it does not
                    // exist.
                    config = new ForestFireRiskDownloadConfiguration();
                    if (!File.Exists(DefaultConfigFile))
                        config.Save();
                }
                return config;
            }
        }
    }
}
