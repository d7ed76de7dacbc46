using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GURU.Core.Data.Georeference
{
    /// <summary>
    /// Reads NMEA 0183 sentences from a TCP gateway: position, speed (knots) and GPS bearing from
    /// RMC, compass heading from HDT. Bearings are kept with their times for GetHeading.
    /// </summary>
    public static class NMEA
    {
        public static double LastLatitude = 0, LastLongitude = 0, LastSpeed = 0, LastBearing = 0, LastHeading = 0;
        static readonly List<KeyValuePair<DateTime, double>> Bearings = new List<KeyValuePair<DateTime, double>>();
        static Thread Reader;

        public static void Begin(IPEndPoint Gateway)
        {
            Reader = new Thread(() =>
            {
                try
                {
                    using (var client = new TcpClient())
                    {
                        client.Connect(Gateway);
                        var sr = new StreamReader(client.GetStream());
                        string line;
                        while ((line = sr.ReadLine()) != null) Parse(line);
                    }
                }
                catch (Exception e) { Interface.Print("nmea", e.Message); }
            }) { IsBackground = true, Name = "NMEA" };
            Reader.Start();
        }

        /// <summary>
        /// Takes one sentence ("$GPRMC,..." or "$HEHDT,..."); others are ignored.
        /// </summary>
        public static void Parse(string Sentence)
        {
            string[] f = Sentence.Split('*')[0].Split(',');
            if (f[0].Length < 6) return;
            var ci = CultureInfo.InvariantCulture;
            string type = f[0].Substring(3);
            if (type == "RMC" && f.Length > 9 && f[2] == "A")
            {
                LastLatitude = Degrees(f[3], f[4] == "S");
                LastLongitude = Degrees(f[5], f[6] == "W");
                LastSpeed = f[7] == "" ? 0 : double.Parse(f[7], ci);
                if (f[8] != "") LastBearing = double.Parse(f[8], ci);
                DateTime t = DateTime.ParseExact(f[9] + f[1].Split('.')[0], "ddMMyyHHmmss", ci, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                lock (Bearings) Bearings.Add(new KeyValuePair<DateTime, double>(t, LastBearing));
            }
            else if (type == "HDT" && f.Length > 1 && f[1] != "")
                LastHeading = double.Parse(f[1], ci);
        }

        static double Degrees(string ddmm, bool negative)
        {
            double v = double.Parse(ddmm, CultureInfo.InvariantCulture);
            double d = Math.Floor(v / 100) + (v % 100) / 60.0;
            return negative ? -d : d;
        }

        /// <summary>
        /// The GPS bearing of the fix nearest to time, among fixes from the reference time on (the
        /// last bearing when there is none).
        /// </summary>
        public static double GetHeading(DateTime Reference, DateTime time)
        {
            lock (Bearings)
            {
                var fixes = Bearings.Where(x => x.Key >= Reference.AddSeconds(-1)).ToList();
                if (fixes.Count == 0) return LastBearing;
                return fixes.OrderBy(x => Math.Abs((x.Key - time).TotalSeconds)).First().Value;
            }
        }
    }
}
