using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace CalviNor.Utils
{
    /// <summary>
    /// Settings shared by the programs (interface language, start-up database question, crash report
    /// address, mail server), kept as XML in the configuration folder like the other settings files.
    /// </summary>
    [Serializable]
    public class Configuration : ConfigurationBase
    {
        private static Configuration config = null;

        public static string DefaultConfigFile
        {
            get { return Path.Combine(ApplicationConfigurationFolder, "Utils.config"); }
        }

        /// <summary>Culture name of the interface ("pt-PT"); empty for English.</summary>
        public string UILanguage { get; set; }
        /// <summary>Whether the studio asks for the database at start-up.</summary>
        public bool AskForDataBase { get; set; }
        /// <summary>Address the crash reports are sent to.</summary>
        public string MailErrorReport { get; set; }

        public string SMTPServer { get; set; }
        public int SMTPPort { get; set; }
        public bool SMTPSSL { get; set; }
        public string SMTPUsername { get; set; }
        /// <summary>The password in its Base64 form, as the file holds it.</summary>
        public string SMTPPasswordEncoded { get; set; }
        [XmlIgnore]
        public string SMTPPassword
        {
            get { return Base64Decode(SMTPPasswordEncoded); }
            set { SMTPPasswordEncoded = Base64Encode(value); }
        }
        public string MailFrom { get; set; }

        /// <summary>
        /// Default values; XmlSerializer keeps them for the elements missing from the file.
        /// </summary>
        public Configuration()
        {
            UILanguage = "";
            AskForDataBase = false;
            MailErrorReport = "support@vendor.example";
            SMTPServer = "localhost";
            SMTPPort = 25;
            SMTPSSL = false;
            SMTPUsername = "";
            SMTPPassword = "";
            MailFrom = "noreply@vendor.example";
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

        public static string Base64Encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? ""));
        }

        public static string Base64Decode(string encoded)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(encoded ?? ""));
        }
    }
}
