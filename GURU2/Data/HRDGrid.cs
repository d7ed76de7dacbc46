/*
 * Parses a grid file made of a fixed big-endian header and a raster of 8-bit reflectivity pixels,
 * packed two to each 16-bit word. The constructor reads the header fields in file order. It builds
 * StartTime and EndTime from the date digits in the flight identifier plus second offsets. It then
 * unpacks the rows into Data as floats and tracks the finite Min and Max. isHRDGrid reads only the
 * start of the header to judge whether a stream holds such a grid, and rewinds the stream on
 * success so the constructor can read it from the start.
 */
using GURU.Core.IO;
using System;

namespace GURU2.Data
{
    public class HRDGrid
    {
        public HRDGrid(System.IO.Stream s)
        {

            // Reads start at the stream's current position and each read moves it forward, so the
            // order of the field reads below must match the file layout exactly.
            DualBinaryReader br = new DualBinaryReader(s);

            this.ID = br.ReadInt32BE();
            this.FileType = new string(br.ReadChars(4));
            this.FlightIdentifier = new string(br.ReadChars(8));
            this.Objective = new string(br.ReadChars(12));
            this.Radar = new string(br.ReadChars(4));
            // The first six characters of FlightIdentifier are read as a two-digit year, a month
            // and a day. Years past 2080 move back a century: "95" gives 2095 and then 1995, while
            // "23" stays 2023. Characters that are not digits make Convert.ToInt32 throw.
            int YR = 2000 + Convert.ToInt32(this.FlightIdentifier.Substring(0, 2));
            if (YR > 2080) YR -= 100;
            int MO = Convert.ToInt32(this.FlightIdentifier.Substring(2, 2));
            int DY = Convert.ToInt32(this.FlightIdentifier.Substring(4, 2));

            this.Description = new string(br.ReadChars(32));
            this.CreationTimestamp = new string(br.ReadChars(32));
            this.FlightLevelFile = new string(br.ReadChars(28));
            this.XDim = br.ReadInt32BE();
            this.YDim = br.ReadInt32BE();
            this.ZDim = br.ReadInt32BE();
            this.CompositeSweeps = br.ReadInt32BE();
            this.DataCenter = br.ReadInt32BE();
            this.Unfolded = br.ReadInt32BE();
            this.AttenuationCorrection = br.ReadInt32();
            this.EditingFlag = br.ReadInt32();
            this.Spare01 = br.ReadInt32();
            this.Spare02 = br.ReadInt32();
            this.StartTimeSeconds = br.ReadSingleBE();
            this.EndTimeSeconds = br.ReadSingleBE();
            // Each time is midnight of the flight date plus a float count of seconds, so an offset
            // above 86400 falls on a later day.
            this.StartTime = new DateTime(YR, MO, DY).AddSeconds(this.StartTimeSeconds);
            this.EndTime = new DateTime(YR, MO, DY).AddSeconds(this.EndTimeSeconds);
            this.ReferenceLatitude = br.ReadSingleBE();
            this.ReferenceLongitude = br.ReadSingleBE();
            this.XScaleKilometers = br.ReadSingleBE();
            this.YScaleKilometers = br.ReadSingleBE();
            this.ZScaleKilometers = br.ReadSingleBE();
            this.XOffset = br.ReadSingleBE();
            this.YOffset = br.ReadSingleBE();
            this.ZOffset = br.ReadSingleBE();
            this.RotationAvgTrack = br.ReadSingleBE();
            this.RadarAltitude = br.ReadSingleBE();
            this.Calibration01 = br.ReadSingleBE();
            this.Calibration02 = br.ReadSingleBE();
            this.AzimuthCorrection = br.ReadSingleBE();
            this.ElevationCorrection = br.ReadSingleBE();
            this.ReflectivityThreshold = br.ReadSingleBE();
            this.PowerOrDBZThredhold = br.ReadSingleBE();
            this.PitchCorrection = br.ReadSingleBE();
            this.DriftCorrection = br.ReadSingleBE();
            this.RollCorrection = br.ReadSingleBE();
            this.RadarRange = br.ReadSingleBE();
            this.TailBrightBandHeight = br.ReadSingleBE();
            this.TailBrightBandDepth = br.ReadSingleBE();

            // read compressed reflectivity
            const int RecSize = 32767;
            // The highest packed word used is (XDim*YDim+1)/2, and it must stay below the
            // 32767-word buffer. A 255x256 grid needs word 32640 and passes; a 256x256 grid needs
            // word 32768 and throws.
            if (XDim < 0 || YDim < 0 || ((long)XDim * YDim + 1) / 2 >= RecSize)
                throw new System.IO.InvalidDataException("Grid dimensions exceed record size.");
            ushort[] ReflectivityCompressed = new ushort[RecSize]; // max record size = 32767 x 2B
            for (int j = 0; j < YDim; j++)
            {
                // The file stores rows from last to first. With j = 0 the loop fills 1-based row
                // YDim, so y = 0 in Data ends up holding the last row in the file.
                int Yidx = YDim - j;
                // Word indices are 1-based and slot 0 is never filled. For XDim = 4, row 1 covers
                // words 1..2 and row 2 covers words 3..4, with two pixels in each word.
                int BgnPix = ((Yidx - 1) * XDim + 2) / 2;
                int EndPix = (XDim + (Yidx - 1) * XDim + 1) / 2;
                int RLen = EndPix - BgnPix + 1;
                ushort dum;
                // Four 16-bit words come before each row's pixel words and are read only to skip
                // them.
                dum = br.ReadUInt16();
                dum = br.ReadUInt16();
                dum = br.ReadUInt16();
                dum = br.ReadUInt16();
                for (; BgnPix <= EndPix; BgnPix++)
                {
                    ReflectivityCompressed[BgnPix] = br.ReadUInt16BE();
                }
            }

            // uncompress reflectivity
            this.Data = new float[XDim, YDim];
            for (int YIdx = 0; YIdx < YDim; YIdx++)
            {
                for (int XIdx = 0; XIdx < XDim; XIdx++)
                {
                    int XIdx_L = XIdx + 1;
                    int YIdx_L = YIdx + 1;
                    // The 1-based pixel number n = x + (y-1)*XDim maps to packed word (n+1)/2. For
                    // example, pixel 3 of row 1 reads word 2.
                    int RecIdx = ((XIdx_L) + (YIdx_L - 1) * XDim + 1) / 2;
                    short Item;
                    // Odd 1-based columns take the high byte of the word and even columns take the
                    // low byte.
                    if (((XIdx_L) % 2) == 0)
                        Item = (short)((ReflectivityCompressed[RecIdx]) & 0x00FF);
                    else
                        Item = (short)((ReflectivityCompressed[RecIdx]) >> 8);
                    // A byte of 104 decodes to (104-64)/2 = 20. Bytes 0 and 1 mean no data and
                    // become negative infinity, so finite values run from -31 to 95.5.
                    float Val = (Item - 64.0f) / 2.0f;
                    if (Item <= 1) Val = float.NegativeInfinity;
                    Data[XIdx, YIdx] = Val;
                    // Empty pixels are kept out of Min and Max. If every pixel is empty, Min stays
                    // positive infinity and Max stays negative infinity.
                    if (!float.IsNegativeInfinity(Val))
                    {
                        if (Val > Max) Max = Val;
                        if (Val < Min) Min = Val;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the header only as far as the three dimensions. It returns false when any read
        /// throws, for example on a stream that is too short, and in that case the position is not
        /// rewound.
        /// </summary>
        public static bool isHRDGrid(System.IO.Stream s)
        {
            DualBinaryReader br = new DualBinaryReader(s);
            try
            {
                int ID = br.ReadInt32BE();
                string FileType = new string(br.ReadChars(4));
                string FlightIdentifier = new string(br.ReadChars(8));
                string Objective = new string(br.ReadChars(12));
                string Radar = new string(br.ReadChars(4)).Trim();
                string Description = new string(br.ReadChars(32));
                string CreationTimestamp = new string(br.ReadChars(32));
                string FlightLevelFile = new string(br.ReadChars(28));
                int NX = br.ReadInt32BE();
                int NY = br.ReadInt32BE();
                int NZ = br.ReadInt32BE();

                br.BaseStream.Position = 0;

                // Only the trimmed radar codes LF, TAIL and LB are accepted. The Radar field that
                // the constructor stores keeps any padding.
                return ( (Radar == "LF" || Radar == "TAIL" || Radar == "LB") && NX >= 0 && NY >= 0 && NZ >= 0 );

            }
            catch
            {
                return false;
            }
        }

        public int ID;
        public string FileType;
        public string FlightIdentifier;
        public string Objective;
        public string Radar;
        public string Description;
        public string CreationTimestamp;
        public string FlightLevelFile;
        public int XDim;
        public int YDim;
        public int ZDim;
        public int CompositeSweeps;
        public int DataCenter;
        public int Unfolded;
        public int AttenuationCorrection;
        public int EditingFlag;
        public int Spare01;
        public int Spare02;
        public float StartTimeSeconds;
        public float EndTimeSeconds;
        public float ReferenceLatitude;
        public float ReferenceLongitude;
        public float XScaleKilometers;
        public float YScaleKilometers;
        public float ZScaleKilometers;
        public float XOffset;
        public float YOffset;
        public float ZOffset;
        public float RotationAvgTrack;
        public float RadarAltitude;
        public float Calibration01;
        public float Calibration02;
        public float AzimuthCorrection;
        public float ElevationCorrection;
        public float ReflectivityThreshold;
        public float PowerOrDBZThredhold;
        public float PitchCorrection;
        public float DriftCorrection;
        public float RollCorrection;
        public float RadarRange;
        public float TailBrightBandHeight;
        public float TailBrightBandDepth;
        public DateTime StartTime;
        public DateTime EndTime;

        /// <summary>
        /// Indexed as [x, y] and filled by the constructor.
        /// </summary>
        public float[,] Data = null;
        public float Min = float.PositiveInfinity;
        public float Max = float.NegativeInfinity;

    }
}
