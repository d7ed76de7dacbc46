/*
 * Reads and writes a comment block made of a 4-character ID, an Int32 Length that covers the whole
 * block, and then text. Write always declares IntendedLength (508) and NUL-pads the text to 500
 * characters.
 */
using GURU.Core.IO;
using System;

namespace GURU2.Data.DataSources
{
    public class Comment
    {
        public long BlockOffset;
        public string ID;
        public int Length;
        public string Text;
        public int IntendedLength = 4 + 4 + 500;
        public Comment(VariableBinaryReader r)
        {
            BlockOffset = r.BaseStream.Position;
            ID = new string(r.ReadChars(4));
            Length = r.ReadInt32();
            // The 8 header bytes count toward Length, so a Length of 508 yields 500 text
            // characters, and Replace strips the NUL padding that Write adds.
            Text = new string(r.ReadChars(Length - 8)).Trim().Replace("\0", "");
            if (r.BaseStream.Position != BlockOffset + Length)
            {
                throw new Exception("Read byte count does not match intended value!");
            }
        }
        public void Write(DualBinaryWriter bw)
        {
            bw.Write(ID.ToCharArray());
            bw.Write(IntendedLength);
            // Text longer than 500 chars is cut to 500, so the written block matches
            // IntendedLength.
            bw.Write((Text.Length > 500 ? Text.Substring(0, 500) : Text).PadRight(500, '\0').ToCharArray());
        }
    }
}
