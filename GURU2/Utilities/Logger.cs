/*
 * Keeps a CSV event log with one file per run. Initialize deletes files in the Logs folder whose
 * names parse as a timestamp more than 30 days older than now. It then creates a new file with a
 * header row and stores its path in the static LogPath. Log appends one row per call, opening and
 * closing the writer each time, so nothing stays open between calls. Log relies on Initialize
 * having set LogPath first.
 */
using System;
using System.Text;
using System.IO;
using System.Globalization;

namespace GURU2.Utilities
{
    public class Logger
    {
        #region Fields

        static string LogPath;

        #endregion

        #region Methods

        public static void Initialize()
        {
            // Clear out old log files
            DateTime t = DateTime.Now;
            string[] LogFiles = Directory.GetFiles(ApplicationData.Folders["Logs"]);
            foreach (string s in LogFiles)
            {
                DateTime fid = new DateTime(0);
                try
                {
                    // Parses the part of the full path after the last backslash, which is expected
                    // in the form yyyyMMdd_HHmmss.csv.
                    fid = DateTime.ParseExact(s.Substring(s.LastIndexOf('\\') + 1), "yyyyMMdd'_'HHmmss'.csv'", CultureInfo.InvariantCulture);
                }
                catch
                {
                    
                }
                if ((t - fid).TotalDays > 30.0)
                {
                    // File is older than 30 days
                    try
                    {
                        File.Delete(s);
                    }
                    catch
                    {

                    }
                }
            }

            // Create new log file
            string tstamp = t.ToString("yyyyMMdd'_'HHmmss");
            // The folder string is joined without a separator, so it must already end with one.
            LogPath = ApplicationData.Folders["Logs"] + tstamp + ".csv";
            StreamWriter sw = new StreamWriter(LogPath);
            sw.WriteLine("Date,Source,Message");
            sw.Close();

        }

        public static void Log(string Source, string Message)
        {
            // Calls whose Source is "Logger" are dropped and never written to the file.
            if (Source == "Logger")
                return;

            // Write to log file
            try
            {
                string t = DateTime.Now.ToString("yyyy/MM/dd' '" + "HH:mm:ss");
                // Opens in append mode with UTF-8, so each row goes after the header written by
                // Initialize.
                StreamWriter sw = new StreamWriter(LogPath, true, Encoding.UTF8);
                sw.WriteLine(t + "," + Source + "," + Message);
                sw.Close();
            }
            catch
            {
                Program.Print(System.Drawing.Color.Red, "Logger", "ERROR: Unable to log event! Is the log file in use?");
            }
            
        }

        #endregion
    }
}
