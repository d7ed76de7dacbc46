/*
 * Exercises the spreadsheet, model-file and path helpers and the property grid converters. The
 * first test builds a minimal workbook by hand with the Open XML SDK, fills it through
 * SpreadsheetHandler and reopens it to check cell order, styles and the shared string table. The
 * second runs model file lookups inside a temporary working directory. The last two check relative
 * path building and how list items show in a property grid.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using CalviNor.Generic;
using CalviNor.Utils;
using CalviNor.Utils.OfficeXML;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Xunit;

namespace Utils.Tests
{
    public class FileAndSheetTests
    {
        [Fact]
        public void TemplateSheetIsFilledWithStyledNumbersDatesAndText()
        {
            string file = Path.GetTempFileName() + ".xlsx";
            using (var document = SpreadsheetDocument.Create(file, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                WorksheetPart sheetPart = document.AddWorkbookPart().AddNewPart<WorksheetPart>();
                // Row 1 holds a cell with style 3 to copy from, and row 5 exists only to be
                // removed.
                sheetPart.Worksheet = new Worksheet(new SheetData(
                    new Row(new Cell { CellReference = "A1", StyleIndex = 3 }) { RowIndex = 1 },
                    new Row(new Cell { CellReference = "A5" }) { RowIndex = 5 }));
                document.WorkbookPart.Workbook = new Workbook(new Sheets(new Sheet { Name = "DadosBase", SheetId = 1, Id = document.WorkbookPart.GetIdOfPart(sheetPart) }));

                SheetData data = SpreadsheetHandler.GetSheetDataWithName(document, "DadosBase");
                // Looking up a sheet name that the workbook lacks returns null rather than
                // throwing.
                Assert.Null(SpreadsheetHandler.GetSheetDataWithName(document, "Other"));
                SpreadsheetHandler.RemoveRowInSheetData(data, 5);
                var style = SpreadsheetHandler.GetCellInSheetData(data, "A", 1).StyleIndex;
                // The row 2 cells are written in the order C, A, B, yet the reopened row lists
                // them as A2, B2, C2, so SetCellValue keeps cells in column order. Each cell also
                // takes the style copied from A1, which the check on A2 confirms as 3.
                SpreadsheetHandler.SetCellValue(document, data, "C", 2, 2.5, style);
                // Text goes into the shared string table rather than into the cell, where it is
                // checked as the first entry.
                SpreadsheetHandler.SetCellValue(document, data, "A", 2, "Barragem", style);
                // The date is stored as a serial number, read back as 2.
                SpreadsheetHandler.SetCellValue(document, data, "B", 2, new DateTime(1900, 1, 1), style);
                SpreadsheetHandler.SaveDocument(document);
            }

            using (var document = SpreadsheetDocument.Open(file, false))
            {
                SheetData data = SpreadsheetHandler.GetSheetData(document, 0);
                // Row 2 is now the last row because row 5 was removed.
                Assert.Equal(new[] { "A2", "B2", "C2" }, data.Elements<Row>().Last().Elements<Cell>().Select(c => c.CellReference.Value));
                Assert.Null(SpreadsheetHandler.GetCellInSheetData(data, "A", 5));
                Assert.Equal("2.5", SpreadsheetHandler.GetCellInSheetData(data, "C", 2).CellValue.Text);
                Assert.Equal("2", SpreadsheetHandler.GetCellInSheetData(data, "B", 2).CellValue.Text);
                Assert.Equal(3u, SpreadsheetHandler.GetCellInSheetData(data, "A", 2).StyleIndex.Value);
                Assert.Equal("Barragem", document.WorkbookPart.SharedStringTablePart.SharedStringTable.ElementAt(0).InnerText);
            }
            File.Delete(file);
        }

        [Fact]
        public void ModelRunReadsItsFileListAndOnlyTerminateErrorsStopIt()
        {
            string folder = FileHandler.GetTempDirectory(), previous = Environment.CurrentDirectory;
            try
            {
                // The file list is written after the working directory moves into the temp folder.
                // The previous directory is restored before the folder is deleted.
                Environment.CurrentDirectory = folder;
                File.WriteAllLines(ModelUtils.FileList, new[] { "RESERVOIR_DAT : res.dat", "ROOT_SRT : out/" });
                Assert.Equal("res.dat", ModelUtils.ReadFileName("RESERVOIR_DAT", true));
                // With false, a keyword absent from the list yields null.
                Assert.Null(ModelUtils.ReadFileName("CHANNEL_DAT", false));
                // Time series names are prefixed with the ROOT_SRT value, giving out/a.srr.
                Assert.Equal("out/a.srr", ModelUtils.GetTimeSeriesFileName("a.srr"));

                // A Critical error does not throw, while Terminate raises ModelException.
                ModelUtils.LogMissingKeyword("START", "model.dat", ModelUtils.ErrorTypes.Critical);
                Assert.Throws<ModelException>(() => ModelUtils.LogMissingKeyword("NAME", "model.dat", ModelUtils.ErrorTypes.Terminate));
            }
            finally
            {
                Environment.CurrentDirectory = previous;
                FileHandler.DeleteDirectory(folder);
            }
            Assert.False(Directory.Exists(folder));
        }

        [Fact]
        public void RelativePathIsTakenFromTheSecondFolder()
        {
            string root = Path.GetTempPath();
            // The first path is given relative to the second: a subfolder gives its own name, a
            // sibling gives a path through "..", and the space in the name is kept.
            Assert.Equal("sim1", FileHandler.GetRelativePathAtoB(Path.Combine(root, "p", "data", "sim1"), Path.Combine(root, "p", "data")));
            Assert.Equal(Path.Combine("..", "dtm", "sim 2"), FileHandler.GetRelativePathAtoB(Path.Combine(root, "p", "dtm", "sim 2"), Path.Combine(root, "p", "data")));
        }

        /// <summary>
        /// Minimal IDisplay item; its Text is what the converters show.
        /// </summary>
        private class Reservoir : IDisplay
        {
            public string Text { get { return "Alqueva"; } }
        }

        [Fact]
        public void PropertyGridConvertersShowTheDisplayTextAndOneNodePerItem()
        {
            var list = new BindingList<Reservoir> { new Reservoir(), new Reservoir() };
            var converter = new ListConverter<Reservoir>();
            // GetProperties yields one descriptor per list item, each named with the item's
            // display text.
            PropertyDescriptorCollection items = converter.GetProperties(null, list, null);

            Assert.Equal(2, items.Count);
            Assert.Equal("Alqueva", items[1].DisplayName);
            // Reading a descriptor's value from the list and converting it to a string also gives
            // the display text.
            Assert.Equal("Alqueva", new ListExpandableConverter().ConvertToString(items[1].GetValue(list)));
        }
    }
}
