/*
 * Reads the UF optional header, a fixed sequence of eight-character names and 16-bit values. UFRay
 * reads it only when the mandatory header's offset points directly after that header. Neither name
 * is trimmed, so padding stays in them.
 */
using GURU.Core.IO;

namespace GURU2.Data;

public class UFOptionalHeader
{
    public string ProjectName;
    public short BaselineAzimuth, BaselineElevation, VolumeScanHour, VolumeScanMinute, VolumeScanSecond;
    public string FieldTapeName;
    public short Flag;

    public static UFOptionalHeader FromReader(BinaryReaderBE br)
    {
        UFOptionalHeader OptionalHeader = new UFOptionalHeader();

        OptionalHeader.ProjectName = new string(br.ReadChars(8));
        OptionalHeader.BaselineAzimuth = br.ReadInt16();
        OptionalHeader.BaselineElevation = br.ReadInt16();
        OptionalHeader.VolumeScanHour = br.ReadInt16();
        OptionalHeader.VolumeScanMinute = br.ReadInt16();
        OptionalHeader.VolumeScanSecond = br.ReadInt16();
        OptionalHeader.FieldTapeName = new string(br.ReadChars(8));
        OptionalHeader.Flag = br.ReadInt16();

        return OptionalHeader;
    }
}
