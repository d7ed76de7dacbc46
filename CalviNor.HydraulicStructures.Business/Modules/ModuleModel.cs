using CalviNor.Utils;
using System;
using System.IO;

namespace CalviNor.HydraulicStructures.Business.Modules
{
    /// <summary>
    /// Model of data for running the Modules
    /// </summary>
    public class ModuleModel
    {
        #region Properties

        /// <summary>
        /// Read from the NAME keyword and ScenarioDescription from DESCRIPTION. Neither is checked
        /// for presence, and both stay null on the default-value path.
        /// </summary>
        public string ScenarioName { get; set; }
        public string ScenarioDescription { get; set; }

        /// <summary>
        /// Contains the instant to start calculations
        /// <para>Example: "START  = 01/01/2016 00:00:00"</para>
        /// </summary>
        public DateTime StartInstant { get; set; }

        /// <summary>
        /// Contains the ending instant of the calculations 
        /// <para>Example: "END  = 30/01/2016 00:00:00" </para>
        /// </summary>
        public DateTime EndInstant { get; set; }

        /// <summary>
        /// Contains the model computational time interval in seconds. 
        /// <para>Example: "DT  = 100" </para>
        /// </summary>
        public double TimeStep { get; set; }

        /// <summary>
        /// Contains the current time of calculations. Default value is the StartInstant.
        /// </summary>
        public DateTime CurrentTime { get; set; }

        /// <summary>
        /// The system time at the beginning of the algorithim.
        /// </summary>
        public DateTime InitialSystemTime { get; set; }

        /// <summary>
        /// Specifies if the model would write the series outputs
        /// </summary>
        public bool TimeSeriesOutput { get; set; }

        /// <summary>
        /// This keyword sets the interval time to the writting of output series data in seconds.  If this keyword is not present, no TS file will be written. 
        /// <para>Example: "DT_OUTPUT_TIME  = 150 " </para>
        /// </summary>
        public double TimeSeriesStep { get; set; }

        /// <summary>
        /// Specifies if the model would write HDF outputs
        /// </summary>
        public bool HDFOutput { get; set; }

        /// <summary>
        /// This keyword sets the interval time for writing of output HDF data in seconds. If this keyword is not present, no HDF file will be written.
        /// <para>Example: "OUTPUT_TIME  = 300 " </para>
        /// </summary>
        public double HDFStep { get; set; }

        /// <summary>
        /// True if model is being optimized.
        /// <para>Example: "OPTIMIZATION = 1 " </para>
        /// </summary>
        public bool UseOptimization { get; set; }

        /// <summary>
        /// True if reservoir volume balance is considering evaporation
        /// <para>Example: "RESERVOIR_EVAPORATION = 1 " </para>
        /// </summary>
        public bool UseReservoirEvaporation { get; set; }

        /// <summary>
        /// True if channel volume balance is consider evaporation
        /// <para>Example: "CHANNEL_EVAPORATION = 1 " </para>
        /// </summary>
        public bool UseChannelEvaporation { get; set; }

        /// <summary>
        ///  True if reservoir volume balance is consider precipitation
        /// <para>Example: "RESERVOIR_PRECIPITATION = 1 " </para>
        /// </summary>
        public bool UseReservoirPrecipitation { get; set; }

        /// <summary>
        /// True if channel volume balance is considering precipitation
        /// <para>Example: "CHANNEL_PRECIPITATION = 1 " </para>
        /// </summary>
        public bool UseChannelPrecipitation { get; set; }

        /// <summary>
        /// True if Reservoir is considering Natural Inflow
        /// <para>Example: "RESERVOIR_NATURAL_INFLOW = 1 " </para>
        /// </summary>
        public bool UseReservoirNaturalInflow { get; set; }

        /// <summary>
        /// True if Reservoir is using Ecological Flow
        /// <para>Example: "ECOLOGICAL_FLOW = 1 " </para>
        /// </summary>
        public bool UseEcologicalFlow { get; set; }

        /// <summary>
        /// True if enegy calculations are made
        /// <para>Example: "CALCULATE_ENERGY = 1 " </para>
        /// </summary>
        public bool CalculateEnergy { get; set; }

        /// <summary>
        /// Set to an empty string when HIDROLOGICAL_SCENARIO is absent from the file. It stays null
        /// when the constructor uses default values.
        /// </summary>
        public string HidrologicalScenario { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Sets model keywords of data from the model file or sets default values.
        /// </summary>
        /// <param name="readBaseFile">
        /// If true, the keywords are read from the model data file "IN_MODEL".
        /// Otherwise default values are set.
        /// </param>
        public ModuleModel(bool readBaseFile = true)
        {
            if (readBaseFile)
            {
                readKeywords();
                // Equal instants are rejected too, so a run always spans a positive period when
                // the file is valid.
                if (StartInstant >= EndInstant)
                    ModelUtils.LogErrorMessage("Start Instant must be before End Instant", ModelUtils.ErrorTypes.Critical);
                // Taken after the file has been read, so it marks the start of the run rather than
                // the start of reading.
                InitialSystemTime = DateTime.Now;
                // The clock starts at StartInstant and is moved only by UpdateCurrentTime.
                CurrentTime = StartInstant;
            }
            else
            {
                // On this path StartInstant, EndInstant and CurrentTime keep their DateTime
                // defaults and the scenario texts stay null, so the caller must set them before
                // running.
                HDFOutput = true;
                // 1 day = 86400 s between HDF writes; TimeSeriesStep is 1 hour = 3600 s and
                // TimeStep is 10 minutes = 600 s.
                HDFStep = 1 * 24 * 60 * 60;
                TimeSeriesOutput = true;
                TimeSeriesStep = 1 * 60 * 60;
                TimeStep = 1 * 10 * 60;
                UseOptimization = true;
                UseChannelEvaporation = true;
                UseEcologicalFlow = true;
                UseReservoirEvaporation = true;
                UseReservoirNaturalInflow = true;
                CalculateEnergy = true;
                UseReservoirPrecipitation = true;
                UseChannelPrecipitation = true;
            }
        }

        #endregion Constructors

        #region Methods

        private void readKeywords()
        {
            string inputFile = ModelUtils.ReadFileName("IN_MODEL", true);
            // A missing or empty model file name ends the process with exit code 0.
            if (string.IsNullOrEmpty(inputFile))
                Environment.Exit(0);
            try
            {
                ReadModelDataFile(this, inputFile);
            }
            catch (ModelException)
            {
                Console.WriteLine("Press enter to exit");
                Console.ReadLine();
                Environment.Exit(0);
            }
            catch (Exception) // Not Model Exception
            {
                Console.WriteLine("Unhandled Exception");
            }
        }

        public static void WriteModelDataFile(ModuleModel model, string dataFile)
        {
            using (var edat = new EnterData(dataFile, FileAccess.Write, true))
            {
                edat.SetData("START", model.StartInstant);
                edat.SetData("END", model.EndInstant);
                edat.SetData("DT", model.TimeStep);
                // The output step keywords are written only when their switch is on. On reading,
                // it is the presence of the keyword that turns the switch on, so the flag survives
                // a write and read round trip.
                if (model.TimeSeriesOutput)
                {
                    edat.SetData("DT_OUTPUT_TIME", model.TimeSeriesStep);
                }
                if (model.HDFOutput)
                {
                    edat.SetData("OUTPUT_TIME", model.HDFStep);
                }
                edat.SetData("OPTIMIZATION", model.UseOptimization);
                edat.SetData("CHANNEL_EVAPORATION", model.UseChannelEvaporation);
                edat.SetData("CHANNEL_PRECIPITATION", model.UseChannelPrecipitation);
                edat.SetData("RESERVOIR_EVAPORATION", model.UseReservoirEvaporation);
                edat.SetData("RESERVOIR_PRECIPITATION", model.UseReservoirPrecipitation);
                edat.SetData("ECOLOGICAL_FLOW", model.UseEcologicalFlow);
                edat.SetData("CALCULATE_ENERGY", model.CalculateEnergy);
                edat.SetData("RESERVOIR_NATURAL_INFLOW", model.UseReservoirNaturalInflow);
                edat.SetData("HIDROLOGICAL_SCENARIO", model.HidrologicalScenario);
                edat.SetData("NAME", model.ScenarioName);
                edat.SetData("DESCRIPTION", model.ScenarioDescription);

                edat.Save();
            }
        }

        /// <summary>
        /// Any exception raised while reading is reported on the console and ends the process with
        /// exit code 0.
        /// </summary>
        public static void ReadModelDataFile(ModuleModel model, string dataFile)
        {
            try
            {
                using (var edat = new EnterData(dataFile, FileAccess.Read, false))
                {
                    string val_s = "";
                    edat.GetData("NAME", ref val_s);
                    model.ScenarioName = val_s;
                    // Reset so the DESCRIPTION lookup does not start from the NAME value.
                    val_s = "";
                    edat.GetData("DESCRIPTION", ref val_s);
                    model.ScenarioDescription = val_s;

                    DateTime val_dt = new DateTime(); // Initializes DateTime parameter
                    // A missing START or END is logged as critical, but the assignment still runs
                    // with the default DateTime.
                    if (edat.GetData("START", ref val_dt) == false)                                // Check if DateTime parameter is missing
                        ModelUtils.LogMissingKeyword("START", dataFile, ModelUtils.ErrorTypes.Critical);    // Log missing keyword
                    model.StartInstant = val_dt;                                                       // Set DateTime value in model

                    val_dt = new DateTime(); // Initializes DateTime parameter
                    if (edat.GetData("END", ref val_dt) == false)                                // Check if DateTime parameter is missing
                        ModelUtils.LogMissingKeyword("END", dataFile, ModelUtils.ErrorTypes.Critical);    // Log missing keyword
                    model.EndInstant = val_dt;                                                       // Set DateTime value in model

                    // If DT is missing, the step keeps -99 after the critical log.
                    double val_d = -99;                                                                 // Initializes double parameter
                    if (edat.GetData("DT", ref val_d) == false)                                  // Check if double parameter is missing
                        ModelUtils.LogMissingKeyword("DT", dataFile, ModelUtils.ErrorTypes.Critical);       // Log missing keyword
                    model.TimeStep = val_d;                                                          // Set double value in model

                    double output = 0;
                    // When the keyword is absent, the output switch is turned off and
                    // TimeSeriesStep keeps its previous value.
                    if (edat.GetData("DT_OUTPUT_TIME", ref output))
                    {
                        model.TimeSeriesOutput = true;
                        model.TimeSeriesStep = output;
                    }
                    else model.TimeSeriesOutput = false;

                    double HDFOutput = 0;

                    if (edat.GetData("OUTPUT_TIME", ref HDFOutput))
                    {
                        model.HDFOutput = true;
                        model.HDFStep = HDFOutput;
                    }
                    else model.HDFOutput = false;

                    // Each switch is overwritten only when its keyword is present. Otherwise the
                    // model keeps its current value, which is false on a freshly constructed model
                    // and the earlier value when an existing model is passed in.
                    bool val_b = false;
                    if (edat.GetData("OPTIMIZATION", ref val_b))
                        model.UseOptimization = val_b;

                    val_b = false;
                    if (edat.GetData("CHANNEL_EVAPORATION", ref val_b))
                        model.UseChannelEvaporation = val_b;

                    val_b = false;
                    if (edat.GetData("CHANNEL_PRECIPITATION", ref val_b))
                        model.UseChannelPrecipitation = val_b;

                    val_b = false;
                    if (edat.GetData("RESERVOIR_EVAPORATION", ref val_b))
                        model.UseReservoirEvaporation = val_b;

                    val_b = false;
                    if (edat.GetData("RESERVOIR_PRECIPITATION", ref val_b))
                        model.UseReservoirPrecipitation = val_b;

                    val_b = false;
                    if (edat.GetData("ECOLOGICAL_FLOW", ref val_b))
                        model.UseEcologicalFlow = val_b;

                    val_b = false;
                    if (edat.GetData("CALCULATE_ENERGY", ref val_b))
                        model.CalculateEnergy = val_b;

                    val_b = false;
                    if (edat.GetData("RESERVOIR_NATURAL_INFLOW", ref val_b))
                        model.UseReservoirNaturalInflow = val_b;

                    // An absent keyword gives an empty string rather than null, so callers can
                    // compare it without a null check.
                    string scen = "";
                    if (edat.GetData("HIDROLOGICAL_SCENARIO", ref scen))
                    {
                        model.HidrologicalScenario = scen;
                    }
                    else
                    {
                        model.HidrologicalScenario = "";
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed to read keywords:" + e.ToString());
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Moves the clock by one TimeStep in seconds. With TimeStep = 600, 00:00:00 becomes
        /// 00:10:00, or 23:50:00 of the previous day when going backwards. DateTime.AddSeconds
        /// throws ArgumentOutOfRangeException if the result leaves the DateTime range.
        /// </summary>
        public void UpdateCurrentTime(bool backwards = false)
        {
            if (backwards)
                CurrentTime = CurrentTime.AddSeconds(-1 * TimeStep);
            else
                CurrentTime = CurrentTime.AddSeconds(TimeStep);
        }

        #endregion Methods
    }
}
