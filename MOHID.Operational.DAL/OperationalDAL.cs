using PT.FrameworkIntegration.DAL;

namespace MOHID.Operational.DAL
{
    /// <summary>
    /// <para>Implementa a interface com todos os objectos da DAL do módulo Operational.</para>
    /// </summary>
    public class OperationalDAL : IOperationalDAL
    {
        /// <summary>
        /// Access to the DAL of ImportedFile.
        /// </summary>
        public IImportedFileDAL ImportedFile { get; set; }
        /// <summary>
        /// Access to the DAL of ImportFileFromLocalDrive.
        /// </summary>
        public IImportFileFromDriveDAL ImportFileFromLocalDrive { get; set; }
        /// <summary>
        /// Access to the DAL of HDFFile.
        /// </summary>
        public IHDFFileDAL HDFFile { get; set; }
        /// <summary>
        /// Access to the DAL of HDFDataset.
        /// </summary>
        public IHDFDatasetDAL HDFDataset { get; set; }
        /// <summary>
        /// Access to the DAL of HDFFileInModelRun.
        /// </summary>
        public IHDFFileInModelRunDAL HDFFileInModelRun { get; set; }
        /// <summary>
        /// Access to the DAL of ModelDomain.
        /// </summary>
        public IModelDomainDAL ModelDomain { get; set; }
        /// <summary>
        /// Access to the DAL of ModelRun.
        /// </summary>
        public IModelRunDAL ModelRun { get; set; }
        /// <summary>
        /// Access to the DAL of RestartFile.
        /// </summary>
        public IRestartFileDAL RestartFile { get; set; }
        /// <summary>
        /// Access to the DAL of BoundaryCondition.
        /// </summary>
        public IBoundaryConditionDAL BoundaryCondition { get; set; }

        /// <summary>
        /// <para>Constroí uma instância da classe OperationalDAL.</para>
        /// </summary>
        /// <param name="scope"><para>Referência para o objecto ISessionScope.</para></param>
        public OperationalDAL(ISessionScope scope)
        {
            // Every DAL gets the same scope, so all of them share one session and their queries
            // and changes run in the same unit of work. A DAL built here with another scope would
            // no longer see entities loaded or pending through the others.
            this.ImportedFile = new MOHID.Operational.DAL.ImportedFileDAL(scope);
            this.ImportFileFromLocalDrive = new ImportFileFromDriveDAL(scope);
            this.HDFFile = new MOHID.Operational.DAL.HDFFileDAL(scope);
            this.HDFDataset = new MOHID.Operational.DAL.HDFDataSetDAL(scope);
            this.HDFFileInModelRun = new HDFFileInModelRunDAL(scope);
            // These DALs are only assigned here, and the setters let callers replace any of them
            // later. A replacement need not share this scope, so swapping one breaks the
            // single-session rule for that entity.
            this.ModelDomain = new MOHID.Operational.DAL.ModelDomainDAL(scope);
            this.ModelRun = new MOHID.Operational.DAL.ModelRunDAL(scope);
            this.RestartFile = new RestartFileDAL(scope);
            this.BoundaryCondition = new BoundaryConditionDAL(scope);
        }
    }
}
