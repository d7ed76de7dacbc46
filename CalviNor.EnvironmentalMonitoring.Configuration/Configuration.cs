using System.IO;
using System.Xml.Serialization;
using CalviNor.Utils;

namespace CalviNor.EnvironmentalMonitoring.Configuration
{
    /// <summary>
    /// Settings of the environmental monitoring tools, read from EnvironmentalMonitoring.config in
    /// the configuration folder; the defaults serve while that file is missing.
    /// </summary>
    public class Configuration
    {
        private static Configuration config;

        public static string DefaultConfigFile
        {
            get { return Path.Combine(ConfigurationBase.ApplicationConfigurationFolder, "EnvironmentalMonitoring.config"); }
        }

        /// <summary>Folder (ending with a separator) where attached files are written to be opened.</summary>
        public string TempDirectory { get; set; }

        /// <summary>Address (ending with "/") of the SNIRH site the Inag values are downloaded from.</summary>
        public string SnirhUrl { get; set; }

        public Configuration()
        {
            TempDirectory = ConfigurationBase.ApplicationTempFolder + Path.DirectorySeparatorChar;
            SnirhUrl = "http://snirh.pt/";
        }

        public static Configuration CurrentConfiguration
        {
            get
            {
                if (config == null)
                {
                    if (File.Exists(DefaultConfigFile))
                        using (StreamReader file = File.OpenText(DefaultConfigFile))
                            config = (Configuration)new XmlSerializer(typeof(Configuration)).Deserialize(file);
                    else
                        config = new Configuration();
                }
                return config;
            }
        }
    }
}
