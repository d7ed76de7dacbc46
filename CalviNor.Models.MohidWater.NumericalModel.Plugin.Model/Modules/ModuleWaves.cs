/*
 * Holds the waves settings of a model setup and converts them to and from a keyword file through
 * EnterData. The settings are a few general options plus a list of wave properties. Properties
 * enter the list through the constructor's defaults, the four AddNewProperty methods, or
 * ReadFromFile, which appends one entry per matching block. WriteToFile emits the general
 * keywords, a true/false flag per known wave quantity, then one begin/end block per list entry,
 * with tags that ReadFromFile recognises for the six names in its table. Both file methods return
 * the exception message on failure, instead of throwing, and an empty string on success.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalviNor.Utils;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    /// <summary>
    /// Waves module configuration class
    /// </summary>
    public class ModuleWaves
    {
        /// <summary>
        /// List of all properties defined in waves file
        /// </summary>
        public IList<WavesProperty> WavesProperties { get; set; }

        /// <summary>
        /// Written to file only when true; on reading, an absent TIME_SERIE key leaves the current
        /// value unchanged.
        /// </summary>
        public bool TimeSerie { get; set; }
        /// <summary>
        /// Written only when TimeSerie is true, so a location set while TimeSerie is false does not
        /// survive a write and read round trip.
        /// </summary>
        public string TimeSeriesLocation { get; set; }
        /// <summary>
        /// Written as-is under OUTPUT_TIME and replaced as a whole when a file supplies that key.
        /// </summary>
        public IList<double> OutputTime { get; set; }

        #region Constructors

        /// <summary>
        /// With setDefaultProperties true, the list starts with "wave height" and "wave period".
        /// Each keeps the WavesProperty defaults (CONSTANT initialization, no file, data column
        /// -1), and only its name is customised.
        /// </summary>
        public ModuleWaves(bool setDefaultProperties = false)
        {
            // Default module configuration values
            TimeSerie = false;
            TimeSeriesLocation = "";
            OutputTime = new List<double> { 0, 3600 }; //this is in seconds

            // Start a new list for all properties to be defined
            WavesProperties = new List<WavesProperty>();

            if (setDefaultProperties)
            {
                var namesComputed = new List<string> { "wave height", "wave period" };
                foreach (var s in namesComputed)
                {
                    var newProperty = new WavesProperty
                                      {
                                          Name = s,
                                      };
                    WavesProperties.Add(newProperty);
                }
            }
        }

        #endregion Constructors

        #region API Methods

        /// <summary>
        /// Adds a property held at defaultValue for the whole run. The description copies the name,
        /// and InitializationMethod stays at the WavesProperty default of CONSTANT.
        /// </summary>
        public void AddNewPropertyConstant(string propertyName, string propertyUnits, double defaultValue)
        {
            var newProperty = new WavesProperty
                              {
                                  Name = propertyName,
                                  Description = propertyName,
                                  Units = propertyUnits,
                                  FileInTime = "NONE",
                                  RemainConstant = true,
                                  DefaultValue = defaultValue
                              };
            WavesProperties.Add(newProperty);
        }

        /// <summary>
        /// Adds a property read from column timeSeriesColumn of the file at timeSeriesPath.
        /// WriteToFile does not write FileInTime, DataColumn, Units or Description, so these live
        /// only in memory.
        /// </summary>
        public void AddNewPropertyTimeSeries(string propertyName, string propertyUnits, string timeSeriesPath,
                                             int timeSeriesColumn)
        {
            var newProperty = new WavesProperty
                              {
                                  Name = propertyName,
                                  Description = propertyName,
                                  Units = propertyUnits,
                                  FileInTime = "TIMESERIES",
                                  RemainConstant = false,
                                  FileName = timeSeriesPath,
                                  DataColumn = timeSeriesColumn
                              };
            WavesProperties.Add(newProperty);
        }

        /// <summary>
        /// Adds a property whose values come from the HDF file at hdfPath; DataColumn keeps its -1
        /// default because no column applies.
        /// </summary>
        public void AddNewPropertyHDF(string propertyName, string propertyUnits, string hdfPath)
        {
            var newProperty = new WavesProperty
                              {
                                  Name = propertyName,
                                  Description = propertyName,
                                  Units = propertyUnits,
                                  FileInTime = "HDF",
                                  RemainConstant = false,
                                  FileName = hdfPath
                              };
            WavesProperties.Add(newProperty);
        }

        /// <summary>
        /// Adds a property with no input file that is not held constant. It differs from
        /// AddNewPropertyConstant only in RemainConstant and in leaving DefaultValue unset.
        /// </summary>
        public void AddNewPropertyCompute(string propertyName, string propertyUnits)
        {
            var newProperty = new WavesProperty
                              {
                                  Name = propertyName,
                                  Description = propertyName,
                                  Units = propertyUnits,
                                  FileInTime = "NONE",
                                  RemainConstant = false
                              };
            WavesProperties.Add(newProperty);
        }

        #endregion API Methods

        #region Load from and Save to file Methods

        /// <summary>
        /// Read waves properties from file
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string ReadFromFile(string fileName)
        {
            string result = "";

            try
            {
                using (var enterData = new EnterData(fileName, FileAccess.Read, true))
                {
                    // Read general module settings if present on file
                    bool dataRead = false;
                    var readString = "";
                    double readDouble = 0;

                    // Each general key is applied only when GetData reports it found, so keys
                    // missing from the file keep the values already on the object.
                    if (enterData.GetData("TIME_SERIE", ref dataRead)) TimeSerie = dataRead;
                    if (enterData.GetData("TIME_SERIE_LOCATION", ref readString)) TimeSeriesLocation = readString;
                    // A separate list is used so that OutputTime is replaced only when OUTPUT_TIME
                    // is actually found.
                    IList<double> outputTime = new List<double>();
                    if (enterData.GetData("OUTPUT_TIME", ref outputTime)) OutputTime = outputTime;

                    // Read all existing Properties from map with their default definitions
                    string[,] properties =
                    {
                        {
                            "wave height", "<begin_waveheight>",
                            "<end_waveheight>"
                        },
                        {
                            "wave direction", "<begin_wavedirection>", "<end_wavedirection>"
                            },
                        { "wave length", "<begin_wavelength>", "<end_wavelength>" },
                        { "wave period", "<begin_waveperiod>", "<end_waveperiod>" },
                        { "radiation stress X", "<begin_radiationstress_x>", "<end_radiationstress_x>" },
                        { "radiation stress Y", "<begin_radiationstress_y>", "<end_radiationstress_y>" }
                    };


                    // Each table row holds a name, a begin tag and an end tag, and every matching
                    // block for a row is extracted in turn. The buffer is rewound afterwards so
                    // the next row's search starts again from the top. For example, two
                    // "<begin_waveheight>" blocks yield two "wave height" entries.
                    for (int i = 0; i < properties.GetLength(0); i++)
                    {
                        while (enterData.ExtractBlock(properties[i, 1], properties[i, 2]))
                        {
                            // readString, readDouble and dataRead are shared across blocks. Each
                            // field is assigned only when its key is found in the current block,
                            // so a missing key leaves the WavesProperty default, not a value left
                            // over from an earlier block.
                            var newProperty = new WavesProperty();
                            newProperty.Name = properties[i, 0]; // Set property name
                            if (enterData.GetData("INITIALIZATION_METHOD", ref readString))
                                newProperty.InitializationMethod = readString;
                            if (enterData.GetData("FILENAME", ref readString)) newProperty.FileName = readString;
                            if (enterData.GetData("DEFAULTVALUE", ref readDouble)) newProperty.DefaultValue = readDouble;
                            if (enterData.GetData("REMAIN_CONSTANT", ref dataRead)) newProperty.RemainConstant = dataRead;

                            // Entries are appended without clearing the list. Reading into an
                            // object built with default properties, or reading twice, therefore
                            // gives entries with repeated names.
                            WavesProperties.Add(newProperty);
                        }
                        enterData.RewindBuffer();
                    }
                }
            }
            catch (Exception ex)
            {
                // Properties added before the failure stay in the list.
                result = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Export waves properties to File
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string WriteToFile(string fileName)
        {
            string result = "";
            bool writeData;
            string auxName;
            try
            {
                using (var fileEnterData = new EnterData(fileName, FileAccess.Write, true))
                {
                    if (TimeSerie)
                    {
                        fileEnterData.SetData("TIME_SERIE", TimeSerie);
                        fileEnterData.SetData("TIME_SERIE_LOCATION", TimeSeriesLocation);
                    }
                    fileEnterData.SetData("OUTPUT_TIME", OutputTime);

                    // Each flag is true when a property with exactly that name is present, and
                    // radiation stress entries get no flag. SingleOrDefault throws when two
                    // entries share the name, so a list with repeated names makes this method
                    // return an error message.
                    writeData = WavesProperties.SingleOrDefault(i => i.Name == "wave direction") != null;
                    fileEnterData.SetData("WAVE_DIRECTION", writeData);

                    writeData = WavesProperties.SingleOrDefault(i => i.Name == "wave height") != null;
                    fileEnterData.SetData("WAVE_HEIGHT", writeData);

                    writeData = WavesProperties.SingleOrDefault(i => i.Name == "wave length") != null;
                    fileEnterData.SetData("WAVE_LENGTH", writeData);

                    writeData = WavesProperties.SingleOrDefault(i => i.Name == "wave period") != null;
                    fileEnterData.SetData("WAVE_PERIOD", writeData);

                    fileEnterData.Save();

                    // Blocks are written in list order. Entries whose names are outside
                    // ReadFromFile's table are written but are not read back.
                    foreach (var property in WavesProperties)
                    {
                        fileEnterData.WriteLine("");

                        // The block tag is the name with spaces removed, e.g. "wave height"
                        // becomes "<begin_waveheight>". The tag is lowercased, so "radiation
                        // stress X" is written as "radiationstress_x".
                        auxName = property.Name.Replace("radiation stress ", "radiationstress_")
                                               .Replace(" ", string.Empty).ToLowerInvariant();

                        fileEnterData.WriteLine("<begin_" + auxName + ">");
                        fileEnterData.SetData("INITIALIZATION_METHOD", property.InitializationMethod);
                        // The FILENAME line is left out when the file name is the empty-string
                        // default.
                        if (property.FileName != "") fileEnterData.SetData("FILENAME", property.FileName);
                        fileEnterData.SetData("DEFAULTVALUE", property.DefaultValue);
                        fileEnterData.SetData("REMAIN_CONSTANT", property.RemainConstant);
                        fileEnterData.WriteLine("<end_" + auxName + ">");

                        fileEnterData.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            return result;
        }

        #endregion Load from and Save to file Methods
    }
}
