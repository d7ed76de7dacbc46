/*
 * Reads the data header of a UF ray: three counts, then one two-character field code and one
 * header pointer per field.
 */
using GURU.Core.IO;

namespace GURU2.Data;

public class UFDataHeader
{
    public short RayFieldCount, RayRecordCount, RecordFieldCount;
    public string[] DataTypes;
    public short[] FieldHeaderPointers;

    /// <summary>
    /// The arrays are sized by RayFieldCount, so a count of zero gives empty arrays and a negative
    /// count throws. UFRay uses each pointer to seek to that field's header.
    /// </summary>
    public static UFDataHeader FromReader(BinaryReaderBE br)
    {
        UFDataHeader DataHeader = new UFDataHeader();

        DataHeader.RayFieldCount = br.ReadInt16();
        DataHeader.RayRecordCount = br.ReadInt16();
        DataHeader.RecordFieldCount = br.ReadInt16();

        DataHeader.DataTypes = new string[DataHeader.RayFieldCount];
        DataHeader.FieldHeaderPointers = new short[DataHeader.RayFieldCount];

        for (int i = 0; i < DataHeader.RayFieldCount; i++)
        {
            DataHeader.DataTypes[i] = new string(br.ReadChars(2));
            DataHeader.FieldHeaderPointers[i] = br.ReadInt16();
        }

        return DataHeader;
    }
}
