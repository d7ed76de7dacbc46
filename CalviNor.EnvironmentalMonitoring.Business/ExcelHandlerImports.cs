using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using CalviNor.EnvironmentalMonitoring.Business.Views;

namespace CalviNor.EnvironmentalMonitoring.Business
{
    /// <summary>
    /// The Excel readers: the same sheets, rows and columns as the OpenXMLHandler imports. Rows are
    /// read from row 8 until the first cell is empty or "NULL"; a row that does not convert is
    /// logged and skipped. Excel stays open until closeExcel.
    /// </summary>
    public partial class ExcelHandler
    {
        private IList<TimeSeriesImportedFromXLSView> ImportTimeSeriesValues(string fileNameAndPath)
        {
            return import(fileNameAndPath, 1, 7, v => new TimeSeriesImportedFromXLSView(date(v), v[6]));
        }

        private IList<TimeSeriesImportedFromXLSView> ImportProfileValues(string fileNameAndPath)
        {
            return import(fileNameAndPath, 2, 8, v => new TimeSeriesImportedFromXLSView(date(v), v[6], v[7]));
        }

        private IList<TimeSeriesImportedFromXLSView> ImportBoatCruiseValues(string fileNameAndPath)
        {
            return import(fileNameAndPath, 2, 10, v => new TimeSeriesImportedFromXLSView(date(v), v[6], v[7], v[8], v[9]));
        }

        /// <summary>Columns A to F: year, month, day, hour, minute and second.</summary>
        private static DateTime date(double[] v)
        {
            return new DateTime((int)v[0], (int)v[1], (int)v[2], (int)v[3], (int)v[4], (int)v[5]);
        }

        private IList<TimeSeriesImportedFromXLSView> import(string fileNameAndPath, int sheet, int columns, Func<double[], TimeSeriesImportedFromXLSView> create)
        {
            Common.Logging.ILog log = Common.Logging.LogManager.GetLogger(typeof(ExcelHandler));
            oldCI = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            ExcelApp = new Microsoft.Office.Interop.Excel.Application();
            Workbook = ExcelApp.Workbooks.Open(fileNameAndPath);
            WorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)Workbook.Worksheets[sheet];
            object[,] cells = (object[,])WorkSheet.UsedRange.Value2;

            IList<TimeSeriesImportedFromXLSView> series = new List<TimeSeriesImportedFromXLSView>();
            for (int row = 8; row <= cells.GetLength(0) && cells[row, 1] != null && cells[row, 1].ToString() != "NULL"; row++)
            {
                try
                {
                    series.Add(create(Enumerable.Range(1, columns).Select(c => Convert.ToDouble(c <= cells.GetLength(1) ? cells[row, c] : null)).ToArray()));
                }
                catch (Exception x)
                {
                    log.Error("Format error?", x);
                }
            }
            return series;
        }
    }
}
