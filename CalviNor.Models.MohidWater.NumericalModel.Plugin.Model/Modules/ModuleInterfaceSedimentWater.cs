/*
 * Holds the sediment-water interface settings: output options, four shared bottom parameters
 * (rugosity, critical shear for erosion and for deposition, and erosion rate) and a list of
 * per-property entries. It moves them to and from a keyword file through EnterData. The parameters
 * are singleton instances, so values ReadFromFile stores in them change the same objects every
 * other holder sees. The constructor always sets Rugosity, while the other three stay null unless
 * setDefaultProperties is true, CreateErosionDepositon is called, or ReadFromFile finds their
 * blocks. WriteToFile writes a block for each of those three only when it is not null. Both file
 * methods return an empty string on success or the exception message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CalviNor.Utils;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    public class ModuleInterfaceSedimentWater
    {
        /// <summary>
        /// With setDefaultProperties false, the object holds only Rugosity and the output settings.
        /// With true, it also adds a "cohesive sediment" entry and attaches the three erosion and
        /// deposition parameters.
        /// </summary>
        public ModuleInterfaceSedimentWater(bool setDefaultProperties = false)
        {
            this.TimeSerie = false;
            this.TimeSeriesLocation = "";
            // WriteToFile writes OUTPUT_TIME every time, so these defaults of 0 and 3600 reach the
            // file unless replaced.
            this.OutputTime = new List<double>() { 0, 3600 };

            this.InterfaceSedimentWaterProperties = new List<InterfaceSedimentWaterProperty>();

            // This is the shared singleton, so edits through Rugosity here or in ReadFromFile also
            // change what any other module instance holds.
            Rugosity = BottomRugosity.Instance;

            if (setDefaultProperties)
            {
                // Each name here becomes one entry with only Name and Description set; its other
                // fields keep InterfaceSedimentWaterProperty's defaults.
                IList<string> defaultProps = new List<string>() { "cohesive sediment" };
                foreach (string p in defaultProps)
                {
                    InterfaceSedimentWaterProperty newInterfaceWaterSedimentProperty = new InterfaceSedimentWaterProperty();
                    newInterfaceWaterSedimentProperty.Name = p;
                    newInterfaceWaterSedimentProperty.Description = p;
                    this.InterfaceSedimentWaterProperties.Add(newInterfaceWaterSedimentProperty);
                }

                // These are the same three assignments as in CreateErosionDepositon.
                this.CriticalShearErosion = Models.MohidWater.NumericalModel.Modules.CriticalShearErosion.Instance;
                this.CriticalShearDeposition = Models.MohidWater.NumericalModel.Modules.CriticalShearDeposition.Instance;
                this.ErosionRate = Models.MohidWater.NumericalModel.Modules.ErosionRate.Instance;
            }
        }


        public IList<InterfaceSedimentWaterProperty> InterfaceSedimentWaterProperties { get; set; }


        /// <summary>
        /// use time files inside this file
        /// </summary>
        public bool TimeSerie { get; set; }

        public string TimeSeriesLocation { get; set; }

        public IList<double> OutputTime { get; set; }


        /// <summary>
        /// The constructor sets this to the shared singleton. WriteToFile needs it, because it
        /// writes the rugosity block unconditionally.
        /// </summary>
        public BottomRugosity Rugosity = null;

        /// <summary>
        /// Null means no critical shear erosion block is written. The constructor option and
        /// CreateErosionDepositon set these three fields together, but ReadFromFile sets each one
        /// only when its own block is present.
        /// </summary>
        public CriticalShearErosion CriticalShearErosion = null;

        public CriticalShearDeposition CriticalShearDeposition = null;

        public ErosionRate ErosionRate = null;

        /// <summary>
        /// Adds a constant-valued entry with erosion and deposition off. No existing entry with the
        /// same name is checked for.
        /// </summary>
        public void AddNewPropertyConstant(string propertyName, string propertyUnits, double defaultValue)
        {
            InterfaceSedimentWaterProperty newInterfaceSedimentWaterProperty = new InterfaceSedimentWaterProperty();
            newInterfaceSedimentWaterProperty.Name = propertyName;
            newInterfaceSedimentWaterProperty.Description = newInterfaceSedimentWaterProperty.Name;
            newInterfaceSedimentWaterProperty.Units = propertyUnits;
            newInterfaceSedimentWaterProperty.FileInTime = "NONE";
            newInterfaceSedimentWaterProperty.RemainConstant = true;
            newInterfaceSedimentWaterProperty.DefaultValue = defaultValue;

            newInterfaceSedimentWaterProperty.Erosion = false;
            newInterfaceSedimentWaterProperty.Deposition = false;

            this.InterfaceSedimentWaterProperties.Add(newInterfaceSedimentWaterProperty);
        }

        /// <summary>
        /// Adds an entry fed from one column of a time series file, with erosion and deposition
        /// off. DATA_COLUMN is written back only when the column is above zero.
        /// </summary>
        public void AddNewPropertyTimeSeries(string propertyName, string propertyUnits, string timeSeriesPath, int timeSeriesColumn)
        {
            InterfaceSedimentWaterProperty newInterfaceSedimentWaterProperty = new InterfaceSedimentWaterProperty();
            newInterfaceSedimentWaterProperty.Name = propertyName;
            newInterfaceSedimentWaterProperty.Description = newInterfaceSedimentWaterProperty.Name;
            newInterfaceSedimentWaterProperty.Units = propertyUnits;
            newInterfaceSedimentWaterProperty.FileInTime = "TIMESERIES";
            newInterfaceSedimentWaterProperty.RemainConstant = false;
            newInterfaceSedimentWaterProperty.FileName = timeSeriesPath;
            newInterfaceSedimentWaterProperty.DataColumn = timeSeriesColumn;

            newInterfaceSedimentWaterProperty.Erosion = false;
            newInterfaceSedimentWaterProperty.Deposition = false;

            this.InterfaceSedimentWaterProperties.Add(newInterfaceSedimentWaterProperty);
        }

        /// <summary>
        /// Adds an entry read from an HDF file, with no data column and with erosion and deposition
        /// off.
        /// </summary>
        public void AddNewPropertyHDF(string propertyName, string propertyUnits, string hdfPath)
        {
            InterfaceSedimentWaterProperty newInterfaceSedimentWaterProperty = new InterfaceSedimentWaterProperty();
            newInterfaceSedimentWaterProperty.Name = propertyName;
            newInterfaceSedimentWaterProperty.Description = newInterfaceSedimentWaterProperty.Name;
            newInterfaceSedimentWaterProperty.Units = propertyUnits;
            newInterfaceSedimentWaterProperty.FileInTime = "HDF";
            newInterfaceSedimentWaterProperty.RemainConstant = false;
            newInterfaceSedimentWaterProperty.FileName = hdfPath;

            newInterfaceSedimentWaterProperty.Erosion = false;
            newInterfaceSedimentWaterProperty.Deposition = false;

            this.InterfaceSedimentWaterProperties.Add(newInterfaceSedimentWaterProperty);
        }
        /// <summary>
        /// Adds an entry the model computes instead of reading it: FileInTime is NONE but
        /// RemainConstant is false, and erosion and deposition are on unless the caller turns them
        /// off. It does not attach the erosion parameters; their blocks are written only once
        /// CreateErosionDepositon or a read sets them.
        /// </summary>
        public void AddNewPropertyCompute(string propertyName, string propertyUnits, bool computeErosion = true, bool computeDeposition = true)
        {
            InterfaceSedimentWaterProperty newInterfaceSedimentWaterProperty = new InterfaceSedimentWaterProperty();
            newInterfaceSedimentWaterProperty.Name = propertyName;
            newInterfaceSedimentWaterProperty.Description = newInterfaceSedimentWaterProperty.Name;
            newInterfaceSedimentWaterProperty.Units = propertyUnits;
            newInterfaceSedimentWaterProperty.FileInTime = "NONE";
            newInterfaceSedimentWaterProperty.RemainConstant = false;
            newInterfaceSedimentWaterProperty.Erosion = computeErosion;
            newInterfaceSedimentWaterProperty.Deposition = computeDeposition;
            this.InterfaceSedimentWaterProperties.Add(newInterfaceSedimentWaterProperty);
        }


        /// <summary>
        /// Attaches the three shared parameters so WriteToFile emits their blocks. Calling it again
        /// assigns the same objects and changes nothing.
        /// </summary>
        public void CreateErosionDepositon()
        {
            this.CriticalShearErosion = Models.MohidWater.NumericalModel.Modules.CriticalShearErosion.Instance;
            this.CriticalShearDeposition = Models.MohidWater.NumericalModel.Modules.CriticalShearDeposition.Instance;
            this.ErosionRate = Models.MohidWater.NumericalModel.Modules.ErosionRate.Instance;
        }


        /// <summary>
        /// given an filename read the content and set the module.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string ReadFromFile(string fileName)
        {
            // Keywords missing from the file leave current values in place, and property blocks
            // are appended to the existing list. A module built with default properties therefore
            // keeps its "cohesive sediment" entry next to the entries read from the file.
            string ret = "";

            try
            {
                using (EnterData enterData = new EnterData(fileName, FileAccess.Read, true))
                {
                    bool b = false;
                    string s = "";
                    int n = 0;
                    double d = 0;
                    IList<double> l = new List<double>();

                    // Like every assignment in this method, these change a setting only when
                    // GetData reports the keyword found, so the shared scratch variables never
                    // leak into an absent keyword.
                    if (enterData.GetData("TIME_SERIE", ref b)) TimeSerie = b;
                    if (enterData.GetData("TIME_SERIE_LOCATION", ref s)) TimeSeriesLocation = s;
                    if (enterData.GetData("OUTPUT_TIME", ref l)) OutputTime = l;


                    // Several rugosity blocks are applied in turn to the same singleton, so for
                    // each keyword the last block that contains it wins.
                    while (enterData.ExtractBlock("<begin_rugosity>", "<end_rugosity>"))
                    {
                        Rugosity = BottomRugosity.Instance;

                        // This writes into the shared instance, so after a read every other holder
                        // sees the file's values instead of the constructor defaults.
                        if (enterData.GetData("INITIALIZATION_METHOD", ref s)) Rugosity.InitializationMethod = s;
                        if (enterData.GetData("FILENAME", ref s)) Rugosity.FileName = s;
                        if (enterData.GetData("DEFAULTVALUE", ref d)) Rugosity.DefaultValue = d;
                    }
                    enterData.RewindBuffer();
                    // Finding this block attaches the erosion singleton even when the module was
                    // built without it, so WriteToFile will write the block back.
                    while (enterData.ExtractBlock("<begin_critical_shear_erosion>", "<end_critical_shear_erosion>"))
                    {
                        this.CriticalShearErosion = Models.MohidWater.NumericalModel.Modules.CriticalShearErosion.Instance;

                        if (enterData.GetData("INITIALIZATION_METHOD", ref s)) this.CriticalShearErosion.InitializationMethod = s;
                        if (enterData.GetData("FILENAME", ref s)) this.CriticalShearErosion.FileName = s;
                        if (enterData.GetData("DEFAULTVALUE", ref d)) this.CriticalShearErosion.DefaultValue = d;
                    }

                    enterData.RewindBuffer();
                    while (enterData.ExtractBlock("<begin_critical_shear_deposition>", "<end_critical_shear_deposition>"))
                    {

                        // As with erosion, a deposition block in the file is enough to make this
                        // field non-null for later writes.
                        this.CriticalShearDeposition = Models.MohidWater.NumericalModel.Modules.CriticalShearDeposition.Instance;


                        if (enterData.GetData("INITIALIZATION_METHOD", ref s)) this.CriticalShearDeposition.InitializationMethod = s;
                        if (enterData.GetData("FILENAME", ref s)) this.CriticalShearDeposition.FileName = s;
                        if (enterData.GetData("DEFAULTVALUE", ref d)) this.CriticalShearDeposition.DefaultValue = d;
                    }


                    enterData.RewindBuffer();
                    while (enterData.ExtractBlock("<begin_erosion_rate>", "<end_erosion_rate>"))
                    {
                        // An erosion rate block likewise attaches its singleton, independently of
                        // the two shear blocks.
                        this.ErosionRate = Models.MohidWater.NumericalModel.Modules.ErosionRate.Instance;


                        if (enterData.GetData("INITIALIZATION_METHOD", ref s)) this.ErosionRate.InitializationMethod = s;
                        if (enterData.GetData("FILENAME", ref s)) this.ErosionRate.FileName = s;
                        if (enterData.GetData("DEFAULTVALUE", ref d)) this.ErosionRate.DefaultValue = d;
                    }

                    enterData.RewindBuffer();
                    // Each <beginproperty> block becomes a new entry, and keywords absent from a
                    // block keep the entry's constructor defaults. The sixteen keywords read here
                    // are the same ones WriteToFile writes for an entry.
                    while (enterData.ExtractBlock("<beginproperty>", "<endproperty>"))
                    {
                        var p = new InterfaceSedimentWaterProperty();


                        if (enterData.GetData("NAME", ref s)) p.Name = s;
                        if (enterData.GetData("UNITS", ref s)) p.Units = s;
                        if (enterData.GetData("DESCRIPTION", ref s)) p.Description = s;
                        if (enterData.GetData("FILE_IN_TIME", ref s)) p.FileInTime = s;
                        if (enterData.GetData("FILENAME", ref s)) p.FileName = s;
                        if (enterData.GetData("DATA_COLUMN", ref n)) p.DataColumn = n;
                        if (enterData.GetData("DEFAULTVALUE", ref d)) p.DefaultValue = d;
                        // The d variable was just used for DEFAULTVALUE. MassMin is assigned only
                        // when MASS_MIN is found, so that number does not carry over.
                        if (enterData.GetData("MASS_MIN", ref d)) p.MassMin = d;
                        if (enterData.GetData("REMAIN_CONSTANT", ref b)) p.RemainConstant = b;


                        if (enterData.GetData("TIME_SERIE", ref b)) p.TimeSerie = b;
                        if (enterData.GetData("OUTPUT_HDF", ref b)) p.OutputHdf = b;
                        if (enterData.GetData("PARTICULATE", ref b)) p.Particulate = b;
                        if (enterData.GetData("WATER_FLUXES", ref b)) p.WaterFluxes = b;
                        if (enterData.GetData("EROSION", ref b)) p.Erosion = b;
                        if (enterData.GetData("DEPOSITION", ref b)) p.Deposition = b;
                        if (enterData.GetData("MASS_LIMITATION", ref b)) p.MassLimitation = b;

                        InterfaceSedimentWaterProperties.Add(p);
                    }
                }
            }
            catch (Exception exception)
            {
                // Blocks read before the failure stay applied, including changes already made to
                // the shared singletons.
                ret = exception.Message;
            }
            return ret;
        }

        /// <summary>
        /// Create a file given a filename with the module data.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string WriteToFile(string fileName)
        {
            // Writes in a fixed order: top-level keywords, the rugosity block, the optional shear
            // and erosion rate blocks, then one block per entry. Save follows each section rather
            // than coming once at the end. Returns an empty string or the exception message.
            string ret = "";
            try
            {
                using (EnterData enterData = new EnterData(fileName, FileAccess.Write, true))
                {
                    // TIME_SERIE and its location are written only when TimeSerie is true;
                    // OUTPUT_TIME is always written.
                    if (TimeSerie)
                    {
                        enterData.SetData("TIME_SERIE", TimeSerie);
                        enterData.SetData("TIME_SERIE_LOCATION", TimeSeriesLocation);
                    }
                    enterData.SetData("OUTPUT_TIME", OutputTime);
                    enterData.Save();


                    enterData.WriteLine("");
                    enterData.WriteLine("<begin_rugosity>");

                    // Rugosity must not be null here. If it is, this line throws and the method
                    // returns the exception message.
                    enterData.SetData("INITIALIZATION_METHOD", Rugosity.InitializationMethod);
                    enterData.SetData("DEFAULTVALUE", Rugosity.DefaultValue);

                    // FILENAME is left out when null or empty; the BottomRugosity constructor sets
                    // no file name for its default CONSTANT initialization.
                    if (!string.IsNullOrEmpty(Rugosity.FileName))
                        enterData.SetData("FILENAME", Rugosity.FileName);

                    enterData.WriteLine("<end_rugosity>");

                    enterData.Save();

                    // Unlike rugosity, this block appears only when the parameter was attached by
                    // the constructor option, CreateErosionDepositon or a read.
                    if (this.CriticalShearErosion != null)
                    {
                        enterData.WriteLine("");
                        enterData.WriteLine("<begin_critical_shear_erosion>");

                        enterData.SetData("INITIALIZATION_METHOD", CriticalShearErosion.InitializationMethod);
                        enterData.SetData("DEFAULTVALUE", CriticalShearErosion.DefaultValue);
                        if (!string.IsNullOrEmpty(CriticalShearErosion.FileName))
                            enterData.SetData("FILENAME", CriticalShearErosion.FileName);

                        enterData.WriteLine("<end_critical_shear_erosion>");
                        enterData.Save();
                    }

                    if (this.CriticalShearDeposition != null)
                    {
                        enterData.WriteLine("");
                        enterData.WriteLine("<begin_critical_shear_deposition>");

                        enterData.SetData("INITIALIZATION_METHOD", CriticalShearDeposition.InitializationMethod);
                        enterData.SetData("DEFAULTVALUE", CriticalShearDeposition.DefaultValue);
                        if (!string.IsNullOrEmpty(CriticalShearDeposition.FileName))
                            enterData.SetData("FILENAME", CriticalShearDeposition.FileName);

                        enterData.WriteLine("<end_critical_shear_deposition>");
                        enterData.Save();
                    }

                    if (this.ErosionRate != null)
                    {
                        enterData.WriteLine("");
                        enterData.WriteLine("<begin_erosion_rate>");

                        enterData.SetData("INITIALIZATION_METHOD", ErosionRate.InitializationMethod);
                        enterData.SetData("DEFAULTVALUE", ErosionRate.DefaultValue);
                        if (!string.IsNullOrEmpty(ErosionRate.FileName))
                            enterData.SetData("FILENAME", ErosionRate.FileName);

                        enterData.WriteLine("<end_erosion_rate>");
                        enterData.Save();

                    }



                    // The flags, MASS_MIN, DEFAULTVALUE and REMAIN_CONSTANT are written for every
                    // entry. FILENAME is skipped when empty, and DATA_COLUMN when it is not above
                    // zero.
                    foreach (InterfaceSedimentWaterProperty p in InterfaceSedimentWaterProperties)
                    {
                        enterData.WriteLine("");
                        enterData.WriteLine("<beginproperty>");

                        enterData.SetData("NAME", p.Name);
                        enterData.SetData("UNITS", p.Units);
                        enterData.SetData("DESCRIPTION", p.Description);

                        enterData.SetData("PARTICULATE", p.Particulate);
                        enterData.SetData("WATER_FLUXES", p.WaterFluxes);
                        enterData.SetData("EROSION", p.Erosion);
                        enterData.SetData("DEPOSITION", p.Deposition);
                        enterData.SetData("MASS_LIMITATION", p.MassLimitation);
                        enterData.SetData("MASS_MIN", p.MassMin);

                        enterData.SetData("FILE_IN_TIME", p.FileInTime);
                        if (!string.IsNullOrEmpty(p.FileName))
                            enterData.SetData("FILENAME", p.FileName);

                        if (p.DataColumn > 0)
                            enterData.SetData("DATA_COLUMN", p.DataColumn);

                        enterData.SetData("DEFAULTVALUE", p.DefaultValue);
                        enterData.SetData("REMAIN_CONSTANT", p.RemainConstant);

                        enterData.SetData("TIME_SERIE", p.TimeSerie);
                        enterData.SetData("OUTPUT_HDF", p.OutputHdf);
                        enterData.WriteLine("<endproperty>");

                        // Save runs after each entry, so entries earlier in the list have been
                        // saved before any exception on a later one.
                        enterData.Save();
                    }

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
