/*
 * Holds the settings of the water-air interface module and converts them to and from a keyword
 * file through EnterData. The constructor sets defaults. ReadFromFile lays over them whatever keys
 * and blocks the file holds. WriteToFile writes the top-level keys, then one rugosity block, then
 * one block per property, in that order. The rugosity settings live in a single SurfaceRugosity
 * object that every module instance shares, so a change made through one module shows in all of
 * them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalviNor.Utils;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    public class ModuleInterfaceWaterAir
    {
        private IList<InterfaceWaterAirProperty> _interfaceWaterAirProperties;
        public IList<InterfaceWaterAirProperty> InterfaceWaterAirProperties { get => _interfaceWaterAirProperties; set => _interfaceWaterAirProperties = value; }

        private bool _timeSerie;
        public bool TimeSerie { get => _timeSerie; set => _timeSerie = value; }

        private string _timeSeriesLocation;
        public string TimeSeriesLocation { get => _timeSeriesLocation; set => _timeSeriesLocation = value; }

        private IList<double> _outputTime;
        public IList<double> OutputTime { get => _outputTime; set => _outputTime = value; }

        /// <summary>
        /// After construction this points at SurfaceRugosity.Instance. Assigning a different object
        /// here changes only this module and leaves the shared instance alone.
        /// </summary>
        public SurfaceRugosity Rugosity = null;


        /// <summary>
        /// Create a new surface model cofig and populate with default data
        /// </summary>
        /// <param name="setDefaultProperties">If true set default properties values (wind stress x and y, heat fluxes and radiation) </param>
        public ModuleInterfaceWaterAir(bool setDefaultProperties = false)
        {
            TimeSerie = false;
            TimeSeriesLocation = "";
            // The default output list holds two values, 0.0 and 3600.0. It is replaced as a whole
            // when ReadFromFile finds OUTPUT_TIME.
            OutputTime = new List<double> { 0.0, 3600.0 };

            InterfaceWaterAirProperties = new List<InterfaceWaterAirProperty>();

            // Default Rugosity
            Rugosity = SurfaceRugosity.Instance;


            // Default properties
            if (setDefaultProperties)
            {
                // Each name becomes one property whose Description equals its Name. Units, file
                // name and values keep the defaults of a new InterfaceWaterAirProperty.
                IList<string> defaultProperties = new List<string>{"wind stress X", "wind stress Y", "latent heat",
                                                                    "sensible heat", "surface radiation", "net long wave radiation", "downward long wave radiation", "upward long wave radiation",
                                                                    "non solar flux"};

                foreach (string property in defaultProperties)
                {
                    InterfaceWaterAirProperty newProp = new InterfaceWaterAirProperty();
                    newProp.Name = property;
                    newProp.Description = property;

                    // Only this entry of the nine gets an albedo, 0.05. The other eight keep the
                    // albedo a new property starts with.
                    if (property == "surface radiation")
                    {
                        newProp.Albedo = 0.05;
                    }

                    InterfaceWaterAirProperties.Add(newProp);
                }
            }


        }

        /// <summary>
        /// Read the Module Surface namelist from file
        /// </summary>
        /// <param name="fileName">The file to read</param>
        /// <returns >Returns an empty string if read is successful, otherwise returns a <see cref="string"/> with error</returns>
        public string ReadFromFile(string fileName)
        {
            string errorMsg = "";
            try
            {
                // The file is opened for reading only. If opening or parsing throws, the catch
                // returns the message, and any fields already assigned keep the values read so
                // far.
                using (EnterData fileStream = new EnterData(fileName, FileAccess.Read, true))
                {
                    // These scratch variables are reused for every key. Each target is assigned
                    // only when GetData reports its key, so a missing key leaves the current value
                    // as it was instead of copying a stale scratch value.
                    bool bData = false;
                    string strData = "";
                    int intData = 0;
                    double realData = 0;
                    IList<double> realListData = new List<double>();

                    if (fileStream.GetData("TIME_SERIE", ref bData)) TimeSerie = bData;
                    if (fileStream.GetData("TIME_SERIE_LOCATION", ref strData)) TimeSeriesLocation = strData;
                    if (fileStream.GetData("OUTPUT_TIME", ref realListData)) OutputTime = realListData;

                    // Each rugosity block found overwrites fields of the same shared instance.
                    // With several blocks, the last value for each key wins.
                    while (fileStream.ExtractBlock("<beginrugosity>", "<endrugosity>"))
                    {
                        Rugosity = SurfaceRugosity.Instance;
                        if (fileStream.GetData("INITIALIZATION_METHOD", ref strData)) Rugosity.InitializationMethod = strData;
                        if (fileStream.GetData("FILENAME", ref strData)) Rugosity.FileName = strData;
                        if (fileStream.GetData("DEFAULTVALUE", ref realData)) Rugosity.DefaultValue = realData;
                        // REMAIN_CONSTANT is read into Rugosity, and WriteToFile writes it back
                        // for rugosity.
                        if (fileStream.GetData("REMAIN_CONSTANT", ref bData)) Rugosity.RemainConstant = bData;
                    }

                    // Extract all block properties, rewind the data buffer
                    fileStream.RewindBuffer();

                    // Each property block makes a new property and appends it to the existing
                    // list. The list is not cleared first, so reading into a module built with
                    // defaults, or reading twice, keeps the earlier entries next to the new ones.
                    while (fileStream.ExtractBlock("<beginproperty>", "<endproperty>"))
                    {
                        InterfaceWaterAirProperty waterProp = new InterfaceWaterAirProperty();
                        if (fileStream.GetData("NAME", ref strData)) waterProp.Name = strData;
                        if (fileStream.GetData("UNITS", ref strData)) waterProp.Units = strData;
                        if (fileStream.GetData("DESCRIPTION", ref strData)) waterProp.Description = strData;
                        if (fileStream.GetData("FILE_IN_TIME", ref strData)) waterProp.FileInTime = strData;
                        if (fileStream.GetData("FILENAME", ref strData)) waterProp.FileName = strData;
                        if (fileStream.GetData("DATA_COLUMN", ref intData)) waterProp.DataColumn = intData;
                        if (fileStream.GetData("DEFAULTVALUE", ref realData)) waterProp.DefaultValue = realData;
                        if (fileStream.GetData("REMAIN_CONSTANT", ref bData)) waterProp.RemainConstant = bData;
                        if (fileStream.GetData("TIME_SERIE", ref bData)) waterProp.TimeSerie = bData;
                        if (fileStream.GetData("OUTPUT_HDF", ref bData)) waterProp.OutputHdf = bData;
                        // ALBEDO is looked up only inside a block whose NAME is exactly "solar
                        // radiation". Other blocks ignore the key.
                        if (waterProp.Name == "solar radiation")
                        {
                            if (fileStream.GetData("ALBEDO", ref realData))
                            {
                                waterProp.Albedo = realData;
                            }
                            // When ALBEDO is absent the albedo keeps its default.
                        }

                        InterfaceWaterAirProperties.Add(waterProp);
                    }


                }

            }
            catch (Exception e)
            {
                errorMsg = e.Message;
            }

            return errorMsg;
        }

        /// <summary>
        /// Write the namelist
        /// </summary>
        /// <param name="fileName">File to write</param>
        /// <returns >Returns an empty string if write is successful, otherwise returns a <see cref="string"/> with error</returns>
        public string WriteToFile(string fileName)
        {
            string errorMsg = "";
            try
            {
                // The file is opened for writing. As in ReadFromFile, any exception becomes the
                // returned message.
                using (EnterData fileStream = new EnterData(fileName, FileAccess.Write, true))
                {
                    // TIME_SERIE and its location are written only when TimeSerie is true. A false
                    // value is therefore shown by leaving the keys out, and a freshly constructed
                    // module reads that back as false.
                    if (TimeSerie)
                    {
                        fileStream.SetData("TIME_SERIE", TimeSerie);
                        fileStream.SetData("TIME_SERIE_LOCATION", TimeSeriesLocation);
                    }

                    fileStream.SetData("OUTPUT_TIME", OutputTime);

                    fileStream.Save();

                    // Rugosity
                    fileStream.WriteLine("");
                    fileStream.WriteLine("<beginrugosity>");
                    // One rugosity block is written, taken from the shared instance. FILENAME is
                    // left out when it is null or empty, while INITIALIZATION_METHOD, DEFAULTVALUE
                    // and REMAIN_CONSTANT are written every time.
                    fileStream.SetData("INITIALIZATION_METHOD", Rugosity.InitializationMethod);

                    if (!String.IsNullOrEmpty(Rugosity.FileName)) fileStream.SetData("FILENAME", Rugosity.FileName);

                    fileStream.SetData("DEFAULTVALUE", Rugosity.DefaultValue);
                    fileStream.SetData("REMAIN_CONSTANT", Rugosity.RemainConstant);

                    fileStream.WriteLine("<endrugosity>");

                    fileStream.Save();



                    // Properties are written in list order, each as its own block. An empty list
                    // writes only the top-level keys and the rugosity block.
                    foreach (InterfaceWaterAirProperty prop in InterfaceWaterAirProperties)
                    {

                        fileStream.WriteLine("");
                        fileStream.WriteLine("<beginproperty>");

                        fileStream.SetData("NAME", prop.Name);
                        fileStream.SetData("UNITS", prop.Units);
                        fileStream.SetData("DESCRIPTION", prop.Description);
                        fileStream.SetData("FILE_IN_TIME", prop.FileInTime);

                        if (!String.IsNullOrEmpty(prop.FileName)) fileStream.SetData("FILENAME", prop.FileName);
                        // DATA_COLUMN is written only for positive columns; it is passed as a
                        // double and read back as an int. For example, DataColumn 0 writes
                        // nothing, and reading that block leaves the property's default column.
                        if (prop.DataColumn > 0) fileStream.SetData("DATA_COLUMN", (double)prop.DataColumn);

                        fileStream.SetData("DEFAULTVALUE", prop.DefaultValue);
                        fileStream.SetData("REMAIN_CONSTANT", prop.RemainConstant);
                        fileStream.SetData("TIME_SERIE", prop.TimeSerie);
                        fileStream.SetData("OUTPUT_HDF", prop.OutputHdf);

                        // Shortwave Radiation extra output
                        if (prop.Name == "solar radiation")
                        {
                            // This mirrors ReadFromFile: only a property named exactly "solar
                            // radiation" gets an ALBEDO line.
                            fileStream.SetData("ALBEDO", prop.Albedo);
                        }

                        fileStream.WriteLine("<endproperty>");

                        // Save into file
                        fileStream.Save();
                    }



                }


            }
            catch (Exception e)
            {
                errorMsg = e.Message;
            }

            return errorMsg;
        }

    }

    /// <summary>
    /// Rugosity settings kept in one object, created on first use and shared by every caller of
    /// Instance. The constructor defaults apply only when that object is first created.
    /// </summary>
    public sealed class SurfaceRugosity : BaseProperty
    {
        private static SurfaceRugosity _instance = null;

        public static SurfaceRugosity Instance
        {
            get
            {
                // The first access creates the object with the constructor's defaults. Later
                // accesses return that same object, including any values set on it since.
                if (_instance != null)
                {
                    return _instance;
                }
                else
                {
                    _instance = new SurfaceRugosity();
                    return _instance;
                }
            }
        }

        /// <summary>
        /// The constructor is private, so Instance is the only way to get the object. The defaults
        /// are the CONSTANT initialization method and the value 0.0025, with RemainConstant,
        /// OutputHdf and TimeSerie all off.
        /// </summary>
        private SurfaceRugosity()
        {
            InitializationMethod = "CONSTANT";
            DefaultValue = 0.0025;
            RemainConstant = false;
            OutputHdf = false;
            TimeSerie = false;
        }


    }
}
