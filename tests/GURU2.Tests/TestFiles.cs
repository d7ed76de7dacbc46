using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GURU.Core.IO;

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
        /// scaled by 100 (1234, missing, -250).
        /// </summary>
        public static byte[] UniversalFormat()
        {
            return Build(w =>
            {
                w.Write(148);
                w.Write("UF".ToCharArray()); foreach (short v in new short[] { 74, 0, 0, 47, 1, 1, 1, 1, 2 }) w.Write(v);
                w.Write("DOW7    KOUN    ".ToCharArray());
                foreach (short v in new short[] { 35, 10, 0, -97, -30, 0, 380, 2022, 5, 1, 12, 30, 15 }) w.Write(v);
                w.Write("UT".ToCharArray());
                foreach (short v in new short[] { 90 * 64, 32, 1, 32, 0, 2022, 5, 1 }) w.Write(v);
                w.Write("GURU2   ".ToCharArray()); w.Write((short)-32768);
                w.Write((short)1); w.Write((short)1); w.Write((short)1); w.Write("DZ".ToCharArray()); w.Write((short)51);
                foreach (short v in new short[] { 70, 100, 0, 0, 150, 3, 150, 64, 64, 0, 1, 205, 64 }) w.Write(v);
                w.Write("  ".ToCharArray()); w.Write((short)0); w.Write((short)0); w.Write("  ".ToCharArray()); w.Write((short)1000); w.Write((short)16);
                foreach (short v in new short[] { 1234, -32768, -250 }) w.Write(v);
                w.Write(148);
            }, true);
        }
    }
}
