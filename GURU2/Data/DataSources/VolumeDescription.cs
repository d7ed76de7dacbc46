/*
 * Parses and writes a volume description block: ID, Length, version and volume numbers, a project
 * name, a timestamp split into six shorts, flight and facility names, a generation date and the
 * sensor descriptor count. The constructor trims the names and strips NULs, skips any extra
 * declared bytes and throws on overrun. Write emits IntendedLength and NUL-pads the names back to
 * their fixed widths.
 */
using GURU.Core.IO;
using System;

namespace GURU2.Data.DataSources
{
    public class VolumeDescription
    {
        public long BlockOffset;
        public string ID;
        public int Length;
        public short FormatVersion;
        public short VolumeNumber;
        public int MaxBytes;
        public string ProjectName;
        public short Year;
        public short Month;
        public short Day;
        public short Hour;
        public short Minute;
        public short Second;
        public string FlightNumber;
        public string GenFacility;
        public short GenYear;
        public short GenMonth;
        public short GenDay;
        public short NumSensorDescriptors;
        /// <summary>
        /// The 16 bytes of header and numbers, a 20-character name, six shorts (48), two
        /// 8-character names (64), three date shorts and the count give 72.
        /// </summary>
        public int IntendedLength = 4 + 4 + 2 + 2 + 4 + 20 + (6 * 2) + 8 + 8 + (3 * 2) + 2; //72;

        public VolumeDescription(VariableBinaryReader r)
        {
            BlockOffset = r.BaseStream.Position;
            ID = new string(r.ReadChars(4));
            Length = r.ReadInt32();
            FormatVersion = r.ReadInt16();
            VolumeNumber = r.ReadInt16();
            MaxBytes = r.ReadInt32();
            // Trim runs before Replace, so it removes whitespace at the ends but not NUL padding,
            // and Replace then drops every NUL, including embedded ones.
            ProjectName = new string(r.ReadChars(20)).Trim().Replace("\0", "");
            Year = r.ReadInt16();
            Month = r.ReadInt16();
            Day = r.ReadInt16();
            Hour = r.ReadInt16();
            Minute = r.ReadInt16();
            Second = r.ReadInt16();
            FlightNumber = new string(r.ReadChars(8)).Trim().Replace("\0", "");
            GenFacility = new string(r.ReadChars(8)).Trim().Replace("\0", "");
            GenYear = r.ReadInt16();
            GenMonth = r.ReadInt16();
            GenDay = r.ReadInt16();
            NumSensorDescriptors = r.ReadInt16();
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
            bw.Write(FormatVersion);
            bw.Write(VolumeNumber);
            bw.Write(MaxBytes);
            // PadRight only lengthens a string, so ProjectName must be at most 20 characters, and
            // the two 8-character names at most 8, for the block to match IntendedLength.
            bw.Write(ProjectName.PadRight(20, '\0').ToCharArray());
            bw.Write(Year);
            bw.Write(Month);
            bw.Write(Day);
            bw.Write(Hour);
            bw.Write(Minute);
            bw.Write(Second);
            bw.Write(FlightNumber.PadRight(8, '\0').ToCharArray());
            bw.Write(GenFacility.PadRight(8, '\0').ToCharArray());
            bw.Write(GenYear);
            bw.Write(GenMonth);
            bw.Write(GenDay);
            bw.Write(NumSensorDescriptors);
        }
    }
}
