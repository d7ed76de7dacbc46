/*
 * Keeps a run's hydrodynamic settings and a list of forcing properties, and moves them to and from
 * a keyword file through EnterData. Entries come from the three AddNewProperty methods or from
 * ReadFromFile, which sets only the keywords it finds and appends blocks to the list. Evolution
 * steers both directions: reading loads property blocks only when it is "Imposed Solution", and
 * writing emits the flag settings when it is empty or "Solve_Equations" and the property blocks
 * when it is "Imposed Solution". Both file methods return an empty string on success and the
 * exception message on failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CalviNor.Utils;


namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    public class ModuleHydrodynamic
    {
        /// <summary>
        /// The defaults turn every forcing off and leave Evolution empty, which WriteToFile treats
        /// like "Solve_Equations". Output times start as 0 and 3600, and the property list starts
        /// empty so the Add methods can append to it.
        /// </summary>
        public ModuleHydrodynamic()
        {
            this.Tide = false;
            this.Wind = false;
            this.WaterDischarges = false;
            this.Baroclinic = false;
            this.Continuous = false;
            this.Evolution = "";
            this.InitialElevation = false;
            this.InitialElevationValue = 0.0;
            this.TimeSerie = false;
            this.TimeSeriesLocation = "";
            this.OutputTime = new List<double>() { 0, 3600 };

            this.HydrodynamicProperties = new List<HydrodynamicProperty>();
        }


        /// <summary>
        /// Written to file only when Evolution is "Imposed Solution", and then only for entries
        /// named "water level", "velocity U" or "velocity V"; any other entry stays in memory.
        /// </summary>
        public IList<HydrodynamicProperty> HydrodynamicProperties { get; set; }

        /// <summary>
        /// consider tide
        /// </summary>
        public bool Tide { get; set; }

        /// <summary>
        /// consider wind
        /// </summary>
        public bool Wind { get; set; }

        /// <summary>
        /// consider water discharges: true or false                    
        /// </summary>
        public bool WaterDischarges { get; set; }

        /// <summary>
        /// consider baroclinic forces: true or false                    
        /// </summary>
        public bool Baroclinic { get; set; }

        /// <summary>
        /// evolution
        /// </summary>
        public string Evolution { get; set; }

        /// <summary>
        /// continuous computation
        /// </summary>
        public bool Continuous { get; set; }

        /// <summary>
        /// Written together with InitialElevationValue, and only in the equation-solving branch of
        /// WriteToFile.
        /// </summary>
        public bool InitialElevation { get; set; }

        public double InitialElevationValue { get; set; }

        /// <summary>
        /// use time files inside this file
        /// </summary>
        public bool TimeSerie { get; set; }

        /// <summary>
        /// Written only when TimeSerie is true.
        /// </summary>
        public string TimeSeriesLocation { get; set; }

        /// <summary>
        /// When the file has OUTPUT_TIME, ReadFromFile sets this to the list GetData fills; the
        /// lists are not merged.
        /// </summary>
        public IList<double> OutputTime { get; set; }

        /// <summary>
        /// Adds an entry that keeps defaultValue: FileInTime NONE, RemainConstant true, and
        /// Description copied from the name. Nothing checks for an existing entry with that name,
        /// so two calls add two entries and WriteToFile writes both.
        /// </summary>
        public void AddNewPropertyConstant(string propertyName, string propertyUnits, double defaultValue)
        {
            HydrodynamicProperty newHydrodynamicProperty = new HydrodynamicProperty();
            newHydrodynamicProperty.Name = propertyName;
            newHydrodynamicProperty.Description = newHydrodynamicProperty.Name;
            newHydrodynamicProperty.Units = propertyUnits;
            newHydrodynamicProperty.FileInTime = "NONE";
            newHydrodynamicProperty.RemainConstant = true;
            newHydrodynamicProperty.DefaultValue = defaultValue;
            this.HydrodynamicProperties.Add(newHydrodynamicProperty);
        }

        /// <summary>
        /// Adds an entry fed from one column of a time series file. DefaultValue is not set here,
        /// and WriteToFile writes DATA_COLUMN only when the column is above zero.
        /// </summary>
        public void AddNewPropertyTimeSeries(string propertyName, string propertyUnits, string timeSeriesPath, int timeSeriesColumn)
        {
            HydrodynamicProperty newHydrodynamicProperty = new HydrodynamicProperty();
            newHydrodynamicProperty.Name = propertyName;
            newHydrodynamicProperty.Description = newHydrodynamicProperty.Name;
            newHydrodynamicProperty.Units = propertyUnits;
            newHydrodynamicProperty.FileInTime = "TIMESERIES";
            newHydrodynamicProperty.RemainConstant = false;
            newHydrodynamicProperty.FileName = timeSeriesPath;
            newHydrodynamicProperty.DataColumn = timeSeriesColumn;
            this.HydrodynamicProperties.Add(newHydrodynamicProperty);
        }

        /// <summary>
        /// Adds an entry read from an HDF file; it sets neither a data column nor a default value.
        /// </summary>
        public void AddNewPropertyHDF(string propertyName, string propertyUnits, string hdfPath)
        {
            HydrodynamicProperty newHydrodynamicProperty = new HydrodynamicProperty();
            newHydrodynamicProperty.Name = propertyName;
            newHydrodynamicProperty.Description = newHydrodynamicProperty.Name;
            newHydrodynamicProperty.Units = propertyUnits;
            newHydrodynamicProperty.FileInTime = "HDF";
            newHydrodynamicProperty.RemainConstant = false;
            newHydrodynamicProperty.FileName = hdfPath;

            this.HydrodynamicProperties.Add(newHydrodynamicProperty);
        }




        /// <summary>
        /// Fills this object from fileName, and keywords missing from the file leave the current
        /// values. Property blocks are appended to HydrodynamicProperties rather than replacing it,
        /// so reading the same file twice doubles the entries.
        /// </summary>
        public string ReadFromFile(string fileName)
        {
            string ret = "";

            try
            {
                using (EnterData enterData = new EnterData(fileName, FileAccess.Read, true))
                {
                    // These holders are shared by all keywords. Each setting is assigned only when
                    // GetData reports its keyword found, so a value left over from an earlier
                    // keyword never reaches a setting the file lacks.
                    bool b = false;
                    string s = "";
                    int n = 0;
                    double d = 0;
                    IList<double> l = new List<double>();

                    if (enterData.GetData("TIDE", ref b)) Tide = b;
                    if (enterData.GetData("WIND", ref b)) Wind = b;
                    if (enterData.GetData("WATER_DISCHARGES", ref b)) WaterDischarges = b;

                    if (enterData.GetData("BAROCLINIC", ref b)) Baroclinic = b;
                    if (enterData.GetData("CONTINUOUS", ref b)) Continuous = b;
                    // EVOLUTION has to be read before the check below, because that check decides
                    // whether the property blocks are loaded.
                    if (enterData.GetData("EVOLUTION", ref s)) Evolution = s;

                    if (enterData.GetData("INITIAL_ELEVATION", ref b)) InitialElevation = b;
                    if (enterData.GetData("TIME_SERIE", ref b)) TimeSerie = b;
                    if (enterData.GetData("TIME_SERIE_LOCATION", ref s)) TimeSeriesLocation = s;
                    if (enterData.GetData("INITIAL_ELEVATION_VALUE", ref d)) InitialElevationValue = d;
                    if (enterData.GetData("OUTPUT_TIME", ref l)) OutputTime = l;

                    // if evolution is Imposed Solution read the properties, if not do not read the properties
                    if (Evolution == "Imposed Solution")
                    {
                        // Each row holds a display name and the begin and end markers of one block
                        // type. Only the markers are used, since each block's own NAME keyword
                        // sets the entry's name.
                        string[,] s2 = new string[,] { {"water level", "<begin_waterlevel>", "<end_waterlevel>"},    //0
                                                       {"velocity U", "<begin_velocity_u>", "<end_velocity_u>"},  //1
                                                       {"velocity V", "<begin_velocity_v>","<end_velocity_v>"}    //2
                                                     };

                        for (int i = 0; i < s2.GetLength(0); i++)
                        {
                            // Each time ExtractBlock finds a block with these markers, one entry
                            // is added.
                            while (enterData.ExtractBlock(s2[i, 1], s2[i, 2]))
                            {
                                // Keywords missing from the block keep HydrodynamicProperty's own
                                // defaults.
                                var p = new HydrodynamicProperty();


                                if (enterData.GetData("NAME", ref s)) p.Name = s;
                                if (enterData.GetData("UNITS", ref s)) p.Units = s;
                                if (enterData.GetData("DESCRIPTION", ref s)) p.Description = s;
                                if (enterData.GetData("FILE_IN_TIME", ref s)) p.FileInTime = s;


                                if (enterData.GetData("FILENAME", ref s)) p.FileName = s;
                                if (enterData.GetData("DATA_COLUMN", ref n)) p.DataColumn = n;
                                if (enterData.GetData("DEFAULTVALUE", ref d)) p.DefaultValue = d;
                                if (enterData.GetData("REMAIN_CONSTANT", ref b)) p.RemainConstant = b;

                                HydrodynamicProperties.Add(p);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The error is returned, not rethrown, and settings and entries read before the
                // failure remain on this object.
                ret = exception.Message;
            }
            return ret;
        }

        /// <summary>
        /// Returns an empty string or the exception message. The content depends on Evolution:
        /// empty or "Solve_Equations" writes the flag settings; "Imposed Solution" writes EVOLUTION
        /// plus the property blocks; any other value writes only the EVOLUTION line.
        /// </summary>
        public string WriteToFile(string fileName)
        {
            string ret = "";
            try
            {
                using (EnterData enterData = new EnterData(fileName, FileAccess.Write, true))
                {
                    // An empty Evolution leaves the keyword out of the file.
                    if (Evolution != "")
                        enterData.SetData("EVOLUTION", this.Evolution);

                    if (Evolution == "Solve_Equations" || Evolution == "")
                    {
                        enterData.SetData("TIDE", this.Tide);
                        enterData.SetData("WIND", this.Wind);
                        enterData.SetData("WATER_DISCHARGES", this.WaterDischarges);

                        enterData.SetData("BAROCLINIC", this.Baroclinic);
                        enterData.SetData("CONTINUOUS", this.Continuous);

                        enterData.SetData("INITIAL_ELEVATION", this.InitialElevation);
                        enterData.SetData("INITIAL_ELEVATION_VALUE", this.InitialElevationValue);

                        // A false TimeSerie is expressed by leaving out both time series keywords.
                        if (this.TimeSerie)
                        {
                            enterData.SetData("TIME_SERIE", this.TimeSerie);
                            enterData.SetData("TIME_SERIE_LOCATION", this.TimeSeriesLocation);
                        }
                        enterData.SetData("OUTPUT_TIME", this.OutputTime);
                    }
                    else
                        if (Evolution == "Imposed Solution")
                        {
                            // Maps each accepted property name to its block tag suffix. For
                            // example, "velocity U" becomes <begin_velocity_u> and
                            // <end_velocity_u>, the same markers ReadFromFile searches for.
                            IDictionary<string, string> properties = new Dictionary<string, string> 
                            { {"water level","waterlevel"}, 
                              {"velocity U", "velocity_u"}, 
                              {"velocity V", "velocity_v"} };

                            string key;
                            foreach (var p in HydrodynamicProperties)
                            {
                                key = "";
                                // A name that is not in the map leaves key null, which the check
                                // below skips. A null Name makes TryGetValue throw, which ends the
                                // write through the catch.
                                properties.TryGetValue(p.Name, out key);
                                if (!string.IsNullOrEmpty(key))
                                {
                                    enterData.WriteLine("");
                                    enterData.WriteLine("<begin_" + key + ">");
                                    enterData.SetData("NAME", p.Name);
                                    enterData.SetData("UNITS", p.Units);
                                    enterData.SetData("DESCRIPTION", p.Description);
                                    enterData.SetData("FILE_IN_TIME", p.FileInTime);
                                    // FILENAME is skipped when empty and DATA_COLUMN when zero or
                                    // less, so constant entries carry no file reference.
                                    if (!string.IsNullOrEmpty(p.FileName))
                                        enterData.SetData("FILENAME", p.FileName);
                                    if (p.DataColumn > 0)
                                        enterData.SetData("DATA_COLUMN", p.DataColumn);

                                    enterData.SetData("DEFAULTVALUE", p.DefaultValue);
                                    enterData.SetData("REMAIN_CONSTANT", p.RemainConstant);

                                    enterData.WriteLine("<end_" + key + ">");
                                }

                            }
                        }
                    // Runs once, after everything is written; an exception before this point skips
                    // it.
                    enterData.Save();
                }
            }
            catch (Exception exception)
            {
                ret = exception.Message;
            }
            return ret;
        }


    }
}
