using System;
using System.Globalization;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace CalviNor.Utils.OfficeXML
{
    /// <summary>Reads and fills the sheets of Excel workbooks (report templates, imported data).</summary>
    public static class SpreadsheetHandler
    {
        /// <summary>The data of the sheet with this name, null when the workbook has none.</summary>
        public static SheetData GetSheetDataWithName(this SpreadsheetDocument document, string sheetName)
        {
            Sheet sheet = document.WorkbookPart.Workbook.Descendants<Sheet>().FirstOrDefault(s => s.Name != null && s.Name.Value == sheetName);
            return sheet == null ? null : SheetDataOf(document, sheet);
        }

        /// <summary>The data of the sheet at this position (0 for the first) in the workbook.</summary>
        public static SheetData GetSheetData(SpreadsheetDocument document, int sheetIndex)
        {
            return SheetDataOf(document, document.WorkbookPart.Workbook.Descendants<Sheet>().ElementAt(sheetIndex));
        }

        /// <summary>The cell at the column ("A") and row (1 for the first), null when the sheet has none there.</summary>
        public static Cell GetCellInSheetData(this SheetData sheetData, string column, uint row)
        {
            Row sheetRow = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex != null && r.RowIndex.Value == row);
            return sheetRow == null ? null : sheetRow.Elements<Cell>().FirstOrDefault(c => c.CellReference != null && c.CellReference.Value == column + row);
        }

        /// <summary>Removes the row (1 for the first) if the sheet has it.</summary>
        public static void RemoveRowInSheetData(this SheetData sheetData, uint row)
        {
            Row sheetRow = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex != null && r.RowIndex.Value == row);
            if (sheetRow != null) sheetRow.Remove();
        }

        /// <summary>
        /// Writes the value in the cell, creating the row and cell in order when missing, with the given
        /// style. Numbers are stored as numbers, dates as Excel serial dates, anything else as shared text.
        /// </summary>
        public static void SetCellValue(this SpreadsheetDocument document, SheetData sheetData, string column, uint row, object value, UInt32Value styleIndex)
        {
            Row sheetRow = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex != null && r.RowIndex.Value == row);
            if (sheetRow == null)
            {
                sheetRow = new Row { RowIndex = row };
                sheetData.InsertBefore(sheetRow, sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex != null && r.RowIndex.Value > row));
            }

            string reference = column + row;
            Cell cell = sheetRow.Elements<Cell>().FirstOrDefault(c => c.CellReference != null && c.CellReference.Value == reference);
            if (cell == null)
            {
                cell = new Cell { CellReference = reference };
                sheetRow.InsertBefore(cell, sheetRow.Elements<Cell>().FirstOrDefault(c => c.CellReference != null && ColumnOrder(c.CellReference.Value) > ColumnOrder(reference)));
            }

            if (value is DateTime)
            {
                cell.CellValue = new CellValue(((DateTime)value).ToOADate().ToString(CultureInfo.InvariantCulture));
                cell.DataType = null;
            }
            else if (value is IConvertible && !(value is string) && !(value is bool) && !(value is char))
            {
                cell.CellValue = new CellValue(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
                cell.DataType = null;
            }
            else
            {
                cell.CellValue = new CellValue(SharedStringIndex(document, Convert.ToString(value)).ToString(CultureInfo.InvariantCulture));
                cell.DataType = CellValues.SharedString;
            }
            cell.StyleIndex = styleIndex;
        }

        /// <summary>Saves the worksheets and the workbook.</summary>
        public static void SaveDocument(this SpreadsheetDocument document)
        {
            foreach (WorksheetPart part in document.WorkbookPart.WorksheetParts) part.Worksheet.Save();
            if (document.WorkbookPart.SharedStringTablePart != null) document.WorkbookPart.SharedStringTablePart.SharedStringTable.Save();
            document.WorkbookPart.Workbook.Save();
        }

        private static SheetData SheetDataOf(SpreadsheetDocument document, Sheet sheet)
        {
            var part = (WorksheetPart)document.WorkbookPart.GetPartById(sheet.Id);
            return part.Worksheet.GetFirstChild<SheetData>();
        }

        private static int ColumnOrder(string cellReference)
        {
            return cellReference.TakeWhile(char.IsLetter).Aggregate(0, (n, c) => n * 26 + char.ToUpperInvariant(c) - 'A' + 1);
        }

        private static int SharedStringIndex(SpreadsheetDocument document, string text)
        {
            SharedStringTablePart part = document.WorkbookPart.SharedStringTablePart ?? document.WorkbookPart.AddNewPart<SharedStringTablePart>();
            if (part.SharedStringTable == null) part.SharedStringTable = new SharedStringTable();

            int index = 0;
            foreach (SharedStringItem item in part.SharedStringTable.Elements<SharedStringItem>())
            {
                if (item.InnerText == text) return index;
                index++;
            }
            part.SharedStringTable.AppendChild(new SharedStringItem(new Text(text)));
            return index;
        }
    }
}
