/*
 * Parses one GRIB2 message held in memory into header fields and section objects, and supplies
 * static lookup tables of product settings and bounds keyed by collection name. The MRMSGRIB2
 * constructor owns one reader and hands it to each section constructor in turn. Every section
 * first reads its own length and number through the shared base class, then its body. The stream
 * position after one section is therefore where the next begins. Parsing stops with an exception
 * on a grid template other than 0, a missing end marker or a non-float field type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GURU.Core.IO;

namespace GURU2.Data
{
    /// <summary>
    /// Values are cast straight from the discipline byte, so a byte outside 0 to 4 still yields an
    /// enum value with no name rather than an error.
    /// </summary>
    public enum GRIB2Discipline
    {
        Meteorological = 0,
        Hydrological = 1,
        Lands_Surface = 2,
        Oceanographic = 3,
        Space = 4
    }

    public class MRMSProduct
    {
        public string Name = "UNNAMED";
        public byte Dimension = 0;
        public int NoData = 0;
        public int RangeFolded = 0;
        public int NoCoverage = 0;

        public string ShortName = "UNNAMED";
        public string Unit = "UNITLESS";

        /// <summary>
        /// This is the only constructor and it sets every field, so the initial values on the
        /// fields are always replaced.
        /// </summary>
        public MRMSProduct(string Name, byte Dimension, int NoData, int RangeFolded, int NoCoverage, string ShortName, string Unit)
        {
            this.Name = Name;
            this.Dimension = Dimension;
            this.NoData = NoData;
            this.RangeFolded = RangeFolded;
            this.NoCoverage = NoCoverage;
            this.ShortName = ShortName;
            this.Unit = Unit;
        }
    }

    public class MRMSGRIB2
    {
        // GRIB2 MESSAGE METADATA

        public string Header;
        public GRIB2Discipline Discipline;
        public byte Edition;
        public UInt64 Length;

        // SECTIONS

        public GRIB2IdentificationSection IdentificationSection;
        public MRMSGRIB2GridDefinition GridDefinitionSection;
        public MRMSGRIB2ProductDefinitionSection ProductDefinitionSection;
        public MRMSGRIB2DataRepresentationSection DataRepresentationSection;
        public MRMSGRIB2BitmapSection BitmapSection;
        public MRMSGRIB2DataSection DataSection;

        // POST-PROCESSING

        public MRMSProduct ProductInfo;
        public float[,] Data;

        /// <summary>
        /// The field and ops names of a collection share one four-element array, and any other name
        /// returns null, which callers must handle. A new array is built on every call, so a caller
        /// may change it freely.
        /// </summary>
        public static int[] GetBounds(string ProductCollection)
        {
            switch (ProductCollection)
            {
                case "MRMS-field":
                case "MRMS-ops":
                    return new int[] { 0, 0, 7000, 3500 };
                case "MRMS-ICECHIP-field":
                case "MRMS-ICECHIP-ops":
                    return new int[] { 2000, 500, 4250, 3000 };
            }
            return null;
        }

        /// <summary>
        /// Both tables are built on each call, and the archive one is used when asked; archive
        /// entries differ only by a suffix on Name. Field formats get a list holding only the first
        /// entry, ops formats get all five in table order, and any other format gets null.
        /// </summary>
        public static List<MRMSProduct> GetProductInfo(string GPKFormat, bool archive = false)
        {
            var Prods = new MRMSProduct[]
            {
                new MRMSProduct("ReflectivityAtLowestAltitude", 2, -99, 0, -999, "Reflectivity", "dBZ"),
                new MRMSProduct("POSH", 2, -1, 0, -3, "POSH", "%"),
                new MRMSProduct("MESH", 2, -1, 0, -3, "MESH", "mm"),
                new MRMSProduct("MESH_Max_60min", 2, -1, 0, -3, "MESH-60", "mm"),
                new MRMSProduct("RotationTrack60min", 2, 0, 0, 0, "Rotation-60", "s-3"),
            };

            var ProdsArchive = new MRMSProduct[]
            {
                new MRMSProduct("ReflectivityAtLowestAltitude_00.50", 2, -99, 0, -999, "Reflectivity", "dBZ"),
                new MRMSProduct("POSH_00.50", 2, -1, 0, -3, "POSH", "%"),
                new MRMSProduct("MESH_00.50", 2, -1, 0, -3, "MESH", "mm"),
                new MRMSProduct("MESH_Max_60min_00.50", 2, -1, 0, -3, "MESH-60", "mm"),
                new MRMSProduct("RotationTrack60min_00.50", 2, 0, 0, 0, "Rotation-60", "s-3"),
            };

            if (archive) Prods = ProdsArchive;

            switch (GPKFormat)
            {
                case "MRMS-field":
                case "MRMS-ICECHIP-field":
                    return new List<MRMSProduct>() { Prods[0] }; 
                case "MRMS-ops":
                case "MRMS-ICECHIP-ops":
                    return new List<MRMSProduct>(Prods);
            }
            return null;
        }

        /// <summary>
        /// Reading starts at position 0 wherever the stream was left, so a stream that was just
        /// written can be passed straight in. Sections are built in their stored order and each
        /// read advances the shared reader, so reordering these steps would misparse everything
        /// after.
        /// </summary>
        public MRMSGRIB2(MemoryStream m, MRMSProduct ProductInfo)
        {
            this.ProductInfo = ProductInfo;

            DualBinaryReader br = new DualBinaryReader(m);
            br.BaseStream.Position = 0;

            // SECTION 0: IDENTIFICATION METADATA

            Header = new string(br.ReadChars(4));
            // Two reserved bytes follow the four header characters. Skipping them puts the
            // discipline at offset 6, the edition at 7 and the big-endian total length at bytes 8
            // to 15.
            br.ReadBytes(2);
            Discipline = (GRIB2Discipline)br.ReadByte();
            Edition = br.ReadByte();
            Length = br.ReadUInt64BE();

            // OBTAIN SECTIONS

            IdentificationSection = new GRIB2IdentificationSection(br);
            GridDefinitionSection = new MRMSGRIB2GridDefinition(br);
            ProductDefinitionSection = new MRMSGRIB2ProductDefinitionSection(br);
            DataRepresentationSection = new MRMSGRIB2DataRepresentationSection(br);
            BitmapSection = new MRMSGRIB2BitmapSection(br);
            // The data section needs the bit width found in the data representation section, so
            // that section must be parsed first.
            DataSection = new MRMSGRIB2DataSection(br, DataRepresentationSection.RequiredBits);

            // VALIDATE EOF

            string EOF = new string(br.ReadChars(4));
            // After the data section, the next four characters must be the end marker; a wrong
            // byte count in any section shows up here as a mismatch.
            if (EOF != "7777") throw new Exception("grib2 eof not found");

            // This is checked after the end marker, so a message of another field type is rejected
            // only after a full parse.
            if (DataRepresentationSection.OriginalFieldType != 0) throw new Exception("grib2 must store floats");

            br.Close();
        }
    }

    /// <summary>
    /// Common prefix of every section: a 4-byte big-endian length, which counts these 5 bytes too,
    /// then the section number. Base constructors run first, so subclass reads always start right
    /// after this prefix.
    /// </summary>
    public abstract class GRIB2Section
    {
        public UInt32 Length = 0;
        public byte Number = 0;

        protected GRIB2Section(DualBinaryReader br)
        {
            Length = br.ReadUInt32BE();
            Number = br.ReadByte();
        }
    }

    public class GRIB2IdentificationSection : GRIB2Section
    {
        public UInt16 OriginatingCenter;
        public UInt16 OriginatingSubcenter;
        public byte MasterTablesVersion;
        public byte LocalTablesVersion;
        public byte ReferenceTimeSignificance;
        public UInt16 Year;
        public byte Month;
        public byte Day;
        public byte Hour;
        public byte Minute;
        public byte Second;
        public byte ProductionStatus;
        public byte DataType;

        public byte[] reserved;

        public GRIB2IdentificationSection(DualBinaryReader br) : base(br)
        {
            OriginatingCenter = br.ReadUInt16BE();
            OriginatingSubcenter = br.ReadUInt16BE();
            MasterTablesVersion = br.ReadByte();
            LocalTablesVersion = br.ReadByte();
            ReferenceTimeSignificance = br.ReadByte();
            Year = br.ReadUInt16BE();
            Month = br.ReadByte();
            Day = br.ReadByte();
            Hour = br.ReadByte();
            Minute = br.ReadByte();
            Second = br.ReadByte();
            ProductionStatus = br.ReadByte();
            DataType = br.ReadByte();

            // The fields read so far, prefix included, total 21 bytes. Any longer declared length
            // is kept as raw bytes so the reader ends exactly at the section end; for example,
            // Length 23 reads 2 extra bytes.
            if (Length > 21) reserved = br.ReadBytes((int)(Length - 21));
        }
    }

    public class MRMSGRIB2GridDefinition : GRIB2Section
    {
        public byte GridDefinitionSource;
        public UInt32 DataPointCount;
        public byte OptionalPointCount;
        public byte OptionalPointInterpretation;
        public UInt16 GridDefinitionTemplate;

        // TEMPLATE 0

        public byte EarthShape;
        public byte SphereEarthScaleFactor;
        public UInt32 SphereEarthScaledValue;
        public byte MajorScaleFactor;
        public UInt32 MajorScaledValue;
        public byte MinorScaleFactor;
        public UInt32 MinorScaledValue;
        public UInt32 ParallelPointCount;
        public UInt32 MeridianPointCount;
        public UInt32 ProductionDomainInitialBasicAngle;
        public UInt32 BasicAngleSubdivision;
        public double Latitude1;
        public double Longitude1;
        public byte ResolutionComponentFlags;
        public double Latitude2;
        public double Longitude2;
        public double XIncrement;
        public double YIncrement;
        public byte ScanningMode;
        public byte[] Spare;

        public MRMSGRIB2GridDefinition(DualBinaryReader br) : base(br)
        {
            GridDefinitionSource = br.ReadByte();
            DataPointCount = br.ReadUInt32BE();
            OptionalPointCount = br.ReadByte();
            OptionalPointInterpretation = br.ReadByte();
            GridDefinitionTemplate = br.ReadUInt16BE();

            // Only template 0 is decoded; any other template stops the parse with
            // NotSupportedException before its body is read.
            if (GridDefinitionTemplate != 0) throw new NotSupportedException();

            EarthShape = br.ReadByte();
            SphereEarthScaleFactor = br.ReadByte();
            SphereEarthScaledValue = br.ReadUInt32BE();
            MajorScaleFactor = br.ReadByte();
            MajorScaledValue = br.ReadUInt32BE();
            MinorScaleFactor = br.ReadByte();
            MinorScaledValue = br.ReadUInt32BE();
            ParallelPointCount = br.ReadUInt32BE();
            MeridianPointCount = br.ReadUInt32BE();
            ProductionDomainInitialBasicAngle = br.ReadUInt32BE();
            BasicAngleSubdivision = br.ReadUInt32BE();
            // Coordinates are stored as integers divided by this divisor. When the basic angle is
            // 0 and the subdivision is 0 or all ones, the divisor is one million; otherwise it is
            // the subdivision. Example: with the default, a raw latitude of 35250000 becomes
            // 35.25.
            double AngleDivisor = (ProductionDomainInitialBasicAngle == 0 && (BasicAngleSubdivision == 0 || BasicAngleSubdivision == UInt32.MaxValue)) ? 1e6 : BasicAngleSubdivision;
            Latitude1 = br.ReadInt32BE() / AngleDivisor;
            Longitude1 = br.ReadInt32BE() / AngleDivisor;
            ResolutionComponentFlags = br.ReadByte();
            Latitude2 = br.ReadInt32BE() / AngleDivisor;
            Longitude2 = br.ReadInt32BE() / AngleDivisor;
            XIncrement = br.ReadInt32BE() / AngleDivisor;
            YIncrement = br.ReadInt32BE() / AngleDivisor;
            // Longitudes of 180 or more are moved below 180 by subtracting 360, so 262.5 becomes
            // -97.5. Latitudes and increments are left as read.
            if (Longitude1 >= 180) Longitude1 -= 360;
            if (Longitude2 >= 180) Longitude2 -= 360;

            // Reads through the Y increment consume 71 bytes, prefix included. Bytes past 72 go to
            // Spare, and the single-byte read below brings the total to exactly Length. Example:
            // Length 72 gives no Spare, and 71 plus 1 bytes are read.
            if (Length > 72) Spare = br.ReadBytes((int)(Length - 72));

            br.ReadBytes(1);    //For some reason, MRMS has a trailing pad at the end of the grid description.
        }
    }
}
