/*
 * Reads and writes a rotation angle table block: a header of counts and offsets, an optional pad
 * word, IndexQueueSize int lookup values, then NumRays 12-byte entries of angle, ray offset and
 * ray size. Reading stops early, leaving the arrays null, when a count is negative or the stream
 * is too short. Writing takes ray offsets and lengths from DORADESweep's static arrays and stores
 * the block's position, its size and the resulting file size back there.
 */
using GURU.Core.IO;

namespace GURU2.Data.DataSources
{
    public class RotationAngleTable
    {
        public long BlockOffset;
        public string ID; // 'R','K','T','B'
        public int Length;
        public float AngleToIndex;
        public int IndexQueueSize;
        public int FirstKeyOffset;
        public int AngleTableOffset;
        public int NumRays; // Number of rays recorded in VOL
        public int[] RayLookupTable;
        public RotationAngleTableEntry[] Entries;

        public  int IntendedLength = 4 + 4 + 4 + 4 + 4 + 4 + 4;


        public RotationAngleTable(VariableBinaryReader r)
        {
            BlockOffset = r.BaseStream.Position;
            ID = new string(r.ReadChars(4));
            Length = r.ReadInt32();
            AngleToIndex = r.ReadSingle();
            IndexQueueSize = r.ReadInt32();
            FirstKeyOffset = r.ReadInt32();
            AngleTableOffset = r.ReadInt32();
            NumRays = r.ReadInt32();
            // Returning here leaves both RayLookupTable and Entries null.
            if (IndexQueueSize < 0 || NumRays < 0) return;
            // Example: IndexQueueSize 8 and NumRays 10 need 32 + 120 = 152 bytes after the 28-byte
            // header; with fewer bytes left the parse ends here.
            if (r.BaseStream.Position > r.BaseStream.Length - IndexQueueSize * 4L - NumRays * 12L) return;
            // With the same counts, a Length of 184 means a 32-byte header, so one pad word is
            // skipped; any other Length reads the lookup table right after the seventh word.
            if (Length == 32L + IndexQueueSize * 4L + NumRays * 12L && r.BaseStream.Position + 4 <= r.BaseStream.Length-(IndexQueueSize*4L + NumRays*12L))
            {
                r.ReadInt32();
            }
            RayLookupTable = new int[IndexQueueSize];
            for (int i = 0; i < IndexQueueSize; i++)
                RayLookupTable[i] = r.ReadInt32();
            Entries = new RotationAngleTableEntry[NumRays];
            for (int i = 0; i < NumRays; i++)
                Entries[i] = new RotationAngleTableEntry(r);
            if (r.BaseStream.Position != BlockOffset + Length)
            {
                return;
            }
        }

        public void Write(DualBinaryWriter bw)
        {
            DORADESweep.RKTBLocation = (int)bw.BaseStream.Position;
            DORADESweep.RKTBSize = 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + IndexQueueSize * 4 + NumRays * 12;
            bw.Write(ID.ToCharArray());
            bw.Write(4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + IndexQueueSize * 4 + NumRays * 12);
            bw.Write(AngleToIndex);
            bw.Write(IndexQueueSize);
            bw.Write(FirstKeyOffset);
            bw.Write(AngleTableOffset);
            bw.Write(NumRays);
            // Pads the header to eight words; the reader consumes this word before the
            // lookup table when Length counts it.
            bw.Write(0);
            for (int i = 0; i < IndexQueueSize; i++)
                bw.Write(RayLookupTable[i]);
            for (int i = 0; i < NumRays; i++)
            {
                bw.Write(Entries[i].RotationAngle);
                // Offsets and lengths come from DORADESweep rather than from Entries, so those
                // arrays need at least NumRays items when this runs.
                bw.Write(DORADESweep.RayOffsets[i]);
                bw.Write(DORADESweep.RayLengths[i]);
            }

            DORADESweep.FileSize = (int)bw.BaseStream.Length;
        }
    }

    public class RotationAngleTableEntry
    {
        public float RotationAngle;
        public int RayOffset;
        public int RaySize;

        public RotationAngleTableEntry(VariableBinaryReader r)
        {
            RotationAngle = r.ReadSingle();
            RayOffset = r.ReadInt32();
            RaySize = r.ReadInt32();
        }
    }
}
