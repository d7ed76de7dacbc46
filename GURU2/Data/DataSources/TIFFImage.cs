/*
 * Turns one TIFF image directory into pixel arrays. IFDEntry.FromReader reads each 12-byte
 * directory entry and decides whether its value fits inside the entry. The TIFFImage constructor
 * walks the entries with the same reader. It records size, sample layout and compression, and
 * seeks the stream to read the palette and the strip or tile offset lists. It then builds a short
 * type key and loads 8-bit unsigned data from strips or tiles into Bands_8U, decoding LZW where
 * needed. The stream position is moved throughout, and palette images with no compression or LZW
 * are the only input accepted without throwing NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace GURU2.Data.DataSources
{
    /// <summary>
    /// Holds the directory fields and decoded bands of one palette-colour TIFF image.
    /// </summary>
    public class TIFFImage
    {
        /// <summary>
        /// -1 and the Unknown or Undefined enum values mark a tag that the directory did not
        /// contain.
        /// </summary>
        public int Width = -1;
        public int Height = -1;
        public int SamplesPerPixel = -1;
        public int BitsPerSample = -1;
        public TIFFCompression Compression = TIFFCompression.Unknown;
        public TIFFPhotometricInterpretation PhotometricInterpretation = TIFFPhotometricInterpretation.Unknown;
        public TIFFPlanarConfiguration PlanarConfiguration = TIFFPlanarConfiguration.Unknown;
        public TIFFSampleFormat SampleFormat = TIFFSampleFormat.Undefined;

        private int TileWidth = -1;
        private int TileHeight = -1;
        private List<uint> TileOffsets = new List<uint>();
        private List<uint> TileLengths = new List<uint>();

        private int RowsPerStrip = -1;
        private List<uint> StripOffsets = new List<uint>();
        private List<uint> StripLengths = new List<uint>();
        private int Predictor = -1;

        /// <summary>
        /// Each list holds one array per band, indexed [x, y]; the shown loaders only ever fill
        /// Bands_8U.
        /// </summary>
        public List<byte[,]> Bands_8U = new List<byte[,]>();
        public List<short[,]> Bands_16S = new List<short[,]>();
        public List<ushort[,]> Bands_16U = new List<ushort[,]>();
        public List<int[,]> Bands_32S = new List<int[,]>();
        public List<uint[,]> Bands_32U = new List<uint[,]>();
        public List<float[,]> Bands_F32 = new List<float[,]>();
        public List<double[,]> Bands_F64 = new List<double[,]>();

        /// <summary>
        /// ColorMap_16 is indexed [palette index][channel], with channel 0, 1 and 2 being red,
        /// green and blue.
        /// </summary>
        public List<byte[]> ColorMap_8 = new List<byte[]>();
        public List<ushort[]> ColorMap_16 = new List<ushort[]>();

        /// <summary>
        /// Entries are handled in list order, so the ColorMap case sees whatever BitsPerSample was
        /// set by an earlier entry.
        /// </summary>
        public TIFFImage(BinaryReader br, List<IFDEntry> IFDEntries)
        {
            // Built as size + sample format + layout, for example "8US" for 8-bit unsigned strips,
            // and used to pick a loader.
            string DataType;
            foreach (IFDEntry IFD in IFDEntries)
            {
                switch (IFD.Tag)
                {
                    case TIFFTag.ImageWidth:
                        // The payload is taken as the single value; FromReader has already moved a
                        // big-endian SHORT into the low bits.
                        Width = (int)IFD.Payload;
                        break;
                    case TIFFTag.ImageLength:
                        Height = (int)IFD.Payload;
                        break;
                    case TIFFTag.BitsPerSample:
                        BitsPerSample = (int)IFD.Payload;
                        break;
                    case TIFFTag.Compression:
                        Compression = (TIFFCompression)(int)IFD.Payload;
                        if (Compression != TIFFCompression.Uncompressed && Compression != TIFFCompression.LZW)
                            throw new NotImplementedException();
                        break;
                    case TIFFTag.PhotometricInterpretation:
                        PhotometricInterpretation = (TIFFPhotometricInterpretation)(int)IFD.Payload;
                        if (PhotometricInterpretation != TIFFPhotometricInterpretation.RGBPalette)
                            throw new NotImplementedException();
                        break;
                    case TIFFTag.SamplesPerPixel:
                        SamplesPerPixel = (int)IFD.Payload;
                        break;
                    case TIFFTag.PlanarConfiguration:
                        PlanarConfiguration = (TIFFPlanarConfiguration)(int)IFD.Payload;
                        break;
                    case TIFFTag.ColorMap:
                        uint Offset2 = IFD.Payload;
                        // With BitsPerSample 8 this is 256 colours. If BitsPerSample is still -1,
                        // 2^-1 truncates to 0 and no colours are read.
                        int ColorsPerComponent = (int)Math.Pow(2.0, BitsPerSample);
                        br.BaseStream.Position = Offset2;
                        switch (IFD.Type)
                        {
                            case TIFFDataType.SHORT:
                                for (int i = 0; i < ColorsPerComponent; i++) { ushort[] a = new ushort[3]; ColorMap_16.Add(a); }
                                // The file stores all reds, then all greens, then all blues, so
                                // the channel loop is outside the index loop.
                                for (int j = 0; j < 3; j++)
                                    for (int i = 0; i < ColorsPerComponent; i++)
                                        ColorMap_16[i][j] = br.ReadUInt16();
                                break;
                            default:
                                throw new NotImplementedException();
                        }
                        break;
                    case TIFFTag.TileWidth:
                        TileWidth = (int)IFD.Payload;
                        break;
                    case TIFFTag.TileLength:
                        TileHeight = (int)IFD.Payload;
                        break;
                    case TIFFTag.TileOffsets:
                        uint Offset = IFD.Payload;
                        uint Count = IFD.Count;
                        br.BaseStream.Position = Offset;
                        // A single value that fits in the entry is the payload itself; otherwise
                        // Count SHORT or LONG values are read from the offset.
                        if (IFD.SelfContained) TileOffsets.Add(Offset); else for (long i = 0; i < Count; i++) TileOffsets.Add(IFD.Type == TIFFDataType.SHORT ? br.ReadUInt16() : br.ReadUInt32());
                        break;
                    case TIFFTag.TileByteCounts:
                        uint Offset1 = IFD.Payload;
                        uint Count1 = IFD.Count;
                        br.BaseStream.Position = Offset1;
                        if (IFD.SelfContained) TileLengths.Add(Offset1); else for (long i = 0; i < Count1; i++) TileLengths.Add(IFD.Type == TIFFDataType.SHORT ? br.ReadUInt16() : br.ReadUInt32());
                        break;

                    case TIFFTag.SampleFormat:
                        SampleFormat = (TIFFSampleFormat)(int)IFD.Payload;
                        break;
                    case TIFFTag.StripOffsets:
                        // Offset, Count, Offset1 and Count1 share scope across the switch
                        // sections, so the strip cases reuse the tile cases' variables.
                        Offset = IFD.Payload;
                        Count = IFD.Count;
                        br.BaseStream.Position = Offset;
                        if (IFD.SelfContained) StripOffsets.Add(Offset); else for (long i = 0; i < Count; i++) StripOffsets.Add(IFD.Type == TIFFDataType.SHORT ? br.ReadUInt16() : br.ReadUInt32());
                        break;
                    case TIFFTag.StripByteCounts:
                        Offset1 = IFD.Payload;
                        Count1 = IFD.Count;
                        br.BaseStream.Position = Offset1;
                        if (IFD.SelfContained) StripLengths.Add(Offset1); else for (long i = 0; i < Count1; i++) StripLengths.Add(IFD.Type == TIFFDataType.SHORT ? br.ReadUInt16() : br.ReadUInt32());
                        break;
                    case TIFFTag.RowsPerStrip:
                        RowsPerStrip = (int)IFD.Payload;
                        break;
                    case TIFFTag.Predictor:
                        Predictor = (int)IFD.Payload;
                        break;
                }
            }
            DataType = "";
            // A BitsPerSample above 16 throws; a missing one (-1) counts as 8.
            if (BitsPerSample <= 8) DataType = "8"; else if (BitsPerSample <= 16) DataType = "16"; else throw new NotImplementedException();
            // A file with no SampleFormat entry keeps Undefined and gets "X", so neither loader
            // case below matches and no band is loaded.
            switch (SampleFormat)
            {
                case TIFFSampleFormat.SignedInteger:
                    DataType += "S";
                    break;
                case TIFFSampleFormat.UnsignedInteger:
                    DataType += "U";
                    break;
                case TIFFSampleFormat.FloatingPoint:
                    DataType += "F";
                    break;
                case TIFFSampleFormat.Undefined:
                    DataType += "X";
                    break;
                case TIFFSampleFormat.Unknown:
                    DataType += "K";
                    break;
            }
            // Tiles take precedence when both tile and strip offsets are present.
            if (TileOffsets.Count > 0) DataType += "T"; else if (StripOffsets.Count > 0) DataType += "S";

            // Try to read the image data
            switch (DataType)
            {
                case "8UT":
                    LoadTiles8U(br);
                    break;
                case "8US":
                    LoadStrips8U(br);
                    break;
            }
        }

        /// <summary>
        /// Strip i starts at row i * RowsPerStrip, and its bytes are laid out one byte per pixel,
        /// row by row.
        /// </summary>
        private void LoadStrips8U(BinaryReader br)
        {
            byte[,] Result = new byte[Width, Height];
            // A missing RowsPerStrip, or its default 2^32-1 (read here as -1), puts the whole image
            // in one strip.
            if (RowsPerStrip <= 0 || RowsPerStrip > Height) RowsPerStrip = Height;
            // Ceiling division: Height 100 with RowsPerStrip 16 gives 7 strips, the last holding 4
            // rows.
            int NumStrips = (Height + RowsPerStrip - 1) / RowsPerStrip;
            // Indexes StripOffsets and StripLengths in step, so both need at least NumStrips
            // entries.
            int counter2 = 0;
            for (int strip = 0; strip < NumStrips; strip++)
            {
                // Advance the stream to the strip
                br.BaseStream.Position = StripOffsets[counter2];
                byte[] TempResult1 = br.ReadBytes((int)StripLengths[counter2]);
                byte[] BestResult = null;

                switch (Compression)
                {
                    case TIFFCompression.Uncompressed:
                        BestResult = TempResult1;
                        break;
                    case TIFFCompression.LZW:
                        BestResult = DecodeLZW(TempResult1);
                        break;
                }

                for (int TempI2Counter = 0; TempI2Counter < BestResult.Length; TempI2Counter++)
                {
                    int PixelI = TempI2Counter;
                    int PixelJ = strip * RowsPerStrip;
                    // Wraps the byte index into a column and a row offset. With Width 10, byte 23
                    // of strip 2 at 16 rows per strip lands at x 3, y 32 + 2 = 34. The Width check
                    // avoids division by zero.
                    if (PixelI >= Width && Width > 0) { PixelJ += PixelI / Width; PixelI %= Width; }
                    byte PixelValue = BestResult[TempI2Counter];
                    // Drops bytes that fall past the image, such as padding in the last strip.
                    if (PixelI >= Width) continue; if (PixelJ >= Height) continue; Result[PixelI, PixelJ] = PixelValue;
                }
                counter2++;
            }
            Bands_8U.Add(Result);
        }

        /// <summary>
        /// Tiles are read in row-major tile order, across each tile row and then down, with one
        /// byte per pixel inside a tile.
        /// </summary>
        private void LoadTiles8U(BinaryReader br)
        {
            byte[,] Result = new byte[Width, Height];
            // Ceiling division: Width 300 with TileWidth 256 gives 2 tiles per row, the second
            // covering x 256 to 511.
            int NumTilesPerRow = (Width + TileWidth - 1) / TileWidth;
            int NumTilesPerColumn = (Height + TileHeight - 1) / TileHeight;
            int Counter = 0;
            for (int TileJ = 0; TileJ < NumTilesPerColumn; TileJ++)
                for (int TileI = 0; TileI < NumTilesPerRow; TileI++)
                {
                    // Advance the stream to the tile
                    br.BaseStream.Position = TileOffsets[Counter];
                    byte[] TempResult = br.ReadBytes((int)TileLengths[Counter]);
                    byte[] BestResult = null;

                    switch (Compression)
                    {
                        case TIFFCompression.Uncompressed:
                            BestResult = TempResult;
                            break;
                        case TIFFCompression.LZW:
                            BestResult = DecodeLZW(TempResult);
                            break;
                    }

                    // Each tile carries a full TileWidth by TileHeight of data even at the right
                    // and bottom edges. The index advances before the bounds checks, so bytes for
                    // pixels outside the image are skipped without shifting the rest.
                    long TempI2Counter = 0;
                    for (int PixelJ = 0; PixelJ < TileHeight; PixelJ++)
                    {
                        for (int PixelI = 0; PixelI < TileWidth; PixelI++)
                        {
                            int TrueX = TileI * TileWidth + PixelI, TrueY = TileJ * TileHeight + PixelJ;
                            byte PixelValue = BestResult[TempI2Counter++];
                            if(TrueX >= Width) continue; if(TrueY >= Height) continue; Result[TrueX, TrueY] = PixelValue;
                        }
                    }
                    Counter++;
                }
            Bands_8U.Add(Result);
        }

        /// <summary>
        /// TIFF's LZW, which is not the Unix compress variant: codes of 9 to 12 bits, most
        /// significant bit first, 256 clears the table and 257 ends the data, and a code grows one
        /// bit wider as the table reaches 511, 1023 and 2047 entries.
        /// </summary>
        private static byte[] DecodeLZW(byte[] Data)
        {
            MemoryStream Output = new MemoryStream();
            List<byte[]> Table = new List<byte[]>();
            // Entries 0 to 255 are single bytes; 256 and 257 only fill slots so that the first new
            // string gets code 258.
            for (int i = 0; i < 258; i++) Table.Add(new byte[] { (byte)i });
            byte[] Previous = null;
            int CodeWidth = 9;
            // Counts bits from the start of Data. Bit 13, for example, is in byte 1 at shift 7 - 5
            // = 2.
            long BitPosition = 0;
            // Stops on the end code or when fewer than CodeWidth bits remain, so trailing padding
            // bits are ignored.
            while (BitPosition + CodeWidth <= Data.Length * 8L)
            {
                int Code = 0;
                for (int b = 0; b < CodeWidth; b++, BitPosition++)
                    Code = (Code << 1) | ((Data[BitPosition >> 3] >> (7 - (int)(BitPosition & 7))) & 1);
                if (Code == 257) break;
                if (Code == 256)
                {
                    // A clear drops every learned string and forgets Previous, so the next code is
                    // written out without adding an entry.
                    Table.RemoveRange(258, Table.Count - 258);
                    CodeWidth = 9;
                    Previous = null;
                    continue;
                }
                // A code one past the table is the previous string followed by its own first byte.
                byte[] Entry = Code < Table.Count ? Table[Code] : Previous.Concat(new byte[] { Previous[0] }).ToArray();
                Output.Write(Entry, 0, Entry.Length);
                // Each code after the first adds the previous string extended by the first byte of
                // the current one.
                if (Previous != null) Table.Add(Previous.Concat(new byte[] { Entry[0] }).ToArray());
                Previous = Entry;
                // Checked after the entry is added: once the table holds 511 entries, 511 + 1
                // reaches 512 and the next code is read as 10 bits. Past 12 bits the width stays
                // fixed.
                if (Table.Count + 1 >= (1 << CodeWidth) && CodeWidth < 12) CodeWidth++;
            }
            return Output.ToArray();
        }

        /// <summary>
        /// Renders band 0 through the 16-bit palette into a PNG, writing the current column and the
        /// width to the console as progress.
        /// </summary>
        private void TestSave()
        {
            string TestPath = @"D:\test.png";
            Bitmap TestImage = new Bitmap(Width, Height);
            Console.CursorVisible = false;
            for (int i = 0; i < Width; i++)
            {
                Console.SetCursorPosition(0, Console.CursorTop);
                Console.Write(i.ToString() + " / " + Width.ToString());
                for (int j = 0; j < Height; j++)
                {
                    int PixelIndex = Bands_8U[0][i, j];
                    ushort[] Colors = ColorMap_16[PixelIndex];
                    // Assuming that all colors are 16 bit
                    int R = (int)((Colors[0] / 65535f) * 255.0);
                    int G = (int)((Colors[1] / 65535f) * 255.0);
                    int B = (int)((Colors[2] / 65535f) * 255.0);
                    TestImage.SetPixel(i, j, Color.FromArgb(R, G, B));
                }
            }
            Console.WriteLine();
            Console.CursorVisible = true;
            TestImage.Save(TestPath);
            Console.WriteLine("Saved.");
        }

        /// <summary>
        /// Returns the byte size of one value of a TIFF field type, or -1 for a type not listed.
        /// </summary>
        public static int GetTypeSize(TIFFDataType t)
        {
            switch (t)
            {
                case TIFFDataType.BYTE:
                case TIFFDataType.ASCII:
                case TIFFDataType.SBYTE:
                case TIFFDataType.UNDEFINED:
                    return 1;
                case TIFFDataType.SHORT:
                case TIFFDataType.SSHORT:
                    return 2;
                case TIFFDataType.LONG:
                case TIFFDataType.SLONG:
                case TIFFDataType.FLOAT:
                    return 4;
                case TIFFDataType.RATIONAL:
                case TIFFDataType.SRATIONAL:
                case TIFFDataType.DOUBLE:
                    return 8;
                default:
                    return -1;
            }
        }
    }

    /// <summary>
    /// One 12-byte directory entry: a 2-byte tag, a 2-byte type, a 4-byte count, and a 4-byte value
    /// or offset.
    /// </summary>
    public class IFDEntry
    {
        public TIFFTag Tag;
        public TIFFDataType Type;
        public uint Count;
        /// <summary>
        /// Holds either the value itself or the file offset of the values, as SelfContained tells.
        /// </summary>
        public uint Payload;
        public static IFDEntry FromReader(BinaryReader br)
        {
            IFDEntry ifd = new IFDEntry();
            ifd.Tag = (TIFFTag)br.ReadUInt16();
            ifd.Type = (TIFFDataType)br.ReadUInt16();
            ifd.Count = br.ReadUInt32();
            ifd.Payload = br.ReadUInt32();
            // A big-endian file keeps a single SHORT value in the first two bytes of the field.
            if (br is GURU.Core.IO.BinaryReaderBE && ifd.Type == TIFFDataType.SHORT && ifd.Count == 1) ifd.Payload >>= 16;
            // Values of four bytes or fewer sit inside the entry: two SHORTs are 4 bytes and count
            // as inline, while two LONGs are 8 bytes and are stored at an offset. Size -1 for an
            // unlisted type makes the product negative, so such entries count as inline.
            if (TIFFImage.GetTypeSize(ifd.Type) * ifd.Count <= 4) ifd.SelfContained = true;
            return ifd;
        }
        /// <summary>
        /// Set only by FromReader; the TIFFImage constructor uses it to take Payload as the value
        /// rather than as an offset.
        /// </summary>
        public bool SelfContained = false;
    }
}
