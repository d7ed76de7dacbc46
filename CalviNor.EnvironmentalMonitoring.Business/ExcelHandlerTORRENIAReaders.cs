using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using CalviNor.EnvironmentalMonitoring.Business.Views;
using CalviNor.EnvironmentalMonitoring.Domain;

namespace CalviNor.EnvironmentalMonitoring.Business
{
    /// <summary>
    /// The readers of the laboratory sheets. Each opens the first sheet of the workbook in Excel
    /// (closed by closeExcel) and reads the rows from initialRow on; rows whose date cell holds no
    /// date are skipped. A value cell holds a number or a text such as "&lt; 0.5 LQ", "&lt;0.2 LD" or
    /// "&gt; 3", kept with the limit markers of TimeSeriesValuesParseFromExcelView; empty cells give no value.
    /// </summary>
    public partial class ExcelHandlerTORRENIA
    {
        /// <summary>
        /// Old matrix layout: one sample per row, the station name in column 1, the date and time in
        /// column 2, the series type code (S, M, F or C) in column 3 and the parameters in the columns
        /// of ParameterColumnMatrix. A sheet wider than the last of those columns is in the new layout:
        /// null is returned.
        /// </summary>
        private IList<TimeSeriesValuesParseFromExcelView> readXLSFromMatrixFile(string fileNameAndPath, FieldCampaign fc)
        {
            object[,] cells = readSheet(fileNameAndPath);
            return cells.GetLength(1) > ParameterColumnMatrix.Values.Max() ? null : readMatrix(cells, fc, ParameterColumnMatrix);
        }

        /// <summary>New matrix layout: as the old one, with the parameters in the columns of ParameterColumnMatrixNewFormat.</summary>
        private IList<TimeSeriesValuesParseFromExcelView> readXLSFromMatrixFileNewFormat(string fileNameAndPath, FieldCampaign fc)
        {
            return readMatrix(readSheet(fileNameAndPath), fc, ParameterColumnMatrixNewFormat);
        }

        /// <summary>
        /// Old profile layout: one depth per row, the date and time in column 1, the depth in column 8
        /// and the parameters in the columns of ParameterColumnProfile. A sheet wider than the last of
        /// those columns is in the new layout: null is returned.
        /// </summary>
        private IList<MovingTimeSeriesValuesParseFromExcelView> readXLSFromProfileFile(string fileNameAndPath, string monitoringStationName, FieldCampaign fc)
        {
            object[,] cells = readSheet(fileNameAndPath);
            return cells.GetLength(1) > ParameterColumnProfile.Values.Max() ? null : readProfile(cells, monitoringStationName, fc, ParameterColumnProfile, 0, 8);
        }

        /// <summary>New profile layout: the date in column 1, the time in column 2, the depth in column 4 and the parameters in the columns of ParameterColumnProfileNewFormat.</summary>
        private IList<MovingTimeSeriesValuesParseFromExcelView> readXLSFromProfileFileNewFormat(string fileNameAndPath, string monitoringStationName, FieldCampaign fc)
        {
            return readProfile(readSheet(fileNameAndPath), monitoringStationName, fc, ParameterColumnProfileNewFormat, 2, 4);
        }

        /// <summary>One value per row: the station name in column 1, the date and time in column 2, the series type code in column 3, the parameter name in column 4 and the value in column 5.</summary>
        private IList<TimeSeriesValuesParseFromExcelView> readXLSFromChemistryFile(string fileNameAndPath, FieldCampaign fc)
        {
            object[,] cells = readSheet(fileNameAndPath);
            var list = new List<TimeSeriesValuesParseFromExcelView>();
            double value;
            for (int row = initialRow; row <= cells.GetLength(0); row++)
            {
                DateTime? date = readDate(cells, row, 2, 0);
                if (date == null || cells.GetLength(1) < 5 || cells[row, 4] == null || !readValue(cells[row, 5], out value))
                    continue;
                Parameter parameter = ParameterManager.Instance.GetByName(cells[row, 4].ToString().Trim());
                list.Add(new TimeSeriesValuesParseFromExcelView(fc, parameter.DisplayName, Convert.ToString(cells[row, 1]).Trim(),
                    getTimeSeriesType(removeWhiteSpace(Convert.ToString(cells[row, 3]))).ToString(), date.Value, value, parameter.NumericDisplayFormat));
            }
            return list;
        }

        private IList<TimeSeriesValuesParseFromExcelView> readMatrix(object[,] cells, FieldCampaign fc, Dictionary<Parameter, int> columns)
        {
            var list = new List<TimeSeriesValuesParseFromExcelView>();
            double value;
            for (int row = initialRow; row <= cells.GetLength(0); row++)
            {
                DateTime? date = readDate(cells, row, 2, 0);
                if (date == null)
                    continue;
                string type = getTimeSeriesType(removeWhiteSpace(Convert.ToString(cells[row, 3]))).ToString();
                foreach (var column in columns.Where(c => c.Value <= cells.GetLength(1)))
                    if (readValue(cells[row, column.Value], out value))
                        list.Add(new TimeSeriesValuesParseFromExcelView(fc, column.Key.DisplayName, Convert.ToString(cells[row, 1]).Trim(), type, date.Value, value, column.Key.NumericDisplayFormat));
            }
            return list;
        }

        private IList<MovingTimeSeriesValuesParseFromExcelView> readProfile(object[,] cells, string monitoringStationName, FieldCampaign fc, Dictionary<Parameter, int> columns, int timeColumn, int depthColumn)
        {
            var list = new List<MovingTimeSeriesValuesParseFromExcelView>();
            double value, depth;
            for (int row = initialRow; row <= cells.GetLength(0); row++)
            {
                DateTime? date = readDate(cells, row, 1, timeColumn);
                if (date == null || depthColumn > cells.GetLength(1) || !readValue(cells[row, depthColumn], out depth))
                    continue;
                foreach (var column in columns.Where(c => c.Value <= cells.GetLength(1)))
                    if (readValue(cells[row, column.Value], out value))
                        list.Add(new MovingTimeSeriesValuesParseFromExcelView(fc, column.Key.DisplayName, monitoringStationName, date.Value, value, depth, column.Key.NumericDisplayFormat));
            }
            return list;
        }

        /// <summary>Opens the first sheet and gives its cells from A1 (1-based rows and columns).</summary>
        private object[,] readSheet(string fileNameAndPath)
        {
            oldCI = Thread.CurrentThread.CurrentCulture;
            ExcelApp = new Microsoft.Office.Interop.Excel.Application();
            Workbook = ExcelApp.Workbooks.Open(fileNameAndPath);
            WorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)Workbook.Worksheets[1];
            return (object[,])WorkSheet.UsedRange.Value2;
        }

        /// <summary>The date in the column plus the time of day in timeColumn (none when 0); null when the cell holds no date.</summary>
        private static DateTime? readDate(object[,] cells, int row, int column, int timeColumn)
        {
            if (column > cells.GetLength(1) || !(cells[row, column] is double))
                return null;
            double time = timeColumn > 0 && timeColumn <= cells.GetLength(1) && cells[row, timeColumn] is double ? (double)cells[row, timeColumn] % 1 : 0;
            return DateTime.FromOADate((double)cells[row, column] + time);
        }

        private static bool readValue(object cell, out double value)
        {
            value = cell is double ? (double)cell : 0;
            string text = Convert.ToString(cell, CultureInfo.InvariantCulture).Trim().ToUpper();
            Match number = Regex.Match(text, @"[-+]?\d+([.,]\d+)?([E][-+]?\d+)?");
            if (cell is double || !number.Success)
                return cell is double;
            value = double.Parse(number.Value.Replace(',', '.'), CultureInfo.InvariantCulture);
            if (text.StartsWith(">"))
                value *= -1e150;
            else if (text.Contains("LD") || text.Contains("L.D"))
                value *= -1e100;
            else if (text.StartsWith("<") || text.Contains("LQ") || text.Contains("L.Q"))
                value *= -1e50;
            return true;
        }
    }
}
