using System.Runtime.CompilerServices;

namespace MOHID.Studio.UI.Properties.Tida.Properties
{
    /// <summary>The strings and image of the tidal tool (Resources.resx beside this file).</summary>
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("MOHID.Studio.UI.Properties.Tida.Properties.Resources", typeof(Resources).Assembly)); }
        }

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        private static string S([CallerMemberName] string name = null) { return ResourceManager.GetString(name, Culture); }

        private static global::System.Drawing.Bitmap B([CallerMemberName] string name = null) { return (global::System.Drawing.Bitmap)ResourceManager.GetObject(name, Culture); }

        public static string DlgTidalTool_kryptonButtonRemoveAllPoints_Click_Remove_all_points { get { return S(); } }
        public static string DlgTidalTool_kryptonButtonRemoveAllPoints_Click_Remove_all_the_points_ { get { return S(); } }
        public static string DlgTidalTool_kryptonButtonRemovePoint_Click_Remove_points { get { return S(); } }
        public static string DlgTidalTool_kryptonButtonRemovePoint_Click_Remove_the_selected_point_ { get { return S(); } }
        public static string DlgTidalTool_kryptonButtonRun_Click_File_not_found { get { return S(); } }
        public static string DlgTidalTool_kryptonButtonRun_Click_Invalid_path { get { return S(); } }
        public static string DlgTidalTool_kryptonButtonRun_Click_The_Tide_nc_file_was_not_found { get { return S(); } }
        public static string DlgTidalTool_kryptonButtonRun_Click_The_path_selected_for_the_output_file_is_not_valid_ { get { return S(); } }
        public static string DlgTidalTool_kryptonButtonRun_Click_The_path_selected_for_the_points_file_is_not_valid_ { get { return S(); } }
        public static string DlgTidalTool_processTidalTool_ { get { return S(); } }
        public static string DlgTidalTool_processTidalTool_An_unexpected_error_has_occurred_ { get { return S(); } }
        public static string DlgTidalTool_processTidalTool_Error { get { return S(); } }
        public static string DlgTidalTool_savePoints_Error_while_saving_the_xyz_file { get { return S(); } }
        public static string Dlg_TidalTool_NoDTMSelected { get { return S(); } }
        public static global::System.Drawing.Bitmap TidalTool { get { return B(); } }
    }
}
