using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace CalviNor.Utils
{
    /// <summary>
    /// Reading limits of the block last found by <see cref="EnterData.ExtractBlock"/>: the first and last
    /// lines between its begin and end tags, as indexes for <see cref="EnterData.GetFullLine"/>.
    /// </summary>
    public class EnterDataBlock
    {
        public int StartLine { get; set; }
        public int EndLine { get; set; }
    }

    /// <summary>
    /// Reader and writer of the keyword data files of the numerical models and grids: lines
    /// <c>KEYWORD : value</c>, comment lines starting with "!", and blocks of lines between a begin and an
    /// end tag (<c>&lt;beginproperty&gt;</c> ... <c>&lt;endproperty&gt;</c>), which may nest.
    /// The file is held in memory; <see cref="Save"/> writes it back whole.
    /// </summary>
    public class EnterData : IDisposable
    {
        #region Fields

        private class Block
        {
            public string Begin;
            public int Start;   // line of the begin tag
            public int End;     // line of the end tag
            public int Cursor;  // next line searched for a block nested in this one
        }

        private readonly List<string> lines;
        private readonly FileAccess access;
        private readonly bool alignKeywords;
        // Blocks extracted and not yet left, innermost last.
        private readonly List<Block> blocks = new List<Block>();
        // Next line searched for a block outside any block.
        private int fileCursor;

        #endregion

        #region Constructors

        /// <param name="fileName">The data file.</param>
        /// <param name="access">Read and ReadWrite load the file (ReadWrite starts empty when it does not
        /// exist); Write starts empty.</param>
        /// <param name="alignKeywords">Pads the keywords written by SetData and WriteLine to one column.</param>
        public EnterData(string fileName, FileAccess access = FileAccess.Read, bool alignKeywords = false)
        {
            FileName = fileName;
            this.access = access;
            this.alignKeywords = alignKeywords;
            lines = access == FileAccess.Write || (access == FileAccess.ReadWrite && !File.Exists(fileName))
                ? new List<string>()
                : File.ReadAllLines(fileName, Encoding.Default).ToList();
        }

        /// <summary>Reads the data from a stream; such an instance has no file to save to.</summary>
        public EnterData(StreamReader reader)
        {
            access = FileAccess.Read;
            lines = reader.ReadToEnd().Replace("\r\n", "\n").Split('\n').ToList();
        }

        #endregion

        #region Properties

        public string FileName { get; private set; }

        #endregion

        #region Reading

        /// <summary>
        /// Reads the value of a keyword from the block last extracted, or from the whole file when no block
        /// is extracted. Returns false, leaving value unchanged, when the keyword is absent or has no value.
        /// Booleans are written 1/0, dates "yyyy MM dd HH mm ss", lists as values separated by spaces.
        /// </summary>
        public bool GetData<T>(string keyword, ref T value)
        {
            int index = FindKeyword(keyword);
            if (index < 0) return false;

            string text = lines[index].Substring(lines[index].IndexOf(':') + 1).Trim();
            if (text.Length == 0 && typeof(T) != typeof(string)) return false;

            value = (T)Parse(text, typeof(T));
            return true;
        }

        /// <summary>
        /// Finds the next block between the two tags. The first call searches the file (or the block
        /// extracted, for a nested block); calling it again with the same tags moves to the next block at the
        /// same level. Returns false when there is none.
        /// </summary>
        public bool ExtractBlock(string beginTag, string endTag)
        {
            if (blocks.Count > 0 && blocks[blocks.Count - 1].Begin == beginTag)
                blocks.RemoveAt(blocks.Count - 1);

            Block parent = blocks.LastOrDefault();
            int last = parent == null ? lines.Count - 1 : parent.End - 1;
            for (int i = parent == null ? fileCursor : parent.Cursor; i <= last; i++)
            {
                if (lines[i].Trim() != beginTag) continue;
                for (int j = i + 1; j <= last; j++)
                {
                    if (lines[j].Trim() != endTag) continue;
                    if (parent == null) fileCursor = j + 1; else parent.Cursor = j + 1;
                    blocks.Add(new Block { Begin = beginTag, Start = i, End = j, Cursor = i + 1 });
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>Leaves the block last extracted; reading goes on in the block around it.</summary>
        public void ReleaseBlock()
        {
            if (blocks.Count > 0) blocks.RemoveAt(blocks.Count - 1);
        }

        /// <summary>Leaves every block and searches blocks again from the start of the file.</summary>
        public void RewindBuffer()
        {
            blocks.Clear();
            fileCursor = 0;
        }

        /// <summary>The lines inside the block last extracted, or the whole file when none is.</summary>
        public EnterDataBlock GetReadingLimits()
        {
            Block block = blocks.LastOrDefault();
            return block == null
                ? new EnterDataBlock { StartLine = 0, EndLine = lines.Count - 1 }
                : new EnterDataBlock { StartLine = block.Start + 1, EndLine = block.End - 1 };
        }

        /// <summary>The line at the given index, trimmed.</summary>
        public string GetFullLine(int line)
        {
            return lines[line].Trim();
        }

        /// <summary>
        /// Copies the lines of the first block between the tags in the file into blockLines, whatever block
        /// is extracted. Returns false when the file has no such block.
        /// </summary>
        public bool GetDataBlock(string beginTag, string endTag, ref List<string> blockLines)
        {
            int start = lines.FindIndex(l => l.Trim() == beginTag);
            int end = start < 0 ? -1 : lines.FindIndex(start + 1, l => l.Trim() == endTag);
            if (end < 0) return false;

            blockLines = lines.GetRange(start + 1, end - start - 1);
            return true;
        }

        /// <summary>The culture of the numbers in the data files (decimal point).</summary>
        public static readonly CultureInfo CultureInfoUS = new CultureInfo("en-US");

        /// <summary>The numbers of a line of values separated by spaces ("10 20.5 5").</summary>
        public static IList<double> ValuesFromSpaceSeparatedLine(string line)
        {
            return line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).Select(ConvertToDouble).ToList();
        }

        /// <summary>Reads a number written with either "." or "," as decimal separator.</summary>
        public static double ConvertToDouble(string text)
        {
            return double.Parse(text.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        #endregion

        #region Writing

        /// <summary>
        /// Sets a keyword. In Write mode the line is added at the end. Otherwise the keyword's line in the
        /// block last extracted (or in the file) is replaced, or added at the end of that block (or file).
        /// </summary>
        public void SetData(string keyword, object value)
        {
            string line = FormatLine(keyword, value);
            int index = access == FileAccess.Write ? -1 : FindKeyword(keyword);
            if (index >= 0)
                lines[index] = line;
            else if (access != FileAccess.Write && blocks.Count > 0)
                InsertLine(blocks[blocks.Count - 1].End, line);
            else
                lines.Add(line);
        }

        /// <summary>Adds a line at the end of the file.</summary>
        public void WriteLine(string line)
        {
            lines.Add(line);
        }

        /// <summary>Adds a <c>KEYWORD : value</c> line at the end of the file.</summary>
        public void WriteLine(string keyword, object value)
        {
            lines.Add(FormatLine(keyword, value));
        }

        /// <summary>Removes the block between the tags, the one extracted or else the next one found.</summary>
        public void DeleteBlock(string beginTag, string endTag)
        {
            if (!(blocks.Count > 0 && blocks[blocks.Count - 1].Begin == beginTag) && !ExtractBlock(beginTag, endTag))
                return;

            Block block = blocks[blocks.Count - 1];
            blocks.RemoveAt(blocks.Count - 1);
            int count = block.End - block.Start + 1;
            lines.RemoveRange(block.Start, count);
            foreach (Block outer in blocks)
            {
                if (outer.End > block.End) outer.End -= count;
                if (outer.Cursor > block.End) outer.Cursor -= count;
            }
            if (fileCursor > block.End) fileCursor -= count;
        }

        /// <summary>Writes all lines to the file.</summary>
        public void Save()
        {
            File.WriteAllLines(FileName, lines, Encoding.Default);
        }

        public void Dispose()
        {
            blocks.Clear();
        }

        #endregion

        #region Private Methods

        private int FindKeyword(string keyword)
        {
            EnterDataBlock limits = GetReadingLimits();
            for (int i = limits.StartLine; i <= limits.EndLine; i++)
            {
                int colon = lines[i].IndexOf(':');
                if (colon > 0 && lines[i].Substring(0, colon).Trim() == keyword) return i;
            }
            return -1;
        }

        private void InsertLine(int index, string line)
        {
            lines.Insert(index, line);
            foreach (Block block in blocks)
            {
                if (block.Start >= index) block.Start++;
                if (block.End >= index) block.End++;
                if (block.Cursor >= index) block.Cursor++;
            }
            if (fileCursor >= index) fileCursor++;
        }

        private string FormatLine(string keyword, object value)
        {
            return (alignKeywords ? keyword.PadRight(30) : keyword) + " : " + Format(value);
        }

        private static string Format(object value)
        {
            if (value == null) return "";
            if (value is string) return (string)value;
            if (value is bool) return (bool)value ? "1" : "0";
            if (value is DateTime) return ((DateTime)value).ToString("yyyy MM dd HH mm ss", CultureInfo.InvariantCulture);
            if (value is double) return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is IFormattable) return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            if (value is IEnumerable) return string.Join(" ", ((IEnumerable)value).Cast<object>().Select(Format));
            return value.ToString();
        }

        private static object Parse(string text, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string) || type == typeof(object)) return text;
            if (type == typeof(bool)) return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (type == typeof(TimeSpan)) return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            if (type.IsEnum) return Enum.Parse(type, text, true);

            string[] parts = text.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (type == typeof(DateTime))
            {
                if (parts.Length < 6) return DateTime.Parse(text, CultureInfo.InvariantCulture);
                int[] d = parts.Take(5).Select(p => (int)ConvertToDouble(p)).ToArray();
                return new DateTime(d[0], d[1], d[2], d[3], d[4], 0).AddSeconds(ConvertToDouble(parts[5]));
            }
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(type.GetElementType(), parts.Length);
                for (int i = 0; i < parts.Length; i++) array.SetValue(Parse(parts[i], type.GetElementType()), i);
                return array;
            }
            if (type.IsGenericType && type.GetGenericArguments().Length == 1 && typeof(IEnumerable).IsAssignableFrom(type))
            {
                Type item = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
                foreach (string part in parts) list.Add(Parse(part, item));
                return list;
            }
            try
            {
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                // Integers written as reals ("3.0") and numbers with a decimal comma.
                return Convert.ChangeType(ConvertToDouble(text), type, CultureInfo.InvariantCulture);
            }
        }

        #endregion
    }
}
