/*
 * Registers five studio tools with MEF as IPlugInTool exports. Each tool passes DialogPlugInTool
 * its page, panel, caption, description and icon, plus a factory that builds the dialog to open
 * for a given scope. The add tools give their dialogs a fresh ModelDomain or ImportFileFromDrive.
 * The list tool reads every stored domain through an OperationalDAL in that scope.
 */
using System.ComponentModel.Composition;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;
using MOHID.Operational.UI.Properties;
using PT.FrameworkIntegration.UI.Interfaces;

namespace MOHID.Operational.UI
{
    /// <summary>
    /// The studio tools of the operational models (page "Data Base", panel "Operational Models"): each adds a
    /// model domain or a folder import that the server's operational plug-in runs, or lists the stored domains.
    /// </summary>
    [Export(typeof(IPlugInTool))]
    public class ModelDomainLocalAddTool : DialogPlugInTool
    {
        /// <summary>
        /// The new domain is flagged local before the dialog sees it. When it is later opened from
        /// the domain list, that flag sends it back to the local dialog.
        /// </summary>
        public ModelDomainLocalAddTool()
            : base("Data Base", "Operational Models", "Add Local Domain", "Adds a model domain that the server runs here.", Resources.Add,
                scope => new DlgModelDomainLocalAddOrEdit(scope, new ModelDomain { IsLocalDomain = true })) { }
    }

    [Export(typeof(IPlugInTool))]
    public class ModelDomainRemoteAddTool : DialogPlugInTool
    {
        /// <summary>
        /// A remote domain starts with an empty FTPConnectionInfo for the dialog to fill in.
        /// </summary>
        public ModelDomainRemoteAddTool()
            : base("Data Base", "Operational Models", "Add Remote Domain", "Adds a model domain whose results are fetched from an FTP site.", Resources.Add,
                scope => new DlgModelDomainRemoteAddOrEdit(scope, new ModelDomain { FTPConnectionInfo = new FTPConnectionInfo() })) { }
    }

    /// <summary>The stored model domains: Edit opens a local domain's dialog in its editing mode, or a remote domain's dialog.</summary>
    [Export(typeof(IPlugInTool))]
    public class ModelDomainsTool : DialogPlugInTool
    {
        /// <summary>
        /// Edit picks the dialog by IsLocalDomain. The cast to Form gives the conditional a common
        /// type, because the two dialog classes differ.
        /// </summary>
        public ModelDomainsTool()
            : base("Data Base", "Operational Models", "Model Domains", "Lists the model domains; Edit opens a domain.", Resources.Edit,
                scope => new DlgObjectList<ModelDomain>(scope, new OperationalDAL(scope).ModelDomain.GetAll(),
                    domain => domain.IsLocalDomain ? new DlgModelDomainLocalAddOrEdit(scope, domain) { EditingExistingModelDomain = true } : (Form)new DlgModelDomainRemoteAddOrEdit(scope, domain))) { }
    }

    [Export(typeof(IPlugInTool))]
    public class ImportHdfFolderAddTool : DialogPlugInTool
    {
        /// <summary>
        /// Passing false asks for the HDF form of the dialog, and the HDF folders already stored
        /// are passed along. The time series tool below passes true with its own list.
        /// </summary>
        public ImportHdfFolderAddTool()
            : base("Data Base", "Operational Models", "Add HDF Folder", "Adds a folder whose HDF results of a model domain the server imports.", Resources.Folder,
                scope => new DlgImportFileFromDriveDetails(scope, new ImportFileFromDrive(), false, new OperationalDAL(scope).ImportFileFromLocalDrive.GetAllHDF())) { }
    }

    [Export(typeof(IPlugInTool))]
    public class ImportTimeSeriesFolderAddTool : DialogPlugInTool
    {
        public ImportTimeSeriesFolderAddTool()
            : base("Data Base", "Operational Models", "Add Time Series Folder", "Adds a folder whose time series files the server imports.", Resources.Folder,
                scope => new DlgImportFileFromDriveDetails(scope, new ImportFileFromDrive(), true, new OperationalDAL(scope).ImportFileFromLocalDrive.GetAllTimeSeries())) { }
    }
}
