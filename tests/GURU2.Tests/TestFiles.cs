using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using GURU.Core.IO;

// The test classes run one after another: Debian's serial HDF5 library, which the files are written and read with, is not thread-safe.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace GURU2.Tests
{
    /// <summary>
    /// Builds the small files the reader tests read.
    /// </summary>
    static class TestFiles
    {
        public static string Temp(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "guru2-tests");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        static byte[] Build(Action<BinaryWriter> write, bool bigEndian = false)
        {
            var ms = new MemoryStream();
            var bw = bigEndian ? new BinaryWriterBE(ms) : new BinaryWriter(ms, Encoding.GetEncoding(28591));
            write(bw);
            bw.Flush();
            return ms.ToArray();
        }

        /// <summary>A point shapefile (.shp), one record per (x, y).</summary>
        public static byte[] PointShapefile(params double[][] points)
        {
            var records = points.Select((p, i) => Build(w => { w.Write(1); w.Write(p[0]); w.Write(p[1]); })).ToArray();
            return Build(w =>
            {
                var be = new BinaryWriterBE(w.BaseStream);
                be.Write(9994); for (int i = 0; i < 5; i++) be.Write(0);
                be.Write((100 + records.Sum(r => r.Length + 8)) / 2);
                w.Write(1000); w.Write(1);
                w.Write(points.Min(p => p[0])); w.Write(points.Min(p => p[1])); w.Write(points.Max(p => p[0])); w.Write(points.Max(p => p[1]));
                for (int i = 0; i < 4; i++) w.Write(0.0);
                for (int i = 0; i < records.Length; i++) { be.Write(i + 1); be.Write(records[i].Length / 2); w.Write(records[i]); }
            });
        }

        /// <summary>
        /// A polygon shapefile (.shp), one single-part record per ring of (x, y); rings of (x, y, z)
        /// make a PolygonZ file, each point with its z and an m of 0.
        /// </summary>
        public static byte[] PolygonShapefile(params double[][][] rings)
        {
            int type = rings[0][0].Length == 3 ? 15 : 5;
            var records = rings.Select(r => Build(w =>
            {
                w.Write(type); foreach (double v in new[] { r.Min(p => p[0]), r.Min(p => p[1]), r.Max(p => p[0]), r.Max(p => p[1]) }) w.Write(v);
                w.Write(1); w.Write(r.Length); w.Write(0);
                foreach (var p in r) { w.Write(p[0]); w.Write(p[1]); }
                if (type == 15)
                {
                    w.Write(r.Min(p => p[2])); w.Write(r.Max(p => p[2])); foreach (var p in r) w.Write(p[2]);
                    for (int i = 0; i < r.Length + 2; i++) w.Write(0.0);
                }
            })).ToArray();
            return Build(w =>
            {
                var be = new BinaryWriterBE(w.BaseStream);
                be.Write(9994); for (int i = 0; i < 5; i++) be.Write(0);
                be.Write((100 + records.Sum(r => r.Length + 8)) / 2);
                w.Write(1000); w.Write(type);
                for (int i = 0; i < 8; i++) w.Write(0.0);
                for (int i = 0; i < records.Length; i++) { be.Write(i + 1); be.Write(records[i].Length / 2); w.Write(records[i]); }
            });
        }

        /// <summary>A dBASE table of character columns, each as wide as its longest value.</summary>
        public static byte[] TextTable(string[] columns, params string[][] rows)
        {
            int[] widths = columns.Select((c, i) => rows.Max(r => r[i].Length)).ToArray();
            return Build(w =>
            {
                w.Write((byte)3); w.Write((byte)124); w.Write((byte)1); w.Write((byte)2);
                w.Write((uint)rows.Length); w.Write((ushort)(32 + 32 * columns.Length + 1)); w.Write((ushort)(1 + widths.Sum())); w.Write(new byte[20]);
                for (int i = 0; i < columns.Length; i++)
                {
                    w.Write(Encoding.ASCII.GetBytes(columns[i].PadRight(11, '\0'))); w.Write((byte)'C'); w.Write(0); w.Write((byte)widths[i]); w.Write((byte)0); w.Write(new byte[14]);
                }
                w.Write((byte)'\r');
                foreach (var r in rows) w.Write(Encoding.ASCII.GetBytes(" " + string.Concat(r.Select((v, i) => v.PadRight(widths[i])))));
                w.Write((byte)26);
            });
        }

        /// <summary>A dBASE table: a character column NAME (8) and a numeric column VAL (6).</summary>
        public static byte[] Dbf(params object[][] rows)
        {
            return Build(w =>
            {
                w.Write((byte)3); w.Write((byte)124); w.Write((byte)1); w.Write((byte)2);
                w.Write((uint)rows.Length); w.Write((ushort)(32 + 64 + 1)); w.Write((ushort)15); w.Write(new byte[20]);
                foreach (var f in new[] { new { N = "NAME", T = 'C', L = 8 }, new { N = "VAL", T = 'N', L = 6 } })
                {
                    w.Write(Encoding.ASCII.GetBytes(f.N.PadRight(11, '\0'))); w.Write((byte)f.T); w.Write(0); w.Write((byte)f.L); w.Write((byte)0); w.Write(new byte[14]);
                }
                w.Write((byte)'\r');
                foreach (var r in rows) w.Write(Encoding.ASCII.GetBytes(" " + ((string)r[0]).PadRight(8) + r[1].ToString().PadLeft(6)));
                w.Write((byte)26);
            });
        }

        /// <summary>
        /// A NEXRAD Archive II volume of station KTLX (volume 1): one bzip2 LDM record holding one
        /// legacy digital radar data message (type 1) at azimuth 45 and elevation 0.5, with three
        /// reflectivity gates (codes 100, 0, 2) and two velocity and width gates (codes 139, 1).
        /// </summary>
        public static byte[] NexradLevel2()
        {
            byte[] frame = Build(w =>
            {
                w.Write(new byte[12]);
                w.Write((ushort)1210); w.Write((byte)0); w.Write((byte)1); w.Write((ushort)7); w.Write((ushort)19000); w.Write(3600000); w.Write((ushort)1); w.Write((ushort)1);
                long body = w.BaseStream.Position;
                w.Write(3600000); w.Write((ushort)19000); w.Write((ushort)4660); w.Write((ushort)(1024 << 3)); w.Write((ushort)1); w.Write((ushort)3);
                w.Write((ushort)(11 << 3)); w.Write((ushort)1); w.Write((short)0); w.Write((short)0); w.Write((short)1000); w.Write((short)250);
                w.Write((ushort)3); w.Write((ushort)2); w.Write((ushort)1); w.Write(0f); w.Write((ushort)100); w.Write((ushort)200); w.Write((ushort)300);
                w.Write((ushort)2); w.Write((ushort)21); w.Write(new byte[8]); w.Write((ushort)0); w.Write((ushort)0); w.Write((ushort)0);
                w.Write((ushort)2660); w.Write((ushort)12); w.Write((ushort)20); w.Write((ushort)0);
                w.Write(new byte[body + 100 - w.BaseStream.Position]); w.Write(new byte[] { 100, 0, 2 });
                w.Write(new byte[body + 200 - w.BaseStream.Position]); w.Write(new byte[] { 139, 1 });
                w.Write(new byte[body + 300 - w.BaseStream.Position]); w.Write(new byte[] { 139, 1 });
                w.Write(new byte[2432 - w.BaseStream.Position]);
            }, true);
            var compressed = new MemoryStream();
            ICSharpCode.SharpZipLib.BZip2.BZip2.Compress(new MemoryStream(frame), compressed, false, 9);
            byte[] block = compressed.ToArray();
            return Build(w =>
            {
                w.Write("AR2V0006.001".ToCharArray()); w.Write(19000); w.Write(3600000); w.Write("KTLX".ToCharArray());
                w.Write(-block.Length); w.Write(block);
            }, true);
        }

        /// <summary>
        /// A NEXRAD digital radar data message (type 31) of KTLX at 35.333 N 97.278 W, Nyquist 20.21 m/s:
        /// the RVOL, RELV and RRAD blocks and seven one-gate moments (REF, VEL, SW, ZDR, PHI, RHO, CFP),
        /// each raw 136 with scale 300 and offset -60.5, so ten data block pointers.
        /// </summary>
        public static byte[] Message31()
        {
            var blocks = new List<byte[]>
            {
                Build(w => { w.Write("RVOL".ToCharArray()); w.Write((ushort)44); w.Write((short)512); w.Write(35.333f); w.Write(-97.278f); w.Write((short)370); w.Write((short)20); w.Write(new byte[20]); w.Write((short)212); }, true),
                Build(w => { w.Write("RELV".ToCharArray()); w.Write((ushort)12); w.Write((short)0); w.Write(0f); }, true),
                Build(w => { w.Write("RRAD".ToCharArray()); w.Write((ushort)20); w.Write((ushort)4660); w.Write(0f); w.Write(0f); w.Write((ushort)2021); }, true),
            };
            foreach (string n in new[] { "DREF", "DVEL", "DSW ", "DZDR", "DPHI", "DRHO", "DCFP" })
                blocks.Add(Build(w => { w.Write(n.ToCharArray()); w.Write(0); w.Write((ushort)1); w.Write((ushort)2125); w.Write((ushort)250); w.Write((ushort)16); w.Write((short)40); w.Write((byte)0); w.Write((byte)8); w.Write(300f); w.Write(-60.5f); w.Write((byte)136); }, true));
            return Build(w =>
            {
                w.Write((ushort)((16 + 32 + 40 + blocks.Sum(b => b.Length)) / 2)); w.Write((byte)0); w.Write((byte)31); w.Write((ushort)1); w.Write((ushort)19000); w.Write(3600000); w.Write((ushort)1); w.Write((ushort)1);
                w.Write("KTLX".ToCharArray()); w.Write(3600000); w.Write((ushort)19000); w.Write((ushort)1); w.Write(45f); w.Write((ushort)0); w.Write((ushort)0); w.Write(new byte[] { 2, 3, 1, 1 }); w.Write(0.5f); w.Write((ushort)0); w.Write((ushort)blocks.Count);
                int offset = 32 + 40;
                foreach (byte[] b in blocks) { w.Write(offset); offset += b.Length; }
                foreach (byte[] b in blocks) w.Write(b);
            }, true);
        }

        /// <summary>
        /// An HRD (NOAA P-3 lower fuselage) 2 x 2 reflectivity grid of flight 220901I1: codes 84 and
        /// 104 on the first row, 1 (no data) and 74 on the second.
        /// </summary>
        public static byte[] HrdGrid()
        {
            return Build(w =>
            {
                var be = new BinaryWriterBE(w.BaseStream);
                be.Write(1); w.Write("GRID220901I1OBJECTIVE   LF  ".ToCharArray()); w.Write(new string(' ', 92).ToCharArray());
                foreach (int i in new[] { 2, 2, 1, 1, 0, 1 }) be.Write(i);
                for (int i = 0; i < 4; i++) w.Write(0);
                be.Write(3600f); be.Write(3900f); be.Write(25.5f); be.Write(-80.25f); be.Write(2f); be.Write(2f); be.Write(1f);
                for (int i = 0; i < 17; i++) be.Write(0f);
                w.Write(new byte[8]); be.Write((ushort)((1 << 8) | 74));
                w.Write(new byte[8]); be.Write((ushort)((84 << 8) | 104));
            });
        }

        /// <summary>
        /// A universal format (UF) file with one ray of radar DOW7 (3.2 cm): a DZ field of three gates
        /// scaled by 100 (1234, missing, -250). Optional puts the 14-word optional header (project
        /// GURU2) after the mandatory header.
        /// </summary>
        public static byte[] UniversalFormat(bool optional = false)
        {
            short o = (short)(optional ? 14 : 0);
            return Build(w =>
            {
                w.Write(148 + 2 * o);
                w.Write("UF".ToCharArray()); foreach (short v in new short[] { (short)(74 + o), (short)(optional ? 46 : 0), 0, (short)(47 + o), 1, 1, 1, 1, 2 }) w.Write(v);
                w.Write("DOW7    KOUN    ".ToCharArray());
                foreach (short v in new short[] { 35, 10, 0, -97, -30, 0, 380, 2022, 5, 1, 12, 30, 15 }) w.Write(v);
                w.Write("UT".ToCharArray());
                foreach (short v in new short[] { 90 * 64, 32, 1, 32, 0, 2022, 5, 1 }) w.Write(v);
                w.Write("GURU2   ".ToCharArray()); w.Write((short)-32768);
                if (optional) { w.Write("GURU2   ".ToCharArray()); foreach (short v in new short[] { 0, 0, 12, 30, 0 }) w.Write(v); w.Write("TAPE1   ".ToCharArray()); w.Write((short)0); }
                w.Write((short)1); w.Write((short)1); w.Write((short)1); w.Write("DZ".ToCharArray()); w.Write((short)(51 + o));
                foreach (short v in new short[] { (short)(70 + o), 100, 0, 0, 150, 3, 150, 64, 64, 0, 1, 205, 64 }) w.Write(v);
                w.Write("  ".ToCharArray()); w.Write((short)0); w.Write((short)0); w.Write("  ".ToCharArray()); w.Write((short)1000); w.Write((short)16);
                foreach (short v in new short[] { 1234, -32768, -250 }) w.Write(v);
                w.Write(148 + 2 * o);
            }, true);
        }

        static void Block(BinaryWriter w, string id, Action<BinaryWriter> body)
        {
            byte[] b = Build(body);
            w.Write(id.ToCharArray()); w.Write(b.Length + 8); w.Write(b);
        }

        /// <summary>
        /// A little-endian DORADE sweep of radar DOW7 (9.4 GHz, PPI) on 2022-05-01: one ray at azimuth
        /// 90 with a DBZ field of three 16-bit gates scaled by 2 (25, bad, -20) at 150, 225 and 300 m.
        /// </summary>
        public static byte[] Dorade()
        {
            return Build(w =>
            {
                Block(w, "SSWB", b => b.Write(new byte[188]));
                Block(w, "VOLD", b => { foreach (short v in new short[] { 1, 7, 0, 0 }) b.Write(v); b.Write(new byte[20]); foreach (short v in new short[] { 2022, 5, 1, 12, 30, 15 }) b.Write(v); b.Write(new byte[24]); });
                Block(w, "RADD", b =>
                {
                    b.Write("DOW7    ".ToCharArray()); foreach (float f in new float[] { 0, 0, 0, 0, 0, 0, 0.9f, 0.9f }) b.Write(f);
                    b.Write((short)0); b.Write((short)1); b.Write(new byte[12 + 8 + 8]);
                    foreach (float f in new float[] { -97.5f, 35.5f, 0.5f, 25, 60000 }) b.Write(f);
                    b.Write((short)1); b.Write((short)2); foreach (float f in new float[] { 9.4f, 0, 0, 0, 0, 1, 1, 0, 0, 0 }) b.Write(f);
                });
                Block(w, "PARM", b =>
                {
                    b.Write("DBZ".PadRight(56, '\0').ToCharArray()); b.Write(new byte[8]);
                    foreach (short v in new short[] { 0, 0, 0, 2 }) b.Write(v); b.Write(new byte[12]);
                    b.Write(2f); b.Write(0f); b.Write(-32768);
                });
                Block(w, "CELV", b => { b.Write(3); b.Write(150f); b.Write(225f); b.Write(300f); });
                Block(w, "CFAC", b => b.Write(new byte[64]));
                Block(w, "SWIB", b => { b.Write("DOW7    ".ToCharArray()); b.Write(1); b.Write(1); b.Write(0f); b.Write(360f); b.Write(0.5f); b.Write(0); });
                Block(w, "RYIB", b => { b.Write(1); b.Write(121); foreach (short v in new short[] { 12, 30, 15, 0 }) b.Write(v); b.Write(90f); b.Write(0.5f); b.Write(new byte[12]); });
                Block(w, "ASIB", b => b.Write(new byte[72]));
                Block(w, "RDAT", b => { b.Write("DBZ".PadRight(8, '\0').ToCharArray()); b.Write((short)25); b.Write(short.MinValue); b.Write((short)-20); });
                Block(w, "NULL", b => { });
                // Rotation table as the writer lays it out: seven header words, a pad word, the
                // index queue and one entry per ray.
                Block(w, "RKTB", b => { b.Write(1f); b.Write(1); b.Write(32); b.Write(36); b.Write(1); b.Write(0); b.Write(0); b.Write(90f); b.Write(0); b.Write(0); });
            });
        }

        /// <summary>
        /// A Sigmet (IRIS) RAW product of site DOW7 (22.5 S; 3.2 cm, PRF 1000 Hz, so Nyquist 8 m/s) in three
        /// 6144-byte records: the product header, the ingest header (PPI task recording DB_VEL and
        /// DB_DBZ2), and one data record of sweep 1 holding one ray at azimuth 90 per product:
        /// 8-bit VEL codes 255, 128, 0 and 16-bit DBZ2 codes 33768, 0, 32218. Second names another
        /// 16-bit data type in place of DBZ2 (9).
        /// </summary>
        public static byte[] SigmetRaw(int second = 9)
        {
            var b = new byte[3 * 6144];
            var w = new BinaryWriter(new MemoryStream(b));
            void Shorts(int at, params short[] v) { w.Seek(at, SeekOrigin.Begin); foreach (short s in v) w.Write(s); }
            void Ints(int at, params int[] v) { w.Seek(at, SeekOrigin.Begin); foreach (int i in v) w.Write(i); }
            Shorts(0, 27, 8); Ints(4, b.Length); Shorts(24, 15);
            // Offsets follow the reader: product header at 0 (its end block at 332), ingest header
            // at 6144 (task DSP mask at 6772, scan mode at 7568), data record at 12288 with two
            // 76-byte ingest data headers, then the rays. Every time structure needs a valid date.
            foreach (int t in new[] { 32, 44, 56, 364, 6244, 8312, 12312, 12388 }) { Ints(t, 45015); Shorts(t + 4, 0, 2022, 5, 1); }
            Encoding.ASCII.GetBytes("DOW7".PadRight(16)).CopyTo(b, 332);
            Ints(440, unchecked((int)0xF0000000)); Ints(452, 1000); Ints(480, 320); Ints(496, 3);
            Ints(6772, (1 << 3) | (1 << second)); Shorts(7568, 1);
            Shorts(12288, 1, 1);
            Shorts(12324, 1, 0, 0, 1, 1, 0, 8, 3); Shorts(12400, 1, 0, 0, 1, 1, 0, 16, (short)second);
            // Run-length coded rays: 0x8000 | n literal words, then 1 ends the ray.
            Shorts(12452, short.MinValue + 8, 0x4000, 0, 0x4000, 0, 3, 0, unchecked((short)0x80FF), 0, 1);
            Shorts(12472, short.MinValue + 9, 0x4000, 0, 0x4000, 0, 3, 0, unchecked((short)33768), 0, 32218, 1);
            return b;
        }

        /// <summary>
        /// A big-endian MDV file with one 2 x 2 x 1 byte field DBZ (scale 0.5, bias -30) on a Lambert
        /// tangential grid, its one level at 0.5 km zlib-compressed (codes 100, 0, 80, 120). MaxNz is
        /// the master header's largest level count of all fields.
        /// </summary>
        public static byte[] Mdv(int maxNz = 1)
        {
            var packed = new MemoryStream();
            packed.WriteByte(0x78); packed.WriteByte(0x9C);
            using (var ds = new DeflateStream(packed, CompressionMode.Compress, true)) ds.Write(new byte[] { 100, 0, 80, 120 }, 0, 4);
            return Build(w =>
            {
                w.Write(1016); foreach (int i in new[] { 14142, 1, 0, 0, 1651406400, 1651406700, 0, 0, 1, 0, 2, 0, 0, 0, 0, 1, 0, 0, 1, 2, 2, maxNz, 0, 1024, 1440, 2464, 0 }) w.Write(i);
                w.Write(new byte[35 * 4 + 512]); w.Write("DOW7".PadRight(256, '\0').ToCharArray()); w.Write(1016);
                w.Write(408); foreach (int i in new[] { 14143, 0, 0, 0, 0, 0, 0, 0, 2, 2, 1, 3, 1, 1, 2464, 0 }) w.Write(i);
                w.Write(new byte[40]); w.Write(1); w.Write(new byte[12 * 4]);
                w.Write(35.5f); w.Write(-97.5f); w.Write(new byte[36]); foreach (float f in new[] { 0.5f, 0.5f, 0.5f, -0.5f, -0.5f, 0.5f, 0.5f, -30f, 0, 0 }) w.Write(f); w.Write(new byte[40]);
                w.Write(new byte[64]); w.Write("DBZ".PadRight(16, '\0').ToCharArray()); w.Write("dBZ".PadRight(48, '\0').ToCharArray()); w.Write(408);
                w.Write(1016); w.Write(14144); w.Write(new byte[126 * 4]); w.Write(0.5f); w.Write(new byte[126 * 4]); w.Write(1016);
                w.Write(0); w.Write((int)packed.Length);
                w.Write(0xf7f7f7f5); w.Write(4); w.Write((int)packed.Length + 24); w.Write((int)packed.Length); w.Write(0L); w.Write(packed.ToArray());
            }, true);
        }

        /// <summary>
        /// An MRMS GRIB2 message: a 3 x 2 latitude/longitude grid from 55 N, 130 W at 0.01 degrees,
        /// valid 2022-05-01 12:30, packed as a 16-bit greyscale PNG (template 5.41, reference -10,
        /// decimal scale 1) with rows 100 300 0 and 1 2 65535.
        /// </summary>
        public static byte[] MrmsGrib2()
        {
            var rows = Build(w => { foreach (ushort v in new ushort[] { 100, 300, 0, 1, 2, 65535 }) w.Write(v); }, true);
            var idat = new MemoryStream();
            idat.WriteByte(0x78); idat.WriteByte(0x9C);
            using (var ds = new DeflateStream(idat, CompressionMode.Compress, true)) { ds.WriteByte(0); ds.Write(rows, 0, 6); ds.WriteByte(0); ds.Write(rows, 6, 6); }
            byte[] png = Build(w =>
            {
                w.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
                w.Write(13); w.Write("IHDR".ToCharArray()); w.Write(3); w.Write(2); w.Write(new byte[] { 16, 0, 0, 0, 0 }); w.Write(0);
                w.Write((int)idat.Length); w.Write("IDAT".ToCharArray()); w.Write(idat.ToArray()); w.Write(0);
                w.Write(0); w.Write("IEND".ToCharArray()); w.Write(0);
            }, true);
            return Build(w =>
            {
                w.Write("GRIB".ToCharArray()); w.Write((short)0); w.Write((byte)209); w.Write((byte)2); w.Write(16L + 21 + 72 + 34 + 21 + 6 + 5 + png.Length + 4);
                w.Write(21); w.Write((byte)1); w.Write((ushort)161); w.Write((ushort)0); w.Write(new byte[] { 2, 1, 0 }); w.Write((ushort)2022); w.Write(new byte[] { 5, 1, 12, 30, 0, 0, 0 });
                w.Write(72); w.Write((byte)3); w.Write((byte)0); w.Write(6); w.Write((short)0); w.Write((short)0); w.Write((byte)6); w.Write(new byte[15]);
                foreach (int i in new[] { 3, 2, 0, 1000000, 55000000, 230000000 }) w.Write(i); w.Write((byte)0); foreach (int i in new[] { 54990000, 230020000, 10000, 10000 }) w.Write(i); w.Write((byte)64);
                w.Write(34); w.Write((byte)4); w.Write((short)0); w.Write((short)0); w.Write(new byte[13]); w.Write((byte)102); w.Write((byte)0); w.Write(500); w.Write((byte)255); w.Write(new byte[5]);
                w.Write(21); w.Write((byte)5); w.Write(6); w.Write((short)41); w.Write(-10f); w.Write((short)0); w.Write((short)1); w.Write((byte)16); w.Write((byte)0);
                w.Write(6); w.Write((byte)6); w.Write((byte)255);
                w.Write(5 + png.Length); w.Write((byte)7); w.Write(png);
                w.Write("7777".ToCharArray());
            }, true);
        }

        /// <summary>
        /// A little-endian 2 x 2 palette GeoTIFF in one uncompressed strip (pixels 1 2 / 3 4), whose
        /// offset and size sit in the directory entries themselves and whose RowsPerStrip is the
        /// default, 2^32-1 (the whole image); 30 m cells tied at (-2000000, 3000000) on the Albers
        /// equal-area projection of 29.5 and 45.5 N, origin 23 N 96 W.
        /// BigEndian writes it in Motorola byte order ("MM"); Lzw makes it 16 x 8 (each pixel 8 x 4
        /// cells) in four LZW strips of two rows as libtiff writes them, their byte counts SHORTs;
        /// Tiled makes that image one LZW tile of 16 x 16 as GDAL writes it.
        /// </summary>
        public static byte[] GeoTiff(bool bigEndian = false, bool lzw = false, bool tiled = false)
        {
            int count = tiled ? 15 : 14, start = 8 + 2 + 12 * count + 4;
            byte[] strip = tiled ? Convert.FromBase64String("gABgUDgQCg0Hg0EgkIhEKgcMg8OgsQAQDi0XiwEjUbjUYjEcjkei8gjcijMkAgAlUrlktl0vmExmUzmk1m03mEBA")
                : lzw ? Convert.FromBase64String("gABgUDgQCg0Hg0EgkIhEBIAAYFA4EAoNB4NBIJCIRASAAOBQOBASDQeDQSCQiEQEgADgUDgQEg0Hg0EgkIhEBA==") : new byte[] { 1, 2, 3, 4 };
            var extra = new MemoryStream();
            extra.Write(strip, 0, strip.Length);
            var entries = new List<byte[]>();
            void Tag(ushort tag, ushort type, int n, int value, byte[] data = null)
            {
                if (data != null) { value = start + (int)extra.Length; extra.Write(data, 0, data.Length); }
                // In that order a single SHORT value fills the first two bytes of the field.
                if (bigEndian && type == 3 && n == 1) value <<= 16;
                entries.Add(Build(w => { w.Write(tag); w.Write(type); w.Write(n); w.Write(value); }, bigEndian));
            }
            byte[] Doubles(params double[] v) => Build(w => { foreach (double d in v) w.Write(d); }, bigEndian);
            foreach (var t in new[] { new[] { 256, lzw ? 16 : 2 }, new[] { 257, lzw ? 8 : 2 }, new[] { 258, 8 }, new[] { 259, lzw ? 5 : 1 }, new[] { 262, 3 } }) Tag((ushort)t[0], 3, 1, t[1]);
            if (!tiled) Tag(273, 4, lzw ? 4 : 1, start, lzw ? Build(w => { for (int k = 0; k < 4; k++) w.Write(start + 16 * k); }, bigEndian) : null);
            Tag(277, 3, 1, 1);
            if (!tiled) { Tag(278, lzw ? (ushort)3 : (ushort)4, 1, lzw ? 2 : -1); Tag(279, lzw ? (ushort)3 : (ushort)4, lzw ? 4 : 1, strip.Length, lzw ? Build(w => { for (int k = 0; k < 4; k++) w.Write((ushort)16); }, bigEndian) : null); }
            else foreach (var t in new[] { new[] { 322, 3, 16 }, new[] { 323, 3, 16 }, new[] { 324, 4, start }, new[] { 325, 4, strip.Length } }) Tag((ushort)t[0], (ushort)t[1], 1, t[2]);
            Tag(339, 3, 1, 1);
            Tag(33550, 12, 3, 0, Doubles(30, 30, 0));
            Tag(33922, 12, 6, 0, Doubles(0, 0, 0, -2000000, 3000000, 0));
            Tag(34735, 3, 32, 0, Build(w => { foreach (ushort v in new ushort[] { 1, 1, 0, 7, 1024, 0, 1, 1, 1025, 0, 1, 1, 3075, 0, 1, 11, 3078, 34736, 1, 0, 3079, 34736, 1, 1, 3080, 34736, 1, 2, 3081, 34736, 1, 3 }) w.Write(v); }, bigEndian));
            Tag(34736, 12, 4, 0, Doubles(29.5, 45.5, -96, 23));
            return Build(w =>
            {
                w.Write((bigEndian ? "MM" : "II").ToCharArray()); w.Write((ushort)42); w.Write(8); w.Write((ushort)count);
                foreach (byte[] e in entries) w.Write(e);
                w.Write(0); w.Write(extra.ToArray());
            }, bigEndian);
        }

        [DllImport("libhdf5_serial.so.103")] static extern long H5Fcreate(string name, uint flags, long fcpl, long fapl);
        [DllImport("libhdf5_serial.so.103")] static extern int H5Fclose(long file);
        [DllImport("libhdf5_serial.so.103")] static extern long H5Gcreate2(long loc, string name, long lcpl, long gcpl, long gapl);
        [DllImport("libhdf5_serial.so.103")] static extern int H5Gclose(long group);
        [DllImport("libhdf5_serial_hl.so.100")] static extern int H5LTmake_dataset_float(long loc, string name, int rank, ulong[] dims, float[] data);
        [DllImport("libhdf5_serial_hl.so.100")] static extern int H5LTset_attribute_string(long loc, string obj, string attr, string value);
        [DllImport("libhdf5_serial_hl.so.100")] static extern int H5LTset_attribute_double(long loc, string obj, string attr, double[] value, ulong size);
        [DllImport("libhdf5_serial_hl.so.100")] static extern int H5LTset_attribute_long(long loc, string obj, string attr, long[] value, ulong size);

        /// <summary>
        /// An ODIM HDF5 polar volume of radar SE50 (C band, 5.3 cm) at 59.5 N 17.9 E: two scans
        /// (0.5 and 1.5 degrees) of 4 rays by 3 bins (1 km from 0.5 km), each with DBZH (gain 0.5,
        /// offset -32, raw 64 + ray + bin) and VRADH (gain 0.5, offset -10, raw 20); raw 0 is
        /// undetect and 255 nodata (set on ray 1, bin 2 of DBZH).
        /// </summary>
        public static void OdimVolume(string path)
        {
            long f = H5Fcreate(path, 2, 0, 0);
            foreach (string g in new[] { "what", "where", "how" }) H5Gclose(H5Gcreate2(f, g, 0, 0, 0));
            H5LTset_attribute_string(f, "what", "object", "PVOL");
            H5LTset_attribute_string(f, "what", "source", "WMO:02600,RAD:SE50,NOD:sella");
            H5LTset_attribute_double(f, "where", "lat", new[] { 59.5 }, 1);
            H5LTset_attribute_double(f, "where", "lon", new[] { 17.9 }, 1);
            H5LTset_attribute_double(f, "where", "height", new[] { 40.0 }, 1);
            H5LTset_attribute_double(f, "how", "wavelength", new[] { 5.3 }, 1);
            for (int s = 1; s <= 2; s++)
            {
                string d = "dataset" + s;
                H5Gclose(H5Gcreate2(f, d, 0, 0, 0));
                foreach (string g in new[] { "/what", "/where", "/data1", "/data1/what", "/data2", "/data2/what" }) H5Gclose(H5Gcreate2(f, d + g, 0, 0, 0));
                foreach (var a in new[] { new[] { "product", "SCAN" }, new[] { "startdate", "20240601" }, new[] { "starttime", "120000" }, new[] { "enddate", "20240601" }, new[] { "endtime", "120020" } })
                    H5LTset_attribute_string(f, d + "/what", a[0], a[1]);
                H5LTset_attribute_double(f, d + "/where", "elangle", new[] { s - 0.5 }, 1);
                H5LTset_attribute_double(f, d + "/where", "rstart", new[] { 0.5 }, 1);
                H5LTset_attribute_double(f, d + "/where", "rscale", new[] { 1000.0 }, 1);
                foreach (var a in new[] { ("nrays", 4L), ("nbins", 3L), ("a1gate", 2L) })
                    H5LTset_attribute_long(f, d + "/where", a.Item1, new[] { a.Item2 }, 1);
                for (int m = 1; m <= 2; m++)
                {
                    string w = d + "/data" + m + "/what";
                    H5LTset_attribute_string(f, w, "quantity", m == 1 ? "DBZH" : "VRADH");
                    H5LTset_attribute_double(f, w, "gain", new[] { 0.5 }, 1);
                    H5LTset_attribute_double(f, w, "offset", new[] { m == 1 ? -32.0 : -10.0 }, 1);
                    H5LTset_attribute_double(f, w, "nodata", new[] { 255.0 }, 1);
                    H5LTset_attribute_double(f, w, "undetect", new[] { 0.0 }, 1);
                    float[] raw = Enumerable.Range(0, 12).Select(i => m == 2 ? 20f : i == 5 ? 255f : 64 + i / 3 + i % 3).ToArray();
                    H5LTmake_dataset_float(f, d + "/data" + m + "/data", 2, new ulong[] { 4, 3 }, raw);
                }
            }
            H5Fclose(f);
        }
    }
}
