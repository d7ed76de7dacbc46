/*
 * Loads a whitespace-separated radar site list into static lookup tables keyed by upper-cased site
 * ID and answers lookups by ID. Ingest replaces RadarEntries and All with fresh collections, and
 * Add and getRadar work on whatever Ingest last built, so Ingest must run before either.
 */
using GURU2.Rendering;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace GURU2.Data.Metadata
{
    public class RadarIndex
    {
        /// <summary>
        /// Set to 1 only when the file cannot be opened; nothing here resets it to 0.
        /// </summary>
        public static int Error = 0; //0 = good, 1 = file read failed
        public static Dictionary<string, Radar> RadarEntries;
        public static List<Radar> All;

        public static void Ingest(string path)
        {
            RadarEntries = new Dictionary<string, Radar>();
            All = new List<Radar>();
            StreamReader sr;
            try
            {
                sr = new StreamReader(path);
            }
            catch
            {
                Error = 1;
                return;
            }
            // Lines are split on carriage returns after line feeds are removed, so the file needs
            // CR or CRLF endings. The first line is skipped as a header, and blank or ';' lines
            // are ignored.
            var t = sr.ReadToEnd().Replace("\n", "").Split('\r');
            for (int i = 1; i < t.Length; i++)
            {
                if (t[i].Length == 0) continue;
                if (t[i].StartsWith(";")) continue;
                // Columns are ID, WFO, latitude, longitude, elevation and tower height, then an
                // optional seventh token stored in State and the remaining tokens joined with
                // single spaces into Location. A row with fewer than six tokens, a bad number or a
                // repeated ID throws out of Ingest.
                var v = t[i].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                string ID = v[0].ToUpper();
                double Latitude = Convert.ToDouble(v[2], CultureInfo.InvariantCulture);
                double Longitude = Convert.ToDouble(v[3], CultureInfo.InvariantCulture);
                double Elevation = Convert.ToDouble(v[4], CultureInfo.InvariantCulture);
                double TowerHeight = Convert.ToDouble(v[5], CultureInfo.InvariantCulture);
                string wfo = "";
                if (v.Length >= 7) wfo = v[6];
                string loc = "";
                for (int j = 7; j < v.Length; j++)
                    loc += (v[j] + " ");
                loc = loc.TrimEnd();
                
                {
                    Radar r = new Radar(Double.NegativeInfinity);
                    r.Name = ID;
                    r.Latitude = Latitude;
                    r.Longitude = Longitude;
                    r.AltitudeMSL = Elevation;
                    r.AntennaHeightAGL = TowerHeight;
                    r.WFO = v[1].ToUpper();
                    r.Location = loc;
                    r.State = wfo;
                    RadarEntries.Add(ID, r);
                    All.Add(r);
                }
            }
        }
        /// <summary>
        /// Exact, case-sensitive key match; returns null for unknown IDs.
        /// </summary>
        public static Radar getRadar(string ID)
        {
            if (RadarEntries.ContainsKey(ID)) return RadarEntries[ID];
            else return null;
        }

        /// <summary>
        /// Registers the radar only in RadarEntries, not in All, and stores just the ID, position,
        /// elevation and tower height; a repeated ID throws.
        /// </summary>
        public static void Add(string ID, double Latitude, double Longitude, 
            double Elevation, double TowerHeight, double Beamwidth, double Frequency)
        {
            Radar r = new Radar(Double.NegativeInfinity);
            r.Name = ID;
            r.Latitude = Latitude;
            r.Longitude = Longitude;
            r.AltitudeMSL = Elevation;
            r.AntennaHeightAGL = TowerHeight;
            RadarEntries.Add(ID, r);
        }

       
    }
}
