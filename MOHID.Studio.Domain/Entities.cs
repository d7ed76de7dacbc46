/*
 * Holds the NHibernate-mapped domain entities for a modelling workspace. A Project belongs to a
 * NumericalModel, holds Simulations, may sit under a father project, and is linked to Solutions
 * through the ProjectInSolution join table. Each Simulation carries ModuleInSimulation rows, which
 * build their data, result and final file paths from the owning project's directories and the
 * simulation number. Project builds its folder layout from RootDirectory, and reading ExeDirectory
 * or ResDirectory creates that folder on disk. Project can also be written to and read from XML,
 * and Project and Solution compare equal by database ID alone.
 */
namespace MOHID.Studio.Domain
{
    using NHibernate.Mapping.Attributes;
    using System.Xml.Serialization;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using System.Runtime.Serialization;

    #region Persistent

    /// <summary>
    /// Workspace record with a persisted name, solution name and last save time. Changed has no
    /// mapping attribute, so it lives only in memory and starts false in every constructor.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class WorkSpace
    {
        #region Fields

        private int id;

        #endregion

        #region Constructors
        public WorkSpace()
        {
            Changed = false;
        }

        public WorkSpace(string name)
            : this()
        {
            Name = name;
        }

        #endregion

        /// <summary>
        /// The database assigns this identifier on insert through the native generator, so a new
        /// workspace reports 0 until it is saved.
        /// </summary>
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual int ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        [Property]
        public virtual string Name { get; set; }
        [Property]
        public virtual string SolutionName { get; set; }
        [Property]
        public virtual DateTime? LastSavedTime { get; set; }

        /// <summary>
        /// This value is derived and not persisted. For example, Name "Coast" gives
        /// "Coast_LayerManager.xml", and a null Name gives "_LayerManager.xml" because string
        /// concatenation treats null as empty.
        /// </summary>
        public virtual string LayerManagerFile
        {
            get
            {
                return this.Name + "_LayerManager.xml";
            }
        }

        public virtual bool Changed { get; set; }
    }
    /// <summary>
    /// Catalog entry for a module: its type, display name, and keyword strings for the data, HDF,
    /// initial and final sections.
    /// </summary>
    [Class(DynamicUpdate = true)]
    [Serializable]
    public class Module
    {
        #region Enumerations

        /// <summary>
        /// The Type property persists this enum. NHibernate stores enums as their underlying
        /// integer by default, so inserting or reordering members changes the meaning of rows
        /// already stored.
        /// </summary>
        public enum ModuleTypes
        {
            Basin,
            RunOff,
            PorousMedia,
            Atmosphere,
            Vegetation,
            Hydrodynamic,
            Model,
            Geometry,
            BasinGeometry,
            DrainageNetwork,
            Discharges,
            InterfaceWaterAir,
            InterfaceSedimentWater,
            Turbulence,
            WaterProperties,
            FreeVerticalMovement,
            Lagrangian,
            WaterQuality,
            CEQUALW2,
            BenthicCeQualW2,
            Benthos,
            MacroAlgae,
            Life,
            SedimentProperties,
            SedimentGeometry,
            Consolidation,
            Assimilation,
            HydrodynamicFile,
            Waves,
            Sand,
            SedimentQuality,
            GOTM,
            Tide,
            PhreeqC,
            PorousMediaProperties,
            RunOffProperties,
            SequentialAssimilation,
            SWMM
        }

        #endregion

        #region Fields

        private int id;
        private string dataKeyWord;
        private string finalKeyWord;
        private string hdfKeyWord;
        private string initialKeyWord;
        private string moduleName;
        private ModuleTypes type;

        #endregion

        #region Constructors

        public Module()
        {
        }

        /// <summary>
        /// Each longer overload calls the shorter one first and then sets only its extra keywords,
        /// so any keyword not passed stays null.
        /// </summary>
        public Module(ModuleTypes type, string ModuleName, string DataKeyword)
        {
            this.Type = type;
            this.ModuleName = ModuleName;
            this.DataKeyWord = DataKeyword;
        }

        public Module(ModuleTypes type, string ModuleName, string DataKeyword, string HDFKeyword)
            : this(type, ModuleName, DataKeyword)
        {
            this.HdfKeyWord = HDFKeyword;
        }

        public Module(ModuleTypes type, string ModuleName, string DataKeyword, string HDFKeyword, string InitialKeyword, string FinalKeyword)
            : this(type, ModuleName, DataKeyword, HDFKeyword)
        {
            this.InitialKeyWord = InitialKeyword;
            this.FinalKeyWord = FinalKeyword;
        }
        #endregion

        #region Properties

        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual int ID
        {
            get { return id; }
            set { id = value; }
        }

        [Property]
        public virtual string DataKeyWord
        {
            get { return dataKeyWord; }
            set { dataKeyWord = value; }
        }

        [Property]
        public virtual string FinalKeyWord
        {
            get { return finalKeyWord; }
            set { finalKeyWord = value; }
        }

        [Property]
        public virtual string HdfKeyWord
        {
            get { return hdfKeyWord; }
            set { hdfKeyWord = value; }
        }

        [Property]
        public virtual string InitialKeyWord
        {
            get { return initialKeyWord; }
            set { initialKeyWord = value; }
        }

        [Property]
        public virtual string ModuleName
        {
            get { return moduleName; }
            set { moduleName = value; }
        }

        [Property]
        public virtual ModuleTypes Type
        {
            get { return type; }
            set { type = value; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Display text is the module name, which is null when unset.
        /// </summary>
        public override string ToString()
        {
            return ModuleName;
        }
        #endregion
    }
    /// <summary>
    /// Model kind and executable path. When no name is stored, ModelName falls back to a label
    /// chosen from ModelType.
    /// </summary>
    [Class(DynamicUpdate = true)]
    [Serializable]
    public class NumericalModel
    {
        #region Enumerations
        /// <summary>
        /// Persisted through ModelType, so the same ordering caution applies as for ModuleTypes.
        /// </summary>
        public enum ModelTypes
        {
            MohidWater,
            MohidLand,
            MohidRiverNetwork,
            Other
        }
        #endregion

        #region Properties
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual int ID
        {
            get { return id; }
            set { id = value; }
        }

        private string modelName;

        [Property]
        public virtual string ModelName
        {
            // The name is filled lazily. When the field is null or empty, the getter picks a fixed
            // label from ModelType and stores it in the field. For example, MohidLand with no name
            // gives "Mohid Land", and Other gives "Unknown Model". Once a label is stored, later
            // changes to ModelType no longer change the name.
            get 
            {
                if (string.IsNullOrEmpty(modelName))
                {
                    switch (ModelType)
                    {
                        case ModelTypes.MohidWater:
                            modelName = "Mohid Water";
                            break;
                        case ModelTypes.MohidLand:
                            modelName = "Mohid Land";
                            break;
                        case ModelTypes.MohidRiverNetwork:
                            modelName = "Mohid River Network";
                            break;
                        default:
                            modelName = "Unknown Model";
                            break;
                    }
                }

                return modelName;
        
            }
            set { modelName = value; }
        }

        [Property]
        public virtual string PathToExe
        {
            get { return pathToExe; }
            set { pathToExe = value; }
        }
        [Property]
        public virtual ModelTypes ModelType
        {
            get { return modelType; }
            set { modelType = value; }
        }

        #endregion

        #region Fields
        private int id;

        private string pathToExe;

        private ModelTypes modelType;

        #endregion

        #region Constructors
        public NumericalModel()
        {
        }

        /// <summary>
        /// Sets only the type, so ModelName is derived on its first read.
        /// </summary>
        public NumericalModel(ModelTypes ModelType)
        {
            this.ModelType = ModelType;
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            return ModelName;
        }

        #endregion
    }
    [Class(DynamicUpdate = true)]
    public class Project
    {
        #region Properties

        /// <summary>
        /// Both collections start as empty lists, so AddSimulation and the solution links work on a
        /// new, unsaved project. NHibernate sets its own collections through the setters when it
        /// loads a project.
        /// </summary>
        private IList<Simulation> simulations = new List<Simulation>();

        private IList<Solution> solutions = new List<Solution>();

        /// <summary>
        /// Optional override for ProjectID. Null means ProjectID falls back to the database ID.
        /// </summary>
        private int? projectID = null;
        
        private int id;

        /// <summary>
        /// The XML form leaves out ID and carries ProjectID instead. A deserialized project
        /// therefore has ID 0 but keeps its number through the projectID override.
        /// </summary>
        [XmlIgnore]
        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual int ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// This property has no mapping attribute, so an override is lost when the project is
        /// reloaded from the database, but it is written to XML. For example, a new project with no
        /// override reports 0, and after being set to 7 it reports 7 whatever ID holds.
        /// </summary>
        public virtual int ProjectID
        {
            get
            {
                if (this.projectID.HasValue)
                    return this.projectID.Value;
                else
                    return this.ID;
            }
            set { this.projectID = value; }
        }

        private NumericalModel model;

        /// <summary>
        /// A model must be assigned before the project is saved, because the reference is declared
        /// not null.
        /// </summary>
        [ManyToOne(NotNull = true)]
        public virtual NumericalModel Model
        {
            get { return model; }
            set { model = value; }
        }
        /// <summary>
        /// Returns an empty string rather than null when no model is attached.
        /// </summary>
        public virtual string NumericalModelName
        {
            get 
            {
                if (Model != null)
                    return Model.ModelName;
                else
                    return String.Empty;
            }
        }

        private string rootDirectory;

        [Property]
        public virtual string RootDirectory
        {
            get { return rootDirectory; }
            set { rootDirectory = value; }
        }

        private string name;

        [Property]
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        private bool useSpecificExecutable;

        [Property]
        public virtual bool UseSpecificExecutable
        {
            get { return useSpecificExecutable; }
            set { useSpecificExecutable = value; }
        }

        private string executable;

        [Property]
        public virtual string Executable
        {
            get { return executable; }
            set { executable = value; }
        }

        /// <summary>
        /// Starts at 1 in the constructor, and AddSimulation raises it by one for each simulation
        /// added.
        /// </summary>
        private int nextSimID;

        [Property]
        public virtual int NextSimID
        {
            get { return nextSimID; }
            set { nextSimID = value; }
        }

        private string digitalTerrainFileName;

        [Property]
        public virtual string DTMFile
        {
            get { return digitalTerrainFileName; }
            set { digitalTerrainFileName = value; }
        }

        /// <summary>
        /// This bag is inverse on PROJECT_ID, so the foreign key is written from
        /// Simulation.Project; that is why AddSimulation sets the back reference. Because of
        /// all-delete-orphan, simulations removed from the list, or belonging to a deleted project,
        /// are deleted as well.
        /// </summary>
        [OneToMany(2, ClassType = typeof(Simulation))]
        [Key(1, Column = "PROJECT_ID")]
        [Bag(Name = "Simulations", Inverse = true, Cascade = "all-delete-orphan")]
        public virtual IList<Simulation> Simulations
        {
            get
            {
                return this.simulations;
            }
            set
            {
                this.simulations = value;
            }
        }

        private Project fatherProject;

        /// <summary>
        /// Null for a root project, so the FATHERPROJECT_ID column allows nulls.
        /// </summary>
        [ManyToOne(Name = "FatherProject", Column = "FATHERPROJECT_ID", NotNull = false)]
        public virtual Project FatherProject
        {
            get
            {
                return fatherProject;
            }
            set
            {
                this.fatherProject = value;
            }
        }

        private IList<Project> childProjects;

        /// <summary>
        /// Inverse side of FatherProject. Deleting a parent cascades to its nested projects, and
        /// XmlIgnore keeps the tree out of the XML form.
        /// </summary>
        [OneToMany(2, ClassType = typeof(Project))]
        [XmlIgnore]
        [Key(1, Column = "FATHERPROJECT_ID")]
        [Bag(Name = "ChildProjects", Inverse = true, Cascade = "all-delete-orphan")]
        public virtual IList<Project> ChildProjects
        {
            get
            {
                return this.childProjects;
            }
            set
            {
                this.childProjects = value;
            }
        }

        /// <summary>
        /// Many-to-many through ProjectInSolution. The save-update cascade saves linked solutions
        /// but never deletes them.
        /// </summary>
        [ManyToMany(2, Column = "SOLUTION_ID", ClassType = typeof(Solution))]
        [Key(1, Column = "PROJECT_ID")]
        [Bag(Table = "ProjectInSolution", Generic = true, Cascade = "save-update")]
        [XmlIgnore]
        public virtual IList<Solution> Solutions
        {
            get
            {
                return this.solutions;
            }
            set
            {
                this.solutions = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// childProjects has no field initializer, so it gets its empty list here. NextSimID starts
        /// at 1.
        /// </summary>
        public Project()
        {
            this.NextSimID = 1;
            this.childProjects = new List<Project>();
        }

        public Project(NumericalModel model)
            : this()
        {
            this.Model = model;
        }

        /// <summary>
        /// Only builds the path and creates no folder. A null RootDirectory makes Path.Combine
        /// throw ArgumentNullException.
        /// </summary>
        public virtual string DataDirectory
        {
              get
            {
                return Path.Combine(RootDirectory, "data");
            }
        }

        /// <summary>
        /// Every read creates the folder if it is missing, so reading this property touches the
        /// file system. For example, RootDirectory "D:\Run" gives "D:\Run\exe".
        /// </summary>
        public virtual string ExeDirectory
        {
            get
            {
                string exeDirectory = Path.Combine(RootDirectory, "exe");

                  if (!Directory.Exists(exeDirectory))
                    Directory.CreateDirectory(exeDirectory);

                return exeDirectory;
            }
        }

        /// <summary>
        /// Like ExeDirectory, this creates the folder when missing. HDFFileName and FinalFileName
        /// go through it, so computing those paths also creates "res".
        /// </summary>
        public virtual string ResDirectory
        {
             get
            {
                string resDirectory = Path.Combine(RootDirectory, "res");

                  if (!Directory.Exists(resDirectory))
                    Directory.CreateDirectory(resDirectory);

                return resDirectory;
            }
        }

        /// <summary>
        /// This path and the ones below only combine strings and never create folders.
        /// </summary>
        public virtual string GeneralDataDirectory
        {            
            get
            {
                return Path.Combine(RootDirectory, "General Data");
            }
        }

        public virtual string  DigitalTerrainDirectory
        {
            get
            {
                return Path.Combine(GeneralDataDirectory, "Digital Terrain");
            }
        }

        public virtual string InitialConditionsDirectory
        {
            get
            {
                return Path.Combine(GeneralDataDirectory, "Initial Conditions");
            }
        }

        public virtual string BoundaryConditionsConditionsDirectory
        {
            get
            {
                return Path.Combine(GeneralDataDirectory, "Boundary Conditions");
            }
        }

        public virtual string TimeSeriesLocationFile
        {
            get
            {
                return Path.Combine(GeneralDataDirectory, "TimeSeriesLocation.dat");
            }
        }

        public virtual bool IsRootProject
        {
            get
            {
                return this.FatherProject == null;
            }
        }

        /// <summary>
        /// Walks up through FatherProject recursively: a root returns 1, its child 2, a grandchild
        /// 3.
        /// </summary>
        public virtual int NestedLevel
        {
            get
            {
                if (this.IsRootProject)
                    return 1;
                else
                    return FatherProject.NestedLevel + 1;
            }
        }

        /// <summary>
        /// Appends the simulation, sets the back reference the inverse mapping needs, and advances
        /// NextSimID. It neither checks for duplicates nor assigns the simulation's SimulationID.
        /// </summary>
        public virtual void AddSimulation(Simulation Sim)
        {
            this.simulations.Add(Sim);
            Sim.Project = this;
            this.NextSimID++; 
        }

        public override string ToString()
        {
            return Name;
        }
        #endregion

        #region Serialization                                                     
        /// <summary>
        /// Simulation is passed as an extra known type. File.CreateText overwrites an existing
        /// file. Members marked XmlIgnore, such as ID, ChildProjects and Solutions, are not
        /// written.
        /// </summary>
        public static void Serialize(string file, Project project)
        {
            XmlSerializer ser = new XmlSerializer(project.GetType(), new Type[] { typeof(Simulation) });
            StreamWriter writer = File.CreateText(file);
            ser.Serialize(writer, project);
            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// DTD processing is ignored and the resolver is null, so reading fetches no external DTDs
        /// or entities. The loaded project has ID 0, since ID is not part of the XML.
        /// </summary>
        public static Project Deserialize(string file)
        {
            XmlSerializer ser = new XmlSerializer(typeof(Project));
            StreamReader reader = File.OpenText(file);
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            Project loadedProject = (Project)ser.Deserialize(XmlReader.Create(reader, settings));
            reader.Close();

            return loadedProject;
        }
        #endregion

        /// <summary>
        /// Equality rests on ID alone, so two unsaved projects, both with ID 0, compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (obj is Project && ((Project)obj).ID == this.ID)
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// A named set of projects whose SolutionName is declared unique in the schema.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class Solution : ISolution
    {
        #region Properties

        private IList<Project> projects = new List<Project>();
        private int id;

        [Generator(1, Class = "native")]
        [Id(Name = "ID")]
        public virtual int ID
        {
            get { return id; }
            set { id = value; }
        }

        private string solutionName;

        [Property(Unique = true)]
        public virtual string SolutionName
        {
            get { return solutionName; }
            set { solutionName = value; }
        }

        [Bag(Table = "ProjectInSolution", Generic = true, Cascade = "save-update")]
        [Key(1, Column = "SOLUTION_ID")]
        [ManyToMany(2, Column = "PROJECT_ID", ClassType = typeof(Project))]
        public virtual IList<Project> Projects
        {
            get { return this.projects; }
            set { this.projects = value; }
        }

        /// <summary>
        /// Builds a new list on each read by depth-first preorder. For example, Projects [A, B],
        /// where A has child C, gives [A, C, B].
        /// </summary>
        public virtual IList<Project> ProjectsWithChildren
        {
            get
            {
                IList<Project> returnList = new List<Project>();

                foreach(Project project in Projects)
                    addProjectToList(returnList, project);

                return returnList;
            }
        }

        #endregion

        #region Constructor
        public Solution()
        {
        }
        public Solution(string Name)
            : this()
        {
            SolutionName = Name;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the project and then recurses into its children. A project reachable along two
        /// paths appears twice.
        /// </summary>
        private void addProjectToList(IList<Project> returnList, Project project)
        {
            returnList.Add(project);

            foreach (Project childProject in project.ChildProjects)
                addProjectToList(returnList, childProject);
        }

        /// <summary>
        /// Compares by ID only, like Project.Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (obj is Solution && ((Solution)obj).ID == this.ID)
                return true;
            else
                return false;
        }

        #endregion
    }

    [Class(DynamicUpdate = true)]
    [Serializable]
    [DataContract]
    public class Simulation
    {
        #region Properties

        private IList<Simulation> childSimulations = new List<Simulation>();
        private IList<ModuleInSimulation> modules = new List<ModuleInSimulation>();
        private string description;

        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        [DataMember]
        public virtual int ID { get; set; }

        [Property]
        [DataMember]
        public virtual int SimulationID { get; set; }

        [Property]
        [DataMember]
        public virtual string Name { get; set; }

        /// <summary>
        /// The setter keeps at most the first 3999 characters, and null stays null. Example: 5000
        /// characters keep the first 3999.
        /// </summary>
        [Property(Length = 3999)]
        public virtual string Description
        {
            get { return this.description; }

            set
            {
                if (value != null) this.description = value.Substring(0, Math.Min(value.Length, 3999)); 
                else this.description = value;
            }
        }

        [Property]
        public virtual bool UseSpecificDtm { get; set; }

        [Property]
        public virtual string SpecificDtmFile { get; set; }

        [Property]
        public virtual bool IsTemplateSimulation { get; set; }

        /// <summary>
        /// Join-fetched, so loading a simulation loads its project in the same query. The
        /// PROJECT_ID column matches the key of Project.Simulations.
        /// </summary>
        [ManyToOne(Column = "PROJECT_ID", Fetch = FetchMode.Join)]
        public virtual Project Project { get; set; }

        /// <summary>
        /// Uses SIMULATION_ID, the same column ChildSimulations is keyed on. A simulation's
        /// children are therefore the simulations whose PreviousSimulation points to it.
        /// </summary>
        [ManyToOne(Column = "SIMULATION_ID")]
        public virtual Simulation PreviousSimulation { get; set; }

        [Key(1, Column = "SIMULATION_ID")]
        [OneToMany(2, ClassType = typeof(Simulation))]
        [XmlIgnore]
        [Bag(Name = "ChildSimulations", Inverse = true, Cascade = "all-delete-orphan")]
        public virtual IList<Simulation> ChildSimulations
        {
            get { return childSimulations; }
            set { childSimulations = value; }
        }

        /// <summary>
        /// Inverse on SIMULATION_ID, matching ModuleInSimulation.Simulation. Module rows are
        /// deleted with their simulation or when removed from the list.
        /// </summary>
        [OneToMany(2, ClassType = typeof(ModuleInSimulation))]
        [XmlIgnore]
        [Bag(Name = "Modules", Inverse = true, Cascade = "all-delete-orphan")]
        [Key(1, Column = "SIMULATION_ID")]
        public virtual IList<ModuleInSimulation> Modules
        {
            get { return modules; }
            set { modules = value; }
        }

        #endregion

        #region Constructors

        public Simulation()
        {
            IsTemplateSimulation = false;
        }

        /// <summary>
        /// Sets the per-project SimulationID, not the database ID. For example, 3 gives the name
        /// "Sim #3".
        /// </summary>
        public Simulation(int id): this()
        {
            SimulationID = id;
            Name = "Sim #" + SimulationID;
        }

        #endregion

        #region Methods

        public override string ToString() 
        {
            return Name;
        }

        #endregion
    }
    /// <summary>
    /// Places a module in a simulation and derives that module's file paths from the simulation and
    /// its project.
    /// </summary>
    [Class(DynamicUpdate = true)]
    [Serializable]
    public class ModuleInSimulation
    {
        #region Fields
        private int id;
        private Simulation simulation;
        private Module module;
        private string moduleName = null;
        #endregion

        #region Properties

        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual int ID
        {
            get { return id; }
            set { id = value; }
        }
        [ManyToOne(Column = "SIMULATION_ID")]
        public virtual Simulation Simulation
        {
            get { return simulation; }
            set { simulation = value; }
        }

        /// <summary>
        /// Still mapped and join-fetched, because ModuleName falls back to it when no name is
        /// stored.
        /// </summary>
        [ManyToOne(Column = "MODULE_ID", Fetch = FetchMode.Join)]
        [Obsolete("Use ModuleName instead")]
        public virtual Module Module
        {
            get { return module; }
            set { module = value; }
        }

        [Property]
        public virtual string ModuleName
        {
            // When no name is stored, the getter copies Module.ModuleName into the field, so
            // Module must be set in that case or the read throws NullReferenceException.
            get 
            {
                if (string.IsNullOrEmpty(moduleName))
                    moduleName = this.Module.ModuleName;
                return moduleName; 
            }
            
            set { moduleName = value; }
        }

        /// <summary>
        /// Recomputed on every read, and needs Simulation and its Project set. For example,
        /// ModuleName "Hydrodynamic" with SimulationID 4 gives DataDirectory\Hydrodynamic_4.dat.
        /// </summary>
        public virtual string DataFileName
        {
            get
            {
                return Path.Combine(this.Simulation.Project.DataDirectory, this.ModuleName + "_" + this.Simulation.SimulationID + ".dat");
            }
        }

        /// <summary>
        /// Goes through ResDirectory, so reading it creates the res folder when missing.
        /// </summary>
        public virtual string HDFFileName
        {
            get
            {
                return Path.Combine(this.Simulation.Project.ResDirectory, this.ModuleName + "_" + this.Simulation.SimulationID + ".hdf5");
            }
        }

        /// <summary>
        /// Holds the cached or overridden final file path. It has no mapping attribute, so it is
        /// lost on reload.
        /// </summary>
        private string _finalFile = null;

        /// <summary>
        /// Computed once and cached, so later changes to ModuleName or the simulation do not update
        /// it. Setting null makes the next read compute it again.
        /// </summary>
        public virtual string FinalFileName
        {
            get
            {
                if(_finalFile == null)
                    _finalFile = Path.Combine(this.Simulation.Project.ResDirectory, this.ModuleName + "_" + this.Simulation.SimulationID + ".fin");

                return _finalFile;
            }
            set
            {
                _finalFile = value;
            }
        }



        #endregion

        #region Constructors

        public ModuleInSimulation()
        {
        }

        #endregion
    }
    #endregion
}
