/*
 * Reads time series, profile and boat-cruise values from .xlsx files with the Open XML SDK,
 * opening each file read-only instead of automating Excel. Each public Load method runs its import
 * and then closeExcel, which forces a garbage collection and restores the thread culture saved in
 * oldCI. Each import switches the thread to en-US before converting cell text, then walks rows
 * from row 8 down column by column until column A is empty or "NULL". The date comes from columns
 * A–F, and the following columns hold the measured numbers. A row that fails to convert is
 * skipped. A failure in opening or reading the file makes the import, and so the Load, return
 * null. The duplicate-check methods query the database for series that are already stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CalviNor.Shared.Domain;
using CalviNor.EnvironmentalMonitoring.Facade;
using Microsoft.Office.Interop.Excel;
using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.Shared.DAL;
using PT.FrameworkIntegration.DAL;
using System.Threading;
using System.Globalization;
using CalviNor.EnvironmentalMonitoring.Business.Views;
using CalviNor.Utils.OfficeXML;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Spreadsheet;

namespace CalviNor.EnvironmentalMonitoring.Business
{
    public class OpenXMLHandler
    {
        private const int initialRow = 6;

        private DocumentFormat.OpenXml.ExtendedProperties.Application ExcelApp;
        /// <summary>
        /// Culture saved by each import and restored both at the end of its row loop and in
        /// closeExcel.
        /// </summary>
        private CultureInfo oldCI;

        public OpenXMLHandler()
        {

        }

        /// <summary>
        /// closeExcel also runs when the import returns null rather than throwing, so the culture
        /// is put back even after a read failure caught inside the import.
        /// </summary>
        public IList<TimeSeriesImportedFromXLSView> LoadFromXLSTimeSeriesValues(string fileNameAndPath)
        {
            Common.Logging.ILog log = Common.Logging.LogManager.GetLogger(typeof(OpenXMLHandler));
            IList<TimeSeriesImportedFromXLSView> series = new List<TimeSeriesImportedFromXLSView>();
            log.Info("Importing values from excel: " + fileNameAndPath);

            try
            {
                series = ImportTimeSeriesValues(fileNameAndPath);
                closeExcel(fileNameAndPath);
            }
            catch (Exception )
            {
                series = null;
            }

            return series;
        }
        private IList<TimeSeriesImportedFromXLSView> ImportTimeSeriesValues(string fileNameAndPath)
        {
            Common.Logging.ILog log = Common.Logging.LogManager.GetLogger(typeof(OpenXMLHandler));
            IList<TimeSeriesImportedFromXLSView> series = new List<TimeSeriesImportedFromXLSView>();
            try
            {
                ExcelApp = new DocumentFormat.OpenXml.ExtendedProperties.Application();
                oldCI = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

                // The document is opened read-only and disposed when the using block ends,
                // including on an early return.
                using (var spreadSheetDocument = SpreadsheetDocument.Open(fileNameAndPath, false))
                {

                    // The first sheet, index 0, holds the time series rows.
                    SheetData sheetData = SpreadsheetHandler.GetSheetData(spreadSheetDocument, 0);//Folha com os dados das estações


                    try
                    {
                        // The loop has no upper bound and ends only at the first row whose column
                        // A is missing, empty or "NULL". A blank row in the middle therefore stops
                        // the import there.
                        for (uint rowNumber = 8; ; rowNumber++)
                        {
                            DocumentFormat.OpenXml.Spreadsheet.Cell[] dataRowList = new DocumentFormat.OpenXml.Spreadsheet.Cell[10];
                            for (int i = 0; i < 10; i++)
                            {
                                // Column letters come from 65 + i, so i = 0 gives "A" and i = 6
                                // gives "G". Ten columns, A to J, are fetched, though only A to G
                                // are converted below.
                                dataRowList[i] = SpreadsheetHandler.GetCellInSheetData(sheetData, ((char)(65 + i)).ToString(), rowNumber);
                            }

                            // Missing cells and cells without a value become "". CellValue.Text is
                            // the raw stored text, so a cell kept as a shared string yields its
                            // string-table index, and these columns are expected to hold plain
                            // numbers.
                            var cellValues = dataRowList.Select(x => x == null || x.CellValue == null ? "" : x.CellValue.Text).ToArray();
                            if (cellValues[0] == "" || cellValues[0] == "NULL")
                                break;
                            try
                            {
                                // A–F give year, month, day, hour, minute and second, and G gives
                                // the value. For example, 2015, 3, 7, 14, 30, 0 and 12.5 become 7
                                // March 2015 14:30:00 with value 12.5. An invalid date or
                                // unparsable text throws and only this row is dropped.
                                TimeSeriesImportedFromXLSView timeSeriesImportedFromXLSView = new TimeSeriesImportedFromXLSView(
                                    new DateTime(
                                    Convert.ToInt32(cellValues[0]),
                                    Convert.ToInt32(cellValues[1]),
                                    Convert.ToInt32(cellValues[2]),
                                    Convert.ToInt32(cellValues[3]),
                                    Convert.ToInt32(cellValues[4]),
                                    Convert.ToInt32(cellValues[5])),
                                    Convert.ToDouble(cellValues[6]));

                                series.Add(timeSeriesImportedFromXLSView);
                            }
                            catch (Exception x)
                            {
                                // The current culture is logged with the error because conversion
                                // failures usually come from a number format that does not match
                                // it.
                                log.Info("System Culture " + Thread.CurrentThread.CurrentCulture.ToString());
                                log.Error("Format error?", x);
                            }

                            //Remove not needed objects from memory
                            dataRowList = null;
                        }

                        // Reached only when the loop breaks normally. An exception caught just
                        // below returns without this line, and closeExcel then does the restore.
                        Thread.CurrentThread.CurrentCulture = oldCI;
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    }
                    catch (Exception e)
                    {
                        log.Error("Error while reading values from excel: " + fileNameAndPath, e);
                        return null;
                    }
                }

                return series;
            }
            catch (Exception e)
            {
                log.Error("Parse excel files has failed in " + fileNameAndPath + "\n\n Exception:\n" + e);
                return null;
            }
        }

        //PROFILES
        public IList<TimeSeriesImportedFromXLSView> LoadFromXLSProfileValues(string fileNameAndPath)
        {
            IList<TimeSeriesImportedFromXLSView> timeSeriesImportedFromXLSViewsList = new List<TimeSeriesImportedFromXLSView>();

            try
            {
                timeSeriesImportedFromXLSViewsList = ImportProfileValues(fileNameAndPath);
                closeExcel(fileNameAndPath);
            }
            catch (Exception )
            {
                timeSeriesImportedFromXLSViewsList = null;
            }

            return timeSeriesImportedFromXLSViewsList;
        }
        /// <summary>
        /// Same row walk as the time series import, but on the second sheet and with two numbers
        /// per row. Unlike that import, it does not log rows that fail to convert.
        /// </summary>
        private IList<TimeSeriesImportedFromXLSView> ImportProfileValues(string fileNameAndPath)
        {
            Common.Logging.ILog log = Common.Logging.LogManager.GetLogger(typeof(OpenXMLHandler));
            IList<TimeSeriesImportedFromXLSView> series = new List<TimeSeriesImportedFromXLSView>();
            try
            {
                oldCI = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

                using (var spreadSheetDocument = SpreadsheetDocument.Open(fileNameAndPath, false))
                {
                    // Index 1 is the second sheet of the workbook.
                    SheetData sheetData = SpreadsheetHandler.GetSheetData(spreadSheetDocument, 1);//Folha com os dados das estações

                    try
                    {
                        for (uint rowNumber = 8; ; rowNumber++)
                        {
                            DocumentFormat.OpenXml.Spreadsheet.Cell[] dataRowList = new DocumentFormat.OpenXml.Spreadsheet.Cell[8];
                            // Eight columns, A to H, are read: the six date parts and two values.
                            for (int i = 0; i < 8; i++)
                            {
                                dataRowList[i] = SpreadsheetHandler.GetCellInSheetData(sheetData, ((char)(65 + i)).ToString(), rowNumber);
                            }

                            var cellValues = dataRowList.Select(x => x == null || x.CellValue == null ? "" : x.CellValue.Text).ToArray();
                            if (cellValues[0] == "" || cellValues[0] == "NULL")
                                break;
                            try
                            {
                                // G and H become the two numbers of the row, after the timestamp
                                // from A–F. Any conversion error drops the row without a log
                                // entry.
                                TimeSeriesImportedFromXLSView timeSeriesImportedFromXLSView = new TimeSeriesImportedFromXLSView(
                                    new DateTime(
                                    Convert.ToInt32(cellValues[0]),
                                    Convert.ToInt32(cellValues[1]),
                                    Convert.ToInt32(cellValues[2]),
                                    Convert.ToInt32(cellValues[3]),
                                    Convert.ToInt32(cellValues[4]),
                                    Convert.ToInt32(cellValues[5])),
                                    Convert.ToDouble(cellValues[6]),
                                    Convert.ToDouble(cellValues[7]));

                                series.Add(timeSeriesImportedFromXLSView);
                            }
                            //Util when the Culture Info of the machine is not suitable for the excel format
                            catch (Exception)
                            {
                            }

                            //Remove not needed objects from memory
                            dataRowList = null;
                        }

                        Thread.CurrentThread.CurrentCulture = oldCI;
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    }
                    catch (Exception e)
                    {
                        log.Error("Error while reading values from excel: " + fileNameAndPath, e);
                        return null;
                    }
                }

                return series;
            }
            catch (Exception e)
            {
                log.Error("Parse excel files has failed in " + fileNameAndPath + "\n\n Exception:\n" + e);
                return null;
            }
        }

        //BOAT CRUISE 
        public IList<TimeSeriesImportedFromXLSView> LoadFromXLSBoatCruiseValues(string fileNameAndPath)
        {
            IList<TimeSeriesImportedFromXLSView> timeSeriesImportedFromXLSViewsList = new List<TimeSeriesImportedFromXLSView>();

            try
            {
                timeSeriesImportedFromXLSViewsList = ImportBoatCruiseValues(fileNameAndPath);
                closeExcel(fileNameAndPath);
            }
            catch (Exception )
            {
                timeSeriesImportedFromXLSViewsList = null;
            }

            return timeSeriesImportedFromXLSViewsList;
        }
        /// <summary>
        /// Reads the same second sheet as the profile import, but takes four numbers per row.
        /// </summary>
        private IList<TimeSeriesImportedFromXLSView> ImportBoatCruiseValues(string fileNameAndPath)
        {
            Common.Logging.ILog log = Common.Logging.LogManager.GetLogger(typeof(OpenXMLHandler));
            IList<TimeSeriesImportedFromXLSView> series = new List<TimeSeriesImportedFromXLSView>();
            try
            {
                oldCI = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

                using (var spreadSheetDocument = SpreadsheetDocument.Open(fileNameAndPath, false))
                {

                    SheetData sheetData = SpreadsheetHandler.GetSheetData(spreadSheetDocument, 1);//Folha com os dados das estações

                    try
                    {
                        for (uint rowNumber = 8; ; rowNumber++)
                        {
                            DocumentFormat.OpenXml.Spreadsheet.Cell[] dataRowList = new DocumentFormat.OpenXml.Spreadsheet.Cell[10];
                            // Ten columns, A to J, are read: the six date parts followed by four
                            // values.
                            for (int i = 0; i < 10; i++)
                            {
                                dataRowList[i] = SpreadsheetHandler.GetCellInSheetData(sheetData, ((char)(65 + i)).ToString(), rowNumber);
                            }

                            var cellValues = dataRowList.Select(x => x == null || x.CellValue == null ? "" : x.CellValue.Text).ToArray();
                            if (cellValues[0] == "" || cellValues[0] == "NULL")
                                break;
                            try
                            {
                                TimeSeriesImportedFromXLSView timeSeriesImportedFromXLSView = new TimeSeriesImportedFromXLSView(
                                    new DateTime(
                                    Convert.ToInt32(cellValues[0]),
                                    Convert.ToInt32(cellValues[1]),
                                    Convert.ToInt32(cellValues[2]),
                                    Convert.ToInt32(cellValues[3]),
                                    Convert.ToInt32(cellValues[4]),
                                    Convert.ToInt32(cellValues[5])),
                                    Convert.ToDouble(cellValues[6]),
                                    Convert.ToDouble(cellValues[7]),
                                    Convert.ToDouble(cellValues[8]),
                                    Convert.ToDouble(cellValues[9]));

                                series.Add(timeSeriesImportedFromXLSView);
                            }
                            //Util when the Culture Info of the machine is not suitable for the excel format
                            catch (Exception)
                            {
                            }

                            //Remove not needed objects from memory
                            dataRowList = null;
                        }

                        Thread.CurrentThread.CurrentCulture = oldCI;
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    }
                    catch (Exception e)
                    {
                        log.Error("Error while reading values from excel: " + fileNameAndPath, e);
                        return null;
                    }
                }

                return series;
            }
            catch (Exception e)
            {
                log.Error("Parse excel files has failed in " + fileNameAndPath + "\n\n Exception:\n" + e);
                return null;
            }
        }

        #region Common methods
        /// <summary>
        /// Assumes a one-row, 1-based two-dimensional array and walks columns 1 to Length of row 1.
        /// Null entries become "" and others are trimmed, so {" x ", null} gives {"x", ""}.
        /// </summary>
        private static string[] ConvertToStringArray(System.Array values)
        {
            // create a new string array
            string[] theArray = new string[values.Length];

            // loop through the 2-D System.Array and populate our 1-D string Array
            for (int i = 1; i <= values.Length; i++)
            {
                if (values.GetValue(1, i) == null)
                    theArray[i - 1] = "";
                else
                    theArray[i - 1] = values.GetValue(1, i).ToString().Trim();
            }
            return theArray;
        }

        /// <summary>
        /// There are no COM objects to release here. The method only collects garbage and restores
        /// oldCI, and any failure is logged instead of thrown.
        /// </summary>
        private void closeExcel(string filename)
        {
            try
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Thread.CurrentThread.CurrentCulture = oldCI;
            }
            catch (Exception e)
            {
                Common.Logging.ILog log = Common.Logging.LogManager.GetLogger(typeof(OpenXMLHandler));
                log.Error("Failing closing file: " + filename + "\n Exception: \n", e);
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on the one-letter type code. Every other string, and null,
        /// gives UNDEFINED.
        /// </summary>
        private TimeSeries.TimeSeriesTypes getTimeSeriesType(String xlsRead)
        {
            switch (xlsRead)
            {
                case "S":
                    return TimeSeries.TimeSeriesTypes.INSTANT;
                case "M":
                    return TimeSeries.TimeSeriesTypes.AVERAGE;
                case "F":
                    return TimeSeries.TimeSeriesTypes.FLOW;
                case "C":
                    return TimeSeries.TimeSeriesTypes.CUMULATIVE;
                default:
                    return TimeSeries.TimeSeriesTypes.UNDEFINED;
            }
        }

        private string removeWhiteSpace(string str)
        {
            try
            {
                // \s* matches every run of spaces, tabs and newlines, so " 1 2\n" becomes "12". A
                // null input makes Replace throw, and the catch hands the null back.
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"\s*");
                return regex.Replace(str, string.Empty);
            }
            catch (Exception)
            {
                return str;
            }
        }
        //Verifies if a time series for a defined parameter, monitoring station and dates already existis in the database
        public IList<TimeSeries> SimultaneosDatesForTimeSeries(IList<MonitoringStation> monitoringStationsXLS)
        {
            // Series with no values are skipped. Each remaining series costs its own database
            // session and a query on parameter, station, type, start and end. The series is
            // returned when any stored record matches.
            IList<TimeSeries> simultanousList = new List<TimeSeries>();
            foreach (MonitoringStation monitoringStation in monitoringStationsXLS)
                foreach (TimeSeries timeSeries in monitoringStation.TimeSeries)
                    if (timeSeries.Values.Count > 0)
                    {
                        using (ISessionScope sessionBD = BDManagerBaseClass.GetInstance().NewISessionScope())
                        {
                            SharedDAL dal = new SharedDAL(sessionBD);
                            if (dal.TimeSeries.GetByParameterMonitoringStationAndDate(timeSeries.Parameter, monitoringStation, timeSeries.TimeSeriesType, (DateTime)timeSeries.StartInstant, (DateTime)timeSeries.EndInstant).Count > 0)
                                simultanousList.Add(timeSeries);
                        }
                    }

            return simultanousList;
        }
        //Verifies if a movingtimeseries for a defined parameter, monitoring station and dates already exists in the database
        public IList<MovingTimeSeries> SimultaneosDatesForMovingTimeSeries(MonitoringStation monitoringStation, string stationName)
        {
            // Only the first moving series is checked, and only by parameter, stored station
            // (looked up by name and type) and start instant. The list holds at most one item.
            IList<MovingTimeSeries> simultanousList = new List<MovingTimeSeries>();
            MovingTimeSeries mts = monitoringStation.MovingTimeSeries[0];
            using (ISessionScope sessionBD = BDManagerBaseClass.GetInstance().NewISessionScope())
            {
                SharedDAL dal = new SharedDAL(sessionBD);
                if (dal.MovingTimeSeries.GetByParameterMonitoringStationAndDate(mts.Parameter, dal.MonitoringStation.GetByNameAndType(monitoringStation.Name, monitoringStation.StationType), (DateTime)mts.StartInstant).Count > 0)
                    simultanousList.Add(mts);
            }

            return simultanousList;
        }
        #endregion Common methods
    }
}
