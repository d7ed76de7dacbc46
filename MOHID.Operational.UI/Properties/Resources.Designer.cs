namespace MOHID.Operational.UI.Properties
{
    /// <summary>The strings and images of Resources.resx.</summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("MOHID.Operational.UI.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static System.Drawing.Bitmap Add { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Add", Culture); } }
        internal static System.Drawing.Bitmap Delete { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Delete", Culture); } }
        internal static System.Drawing.Bitmap Edit { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Edit", Culture); } }
        internal static System.Drawing.Bitmap Folder { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Folder", Culture); } }
        internal static string DlgImportFileFromDriveDetails_btnOK_Click_Invalid_File_Watcher { get { return ResourceManager.GetString("DlgImportFileFromDriveDetails_btnOK_Click_Invalid_File_Watcher", Culture); } }
        internal static string DlgImportFileFromDriveDetails_DlgImportFileFromDriveProperties_Load_HDF_Watcher_File { get { return ResourceManager.GetString("DlgImportFileFromDriveDetails_DlgImportFileFromDriveProperties_Load_HDF_Watcher_File", Culture); } }
        internal static string DlgImportFileFromDriveDetails_DlgImportFileFromDriveProperties_Load_Time_Series_Watcher_File { get { return ResourceManager.GetString("DlgImportFileFromDriveDetails_DlgImportFileFromDriveProperties_Load_Time_Series_Watcher_File", Culture); } }
        internal static string DlgImportFileFromDriveDetails_DlgImportFileFromDriveProperties_Load__Select____ { get { return ResourceManager.GetString("DlgImportFileFromDriveDetails_DlgImportFileFromDriveProperties_Load__Select____", Culture); } }
        internal static string DlgModelDomainLocalAddOrEdit_btnAdd_Click_1 { get { return ResourceManager.GetString("DlgModelDomainLocalAddOrEdit_btnAdd_Click_1", Culture); } }
        internal static string DlgModelDomainLocalAddOrEdit_btnOK_Click_Invalid_Model_Domain { get { return ResourceManager.GetString("DlgModelDomainLocalAddOrEdit_btnOK_Click_Invalid_Model_Domain", Culture); } }
        internal static string DlgModelDomainRemoteAddOrEdit_btnOK_Click_Invalid_Model_Domain { get { return ResourceManager.GetString("DlgModelDomainRemoteAddOrEdit_btnOK_Click_Invalid_Model_Domain", Culture); } }
    }
}
