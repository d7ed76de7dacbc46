/*
 * Holds the settings for the coastal risk calculation as one XML-serializable object: schedule,
 * model paths, correction-factor tables, accident frequency constants and map styling.
 * CurrentConfiguration loads a single shared instance from a file in the application configuration
 * folder the first time it is read. If that load throws, it falls back to the values that
 * ConfigurationInitialize sets. Serialize and Deserialize do the XML round trip with XmlSerializer
 * over the public read/write properties. Save and SaveAs write an instance back, and Clone copies
 * one through the same serializer. The attributes on each property control how a property grid
 * groups, labels and edits it. Browsable(false) hides a property from the grid but does not keep
 * it out of the XML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms.Design;
using System.Xml.Serialization;
using CalviNor.CoastalRisk.Domain;
using CalviNor.Generic.Interfaces;
using CalviNor.Utils;

namespace CalviNor.CoastalRisk.Business
{
    /// <summary>
    /// A plain settings holder. The constructor leaves every field at its type default. A usable
    /// instance therefore comes either from ConfigurationInitialize or from Deserialize, and
    /// Deserialize sets only the properties whose elements appear in the XML.
    /// </summary>
    [Serializable]
    public class Configuration : ICloneable
    {
        #region Static members
        /// <summary>
        /// Cached shared instance behind CurrentConfiguration. It stays null until the first read
        /// either deserializes the file or builds defaults. After that it is never cleared or
        /// reloaded, so later changes to the file on disk do not reach this instance while the
        /// process runs.
        /// </summary>
        static Configuration _config = null;

        /// <summary>
        /// Path that CurrentConfiguration and Save both use: the fixed name CoastalRisk.config
        /// inside ConfigurationBase.ApplicationConfigurationFolder. It is recomputed on every read
        /// and not cached, so it follows whatever that folder property returns at the time.
        /// </summary>
        [XmlElement(IsNullable = true)]
        
        public static String DefaultConfigFile
        {
            get { return Path.Combine(ConfigurationBase.ApplicationConfigurationFolder, "CoastalRisk.config"); }
        }

        /// <summary>
        /// Lazy loader for the shared configuration. Any exception from Deserialize falls back to
        /// ConfigurationInitialize defaults. That covers a missing file, an unreadable file, or XML
        /// that does not match this type. The defaults are saved only where no file exists, so a
        /// file that fails to parse is kept.
        /// </summary>
        public static Configuration CurrentConfiguration
        {
            get
            {
                // The try covers the first load. Once _config is set, the body only returns the
                // cached object, so nothing in it can throw again.
                try
                {
                    // Deserialize runs only while the cache is empty. If it throws, the assignment
                    // never happens and control moves to the catch. A parsed object is therefore
                    // cached only after it has been read completely.
                    if (_config == null) _config = Deserialize(DefaultConfigFile);
                    return _config;
                }
                catch (Exception) {
                    // The empty constructor leaves every field at its type default, so
                    // ConfigurationInitialize must run next. Without it the shared instance would
                    // hand out null tables and zero factors.
                    _config = new Configuration();
                    _config.ConfigurationInitialize();
                    // The defaults are written only when no file exists yet. If Save throws, the
                    // exception reaches the caller, but _config already holds the defaults. Later
                    // calls return those defaults without trying the file again.
                    if (!File.Exists(DefaultConfigFile))
                        _config.Save();
                    // Returns the defaults object. Because _config is now non-null, every later
                    // read goes straight to the cached defaults.
                    return _config;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Backing fields for the instance properties below. They are private, so XmlSerializer
        /// reaches them only through the public getters and setters. A field with no public
        /// property is neither written to nor read from the file.
        /// </summary>
        private String _riskCalculationCronExpression;
        /// <summary>
        /// Half-width of the vessel position search window in minutes. ConfigurationInitialize sets
        /// it to 30.
        /// </summary>
        private double _vesselBackWindowMinutes;
        private String _pathToShapeFileShallowWaterFile;
        private bool _determineRiskUsingLagrangian;
        private string _modelDomainNameForMeteorological;
        private string _modelDomainNameForHydrodynamic;
        private string _modelDomainNameForWaves;
        private string _workingModelRootDirectory;
        private string _modelRootDirectory;
        private string _mohidExecutableFileName;
        private string _modelGridDataFileName;
        private string _pathToFileMM5;
        private string _pathToFileMohid;
        private string _pathToFileWW3;
        private string _pathToFileKml;
        private double _lagrangianRunTimeInHours;
        private double _minWaterDepth;
        private double _lUnitValue;
        private bool _useCustomStorageDirectory;
        private string _customStorageDirectory;
        private bool _saveBackupResultFiles;
        private bool _saveBackupInputFiles;
        /// <summary>
        /// Range tables of RelationKeyFromTo rows. Each stays null until ConfigurationInitialize or
        /// Deserialize assigns a list.
        /// </summary>
        private List<RelationKeyFromTo> _correctionFactorCurrentVelocityFactorTableRelation;
        private List<RelationKeyFromTo> _correctionFactorWindVelocityTableRelation;
        private List<RelationKeyFromTo> _correctionFactorVisibilityForCollisionShipToShipTableRelation;
        private List<RelationKeyFromTo> _correctionFactorVisibilityForFounderingTableRelation;
        private List<RelationKeyFromTo> _correctionFactorWavesHeightForFounderingTableRelation;
        private List<RelationKeyFromTo> _correctionFactorWavesHeightForGroundingDuringNavigationTableRelation;
        private List<RelationKeyFromTo> _correctionFactorWavesHeightForDriftGroundingTableRelation;
        private List<RelationKeyFromTo> _correctionFactorCoastProximityTableRelation;
        private double _shallowWaterCorrectionFactorForTankerCollisionShipToShip;
        private double _shallowWaterCorrectionFactorForTankerPortCollision;
        private double _shallowWaterCorrectionFactorForTankerGrounding;
        private double _shallowWaterCorrectionFactorForCargoCollisionShipToShip;
        private double _shallowWaterCorrectionFactorForCargoPortCollision;
        private double _shallowWaterCorrectionFactorForCargoGrounding;
        private double _shallowWaterCorrectionFactorForFishingCollisionShipToShip;
        private double _shallowWaterCorrectionFactorForFishingPortCollision;
        private double _shallowWaterFactorForFishingGrounding;
        private double _deepWaterCorrectionFactorForTankerCollisionShipToShip;
        private double _deepWaterCorrectionFactorForTankerFoundering;
        private double _deepWaterCorrectionFactorForTankerGroundingDuringNavigation;
        private double _deepWaterCorrectionFactorForTankerDriftGrounding;
        private double _deepWaterCorrectionFactorForCargoCollisionShipToShip;
        private double _deepWaterCorrectionFactorForCargoFoundering;
        private double _deepWaterCorrectionFactorForCargoGroundingDuringNavigation;
        private double _deepWaterCorrectionFactorForCargoDriftGrounding;
        private double _shallowWaterAccidentFrequencyConstantFactorForCollisionShipToShip;
        private double _shallowWaterAccidentFrequencyConstantFactorForPortCollision;
        private double _shallowWaterAccidentFrequencyConstantFactorForGrounding;
        private double _deepWaterAccidentFrequencyConstantFactorForCollisionShipToShip;
        private double _deepWaterAccidentFrequencyConstantFactorForGroundingDuringNavigation;
        private double _deepWaterAccidentFrequencyConstantFactorForDriftGrounding;
        private double _deepWaterAccidentFrequencyConstantFactorForFoundering;
        private double _percentile;
        private double _correctionFactorSpillSiteForFishing;
        private double _correctionFactorSpillSiteForTanker;
        private double _correctionFactorSpillSiteForCargo;
        private double _minVesselGeoLocationRisk;
        /// <summary>
        /// Brush sizes for drawing. ConfigurationInitialize does not assign these two fields, so
        /// they stay 0 unless the XML file supplies values.
        /// </summary>
        private float _brushSizeNormal;
        private float _brushSizeHighlighted;
        private List<RelationKeyFromTo> _riskSpillAccidentsShipRepresentationScaleTableRelation;
        /// <summary>
        /// Integer bounds and overflow flags for the two gradient layer styles, one set for
        /// non-modelled risk and one for modelled risk. ConfigurationInitialize gives both sets the
        /// same values.
        /// </summary>
        private int _scaleForNonModelledRiskGradientLayerStyleMinValue;
        private int _scaleForNonModelledRiskGradientLayerStyleMaxValue;
        private bool _scaleForNonModelledRiskGradientLayerStyleShowBellowMinValue;
        private bool _scaleForNonModelledRiskGradientLayerStyleShowAboveMaxValue;
        private int _scaleForModelledRiskGradientLayerStyleMinValue;
        private int _scaleForModelledRiskGradientLayerStyleMaxValue;
        private bool _scaleForModelledRiskGradientLayerStyleShowBellowMinValue;
        private bool _scaleForModelledRiskGradientLayerStyleShowAboveMaxValue;

        /// <summary>
        /// Hidden from the property grid, so only the XML file or code can change it. XmlSerializer
        /// still saves and loads it. The default is a six-field expression set in
        /// ConfigurationInitialize.
        /// </summary>
        [Browsable(false)]
        public String RiskCalculationCronExpression
        {
            get { return this._riskCalculationCronExpression; }
            set { this._riskCalculationCronExpression = value; }
        }

        /// <summary>
        /// Per its Description, the search covers [instant - value, instant + value], so the
        /// default of 30 gives a 60-minute span. Nothing here checks the range, so a negative or
        /// zero value is stored as given.
        /// </summary>
        [DisplayName("Vessel Window")]
        [Description("Defining the period of the vessel window [minutes]. Vessels position search: [instant-minutes, instant+minutes].\nDefault value = 30.")]
        [Category("Risk Calculation")]
        public double VesselBackWindowMinutes
        {
            get { return this._vesselBackWindowMinutes; }
            set { this._vesselBackWindowMinutes = value; }
        }

        /// <summary>
        /// OfdParams supplies the file filter and dialog title to PathEditor, which the Editor
        /// attribute attaches as this string's editor in the grid. The default points into the
        /// Storage folder under ConfigurationBase.ApplicationDataFolder.
        /// </summary>
        [PathEditor.OfdParams("SHP File (*.shp)|*.shp", "Select the shape file")]
        [Editor(typeof(PathEditor), typeof(UITypeEditor))]
        [DisplayName("Path to file: Shallow Water")]
        [Description("Path to Shapefile with shallow water section (Example: 3 miles zone)")]
        [Category("Geo Locations")]
        public String PathToShapeFileShallowWaterFile
        {
            get { return this._pathToShapeFileShallowWaterFile; }
            set { this._pathToShapeFileShallowWaterFile = value; }
        }

        /// <summary>
        /// Defaults to true in ConfigurationInitialize. A file that omits this element leaves it
        /// false, because the constructor sets nothing.
        /// </summary>
        [DisplayName("Use Lagrangian:")]
        [Description("Determine the Risk using the Lagrangian model?\nTRUE = Yes.\nFALSE = No.")]
        [Category("Model")]
        public bool DetermineRiskUsingLagrangian
        {
            get { return this._determineRiskUsingLagrangian; }
            set { this._determineRiskUsingLagrangian = value; }
        }

        /// <summary>
        /// The three model domain names are free text with defaults MM5, MOHID and WW3. No check
        /// ties them to the HDF5 path properties below.
        /// </summary>
        [DisplayName("Model Name: Meteorological")]
        [Description("Name for the model domain Meteorological name.\n(Default: MM5)")]
        [Category("Model")]
        public string ModelDomainNameForMeteorological
        {
            get { return this._modelDomainNameForMeteorological; }
            set { this._modelDomainNameForMeteorological = value; }
        }

        [DisplayName("Model Name: Hydrodynamic")]
        [Description("Name for the model domain Hydrodynamic name.\n(Default: MOHID)")]
        [Category("Model")]
        public string ModelDomainNameForHydrodynamic
        {
            get { return this._modelDomainNameForHydrodynamic; }
            set { this._modelDomainNameForHydrodynamic = value; }
        }

        [DisplayName("Model Name: Waves")]
        [Description("Name for the model domain Waves name.\n(Default: WW3)")]
        [Category("Model")]
        public string ModelDomainNameForWaves
        {
            get { return this._modelDomainNameForWaves; }
            set { this._modelDomainNameForWaves = value; }
        }

        /// <summary>
        /// Hidden from the grid. ConfigurationInitialize copies ModelRootDirectory into it once.
        /// After that it is a separate string, and changing ModelRootDirectory in the grid does not
        /// update it.
        /// </summary>
        [Browsable(false)]
        public string WorkingModelRootDirectory
        {
            get { return this._workingModelRootDirectory; }
            set { this._workingModelRootDirectory = value; }
        }

        /// <summary>
        /// FolderNameEditor from System.Windows.Forms.Design gives the grid a folder browser for
        /// this string. The value itself is not checked for existence here.
        /// </summary>
        [DisplayName("Model Root Directory")]
        [Description("Directory where the lagrangian model is located.")]
        [Editor(typeof(FolderNameEditor), typeof(UITypeEditor))]
        [Category("Model")]
        public string ModelRootDirectory
        {
            get { return this._modelRootDirectory; }
            set { this._modelRootDirectory = value; }
        }

        /// <summary>
        /// The default is a relative path. Nothing in this class combines it with
        /// ModelRootDirectory or any other folder.
        /// </summary>
        [DisplayName("Model Executable File")]
        [Description("Executable file for MOHID model.")]
        [PathEditor.OfdParams("Executable File (*.exe)|*.exe", "Select the executable file for mohid.")]
        [Editor(typeof(PathEditor), typeof(UITypeEditor))]
        [Category("Model")]
        public string MohidExecutableFileName
        {
            get { return this._mohidExecutableFileName; }
            set { this._mohidExecutableFileName = value; }
        }

        /// <summary>
        /// Also stored as a relative path by default. The filter offers .dat, .xyz and all files,
        /// so the grid does not limit the extension.
        /// </summary>
        [DisplayName("Model Grid File")]
        [Description("Path to the file whiach contains the bathymetry.")]
        [PathEditor.OfdParams("Data file (*.dat)|*.dat|XYZ file (*.xyz)|*.xyz|All Files|*.*","Select the bathymetry file")]
        [Editor(typeof(PathEditor), typeof(UITypeEditor))]
        [Category("Model")]
        public string ModelGridDataFileName
        {
            get { return this._modelGridDataFileName; }
            set { this._modelGridDataFileName = value; }
        }

        /// <summary>
        /// The three HDF5 input paths default to empty strings, not null. A file that omits one of
        /// them leaves it null, because the constructor sets nothing.
        /// </summary>
        [DisplayName("Path to file: Meteorological")]
        [Description("Path to HDF5 file for meteorological model.\n(Default: MM5)")]
        [PathEditor.OfdParams("HDF File (*.hdf5)|*.hdf5", "Select the HDF file for Meteorological")]
        [Editor(typeof(PathEditor), typeof(UITypeEditor))]
        [Category("Model")]
        public string PathToFileMM5
        {
            get { return this._pathToFileMM5; }
            set { this._pathToFileMM5 = value; }
        }

        [DisplayName("Path to file: Hydrodynamic")]
        [Description("Path to HDF5 file for hydrodynamic model.\n(Default: Mohid - PCOMS [file: Hydrodynamic_Surface.hdf5])")]
        [PathEditor.OfdParams("HDF File (*.hdf5)|*.hdf5", "Select the HDF file for Hydrodynamic")]
        [Editor(typeof(PathEditor), typeof(UITypeEditor))]
        [Category("Model")]
        public string PathToFileMohid
        {
            get { return this._pathToFileMohid; }
            set { this._pathToFileMohid = value; }
        }

        [DisplayName("Path to file: Waves")]
        [Description("Path to HDF5 file for waves model.\n(Default: WW3)")]
        [PathEditor.OfdParams("HDF File (*.hdf5)|*.hdf5", "Select the HDF file for Waves")]
        [Editor(typeof(PathEditor), typeof(UITypeEditor))]
        [Category("Model")]
        public string PathToFileWW3
        {
            get { return this._pathToFileWW3; }
            set { this._pathToFileWW3 = value; }
        }

        /// <summary>
        /// The default is a KML file in the Storage folder under
        /// ConfigurationBase.ApplicationDataFolder.
        /// </summary>
        [DisplayName("Path to file: KML")]
        [Description("Path to KML file with geolocation areas and vulnerability indexes (ex: Environmental, Ecological,...)")]
        [PathEditor.OfdParams("KML File (*.kml)|*.kml", "Select the Geolocation file")]
        [Editor(typeof(PathEditor), typeof(UITypeEditor))]
        [Category("Geo Locations")]
        public String PathToFileKml
        {
            get { return this._pathToFileKml; }
            set { this._pathToFileKml = value; }
        }

        /// <summary>
        /// Simulation length in hours, 24 by default. Stored as a double, so fractional hours are
        /// kept.
        /// </summary>
        [DisplayName("Run Time")]
        [Description("Hours which the lagrangian model will simulate forward in time [hours]. Default value = 24.")]
        [Category("Model")]
        public Double LagrangianRunTimeInHours
        {
            get { return this._lagrangianRunTimeInHours; }
            set { this._lagrangianRunTimeInHours = value; }
        }

        /// <summary>
        /// Depth in meters, 0.0 by default. Nothing here validates the sign.
        /// </summary>
        [DisplayName("Water Depth (Minimum)")]
        [Description("Minimum Water Depth where vessel can be located [m].")]
        [Category("Model")]
        public Double MinWaterDepth
        {
            get { return this._minWaterDepth; }
            set { this._minWaterDepth = value; }
        }

        /// <summary>
        /// Defaults to 1000.0. Like the other factors, it is a plain value with no range check.
        /// </summary>
        [DisplayName("L unit:")]
        [Description("Lenght unit for the Q* [Default value = 1000]")]
        [Category("Model")]
        public Double LUnitValue
        {
            get { return this._lUnitValue; }
            set { this._lUnitValue = value; }
        }

        /// <summary>
        /// Hidden from the grid and true by default. It is saved alongside CustomStorageDirectory,
        /// which stays visible in the grid.
        /// </summary>
        [Browsable(false)]
        public bool UseCustomStorageDirectory
        {
            get { return this._useCustomStorageDirectory; }
            set { this._useCustomStorageDirectory = value; }
        }

        /// <summary>
        /// The default is the ModelRuns folder inside the Storage folder under
        /// ConfigurationBase.ApplicationDataFolder.
        /// </summary>
        [DisplayName("Storage Directory")]
        [Description("Path to custom directory.")]
        [Editor(typeof(FolderNameEditor), typeof(UITypeEditor))]
        [Category("Model")]
        public string CustomStorageDirectory
        {
            get { return this._customStorageDirectory; }
            set { this._customStorageDirectory = value; }
        }

        /// <summary>
        /// Both backup flags default to true in ConfigurationInitialize.
        /// </summary>
        [DisplayName("Backup Result Files")]
        [Description("Create a compess file with all the results files from the model.")]
        [Editor(typeof(FolderNameEditor), typeof(UITypeEditor))]
        [Category("Model")]
        public bool SaveBackupResultFiles
        {
            get { return this._saveBackupResultFiles; }
            set { this._saveBackupResultFiles = value; }
        }

        [DisplayName("Backup Input Files")]
        [Description("Create a compess file with all the input files from the model.")]
        [Editor(typeof(FolderNameEditor), typeof(UITypeEditor))]
        [Category("Model")]
        public bool SaveBackupInputFiles
        {
            get { return this._saveBackupInputFiles; }
            set { this._saveBackupInputFiles = value; }
        }

        /// <summary>
        /// The getter returns the live list, not a copy. Adding or editing rows through it changes
        /// this instance at once. The setter replaces the whole table. XmlSerializer writes each
        /// row as a child element of the property's element.
        /// </summary>
        [DisplayName("Currents")]
        [Description("Correction factor associated to currents velocity. [m/s]")]
        [Category("Correction Factor")]
        public List<RelationKeyFromTo> CorrectionFactorCurrentVelocityFactorTableRelation
        {
            get { return this._correctionFactorCurrentVelocityFactorTableRelation; }
            set { this._correctionFactorCurrentVelocityFactorTableRelation = value; }
        }

        [DisplayName("Wind")]
        [Description("Correction factor associated to wind velocity. [m/s]")]
        [Category("Correction Factor")]
        public List<RelationKeyFromTo> CorrectionFactorWindVelocityTableRelation
        {
            get { return this._correctionFactorWindVelocityTableRelation; }
            set { this._correctionFactorWindVelocityTableRelation = value; }
        }

        [DisplayName("Visibility (Collision Ship To Ship)")]
        [Description("Correction factor associated to visibility (for accident: Collision Ship To Ship). [m]")]
        [Category("Correction Factor")]
        public List<RelationKeyFromTo> CorrectionFactorVisibilityForCollisionShipToShipTableRelation
        {
            get { return this._correctionFactorVisibilityForCollisionShipToShipTableRelation; }
            set { this._correctionFactorVisibilityForCollisionShipToShipTableRelation = value; }
        }

        [DisplayName("Visibility (Foundering)")]
        [Description("Correction factor associated to visibility (for accident: Foundering). [m]")]
        [Category("Correction Factor")]
        public List<RelationKeyFromTo> CorrectionFactorVisibilityForFounderingTableRelation
        {
            get { return this._correctionFactorVisibilityForFounderingTableRelation; }
            set { this._correctionFactorVisibilityForFounderingTableRelation = value; }
        }

        [DisplayName("Waves (Foundering)")]
        [Description("Correction factor associated to wave height (for accident: Foundering). [m]")]
        [Category("Correction Factor")]
        public List<RelationKeyFromTo> CorrectionFactorWavesHeightForFounderingTableRelation
        {
            get { return this._correctionFactorWavesHeightForFounderingTableRelation; }
            set { this._correctionFactorWavesHeightForFounderingTableRelation = value; }
        }

        [DisplayName("Waves (Grounding During Navigation)")]
        [Description("Correction factor associated to wave height (for accident: Grounding During Navigation). [m]")]
        [Category("Correction Factor")]
        public List<RelationKeyFromTo> CorrectionFactorWavesHeightForGroundingDuringNavigationTableRelation
        {
            get { return this._correctionFactorWavesHeightForGroundingDuringNavigationTableRelation; }
            set { this._correctionFactorWavesHeightForGroundingDuringNavigationTableRelation = value; }
        }

        [DisplayName("Waves (Drift Grounding)")]
        [Description("Correction factor associated to wave height (for accident: Drift Grounding). [m]")]
        [Category("Correction Factor")]
        public List<RelationKeyFromTo> CorrectionFactorWavesHeightForDriftGroundingTableRelation
        {
            get { return this._correctionFactorWavesHeightForDriftGroundingTableRelation; }
            set { this._correctionFactorWavesHeightForDriftGroundingTableRelation = value; }
        }

        [DisplayName("Coast Proximity")]
        [Description("Correction factor associated to coas proximity. [m]")]
        [Category("Correction Factor")]
        public List<RelationKeyFromTo> CorrectionFactorCoastProximityTableRelation
        {
            get { return this._correctionFactorCoastProximityTableRelation; }
            set { this._correctionFactorCoastProximityTableRelation = value; }
        }

        /// <summary>
        /// Shallow-water factors cover the three vessel types across three accident types, nine
        /// values in all. XmlSerializer uses each property name as the element name. Renaming a
        /// property, including this irregular FishingGrounding one, means older files no longer
        /// fill it, and it loads as 0.
        /// </summary>
        [DisplayName("Tanker: Collision Ship To Ship (Shallow Water)")]
        [Description("Correction factor for Tanker. Accident type: Collision Ship to Ship (at Shallow Waters).")]
        [Category("Vessel Correction Factor")]
        public double ShallowWaterCorrectionFactorForTankerCollisionShipToShip
        {
            get { return this._shallowWaterCorrectionFactorForTankerCollisionShipToShip; }
            set { this._shallowWaterCorrectionFactorForTankerCollisionShipToShip = value; }
        }

        [DisplayName("Tanker: Port Collision (Shallow Water)")]
        [Description("Correction factor for Tanker. Accident type: Port Collision (at Shallow Waters).")]
        [Category("Vessel Correction Factor")]
        public double ShallowWaterCorrectionFactorForTankerPortCollision
        {
            get { return this._shallowWaterCorrectionFactorForTankerPortCollision; }
            set { this._shallowWaterCorrectionFactorForTankerPortCollision = value; }
        }

        [DisplayName("Tanker: Grounding (Shallow Water)")]
        [Description("Correction factor for Tanker. Accident type: Grounding (at Shallow Waters).")]
        [Category("Vessel Correction Factor")]
        public double ShallowWaterCorrectionFactorForTankerGrounding
        {
            get { return this._shallowWaterCorrectionFactorForTankerGrounding; }
            set { this._shallowWaterCorrectionFactorForTankerGrounding = value; }
        }

        [DisplayName("Cargo: Collision Ship To Ship (Shallow Water)")]
        [Description("Correction factor for Cargo. Accident type: Collision Ship To Ship (at Shallow Waters).")]
        [Category("Vessel Correction Factor")]
        public double ShallowWaterCorrectionFactorForCargoCollisionShipToShip
        {
            get { return this._shallowWaterCorrectionFactorForCargoCollisionShipToShip; }
            set { this._shallowWaterCorrectionFactorForCargoCollisionShipToShip = value; }
        }

        [DisplayName("Cargo: Port Collision (Shallow Water)")]
        [Description("Correction factor for Cargo. Accident type: Port Collision (at Shallow Waters).")]
        [Category("Vessel Correction Factor")]
        public double ShallowWaterCorrectionFactorForCargoPortCollision
        {
            get { return this._shallowWaterCorrectionFactorForCargoPortCollision; }
            set { this._shallowWaterCorrectionFactorForCargoPortCollision = value; }
        }

        [DisplayName("Cargo: Grounding (Shallow Water)")]
        [Description("Correction factor for Cargo. Accident type: Grounding (at Shallow Waters).")]
        [Category("Vessel Correction Factor")]
        public double ShallowWaterCorrectionFactorForCargoGrounding
        {
            get { return this._shallowWaterCorrectionFactorForCargoGrounding; }
            set { this._shallowWaterCorrectionFactorForCargoGrounding = value; }
        }

        [DisplayName("Fishing: Collision Ship To Ship (Shallow Water)")]
        [Description("Correction factor for Fishing. Accident type: Collision Ship To Ship (at Shallow Waters).")]
        [Category("Vessel Correction Factor")]
        public double ShallowWaterCorrectionFactorForFishingCollisionShipToShip
        {
            get { return this._shallowWaterCorrectionFactorForFishingCollisionShipToShip; }
            set { this._shallowWaterCorrectionFactorForFishingCollisionShipToShip = value; }
        }

        [DisplayName("Fishing: Port Collision (Shallow Water)")]
        [Description("Correction factor for Fishing. Accident type: Port Collision (at Shallow Waters).")]
        [Category("Vessel Correction Factor")]
        public double ShallowWaterCorrectionFactorForFishingPortCollision
        {
            get { return this._shallowWaterCorrectionFactorForFishingPortCollision; }
            set { this._shallowWaterCorrectionFactorForFishingPortCollision = value; }
        }

        [DisplayName("Fishing: Grounding (Shallow Water)")]
        [Description("Correction factor for Fishing. Accident type: Grounding (at Shallow Waters).")]
        [Category("Vessel Correction Factor")]
        public double ShallowWaterFactorForFishingGrounding
        {
            get { return this._shallowWaterFactorForFishingGrounding; }
            set { this._shallowWaterFactorForFishingGrounding = value; }
        }

        /// <summary>
        /// Deep-water factors exist only for tanker and cargo, across four accident types each,
        /// eight values in all.
        /// </summary>
        [DisplayName("Tanker: Collision Ship To Ship (Deep Waters)")]
        [Description("Correction factor for Tanker. Accident type: Collision Ship to Ship (at Deep Waters).")]
        [Category("Vessel Correction Factor")]
        public double DeepWaterCorrectionFactorForTankerCollisionShipToShip
        {
            get { return this._deepWaterCorrectionFactorForTankerCollisionShipToShip; }
            set { this._deepWaterCorrectionFactorForTankerCollisionShipToShip = value; }
        }

        [DisplayName("Tanker: Foundering (Deep Waters)")]
        [Description("Correction factor for Tanker. Accident type: Foundering (at Deep Waters).")]
        [Category("Vessel Correction Factor")]
        public double DeepWaterCorrectionFactorForTankerFoundering
        {
            get { return this._deepWaterCorrectionFactorForTankerFoundering; }
            set { this._deepWaterCorrectionFactorForTankerFoundering = value; }
        }

        [DisplayName("Tanker: Grounding During Navigation (Deep Waters)")]
        [Description("Correction factor for Tanker. Accident type: Grounding During Navigation (at Deep Waters).")]
        [Category("Vessel Correction Factor")]
        public double DeepWaterCorrectionFactorForTankerGroundingDuringNavigation
        {
            get { return this._deepWaterCorrectionFactorForTankerGroundingDuringNavigation; }
            set { this._deepWaterCorrectionFactorForTankerGroundingDuringNavigation = value; }
        }

        [DisplayName("Tanker: Drift Grounding (Deep Waters)")]
        [Description("Correction factor for Tanker. Accident type: Drift Grounding (at Deep Waters).")]
        [Category("Vessel Correction Factor")]
        public double DeepWaterCorrectionFactorForTankerDriftGrounding
        {
            get { return this._deepWaterCorrectionFactorForTankerDriftGrounding; }
            set { this._deepWaterCorrectionFactorForTankerDriftGrounding = value; }
        }

        [DisplayName("Cargo: Collision Ship To Ship (Deep Waters)")]
        [Description("Correction factor for Cargo. Accident type: Collision Ship To Ship (at Deep Waters).")]
        [Category("Vessel Correction Factor")]
        public double DeepWaterCorrectionFactorForCargoCollisionShipToShip
        {
            get { return this._deepWaterCorrectionFactorForCargoCollisionShipToShip; }
            set { this._deepWaterCorrectionFactorForCargoCollisionShipToShip = value; }
        }

        [DisplayName("Cargo: Foundering (Deep Waters)")]
        [Description("Correction factor for Cargo. Accident type: Foundering (at Deep Waters).")]
        [Category("Vessel Correction Factor")]
        public double DeepWaterCorrectionFactorForCargoFoundering
        {
            get { return this._deepWaterCorrectionFactorForCargoFoundering; }
            set { this._deepWaterCorrectionFactorForCargoFoundering = value; }
        }

        [DisplayName("Cargo: Grounding During Navigation (Deep Waters)")]
        [Description("Correction factor for Cargo. Accident type: Grounding During Navigation (at Deep Waters).")]
        [Category("Vessel Correction Factor")]
        public double DeepWaterCorrectionFactorForCargoGroundingDuringNavigation
        {
            get { return this._deepWaterCorrectionFactorForCargoGroundingDuringNavigation; }
            set { this._deepWaterCorrectionFactorForCargoGroundingDuringNavigation = value; }
        }

        [DisplayName("Cargo: Drift Grounding (Deep Waters)")]
        [Description("Correction factor for Cargo. Accident type: Drift Grounding (at Deep Waters).")]
        [Category("Vessel Correction Factor")]
        public double DeepWaterCorrectionFactorForCargoDriftGrounding
        {
            get { return this._deepWaterCorrectionFactorForCargoDriftGrounding; }
            set { this._deepWaterCorrectionFactorForCargoDriftGrounding = value; }
        }

        /// <summary>
        /// Seven frequency constants: three for shallow water and four for deep water. Their
        /// accident sets differ. Port collision appears only for shallow water, and foundering only
        /// for deep water.
        /// </summary>
        [DisplayName("Collision Ship To Ship (Shallow Water)")]
        [Description("Frequency constant of accident for Collision Ship To Ship per nautic mile at Shallow Water")]
        [Category("Accident Frequency Constant")]
        public double ShallowWaterAccidentFrequencyConstantFactorForCollisionShipToShip
        {
            get { return this._shallowWaterAccidentFrequencyConstantFactorForCollisionShipToShip; }
            set { this._shallowWaterAccidentFrequencyConstantFactorForCollisionShipToShip = value; }
        }

        [DisplayName("Port Collision (Shallow Water)")]
        [Description("Frequency constant of accident for Port Collision per nautic mile at Shallow Water")]
        [Category("Accident Frequency Constant")]
        public double ShallowWaterAccidentFrequencyConstantFactorForPortCollision
        {
            get { return this._shallowWaterAccidentFrequencyConstantFactorForPortCollision; }
            set { this._shallowWaterAccidentFrequencyConstantFactorForPortCollision = value; }
        }

        [DisplayName("Grounding (Shallow Water)")]
        [Description("Frequency constant of accident for Grounding per nautic mile at Shallow Water")]
        [Category("Accident Frequency Constant")]
        public double ShallowWaterAccidentFrequencyConstantFactorForGrounding
        {
            get { return this._shallowWaterAccidentFrequencyConstantFactorForGrounding; }
            set { this._shallowWaterAccidentFrequencyConstantFactorForGrounding = value; }
        }

        [DisplayName("Collision Ship To Ship (Deep Water)")]
        [Description("Frequency constant of accident for Collision Ship To Ship per nautic mile at Deep Water")]
        [Category("Accident Frequency Constant")]
        public double DeepWaterAccidentFrequencyConstantFactorForCollisionShipToShip
        {
            get { return this._deepWaterAccidentFrequencyConstantFactorForCollisionShipToShip; }
            set { this._deepWaterAccidentFrequencyConstantFactorForCollisionShipToShip = value; }
        }

        [DisplayName("Grounding During Navigation (Deep Water)")]
        [Description("Frequency constant of accident for Grounding During Navigation per nautic mile at Deep Water")]
        [Category("Accident Frequency Constant")]
        public double DeepWaterAccidentFrequencyConstantFactorForGroundingDuringNavigation
        {
            get { return this._deepWaterAccidentFrequencyConstantFactorForGroundingDuringNavigation; }
            set { this._deepWaterAccidentFrequencyConstantFactorForGroundingDuringNavigation = value; }
        }

        [DisplayName("Drift Grounding (Deep Water)")]
        [Description("Frequency constant of accident for Drift Grounding per nautic mile at Deep Water")]
        [Category("Accident Frequency Constant")]
        public double DeepWaterAccidentFrequencyConstantFactorForDriftGrounding
        {
            get { return this._deepWaterAccidentFrequencyConstantFactorForDriftGrounding; }
            set { this._deepWaterAccidentFrequencyConstantFactorForDriftGrounding = value; }
        }

        [DisplayName("Foundering (Deep Water)")]
        [Description("Frequency constant of accident for Foundering per nautic mile at Deep Water")]
        [Category("Accident Frequency Constant")]
        public double DeepWaterAccidentFrequencyConstantFactorForFoundering
        {
            get { return this._deepWaterAccidentFrequencyConstantFactorForFoundering; }
            set { this._deepWaterAccidentFrequencyConstantFactorForFoundering = value; }
        }

        /// <summary>
        /// Percentile value in percent, 98 by default. It is stored as a double and not limited to
        /// 0–100 here.
        /// </summary>
        [DisplayName("Percentile")]
        [Description("Percentile to be determined for Coastal Pollution Risk levels [%].")]
        [Category("Spill Generic Risk")]
        public double Percentile
        {
            get { return this._percentile; }
            set { this._percentile = value; }
        }

        /// <summary>
        /// Per-vessel-type spill site factors. The defaults are 0.3 for fishing, 0.2 for tanker and
        /// 0.1 for cargo.
        /// </summary>
        [DisplayName("Fishing")]
        [Description("Factor Spill Site For Fishing type vessel.")]
        [Category("Spill Generic Risk")]
        public double CorrectionFactorSpillSiteForFishing
        {
            get { return this._correctionFactorSpillSiteForFishing; }
            set { this._correctionFactorSpillSiteForFishing = value; }
        }

        [DisplayName("Tanker")]
        [Description("Factor Spill Site For Tanker type vessel.")]
        [Category("Spill Generic Risk")]
        public double CorrectionFactorSpillSiteForTanker
        {
            get { return this._correctionFactorSpillSiteForTanker; }
            set { this._correctionFactorSpillSiteForTanker = value; }
        }

        [DisplayName("Cargo")]
        [Description("Factor Spill Site For Cargo type vessel.")]
        [Category("Spill Generic Risk")]
        public double CorrectionFactorSpillSiteForCargo
        {
            get { return this._correctionFactorSpillSiteForCargo; }
            set { this._correctionFactorSpillSiteForCargo = value; }
        }

        /// <summary>
        /// The default is 6.0. It equals the lower bound of the second representation-scale row and
        /// the gradient minimum, but it is a separate field and does not change when they do.
        /// </summary>
        [DisplayName("Min Value for GeoLocation Risk")]
        [Description("Minimum value for use the vessel-geolocation risk.")]
        [Category("Spill Generic Risk")]
        public double MinVesselGeoLocationRisk
        {
            get { return this._minVesselGeoLocationRisk; }
            set { this._minVesselGeoLocationRisk = value; }
        }

        /// <summary>
        /// Hidden from the grid and not set by ConfigurationInitialize, so the defaults path leaves
        /// it 0.
        /// </summary>
        [Browsable(false)]
        public float BrushSizeNormal
        {
            get { return this._brushSizeNormal; }
            set { this._brushSizeNormal = value; }
        }

        [Browsable(false)]
        public float BrushSizeHighlighted
        {
            get { return this._brushSizeHighlighted; }
            set { this._brushSizeHighlighted = value; }
        }

        /// <summary>
        /// Hidden from the grid. It maps a risk value range to a discrete representation step
        /// between 1.0 and 5.0.
        /// </summary>
        [Browsable(false)]
        public List<RelationKeyFromTo> RiskSpillAccidentsShipRepresentationScaleTableRelation
        {
            get { return this._riskSpillAccidentsShipRepresentationScaleTableRelation; }
            set { this._riskSpillAccidentsShipRepresentationScaleTableRelation = value; }
        }

        /// <summary>
        /// Gradient bounds and overflow flags for non-modelled risk. All eight gradient properties
        /// are hidden from the grid and are set only by ConfigurationInitialize or the file.
        /// </summary>
        [Browsable(false)]
        public int ScaleForNonModelledRiskGradientLayerStyleMinValue
        {
            get { return this._scaleForNonModelledRiskGradientLayerStyleMinValue; }
            set { this._scaleForNonModelledRiskGradientLayerStyleMinValue = value; }
        }

        [Browsable(false)]
        public int ScaleForNonModelledRiskGradientLayerStyleMaxValue
        {
            get { return this._scaleForNonModelledRiskGradientLayerStyleMaxValue; }
            set { this._scaleForNonModelledRiskGradientLayerStyleMaxValue = value; }
        }

        [Browsable(false)]
        public bool ScaleForNonModelledRiskGradientLayerStyleShowBellowMinValue
        {
            get { return this._scaleForNonModelledRiskGradientLayerStyleShowBellowMinValue; }
            set { this._scaleForNonModelledRiskGradientLayerStyleShowBellowMinValue = value; }
        }

        [Browsable(false)]
        public bool ScaleForNonModelledRiskGradientLayerStyleShowAboveMaxValue
        {
            get { return this._scaleForNonModelledRiskGradientLayerStyleShowAboveMaxValue; }
            set { this._scaleForNonModelledRiskGradientLayerStyleShowAboveMaxValue = value; }
        }

        [Browsable(false)]
        public int ScaleForModelledRiskGradientLayerStyleMinValue
        {
            get { return this._scaleForModelledRiskGradientLayerStyleMinValue; }
            set { this._scaleForModelledRiskGradientLayerStyleMinValue = value; }
        }

        [Browsable(false)]
        public int ScaleForModelledRiskGradientLayerStyleMaxValue
        {
            get { return this._scaleForModelledRiskGradientLayerStyleMaxValue; }
            set { this._scaleForModelledRiskGradientLayerStyleMaxValue = value; }
        }

        [Browsable(false)]
        public bool ScaleForModelledRiskGradientLayerStyleShowBellowMinValue
        {
            get { return this._scaleForModelledRiskGradientLayerStyleShowBellowMinValue; }
            set { this._scaleForModelledRiskGradientLayerStyleShowBellowMinValue = value; }
        }

        [Browsable(false)]
        public bool ScaleForModelledRiskGradientLayerStyleShowAboveMaxValue
        {
            get { return this._scaleForModelledRiskGradientLayerStyleShowAboveMaxValue; }
            set { this._scaleForModelledRiskGradientLayerStyleShowAboveMaxValue = value; }
        }
        #endregion Properties

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to build instances in
        /// Deserialize and Clone. It sets nothing, so properties missing from a file keep 0, false
        /// or null.
        /// </summary>
        public Configuration()
        {
        }

        /// <summary>
        /// Sets every property except BrushSizeNormal and BrushSizeHighlighted. It does not start
        /// from the current values. Calling it on a loaded instance overwrites all of them and
        /// replaces each table with a new list.
        /// </summary>
        public void ConfigurationInitialize()
        {
            // Six fields separated by spaces. The grid hides this property, so a different
            // schedule has to go through the XML file.
            RiskCalculationCronExpression = "01 05 0/6 * * ?";
            VesselBackWindowMinutes = 30;
            // Each Storage-based default is built with Path.Combine from
            // ConfigurationBase.ApplicationDataFolder at the moment this runs.
            PathToShapeFileShallowWaterFile = Path.Combine(ConfigurationBase.ApplicationDataFolder, "Storage", "Portugal3MilesZone.shp");
            DetermineRiskUsingLagrangian = true;
            ModelDomainNameForMeteorological = "MM5";
            ModelDomainNameForHydrodynamic = "MOHID";
            ModelDomainNameForWaves = "WW3";
            ModelRootDirectory = Path.Combine(ConfigurationBase.ApplicationDataFolder, "Storage", "Model");
            // Must come after ModelRootDirectory is assigned. Otherwise this copies null. It
            // copies the string, not a link to the property.
            WorkingModelRootDirectory = ModelRootDirectory;
            MohidExecutableFileName = @"exe\MOHIDWater_release_single.exe";
            ModelGridDataFileName = @"GeneralData\Batim\Portugal_20080707Final.dat";
            // Empty strings mean no input file is chosen. A consumer can tell these apart from
            // null, which is what a file missing these elements produces.
            PathToFileMM5 = "";
            PathToFileMohid = "";
            PathToFileWW3 = "";
            PathToFileKml = Path.Combine(ConfigurationBase.ApplicationDataFolder, "Storage", "atlascosteiro.kml");
            LagrangianRunTimeInHours = 24;
            MinWaterDepth = 0.0;
            LUnitValue = 1000.0;
            UseCustomStorageDirectory = true;
            CustomStorageDirectory = Path.Combine(ConfigurationBase.ApplicationDataFolder, "Storage", "ModelRuns");
            SaveBackupResultFiles = true;
            SaveBackupInputFiles = true;
            // The correction factor for currents : from and to in meter per second. Ex : from 0.0000 to 0.3601 [m/s] equals 0.4.
            CorrectionFactorCurrentVelocityFactorTableRelation = new List<RelationKeyFromTo>();
            // Five contiguous rows from 0 to 1000 m/s, where each upper bound is the next row's
            // lower bound. A current of 0.45 m/s lies only inside the second row, 0.3601–0.5144,
            // giving 0.8. A current of 2.0 m/s falls in the last row, giving 2.0.
            CorrectionFactorCurrentVelocityFactorTableRelation.Add(new RelationKeyFromTo(0.0000, 0.3601, 0.400));
            CorrectionFactorCurrentVelocityFactorTableRelation.Add(new RelationKeyFromTo(0.3601, 0.5144, 0.800));
            CorrectionFactorCurrentVelocityFactorTableRelation.Add(new RelationKeyFromTo(0.5144, 1.0289, 1.200));
            CorrectionFactorCurrentVelocityFactorTableRelation.Add(new RelationKeyFromTo(1.0289, 1.5433, 1.600));
            CorrectionFactorCurrentVelocityFactorTableRelation.Add(new RelationKeyFromTo(1.5433, 1000, 2.000));
            // The correction factor for wind : from and to in meter per second. Ex : from 0.0000 to 8.3333 [m/s) equals 0.8.
            CorrectionFactorWindVelocityTableRelation = new List<RelationKeyFromTo>();
            // Four contiguous rows up to 1000 m/s. A wind of 10 m/s lies inside the second row,
            // 8.3333–13.8889, giving 1.2. A wind of 30 m/s lies in the last row, giving 2.0.
            CorrectionFactorWindVelocityTableRelation.Add(new RelationKeyFromTo(0.0000, 8.3333, 0.800));
            CorrectionFactorWindVelocityTableRelation.Add(new RelationKeyFromTo(8.3333, 13.8889, 1.200));
            CorrectionFactorWindVelocityTableRelation.Add(new RelationKeyFromTo(13.8889, 25, 1.600));
            CorrectionFactorWindVelocityTableRelation.Add(new RelationKeyFromTo(25, 1000, 2.000));
            // The correction factor visibility for accident type: Collision Ship To Ship : from and to in meter . Ex: from 0.0 to 1852.0 equals 1.76.
            CorrectionFactorVisibilityForCollisionShipToShipTableRelation = new List<RelationKeyFromTo>();
            // The boundary of 1852.0 m is one nautical mile, using the conversion stated further
            // down. Visibility below it gives 1.76 and above it 0.24. The upper bound of 1000000 m
            // closes the table.
            CorrectionFactorVisibilityForCollisionShipToShipTableRelation.Add(new RelationKeyFromTo(0.0, 1852.0, 1.76));
            CorrectionFactorVisibilityForCollisionShipToShipTableRelation.Add(new RelationKeyFromTo(1852.0, 1000000, 0.24));
            // The correction factor visibility for accident type: Foundering : from and to in meter. Ex: from 0.0 to 1852.0 equals 1.4.
            CorrectionFactorVisibilityForFounderingTableRelation = new List<RelationKeyFromTo>();
            // Same 1852 m split as the collision table, with 1.40 below and 0.60 above. The first
            // row's upper bound is written as the integer 1852, which is the same double as
            // 1852.0.
            CorrectionFactorVisibilityForFounderingTableRelation.Add(new RelationKeyFromTo(0.0, 1852, 1.40));
            CorrectionFactorVisibilityForFounderingTableRelation.Add(new RelationKeyFromTo(1852.0, 1000000, 0.60));
            // The correction factor waves height for accident type: Foundering : from and to in meter; Ex: from 0.0 to 2.5 equals 0.1.
            CorrectionFactorWavesHeightForFounderingTableRelation = new List<RelationKeyFromTo>();
            // Every wave table in this method splits at 2.5 m. For foundering, a 3.0 m wave falls
            // in the second row and gives 1.00, while a 1.0 m wave gives 0.10.
            CorrectionFactorWavesHeightForFounderingTableRelation.Add(new RelationKeyFromTo(0.0, 2.5, 0.10));
            CorrectionFactorWavesHeightForFounderingTableRelation.Add(new RelationKeyFromTo(2.5, 1000, 1.00));
            // The correction factor waves height for accident type: Grounding During Navigation : from and to in meter; Ex: from 0.0 to 2.5 equals 0.6
            CorrectionFactorWavesHeightForGroundingDuringNavigationTableRelation = new List<RelationKeyFromTo>();
            // For grounding during navigation, waves below 2.5 m give 0.60 and waves from 2.5 m to
            // 1000 m give 1.40.
            CorrectionFactorWavesHeightForGroundingDuringNavigationTableRelation.Add(new RelationKeyFromTo(0.0, 2.5, 0.60));
            CorrectionFactorWavesHeightForGroundingDuringNavigationTableRelation.Add(new RelationKeyFromTo(2.5, 1000, 1.40));
            // The correction factor waves height for accident type: Drift Grounding : from and to in meter; Ex: from 0.0 to 2.5 equals 0.22
            CorrectionFactorWavesHeightForDriftGroundingTableRelation = new List<RelationKeyFromTo>();
            // For drift grounding, the values are 0.22 below 2.5 m and 1.78 above. Like the
            // grounding-during-navigation pair, the two add up to 2.0.
            CorrectionFactorWavesHeightForDriftGroundingTableRelation.Add(new RelationKeyFromTo(0.0, 2.5, 0.22));
            CorrectionFactorWavesHeightForDriftGroundingTableRelation.Add(new RelationKeyFromTo(2.5, 1000, 1.78));
            // The correction factor for coast proximity : from and to in nautic miles (convert to meters: 1 NM = 1852 meter); 
            // Ex: from 0.0 [NM: 0 meters] to 6.0 [NM: 11112 meters] equals 2.00
            CorrectionFactorCoastProximityTableRelation = new List<RelationKeyFromTo>();
            // Bounds are in meters: 11112 = 6 × 1852, 14816 = 8 × 1852 and 1852000 = 1000 × 1852.
            // A vessel 9 NM out, which is 16668 m, lies in the third row and gets 0.80.
            CorrectionFactorCoastProximityTableRelation.Add(new RelationKeyFromTo(0.0, 11112, 2.00));
            CorrectionFactorCoastProximityTableRelation.Add(new RelationKeyFromTo(11112, 14816, 1.00));
            CorrectionFactorCoastProximityTableRelation.Add(new RelationKeyFromTo(14816, 1852000, 0.80));
            // Default Values (accident frequency constants)
            DeepWaterAccidentFrequencyConstantFactorForCollisionShipToShip = 6.8e-9;
            // Deep-water constants are in units of 1e-9 and shallow-water ones in units of 1e-7.
            // For example, shallow collision at 1.9e-7 is about 28 times deep collision at 6.8e-9,
            // since 190 / 6.8 ≈ 27.9.
            DeepWaterAccidentFrequencyConstantFactorForFoundering = 49.5e-9;
            DeepWaterAccidentFrequencyConstantFactorForGroundingDuringNavigation = 66.5e-9;
            DeepWaterAccidentFrequencyConstantFactorForDriftGrounding = 10.2e-9;
            ShallowWaterAccidentFrequencyConstantFactorForCollisionShipToShip = 1.9e-7;
            ShallowWaterAccidentFrequencyConstantFactorForPortCollision = 2.28e-7;
            ShallowWaterAccidentFrequencyConstantFactorForGrounding = 1.53e-7;
            // Shallow-water factors by vessel type. Tanker and cargo share 1.6 for grounding and
            // 1.0 for port collision, and fishing has the lowest values.
            ShallowWaterCorrectionFactorForTankerCollisionShipToShip = 1.7;
            ShallowWaterCorrectionFactorForTankerGrounding = 1.6;
            ShallowWaterCorrectionFactorForTankerPortCollision = 1.0;
            ShallowWaterCorrectionFactorForCargoCollisionShipToShip = 2.0;
            ShallowWaterCorrectionFactorForCargoGrounding = 1.6;
            ShallowWaterCorrectionFactorForCargoPortCollision = 1.0;
            ShallowWaterCorrectionFactorForFishingCollisionShipToShip = 0.3;
            ShallowWaterFactorForFishingGrounding = 0.2;
            ShallowWaterCorrectionFactorForFishingPortCollision = 0.7;
            // Deep-water factors for tanker and cargo. Cargo's values are higher than tanker's for
            // every accident type listed, for example 3.606 against 0.113 for foundering.
            DeepWaterCorrectionFactorForTankerCollisionShipToShip = 1.629;
            DeepWaterCorrectionFactorForTankerFoundering = 0.113;
            DeepWaterCorrectionFactorForTankerGroundingDuringNavigation = 0.612;
            DeepWaterCorrectionFactorForTankerDriftGrounding = 1.6;
            DeepWaterCorrectionFactorForCargoCollisionShipToShip = 3.343;
            DeepWaterCorrectionFactorForCargoFoundering = 3.606;
            DeepWaterCorrectionFactorForCargoGroundingDuringNavigation = 4.286;
            DeepWaterCorrectionFactorForCargoDriftGrounding = 2.133;
            // Stored as 98, meaning 98 percent per the property's Description, not the fraction
            // 0.98.
            Percentile = 98;
            // These three spill site defaults differ by vessel type: fishing 0.3, tanker 0.2,
            // cargo 0.1.
            CorrectionFactorSpillSiteForFishing = 0.3;
            CorrectionFactorSpillSiteForTanker = 0.2;
            CorrectionFactorSpillSiteForCargo = 0.1;
            // Set to 6.0, the same number as the first scale boundary below. Changing one here
            // does not move the others.
            MinVesselGeoLocationRisk = 6.0;

            RiskSpillAccidentsShipRepresentationScaleTableRelation = new List<RelationKeyFromTo>();
            // Five contiguous rows from 0 to 50. A risk of 8.0 lies inside 7.5–9.0 and maps to
            // 3.0, and anything from 10.5 up to 50 maps to 5.0.
            RiskSpillAccidentsShipRepresentationScaleTableRelation.Add(new RelationKeyFromTo(0.0, 6.0, 1.0));
            RiskSpillAccidentsShipRepresentationScaleTableRelation.Add(new RelationKeyFromTo(6.0, 7.5, 2.0));
            RiskSpillAccidentsShipRepresentationScaleTableRelation.Add(new RelationKeyFromTo(7.5, 9.0, 3.0));
            RiskSpillAccidentsShipRepresentationScaleTableRelation.Add(new RelationKeyFromTo(9.0, 10.5, 4.0));
            RiskSpillAccidentsShipRepresentationScaleTableRelation.Add(new RelationKeyFromTo(10.5, 50, 5.0));
            // Defaults for selectable Geo-Location areas
            ScaleForNonModelledRiskGradientLayerStyleMinValue = 6;
            // The non-modelled gradient runs from 6 to 12, with both flags true so that values
            // outside that range are still shown.
            ScaleForNonModelledRiskGradientLayerStyleMaxValue = 12;
            ScaleForNonModelledRiskGradientLayerStyleShowBellowMinValue = true;
            ScaleForNonModelledRiskGradientLayerStyleShowAboveMaxValue = true;
            // Defaults for selectable Geo-Location: Spill Modelled Risks as Pollution Risk.
            ScaleForModelledRiskGradientLayerStyleMinValue = 6;
            // The modelled gradient uses the same 6–12 range and flags as the non-modelled one,
            // but they are stored separately and can be changed independently.
            ScaleForModelledRiskGradientLayerStyleMaxValue = 12;
            ScaleForModelledRiskGradientLayerStyleShowBellowMinValue = true;
            ScaleForModelledRiskGradientLayerStyleShowAboveMaxValue = true;
        }

        /// <summary>
        /// Serializes with the runtime type of the object passed in. File.CreateText creates the
        /// file or truncates an existing one and writes UTF-8 text. The target folder must already
        /// exist, because nothing here creates it.
        /// </summary>
        public static void Serialize(String file, Configuration configuration)
        {
            var serializer = new XmlSerializer(configuration.GetType());
            // The writer is opened before serializing. Flush and Close run only after Serialize
            // returns normally.
            var fileWriter = File.CreateText(file);

            serializer.Serialize(fileWriter, configuration);

            fileWriter.Flush();
            fileWriter.Close();
        }

        /// <summary>
        /// Reads a file written by Serialize. File.OpenText throws if the file is missing or cannot
        /// be opened. XmlSerializer throws InvalidOperationException on XML that does not fit this
        /// type. CurrentConfiguration's catch handles both cases.
        /// </summary>
        public static Configuration Deserialize(String file)
        {
            var serializer = new XmlSerializer(typeof(Configuration));
            // The reader is opened outside the try. A failure to open therefore skips the finally,
            // since there is nothing to close yet.
            var fileReader = File.OpenText(file);

            try
            {
                // The returned object comes from the empty constructor, with only the elements
                // present in the file applied. Missing elements leave their properties at type
                // defaults, not at ConfigurationInitialize values.
                return (Configuration)serializer.Deserialize(fileReader);
            }
            finally
            {
                // Closes the file even when Deserialize throws, so a bad file is not left open
                // while CurrentConfiguration falls back to defaults.
                fileReader.Close();
            }
        }

        /// <summary>
        /// Writes this instance to DefaultConfigFile. It does not update _config. Saving an
        /// instance other than the cached one changes the file, but CurrentConfiguration keeps
        /// returning the old cached object.
        /// </summary>
        public void Save()
        {
            Serialize(DefaultConfigFile, this);
        }

        /// <summary>
        /// Same as Save, but to any path the caller gives. The default file and the cache are left
        /// as they are.
        /// </summary>
        public void SaveAs(string fileName)
        {
            Serialize(fileName, this);
        }

        #region ICloneable Members

        /// <summary>
        /// Returns object to satisfy ICloneable, but the value is a Configuration. Editing the copy
        /// leaves the source, and the shared cached instance, unchanged.
        /// </summary>
        public object Clone()
        {
            // The copy is made through XmlSerializer on the runtime type, which needs a public
            // parameterless constructor, so a subclass must keep one. Tables are copied, not shared.
            var serializer = new XmlSerializer(GetType());
            // The whole round trip runs in memory through a string. No file is read or written, so
            // DefaultConfigFile plays no part.
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, this);
                // The reader parses the exact XML text just produced. Any property that
                // XmlSerializer skips is not carried into the copy.
                using (var reader = new StringReader(writer.ToString()))
                {
                    // The as cast gives a Configuration, or a subclass of it when this instance's
                    // runtime type is a subclass, since the same serializer both wrote and reads
                    // the text.
                    return serializer.Deserialize(reader) as Configuration;
                }
            }
        }

        #endregion
    }
}
