/*
 * Parses and writes a super-sweep identification block. The constructor reads two layouts: a
 * 200-byte one with Status before NumKeyTables and eight placeholder ints, and a 196-byte one with
 * NumKeyTables first and seven placeholders. Write always emits the 196-byte layout with zeroed
 * key tables. It stores the stream positions of SizeOfFile and of the key tables in static
 * DORADESweep fields, so each call overwrites them.
 */
using GURU.Core.IO;
using System;
using System.Text;

namespace GURU2.Data.DataSources
{
    public class SuperSweepIdentification
    {
        public long BlockOffset;
        public string ID;
        public int Length;
        public int ULastUsed;
        public int UStartTime;
        public int UStopTime;
        public int SizeOfFile;
        public int CompressionFlag;
        public int VolumeTimeStamp;
        public int NumParams;
        public string RadarName;
        public double StartTime;
        public double StopTime;
        public int Version;
        public int NumKeyTables;
        public int Status;
        /// <summary>
        /// Nine 4-byte fields make 36, the 8-byte name and two doubles bring it to 60, three ints
        /// to 72, seven placeholders to 100, and eight key-table triples of three ints to 196.
        /// </summary>
        public int IntendedLength = 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 8 + 8 + 8 + 4 + 4 + 4 + (7 * 4) + (8 * 4 * 3); // 196;
        public int[] Placeholder = new int[8];
        public int[] KeyTableOffsets = new int[8];
        public int[] KeyTableSizes = new int[8];
        public int[] KeyTableTypes = new int[8];

        public SuperSweepIdentification(VariableBinaryReader r)
        {
            BlockOffset = r.BaseStream.Position;
            ID = new string(r.ReadChars(4));
            Length = r.ReadInt32();
            ULastUsed = r.ReadInt32();
            UStartTime = r.ReadInt32();
            UStopTime = r.ReadInt32();
            SizeOfFile = r.ReadInt32();
            CompressionFlag = r.ReadInt32();
            VolumeTimeStamp = r.ReadInt32();
            NumParams = r.ReadInt32();
            RadarName = Encoding.ASCII.GetString(r.ReadBytes(8));
            StartTime = r.ReadDouble();
            StopTime = r.ReadDouble();
            Version = r.ReadInt32();
            // Only a Length of exactly 200 selects the swapped order; any other value, including
            // larger ones, is read as the 196-byte layout and then skipped to the block end.
            if (Length == 200)
            {
                Status = r.ReadInt32();
                NumKeyTables = r.ReadInt32();
                for (int i = 0; i < 8; i++) Placeholder[i] = r.ReadInt32();
            }
            else
            {
                NumKeyTables = r.ReadInt32();
                Status = r.ReadInt32();
                for (int i = 0; i < 7; i++) Placeholder[i] = r.ReadInt32();
            }
            // Each of the eight tables is stored as an interleaved offset, size and type triple.
            for (int i = 0; i < 8; i++)
            {
                KeyTableOffsets[i] = r.ReadInt32();
                KeyTableSizes[i] = r.ReadInt32();
                KeyTableTypes[i] = r.ReadInt32();
            }
            if (r.BaseStream.Position < BlockOffset + Length) r.BaseStream.Position = BlockOffset + Length;
            if (r.BaseStream.Position != BlockOffset + Length)
            {
                throw new Exception("Read byte count does not match intended value!");
            }
        }
        public void Write(DualBinaryWriter bw)
        {
            bw.Write(ID.ToCharArray());
            bw.Write(IntendedLength);
            bw.Write(ULastUsed);
            bw.Write(UStartTime);
            bw.Write(UStopTime);
            DORADESweep.FileSizePos = (int)bw.BaseStream.Position;
            bw.Write(SizeOfFile);
            // CompressionFlag is always written as 0, whatever value was read.
            bw.Write(0); //CompressionFlag
            bw.Write(VolumeTimeStamp);
            bw.Write(NumParams);
            bw.Write(RadarName.PadRight(8, '\0').ToCharArray());
            bw.Write(StartTime);
            bw.Write(StopTime);
            bw.Write(Version);
            bw.Write(NumKeyTables);
            bw.Write(Status);
            for (int i = 0; i < 7; i++)
            {
                bw.Write(Placeholder[i]);
            }
            // The key tables are written as 24 zeros, and this position records where they start.
            DORADESweep.SSWBKeyTableLocation = (int)bw.BaseStream.Position;
            for (int i = 0; i < 8; i++)
            {
                bw.Write(0);
                bw.Write(0);
                bw.Write(0);
            }
        }
    }
}
