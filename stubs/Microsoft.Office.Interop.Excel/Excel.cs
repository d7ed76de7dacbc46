// Stand-in for Microsoft.Office.Interop.Excel: an Application whose Workbooks.Open reads every sheet of
// an .xls or .xlsx file through ExcelDataReader; a sheet's UsedRange.Value2 gives the cells from A1 as a
// 1-based object[,] the way Excel does (numbers and dates as double, text as string, empty as null).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Workbooks.Open reads every sheet of the file in one pass into a Range of rows and returns
    /// them together in a Sheets list.
    /// </summary>
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks();
        }

        public Workbooks Workbooks { get; private set; }

        /// <summary>
        /// Does nothing in this stub, unlike Excel, where Quit closes the application.
        /// </summary>
        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        public Workbook Open(string Filename)
        {
            var sheets = new List<Worksheet>();
            using (var stream = File.Open(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                        rows.Add(Enumerable.Range(0, reader.FieldCount).Select(i => reader.GetValue(i)).ToArray());
                    sheets.Add(new Worksheet { Name = reader.Name, UsedRange = new Range(rows) });
                } while (reader.NextResult());
            }
            return new Workbook { Worksheets = new Sheets(sheets) };
        }
    }

    public class Workbook
    {
        public Sheets Worksheets { get; internal set; }

        public void Close()
        {
        }
    }

    public class Sheets
    {
        private readonly IList<Worksheet> sheets;

        internal Sheets(IList<Worksheet> sheets)
        {
            this.sheets = sheets;
        }

        public int Count
        {
            get { return sheets.Count; }
        }

        /// <summary>The sheet at this position, 1 for the first.</summary>
        public object this[object index]
        {
            // Only positions work in this stub: a sheet name, which Excel also accepts, fails in
            // Convert.ToInt32.
            get { return sheets[Convert.ToInt32(index) - 1]; }
        }
    }

    public class Worksheet
    {
        public string Name { get; internal set; }
        public Range UsedRange { get; internal set; }
    }

    public class Range
    {
        private readonly object[,] values;

        internal Range(IList<object[]> rows)
        {
            values = (object[,])Array.CreateInstance(typeof(object), new[] { rows.Count, rows.Count == 0 ? 0 : rows.Max(r => r.Length) }, new[] { 1, 1 });
            for (int r = 0; r < rows.Count; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    values[r + 1, c + 1] = rows[r][c] is DateTime ? ((DateTime)rows[r][c]).ToOADate() : rows[r][c] is string && (string)rows[r][c] == "" ? null : rows[r][c];
        }

        public object Value2
        {
            get { return values; }
        }
    }
}
