/*
 * Wraps spreadsheet imports of time series, profile and boat-cruise values through Excel
 * automation, plus checks for duplicates of imported series already in the database. Each public
 * Load method runs its matching import and then closeExcel. closeExcel releases the worksheet,
 * workbook and Excel application COM objects and puts back the thread culture saved in oldCI. The
 * import methods and closeExcel share the ExcelApp, Workbook, WorkSheet and oldCI fields, so two
 * loads must not run at once on the same instance. The duplicate checks open one database session
 * per query and return the series that match existing records.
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
    public partial class ExcelHandler
    {
        private const int initialRow = 6;

        /// <summary>
        /// Excel application instance. closeExcel quits it after releasing the workbook and
        /// worksheet, then sets the field to null.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application ExcelApp;
        /// <summary>
        /// Thread culture saved before an import so that closeExcel can restore it as its last
        /// step.
        /// </summary>
        private CultureInfo oldCI;

        private Microsoft.Office.Interop.Excel.Workbook Workbook;
        private Microsoft.Office.Interop.Excel.Worksheet WorkSheet;

        public ExcelHandler()
        {

        }

        /// <summary>
        /// Returns the parsed list, or null when the import or the close throws. If the import
        /// throws, closeExcel is never reached and the COM objects stay referenced.
        /// </summary>
        public IList<TimeSeriesImportedFromXLSView> LoadFromXLSTimeSeriesValues(string fileNameAndPath)
        {
            Common.Logging.ILog log = Common.Logging.LogManager.GetLogger(typeof(ExcelHandler));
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

        //PROFILES
        public IList<TimeSeriesImportedFromXLSView> LoadFromXLSProfileValues(string fileNameAndPath)
        {
            IList<TimeSeriesImportedFromXLSView> timeSeriesImportedFromXLSViewsList = new List<TimeSeriesImportedFromXLSView>();

            try
            {
                // Same pattern as the time series load: null on any exception, and no close when
                // the import itself throws.
                timeSeriesImportedFromXLSViewsList = ImportProfileValues(fileNameAndPath);
                closeExcel(fileNameAndPath);
            }
            catch (Exception )
            {
                timeSeriesImportedFromXLSViewsList = null;
            }

            return timeSeriesImportedFromXLSViewsList;
        }

        //BOAT CRUISE 
        public IList<TimeSeriesImportedFromXLSView> LoadFromXLSBoatCruiseValues(string fileNameAndPath)
        {
            IList<TimeSeriesImportedFromXLSView> timeSeriesImportedFromXLSViewsList = new List<TimeSeriesImportedFromXLSView>();

            try
            {
                // Same pattern again, for boat-cruise sheets.
                timeSeriesImportedFromXLSViewsList = ImportBoatCruiseValues(fileNameAndPath);
                closeExcel(fileNameAndPath);
            }
            catch (Exception )
            {
                timeSeriesImportedFromXLSViewsList = null;
            }

            return timeSeriesImportedFromXLSViewsList;
        }
        #region Common methods
        /// <summary>
        /// Expects a one-row, 1-based two-dimensional array, such as an Excel range value, and
        /// reads row 1 from column 1 to Length. For example, a 1×3 array holding " a ", null and 5
        /// becomes "a", "" and "5". An array with more than one row has Length larger than its
        /// column count, so GetValue would run past the last column.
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
        /// Releases the COM objects in the order worksheet, workbook, application, calling Quit
        /// before the application is released so that the Excel process can exit. ReleaseComObject
        /// throws on null, so the import must have set all three fields. Any exception is logged,
        /// and every later step is skipped, including the culture restore.
        /// </summary>
        private void closeExcel(string filename)
        {
            try
            {
                //release com objects to fully kill excel process from running in the background
                Marshal.ReleaseComObject(WorkSheet);
                WorkSheet = null;
                Marshal.ReleaseComObject(Workbook);
                Workbook = null;

                ExcelApp.Quit();
                Marshal.ReleaseComObject(ExcelApp);
                ExcelApp = null;

                //handle some garbage collection
                GC.Collect();
                // Collecting and then waiting for finalizers lets any leftover COM wrappers drop
                // their references before the method returns.
                GC.WaitForPendingFinalizers();
                Thread.CurrentThread.CurrentCulture = oldCI;
            }
            catch (Exception e)
            {
                Common.Logging.ILog log = Common.Logging.LogManager.GetLogger(typeof(ExcelHandler));
                log.Error("Failing closing file: " + filename + "\n Exception: \n", e);
            }
        }

        /// <summary>
        /// Maps the one-letter type code read from a sheet. The match is exact and case-sensitive,
        /// so "s", "SS" or null all fall to UNDEFINED.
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
                // The pattern matches runs of any whitespace, including tabs and newlines, so "a
                // b\tc" becomes "abc". A null input makes Replace throw, and the catch then
                // returns the same null.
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
            // Only series that hold at least one value are checked. Each check queries by
            // parameter, station, series type and the start and end instants, and a series is
            // added when at least one stored match exists. StartInstant and EndInstant are cast to
            // DateTime, so both must be set on every non-empty series.
            IList<TimeSeries> simultanousList = new List<TimeSeries>();
            foreach (MonitoringStation monitoringStation in monitoringStationsXLS)
                foreach (TimeSeries timeSeries in monitoringStation.TimeSeries)
                    if (timeSeries.Values.Count > 0)
                    {
                        // A fresh session is opened and disposed for each series, so N non-empty
                        // series cost N separate sessions.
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
            IList<MovingTimeSeries> simultanousList = new List<MovingTimeSeries>();
            // Only the first moving series of the station is checked, so the station needs at
            // least one. The result therefore holds zero or one item.
            MovingTimeSeries mts = monitoringStation.MovingTimeSeries[0];
            using (ISessionScope sessionBD = BDManagerBaseClass.GetInstance().NewISessionScope())
            {
                SharedDAL dal = new SharedDAL(sessionBD);
                // The station is looked up in the database by name and type rather than taken from
                // the passed object. Only the start instant takes part in the match.
                if (dal.MovingTimeSeries.GetByParameterMonitoringStationAndDate(mts.Parameter, dal.MonitoringStation.GetByNameAndType(monitoringStation.Name, monitoringStation.StationType), (DateTime)mts.StartInstant).Count > 0)
                    simultanousList.Add(mts);
            }

            return simultanousList;
        }
        #endregion Common methods
    }
}
