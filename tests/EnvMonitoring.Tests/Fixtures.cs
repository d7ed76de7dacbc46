/*
 * Supplies the shared database for the "Database" collection and a helper that writes test
 * workbooks. xUnit creates one DatabaseFixture for the collection: it creates the database before
 * the collection's first test and drops it after the last. Workbook writes each sheet's cells
 * through the project's spreadsheet writer into a new temporary .xlsx. Row and Column turn plain
 * value lists into the (column, row, value) cells that Write takes.
 */
using System;
using System.IO;
using CalviNor.BDManager;
using CalviNor.Utils.OfficeXML;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Tests.Common;
using Xunit;

namespace EnvMonitoring.Tests
{
    public sealed class DatabaseFixture : IDisposable
    {
        public DatabaseFixture() { TestDatabase.Create("envmonitoring_tests"); }

        /// <summary>
        /// Drops the database named by the connection string in effect at disposal.
        /// </summary>
        public void Dispose() { TestDatabase.Drop(BDManagerBaseClassNH.ConnectionString); }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }

    public static class Workbook
    {
        /// <summary>Writes an .xlsx with the project's spreadsheet writer: per sheet, the cells as (column, row, value).</summary>
        public static string Write(params (string Column, uint Row, object Value)[][] sheets)
        {
            // A GUID file name keeps repeated calls from overwriting each other; the file is not
            // deleted here.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            using (var document = SpreadsheetDocument.Create(path, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                // The workbook starts with an empty Sheets element so each pass of the loop can
                // append its own sheet.
                document.AddWorkbookPart().Workbook = new DocumentFormat.OpenXml.Spreadsheet.Workbook(new Sheets());
                for (int i = 0; i < sheets.Length; i++)
                {
                    var part = document.WorkbookPart.AddNewPart<WorksheetPart>();
                    part.Worksheet = new Worksheet(new SheetData());
                    // SheetId starts at 1 and names run Sheet1, Sheet2 and so on in argument
                    // order, so sheets[0] becomes the first sheet.
                    document.WorkbookPart.Workbook.Sheets.AppendChild(new Sheet { Id = document.WorkbookPart.GetIdOfPart(part), SheetId = (uint)i + 1, Name = "Sheet" + (i + 1) });
                    foreach (var cell in sheets[i])
                        SpreadsheetHandler.SetCellValue(document, part.Worksheet.GetFirstChild<SheetData>(), cell.Column, cell.Row, cell.Value, null);
                }
                // Saves through the project's writer before the using block disposes the document.
                SpreadsheetHandler.SaveDocument(document);
            }
            return path;
        }

        /// <summary>The cells of one row from column A on (null leaves a cell empty).</summary>
        public static (string, uint, object)[] Row(uint row, params object[] values)
        {
            var cells = new System.Collections.Generic.List<(string, uint, object)>();
            for (int i = 0; i < values.Length; i++)
                if (values[i] != null)
                    cells.Add((Column(i + 1), row, values[i]));
            return cells.ToArray();
        }

        public static string Column(int number)
        {
            // Converts a 1-based number to a column name by recursion on the leading letters: 26
            // gives Z, 34 gives Column(1) + 'H' = AH, and 140 gives Column(5) + 'J' = EJ.
            return number <= 26 ? ((char)('A' + number - 1)).ToString() : Column((number - 1) / 26) + (char)('A' + (number - 1) % 26);
        }
    }
}
