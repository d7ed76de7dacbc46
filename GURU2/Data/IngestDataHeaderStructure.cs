/*
 * Reads one ingest data header from a binary stream in a fixed field order. It reads the structure
 * and time headers first, then the sweep and ray counts, and skips filler so the reader ends just
 * past the header. It also derives FixedAngle from the 16-bit binary angle.
 */
using System.IO;

namespace GURU2.Data;

public class IngestDataHeaderStructure
{
    public StructureHeaderStructure StructureHeader;
    public TimeStructure Time;
    public short SweepNumber, AngularResolutionSpecified, IndexOfFirstRay, RayCountExpected, RayCountActual;
    public ushort BinaryFixedAngle;
    public short NumberOfBitsPerBin;
    public ushort DataType;
    public double FixedAngle;

    public static IngestDataHeaderStructure FromReader(BinaryReader br) {
        IngestDataHeaderStructure t = new IngestDataHeaderStructure();
        t.StructureHeader = StructureHeaderStructure.FromReader(br);
        t.Time = TimeStructure.FromReader(br);
        t.SweepNumber = br.ReadInt16();
        t.AngularResolutionSpecified = br.ReadInt16();
        t.IndexOfFirstRay = br.ReadInt16();
        t.RayCountExpected = br.ReadInt16();
        t.RayCountActual = br.ReadInt16();
        t.BinaryFixedAngle = br.ReadUInt16();
        t.NumberOfBitsPerBin = br.ReadInt16();
        t.DataType = br.ReadUInt16();
        br.ReadBytes(36); // Filler
        // Scales the 16-bit angle to degrees as a fraction of a full turn: 16384 / 65536 × 360 =
        // 90.
        t.FixedAngle = 360.0 * (t.BinaryFixedAngle / System.Math.Pow(2.0, 16));
        return t;
    }
}
