using PT.FrameworkIntegration.DAL;

namespace MOHID.Operational.DAL
{
    /// <summary>
    /// <para>Interface com todos os objectos da DAL do módulo Operational.</para>
    /// </summary>
    public interface IOperationalDAL
    {
        /// <summary>
        /// Access to the DAL of ImportedFile.
        /// </summary>
        IImportedFileDAL ImportedFile { get; set; }
        /// <summary>
        /// Access to the DAL of ImportFileFromLocalDrive.
        /// </summary>
        IImportFileFromDriveDAL ImportFileFromLocalDrive { get; set; }
        /// <summary>
        /// Access to the DAL of HDFFile.
        /// </summary>
        IHDFFileDAL HDFFile { get; set; }
        /// <summary>
        /// Access to the DAL of HDFDataset.
        /// </summary>
        IHDFDatasetDAL HDFDataset { get; set; }
        /// <summary>
        /// Access to the DAL of HDFFileInModelRun.
        /// </summary>
        IHDFFileInModelRunDAL HDFFileInModelRun { get; set; }
        /// <summary>
        /// Access to the DAL of ModelDomain.
        /// </summary>
        IModelDomainDAL ModelDomain { get; set; }
        /// <summary>
        /// Access to the DAL of ModelRun.
        /// </summary>
        IModelRunDAL ModelRun { get; set; }
        /// <summary>
        /// Access to the DAL of RestartFile.
        /// </summary>
        IRestartFileDAL RestartFile { get; set; }
        /// <summary>
        /// Access to the DAL of BoundaryCondition.
        /// </summary>
        IBoundaryConditionDAL BoundaryCondition { get; set; }
    }
}
