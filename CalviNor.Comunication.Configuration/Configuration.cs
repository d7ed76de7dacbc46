using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using CalviNor.Utils;

namespace CalviNor.Comunication.Configuration
{
    /// <summary>
    /// Configuração do Serviço de Envio de sms
    /// </summary>
    [Serializable, DataContract]
    public class Configuration
    {
        private static Configuration config = null;

        [DataMemberAttribute]
        public static string DefaultConfigFile => Path.Combine(ConfigurationBase.ApplicationConfigurationFolder, "Comunication.config");

        [DataMemberAttribute]
        public int ModemCOM { get; set; }
        [DataMemberAttribute]
        public int ModemBaudRate { get; set; }
        [DataMemberAttribute]
        public int ModemTimeOut { get; set; }
        [DataMemberAttribute]
        public int SMSMaxRetrySendingNumber { get; set; }
        [DataMemberAttribute]
        public int QuantityOfSMSSendSimultaneos { get; set; }
        [DataMemberAttribute]
        public string ModemSendAndReceiveCron { get; set; }

        /// <summary>
        /// Valores Default
        /// </summary>
        public Configuration()
        {
            ModemCOM = 18;
            ModemBaudRate = 9600;
            ModemTimeOut = 1000;
            SMSMaxRetrySendingNumber = 3;
            QuantityOfSMSSendSimultaneos = 100;
            // Fires every 20 seconds, at seconds 0, 20 and 40.
            ModemSendAndReceiveCron = "0/20 * * * * ?";
        }

        private static void Serialize(string file, Configuration configuration)
        {
            XmlSerializer serializer = new XmlSerializer(configuration.GetType());

            // CreateText replaces any existing file.
            StreamWriter writer = File.CreateText(file);

            serializer.Serialize(writer, configuration);
            writer.Flush();
            writer.Close();
        }

        private static Configuration Deserialize(string file)
        {
            // XmlSerializer builds the object through the parameterless constructor, so elements
            // missing from the file keep their default values.
            XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
            using (StreamReader reader = File.OpenText(file))
            {
                return (Configuration)serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Guarda as configuraçoes em ficheiro
        /// </summary>
        public void Save()
        {
            Serialize(DefaultConfigFile, this);
        }

        /// <summary>
        /// Configurações actuais
        /// </summary>
        public static Configuration CurrentConfiguration
        {
            get
            {
                try
                {
                    // Only the first successful read is cached; later edits to the file, or calls
                    // to Save, do not change the instance returned here.
                    if (config == null)
                        config = Deserialize(Configuration.DefaultConfigFile);
                    return config;
                }
                catch (Exception)
                {
                    // Any read failure, such as a missing file or invalid XML, falls back to the
                    // defaults, which are written only when no file exists yet. If saving also
                    // throws, the exception leaves the getter.
                    Configuration c = new Configuration();
                    if (!File.Exists(DefaultConfigFile))
                        c.Save();
                    return c;
                }
            }
        }
    }
}
