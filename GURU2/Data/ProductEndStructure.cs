/*
 * Parses a fixed-layout binary trailer block from a BinaryReader in file order, skipping reserved
 * byte runs, and then derives engineering values from the raw integers. These are signed degrees
 * from 32-bit and 8-bit binary angles, metres from centimetre counts, a frequency from the
 * wavelength, and the velocity and range limits implied by the PRF. The raw fields are kept next
 * to the derived ones. The reader must start at the block's first byte and ends after the trailing
 * 4-byte skip. TimeStructure.FromReader must consume exactly its own bytes for the remaining
 * offsets to hold.
 */
using System;
using System.IO;

namespace GURU2.Data
{
    public class ProductEndStructure
    {
        public string SiteName;
        public string IRISVersionProduct;
        public string IRISVersionIngest;
        public TimeStructure IngestTime;
        public short GMTOffsetLocalStandard;
        public string IngestHardware;
        public string IngestSite;
        public short GMTOffsetRecordedStandard;
        /// <summary>
        /// Binary angles in which 2^32 is one full turn; FromReader converts them to degrees in
        /// Latitude and Longitude.
        /// </summary>
        public uint BinaryLatitude;
        public uint BinaryLongitude;
        public short AltitudeMSL;
        public short AntennaHeightAGL;
        public Int32 PRFHertz;
        public Int32 PulseWidthMicroseconds;
        public ushort SignalProcessorType;
        public ushort TriggerRateScheme;
        public short NSamples;
        public string ClutterFilterName;
        public ushort LinearBasedFilter;
        public Int32 RawWavelengthCentimeters;
        public Int32 TruncationHeightCentimeters;
        public Int32 RangeToFirstGateCentimeters;
        public Int32 RangeToLastGateCentimeters;
        public Int32 GateCount;
        public ushort Flags;
        public short FileCount;
        public ushort Polarization;
        public short I0Calibration_H;
        public short NoiseCalibration_H;
        public short RadarConstant_H;
        public ushort ReceiverBandwidthKHz;
        public short CurrentNoise_H;
        public short CurrentNoise_V;
        public short LDROffset;
        public short ZDROffset;
        public ushort TCFCalFlags1;
        public ushort TCFCalFlags2;
        public byte IDClass1;
        public byte IDClass2;
        public byte IDClass3;
        public byte IDClass4;
        public byte IDClass5;
        public byte IDClass6;
        public uint BinaryStandardParallel1;
        public uint BinaryStandardParallel2;
        public uint EquatorialEarthRadiusCentimeters;
        public uint InverseFlattening;
        public uint TaskFaultStatus;
        public uint CompositeInputSiteMask;
        public ushort LogFilterNumber;
        public ushort ClutterMapApplied;
        public uint BinaryProjectionLatitudeReference;
        public uint BinaryProjectionLongitudeReference;
        public short ProductSequenceNumber;
        public short MeltingLevelMeters;
        public short AltitudeAboveReferenceHeight;
        public short ProductResultsArrayElementCount;
        public byte MeanWindSpeed;
        public byte BinaryMeanWindDirection;
        public string TimeZone;
        public uint OffsetToExtendedHeader;
        /// <summary>
        /// From here down every field is computed in FromReader rather than read from the stream.
        /// </summary>
        public double Latitude;
        public double Longitude;
        public Int32 PulseWidthNanoseconds;
        public double WavelengthCentimeters;
        public double FrequencyGHz;
        public double TruncationHeightMeters;
        public double RangeToFirstGate;
        public double RangeToLastGate;
        public double ComputedGateSize;
        public double StandardParallel1;
        public double StandardParallel2;
        public double ProjectionLatitudeReference;
        public double ProjectionLongitudeReference;
        public double MeanWindDirection;
        public double NyquistVelocity;
        public double UnambiguousRange;

        public static ProductEndStructure FromReader(BinaryReader br)
        {
            var output = new ProductEndStructure();
            // Text fields are fixed width: offsets hold only when each character takes one byte in
            // the reader's encoding, and Trim strips whitespace but not NUL padding.
            output.SiteName = new string(br.ReadChars(16)).Trim();
            output.IRISVersionProduct = new string(br.ReadChars(8)).Trim();
            output.IRISVersionIngest = new string(br.ReadChars(8)).Trim();
            output.IngestTime = TimeStructure.FromReader(br);
            // Reserved bytes are skipped, not parsed, so the next field starts at its fixed
            // offset.
            br.ReadBytes(28);
            output.GMTOffsetLocalStandard = br.ReadInt16();
            output.IngestHardware = new string(br.ReadChars(16)).Trim();
            output.IngestSite = new string(br.ReadChars(16)).Trim();
            output.GMTOffsetRecordedStandard = br.ReadInt16();
            output.BinaryLatitude = br.ReadUInt32();
            output.BinaryLongitude = br.ReadUInt32();
            output.AltitudeMSL = br.ReadInt16();
            output.AntennaHeightAGL = br.ReadInt16();
            output.PRFHertz = br.ReadInt32();
            output.PulseWidthMicroseconds = br.ReadInt32();
            output.SignalProcessorType = br.ReadUInt16();
            output.TriggerRateScheme = br.ReadUInt16();
            output.NSamples = br.ReadInt16();
            output.ClutterFilterName = new string(br.ReadChars(12)).Trim();
            output.LinearBasedFilter = br.ReadUInt16();
            output.RawWavelengthCentimeters = br.ReadInt32();
            output.TruncationHeightCentimeters = br.ReadInt32();
            output.RangeToFirstGateCentimeters = br.ReadInt32();
            output.RangeToLastGateCentimeters = br.ReadInt32();
            output.GateCount = br.ReadInt32();
            output.Flags = br.ReadUInt16();
            output.FileCount = br.ReadInt16();
            output.Polarization = br.ReadUInt16();
            output.I0Calibration_H = br.ReadInt16();
            output.NoiseCalibration_H = br.ReadInt16();
            output.RadarConstant_H = br.ReadInt16();
            output.ReceiverBandwidthKHz = br.ReadUInt16();
            output.CurrentNoise_H = br.ReadInt16();
            output.CurrentNoise_V = br.ReadInt16();
            output.LDROffset = br.ReadInt16();
            output.ZDROffset = br.ReadInt16();
            output.TCFCalFlags1 = br.ReadUInt16();
            output.TCFCalFlags2 = br.ReadUInt16();
            output.IDClass1 = br.ReadByte();
            output.IDClass2 = br.ReadByte();
            output.IDClass3 = br.ReadByte();
            output.IDClass4 = br.ReadByte();
            output.IDClass5 = br.ReadByte();
            output.IDClass6 = br.ReadByte();
            br.ReadBytes(12);
            output.BinaryStandardParallel1 = br.ReadUInt32();
            output.BinaryStandardParallel2 = br.ReadUInt32();
            output.EquatorialEarthRadiusCentimeters = br.ReadUInt32();
            output.InverseFlattening = br.ReadUInt32();
            output.TaskFaultStatus = br.ReadUInt32();
            output.CompositeInputSiteMask = br.ReadUInt32();
            output.LogFilterNumber = br.ReadUInt16();
            output.ClutterMapApplied = br.ReadUInt16();
            output.BinaryProjectionLatitudeReference = br.ReadUInt32();
            output.BinaryProjectionLongitudeReference = br.ReadUInt32();
            output.ProductSequenceNumber = br.ReadInt16();
            br.ReadBytes(32);
            output.MeltingLevelMeters = br.ReadInt16();
            output.AltitudeAboveReferenceHeight = br.ReadInt16();
            output.ProductResultsArrayElementCount = br.ReadInt16();
            output.MeanWindSpeed = br.ReadByte();
            output.BinaryMeanWindDirection = br.ReadByte();
            br.ReadBytes(2);
            output.TimeZone = new string(br.ReadChars(8)).Trim();
            output.OffsetToExtendedHeader = br.ReadUInt32();
            br.ReadBytes(4);

            // Both coordinates wrap values above 180 to negative degrees; a raw 4026531840 gives
            // 337.5 and then -22.5.
            output.Latitude = 360 * (output.BinaryLatitude / Math.Pow(2, 32));
            output.Longitude = 360 * (output.BinaryLongitude / Math.Pow(2, 32));
            if (output.Longitude > 180)
                output.Longitude -= 360;
            if (output.Latitude > 180)
                output.Latitude -= 360;
            // Scales the raw pulse-width count by 10, so a raw 80 becomes 800.
            output.PulseWidthNanoseconds = output.PulseWidthMicroseconds * 10;
            output.WavelengthCentimeters = output.RawWavelengthCentimeters / 100.0;
            // Converts centimetres to metres and divides the speed of light in m/s by it: a raw
            // 533 gives 5.33 cm, 0.0533 m and about 5.62 GHz. A raw wavelength of 0 yields
            // infinity rather than an exception, since the arithmetic is double.
            output.FrequencyGHz = 299792458 / (output.WavelengthCentimeters / 100.0) / 1e9;
            output.TruncationHeightMeters = output.TruncationHeightCentimeters / 100.0;
            output.RangeToFirstGate = output.RangeToFirstGateCentimeters / 100.0;
            output.RangeToLastGate = output.RangeToLastGateCentimeters / 100.0;
            // Spacing in metres over GateCount - 1 intervals; 1000 m to 150000 m with 150 gates
            // gives 1000 m. With GateCount 1 the double division by zero yields infinity or NaN
            // instead of throwing.
            output.ComputedGateSize = (output.RangeToLastGate - output.RangeToFirstGate) / (output.GateCount - 1);

            // Only ProjectionLongitudeReference is wrapped below; the standard parallels and the
            // latitude reference stay in the range 0 up to just under 360.
            output.StandardParallel1 = 360 * (output.BinaryStandardParallel1 / Math.Pow(2, 32));
            output.StandardParallel2 = 360 * (output.BinaryStandardParallel2 / Math.Pow(2, 32));
            output.ProjectionLatitudeReference = 360 * (output.BinaryProjectionLatitudeReference / Math.Pow(2, 32));
            output.ProjectionLongitudeReference = 360 * (output.BinaryProjectionLongitudeReference / Math.Pow(2, 32));
            if (output.ProjectionLongitudeReference > 180)
                output.ProjectionLongitudeReference -= 360;
            // 8-bit binary angle in which 256 is one turn, so a raw 64 is 90 degrees.
            output.MeanWindDirection = 360 * (output.BinaryMeanWindDirection / Math.Pow(2, 8));

            // Equals wavelength in metres times PRF divided by 4: 0.0533 m at 1000 Hz gives about
            // 13.3 m/s. A PRF of 0 makes 1.0 / PRF infinite, so this becomes 0.
            output.NyquistVelocity = output.WavelengthCentimeters / 100 / (4 * (1.0 / output.PRFHertz));
            // Half the distance light covers in one pulse period: 1000 Hz gives about 149896 m,
            // and a PRF of 0 gives infinity.
            output.UnambiguousRange = 299792458 * (1.0 / output.PRFHertz) / 2;

            return output;
        }
    }
}
