using System;
using System.IO;
using System.Xml.Serialization;
using CalviNor.Utils;
using System.Runtime.Serialization;

namespace CalviNor.RiskManagement.Domain
{
    /// <summary>
    /// Settings are read and written with XmlSerializer. It ignores the DataContract attributes and
    /// writes every public read/write property, marked or not.
    /// </summary>
    [DataContract]
    [Serializable]
    public class Configuration
    {
        #region Properties
        [DataMember]
        public static string DefaultConfigFile
        {
            get
            {
                return Path.Combine(ConfigurationBase.ApplicationConfigurationFolder, "RiskManagement.config");
            }
        }

        [DataMember]
        public string PathToMapData { get; set; }

        [DataMember]
        public int ModemCOM { get; set; }

        [DataMember]
        public int ModemBaudRate { get; set; }

        [DataMember]
        public int ModemTimeOut { get; set; }

        [DataMember]
        public string TimeToCheckOutdoors { get; set; }

        [DataMember]
        public double CheckOutdoorsInopInterval { get; set; }

        [DataMember]
        public bool ReportBySMS { get;set;}

        [DataMember]
        public string ReportPhoneNumber { get; set; }

        [DataMember]
        public bool ReportByEmail { get; set; }

        [DataMember]
        public virtual string ReportMail { get; set; }

        public string TimeToSendRiskInformation { get; set; }

        public string TimeToFetchFTPFiles { get; set; }

        public string TimeToSendSMSToOutbox { get; set; }

        public virtual string MailFrom { get; set; }
        public virtual string MailTo { get; set; }

        public virtual string SMTPServer { get; set; }
        public virtual int SMTPPort { get; set; }
        public virtual string SMTPUsername { get; set; }
        [XmlIgnore]
        public virtual string SMTPPasswordEncoded { get; set; }
        /// <summary>
        /// Reads and writes go through SMTPPasswordEncoded, which holds the Base64 form. The
        /// encoded property itself is left out of the XML.
        /// </summary>
        public virtual string SMTPPassword
        {
            get { return Utils.Configuration.Base64Decode(SMTPPasswordEncoded); }
            set { SMTPPasswordEncoded = Utils.Configuration.Base64Encode(value); }
        }
        public virtual bool SMTPSSL { get; set; }
        public virtual bool SMTPUseDefaultCredentials { get; set; }
        public virtual string TimeToSendLogByEmail { get; set; }
        public virtual string LogStorageDirectoryAndFile { get; set; }
        public virtual bool SendEmailLog { get; set; }

        public virtual string LogMailReport { get; set; }

        public virtual string LogMailSubject { get; set; }

        #endregion

        #region Constructors
        public Configuration() { }
        #endregion

        #region Auxiliar Methods


        /// <summary>
        /// Sets this Configuration to its default values
        /// </summary>
        private void setDefaultValues()
        {
            // Used when the settings file cannot be read. Only the fields below are filled, so
            // ModemCOM, ModemBaudRate and ModemTimeOut stay 0 and the Time* values stay null.
            PathToMapData = ConfigurationBase.ApplicationTemplatesFolder;

            CheckOutdoorsInopInterval = 97;

            ReportBySMS = false;
            ReportPhoneNumber = "+3519";

            ReportByEmail = true;
            ReportMail = "support@vendor.example";


            SMTPServer = "smtp.gmail.com";
            MailFrom = "alerts@vendor.example";
            MailTo = "alerts@vendor.example"; 
            SMTPSSL = true; 
            SMTPPort = 465; 
            SMTPUseDefaultCredentials = true; 
            SMTPUsername = ""; 
            SMTPPassword = ""; 
            LogStorageDirectoryAndFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "log4net.txt");
            SendEmailLog = true;
            LogMailReport ="support@vendor.example";
            LogMailSubject = "LOG";
        }
        #endregion


        #region Serializes and deserializes

        /// <summary>
        /// Serializes a configuration object to a given file
        /// </summary>
        /// <param name="file"></param>
        /// <param name="configuration"></param>
        private static void Serialize(string file, Configuration configuration)
        {
            // The target file is overwritten in full, so any setting not held by this instance is
            // lost.
            XmlSerializer serializer = new XmlSerializer(configuration.GetType());
            /* Using StreamWriter for file specify UTF-8 encoding on .NET 4.x*/
            /* Using StringWriter for string return UTF-16 encoding on .NET all versions */
            StreamWriter sw = File.CreateText(file);
            serializer.Serialize(sw, configuration);
            sw.Flush();
            sw.Close();  
        }


        /// <summary>
        /// Deserializes a specific configuration object which is in a given file.
        /// </summary>
        /// <param name="file">File with the Configuration</param>
        private static Configuration Deserialize(string file)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
            using (StreamReader sr = File.OpenText(file))
            {
                Configuration result = (Configuration)serializer.Deserialize(sr);
                sr.Close();
                return result;
            }
        }
        #endregion


        #region Methods


        /// <summary>
        /// Serializes this configuration instance into a file.
        /// </summary>
        public void Save()
        {      
            // Always writes to DefaultConfigFile, the same file CurrentConfiguration loads.
            Configuration.Serialize(Configuration.DefaultConfigFile, this);
        }
        #endregion



        #region static 


        static Configuration config = null;

        /// <summary>
        /// return the current configuration on this project
        /// </summary>
        public static Configuration CurrentConfiguration
        {
            get
            {

                try
                {
                    // The file is loaded once and cached, so later changes to it are not picked up
                    // by this property.
                    if (config == null)
                        config = Configuration.Deserialize(Configuration.DefaultConfigFile);

                    return config;
                }
                catch (Exception)
                {
                    // Any failure, such as a missing or malformed file, returns a default
                    // configuration, written to DefaultConfigFile only when no file exists yet.
                    // That result is not cached, so the next call loads the file again. If the
                    // save also fails, its exception propagates.
                    Configuration result = new Configuration();
                    result.setDefaultValues();
                    if (!File.Exists(DefaultConfigFile))
                        result.Save();

                    return result;

                }
            }
        }
        #endregion
    }
}
