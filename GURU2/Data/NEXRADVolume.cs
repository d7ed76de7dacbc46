using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GURU.Core.IO;
using GURU.Core.IO.Compression;
using GURU2.Data.DataSources;
using ICSharpCode.SharpZipLib.BZip2;

namespace GURU2.Data
{
    /// <summary>
    /// A NEXRAD Level II (Archive II) volume: a 24-byte volume header, then records each holding
    /// messages behind a 12-byte CTM header, either plain or in bzip2-compressed LDM blocks that
    /// start with a 4-byte size.
    /// </summary>
    public class NEXRADVolume
    {
        const int VOLUME_HEADER_SIZE = 24;
        const int CTM_HEADER_SIZE = 12;
        const int FRAME_SIZE = 2432;

        public string StationID = "";
        public int VolumeNumber = 0;
        public List<NEXRADMessage> Messages = new List<NEXRADMessage>();
        public List<Message1> DigitalRadarDataMessages = new List<Message1>();
        public List<Message31> RadarDataGenericMessages = new List<Message31>();
        public List<Message18> RDAAdaptationMessages = new List<Message18>();
        public List<Message5> VolumeCoveragePatternMessages = new List<Message5>();

        /// <summary>
        /// Reads the decompressed stream of the file from its start; HasHeader tells whether it
        /// begins with the volume header (a continuation of a live file does not).
        /// </summary>
        public NEXRADVolume(DataFile df, bool HasHeader)
        {
            Stream s = df.DecompressedStream;
            s.Position = 0;
            BinaryReaderBE br = new BinaryReaderBE(s);
            if (HasHeader)
            {
                string tape = new string(br.ReadChars(12));
                int.TryParse(tape.Substring(9), out VolumeNumber);
                br.ReadInt32();
                br.ReadInt32();
                StationID = new string(br.ReadChars(4)).Replace("\0", "").Trim();
            }
            while (s.Position + 4 < s.Length)
            {
                long start = s.Position;
                int size = Math.Abs(br.ReadInt32());
                bool bzip = s.Position + 3 <= s.Length && br.ReadByte() == 'B' && br.ReadByte() == 'Z' && br.ReadByte() == 'h';
                if (bzip)
                {
                    s.Position = start + 4;
                    byte[] block = br.ReadBytes(size);
                    MemoryStream m = new MemoryStream();
                    BZip2.Decompress(new MemoryStream(block), m, false);
                    m.Position = 0;
                    ReadMessages(new BinaryReaderBE(m));
                }
                else
                {
                    s.Position = start;
                    ReadMessages(br);
                }
            }
            s.Position = 0;
        }

        /// <summary>
        /// Reads every message left in the stream. Types without a reader are skipped as one frame.
        /// </summary>
        void ReadMessages(BinaryReaderBE br)
        {
            Stream s = br.BaseStream;
            while (s.Position + CTM_HEADER_SIZE + 16 <= s.Length)
            {
                s.Position += CTM_HEADER_SIZE;
                long offset = s.Position;
                s.Position += 3;
                int type = br.ReadByte();
                s.Position = offset;
                NEXRADMessage m = null;
                switch (type)
                {
                    case 1: m = new Message1(br); DigitalRadarDataMessages.Add((Message1)m); break;
                    case 2: m = new Message2(br); break;
                    case 3: m = new Message3(br); break;
                    case 5: m = new Message5(br); VolumeCoveragePatternMessages.Add((Message5)m); break;
                    case 13: m = new Message13(br); break;
                    case 15: m = new Message15(br); break;
                    case 18: m = new Message18(br); RDAAdaptationMessages.Add((Message18)m); break;
                    case 31: m = new Message31(br); RadarDataGenericMessages.Add((Message31)m); break;
                    default: s.Position = offset + FRAME_SIZE - CTM_HEADER_SIZE; break;
                }
                if (m != null) Messages.Add(m);
            }
        }

        /// <summary>
        /// Transmitter frequency (Hz). The adaptation data layout is not read here, so this is the
        /// WSR-88D's nominal S-band centre frequency.
        /// </summary>
        public double GetFrequency()
        {
            return 2.85e9;
        }

        /// <summary>
        /// The WSR-88D PRF number (1-8) whose Nyquist velocity at 2.85 GHz is nearest the given one (m/s).
        /// </summary>
        public static int GetPRFNumber(double NyquistVelocity)
        {
            double[] PRFs = { 321.888, 446.428, 643.777, 857.143, 1013.51, 1094.89, 1181.1, 1282.05 };
            double wavelength = 299792458.0 / 2.85e9;
            return 1 + Array.IndexOf(PRFs, PRFs.OrderBy(p => Math.Abs(p * wavelength / 4 - NyquistVelocity)).First());
        }

        /// <summary>
        /// True for text starting as an Archive II volume header ("AR2V" or "ARCHIVE2").
        /// </summary>
        public static bool isNEXRADVolume(char[] First10Characters)
        {
            string s = new string(First10Characters);
            return s.StartsWith("AR2V") || s.StartsWith("ARCHIVE2");
        }

        /// <summary>
        /// Sniffs a compressed file from the first chunk decompressed into its stream.
        /// </summary>
        public static bool isNEXRADVolume(DataFile df, CompressionType Compression)
        {
            if (df.DecompressedStream == null || (df.DecompressedStream.Length < 10 && !df.DecompressChunk() && df.DecompressedStream.Length < 10)) return false;
            byte[] b = new byte[10];
            long p = df.DecompressedStream.Position;
            df.DecompressedStream.Position = 0;
            df.DecompressedStream.Read(b, 0, 10);
            df.DecompressedStream.Position = p;
            return isNEXRADVolume(Encoding.ASCII.GetChars(b));
        }

        /// <summary>
        /// True when the header is followed by a record: a bzip2 block or a message frame.
        /// </summary>
        public static bool isGoodFile(Stream s)
        {
            if (s.Length < VOLUME_HEADER_SIZE + 8) return false;
            byte[] b = new byte[8];
            long p = s.Position;
            s.Position = VOLUME_HEADER_SIZE;
            s.Read(b, 0, 8);
            s.Position = p;
            return (b[4] == 'B' && b[5] == 'Z' && b[6] == 'h') || s.Length >= VOLUME_HEADER_SIZE + FRAME_SIZE;
        }

        /// <summary>
        /// The ICAO station name of the volume header, or null when it holds none.
        /// </summary>
        public static string GetSensorName(Stream s)
        {
            if (s.Length < VOLUME_HEADER_SIZE) return null;
            byte[] b = new byte[4];
            long p = s.Position;
            s.Position = 20;
            s.Read(b, 0, 4);
            s.Position = p;
            string name = Encoding.ASCII.GetString(b);
            return name.All(char.IsLetterOrDigit) ? name : null;
        }

        public static string GetSensorName(DataFile df, CompressionType Compression)
        {
            while (df.DecompressedStream.Length < VOLUME_HEADER_SIZE && df.DecompressChunk()) { }
            return GetSensorName(df.DecompressedStream);
        }
    }
}
