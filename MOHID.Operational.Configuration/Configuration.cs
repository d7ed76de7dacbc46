/*
 * Holds the operational settings (paths to external executables, a root working folder, a cron
 * expression and a server URL) and stores them as XML in a fixed file under the application
 * configuration folder. CurrentConfiguration reads that file on first use and caches the result in
 * a static field, so later calls return the same instance. If reading throws, it returns a new
 * instance with the constructor defaults and writes it to disk when no file exists yet. Save
 * writes an instance back to the same file.
 */
using System.Runtime.Serialization;
using CalviNor.Utils;
using System;
using System.IO;
using System.Xml.Serialization;

namespace MOHID.Operational.Configuration
{
    [Serializable]
    [DataContract]

    public class Configuration
    {
        [DataMember]
        [XmlElement(IsNullable = true)]
        public static string DefaultConfigFile
        {
            get
            {
                // Save and CurrentConfiguration both use this path, so the file that is written is
                // the one that is read later.
                return Path.Combine(ConfigurationBase.ApplicationConfigurationFolder, "Operational.config");
            }
        }

        [DataMember]
        public string MohidRootFolder { get; set; }

        [DataMember]
        public string OperationalRootFolder
        {
            get
            {
                // Reading this property creates the folder if it is missing. A null
                // MohidRootFolder makes CreateDirectory throw.
                string folder = MohidRootFolder;
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
                return folder;
            }
        }

        [DataMember]
        public string ConvertToHDF5 { get; set; }

        [DataMember]
        public string MohidLand { get; set; }

        [DataMember]
        public string MohidWater { get; set; }

        [DataMember]
        public string WGIRB2 { get; set; }
        [DataMember]
        public string CheckAndImportFilesCronExpression { get; set; }

        /// <summary>
        /// The folder of the GFS cycles (gfs.yyyyMMddHH) on the NOAA server.
        /// </summary>
        [DataMember]
        public string GfsServerUrl { get; set; }

        /// <summary>
        /// XmlSerializer calls this constructor before it fills in the elements found in the file,
        /// so any element missing from the file keeps its default value here. Creating an instance
        /// also creates the MOHID folder under the user's application data.
        /// </summary>
        public Configuration()
        {
            ConvertToHDF5 = @"C:\Users\jdoe\Desktop\ConvertStuff\ConvertToHDF5.exe";

            MohidLand = @"D:\Software\Mohid\MOHID.Numerics\Solutions\VisualStudio2008_IntelFortran11\MOHIDNumerics\MOHIDLand\Debug Double\mohidland.exe";

            MohidWater = @"c:\mohid";

            WGIRB2 = @"D:\Software\Tools\WGRIB2\wgrib2.exe";

            MohidRootFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MOHID");
            if (!Directory.Exists(MohidRootFolder))
                Directory.CreateDirectory(MohidRootFolder);

            // In the seconds-first cron format that uses ?, this fires at 00:00, 06:00, 12:00 and
            // 18:00 each day.
            CheckAndImportFilesCronExpression = "0 0 0/6 * * ?";         

            GfsServerUrl = "http://nomads.ncep.noaa.gov/pub/data/nccf/com/gfs/prod";
        }

        private static void Serialize(string file, Configuration configuration)
        {
            var xmlSerializer = new XmlSerializer(configuration.GetType());
            // CreateText truncates an existing file, so each save replaces the whole file.
            var streamWriter = File.CreateText(file);
            xmlSerializer.Serialize(streamWriter, configuration);
            streamWriter.Flush();
            streamWriter.Close();

        }


        private static Configuration Deserialize(string file)
        {
            var xmlSerializer = new XmlSerializer(typeof(Configuration));
            using (var streamReader = File.OpenText(file))
            {
                var configuration = (Configuration)xmlSerializer.Deserialize(streamReader);
                streamReader.Close();

                return configuration;
            }
        }

        public void Save()
        {
            Serialize(DefaultConfigFile, this);
        }

        private static Configuration config = null;
        public static Configuration CurrentConfiguration
        {
            get
            {
                try
                {
                    // Only the first successful read is cached. Later edits to the file are not
                    // seen for the rest of the process.
                    if (config == null)
                    config = Deserialize(DefaultConfigFile);
                    
                    return config;
                }
                catch (Exception)
                {
                    // A read failure writes defaults only when no file exists yet; this instance is not
                    // cached, so the next access reads the file again.
                    Configuration configuration =  new Configuration();
                    if (!File.Exists(DefaultConfigFile))
                        configuration.Save();
                    return configuration;
                }
            }
        }
   }
}
