/*
 * Describes a radar site and its beam, with NegativeInfinity marking unset numeric properties, and
 * classifies a frequency into a letter band. The constructor and SetFrequency keep Band in step
 * with Frequency.
 */
using GURU2.Rendering;
using System;
using System.Windows;
using Cudafy;
using Cudafy.Host;
using Cudafy.Translator;
using Microsoft.VisualBasic;
using GURU2.Data.Metadata;
using GURU2.IO;

namespace GURU2.Data
{
    public partial class Radar
    {
        public string Name = "<none>";
        public double Latitude = Double.NegativeInfinity;
        public double Longitude = Double.NegativeInfinity;
        public double AltitudeMSL = Double.NegativeInfinity;
        public double AntennaHeightAGL = Double.NegativeInfinity;
        public double AntennaHeading = Double.NegativeInfinity;
        public double AntennaSpeed = Double.NegativeInfinity;
        public double BeamWidth = 1;
        public double Frequency = Double.NegativeInfinity;
        public double Wavelength = Double.NegativeInfinity;
        public string WFO = "";
        public string Location = "";
        public string State = "";

        private int PRFCount = -1;
        public string Band;
        public double[] PRF;
        public double[] PRT;
        public double CombinedNyquist = Double.NegativeInfinity;
        public double[] Nyquist;
        public double[] Range;
            
        public Radar(double _Freq)
        {
            Frequency = _Freq;
            Band = GetBand(Frequency);
        }

        public void SetFrequency(double _Freq)
        {
            Frequency = _Freq;
            Band = GetBand(Frequency);
        }

        /// <summary>
        /// Values above 1000 are treated as hertz and divided down to gigahertz; others are taken
        /// as gigahertz already. Example: 2.8e9 becomes 2.8 and returns S, while 5.6 returns C.
        /// Ranges are half-open, so exactly 8 gives X. NegativeInfinity, NaN and anything outside 1
        /// to 110 return U.
        /// </summary>
        public static string GetBand(double Frequency)
        {
            if (Frequency > 1000) Frequency /= 1e9;

            if (Frequency >= 1 && Frequency < 2) return "L";
            else if (Frequency >= 2 && Frequency < 4) return "S";
            else if (Frequency >= 4 && Frequency < 8) return "C";
            else if (Frequency >= 8 && Frequency < 12) return "X";
            else if (Frequency >= 12 && Frequency < 18) return "Ku";
            else if (Frequency >= 18 && Frequency < 26.5) return "K";
            else if (Frequency >= 26.5 && Frequency < 40) return "Ka";
            else if (Frequency >= 40 && Frequency < 75) return "V";
            else if (Frequency >= 75 && Frequency < 110) return "W";
            else return "U";
        }
    }
}
