using GURU.Core.IO;
using System;

namespace GURU2.Data
{
    public class MRMSGRIB2DataRepresentationSection : GRIB2Section
    {
        public MRMSGRIB2DataRepresentationSection(DualBinaryReader br) : base(br)
        {
            this.DataPointCount = br.ReadUInt32BE();
            this.DataRepresentationTemplate = br.ReadUInt16BE();
            // Template 41 means the packed values are a PNG image, which the data section decodes.
            // Other templates are rejected so that decoding is never attempted on them.
            if (DataRepresentationTemplate != 41) throw new NotSupportedException();
            this.ReferenceValue = br.ReadSingleBE();
            // Both scale factors keep the raw 16 bits as read; no sign handling is applied.
            this.BinaryScaleFactor = br.ReadUInt16BE();
            this.DecimalScaleFactor = br.ReadUInt16BE();
            // Bit depth of each packed value, for use by the PNG decode.
            this.RequiredBits = br.ReadByte();
            this.OriginalFieldType = br.ReadByte();
        }

        public uint DataPointCount;                 // number of data points where one or more values are specified in the data section and surface values are not coded
        public ushort DataRepresentationTemplate;   // data representation template number
        public float ReferenceValue;                // reference value
        public ushort BinaryScaleFactor;            // binary scale factor
        public ushort DecimalScaleFactor;           // deicmal scale factor
        public byte RequiredBits;                   // number of bits required to represent individual packed values
        public byte OriginalFieldType;              // type of original field value
    }
}
