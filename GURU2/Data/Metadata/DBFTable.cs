/*
 * Reads a dBase-style table into memory, keeping each field descriptor and row both as raw bytes
 * and as decoded values. The constructor parses the 32-byte header, then 32-byte field descriptors
 * until a carriage return, then fixed-size records starting at HeaderSize, each decoded by DBFRow
 * against the column list. Write emits the stored header fields and raw bytes rather than decoded
 * values, so edits to Values do not reach the output. Merge appends another table's rows in place
 * and updates RecordCount to the new length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;
using GURU2.Data;
using GURU2.Data.Datasets;
using Microsoft.Research.Science.Data;
using GURU2.IO;

namespace GURU2.Data.Metadata
{
    public class DBFTable
    {
        //HEADER DATA
        public byte Version = 0;
        private byte YearModified = 0;
        private byte MonthModified = 0;
        private byte DayModified = 0;
        public DateTime DateModified;
        public uint RecordCount = 0;
        private ushort HeaderSize = 0;
        private ushort RecordSize = 0;
        /// <summary>
        /// The 20 header bytes after RecordSize, kept verbatim for Write and compared by Merge.
        /// </summary>
        private byte[] Reserved;

        //FIELD AND RECORD DATA
        public DBFField[] Columns;
        public DBFRow[] Records;

        public DBFTable(string path)
            : this(new MemoryStream(File.ReadAllBytes(path)))
        { }

        public DBFTable(Stream s)
        {
            // Copying into a MemoryStream lets the reader seek to HeaderSize even when the input
            // cannot seek; the caller's stream is closed here.
            MemoryStream mem = new MemoryStream();
            s.CopyTo(mem);
            s.Close();
            mem.Position = 0;
            BinaryReader br = new BinaryReader(mem);
            Version = br.ReadByte();
            YearModified = br.ReadByte();
            MonthModified = br.ReadByte();
            DayModified = br.ReadByte();
            RecordCount = br.ReadUInt32();
            HeaderSize = br.ReadUInt16();
            RecordSize = br.ReadUInt16();
            Reserved = br.ReadBytes(20);

            int i = 0;
            int FieldIndex = 0;
            List<DBFField> bytes = new List<DBFField>(25);
            // Descriptors are read until the next byte is a carriage return, the descriptor
            // terminator; PeekChar looks ahead without advancing.
            i = br.PeekChar();
            while (i != '\r')
            {
                bytes.Add(new DBFField(br.ReadBytes(32), FieldIndex++));
                i = br.PeekChar();
            }
            this.Columns = bytes.ToArray();

            // Records start at HeaderSize wherever the descriptor loop stopped, which skips the
            // terminator and any padding.
            br.BaseStream.Position = HeaderSize;
            long available = Math.Max(0L, br.BaseStream.Length - HeaderSize);
            // Slots are capped by the bytes actually present. Example: RecordCount 100, a
            // 1000-byte file, HeaderSize 65 and RecordSize 20 give 935 / 20 = 46 slots. A zero
            // RecordSize gives no slots.
            long capacity = RecordSize > 0 ? available / RecordSize : 0;
            this.Records = new DBFRow[Math.Min(RecordCount, capacity)];
            int row_number = 0;
            // Stops at the end-of-file byte 26 or when fewer than RecordSize bytes remain, leaving
            // any unfilled slots null. Row IDs are positions in the file.
            while (row_number < Records.Length && br.PeekChar() != 26)
            {
                if (br.BaseStream.Length - br.BaseStream.Position < RecordSize)
                {
                    break;
                }
                Records[row_number] = new DBFRow(Columns, br.ReadBytes(RecordSize), row_number);
                row_number++;
            }


            br.Close();
        }

        /// <summary>
        /// Serialises the header fields in read order, then each column's and row's RawData, the
        /// descriptor terminator and the end-of-file byte, and rewinds the stream before returning
        /// it. Records follow the terminator directly, so a reader that seeks to HeaderSize finds
        /// them only when HeaderSize equals 33 plus 32 per column.
        /// </summary>
        public MemoryStream Write()
        {
            MemoryStream mout = new MemoryStream(
                (int)(this.RecordCount * this.RecordSize) + //data
                32 * this.Columns.Length +                  //columns
                32 + 2);                                    //header, terminator, and EOF
            BinaryWriter bw = new BinaryWriter(mout);
            //HEADER DATA
            bw.Write(Version);
            bw.Write(YearModified);
            bw.Write(MonthModified);
            bw.Write(DayModified);
            bw.Write(RecordCount);
            bw.Write(HeaderSize);
            bw.Write(RecordSize);
            bw.Write(Reserved);
            foreach (DBFField col in Columns) bw.Write(col.RawData);

            //line break
            bw.Write('\r');

            //DATA
            foreach (DBFRow r in this.Records) bw.Write(r.RawData);

            //end char
            bw.Write((char)26);

            mout.Position = 0;

            return mout;
        }

        /// <summary>
        /// Appends other's rows to this table in place and returns this. It returns null when
        /// version, header size, record size, reserved bytes or a column descriptor differ, or when
        /// a Records array is shorter than its RecordCount; in that case Records is left unchanged.
        /// Example: tables of 3 and 2 rows give 5 rows and RecordCount 5. Appended rows keep their
        /// own IDs.
        /// </summary>
        public DBFTable Merge(DBFTable other)
        {
            //important things to check for DBF compatibility
            if (this.Version != other.Version) return null;
            if (this.HeaderSize != other.HeaderSize) return null;
            if (this.RecordSize != other.RecordSize) return null;
            if (!this.Reserved.SequenceEqual(other.Reserved)) return null;
            for (int i = 0; i < this.Columns.Length; i++)
            {
                if (!this.Columns[i].Equals(other.Columns[i]))
                    return null;
            }
            try
            {
                DBFRow[] merged = new DBFRow[RecordCount + other.RecordCount];
                Array.ConstrainedCopy(Records, 0, merged, 0, (int)RecordCount);
                Array.ConstrainedCopy(other.Records, 0, merged, (int)RecordCount, (int)other.RecordCount);
                this.Records = merged;
                RecordCount = (uint)Records.Length;
            }
            catch
            {
                return null;
            }
            return this;
        }

    }

    /// <summary>
    /// One 32-byte field descriptor, decoded from RawData, which is kept unchanged for Write.
    /// </summary>
    public class DBFField
    {
        //begin basics
        public byte[] RawData;
        public int FieldIndex;
        public string FieldName;
        public char FieldType;
        public uint FieldDataAddress;
        public byte FieldLength;
        public byte FieldDecimals;
        //end basics
        public ushort Reserved00;
        public byte WorkAreaID;
        public ushort Reserved01;
        public byte SetFieldsFlag;
        public byte[] Reserved;

        /// <summary>
        /// Compares every decoded attribute except FieldName, so fields that differ only in name
        /// count as equal; Merge relies on this to test column compatibility.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (obj as DBFField == null) return false;
            DBFField other = obj as DBFField;
            if (this.FieldIndex != other.FieldIndex) return false;
            if (this.FieldType != other.FieldType) return false;
            if (this.FieldDataAddress != other.FieldDataAddress) return false;
            if (this.FieldLength != other.FieldLength) return false;
            if (this.FieldDecimals != other.FieldDecimals) return false;
            if (this.Reserved00 != other.Reserved00) return false;
            if (this.WorkAreaID != other.WorkAreaID) return false;
            if (this.Reserved01 != other.Reserved01) return false;
            if (this.SetFieldsFlag != other.SetFieldsFlag) return false;
            if (!this.Reserved.SequenceEqual(other.Reserved)) return false;
            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Layout: 11-byte null-padded name, type character, 4-byte data address, length, decimal
        /// count, reserved word, work area ID, reserved word, set-fields flag and 8 reserved bytes,
        /// 32 bytes in all. FieldIndex is the descriptor's position in the header.
        /// </summary>
        public DBFField(byte[] buffer, int FieldIndex)
        {
            this.FieldIndex = FieldIndex;
            RawData = buffer;
            MemoryStream mem = new MemoryStream(buffer);
            BinaryReader br = new BinaryReader(mem);
            FieldName = new string(br.ReadChars(11)).TrimEnd('\0');
            FieldType = br.ReadChar();
            FieldDataAddress = br.ReadUInt32();
            FieldLength = br.ReadByte();
            FieldDecimals = br.ReadByte();
            Reserved00 = br.ReadUInt16();
            WorkAreaID = br.ReadByte();
            Reserved01 = br.ReadUInt16();
            SetFieldsFlag = br.ReadByte();
            Reserved = br.ReadBytes(8);
            br.Close();
        }
    }

    //rows (numeric data) are "so-cold": performance is not critical
    public class DBFRow
    {
        public int ID;
        public char DeletionMarker;
        public object[] Values;
        public byte[] RawData;

        /// <summary>
        /// Decodes one record: the first byte is the deletion marker, then the fields in column
        /// order, each FieldLength bytes long. Values holds a string for C, a DateTime for D, a
        /// float for F and N, and an int 1 or 0 for L.
        /// </summary>
        public DBFRow(DBFField[] InputSignature, byte[] buffer,int RowNumber)
        {
            RawData = buffer;
            MemoryStream mem = new MemoryStream(buffer);
            BinaryReader br = new BinaryReader(mem);
            ID = RowNumber;
            DeletionMarker = br.ReadChar();
            Values = new object[InputSignature.Length];
            int ValueIndex = 0;
            string string_chunk = null;
            byte[] raw = null;
            foreach(DBFField df in InputSignature)
            {
                switch(df.FieldType)
                {
                    case 'E':
                        break;
                    case 'C':
                        long args = br.BaseStream.Position;
                        raw = br.ReadBytes(df.FieldLength);
                        string_chunk = Encoding.UTF8.GetString(raw);
                        // Decoded as UTF-8, with padding nulls and spaces trimmed from both ends.
                        Values[ValueIndex] = string_chunk.Trim('\0', ' ');
                        break;
                    case 'D':
                        raw = br.ReadBytes(df.FieldLength);
                        string_chunk = Encoding.UTF8.GetString(raw);
                        {
                            string str = string_chunk;
                            

                            try
                            {
                                // Expects eight digits in year-month-day order; blank or malformed
                                // dates become the current local time.
                                Values[ValueIndex] = DateTime.ParseExact(str, "yyyyMMdd", CultureInfo.InvariantCulture);
                            }
                            catch
                            {
                                Values[ValueIndex] = DateTime.Now;
                            }
                        }
                        break;
                    case 'F':
                        raw = br.ReadBytes(df.FieldLength);
                        string_chunk = Encoding.UTF8.GetString(raw);
                        // A value starting with '*' becomes 0; an empty or unparsable value also
                        // ends up 0 through the catch.
                        if (string_chunk.StartsWith("*")) string_chunk = "0";
                        try
                        {
                            // A leading "-." is rewritten before invariant-culture parsing, e.g.
                            // -.25 becomes -0.25.
                            Values[ValueIndex] = Convert.ToSingle(string_chunk.Trim('\0',' ').Replace("-.", "-0."), CultureInfo.InvariantCulture);
                        }
                        catch(Exception ex)
                        {
                            Values[ValueIndex] = (float)0;
                        }
                        break;
                    case 'N':
                        raw = br.ReadBytes(df.FieldLength);
                        string_chunk = Encoding.UTF8.GetString(raw);
                        string chunk = string_chunk.Trim('\0', ' ');
                        // Empty and '*'-filled numbers become 0 before parsing; parse failures
                        // also give 0.
                        if (chunk == "" || chunk.StartsWith("*")) chunk = "0";
                        try
                        {
                            Values[ValueIndex] = Convert.ToSingle(chunk.Replace("-.","-0."), CultureInfo.InvariantCulture);
                        }
                        catch(Exception ex)
                        {
                            Values[ValueIndex] = (float)0;
                        }
                        break;
                    case 'L':
                        raw = br.ReadBytes(df.FieldLength);
                        string_chunk = Encoding.UTF8.GetString(raw);
                        // Only an exact "T" counts as true; every other content, including lower
                        // case or a field longer than one byte, maps to 0.
                        switch (string_chunk)
                        {
                            case "T":
                                Values[ValueIndex] = 1;
                                break;
                            case "F":
                                Values[ValueIndex] = 0;
                                break;
                            default:
                                Values[ValueIndex] = 0;
                                break;
                        }
                        break;
                }
                ValueIndex++;
            }
        }
    }
}
