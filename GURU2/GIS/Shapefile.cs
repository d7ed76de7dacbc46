/*
 * Reads shapefile main-file data into a list of Feature objects and keeps each record's raw bytes
 * alongside the parsed geometry. Both constructors parse the 100-byte header and then every record
 * through the shared reader br. ReadFeature and the per-shape Read helpers advance that reader in
 * turn, and it is closed before the constructor returns, so parsing happens only during
 * construction. Merge appends another instance's features and widens the bounding box. ToStream
 * writes the stored header and raw records back out with a recomputed length.
 */
using GURU.Core.IO;
using Microsoft.Win32.SafeHandles;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace GURU2.GIS
{
    public class Shapefile : IDisposable
    {
        public static bool RandomColors = false;
        public static Color[] ColorOptions = new Color[] { Color.Red, Color.DodgerBlue, Color.ForestGreen, Color.Orange, Color.Magenta, Color.Purple, Color.Goldenrod, Color.Honeydew, Color.DarkRed, Color.Blue, Color.DarkOrange, Color.DarkMagenta, Color.DarkGreen };
        public float Thickness = 1.0f;
        public float Border = 0.0f;
        public float DrawingDepth = 0.0f;
        /// <summary>
        /// The defaults of 0 and positive infinity leave the scale range open. Only the path
        /// constructor overwrites them, from SmallScale and LargeScale.
        /// </summary>
        public double MinScale = 0;
        public double MaxScale = double.PositiveInfinity;
        private int FileCode;
        private uint Unused01;
        private uint Unused02;
        private uint Unused03;
        private uint Unused04;
        private uint Unused05;
        /// <summary>
        /// Counted in 16-bit words, as the stream constructor's FileLength * 2 shows. For example,
        /// 50 words is 100 bytes, which is a header with no records.
        /// </summary>
        private int FileLength;
        private int Version;
        public ShapeIdentifier ShapeType;
        public double MinX;
        public double MinY;
        public double MaxX;
        public double MaxY;
        private double MinZ;
        private double MaxZ;
        private double MinM;
        private double MaxM;
        private double FishnetSize = 1.0;
        public double VBOMemoryUsage = 0.0;
        /// <summary>
        /// Only the path constructor sets this, from inValue. The stream constructor leaves it at
        /// negative infinity.
        /// </summary>
        public double Value = double.NegativeInfinity;
        public List<Feature> Features = new List<Feature>();
        public static void DisposeAll()
        {

        }
        /// <summary>
        /// Shared cursor for every Read method. Each helper assumes the position left by the
        /// previous step.
        /// </summary>
        private DualBinaryReader br;
        public MapType Type;
        public Color DrawColor;
        /// <summary>
        /// ToStream writes these bytes back verbatim except the length field at offset 24. Bounds
        /// changed by Merge are therefore not reflected in them.
        /// </summary>
        public byte[] RawHeader;
        public Shapefile(string path, MapType type, Color RenderColor, float LineThickness, float BorderThickness, float DrawDepth, double SmallScale, double LargeScale, double inValue = double.NegativeInfinity)
        {
            this.br = new DualBinaryReader(new FileStream(path, FileMode.Open));
            // The header is captured raw first, then the stream is rewound so the same 100 bytes
            // can be parsed field by field.
            RawHeader = br.ReadBytes(100);
            br.BaseStream.Position = 0;
            // The first seven integers use the big-endian readers and the rest use the plain ones,
            // matching the shapefile header. There, file code and length are big-endian while
            // version, type and bounds are little-endian.
            FileCode = br.ReadInt32BE();
            Unused01 = br.ReadUInt32BE();
            Unused02 = br.ReadUInt32BE();
            Unused03 = br.ReadUInt32BE();
            Unused04 = br.ReadUInt32BE();
            Unused05 = br.ReadUInt32BE();
            FileLength = br.ReadInt32BE();
            Version = br.ReadInt32();
            ShapeType = (ShapeIdentifier)br.ReadInt32();
            MinX = br.ReadDouble();
            MinY = br.ReadDouble();
            MaxX = br.ReadDouble();
            MaxY = br.ReadDouble();
            MinZ = br.ReadDouble();
            MaxZ = br.ReadDouble();
            MinM = br.ReadDouble();
            MaxM = br.ReadDouble();
            // This constructor reads records until the physical end of the file and does not
            // consult FileLength.
            while (br.BaseStream.Position < br.BaseStream.Length)
            {
                Feature f = ReadFeature();
                Features.Add(f);
            }
            br.Close();
            br.Dispose();
            DrawColor = RenderColor;
            Thickness = LineThickness;
            Border = BorderThickness;
            DrawingDepth = DrawDepth;
            MinScale = SmallScale;
            MaxScale = LargeScale;
            Type = type;
            // Forces a full garbage collection after parsing, once the reader has been released.
            GC.Collect();
            this.Value = inValue;
        }
        public Shapefile(Stream s)
        {
            // The whole input is copied into memory and the caller's stream is closed, so s cannot
            // be used after this call.
            MemoryStream ms = new MemoryStream();
            s.CopyTo(ms);
            s.Close();
            ms.Position = 0;
            br = new DualBinaryReader(ms);
            RawHeader = br.ReadBytes(100);
            br.BaseStream.Position = 0;
            FileCode = br.ReadInt32BE();
            Unused01 = br.ReadUInt32BE();
            Unused02 = br.ReadUInt32BE();
            Unused03 = br.ReadUInt32BE();
            Unused04 = br.ReadUInt32BE();
            Unused05 = br.ReadUInt32BE();
            FileLength = br.ReadInt32BE();
            Version = br.ReadInt32();
            ShapeType = (ShapeIdentifier)br.ReadInt32();
            MinX = br.ReadDouble();
            MinY = br.ReadDouble();
            MaxX = br.ReadDouble();
            MaxY = br.ReadDouble();
            MinZ = br.ReadDouble();
            MaxZ = br.ReadDouble();
            MinM = br.ReadDouble();
            MaxM = br.ReadDouble();
            // Stops at whichever is smaller, the declared length in bytes or the actual stream
            // length. For example, FileLength 5000 gives 10000 bytes; with a 12000-byte stream,
            // parsing stops at 10000. If FileLength * 2 overflows to a negative int, no records
            // are read.
            int length = Math.Min((int)br.BaseStream.Length, FileLength * 2);
            while (br.BaseStream.Position < length)
            {
                Feature f = ReadFeature();
                Features.Add(f);
            }
            br.Close();
            br.Dispose();
            GC.Collect();
        }

        public void Merge(Shapefile other)
        {
            // This instance must already hold at least one feature, because Last throws on an
            // empty list. Numbering continues from it: if the last record is 10, the merged
            // features become 11, 12, and so on.
            int recordNumber = Features.Last().GetRecordNumber() + 1;
            foreach (Feature f in other.Features)
            {
                f.SetRecordNumber(recordNumber++);
                Features.Add(f);
                // The four bounds are used here as minX, minY, maxX, maxY, and each one only ever
                // widens the current box.
                double[] bounds = f.GetBounds();
                MinX = ((bounds[0] < MinX) ? bounds[0] : (MinX));
                MinY = ((bounds[1] < MinY) ? bounds[1] : (MinY));
                MaxX = ((bounds[2] > MaxX) ? bounds[2] : (MaxX));
                MaxY = ((bounds[3] > MaxY) ? bounds[3] : (MaxY));
            }
        }
        public MemoryStream ToStream()
        {
            MemoryStream ms = new MemoryStream();
            DualBinaryWriter bw = new DualBinaryWriter(ms);
            bw.Write(RawHeader);
            Features.ForEach(x => bw.Write(x.RawData));
            // The length field counts 16-bit words. For example, a 100-byte header plus two
            // 28-byte records is 156 bytes, so 78 is written.
            int newLength = (int)(ms.Position / 2);
            ms.Position = 24;
            bw.WriteInt32BE(newLength);
            // Rewound so the caller can read the result from the start.
            ms.Position = 0;
            return ms;
        }
        private Feature ReadFeature()
        {
            // The record header holds two big-endian integers: the record number and the content
            // length.
            int recordNumber = br.ReadInt32BE();
            int contentWords = br.ReadInt32BE(); //The content length is stored in 16-bit words
            // The cast to long keeps a huge word count from overflowing before it is compared with
            // the bytes left in the stream.
            if (contentWords < 0 || (long)contentWords * 2 > br.BaseStream.Length - br.BaseStream.Position)
                throw new InvalidDataException("Record " + recordNumber + " has an invalid content length.");
            int contentLength = contentWords * 2;
            long oldinx = br.BaseStream.Position;
            // Steps back over the 8-byte record header so that RawData holds header plus content.
            // For example, 20 content words become 48 raw bytes.
            br.BaseStream.Position -= 8;
            int totalLength = contentLength + 8;
            byte[] rawData = br.ReadBytes(totalLength);
            br.BaseStream.Position = oldinx;
            ShapeIdentifier type = (ShapeIdentifier)br.ReadInt32();
            // Only peeks at the shape type; each Read helper reads the type field again itself.
            br.BaseStream.Position -= 4;
            switch (type)
            {
                case ShapeIdentifier.NullShape:
                    // Null records carry no geometry, so the cursor jumps to the end of the
                    // record. The returned NullShape gets no record number or RawData.
                    br.BaseStream.Position = oldinx + contentLength;
                    return new NullShape();
                case ShapeIdentifier.Point:
                    return ReadPoint(recordNumber, rawData);
                case ShapeIdentifier.Polygon:
                    return ReadPolygon(recordNumber, rawData);
                case ShapeIdentifier.PolygonZ:
                    return ReadPolygonZ(recordNumber, rawData);
                case ShapeIdentifier.Polyline:
                    return ReadPolyline(recordNumber, rawData);
                case ShapeIdentifier.PolylineZ:
                    return ReadPolylineZ(recordNumber, rawData);
            }
            // Shape types without a reader, such as MultiPoint, are skipped whole and stored as
            // NullShape so the list keeps one entry per record.
            br.BaseStream.Position = oldinx + contentLength;
            return new NullShape();
        }
        /// <summary>
        /// A point record is 20 content bytes: the type plus X and Y. It is read exactly, so the
        /// cursor ends at the next record.
        /// </summary>
        private SPoint ReadPoint(int RecordNumber, byte[] RawData)
        {
            SPoint P = new SPoint();
            P.SetRecordNumber(RecordNumber);
            P.RawData = RawData;
            int type = br.ReadInt32();
            P.X = br.ReadDouble();
            P.Y = br.ReadDouble();
            return P;
        }
        private void CheckCount(long count, int itemSize)
        {
            // The count is multiplied as a long, so a large int count cannot overflow. For
            // example, NumPoints 1000 needs 16000 bytes remaining, otherwise the record is
            // rejected.
            if (count < 0 || count * itemSize > br.BaseStream.Length - br.BaseStream.Position)
                throw new InvalidDataException("Record contains an invalid part or point count.");
        }
        /// <summary>
        /// Layout: type, bounding box, part and point counts, a start index into Points for each
        /// part, then X/Y pairs. The stored box is kept as read.
        /// </summary>
        private Polygon ReadPolygon(int RecordNumber, byte[] RawData)
        {
            Polygon poly = new Polygon();
            poly.RawData = RawData;
            int type = br.ReadInt32();
            poly.SetRecordNumber(RecordNumber);
            poly.MinX = br.ReadDouble();
            poly.MinY = br.ReadDouble();
            poly.MaxX = br.ReadDouble();
            poly.MaxY = br.ReadDouble();
            poly.NumParts = br.ReadInt32();
            poly.NumPoints = br.ReadInt32();
            CheckCount(poly.NumParts, 4);
            CheckCount(poly.NumPoints, 16);
            poly.Points = new List<SPoint>();
            poly.PartIndices = new List<int>();
            for (int p = 0; p < poly.NumParts; p++)
                poly.PartIndices.Add(br.ReadInt32());
            for (int p = 0; p < poly.NumPoints; p++)
            {
                SPoint pt = new SPoint();
                pt.X = br.ReadDouble();
                pt.Y = br.ReadDouble();
                poly.Points.Add(pt);
            }
            return poly;
        }
        private Polyline ReadPolyline(int RecordNumber, byte[] RawData)
        {
            Polyline poly = new Polyline();
            poly.RawData = RawData;
            int type = br.ReadInt32();
            poly.SetRecordNumber(RecordNumber);
            poly.MinX = br.ReadDouble();
            poly.MinY = br.ReadDouble();
            poly.MaxX = br.ReadDouble();
            poly.MaxY = br.ReadDouble();
            poly.NumParts = br.ReadInt32();
            poly.NumPoints = br.ReadInt32();
            CheckCount(poly.NumParts, 4);
            CheckCount(poly.NumPoints, 16);
            poly.Points = new List<SPoint>();
            poly.PartIndices = new List<int>();
            for (int p = 0; p < poly.NumParts; p++)
                poly.PartIndices.Add(br.ReadInt32());
            for (int p = 0; p < poly.NumPoints; p++)
            {
                SPoint pt = new SPoint();
                pt.X = br.ReadDouble();
                pt.Y = br.ReadDouble();
                poly.Points.Add(pt);
                // Unlike ReadPolygon, the stored box is widened by every point, so it always
                // covers the points even if the record's box was narrower.
                if (pt.X < poly.MinX)
                    poly.MinX = pt.X;
                if (pt.X > poly.MaxX)
                    poly.MaxX = pt.X;
                if (pt.Y < poly.MinY)
                    poly.MinY = pt.Y;
                if (pt.Y > poly.MaxY)
                    poly.MaxY = pt.Y;
            }
            return poly;
        }
        private PolygonZ ReadPolygonZ(int RecordNumber, byte[] RawData)
        {
            PolygonZ p = new PolygonZ();
            p.RawData = RawData;
            int type = br.ReadInt32();
            p.SetRecordNumber(RecordNumber);
            p.MinX = br.ReadDouble();
            p.MinY = br.ReadDouble();
            p.MaxX = br.ReadDouble();
            p.MaxY = br.ReadDouble();
            p.NumParts = br.ReadInt32();
            p.NumPoints = br.ReadInt32();
            CheckCount(p.NumParts, 4);
            CheckCount(p.NumPoints, 16);
            p.Points = new List<SPoint>();
            p.PartIndices = new List<int>();
            for (int i = 0; i < p.NumParts; i++)
                p.PartIndices.Add(br.ReadInt32());
            for (int i = 0; i < p.NumPoints; i++)
            {
                // Every point is created as SPointZ, which is what lets the later loops cast
                // Points[i] to set Z and M.
                SPointZ pt = new SPointZ();
                pt.X = br.ReadDouble();
                pt.Y = br.ReadDouble();
                p.Points.Add(pt);
            }
            // The Z range and the Z values follow all X/Y pairs, in the same point order.
            p.MinZ = br.ReadDouble();
            p.MaxZ = br.ReadDouble();
            for (int i = 0; i < p.NumPoints; i++)
            {
                ((SPointZ)p.Points[i]).Z = br.ReadDouble();
            }
            // The M range and M values are read unconditionally after the Z block.
            p.MinM = br.ReadDouble();
            p.MaxM = br.ReadDouble();
            for (int i = 0; i < p.NumPoints; i++)
            {
                ((SPointZ)p.Points[i]).M = br.ReadDouble();
            }
            return p;
        }
        private PolylineZ ReadPolylineZ(int RecordNumber, byte[] RawData)
        {
            PolylineZ p = new PolylineZ();
            // Remembers the start of the content (the type field) so the end of the record can be
            // located afterwards.
            long start = br.BaseStream.Position;
            p.RawData = RawData;
            int type = br.ReadInt32();
            p.SetRecordNumber(RecordNumber);
            p.MinX = br.ReadDouble();
            p.MinY = br.ReadDouble();
            p.MaxX = br.ReadDouble();
            p.MaxY = br.ReadDouble();
            p.NumParts = br.ReadInt32();
            p.NumPoints = br.ReadInt32();
            CheckCount(p.NumParts, 4);
            CheckCount(p.NumPoints, 16);
            p.Points = new List<SPoint>();
            p.PartIndices = new List<int>();
            for (int i = 0; i < p.NumParts; i++)
                p.PartIndices.Add(br.ReadInt32());
            for (int i = 0; i < p.NumPoints; i++)
            {
                SPointZ pt = new SPointZ();
                pt.X = br.ReadDouble();
                pt.Y = br.ReadDouble();
                p.Points.Add(pt);
            }
            p.MinZ = br.ReadDouble();
            p.MaxZ = br.ReadDouble();
            for (int i = 0; i < p.NumPoints; i++)
            {
                ((SPointZ)p.Points[i]).Z = br.ReadDouble();
            }
            // Moves to the end of the record so any optional M block is skipped.
            br.BaseStream.Position = start + RawData.Length - 8;
            return p;
        }
        public override string ToString()
        {
            // Shows the header's file code followed by the shape type name.
            return FileCode.ToString() + " " + ShapeType.ToString();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private bool disposed = false;
        /// <summary>
        /// Wraps a zero handle with ownership, and is the only resource Dispose(bool) releases. The
        /// file reader is already closed by the constructor.
        /// </summary>
        private SafeHandle handle = new SafeFileHandle(IntPtr.Zero, true);
        protected virtual void Dispose(bool disposing)
        {
            // Repeat calls return at once, so Dispose may be called more than once.
            if (disposed)
                return;
            if (disposing)
            {
                handle.Dispose();
            }
            disposed = true;
        }
        /// <summary>
        /// The finalizer does nothing, and Dispose suppresses it anyway.
        /// </summary>
        ~Shapefile()
        {
        }
    }
}
