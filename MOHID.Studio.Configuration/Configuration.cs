using System;
using System.IO;
using CalviNor.Utils;

namespace MOHID.Studio.Configuration
{
    /// <summary>
    /// The studio's settings, kept as XML in the configuration folder (Studio.config): the MOHID Water, Land
    /// and River executables, the basin delineator, the folders of the layer managers and of the projects,
    /// the crash report switch and the last day the studio was used.
    /// </summary>
    [Serializable]
    public class Configuration
    {
        private static Configuration config = null;
        private string layerManagerFolder;

        public static string DefaultConfigFile
        {
            get { return Path.Combine(ConfigurationBase.ApplicationConfigurationFolder, "Studio.config"); }
        }

        public string MohidWater { get; set; }
        public string MohidLand { get; set; }
        public string MohidRiver { get; set; }
        public string BasinDelineator { get; set; }

        /// <summary>Folder of the workspaces' layer manager files; created when first asked for.</summary>
        public string LayerManagerFolder
        {
            get
            {
                if (!Directory.Exists(layerManagerFolder)) Directory.CreateDirectory(layerManagerFolder);
                return layerManagerFolder;
            }
            set { layerManagerFolder = value; }
        }

        /// <summary>Folder the file dialogs of the studio open first.</summary>
        public string StudioProjectsFolder { get; set; }
        public bool SendBugReportAfterCrash { get; set; }
        public DateTime? LastUsageDate { get; set; }

        /// <summary>
        /// Default values; XmlSerializer keeps them for the elements missing from the file.
        /// </summary>
        public Configuration()
        {
            MohidWater = "MohidWater.exe";
            MohidLand = "MohidLand.exe";
            MohidRiver = "MohidRiver.exe";
            // Started with the temporary folder as working directory, so it is named by its full path.
            BasinDelineator = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BasinDelineator.exe");
            LayerManagerFolder = Path.Combine(ConfigurationBase.ApplicationDataFolder, "LayerManager");
            StudioProjectsFolder = Path.Combine(ConfigurationBase.ApplicationDataFolder, "Projects");
        }

        public void Save()
        {
            ConfigurationBase.Save(this, DefaultConfigFile);
        }

        /// <summary>
        /// The settings read from the file; the first good read is kept. A missing or unreadable file gives
        /// the defaults, which are written to the file.
        /// </summary>
        public static Configuration CurrentConfiguration
        {
            get { return ConfigurationBase.Load(ref config, DefaultConfigFile); }
        }
    }
}
