using System.Runtime.CompilerServices;

namespace CalviNor.Plugins.Tools.Database.Snirh.Properties
{
    /// <summary>The strings and images of Resources.resx: the messages and the markers of the stations on the map.</summary>
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("CalviNor.Plugins.Tools.Database.Snirh.Properties.Resources", typeof(Resources).Assembly)); }
        }

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        private static string S([CallerMemberName] string name = null) { return ResourceManager.GetString(name, Culture); }

        private static global::System.Drawing.Bitmap B([CallerMemberName] string name = null) { return (global::System.Drawing.Bitmap)ResourceManager.GetObject(name, Culture); }

        public static string DlgSnirh_DlgSnirh_FormClosing_This_tool_can_not_be_closed_ { get { return S(); } }
        public static string DlgSnirh_DlgSnirh_FormClosing_Work_in_progress { get { return S(); } }
        public static string DlgSnirh_bw_DoWork_Error { get { return S(); } }
        public static string DlgSnirh_bw_DoWork_Failed_to_save_in_database { get { return S(); } }
        public static global::System.Drawing.Bitmap BlueMarker { get { return B(); } }
        public static global::System.Drawing.Bitmap Clean { get { return B(); } }
        public static global::System.Drawing.Bitmap Delete { get { return B(); } }
        public static global::System.Drawing.Bitmap Download { get { return B(); } }
        public static global::System.Drawing.Bitmap INAG { get { return B(); } }
        public static global::System.Drawing.Bitmap MarkerGrey { get { return B(); } }
        public static global::System.Drawing.Bitmap SelectPoint { get { return B(); } }
        public static global::System.Drawing.Bitmap YellowMarker { get { return B(); } }
    }
}
