/*
 * Polls an HTTP directory for NEXRAD message files by downloading the text list at URL, then the
 * sensor name, then "dir.list", and turns each listed line into a WebFile.
 */
using GURU2.Data;
using GURU2.Data.DataSources;

using System;
using System.Collections.Generic;
using System.Net;

namespace GURU2.Polling
{
    public class GRLevelXPoller : HTTPPoller
    {
        public GRLevelXPoller(LiveDataSeries liveDataSeries, string Sensor, int IntervalMilliseconds, string Datastore, string URL)
            : base(liveDataSeries, Sensor, FileFormat.NEXRADMessage, IntervalMilliseconds, Datastore, URL)
        {
            // Passes the same arguments on to Initialize after the base constructor has run.
            Initialize(liveDataSeries, Sensor, IntervalMilliseconds, Datastore);
        }

        const string IAStateURL = "http://mesonet-nexrad.agron.iastate.edu/level2/raw/";

        public override List<WebFile> GetFiles()
        {
            List<WebFile> WebFiles = new List<WebFile>();

            try
            {
                string WebFileURL = URL + SensorName + "/" + "dir.list";

                WebClient wb = new WebClient();
                string Result = wb.DownloadString(WebFileURL);
                // Removing CR lets both CRLF and LF lists split on LF alone; empty lines are
                // dropped.
                string[] Results = Result.Replace("\r", "").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                
                foreach(string RawItem in Results)
                {
                    string[] Parts = RawItem.Trim().Split(' ');
                    // Each line needs at least two space-separated tokens, and the first must be
                    // an integer.
                    WebFile file = new WebFile(Parts[1], Convert.ToInt32(Parts[0]), FileFormat.NEXRADMessage);
                    WebFiles.Add(file);
                }
            }
            catch
            {
                // A download or parse failure is logged, and any files gathered before it are
                // still returned, possibly none.
                dbg("Unable to retrieve file list.");
            }

            return WebFiles;
        }
    }
}
