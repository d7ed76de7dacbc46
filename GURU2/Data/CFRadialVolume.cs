/*
 * Loads one CF/Radial radar volume from a NetCDF file into public arrays: per-ray geometry,
 * per-sweep indices, platform position, and each moment as a [moment][ray][gate] float array. The
 * constructor calls Load, which first reads string fields and frequencies through raw HDF5 calls
 * while holding a static lock. Load then opens the file with the NetCDF data set library, builds
 * the name-to-ID map that the 1D readers use, and fills defaults for missing fields. It treats the
 * variables with the largest element count as moments and converts each one through GetMomentData.
 * The private readers depend on df, NCData and VariableIDs set by Load, so they only work inside
 * Load before NCData is disposed. GetSensorName is a separate static path that opens the file on
 * its own to build a display name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Windows;
using System.IO;
using System.Windows.Interop;
using System.Windows.Controls;
using GURU2.Data.DataSources;
using HDF.PInvoke;
using Microsoft.Research.Science.Data;
using Microsoft.Research.Science.Data.NetCDF4;
using GURU2.Utilities;

namespace GURU2.Data
{
    public class CFRadialVolume
    {
        private string SourcePath;

        /// <summary>
        /// One-element array used only as a lock object; being static, it makes the HDF5 reads in
        /// Load run one at a time across every instance and thread.
        /// </summary>
        public static int[] HDFLock = new int[1];


        //Variables
        public string[] Moments;
        /// <summary>
        /// Parallel to Moments by index; if any moment lacks a units attribute, every entry becomes
        /// "unk.".
        /// </summary>
        public string[] Units;

        /// <summary>
        /// Negative azimuths are shifted by 360 when loaded, so -10 becomes 350.
        /// </summary>
        public float[] Azimuths;
        public float[] Elevations;
        public float[] RotationAngles;
        public float[] Ranges;

        /// <summary>
        /// Indexed [moment][ray][gate], with moment order matching Moments; each ray holds
        /// NumSamples gates, and fill values and padding gates are NegativeInfinity.
        /// </summary>
        public float[][][] Data;

        /// <summary>
        /// Replaced by the site name and then by the instrument name when either is non-empty and
        /// not "UNKNOWN".
        /// </summary>
        public string RadarName = "UNKNOWN";
        public string SiteName = "UNKNOWN";
        public string InstrumentName = "UNKNOWN";

        public double[] Times;
        /// <summary>
        /// These per-ray or per-sweep arrays come straight from the same-named NetCDF variables and
        /// stay null when the variable is absent, except where Load fills defaults.
        /// </summary>
        public float[] RotationCorrections;
        public float[] RangeToFirstGate;
        public float[] GateSize;
        public float[] NyquistVelocity;
        public float[] UnambiguousRange;
        public float[] Roll;
        public string PlatformType = "UNKNOWN";
        public string PrimaryAxis = "UNKNOWN";

        /// <summary>
        /// One string per element of sweep_mode; defaults to a single "azimuth_surveillance" entry
        /// when that variable can't be read.
        /// </summary>
        public string[] ScanMode = null;
        /// <summary>
        /// Taken from HDF5 "frequencies", else NetCDF "frequency", else a single NegativeInfinity
        /// entry.
        /// </summary>
        public float[] Frequencies = null; //Testing


        /// <summary>
        /// Position arrays are read as double with a float fallback; a dimensionless scalar
        /// variable yields a one-element array.
        /// </summary>
        public double[] Latitude = null;
        public double[] Longitude = null;
        public double[] Altitude = null;
        public float[] Heading = null;
        public float BeamSize = float.NegativeInfinity;

        public float[] FixedAngles = null;


        /// <summary>
        /// Ray index ranges for each sweep, read from sweep_start_ray_index and
        /// sweep_end_ray_index.
        /// </summary>
        public int[] SweepStartIndices = null;
        public int[] SweepEndIndices = null;

        /// <summary>
        /// Gates used by each ray; when ray_n_gates is absent, Load fills every entry with the full
        /// range count.
        /// </summary>
        public int[] GatesPerRay = null;
        /// <summary>
        /// Offset of each ray's first gate in a flat 1D moment array; GetMomentData reads it for
        /// one-dimensional moments.
        /// </summary>
        public int[] RayStartIndices = null;

        public DateTime StartTime;
        public DateTime EndTime;

        /// <summary>
        /// df, NCData and VariableIDs are shared between Load and the private readers; NCData is
        /// disposed and set to null at the end of Load.
        /// </summary>
        DataFile df = null;
        NetCDFDataSet NCData = null;
        Dictionary<string, int> VariableIDs = null;


        //Just in case
        public static bool isCFRadial(Stream s)
        {
            return true;
        }


        /// <summary>
        /// Builds "name (band)" from file metadata; the site name is chosen only when it is longer
        /// than the instrument name, and an instrument name containing DOW or COW always wins.
        /// </summary>
        public static string GetSensorName(DataFile df)
        {
            NetCDFDataSet NCData = new NetCDFDataSet(df.FilePath);
            MetadataDictionary Metadata = NCData.Metadata;
            Dictionary<string, object> MetadataDict = Metadata.AsDictionary();

            Dictionary<string, int> VariableIDs = new Dictionary<string, int>();
            foreach (Variable v in NCData.Variables)
                VariableIDs.Add(v.Name, v.ID);


            //Get the Site Name & Instrument Name
            string SiteName = MetadataDict.ContainsKey("site_name") ? MetadataDict["site_name"].ToString() : null;
            // The dictionary indexer throws if instrument_name is absent, so that attribute is
            // required here.
            string InstrumentName = MetadataDict["instrument_name"].ToString();
            // If the frequency variable is missing or can't be cast, Freq stays a one-element
            // array holding 0, and that 0 is what reaches GetBand.
            float[] Freq = new float[1];
            try
            {
                Freq = (float[])NCData.Variables.GetByID(VariableIDs["frequency"]).GetData();
            }
            catch { }

            Metadata = null;
            try
            {
                NCData.Dispose();
            }
            catch { }

            string RadarName = InstrumentName;
            if (SiteName != null && SiteName.Length > InstrumentName.Length)
                RadarName = SiteName;

            //Hacky
            if (InstrumentName.Contains("DOW")  || InstrumentName.Contains("COW"))
                RadarName = InstrumentName;

            // Only the first frequency is used to pick the band.
            return RadarName + " (" + GURU2.Data.Radar.GetBand(Freq[0]) + ")";
        }



        //Initialize
        public CFRadialVolume(DataFile df)
        {
            SourcePath = df.FilePath;

            //Open file load and decompress Azimuth and time information.
            try
            {
                // Any exception from Load is printed in red with its stack trace and swallowed, so
                // a constructed object may be only partly filled and callers must check fields for
                // null.
                Load(df);
            }
            catch (Exception err)
            {
                Program.Print(Color.Red, "CFRadial", err.Message);
                Program.Print(Color.Red, "CFRadial", err.StackTrace);
            }
            return;
        }




        public void Load(DataFile df)
        {
            // df must be stored before the lock because every HDF5 helper opens df.FilePath
            // itself.
            string path = df.FilePath;
            this.df = df;


            //Load

            //Multiple threads are reading huge HDF5 files?
            //Let's assume they are NetCDF's written in HDF5 and wrap the thing
            //Ugly hack until a multi-threaded version that works is found

            lock (HDFLock)
            {
                // Read Character HDF5 Arrays WITH HDF5NET since multithreading breaks
                var HDFMeta = GetHDF5Metadata();

                // Each helper opens and closes the file on its own; the character readers return
                // an empty string on failure and the 2D and float readers return null, which the
                // checks below turn into defaults.
                PlatformType = GetHDF5CharacterArray("platform_type");
                PrimaryAxis = GetHDF5CharacterArray("primary_axis");
                ScanMode = GetHDF5CharacterArray2D("sweep_mode");
                SiteName = GetHDF5MetadataCharacterArray("site_name");
                InstrumentName = GetHDF5MetadataCharacterArray("instrument_name");
                Frequencies = GetHDF5FloatArray("frequencies");
            }

            if (PlatformType.Length == 0)
                PlatformType = "fixed";
            if (PrimaryAxis.Length == 0)
                PrimaryAxis = "axis_z";
            if (ScanMode == null || ScanMode.Length == 0)
                ScanMode = new string[] { "azimuth_surveillance" };


            // The file is opened read-only for the NetCDF pass, after the HDF5 handles are closed.
            NCData = new NetCDFDataSet(df.FilePath, Microsoft.Research.Science.Data.ResourceOpenMode.ReadOnly); //Testing trying to force read only





            MetadataDictionary Metadata = NCData.Metadata;
            Dictionary<string, object> MetadataDict = Metadata.AsDictionary();

            // The name-to-ID map is what lets GetIntegerArray1D, GetFloatArray1D and
            // GetDoubleArray1D return null for absent variables instead of throwing.
            VariableIDs = new Dictionary<string, int>();
            foreach (Variable v in NCData.Variables)
                VariableIDs.Add(v.Name, v.ID);


            //Get the Site Name & Instrument Name
            if (SiteName != null && SiteName != "UNKNOWN" && SiteName.Length > 0)
                RadarName = SiteName;
            if (InstrumentName != null && InstrumentName != "UNKNOWN" && InstrumentName.Length > 0)
                RadarName = InstrumentName; //guess by site name is wrong.

            // Null here means the HDF5 read failed or found an empty array.
            if (Frequencies == null)
                Frequencies = GetFloatArray1D("frequency");
            if (Frequencies == null || Frequencies.Length == 0)
                Frequencies = new float[] { float.NegativeInfinity };


            // An absent variable returns null without throwing, leaving Latitude null; only a
            // present variable of a different stored type throws, and that is read again as float
            // and widened.
            try { Latitude = GetDoubleArray1D("latitude"); }
            catch
            {
                var FarrOfLat = GetFloatArray1D("latitude");
                Latitude = new double[FarrOfLat.Length];
                for (int i = 0; i < FarrOfLat.Length; i++)
                    Latitude[i] = FarrOfLat[i];
            }

            try { Longitude = GetDoubleArray1D("longitude"); }
            catch
            {
                var FarrOfLong = GetFloatArray1D("longitude");
                Longitude = new double[FarrOfLong.Length];
                for (int i = 0; i < FarrOfLong.Length; i++)
                    Longitude[i] = FarrOfLong[i];
            }

            try { Altitude = GetDoubleArray1D("altitude"); }
            catch
            {

                var FarrOfLat = GetFloatArray1D("altitude");
                Altitude = new double[FarrOfLat.Length];
                for (int i = 0; i < FarrOfLat.Length; i++)
                    Altitude[i] = FarrOfLat[i];

            }


            Heading = GetFloatArray1D("heading");

            FixedAngles = GetFloatArray1D("fixed_angle");

            RangeToFirstGate = GetFloatArray1D("ray_start_range");
            GateSize = GetFloatArray1D("ray_gate_spacing");

            NyquistVelocity = GetFloatArray1D("nyquist_velocity");
            UnambiguousRange = GetFloatArray1D("unambiguous_range");

            SweepStartIndices = GetIntegerArray1D("sweep_start_ray_index");
            SweepEndIndices = GetIntegerArray1D("sweep_end_ray_index");

            GatesPerRay = GetIntegerArray1D("ray_n_gates");
            RayStartIndices = GetIntegerArray1D("ray_start_index");

            // Azimuth is required: if the variable is absent, Select receives null and throws,
            // which aborts Load.
            Azimuths = GetFloatArray1D("azimuth").Select(x =>
                {
                    if (x < 0)
                        return x + 360;
                    else
                        return x;
                }
                ).ToArray();
            Elevations = GetFloatArray1D("elevation");
            RotationAngles = GetFloatArray1D("rotation");
            Ranges = GetFloatArray1D("range");

            Times = GetDoubleArray1D("time");

            Roll = GetFloatArray1D("roll");

            //Parse the start end times
            if (MetadataDict.ContainsKey("start_datetime"))
            {
                string s1 = MetadataDict["start_datetime"].ToString(); //Dunno why it seems to be twice as long as it should
                string s2 = MetadataDict["end_datetime"].ToString();

                // A value longer than 20 characters keeps its first 19 characters plus "Z", so a
                // 24-character value with fractional seconds fits the pattern; a 20-character
                // value is parsed unchanged.
                if (s1.Length > 20)
                    s1 = s1.Substring(0, 19) + "Z";

                if (s2.Length > 20)
                    s2 = s2.Substring(0, 19) + "Z";

                StartTime = DateTime.ParseExact(s1, "yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'", System.Globalization.CultureInfo.InvariantCulture);
                EndTime = DateTime.ParseExact(s2, "yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'", System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (MetadataDict.ContainsKey("start_time"))
            {
                StartTime = DateTime.ParseExact(MetadataDict["start_time"].ToString(), "yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'", System.Globalization.CultureInfo.InvariantCulture);
                EndTime = DateTime.ParseExact(MetadataDict["end_time"].ToString(), "yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'", System.Globalization.CultureInfo.InvariantCulture); 
            }
            else if (MetadataDict.ContainsKey("time_coverage_start"))
            {
                StartTime = DateTime.ParseExact(MetadataDict["time_coverage_start"].ToString(), "yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'", System.Globalization.CultureInfo.InvariantCulture);
                EndTime =   DateTime.ParseExact(MetadataDict["time_coverage_end"].ToString(), "yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'", System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                // Without any time metadata the volume spans the full DateTime range.
                StartTime = DateTime.MinValue;
                EndTime = DateTime.MaxValue;
            }

            //Check for some special cases:
            if (InstrumentName == "AIR")
            {
                Frequencies = new float[] { 9.55e9f };
                PrimaryAxis = "axis_z";
                ScanMode = new string[] { "PPI" };
                PlatformType = "fixed";

                GateSize = new float[NyquistVelocity.Length];
                UnambiguousRange = new float[NyquistVelocity.Length];
                RangeToFirstGate = new float[NyquistVelocity.Length];
                GateSize = new float[NyquistVelocity.Length];

                for (int i = 0; i < GateSize.Length; i++)
                    GateSize[i] = 30;

            }



            //Handle missing data that can't be passed into a volume object
            if (RangeToFirstGate == null && NyquistVelocity != null)
            {
                RangeToFirstGate = new float[NyquistVelocity.Length]; //testing
                Program.Print(Color.Red, "cfrad", "WARNING: range to first gate array not set. defaulting to 0.");
            }

            if (GateSize == null && NyquistVelocity != null)
            {
                GateSize = new float[NyquistVelocity.Length];
                for (int i = 0; i < GateSize.Length; i++)
                    GateSize[i] = 250;
                Program.Print(Color.Red, "cfrad", "WARNING: gate size not set. using 250");
            }

            if (UnambiguousRange == null && NyquistVelocity != null)
            {
                UnambiguousRange = new float[NyquistVelocity.Length];
                Program.Print(Color.Red, "cfrad", "WARNING: unambiguous range not set");
            }

            //Get Moments
            int MaxVariableSize = NCData.Variables.Select(x => {
                int Len = 1;
                foreach (var v in x.Dimensions)
                {
                    Len *= v.Length;
                }
                return Len; }).Max();


            // Every variable whose element count equals the maximum is treated as a moment; with
            // 500 rays and 1000 gates, each 500×1000 field qualifies while 500-element per-ray
            // variables do not. Reverse makes Moments appear in reverse file order.
            Variable[] Variables = NCData.Variables.Reverse().Where(x => {
                int Len = 1;
                foreach (var v in x.Dimensions)
                {
                    Len *= v.Length;
                }
                return Len == MaxVariableSize; }).ToArray();
                


            // NumRays comes from the azimuth count and NumSamples from the range count; NumSamples
            // may be replaced below.
            int NumRays = Azimuths.Length;
            int NumSamples = Ranges.Length;

            Moments = Variables.Select(x => x.Name).ToArray();


            // A missing units attribute on any moment throws inside the Select, and the catch
            // replaces the whole array.
            try { Units = Variables.Select(x => x.Metadata.AsDictionary()["units"].ToString()).ToArray(); }
            catch
            {
                Units = new string[Variables.Length];
                for (int i = 0; i < Units.Length; i++)
                    Units[i] = "unk.";
            }

            //Check to see if NGates is being used.  We know that the number of Rays and Samples is propper then
            bool UnevenGates = false;
            // With ray_n_gates the layout is ragged, so the output width is the longest ray:
            // GatesPerRay {800, 1000, 950} gives 1000.
            if (VariableIDs.ContainsKey("ray_n_gates"))
            {

                UnevenGates = true;
                NumSamples = GatesPerRay.Max();


            }
            else
            {
                GatesPerRay = new int[NumRays];
                for (int i = 0; i < GatesPerRay.Length; i++)
                    GatesPerRay[i] = NumSamples;

            }





            //Read moment data
            Data = new float[Variables.Length][][];
            // Each moment is converted to a jagged array with NumSamples gates per ray so all
            // moments share one shape.
            for (int i = 0; i < Variables.Length; i++)
            {

                float[,] VData = GetMomentData(Variables[i], NumRays, NumSamples, UnevenGates, GatesPerRay);

                //Convert to jagged array to match MiniVolume
                Data[i] = new float[Azimuths.Length][];
                for (int j = 0; j < Azimuths.Length; j++)
                {
                    Data[i][j] = new float[NumSamples];
                    for (int k = 0; k < NumSamples; k++)
                    {
                        Data[i][j][k] = VData[j, k];
                    }
                }
            }



            // After disposal NCData is null, so the private NetCDF readers can't be called again
            // on this instance.
            Metadata = null;      //Free Meta data variable
            MetadataDict = null;  //Free Actual Metadata portion
            NCData.Dispose();     //Just in case
            NCData = null;


        }


        /// <summary>
        /// Converts one moment into a [Beams, Gates] float array, mapping values equal to the fill
        /// value to NegativeInfinity and, for the branches noted below, applying scale_factor and
        /// add_offset. It returns null for dimension counts other than 1 or 2, and for 2D data of
        /// an unlisted type.
        /// </summary>
        private float[,] GetMomentData(Variable Moment, int Beams, int Gates, bool UnevenGates=false, int[] NGates = null)
        {
            Dictionary<string, object> VarDict = Moment.Metadata.AsDictionary();

            // -32768 serves as the fill value unless the variable has a _FillValue attribute.
            float missData = -32768;

            float ScaleFactor = 1;

            // The attribute may be boxed as float or double: the first cast unboxes a float, the
            // second unboxes a double and narrows it; if both fail, the value stays 1.
            if (VarDict.ContainsKey("scale_factor"))
            {
                try
                {
                    ScaleFactor = (float)VarDict["scale_factor"];
                }
                catch (Exception err)
                {
                    try { ScaleFactor = (float)((double)VarDict["scale_factor"]); } catch (Exception err1) { }
                }
            }

            float AddOffset = 0;
            if(VarDict.ContainsKey("add_offset"))
            {
                try
                {
                    AddOffset = (float)VarDict["add_offset"];
                }
                catch (Exception err)
                {
                    try { AddOffset = (float)((double)VarDict["add_offset"]); } catch (Exception err1) { }
                }
            }

            //Read Variable based on type into a proper array
            float[,] Data = null;


            // One dimension means a flat ragged layout where all rays are stored end to end.
            if (Moment.Dimensions.Count == 1)
            {
                float[] arr = new float[1];

                // Only SByte, Int16/Short and Single are read; any other type leaves arr with a
                // single element.
                switch (Moment.TypeOfData.Name)
                {
                    case "SByte":
                        if (VarDict.ContainsKey("_FillValue"))
                            missData = (sbyte)VarDict["_FillValue"];
                        sbyte[] sarr = ((sbyte[])Moment.GetData()).ToArray();
                        arr = new float[sarr.Length];
                        for (int j = 0; j < arr.Length; j++)
                            arr[j] = sarr[j];
                        break;
                    case "Int16":
                    case "Short":
                        if (VarDict.ContainsKey("_FillValue"))
                            missData = (short)VarDict["_FillValue"];
                        short[] larr = ((short[])Moment.GetData()).ToArray();
                        arr = new float[larr.Length];
                        for (int j = 0; j < arr.Length; j++)
                            arr[j] = larr[j];
                        break;
                    case "Single":
                        if (VarDict.ContainsKey("_FillValue"))
                            missData = (float)VarDict["_FillValue"];
                        arr = ((float[])Moment.GetData()).ToArray();
                        break;
                }

                //HACK 1D data
                Data = new float[Beams, Gates];
                // Ray i reads its NGates[i] values starting at RayStartIndices[i]; with
                // RayStartIndices {0, 800}, gate 5 of ray 1 is arr[805]. NGates must be non-null,
                // and Load always passes a filled GatesPerRay.
                for (int i = 0; i < Beams; i++)
                {
                    for (int j = 0; j < NGates[i]; j++)
                    {
                        float val = arr[RayStartIndices[i] + j];
                        if (val == missData)
                            val = float.NegativeInfinity;

                        // A fill value becomes NegativeInfinity before scaling, and for a positive
                        // scale factor it stays NegativeInfinity after the offset is added.
                        Data[i, j] = val * ScaleFactor + ((VarDict.ContainsKey("add_offset")) ? (AddOffset) : (0));


                    }

                    //Pad unused elements of the array with infinity
                    if (NGates[i] < Gates)
                        for (int j = NGates[i]; j < Gates; j++)
                            Data[i, j] = float.NegativeInfinity;


                }

            }
            else if (Moment.Dimensions.Count == 2)
            {

                // Two dimensions means rays by gates; Double and Single values are copied without
                // scale or offset, while Int16 and SByte are scaled.
                switch (Moment.TypeOfData.Name)
                {
                    case "Double":
                        if (VarDict.ContainsKey("_FillValue"))
                            missData = Convert.ToSingle(VarDict["_FillValue"]);
                        double[,] darr = (double[,])Moment.GetData();
                        Data = new float[Beams, Gates];
                        for (int i = 0; i < Beams; i++)
                        {
                            for (int j = 0; j < Gates; j++)
                            {
                                float val = (float)darr[i, j];


                                if (val == missData)
                                    val = float.NegativeInfinity;

                                Data[i, j] = val;

                            }
                        }

                        darr = null;
                        break;
                    case "Single":
                        if (VarDict.ContainsKey("_FillValue"))
                            missData = (float)VarDict["_FillValue"];
                        float[,] farr = (float[,])Moment.GetData();

                        Data = new float[Beams, Gates];
                        for (int i = 0; i < Beams; i++)
                        {
                            for (int j = 0; j < Gates; j++)
                            {
                                float val = farr[i, j];


                                if (val == missData)
                                    val = float.NegativeInfinity;

                                Data[i, j] = val;

                            }
                        }

                        farr = null;
                        break;
                    case "Int16":
                        if (VarDict.ContainsKey("_FillValue"))
                            missData = (short)VarDict["_FillValue"];
                        short[,] larr = (short[,])Moment.GetData();
                        Data = new float[Beams, Gates];
                        for (int i = 0; i < Beams; i++)
                        {
                            for (int j = 0; j < Gates; j++)
                            {
                                float val = larr[i, j];
                                if (val == missData)
                                    val = float.NegativeInfinity;

                                Data[i, j] = val * ScaleFactor + ((VarDict.ContainsKey("add_offset")) ? (AddOffset) : (0));

                            }
                        }

                        larr = null;
                        break;
                    case "SByte":
                        if (VarDict.ContainsKey("_FillValue"))
                            missData = (sbyte)VarDict["_FillValue"];
                        sbyte[,] sarr = (sbyte[,])Moment.GetData();
                        Data = new float[Beams, Gates];
                        for (int i = 0; i < Beams; i++)
                        {
                            for (int j = 0; j < Gates; j++)
                            {
                                float val = sarr[i, j];
                                if (val == missData)
                                    val = float.NegativeInfinity;

                                Data[i, j] = val * ScaleFactor + (VarDict.ContainsKey("add_offset") ? (AddOffset) : (0));

                            }
                        }

                        sarr = null;
                        break;
                }

            }

            return Data;

        }

        /// <summary>
        /// Each 1D reader returns null for an absent name; a variable stored as another type makes
        /// the array cast throw, which the latitude, longitude and altitude fallbacks depend on.
        /// </summary>
        private int[] GetIntegerArray1D(string Name)
        {
            if (!VariableIDs.ContainsKey(Name)) return null;

            return ((int[])NCData.Variables.GetByID(VariableIDs[Name]).GetData()).ToArray();
        }

        private float[] GetFloatArray1D(string Name)
        {
            if (!VariableIDs.ContainsKey(Name)) return null;

            return ((float[])NCData.Variables.GetByID(VariableIDs[Name]).GetData()).ToArray();
        }

        private double[] GetDoubleArray1D(string Name)
        {
            if (!VariableIDs.ContainsKey(Name)) return null;


            //Hack to get scalar dimentionless double values
            Variable NetCDFVariable = NCData.Variables.GetByID(VariableIDs[Name]);
            // A dimensionless variable has no array to cast, so its single value is read with
            // GetValue(0) and wrapped in a one-element array.
            if (NetCDFVariable.Dimensions.Count == 0)
                return new double[] { (double)NetCDFVariable.GetData().GetValue(0) };

            return ((double[])(NetCDFVariable).GetData()).ToArray();
        }


        /// <summary>
        /// Opens the file, reads its metadata keys and closes it; any exception makes the result
        /// null.
        /// </summary>
        private Dictionary<string, List<string>> GetHDF5Metadata()
        {
            long ID = 0;
            try
            {
                ID = H5F.open(df.FilePath, 0, H5P.DEFAULT);
                var Metadata = GURU2.Utilities.HDFExtensions.ReadMetadataKeys(ID);
                H5F.close(ID);
                ID = 0;
                return Metadata;
            }catch (Exception err) { }

            return null;


        }

        /// <summary>
        /// Reads a file-level metadata value by name; on failure it returns an empty string,
        /// closing the handle first if it was opened.
        /// </summary>
        private string GetHDF5MetadataCharacterArray(string Name)
        {

            long ID = 0;
            try
            {
                ID = H5F.open(df.FilePath, 0, H5P.DEFAULT);
                var Metadata = GURU2.Utilities.HDFExtensions.ReadMetadata(ID, Name);
                // The value is cut at the first null character; if none is present the whole
                // value is kept.
                int NullIndex = Metadata.IndexOf('\0');
                if (NullIndex >= 0)
                    Metadata = Metadata.Substring(0, NullIndex);
                H5F.close(ID);
                ID = 0;
                return Metadata;
                
            }catch (Exception err) { if (ID > 0) H5F.close(ID); }

            return "";

        }

        /// <summary>
        /// Reads a 1D byte variable, decodes it as UTF-8, removes every null character and trims
        /// whitespace; on failure it returns an empty string.
        /// </summary>
        private string GetHDF5CharacterArray(string Name)
        {

            long ID = 0;
            try
            {
                ID = H5F.open(df.FilePath, 0, H5P.DEFAULT);
                var b = Utilities.HDFExtensions.Read1DArray<byte>(ID, Name).ToArray();
                string s = Encoding.UTF8.GetString(b).Replace("\0", "").Trim();

                H5F.close(ID);
                ID = 0;
                return s;
            }
            catch (Exception err)
            {
                if (ID > 0)
                    H5F.close(ID);
            }

            return "";

        }


        /// <summary>
        /// An empty array is returned as null, the same as a failed read.
        /// </summary>
        private int[] GetHDF5IntegerArray(string Name)
        {

            long ID = 0;
            try
            {
                ID = H5F.open(df.FilePath, 0, H5P.DEFAULT);
                int[] Arr = GURU2.Utilities.HDFExtensions.Read1DArray<int>(ID, Name).ToArray();
                H5F.close(ID);
                ID = 0;
                if (Arr.Length == 0)
                    return null;

                return Arr;
            }
            catch (Exception err)
            {
            }

            return null;

        }

        /// <summary>
        /// An empty array is returned as null, so Load falls back to the NetCDF "frequency"
        /// variable.
        /// </summary>
        private float[] GetHDF5FloatArray(string Name)
        {

            long ID = 0;
            try
            {
                ID = H5F.open(df.FilePath, 0, H5P.DEFAULT);
                float[] Arr = GURU2.Utilities.HDFExtensions.Read1DArray<float>(ID, Name).ToArray();
                H5F.close(ID);
                ID = 0;
                if (Arr.Length == 0)
                    return null;

                return Arr;
            }
            catch (Exception err)
            {
                if (ID > 0)
                    H5F.close(ID);
            }

            return null;

        }

        private double[] GetHDF5DoubleArray(string Name)
        {

            long ID = 0;
            try
            {
                ID = H5F.open(df.FilePath, 0, H5P.DEFAULT);
                double[] Arr = GURU2.Utilities.HDFExtensions.Read1DArray<double>(ID, Name).ToArray();
                H5F.close(ID);
                ID = 0;
                if (Arr.Length == 0)
                    return null;

                return Arr;
            }
            catch (Exception err)
            {
            }

            return null;

        }

        /// <summary>
        /// Splits a 2D byte variable into NumElements fixed-width strings of MaxLen bytes; with
        /// MaxLen 32, string 2 comes from bytes 64 to 95. Null characters are removed and the
        /// result is trimmed; on failure it returns null.
        /// </summary>
        private string[] GetHDF5CharacterArray2D(string Name)
        {

            long ID = 0;
            try
            {
                ID = H5F.open(df.FilePath, 0, H5P.DEFAULT);
                int NumElements, MaxLen;
                var b = Utilities.HDFExtensions.Read2DArray<byte>(ID, Name, out NumElements, out MaxLen);
                string[] S = new string[NumElements];
                for (int i = 0; i < NumElements; i++)
                    S[i] = Encoding.UTF8.GetString(b, i*MaxLen, MaxLen).Replace("\0", "").Trim();
                H5F.close(ID);
                ID = 0;
                return S;
            }
            catch (Exception err)
            {
                if (ID > 0)
                    H5F.close(ID);
            }

            return null;

        }
    }
}
