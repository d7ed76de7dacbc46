/*
 * Holds the water-properties module settings: global output and light-extinction parameters plus a
 * list of per-property definitions. Each definition maps to one beginproperty/endproperty block of
 * a configuration file handled through EnterData. The constructor sets the global defaults and can
 * seed temperature and salinity. The three AddNewProperty helpers build entries for constant,
 * time-series and HDF-driven properties. ReadFromFile reads the global keywords first and then
 * appends one property per block; WriteToFile writes and saves the globals, then writes and saves
 * each property block in list order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CalviNor.Utils;
using CalviNor.Models;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    public class ModuleWaterProperties
    {
        public IList<WaterPropertiesProperty> WaterProperties { get; set; }
        public bool TimeSerie {get; set;}
        public string TimeSeriesLocation { get; set; }
        public string BoxFluxes { get; set; }
        /// <summary>
        /// The constructor gives this list two values, 0 and 3600, and WriteToFile always writes it
        /// as OUTPUT_TIME.
        /// </summary>
        public IList<double> OutputTime { get; set; }
        /// <summary>
        /// The extinction types are integers here, but WriteToFile passes them to SetData as
        /// doubles and ReadFromFile reads them back through the int GetData overload.
        /// </summary>
        public int SWExtinctionType { get; set; }
        public double SWPercentage { get; set; }
        public double SWExtinctionCoef { get; set; }
        public int LWExtinctionType { get; set; }
        public double LWPercentage { get; set; }
        public double LWExtinctionCoef { get; set; }

        /// <summary>
        /// Passing true seeds a temperature entry and a salinity entry that have only Name set.
        /// Every other field keeps what a new WaterPropertiesProperty holds, and ReadFromFile
        /// appends after these two rather than replacing them.
        /// </summary>
        public ModuleWaterProperties(Boolean setDefaultProperties = false)
        {
            TimeSerie = false;
            TimeSeriesLocation = "";
            OutputTime = new List<double>() {0,3600};
            SWExtinctionType = 2;
            SWPercentage = 0.6;
            SWExtinctionCoef = 0.333333;
            LWExtinctionType = 1;
            LWPercentage = 0.4;
            LWExtinctionCoef = 0.333333;
            WaterProperties = new List<WaterPropertiesProperty>();

            if (setDefaultProperties)
            {
                var propertyNames = new List<string>() {"temperature", "salinity"};
                foreach (var propertyName in propertyNames)
                {
                    var newProperty = new WaterPropertiesProperty();
                    newProperty.Name = propertyName;                    
                    WaterProperties.Add(newProperty);
                }
            }
        }

        /// <summary>
        /// Builds a property held at defaultValue for the whole run. FileInTime is NONE,
        /// RemainConstant is true, no file name or column is set, and Description repeats the name.
        /// </summary>
        public void AddNewPropertyConstant(string propertyName, string propertyUnits, double defaultValue)
        {
            var newProperty = new WaterPropertiesProperty();
            newProperty.Name = propertyName;
            newProperty.Description = newProperty.Name;
            newProperty.Units = propertyUnits;
            newProperty.FileInTime = "NONE";
            newProperty.RemainConstant = true;
            newProperty.DefaultValue = defaultValue;
            newProperty.AdvectionDiffusion = false;           
            WaterProperties.Add(newProperty);
        }

        /// <summary>
        /// Builds a property fed from a time-series file, with FileInTime TIMESERIES and
        /// RemainConstant false. WriteToFile emits DATA_COLUMN only when the column is above 0.
        /// </summary>
        public void AddNewPropertyTimeSeries(string propertyName, string propertyUnits, string timeSeriesPath, int timeSeriesColumn)
        {
            var newProperty = new WaterPropertiesProperty();
            newProperty.Name = propertyName;
            newProperty.Description = newProperty.Name;
            newProperty.Units = propertyUnits;
            newProperty.FileInTime = "TIMESERIES";
            newProperty.RemainConstant = false;
            newProperty.FileName = timeSeriesPath;
            newProperty.DataColumn = timeSeriesColumn;
            newProperty.AdvectionDiffusion = false;
            WaterProperties.Add(newProperty);
        }

        /// <summary>
        /// Same as the time-series helper except FileInTime is HDF and no DataColumn is set. The
        /// path goes to FileName, which WriteToFile emits only when it is non-empty.
        /// </summary>
        public void AddNewPropertyHDF(string propertyName, string propertyUnits, string hdfPath)
        {
            var newProperty = new WaterPropertiesProperty();
            newProperty.Name = propertyName;
            newProperty.Description = newProperty.Name;
            newProperty.Units = propertyUnits;
            newProperty.FileInTime = "HDF";
            newProperty.RemainConstant = false;
            newProperty.FileName = hdfPath;
            newProperty.AdvectionDiffusion = false;
            WaterProperties.Add(newProperty);
        }

        public string ReadFromFile(string fileName)
        {
            var result = "";

            try
            {
                using (var configurationFile = new EnterData(fileName, FileAccess.Read, true))
                {
                    var boolValue = false;
                    var stringValue = "";
                    var intValue = 0;
                    var doubleValue = 0.0;
                    IList<double> listValues = new List<double>();

                    // Global keywords are applied only when GetData returns true, so anything the
                    // file lacks keeps its constructor default or earlier value.
                    if (configurationFile.GetData("TIME_SERIE", ref boolValue))
                        TimeSerie = boolValue;

                    if (configurationFile.GetData("TIME_SERIE_LOCATION", ref stringValue))
                        TimeSeriesLocation = stringValue;

                    // OUTPUT_TIME replaces the whole OutputTime list rather than merging into it.
                    // The default pair 0, 3600 survives only when the keyword is absent.
                    if (configurationFile.GetData("OUTPUT_TIME", ref listValues))
                        OutputTime = listValues;

                    if (configurationFile.GetData("SW_EXTINCTION_TYPE", ref intValue))
                        SWExtinctionType = intValue;

                    if (configurationFile.GetData("SW_PERCENTAGE", ref doubleValue))
                        SWPercentage = doubleValue;

                    if (configurationFile.GetData("SW_EXTINCTION_COEF", ref doubleValue))
                        SWExtinctionCoef = doubleValue;

                    if (configurationFile.GetData("LW_EXTINCTION_TYPE", ref intValue))
                        LWExtinctionType = intValue;

                    if (configurationFile.GetData("LW_PERCENTAGE", ref doubleValue))
                        LWPercentage = doubleValue;

                    if (configurationFile.GetData("LW_EXTINCTION_COEF", ref doubleValue))
                        LWExtinctionCoef = doubleValue;

                    // Each pass builds a fresh property from one block and appends it. Existing
                    // entries, including any seeded by the constructor, are kept, so reading the
                    // same file twice doubles the list.
                    while(configurationFile.ExtractBlock("<beginproperty>", "<endproperty>"))
                    {
                        var newProperty = new WaterPropertiesProperty();

                        if (configurationFile.GetData("NAME", ref stringValue))
                            newProperty.Name = stringValue;

                        if (configurationFile.GetData("UNITS", ref stringValue))
                            newProperty.Units = stringValue;

                        if (configurationFile.GetData("INITIALIZATION_METHOD", ref stringValue))
                            newProperty.InitializationMethod = stringValue;

                        if (configurationFile.GetData("FILE_IN_TIME", ref stringValue))
                            newProperty.FileInTime = stringValue;

                        if (configurationFile.GetData("FILENAME", ref stringValue))
                            newProperty.FileName = stringValue;

                        if (configurationFile.GetData("DATA_COLUMN", ref intValue))
                            newProperty.DataColumn = intValue;

                        if (configurationFile.GetData("BOXES_VALUES", ref listValues))
                            newProperty.BoxesValues = listValues;

                        if (configurationFile.GetData("DEFAULTVALUE", ref doubleValue))
                            newProperty.DefaultValue = doubleValue;

                        if (configurationFile.GetData("REMAIN_CONSTANT", ref boolValue))
                            newProperty.RemainConstant = boolValue;

                        // TIME_SERIE inside a block sets the property's own flag, while the same
                        // keyword read above sets the module-wide TimeSerie.
                        if (configurationFile.GetData("TIME_SERIE", ref boolValue))
                            newProperty.TimeSerie = boolValue;

                        if (configurationFile.GetData("OUTPUT_HDF", ref boolValue))
                            newProperty.OutputHdf = boolValue;

                        if (configurationFile.GetData("ADVECTION_DIFFUSION", ref boolValue))
                            newProperty.AdvectionDiffusion = boolValue;

                        if (configurationFile.GetData("DISCHARGES", ref boolValue))
                            newProperty.Discharges = boolValue;

                        if (configurationFile.GetData("PARTICULATE", ref boolValue))
                            newProperty.Particulate = boolValue;

                        if (configurationFile.GetData("VERTICAL_MOVEMENT", ref boolValue))
                            newProperty.VerticalMovement = boolValue;

                        if (configurationFile.GetData("BOTTOM_FLUXES", ref boolValue))
                            newProperty.BottomFluxes = boolValue;

                        if (configurationFile.GetData("SURFACE_FLUXES", ref boolValue))
                            newProperty.SurfaceFluxes = boolValue;

                        if (configurationFile.GetData("MIN_VALUE", ref doubleValue))
                            newProperty.MinValue = doubleValue;

                        if (configurationFile.GetData("WATER_QUALITY", ref boolValue))
                            newProperty.WaterQuality = boolValue;

                        if (configurationFile.GetData("CEQUAL", ref boolValue))
                            newProperty.CEQualW2 = boolValue;

                        // Description is not among the keywords read, so a property from a file
                        // carries whatever Description a new WaterPropertiesProperty has.
                        WaterProperties.Add(newProperty);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the read at once, and globals and properties already added
                // keep their new state.
                result = ex.Message;
            }

            return result;
        }

        public string WriteToFile(string fileName)
        {
            var result = "";

            try
            {
                using (var configurationFile = new EnterData(fileName, FileAccess.Write, true))
                {
                    // TIME_SERIE and TIME_SERIE_LOCATION are written only when the flag is true. A
                    // file written with TimeSerie false reads back as false only into an instance
                    // still holding the default.
                    if (TimeSerie)
                    {
                        configurationFile.SetData("TIME_SERIE", TimeSerie);
                        configurationFile.SetData("TIME_SERIE_LOCATION", TimeSeriesLocation);
                    }                    
                    // BoxFluxes is not written.
                    configurationFile.SetData("OUTPUT_TIME", OutputTime);                     
                    configurationFile.SetData("SW_EXTINCTION_TYPE", (double)SWExtinctionType);
                    configurationFile.SetData("SW_PERCENTAGE", SWPercentage);
                    configurationFile.SetData("SW_EXTINCTION_COEF", SWExtinctionCoef);
                    configurationFile.SetData("LW_EXTINCTION_TYPE", (double)LWExtinctionType);
                    configurationFile.SetData("LW_PERCENTAGE", LWPercentage);
                    configurationFile.SetData("LW_EXTINCTION_COEF", LWExtinctionCoef);
                    // Save is called once for the global keywords before any property block is
                    // written, and again after each block below.
                    configurationFile.Save();                    

                    foreach (var property in WaterProperties)
                    {
                        // Each property becomes a block preceded by a blank line, in
                        // WaterProperties list order.
                        configurationFile.WriteLine("");
                        configurationFile.WriteLine("<beginproperty>");
                        configurationFile.SetData("NAME", property.Name);
                        configurationFile.SetData("UNITS", property.Units);
                        configurationFile.SetData("DESCRIPTION", property.Description);
                        // VERTICAL_MOVEMENT and BOTTOM_FLUXES are written only for particulate
                        // properties; SURFACE_FLUXES only when set.
                        if (property.Particulate)
                        {
                            configurationFile.SetData("PARTICULATE", property.Particulate);
                            configurationFile.SetData("VERTICAL_MOVEMENT", property.VerticalMovement);
                            configurationFile.SetData("BOTTOM_FLUXES", property.BottomFluxes);
                        }
                        // SURFACE_FLUXES, like WATER_QUALITY and CEQUAL below, is written only
                        // when true. If the keyword is omitted, reading the file back leaves the
                        // flag unassigned rather than setting it to false.
                        if (property.SurfaceFluxes)
                            configurationFile.SetData("SURFACE_FLUXES", property.SurfaceFluxes);
                        configurationFile.SetData("INITIALIZATION_METHOD", property.InitializationMethod);
                        configurationFile.SetData("FILE_IN_TIME", property.FileInTime);
                        // Some values are skipped at certain settings: an empty or null FileName,
                        // a DataColumn of 0 or less, a null BoxesValues and, below, a MinValue of
                        // -99 or less. Example: a property from AddNewPropertyConstant whose
                        // DataColumn is 0 writes neither FILENAME nor DATA_COLUMN.
                        if (!string.IsNullOrEmpty(property.FileName))
                            configurationFile.SetData("FILENAME", property.FileName);
                        if (property.DataColumn > 0)
                            configurationFile.SetData("DATA_COLUMN", (double)property.DataColumn);
                        if (property.BoxesValues != null)
                            configurationFile.SetData("BOXES_VALUES", property.BoxesValues);
                        // DEFAULTVALUE, REMAIN_CONSTANT, ADVECTION_DIFFUSION and DISCHARGES are
                        // written for every property, whatever their value.
                        configurationFile.SetData("DEFAULTVALUE", property.DefaultValue);
                        configurationFile.SetData("REMAIN_CONSTANT", property.RemainConstant);
                        configurationFile.SetData("ADVECTION_DIFFUSION", property.AdvectionDiffusion);
                        configurationFile.SetData("DISCHARGES", property.Discharges);
                        if (property.MinValue > -99)
                            configurationFile.SetData("MIN_VALUE", property.MinValue);
                        if (property.WaterQuality)
                            configurationFile.SetData("WATER_QUALITY", property.WaterQuality);
                        if (property.CEQualW2)
                            configurationFile.SetData("CEQUAL", property.CEQualW2);
                        // TIME_SERIE and OUTPUT_HDF are written for every property, so both flags
                        // are set explicitly when the block is read back.
                        configurationFile.SetData("TIME_SERIE", property.TimeSerie);
                        configurationFile.SetData("OUTPUT_HDF", property.OutputHdf);
                        configurationFile.WriteLine("<endproperty>");
                        // Save runs after each property's end tag, so with an empty list only the
                        // global Save above takes place.
                        configurationFile.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            return result;
        }
    }
}
