using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace CalviNor.Utils
{
    /// <summary>
    /// The folders where the programs keep their settings, data, temporary files and templates. Data lives in
    /// the machine's common application data folder under the entry program's company and product names,
    /// settings in its "Configurations" folder (the folders the studio opens to all users). Each folder is
    /// created when it is first asked for.
    /// </summary>
    public class ConfigurationBase
    {
        private static string applicationDataFolder;

        /// <summary>Root folder of the program's data; a program or test may point it elsewhere.</summary>
        public static string ApplicationDataFolder
        {
            get
            {
                return CreateFolder(applicationDataFolder ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CompanyName, ProductName));
            }
            set { applicationDataFolder = value; }
        }

        public static string ApplicationConfigurationFolder
        {
            get { return CreateFolder(Path.Combine(ApplicationDataFolder, "Configurations")); }
        }

        public static string ApplicationTemplatesFolder
        {
            get { return CreateFolder(Path.Combine(ApplicationDataFolder, "Templates")); }
        }

        public static string ApplicationTempFolder
        {
            get { return CreateFolder(Path.Combine(Path.GetTempPath(), CompanyName, ProductName)); }
        }

        private static Assembly EntryAssembly
        {
            get { return Assembly.GetEntryAssembly() ?? typeof(ConfigurationBase).Assembly; }
        }

        private static string CompanyName
        {
            get
            {
                var company = EntryAssembly.GetCustomAttribute<AssemblyCompanyAttribute>();
                return company != null && company.Company.Length > 0 ? company.Company : Process.GetCurrentProcess().ProcessName;
            }
        }

        private static string ProductName
        {
            get
            {
                var product = EntryAssembly.GetCustomAttribute<AssemblyProductAttribute>();
                return product != null && product.Product.Length > 0 ? product.Product : EntryAssembly.GetName().Name;
            }
        }

        /// <summary>
        /// Writes settings to a file as XML.
        /// </summary>
        public static void Save(object settings, string file)
        {
            var serializer = new XmlSerializer(settings.GetType());
            using (StreamWriter writer = File.CreateText(file))
                serializer.Serialize(writer, settings);
        }

        /// <summary>
        /// The settings of a settings class: those kept in config, else read from the file and kept. A missing or
        /// unreadable file gives the defaults, written to the file only where none exists.
        /// </summary>
        public static T Load<T>(ref T config, string file) where T : class, new()
        {
            try
            {
                if (config == null)
                    using (StreamReader reader = File.OpenText(file))
                        config = (T)new XmlSerializer(typeof(T)).Deserialize(reader);
                return config;
            }
            catch (Exception)
            {
                var configuration = new T();
                if (!File.Exists(file))
                    Save(configuration, file);
                return configuration;
            }
        }

        private static string CreateFolder(string folder)
        {
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
