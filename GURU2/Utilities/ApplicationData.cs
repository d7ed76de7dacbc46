using System;
using System.Collections.Generic;
using System.IO;

namespace GURU2.Utilities
{
    /// <summary>
    /// The application's folders. Each path ends with a directory separator, so file names are
    /// appended directly.
    /// </summary>
    public static class ApplicationData
    {
        public static Dictionary<string, string> Folders = new Dictionary<string, string>();

        static ApplicationData()
        {
            string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GURU2") + Path.DirectorySeparatorChar;
            Folders["Root"] = root;
            Folders["Executable"] = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            foreach (string name in new[] { "Configuration", "Exports", "Staging", "GIS", "Logs", "Palettes", "Polling", "Archive", "Deployments", "OpenStreetMap", "Test" })
                Folders[name] = root + name + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Creates every folder that does not exist yet.
        /// </summary>
        public static void SetupFolders()
        {
            foreach (string folder in Folders.Values) Directory.CreateDirectory(folder);
        }

        public static void Print(string Message)
        {
            Program.Print(System.Drawing.Color.Orange, "data", Message);
        }
    }
}
