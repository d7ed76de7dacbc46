// In the namespace the callers import (the server's Program, DlgTimeSeriesAddOrEdit and StudioModule all use
// CalviNor.Generic.UI.Controls; only StudioModule lacks CalviNor.Utils).
namespace CalviNor.Generic.UI.Controls
{
    /// <summary>The programs that share the dialogs, which show or hide parts for each.</summary>
    public enum CalviNorApplications { CalviNorHydrology, CalviNorSediments, ActionServer }

    public static class ApplicationName
    {
        /// <summary>The name the dialogs show for the program.</summary>
        public static string GetCalviNorApplicationName(CalviNorApplications application)
        {
            return application.ToString();
        }
    }
}
