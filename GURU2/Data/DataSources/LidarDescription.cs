/*
 * Parses a lidar description block field by field from the current stream position, and has no
 * Write counterpart. After the fixed fields it skips forward to the declared block end and throws
 * if it read past it, so the reader ends at the start of the next block.
 */
using GURU.Core.IO;
using System;

namespace GURU2.Data.DataSources
{
    public class LidarDescription
    {
        public long BlockOffset;
        public string ID;
        public int Length;
        public string LidarName;
        public float LidarConstant;
        public float PulseEnergy;
        public float PeakPower;
        public float PulseWidth;
        public float ApertureSize;
        public float FieldOfView;
        public float ApertureEfficiency;
        public float BeamDivergence;
        public DORADERadarType LidarType;
        public short ScanMode;
        public float RequestedRotationVelocity;
        public float ScanModeParam_0;
        public float ScanModeParam_1;
        public short NumParameterDesc;
        public short TotalNumDesc;
        public short DataCompression;
        public short DataReduction;
        public float DataReductionParam_0;
        public float DataReductionParam_1;
        public float Longitude;
        public float Latitude;
        public float Altitude;
        public float NyquistVelocity;
        public float UnambiguousRange;
        public int NumWavelengthTrans;
        public float[] Wavelengths = new float[10];
        public float PRF;
        /// <summary>
        /// The 8 header bytes, an 8-character name, 8 floats, 2 shorts, 3 floats, 4 shorts, 7
        /// floats, an int, PRF and 10 wavelengths add up to 148.
        /// </summary>
        public int IntendedLength = 148;

        public LidarDescription(VariableBinaryReader r)
        {
            BlockOffset = r.BaseStream.Position;
            ID = new string(r.ReadChars(4));
            Length = r.ReadInt32();
            LidarName = new string(r.ReadChars(8));
            LidarConstant = r.ReadSingle();
            PulseEnergy = r.ReadSingle();
            PeakPower = r.ReadSingle();
            PulseWidth = r.ReadSingle();
            ApertureSize = r.ReadSingle();
            FieldOfView = r.ReadSingle();
            ApertureEfficiency = r.ReadSingle();
            BeamDivergence = r.ReadSingle();
            // The cast does not check the value, so an Int16 that matches no DORADERadarType
            // member is kept as a plain number.
            LidarType = (DORADERadarType)r.ReadInt16();
            ScanMode = r.ReadInt16();
            RequestedRotationVelocity = r.ReadSingle();
            ScanModeParam_0 = r.ReadSingle();
            ScanModeParam_1 = r.ReadSingle();
            NumParameterDesc = r.ReadInt16();
            TotalNumDesc = r.ReadInt16();
            DataCompression = r.ReadInt16();
            DataReduction = r.ReadInt16();
            DataReductionParam_0 = r.ReadSingle();
            DataReductionParam_1 = r.ReadSingle();
            Longitude = r.ReadSingle();
            Latitude = r.ReadSingle();
            Altitude = r.ReadSingle();
            NyquistVelocity = r.ReadSingle();
            UnambiguousRange = r.ReadSingle();
            NumWavelengthTrans = r.ReadInt32();
            // PRF sits before the wavelength array in the stream, although it is declared after
            // it.
            PRF = r.ReadSingle();
            // The loop always reads ten wavelengths, and NumWavelengthTrans does not limit it.
            for (int i = 0; i < 10; i++) Wavelengths[i] = r.ReadSingle();
            if (r.BaseStream.Position < BlockOffset + Length) r.BaseStream.Position = BlockOffset + Length;
            // The throw is reached only when Length is under 148, since the fixed fields then ran
            // past the block end.
            if (r.BaseStream.Position != BlockOffset + Length)
            {
                throw new Exception("Read byte count does not match intended value!");
            }
        }
    }
}
