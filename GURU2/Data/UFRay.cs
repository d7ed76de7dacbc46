/*
 * Decodes one length-prefixed UF ray. It reads the mandatory header, the optional header if
 * present, and the data header, then seeks to each field's header and gate data. All seeks are
 * relative to the ray start, so the reader's position afterwards is set by the last field read
 * plus the trailing length word. Gates become floats, and missing samples become negative
 * infinity.
 */
using GURU.Core.IO;
using System;

namespace GURU2.Data;

public class UFRay
{
    public int Length;
    public UFMandatoryHeader MandatoryHeader;
    public UFOptionalHeader OptionalHeader;
    public UFDataHeader DataHeader;
    public UFFieldHeader[] FieldHeaders;
    public float[][] Data;
    public int EndLength;

    public long RayStart;

    public static UFRay FromReader(BinaryReaderBE br)
    {
        UFRay Ray = new UFRay();
        // Pointers in the record count 16-bit words, so every seek below is computed from this
        // start position.
        Ray.RayStart = br.BaseStream.Position;

        Ray.Length = br.ReadInt32();
        Ray.MandatoryHeader = UFMandatoryHeader.FromReader(br);

        // A byte distance d from the start corresponds to word d/2 − 1; d = 94 gives word 46. The
        // optional header is read only when that word index equals OptionalHeaderOffset.
        if (Ray.MandatoryHeader.OptionalHeaderOffset > 0 && (br.BaseStream.Position - Ray.RayStart) / 2 - 1 == Ray.MandatoryHeader.OptionalHeaderOffset)
            Ray.OptionalHeader = UFOptionalHeader.FromReader(br);

        Ray.DataHeader = UFDataHeader.FromReader(br);

        Ray.FieldHeaders = new UFFieldHeader[Ray.DataHeader.RayFieldCount];
        Ray.Data = new float[Ray.DataHeader.RayFieldCount][];

        for (int i = 0; i < Ray.DataHeader.RayFieldCount; i++)
        {
            // Word pointer p maps to byte RayStart + 2(p + 1), so p = 46 seeks to byte 94.
            br.BaseStream.Position = Ray.RayStart + 2 * (1 + Ray.DataHeader.FieldHeaderPointers[i]);
            Ray.FieldHeaders[i] = UFFieldHeader.FromReader(br, Ray.DataHeader.DataTypes[i]);

            // Seeks from the ray start, not from the end of the header, so the extra words read
            // for velocity or DM fields do not affect where the data begins.
            br.BaseStream.Position = Ray.RayStart + 2 * (1 + Ray.FieldHeaders[i].DataOffset);
            Ray.Data[i] = new float[Ray.FieldHeaders[i].GateCount];

            for (int j = 0; j < Ray.Data[i].Length; j++)
            {
                short Value = br.ReadInt16();

                // The MissingData value becomes negative infinity, which
                // DataGridLayer.UpdateExtrema also leaves out. Other values are divided by
                // ScaleFactor, so 2350 with a factor of 100 gives 23.5.
                float FloatValue = Single.NegativeInfinity;
                if (Value != Ray.MandatoryHeader.MissingData)
                    FloatValue = Value / (float)Ray.FieldHeaders[i].ScaleFactor;

                Ray.Data[i][j] = FloatValue;
            }
        }

        // The trailing length word is read wherever the last field's data ended.
        Ray.EndLength = br.ReadInt32();

        return Ray;
    }
}
