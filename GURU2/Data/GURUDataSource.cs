/*
 * Fixed FARM data source built on the NEXRAD-L2 type: its constructor sets the tag, name, base URL
 * and a 10-second interval, then fetches GURU.cfg from that URL. DownloadSites reads that file
 * line by line for "sensor:", "type:" and "path:" keywords, filling Sites, FileType and SubPath.
 */
using System;
using System.Net;
using System.Windows.Media.Media3D;
using Microsoft.Research.Science.Data;
using System.Runtime.Serialization.Formatters.Binary;

namespace GURU2.Data
{
    public class GURUDataSource : NEXRADL2DataSource
    {

        public string FileType = "unknown";
        public GURUDataSource() {
            Tag="FARM";
            Name = "FARM quicklooks";
            URL = "http://opendata.example/opendata/";
            IntervalSeconds = 10;
            DownloadSites();
        }

        public override void DownloadSites()
        {
            try
            {
                string l = URL + "GURU.cfg";
                WebClient wc = new WebClient();
                string s = wc.DownloadString(l);
                Sites.Clear();
                // Carriage returns are removed and empty lines dropped, so both LF and CRLF files
                // split into the same lines.
                string[] arr1 = s.Replace("\r", "").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string line in arr1)
                {
                    // Only the first space-separated token is matched; a line with no space makes
                    // arr2[1] throw, the empty catch swallows it, later lines are skipped and
                    // Initialized stays false.
                    string[] arr2 = line.Split(' ');
                    if (arr2[0].ToLower() == "sensor:") Sites.Add(arr2[1]);
                    if (arr2[0].ToLower() == "type:") FileType = arr2[1];
                    if (arr2[0].ToLower() == "path:") SubPath = arr2[1];
                }
                // Normalizes SubPath to have a slash at each end, for example "quick" becomes
                // "/quick/".
                if (!SubPath.StartsWith("/")) SubPath = "/" + SubPath;
                if (!SubPath.EndsWith("/")) SubPath = SubPath + "/";
                Initialized = true;
            }
            catch { }
        }
        public new void Validate()
        {

        }
        public override int Test()
        {

            return -1;
        }

    }
}
