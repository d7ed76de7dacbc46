/*
 * Reads one single-sweep radar NetCDF file into public fields and jagged ray data, and separately
 * builds a display name for a sensor file. Load opens the dataset, maps every variable name to its
 * ID so the private Get helpers can fetch variables by name, reads global attributes and
 * variables, then disposes the dataset. Every helper read must happen before that disposal, since
 * the helpers go through NCData. GetSensorName is static and opens its own dataset, so it needs no
 * loaded instance.
 */
using Microsoft.Research.Science.Data;
using Microsoft.Research.Science.Data.NetCDF4;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace GURU2.Data.DataSources
{
    public class NormanNC
    {
        string SourcePath;
        public string Moment; public string Unit;
        public string RadarName = "UNKNOWN", PlatformType = "UNKNOWN", InstrumentName = "UNKNOWN", PrimaryAxis = "UNKNOWN";
        public float[] Azimuths, Elevations, Roll, RotationAngles, Frequencies = null, Ranges, GateSize;
        public float[][] Data;
        /// <summary>
        /// Position fields start at negative infinity and FixedAngle likewise, so a value never set
        /// by Load can be told apart from a real zero.
        /// </summary>
        public double Latitude = double.NegativeInfinity, Longitude = double.NegativeInfinity, Altitude = double.NegativeInfinity;
        public float Heading = float.NegativeInfinity, RangeToFirstGate, NyquistVelocity, UnambiguousRange;
        public DateTime[] Times;
        public float[] BeamSize = null;
        public float FixedAngle = float.NegativeInfinity;
        public DateTime StartTime, EndTime;
        public int GatesPerRay = 0;
        public string path;
        /// <summary>
        /// Open only while Load runs; it is disposed and set back to null at the end of Load.
        /// </summary>
        NetCDFDataSet NCData = null;
        /// <summary>
        /// Maps variable names to dataset IDs for the Get helpers; Add throws if two variables
        /// share a name.
        /// </summary>
        Dictionary<string, int> VariableIDs = null;

        /// <summary>
        /// All fields are filled by Load; any exception from opening or reading the file reaches
        /// the caller unchanged.
        /// </summary>
        public NormanNC(string path)
        {
            SourcePath = path;
            try
            {
                Load(path);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Attribute lookups use the dictionary indexer, so a file missing Latitude, Longitude,
        /// Height, Elevation, RangeToFirstGate, Time, TypeName, MissingData, RangeFolded or
        /// radarName-value throws KeyNotFoundException.
        /// </summary>
        public void Load(string path)
        {
            this.path = path;
            NCData = new NetCDFDataSet(path, ResourceOpenMode.ReadOnly);
            Dictionary<string, object> Metadata = NCData.Metadata.AsDictionary();
            VariableIDs = new Dictionary<string, int>();
            foreach (Variable var in NCData.Variables) VariableIDs.Add(var.Name, var.ID);

            RadarName = Metadata["radarName-value"].ToString();
            InstrumentName = Metadata["radarName-value"].ToString();
            // The file carries no frequency here, so one fixed value is always assigned.
            Frequencies = new float[] { 9.5e+9f };
            Latitude = Convert.ToDouble(Metadata["Latitude"], CultureInfo.InvariantCulture);
            Longitude = Convert.ToDouble(Metadata["Longitude"], CultureInfo.InvariantCulture);
            Altitude = Convert.ToDouble(Metadata["Height"], CultureInfo.InvariantCulture);
            Heading = 0f;
            FixedAngle = Convert.ToSingle(Metadata["Elevation"], CultureInfo.InvariantCulture);
            RangeToFirstGate = Convert.ToSingle(Metadata["RangeToFirstGate"], CultureInfo.InvariantCulture);
            GateSize = GetFloatArray("GateWidth");
            BeamSize = GetFloatArray("Beamwidth");
            // Both spellings of the beam width variable are tried, in this order.
            if (BeamSize == null) BeamSize = GetFloatArray("BeamWidth");
            if (Metadata.ContainsKey("Nyquist_Vel-value")) NyquistVelocity = Convert.ToSingle(Metadata["Nyquist_Vel-value"], CultureInfo.InvariantCulture);
            // The attribute is scaled by 1000, so 230 becomes 230000.
            if (Metadata.ContainsKey("MaximumRange-value")) UnambiguousRange = Convert.ToSingle(Metadata["MaximumRange-value"], CultureInfo.InvariantCulture) * 1000f;

            // A NyquistVelocity variable, when present, overrides the attribute read above, and
            // only its first element is used.
            var nyq = GetFloatArray("NyquistVelocity"); if (nyq != null) NyquistVelocity = nyq[0];
            // Negative azimuths are wrapped into the positive range, so -10 becomes 350. This
            // throws if the file has no Azimuth variable.
            Azimuths = GetFloatArray("Azimuth").Select(x =>
            {
                if (x < 0f) return x + 360f; else return x;
            }).ToArray();
            Elevations = GetFloatArray("Elevation");
            // Without an Elevation variable, every ray is given the fixed sweep elevation, one
            // value per azimuth.
            if (Elevations == null && Metadata.ContainsKey("Elevation")) Elevations = Azimuths.Select(x => Convert.ToSingle(Metadata["Elevation"], CultureInfo.InvariantCulture)).ToArray();
            int TotalTime = Convert.ToInt32(Metadata["Time"]);

            // All rays share the Time attribute as seconds from 1970, and ray i is offset by i
            // milliseconds, so ray 3 gets Time plus 3 ms and the timestamps stay distinct and
            // increasing.
            Times = new DateTime[Azimuths.Length]; for (int i = 0; i < Azimuths.Length; i++) Times[i] = new DateTime(1970, 1, 1).AddSeconds(TotalTime).AddMilliseconds(i);

            Moment = Metadata["TypeName"].ToString();
            // The moment values come from whichever variable the map enumerates first.
            float[,] TempData = Get2DFloatArray(VariableIDs.ElementAt(0).Key);
            float MD = Convert.ToSingle(Metadata["MissingData"], CultureInfo.InvariantCulture);
            float RF = Convert.ToSingle(Metadata["RangeFolded"], CultureInfo.InvariantCulture);

            Data = new float[TempData.GetLength(0)][];
            for (int i = 0; i < TempData.GetLength(0); i++)
            {
                Data[i] = new float[TempData.GetLength(1)];
                for (int j = 0; j < TempData.GetLength(1); j++)
                {
                    float val = TempData[i, j];
                    // Sentinel values are matched exactly: the MissingData value becomes negative
                    // infinity and the RangeFolded value becomes NaN, so later code can tell them
                    // apart.
                    if (val == MD) val = float.NegativeInfinity; else if (val == RF) val = float.NaN;
                    Data[i][j] = val;
                }
            }
            Metadata = null;

            NCData.Dispose(); NCData = null;
        }

        private int[] GetIntegerArray(string Name)
        {
            if (!VariableIDs.ContainsKey(Name)) return null;
            return (int[])NCData.Variables.GetByID(VariableIDs[Name]).GetData();
        }
        /// <summary>
        /// Returns null when no variable has that name; the cast throws if the variable is not a
        /// one-dimensional float array.
        /// </summary>
        private float[] GetFloatArray(string Name)
        {
            if (!VariableIDs.ContainsKey(Name)) return null;
            return (float[])NCData.Variables.GetByID(VariableIDs[Name]).GetData();
        }
        private float[,] Get2DFloatArray(string Name)
        {
            if (!VariableIDs.ContainsKey(Name)) return null;
            return (float[,])NCData.Variables.GetByID(VariableIDs[Name]).GetData();
        }
        private double[] GetDoubleArray(string Name)
        {
            if (!VariableIDs.ContainsKey(Name)) return null;
            return (double[])NCData.Variables.GetByID(VariableIDs[Name]).GetData();
        }
        private string GetCharacterArray(string Name)
        {
            if (!VariableIDs.ContainsKey(Name)) return null;
            Variable var = NCData.Variables.GetByID(VariableIDs[Name]);
            var t = var.TypeOfData;
            var x = var.GetData();
            return "test";
        }
        private string GetHDF5CharacterArray(string Name)
        {
            if (VariableIDs != null && !VariableIDs.ContainsKey(Name)) return null;
            long fid = 0;
            string output;
            try
            {
                fid = HDF.PInvoke.H5F.open(path, 0, 0);
                byte[] ds = Utilities.HDFExtensions.Read1DArray<byte>(fid, Name).ToArray();
                string temp = Encoding.UTF8.GetString(ds);
                string CharRead = temp.Replace("\0", "").Trim();
                HDF.PInvoke.H5F.close(fid); fid = 0;
                output = CharRead;
            }
            catch (Exception)
            {
                output = "";
            }

            return output;
        }

        /// <summary>
        /// Picks the longer of instrument and site name, except that an instrument name containing
        /// "DOW" always wins. For example, instrument "KTLX" and site "Twin Lakes" give "Twin
        /// Lakes". The result of Radar.GetBand for the first frequency is appended in parentheses.
        /// </summary>
        public static string GetSensorName(DataFile df)
        {
            NetCDFDataSet NCData = new NetCDFDataSet(df.FilePath);
            Dictionary<string, object> Metadata = NCData.Metadata.AsDictionary();
            Dictionary<string, int> VariableIDs = new Dictionary<string, int>();
            foreach (Variable var in NCData.Variables) VariableIDs.Add(var.Name, var.ID);

            string radarName = Metadata["instrument_name"].ToString();
            string siteName = Metadata["site_name"].ToString();

            // If the frequency variable is absent, the catch leaves this one-element array, so
            // element 0 is zero.
            float[] frequencies = new float[1];
            try
            {
                frequencies = (float[])NCData.Variables.GetByID(VariableIDs["frequency"]).GetData();
            }
            catch
            {
            }
            Metadata = null;
            NCData.Dispose();

            var name = radarName;
            if (siteName.Length > radarName.Length) name = siteName;
            if (radarName.Contains("DOW")) name = radarName;

            return name + " (" + Radar.GetBand(frequencies[0]) + ")";
        }
        public static bool isNormanNC(Stream s)
        {
            return true;
        }

        public static int[] HDFLock = new int[1];
    }
}
