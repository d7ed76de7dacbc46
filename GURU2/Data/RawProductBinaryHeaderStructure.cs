/*
 * Reads a twelve-byte header: five 16-bit fields followed by two skipped bytes.
 */
using System.IO;

namespace GURU2.Data;

public class RawProductBinaryHeaderStructure
{
    public short RecordNumber, SweepNumber, FirstRayOffset, RayNumber;
    public ushort Flags;
    /// <summary>
    /// The two bytes skipped at the end keep the reader aligned with the data that follows.
    /// </summary>
    public static RawProductBinaryHeaderStructure FromReader(BinaryReader br) {
        RawProductBinaryHeaderStructure t = new RawProductBinaryHeaderStructure();
        t.RecordNumber = br.ReadInt16();
        t.SweepNumber = br.ReadInt16();
        t.FirstRayOffset = br.ReadInt16();
        t.RayNumber = br.ReadInt16();
        t.Flags = br.ReadUInt16();
        br.ReadBytes(2);
        return t;
    }
}
