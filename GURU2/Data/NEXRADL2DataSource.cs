/*
 * Radar data source that serves site data from a web directory. The reader constructor loads name,
 * URL, interval and favorites, normalizes the URL, fetches the site list and then creates its
 * selection window. DownloadSites reads grlevel2.cfg from the URL, collects each "site:" entry in
 * upper case and removes favorites that are no longer listed. ToStream writes the fields in the
 * order the constructor reads them.
 */
using System;
using System.Linq;
using System.Net;
using System.IO;
using System.Windows.Media.Media3D;
using Microsoft.Research.Science.Data;
using System.Runtime.Serialization.Formatters.Binary;

namespace GURU2.Data
{
    public class NEXRADL2DataSource : DataSource
    {
        public string URL = "";
        public RadarSelectWindow selectWindow;
        public NEXRADL2DataSource() { }
        public NEXRADL2DataSource(BinaryReader br)
        {
            Tag = "NEXRAD-L2";
            Name = ReadString(br); 
            URL = ReadString(br);
            IntervalSeconds = br.ReadInt32();
            int cnt = br.ReadInt32();
            for (int i = 0; i < cnt; i++) Favorites.Add(ReadString(br));
            if (!URL.EndsWith("/")) URL += "/";
            if (!URL.StartsWith("http://")&&!URL.StartsWith("https://")) URL = "http://" + URL;
            DownloadSites();
            // Created after DownloadSites so the window is built once the fetch has been tried.
            selectWindow = new RadarSelectWindow(this);
        }
        public override void DownloadSites()
        {
            try
            {
                string l = URL + "grlevel2.cfg";
                WebClient wc = new WebClient();
                string s = wc.DownloadString(l);
                Sites.Clear();
                string[] arr1 = s.Replace("\r", "").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                foreach(string line in arr1) { 
                    string[] arr2 = line.Split(' ');
                    // Site names are upper-cased, and Contains below compares exactly, so a
                    // favorite in lower case is removed.
                    if (arr2[0].ToLower() == "site:") Sites.Add(arr2[1].ToUpper());
                }
                for(int j =0;j<Favorites.Count;j++)
                {
                    if (!Sites.Contains(Favorites[j]))
                    {
                        // j-- steps back so the element that moves into slot j is checked on the
                        // next pass.
                        Favorites.RemoveAt(j--);
                    }
                }
                Initialized = true;
            }
            catch { }
        }
        public void Validate()
        {
            
        }
        public override int Test()
        {

            return -1;
        }
        public override void ToStream(BinaryWriter bw)
        {
            WriteString(bw, Name);
            WriteString(bw, URL);
            bw.Write(IntervalSeconds);
            bw.Write(Favorites.Count);
            foreach (string s in Favorites) WriteString(bw, s);
        }
        
    }
}
