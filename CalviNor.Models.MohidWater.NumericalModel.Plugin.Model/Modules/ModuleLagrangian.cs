/*
 * Holds the settings for a set of particle releases and moves them between memory and a
 * keyword-and-block text file through EnterData. The settings are global switches and time steps,
 * a model priority list, meteo-ocean forcing properties with their source files, and release
 * origins. Each origin carries its own properties and optional oil and HNS parameter groups. The
 * constructor sets defaults, and AddNewMeteoOceanProperty builds forcing entries in code.
 * ReadFromFile rebuilds the three lists from a file and lays any keywords it finds over the
 * current scalar values, while WriteToFile emits the same data as keyword lines framed by begin
 * and end tags. Both file methods catch every exception and return its message, or an empty string
 * on success, so callers must inspect the returned string instead of expecting a throw.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using CalviNor.Utils;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    public class ModuleLagrangian
    {
        #region Attributes

        /// <summary>
        /// Release origins in file order. ReadFromFile replaces this list with a new one before
        /// filling it, and WriteToFile emits one &lt;BeginOrigin&gt; block per entry in list order.
        /// </summary>
        private IList<LagrangianOrigin> _origins;
        /// <summary>
        /// Forcing properties, each with its own list of source files, filled by
        /// AddNewMeteoOceanProperty or ReadFromFile. WriteToFile writes all of them inside one
        /// &lt;BeginMeteoOcean&gt; block, and only when the list is not empty.
        /// </summary>
        private IList<LagrangianMeteoOceanProperty> _meteoOceanProperties;
        /// <summary>
        /// Raw text lines taken verbatim from the &lt;BeginModelPriority&gt; block. Their order is
        /// the file order and is written back unchanged, one line per entry.
        /// </summary>
        private IList<string> _modelPriorityList;
        /// <summary>
        /// Particle time step, defaulting to 120. It is read and written under the DT_PARTIC
        /// keyword.
        /// </summary>
        private double _dtParticle;
        /// <summary>
        /// Written as TIME_SERIE every time the file is written, even when false; the location
        /// below is optional.
        /// </summary>
        private bool _timeSerie;
        private string _timeSeriesLocation;
        /// <summary>
        /// Defaults to the two values 0 and 3600. An OUTPUT_TIME keyword in a file replaces the
        /// whole list rather than appending to it.
        /// </summary>
        private IList<double> _outputTime;
        private bool _associateBeachProb;
        /// <summary>
        /// Default 0.7, replaced only when DEFAULT_BEACHING_PROB is present in a file read.
        /// </summary>
        private double _defaultBeachingProb;
        /// <summary>
        /// Default 5, replaced only when BEACHING_LIMIT is present in a file read.
        /// </summary>
        private double _beachingLimit;
        private bool _outputTracerInfo;
        /// <summary>
        /// Written as PARTIC_BOX only when neither null nor empty, so the default "" leaves the
        /// keyword out.
        /// </summary>
        private string _particBox;
        /// <summary>
        /// Defaults to true, unlike the other output switches below, and is always written as
        /// OUTPUT_ORIGIN_ENVELOPE.
        /// </summary>
        private bool _outputOriginEnvelope;
        private bool _computeAveragePosition;
        private bool _outputConc;
        private bool _outputMaxTracer;
        private bool _outputMassTracer;
        /// <summary>
        /// Written as COASTLINE_FILE only when not null or empty; the "" default omits the keyword.
        /// </summary>
        private string _coastlineFile;

        #endregion Attributes

        #region Properties

        /// <summary>
        /// The setter swaps the list reference itself. A null list assigned here makes WriteToFile
        /// fail at its foreach, and that failure is then returned as the message.
        /// </summary>
        public IList<LagrangianOrigin> Origins
        {
            get { return _origins; }
            set { _origins = value; }
        }

        /// <summary>
        /// A null list assigned here makes both AddNewMeteoOceanProperty and the Count check in
        /// WriteToFile throw.
        /// </summary>
        public IList<LagrangianMeteoOceanProperty> MeteoOceanProperties
        {
            get { return _meteoOceanProperties; }
            set { _meteoOceanProperties = value; }
        }

        /// <summary>
        /// WriteToFile reads Count on this list, so it must not be null when writing.
        /// </summary>
        public IList<string> ModelPriorityList
        {
            get { return _modelPriorityList; }
            set { _modelPriorityList = value; }
        }

        public double DtParticle
        {
            get { return _dtParticle; }
            set { _dtParticle = value; }
        }

        public bool TimeSerie
        {
            get { return _timeSerie; }
            set { _timeSerie = value; }
        }

        public string TimeSeriesLocation
        {
            get { return _timeSeriesLocation; }
            set { _timeSeriesLocation = value; }
        }

        /// <summary>
        /// Written through SetData as a list; the values are not checked or sorted anywhere here.
        /// </summary>
        public IList<double> OutputTime
        {
            get { return _outputTime; }
            set { _outputTime = value; }
        }

        public bool AssociateBeachProb
        {
            get { return _associateBeachProb; }
            set { _associateBeachProb = value; }
        }

        public double DefaultBeachingProb
        {
            get { return _defaultBeachingProb; }
            set { _defaultBeachingProb = value; }
        }

        public double BeachingLimit
        {
            get { return _beachingLimit; }
            set { _beachingLimit = value; }
        }

        public bool OutputTracerInfo
        {
            get { return _outputTracerInfo; }
            set { _outputTracerInfo = value; }
        }

        public string ParticBox
        {
            get { return _particBox; }
            set { _particBox = value; }
        }

        public bool OutputOriginEnvelope
        {
            get { return _outputOriginEnvelope; }
            set { _outputOriginEnvelope = value; }
        }

        public bool ComputeAveragePosition
        {
            get { return _computeAveragePosition; }
            set { _computeAveragePosition = value; }
        }

        public bool OutputConc
        {
            get { return _outputConc; }
            set { _outputConc = value; }
        }

        public bool OutputMaxTracer
        {
            get { return _outputMaxTracer; }
            set { _outputMaxTracer = value; }
        }

        public bool OutputMassTracer
        {
            get { return _outputMassTracer; }
            set { _outputMassTracer = value; }
        }

        public string CoastlineFile
        {
            get { return _coastlineFile; }
            set { _coastlineFile = value; }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Sets the values that remain in force for every keyword a later ReadFromFile does not
        /// find, because that method resets only the three lists. Example: reading a file that
        /// holds only DT_PARTIC 60 leaves DefaultBeachingProb at 0.7, BeachingLimit at 5 and
        /// OutputTime at {0, 3600}, with DtParticle becoming 60.
        /// </summary>
        public ModuleLagrangian()
        {
            // General
            TimeSerie = false;
            TimeSeriesLocation = "";
            // Two entries, 0 and 3600, are the starting output times until a file or caller
            // replaces them.
            OutputTime = new List<double>() { 0, 3600 };

            // Beaching
            AssociateBeachProb = false;
            DefaultBeachingProb = 0.7;
            BeachingLimit = 5;

            // Default particle time step, overwritten by DT_PARTIC on read.
            DtParticle = 120;

            // Box
            OutputTracerInfo = false;
            ParticBox = "";

            // The origin envelope and average position are on by default, while the concentration,
            // max tracer and mass tracer outputs stay off.
            OutputOriginEnvelope = true;
            ComputeAveragePosition = true;
            OutputConc = false;
            OutputMaxTracer = false;
            OutputMassTracer = false;

            CoastlineFile = "";

            // The lists start empty rather than null, so Add calls and the Count checks in
            // WriteToFile work on a freshly built object.
            Origins = new List<LagrangianOrigin>();
            MeteoOceanProperties = new List<LagrangianMeteoOceanProperty>();
            ModelPriorityList = new List<string>();

        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Adds one forcing property, but only when meteoOceanFiles has at least one entry; an
        /// empty list adds nothing, and a null list throws from Count(). The property name is also
        /// used as its Description. FieldName is set only when fieldName is not "", which is also
        /// the default argument, so otherwise the new property keeps its own initial FieldName.
        /// </summary>
        public void AddNewMeteoOceanProperty(string propertyName, string propertyUnits, int maskDim, IList<string> meteoOceanFiles, string fieldName = "")
        {
            if (meteoOceanFiles.Count() > 0)
            {
                LagrangianMeteoOceanProperty property = new LagrangianMeteoOceanProperty();
                property.Name = propertyName;
                property.Description = propertyName;
                property.Units = propertyUnits;
                property.MaskDim = maskDim;
                // Only a non-empty field name overrides the FieldName the new property starts
                // with.
                if (fieldName != "")
                    property.FieldName = fieldName;

                // Paths are appended to the property's MeteoOceanFiles in the order given, with no
                // check for duplicates or empty strings.
                foreach (string meteoOceanFile in meteoOceanFiles)
                {
                    property.MeteoOceanFiles.Add(meteoOceanFile);
                }

                // Appended after the existing entries, so calling again with the same name adds a
                // second property instead of replacing the first.
                MeteoOceanProperties.Add(property);
            }
        }

        /// <summary>
        /// Parses fileName into this object and returns "" on success or the message of the first
        /// exception. Only the three lists are cleared first. Scalar settings keep their current
        /// values when a keyword is missing, so reading into an object that already holds data
        /// mixes old and new values. Whatever was parsed before a failure stays in place, for
        /// example every origin that came before one with no location.
        /// </summary>
        public string ReadFromFile(string fileName)
        {
            string Message = "";

            // Fresh lists are created before the try block. Even a file that cannot be opened
            // therefore leaves all three lists empty rather than holding earlier contents.
            Origins = new List<LagrangianOrigin>();
            MeteoOceanProperties = new List<LagrangianMeteoOceanProperty>();
            ModelPriorityList = new List<string>();

            try
            {
                // The reader is opened in read mode inside a using block, so it is disposed both
                // on normal exit and when an exception leaves the block.
                using (CalviNor.Utils.EnterData file = new CalviNor.Utils.EnterData(fileName, FileAccess.Read, true))
                {
                    // These scratch variables are reused for every keyword of the matching type.
                    // Each result is copied into a property only when its GetData call returns
                    // true, so a value left over from an earlier keyword is never assigned to a
                    // property whose key is absent.
                    bool dlagrangianFB;
                    string fbfilename;
                    int maskdim;
                    double doubleValue;
                    IList<double> listValues;
                    IList<int> listCells;

                    dlagrangianFB = false;
                    fbfilename = "";
                    maskdim = 0;
                    doubleValue = 0;
                    listValues = new List<double>();
                    listCells = new List<int>();

                    // Every top-level keyword is optional. A missing one leaves the constructor
                    // default or the value the caller set before the read.
                    if (file.GetData("TIME_SERIE", ref dlagrangianFB)) TimeSerie = dlagrangianFB;
                    if (file.GetData("TIME_SERIE_LOCATION", ref fbfilename)) TimeSeriesLocation = fbfilename;
                    if (file.GetData("OUTPUT_TIME", ref listValues)) OutputTime = listValues;
                    if (file.GetData("ASSOCIATE_BEACH_PROB", ref dlagrangianFB)) AssociateBeachProb = dlagrangianFB;
                    if (file.GetData("DEFAULT_BEACHING_PROB", ref doubleValue)) DefaultBeachingProb = doubleValue;
                    if (file.GetData("BEACHING_LIMIT", ref doubleValue)) BeachingLimit = doubleValue;
                    if (file.GetData("DT_PARTIC", ref doubleValue)) DtParticle = doubleValue;
                    if (file.GetData("OUTPUT_TRACER_INFO", ref dlagrangianFB)) OutputTracerInfo = dlagrangianFB;
                    if (file.GetData("COMPUTE_AVERAGE_POSITION", ref dlagrangianFB)) ComputeAveragePosition = dlagrangianFB;
                    if (file.GetData("OUTPUT_CONC", ref dlagrangianFB)) OutputConc = dlagrangianFB;
                    if (file.GetData("OUTPUT_MAX_TRACER", ref dlagrangianFB)) OutputMaxTracer = dlagrangianFB;
                    if (file.GetData("OUTPUT_MASS_TRACER", ref dlagrangianFB)) OutputMassTracer = dlagrangianFB;
                    if (file.GetData("COASTLINE_FILE", ref fbfilename)) CoastlineFile = fbfilename;

                    //Model priority
                    if (file.ExtractBlock("<BeginModelPriority>", "<EndModelPriority>"))
                    {
                        EnterDataBlock block = file.GetReadingLimits();
                        for (int i = block.StartLine; i <= block.EndLine; i++)
                        {
                            ModelPriorityList.Add(file.GetFullLine(i));
                        }
                    }

                    //MeteoOceanProperties
                    while (file.ExtractBlock("<BeginMeteoOcean>", "<EndMeteoOcean>"))
                    {
                        while (file.ExtractBlock("<<BeginProperty>>", "<<EndProperty>>"))
                        {
                            // A new object is created for each property, so keys missing from this
                            // block keep the property type's defaults rather than values from the
                            // previous property.
                            LagrangianMeteoOceanProperty meteoOceanProperty = new LagrangianMeteoOceanProperty();
                            if (file.GetData("NAME", ref fbfilename)) meteoOceanProperty.Name = fbfilename;
                            if (file.GetData("FIELD_NAME", ref fbfilename)) meteoOceanProperty.FieldName = fbfilename;
                            if (file.GetData("DESCRIPTION", ref fbfilename)) meteoOceanProperty.Description = fbfilename;
                            if (file.GetData("UNITS", ref fbfilename)) meteoOceanProperty.Units = fbfilename;
                            if (file.GetData("MASK_DIM", ref maskdim)) meteoOceanProperty.MaskDim = maskdim;

                            // All file-list blocks within one property are concatenated into its
                            // MeteoOceanFiles, with each line in the block's reading limits
                            // becoming one entry.
                            while (file.ExtractBlock("<<<BeginMeteoOceanFiles>>>", "<<<EndMeteoOceanFiles>>>"))
                            {
                                EnterDataBlock block = file.GetReadingLimits();
                                for (int i = block.StartLine; i <= block.EndLine; i++)
                                {
                                    meteoOceanProperty.MeteoOceanFiles.Add(file.GetFullLine(i));
                                }
                            }

                            MeteoOceanProperties.Add(meteoOceanProperty);
                        }
                    }
                    //Origins
                    while (file.ExtractBlock("<BeginOrigin>", "<EndOrigin>"))
                    {
                        LagrangianOrigin lagrangianOrigin = new LagrangianOrigin();
                        if (file.GetData("ORIGIN_NAME", ref fbfilename)) lagrangianOrigin.OriginName = fbfilename;
                        if (file.GetData("OLD", ref dlagrangianFB)) lagrangianOrigin.Old = dlagrangianFB;
                        if (file.GetData("EMISSION_SPATIAL", ref fbfilename)) lagrangianOrigin.EmissionSpatial = fbfilename;
                        if (file.GetData("EMISSION_TEMPORAL", ref fbfilename)) lagrangianOrigin.EmissionTemporal = fbfilename;
                        if (file.GetData("POINT_VOLUME", ref doubleValue)) lagrangianOrigin.PointVolume = doubleValue;
                        // What NBR_PARTIC means depends on EMISSION_TEMPORAL, which is read above,
                        // so that key must stay ahead of this one. Only the exact, case-sensitive
                        // text "Instantaneous" stores the count as a total; any other value stores
                        // it as a per-time-step count. Example: EMISSION_TEMPORAL Continuous with
                        // NBR_PARTIC 10 sets NumberParticlesPerTimeStep to 10 and leaves
                        // NumberParticles untouched.
                        if (file.GetData("NBR_PARTIC", ref maskdim))
                        {
                            if (lagrangianOrigin.EmissionTemporal == "Instantaneous")
                            {
                                lagrangianOrigin.NumberParticles = maskdim;
                            }
                            else
                            {
                                lagrangianOrigin.NumberParticlesPerTimeStep = maskdim;
                            }
                        }
                        if (file.GetData("DT_EMIT", ref doubleValue)) lagrangianOrigin.DtEmit = doubleValue;
                        if (file.GetData("FLOW", ref doubleValue)) lagrangianOrigin.Flow = doubleValue;
                        if (file.GetData("FLOAT", ref dlagrangianFB)) lagrangianOrigin.Float = dlagrangianFB;
                        if (file.GetData("MOVEMENT", ref fbfilename)) lagrangianOrigin.Movement = fbfilename;
                        if (file.GetData("VARVELHX", ref doubleValue)) lagrangianOrigin.VarVelHX = doubleValue;
                        if (file.GetData("VARVELH", ref doubleValue)) lagrangianOrigin.VarVelH = doubleValue;
                        if (file.GetData("TURB_V", ref fbfilename)) lagrangianOrigin.TurbV = fbfilename;

                        // Coordinates take priority, and cells are looked up only when
                        // POSITION_COORDINATES is missing. If neither key exists, the exception
                        // thrown below ends the whole read: the catch turns it into the returned
                        // message, this origin is never added, and later origins are not read.
                        bool success = file.GetData("POSITION_COORDINATES", ref listValues);
                        if (success)
                        {
                            lagrangianOrigin.PositionCoordinates = listValues;
                        }
                        else
                        {
                            success = file.GetData("POSITION_CELLS", ref listCells);
                            if (success)
                            {
                                lagrangianOrigin.PositionCells = listCells;
                            }
                            else
                            {
                                throw new InvalidDataException("The lagrangian origin location was not defined in input file.");
                            }
                        }

                        // The keys after the location are optional and are read only once the
                        // origin has a valid position.
                        if (file.GetData("DEPTH_CELLS", ref doubleValue)) lagrangianOrigin.DepthCells = doubleValue;
                        if (file.GetData("ACCIDENT_METHOD", ref maskdim)) lagrangianOrigin.AccidentMethod = maskdim;
                        if (file.GetData("SURFACE_EMISSION", ref dlagrangianFB)) lagrangianOrigin.SurfaceEmission = dlagrangianFB;
                        if (file.GetData("DEPTH_FROM_FREE_SURFACE", ref doubleValue)) lagrangianOrigin.DepthFromFreeSurface = doubleValue;
                        if (file.GetData("MAINTAIN_DEPTH", ref dlagrangianFB)) lagrangianOrigin.MantainDepth = dlagrangianFB;
                        if (file.GetData("ADVECTION", ref dlagrangianFB)) lagrangianOrigin.Advection = dlagrangianFB;
                        if (file.GetData("WINDCOEF", ref doubleValue)) lagrangianOrigin.WindCoef = doubleValue;
                        if (file.GetData("WINDDRIFTCORRECTION", ref maskdim)) lagrangianOrigin.WindDriftCorrection = maskdim;
                        if (file.GetData("WINDDRIFTANGLE", ref doubleValue)) lagrangianOrigin.WindDriftAngle = doubleValue;
                        if (file.GetData("STOKES_DRIFT", ref dlagrangianFB)) lagrangianOrigin.StokesDrift = dlagrangianFB;
                        if (file.GetData("STOKES_DRIFT_METHOD", ref fbfilename)) lagrangianOrigin.StokesDriftMethod = fbfilename;
                        if (file.GetData("BEACHING", ref dlagrangianFB)) lagrangianOrigin.Beaching = dlagrangianFB;

                        if (file.GetData("AREA_METHOD", ref maskdim)) lagrangianOrigin.AreaMethod = maskdim;
                        if (file.GetData("BOX_NUMBER", ref maskdim)) lagrangianOrigin.BoxNumber = maskdim;
                        if (file.GetData("METHOD_BW_DROPLETS_DIAMETER", ref maskdim)) lagrangianOrigin.MethodBwDropletsDiameter = maskdim;
                        if (file.GetData("IMMERSION_RATIO", ref doubleValue)) lagrangianOrigin.ImmersionRatio = doubleValue;
                        if (file.GetData("DROWNED", ref dlagrangianFB)) lagrangianOrigin.Drowned = dlagrangianFB;

                        //LagrangianProperties
                        while (file.ExtractBlock("<<BeginProperty>>", "<<EndProperty>>"))
                        {
                            LagrangianProperty lagrangianProperty = new LagrangianProperty();

                            if (file.GetData("NAME", ref fbfilename)) lagrangianProperty.Name = fbfilename;
                            if (file.GetData("UNITS", ref fbfilename)) lagrangianProperty.Units = fbfilename;
                            if (file.GetData("CONC_VARIABLE", ref dlagrangianFB)) lagrangianProperty.ConcVariable = dlagrangianFB;
                            if (file.GetData("CONCENTRATION", ref doubleValue)) lagrangianProperty.Concentration = doubleValue;
                            if (file.GetData("AMBIENT_CONC", ref doubleValue)) lagrangianProperty.AmbientConc = doubleValue;
                            if (file.GetData("DISCHARGE_FILE", ref fbfilename)) lagrangianProperty.DischargeFile = fbfilename;
                            if (file.GetData("CONC_COLUMN", ref maskdim)) lagrangianProperty.ConcColumn = maskdim;
                            if (file.GetData("EQUAL_TO_AMBIENT", ref dlagrangianFB)) lagrangianProperty.EqualToAmbient = dlagrangianFB;
                            if (file.GetData("T90", ref dlagrangianFB)) lagrangianProperty.T90 = dlagrangianFB;
                            if (file.GetData("T90_VARIABLE", ref dlagrangianFB)) lagrangianProperty.T90Variable = dlagrangianFB;
                            if (file.GetData("T90_VAR_METHOD", ref maskdim)) lagrangianProperty.T90VariableMethod = maskdim;
                            
                            lagrangianOrigin.LagrangianProperties.Add(lagrangianProperty);
                        }

                        //Oil
                        if (lagrangianOrigin.LagrangianProperties.Any(x => x.Name == "oil") == true)
                        {
                            lagrangianOrigin.LagrangianOil = new LagrangianOil();

                            if (file.GetData("DT_OIL_INTPROCESSES", ref doubleValue)) lagrangianOrigin.LagrangianOil.DtOilIntProcesses = doubleValue;
                            if (file.GetData("DT_OUTPUT_TIME", ref doubleValue)) lagrangianOrigin.LagrangianOil.DtOutputTime = doubleValue;
                            if (file.GetData("OIL_SPREADING", ref dlagrangianFB)) lagrangianOrigin.LagrangianOil.OilSpreading = dlagrangianFB;
                            if (file.GetData("SPREADINGMETHOD", ref fbfilename)) lagrangianOrigin.LagrangianOil.SpreadingMethod = fbfilename;
                            if (file.GetData("OIL_EVAPORATION", ref dlagrangianFB)) lagrangianOrigin.LagrangianOil.OilEvaporation = dlagrangianFB;
                            if (file.GetData("EVAPORATIONMETHOD", ref fbfilename)) lagrangianOrigin.LagrangianOil.EvaporationMethod = fbfilename;
                            if (file.GetData("OIL_DISPERSION", ref dlagrangianFB)) lagrangianOrigin.LagrangianOil.OilDispersion = dlagrangianFB;
                            if (file.GetData("DISPERSIONMETHOD", ref fbfilename)) lagrangianOrigin.LagrangianOil.DispersionMethod = fbfilename;
                            if (file.GetData("DROPLETS_D50", ref doubleValue)) lagrangianOrigin.LagrangianOil.DropletsD50 = doubleValue;
                            // METHOD_BW_DROPLETS_DIAMETER is looked up again here, so a single
                            // file value is stored both on the origin and on its oil settings.
                            if (file.GetData("METHOD_BW_DROPLETS_DIAMETER", ref maskdim)) lagrangianOrigin.LagrangianOil.MethodBwDropletsDiameter = maskdim;
                            if (file.GetData("METHOD_FLOAT_VEL", ref maskdim)) lagrangianOrigin.LagrangianOil.MethodFloatVel = maskdim;
                            if (file.GetData("EMULSIFICATIONMETHOD", ref fbfilename)) lagrangianOrigin.LagrangianOil.EmulsificationMethod = fbfilename;
                            if (file.GetData("OIL_DISSOLUTION", ref dlagrangianFB)) lagrangianOrigin.LagrangianOil.OilDissolution = dlagrangianFB;
                            if (file.GetData("OIL_SEDIMENTATION", ref dlagrangianFB)) lagrangianOrigin.LagrangianOil.OilSedimentation = dlagrangianFB;
                            if (file.GetData("OILTYPE", ref fbfilename)) lagrangianOrigin.LagrangianOil.OilType = fbfilename;
                            if (file.GetData("API", ref doubleValue)) lagrangianOrigin.LagrangianOil.API = doubleValue;
                            if (file.GetData("POURPOINT", ref doubleValue)) lagrangianOrigin.LagrangianOil.PourPoint = doubleValue;
                            if (file.GetData("MAXVWATERCONTENT", ref doubleValue)) lagrangianOrigin.LagrangianOil.MaxWaterContent = doubleValue;
                            if (file.GetData("WAXCONTENT", ref doubleValue)) lagrangianOrigin.LagrangianOil.WaxContent = doubleValue;
                            if (file.GetData("RESINCONTENT", ref doubleValue)) lagrangianOrigin.LagrangianOil.ResinContent = doubleValue;
                            if (file.GetData("SATURATECONTENT", ref doubleValue)) lagrangianOrigin.LagrangianOil.SaturateContent = doubleValue;
                            if (file.GetData("ASPHALTENECONTENT", ref doubleValue)) lagrangianOrigin.LagrangianOil.AsphalteneContent = doubleValue;
                            if (file.GetData("EMULSPARAMETER", ref doubleValue)) lagrangianOrigin.LagrangianOil.EmulsParameter = doubleValue;
                            if (file.GetData("VISCREF", ref doubleValue)) lagrangianOrigin.LagrangianOil.ViscRef = doubleValue;
                            if (file.GetData("VISCCINREF", ref doubleValue)) lagrangianOrigin.LagrangianOil.ViscCinRef = doubleValue;
                            if (file.GetData("TEMPVISCREF", ref doubleValue)) lagrangianOrigin.LagrangianOil.TempViscRef = doubleValue;
                            if (file.GetData("OWINTERFACIALTENSION", ref doubleValue)) lagrangianOrigin.LagrangianOil.OWInterfacialTension = doubleValue;
                            if (file.GetData("OIL_TIMESERIE", ref fbfilename)) lagrangianOrigin.LagrangianOil.OilTimeSerie = fbfilename;
                        }

                        //HNS
                        if (lagrangianOrigin.LagrangianProperties.Any(x => x.Name == "hns") == true)
                        {
                            lagrangianOrigin.LagrangianHNS = new LagrangianHNS();

                            if (file.GetData("DT_HNS_INTPROCESSES", ref doubleValue)) lagrangianOrigin.LagrangianHNS.DtHNSIntProcesses = doubleValue;
                            if (file.GetData("HNS_SPREADING", ref dlagrangianFB)) lagrangianOrigin.LagrangianHNS.HNSSpreading = dlagrangianFB;
                            if (file.GetData("HNS_EVAPORATION", ref dlagrangianFB)) lagrangianOrigin.LagrangianHNS.HNSEvaporation = dlagrangianFB;
                            if (file.GetData("HNS_ENTRAINMENT", ref dlagrangianFB)) lagrangianOrigin.LagrangianHNS.HNSEntrainment = dlagrangianFB;
                            if (file.GetData("HNS_DISSOLUTION", ref dlagrangianFB)) lagrangianOrigin.LagrangianHNS.HNSDissolution = dlagrangianFB;
                            if (file.GetData("HNS_SEDIMENTATION", ref dlagrangianFB)) lagrangianOrigin.LagrangianHNS.HNSSedimentation = dlagrangianFB;
                            if (file.GetData("HNS_DEGRADATION", ref dlagrangianFB)) lagrangianOrigin.LagrangianHNS.HNSDegradation = dlagrangianFB;
                            if (file.GetData("ORGANIC_COMPOUND", ref dlagrangianFB)) lagrangianOrigin.LagrangianHNS.OrganicCompound = dlagrangianFB;
                            if (file.GetData("DENSITY", ref doubleValue)) lagrangianOrigin.LagrangianHNS.Density = doubleValue;
                            if (file.GetData("VISCOSITY", ref doubleValue)) lagrangianOrigin.LagrangianHNS.Viscosity = doubleValue;
                            if (file.GetData("MOLECULARWEIGHT", ref doubleValue)) lagrangianOrigin.LagrangianHNS.MolecularWeight = doubleValue;
                            if (file.GetData("VAPORPRESSURE", ref doubleValue)) lagrangianOrigin.LagrangianHNS.VaporPressure = doubleValue;
                            if (file.GetData("HNSWINTERFACIALTENSION", ref doubleValue)) lagrangianOrigin.LagrangianHNS.InterfacialTension = doubleValue;
                            if (file.GetData("WATERSOLUBILITY", ref doubleValue)) lagrangianOrigin.LagrangianHNS.WaterSolubility = doubleValue;
                            if (file.GetData("OWPARTITIONCOEF", ref doubleValue)) lagrangianOrigin.LagrangianHNS.OWPartitionCoef = doubleValue;
                            if (file.GetData("AIR_DEGRADATIONRATE", ref doubleValue)) lagrangianOrigin.LagrangianHNS.AirDegradationRate = doubleValue;
                            if (file.GetData("WATER_DEGRADATIONRATE", ref doubleValue)) lagrangianOrigin.LagrangianHNS.WaterDegradationRate = doubleValue;
                            if (file.GetData("SEDIMENT_DEGRADATIONRATE", ref doubleValue)) lagrangianOrigin.LagrangianHNS.SedimentDegradationRate = doubleValue;
                        }

                        // Added only after the location check has passed and all nested groups
                        // have been read, so an origin that fails partway is never in the list.
                        Origins.Add(lagrangianOrigin);
                    }

                }

            }
            catch (Exception exception)
            {
                // Any failure, such as a missing file, a parse error or an origin without a
                // location, becomes the return value. The lists keep whatever was added before the
                // failure.
                Message = exception.Message;
            }

            return Message;
        }

        /// <summary>
        /// Writes the whole setup to fileName in a fixed order: global keys, then the model
        /// priority block, the meteo-ocean block and one block per origin. It returns "" or the
        /// exception message. Optional strings and numbers at their not-set thresholds are left
        /// out. When an exception occurs, writing stops at that point, and earlier origins will
        /// already have gone through their own Save calls.
        /// </summary>
        public string WriteToFile(string fileName)
        {
            string Message = "";

            try
            {
                // Opened in write mode inside a using block, so the writer is disposed even when
                // an origin without a location throws below.
                using (CalviNor.Utils.EnterData file = new CalviNor.Utils.EnterData(fileName, FileAccess.Write, true))
                {
                    file.SetData("TIME_SERIE", TimeSerie);
                    // A null or empty TimeSeriesLocation omits the key, while TIME_SERIE and
                    // OUTPUT_TIME are always written.
                    if (!string.IsNullOrEmpty(TimeSeriesLocation)) file.SetData("TIME_SERIE_LOCATION", TimeSeriesLocation);
                    file.SetData("OUTPUT_TIME", OutputTime);
                    file.Save();

                    file.SetData("ASSOCIATE_BEACH_PROB", AssociateBeachProb);
                    file.SetData("DEFAULT_BEACHING_PROB", DefaultBeachingProb);
                    file.SetData("BEACHING_LIMIT", BeachingLimit);
                    file.SetData("DT_PARTIC", DtParticle);

                    file.SetData("OUTPUT_TRACER_INFO", OutputTracerInfo);
                    // The box name goes out only when set; OUTPUT_TRACER_INFO above is written
                    // either way.
                    if (!string.IsNullOrEmpty(ParticBox)) file.SetData("PARTIC_BOX", ParticBox);

                    file.SetData("OUTPUT_ORIGIN_ENVELOPE", OutputOriginEnvelope);
                    file.SetData("COMPUTE_AVERAGE_POSITION", ComputeAveragePosition);
                    file.SetData("OUTPUT_CONC", OutputConc);
                    file.SetData("OUTPUT_MAX_TRACER", OutputMaxTracer);
                    file.SetData("OUTPUT_MASS_TRACER", OutputMassTracer);

                    if (!string.IsNullOrEmpty(CoastlineFile)) file.SetData("COASTLINE_FILE", CoastlineFile);

                    //Model priority
                    if (ModelPriorityList.Count > 0)
                    {
                        file.WriteLine("");
                        file.WriteLine("<BeginModelPriority>");
                        foreach (string s in ModelPriorityList)
                        {
                            file.WriteLine(s);
                        }
                        file.WriteLine("<EndModelPriority>");
                        file.Save();
                    }

                    //MeteoOceanProperties
                    if (MeteoOceanProperties.Count > 0)
                    {
                        file.WriteLine("");
                        file.WriteLine("<BeginMeteoOcean>");
                        foreach (LagrangianMeteoOceanProperty meteoOceanProperty in MeteoOceanProperties)
                        {
                            file.WriteLine("");
                            file.WriteLine("<<BeginProperty>>");

                            file.SetData("NAME", meteoOceanProperty.Name);
                            // FIELD_NAME is left out only when it equals "". A null FieldName is
                            // not equal to "" and is passed on to SetData.
                            if (meteoOceanProperty.FieldName != "") file.SetData("FIELD_NAME", meteoOceanProperty.FieldName);
                            file.SetData("DESCRIPTION", meteoOceanProperty.Description);
                            file.SetData("UNITS", meteoOceanProperty.Units);
                            file.SetData("MASK_DIM", meteoOceanProperty.MaskDim);

                            file.WriteLine("");
                            // File paths are written one per line between the triple-bracket tags,
                            // the layout the reader collects line by line into MeteoOceanFiles.
                            file.WriteLine("<<<BeginMeteoOceanFiles>>>");
                            foreach (string value in meteoOceanProperty.MeteoOceanFiles)
                            {
                                file.WriteLine(value);
                            }
                            file.WriteLine("<<<EndMeteoOceanFiles>>>");

                            file.WriteLine("<<EndProperty>>");
                        }
                        file.WriteLine("<EndMeteoOcean>");
                        file.Save();
                    }

                    //Origins
                    foreach (LagrangianOrigin lagrangianOrigin in Origins)
                    {
                        file.WriteLine("");
                        file.WriteLine("<BeginOrigin>");

                        file.SetData("ORIGIN_NAME", lagrangianOrigin.OriginName);
                        file.SetData("OLD", lagrangianOrigin.Old);

                        file.SetData("EMISSION_SPATIAL", lagrangianOrigin.EmissionSpatial);
                        file.SetData("EMISSION_TEMPORAL", lagrangianOrigin.EmissionTemporal);

                        file.SetData("FLOAT", lagrangianOrigin.Float);

                        file.SetData("MOVEMENT", lagrangianOrigin.Movement);
                        file.SetData("VARVELHX", lagrangianOrigin.VarVelHX);
                        file.SetData("VARVELH", lagrangianOrigin.VarVelH);

                        file.SetData("TURB_V", lagrangianOrigin.TurbV);

                        // A location counts as set when both of its first two entries are above
                        // -999, and coordinates win over cells. Example: coordinates {-999, 40}
                        // fail the test, so cells {12, 7} are written as POSITION_CELLS. If both
                        // fail, the throw ends writing partway through this origin.
                        // PositionCoordinates must hold at least two entries, and PositionCells
                        // must as well whenever the coordinates fail.
                        if (lagrangianOrigin.PositionCoordinates[0] > -999 && lagrangianOrigin.PositionCoordinates[1] > -999)
                        {
                            file.SetData("POSITION_COORDINATES", lagrangianOrigin.PositionCoordinates);
                        }
                        else if (lagrangianOrigin.PositionCells[0] > -999 && lagrangianOrigin.PositionCells[1] > -999)
                        {
                            file.SetData("POSITION_CELLS", lagrangianOrigin.PositionCells);
                        }
                        else
                        {
                            throw new InvalidDataException("The lagrangian origin location was not defined.");
                        }

                        file.SetData("DEPTH_CELLS", lagrangianOrigin.DepthCells);

                        // Emission details follow EmissionTemporal. "Instantaneous" writes
                        // POINT_VOLUME, plus NumberParticles when it is zero or more. "Continuous"
                        // writes DT_EMIT, FLOW and NumberParticlesPerTimeStep when it is above
                        // zero. Any other value writes none of these keys. Both cases use
                        // NBR_PARTIC, which matches the routing in ReadFromFile.
                        if (lagrangianOrigin.EmissionTemporal == "Instantaneous")
                        {
                            file.SetData("POINT_VOLUME", lagrangianOrigin.PointVolume);
                            if (lagrangianOrigin.NumberParticles >= 0)
                            {
                                file.SetData("NBR_PARTIC", lagrangianOrigin.NumberParticles);
                            }
                        }

                        if (lagrangianOrigin.EmissionTemporal == "Continuous")
                        {
                            file.SetData("DT_EMIT", lagrangianOrigin.DtEmit);
                            file.SetData("FLOW", lagrangianOrigin.Flow);
                            if (lagrangianOrigin.NumberParticlesPerTimeStep > 0)
                            {
                                file.SetData("NBR_PARTIC", lagrangianOrigin.NumberParticlesPerTimeStep);
                            }
                        }

                        // A value at or below -99 counts as not set and omits TVOL200; VOLFAC
                        // below follows the same rule.
                        if (lagrangianOrigin.TVol200 > -99)
                        {
                            file.SetData("TVOL200", lagrangianOrigin.TVol200);
                        }

                        // Both null and empty strings skip VOLUME_INCREASE.
                        if (lagrangianOrigin.VolumeIncrease != null && lagrangianOrigin.VolumeIncrease != String.Empty)
                        {
                            file.SetData("VOLUME_INCREASE", lagrangianOrigin.VolumeIncrease);
                        }

                        if (lagrangianOrigin.VolFac > -99)
                        {
                            file.SetData("VOLFAC", lagrangianOrigin.VolFac);
                        }

                        // The remaining movement, wind, drift and beaching keys are always
                        // written, whatever their values.
                        file.SetData("ACCIDENT_METHOD", lagrangianOrigin.AccidentMethod);
                        file.SetData("SURFACE_EMISSION", lagrangianOrigin.SurfaceEmission);
                        file.SetData("DEPTH_FROM_FREE_SURFACE", lagrangianOrigin.DepthFromFreeSurface);

                        file.SetData("MAINTAIN_DEPTH", lagrangianOrigin.MantainDepth);
                        file.SetData("ADVECTION", lagrangianOrigin.Advection);

                        file.SetData("WINDCOEF", lagrangianOrigin.WindCoef);
                        file.SetData("WINDDRIFTCORRECTION", lagrangianOrigin.WindDriftCorrection);
                        file.SetData("WINDDRIFTANGLE", lagrangianOrigin.WindDriftAngle);

                        file.SetData("STOKES_DRIFT", lagrangianOrigin.StokesDrift);
                        file.SetData("STOKES_DRIFT_METHOD", lagrangianOrigin.StokesDriftMethod);

                        file.SetData("BEACHING", lagrangianOrigin.Beaching);
                        file.SetData("AREA_METHOD", lagrangianOrigin.AreaMethod);
                        file.SetData("BOX_NUMBER", lagrangianOrigin.BoxNumber);
                        
                        // The origin-level METHOD_BW_DROPLETS_DIAMETER is written only for origins
                        // with HNS settings; the oil block writes its own copy.
                        if(lagrangianOrigin.LagrangianHNS != null)
                            file.SetData("METHOD_BW_DROPLETS_DIAMETER", lagrangianOrigin.MethodBwDropletsDiameter);

                        // The exact, case-sensitive property names "floating object" and "human
                        // body" decide whether IMMERSION_RATIO and DROWNED are written.
                        if (lagrangianOrigin.LagrangianProperties.Any(x => x.Name == "floating object") == true)
                            file.SetData("IMMERSION_RATIO", lagrangianOrigin.ImmersionRatio);

                        if (lagrangianOrigin.LagrangianProperties.Any(x => x.Name == "human body") == true)
                            file.SetData("DROWNED", lagrangianOrigin.Drowned);
                        
                        // Each property becomes one <<BeginProperty>> block, the same tag
                        // ReadFromFile loops over inside an origin.
                        if (lagrangianOrigin.LagrangianProperties.Count > 0)
                        {
                            foreach (LagrangianProperty lagrangianProperty in lagrangianOrigin.LagrangianProperties)
                            {
                                file.WriteLine("");
                                file.WriteLine("<<BeginProperty>>");

                                file.SetData("NAME", lagrangianProperty.Name);
                                file.SetData("UNITS", lagrangianProperty.Units);

                                // ConcVariable chooses between writing DISCHARGE_FILE with
                                // CONC_COLUMN and writing a single CONCENTRATION value; only one
                                // of the two forms is written.
                                if (lagrangianProperty.ConcVariable)
                                {
                                    file.SetData("DISCHARGE_FILE", lagrangianProperty.DischargeFile);
                                    file.SetData("CONC_COLUMN", lagrangianProperty.ConcColumn);
                                }

                                else
                                {
                                    file.SetData("CONCENTRATION", lagrangianProperty.Concentration);
                                }

                                file.SetData("EQUAL_TO_AMBIENT", lagrangianProperty.EqualToAmbient);
                                // A negative AmbientConc counts as not set, while zero is still
                                // written.
                                if (lagrangianProperty.AmbientConc >=0)
                                    file.SetData("AMBIENT_CONC", lagrangianProperty.AmbientConc);
                                
                                // When T90 is false, none of the three T90 keys is written, so a
                                // later read leaves those settings at their defaults.
                                if (lagrangianProperty.T90)
                                {
                                    file.SetData("T90", lagrangianProperty.T90);
                                    file.SetData("T90_VARIABLE", lagrangianProperty.T90Variable);
                                    file.SetData("T90_VAR_METHOD", lagrangianProperty.T90VariableMethod);
                                }

                                file.WriteLine("<<EndProperty>>");
                            }
                        }

                        //Oil
                        if (lagrangianOrigin.LagrangianOil != null)
                        {
                            file.WriteLine("");
                            file.WriteLine("<<BeginOil>>");

                            file.SetData("DT_OIL_INTPROCESSES", lagrangianOrigin.LagrangianOil.DtOilIntProcesses);
                            file.SetData("DT_OUTPUT_TIME", lagrangianOrigin.LagrangianOil.DtOutputTime);
                            file.SetData("OIL_SPREADING", lagrangianOrigin.LagrangianOil.OilSpreading);
                            file.SetData("SPREADINGMETHOD", lagrangianOrigin.LagrangianOil.SpreadingMethod);
                            file.SetData("OIL_EVAPORATION", lagrangianOrigin.LagrangianOil.OilEvaporation);
                            file.SetData("EVAPORATIONMETHOD", lagrangianOrigin.LagrangianOil.EvaporationMethod);
                            file.SetData("OIL_DISPERSION", lagrangianOrigin.LagrangianOil.OilDispersion);
                            file.SetData("DISPERSIONMETHOD", lagrangianOrigin.LagrangianOil.DispersionMethod);

                            file.SetData("DROPLETS_D50", lagrangianOrigin.LagrangianOil.DropletsD50);
                            // This is the oil group's own droplet-method value, separate from the
                            // origin-level one written for HNS origins.
                            file.SetData("METHOD_BW_DROPLETS_DIAMETER", lagrangianOrigin.LagrangianOil.MethodBwDropletsDiameter);
                            file.SetData("METHOD_FLOAT_VEL", lagrangianOrigin.LagrangianOil.MethodFloatVel);

                            file.SetData("OIL_EMULSIFICATION", lagrangianOrigin.LagrangianOil.OilEmulsification);
                            file.SetData("EMULSIFICATIONMETHOD", lagrangianOrigin.LagrangianOil.EmulsificationMethod);
                            file.SetData("OIL_DISSOLUTION", lagrangianOrigin.LagrangianOil.OilDissolution);
                            file.SetData("OIL_SEDIMENTATION", lagrangianOrigin.LagrangianOil.OilSedimentation);

                            file.SetData("OILTYPE", lagrangianOrigin.LagrangianOil.OilType);
                            file.SetData("API", lagrangianOrigin.LagrangianOil.API);
                            file.SetData("POURPOINT", lagrangianOrigin.LagrangianOil.PourPoint);
                            file.SetData("MAXVWATERCONTENT", lagrangianOrigin.LagrangianOil.MaxWaterContent);

                            file.SetData("WAXCONTENT", lagrangianOrigin.LagrangianOil.WaxContent);
                            file.SetData("RESINCONTENT", lagrangianOrigin.LagrangianOil.ResinContent);
                            file.SetData("SATURATECONTENT", lagrangianOrigin.LagrangianOil.SaturateContent);
                            file.SetData("ASPHALTENECONTENT", lagrangianOrigin.LagrangianOil.AsphalteneContent);

                            file.SetData("EMULSPARAMETER", lagrangianOrigin.LagrangianOil.EmulsParameter);
                            file.SetData("VISCREF", lagrangianOrigin.LagrangianOil.ViscRef);
                            file.SetData("VISCCINREF", lagrangianOrigin.LagrangianOil.ViscCinRef);

                            file.SetData("TEMPVISCREF", lagrangianOrigin.LagrangianOil.TempViscRef);
                            file.SetData("OWINTERFACIALTENSION", lagrangianOrigin.LagrangianOil.OWInterfacialTension);
                            file.SetData("OIL_TIMESERIE", lagrangianOrigin.LagrangianOil.OilTimeSerie);

                            file.WriteLine("<<EndOil>>");
                            file.WriteLine("");
                        }

                        //HNS
                        if (lagrangianOrigin.LagrangianHNS != null)
                        {
                            file.WriteLine("");
                            file.WriteLine("<<BeginHNS>>");

                            file.SetData("DT_HNS_INTPROCESSES", lagrangianOrigin.LagrangianHNS.DtHNSIntProcesses);
                            file.SetData("HNS_SPREADING", lagrangianOrigin.LagrangianHNS.HNSSpreading);
                            file.SetData("HNS_EVAPORATION", lagrangianOrigin.LagrangianHNS.HNSEvaporation);
                            file.SetData("HNS_ENTRAINMENT", lagrangianOrigin.LagrangianHNS.HNSEntrainment);
                            file.SetData("HNS_DISSOLUTION", lagrangianOrigin.LagrangianHNS.HNSDissolution);
                            file.SetData("HNS_VOLATILIZATION", lagrangianOrigin.LagrangianHNS.HNSVolatilization);
                            file.SetData("HNS_SEDIMENTATION", lagrangianOrigin.LagrangianHNS.HNSSedimentation);
                            file.SetData("HNS_DEGRADATION", lagrangianOrigin.LagrangianHNS.HNSDegradation);

                            file.SetData("ORGANIC_COMPOUND", lagrangianOrigin.LagrangianHNS.OrganicCompound);
                            file.SetData("DENSITY", lagrangianOrigin.LagrangianHNS.Density);
                            file.SetData("VISCOSITY", lagrangianOrigin.LagrangianHNS.Viscosity);
                            file.SetData("MOLECULARWEIGHT", lagrangianOrigin.LagrangianHNS.MolecularWeight);
                            file.SetData("VAPORPRESSURE", lagrangianOrigin.LagrangianHNS.VaporPressure);
                            file.SetData("HNSWINTERFACIALTENSION", lagrangianOrigin.LagrangianHNS.InterfacialTension);
                            file.SetData("WATERSOLUBILITY", lagrangianOrigin.LagrangianHNS.WaterSolubility);
                            file.SetData("OWPARTITIONCOEF", lagrangianOrigin.LagrangianHNS.OWPartitionCoef);
                            file.SetData("AIR_DEGRADATIONRATE", lagrangianOrigin.LagrangianHNS.AirDegradationRate);
                            file.SetData("WATER_DEGRADATIONRATE", lagrangianOrigin.LagrangianHNS.WaterDegradationRate);
                            file.SetData("SEDIMENT_DEGRADATIONRATE", lagrangianOrigin.LagrangianHNS.SedimentDegradationRate);

                            file.WriteLine("<<EndHNS>>");
                            file.WriteLine("");
                        }

                        // Each origin is closed and saved before the next one begins, so a failure
                        // in a later origin does not undo the earlier ones.
                        file.WriteLine("<EndOrigin>");
                        file.Save();
                    }
                }

            }
            catch (Exception exception)
            {
                // Any exception here becomes the returned message, including the missing-location
                // one. Origins before the failing one are already written, and later ones are not.
                Message = exception.Message;
            }

            return Message;
        }

        #endregion Public Methods
    }
}
