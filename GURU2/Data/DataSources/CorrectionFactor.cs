/*
 * Reads and writes a fixed-layout correction-factor block: an ID, an Int32 Length, then sixteen
 * floats in a set order. The constructor reads the floats, skips any extra bytes the block
 * declares, and throws if it read past the block end. Write emits the same sixteen floats in the
 * same order under IntendedLength, so a block read with extra trailing bytes is written back
 * shorter.
 */
using GURU.Core.IO;
using System;

namespace GURU2.Data.DataSources
{
    public class CorrectionFactor
    {
        public long BlockOffset;
        public string ID;
        public int Length;
        public float AzimuthCorrection;
        public float ElevationCorrection;
        public float RangeDelayCorrection;
        public float LongitudeCorrection;
        public float LatitudeCorrection;
        public float PressureAltitudeCorrection;
        public float RadarAltitudeCorrection;
        public float EWGroundSpeedCorrection;
        public float NSGroundSpeedCorrection;
        public float VerticalVelocityCorrection;
        public float HeadingCorrection;
        public float RollCorrection;
        public float PitchCorrection;
        public float DriftCorrection;
        public float RotationAngleCorrection;
        public float TiltAngleCorrection;
        /// <summary>
        /// The 8 header bytes plus 16 floats of 4 bytes each give 72.
        /// </summary>
        public int IntendedLength = 4 + 4 + (16 * 4);

        public CorrectionFactor(VariableBinaryReader r)
        {
            BlockOffset = r.BaseStream.Position;
            ID = new string(r.ReadChars(4));
            Length = r.ReadInt32();
            AzimuthCorrection = r.ReadSingle();
            ElevationCorrection = r.ReadSingle();
            RangeDelayCorrection = r.ReadSingle();
            LongitudeCorrection = r.ReadSingle();
            LatitudeCorrection = r.ReadSingle();
            PressureAltitudeCorrection = r.ReadSingle();
            RadarAltitudeCorrection = r.ReadSingle();
            EWGroundSpeedCorrection = r.ReadSingle();
            NSGroundSpeedCorrection = r.ReadSingle();
            VerticalVelocityCorrection = r.ReadSingle();
            HeadingCorrection = r.ReadSingle();
            RollCorrection = r.ReadSingle();
            PitchCorrection = r.ReadSingle();
            DriftCorrection = r.ReadSingle();
            RotationAngleCorrection = r.ReadSingle();
            TiltAngleCorrection = r.ReadSingle();
            // A longer block, say Length 80, leaves 8 unread bytes after the 72 read here, and the
            // reader jumps past them so the next block starts at the right place.
            if (r.BaseStream.Position < BlockOffset + Length) r.BaseStream.Position = BlockOffset + Length;
            // The throw is reached only when Length is below 72, because the floats were then read
            // beyond the declared block end.
            if (r.BaseStream.Position != BlockOffset + Length)
            {
                throw new Exception("Read byte count does not match intended value!");
            }
        }
        public void Write(DualBinaryWriter bw)
        {
            // The write order must match the constructor's reads, or the floats swap meaning when
            // the block is read back.
            bw.Write(ID.ToCharArray());
            bw.Write(IntendedLength);
            bw.Write(AzimuthCorrection);
            bw.Write(ElevationCorrection);
            bw.Write(RangeDelayCorrection);
            bw.Write(LongitudeCorrection);
            bw.Write(LatitudeCorrection);
            bw.Write(PressureAltitudeCorrection);
            bw.Write(RadarAltitudeCorrection);
            bw.Write(EWGroundSpeedCorrection);
            bw.Write(NSGroundSpeedCorrection);
            bw.Write(VerticalVelocityCorrection);
            bw.Write(HeadingCorrection);
            bw.Write(RollCorrection);
            bw.Write(PitchCorrection);
            bw.Write(DriftCorrection);
            bw.Write(RotationAngleCorrection);
            bw.Write(TiltAngleCorrection);
        }
    }
}
