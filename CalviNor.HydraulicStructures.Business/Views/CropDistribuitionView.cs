/*
 * Represents one row of crop area distribution, by block, sub-block, culture group, culture and
 * irrigation method, and writes a list of them into an xlsx report. WriteViewToFile copies the
 * template over the given file, clears template rows, then writes the items one row each in list
 * order, with no grouping or unit conversion. Each of columns A to F takes its style from the
 * header cell above it. WriteViewToScreen has an empty body.
 */
using System;
using System.Collections.Generic;
using CalviNor.HydraulicStructures.Domain.Infrastructure;
using System.IO;
using CalviNor.Utils.OfficeXML;

namespace CalviNor.HydraulicStructures.Business.Views
{
    public class CropDistribuitionView
    {
        public string Block { get; set; }
        public string SubBlock { get; set; }
        public string CultureGroup { get; set; }
        public string Culture { get; set; }
        public string IrrigationMethod { get; set; }
        public double Area { get; set; }

        public CropDistribuitionView()
        { }

        public CropDistribuitionView(string blockName, string subBlockName, string cultureGroup, string culture, string irrigationMethod, double area)
            : this()
        {
            this.Block = blockName ;
            this.SubBlock = subBlockName ;
            this.CultureGroup = cultureGroup;
            this.Culture = culture;
            this.IrrigationMethod = irrigationMethod;
            this.Area = area;
        }

        /// <summary>
        /// The template folder is taken from the directory of the first command-line argument,
        /// unlike ConsumerVolumeView, which uses the application domain's base directory. The
        /// target file is overwritten with a fresh copy of the template.
        /// </summary>
        public static void WriteViewToFile(string fileName, IList<CropDistribuitionView> cropDistribuitionViews)
        {
            //Actual Path
            string actualPath = Path.GetDirectoryName(System.Environment.GetCommandLineArgs()[0]);
            //Original File
            string sourceFile = Path.Combine(actualPath, "ReportTemplates\\CropDistribution-Template.xlsx");
            //Destination File
            string destinationFile = fileName;

            // The template is found in ReportTemplates under the folder of the program path
            // given on the command line. An existing output file is replaced.
            File.Copy(sourceFile, destinationFile, overwrite: true);

            // The copied workbook is opened for editing, and the using block disposes it on exit.
            using (DocumentFormat.OpenXml.Packaging.SpreadsheetDocument spreadSheet = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(destinationFile, true))
            {
                // Writing starts at row 2, below the header row whose cell styles are reused.
                uint dischargeViewRow = 2;
                var sheetData = CalviNor.Utils.OfficeXML.SpreadsheetHandler.GetSheetDataWithName(spreadSheet, "DadosBase");

                // If DadosBase is absent, no rows are cleared or written, yet the document is
                // still saved and the message printed. Otherwise, rows 2 through 70 are removed
                // before writing.
                if (sheetData != null)
                {
                    //REMOVE VALUES
                    for (uint rowIndexRemove = 2; rowIndexRemove <= 70; rowIndexRemove++)
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.RemoveRowInSheetData(sheetData, rowIndexRemove);

                    //GET PROPERTY STYLES 
                    DocumentFormat.OpenXml.Spreadsheet.Cell[] propertiesHeaderCells = new DocumentFormat.OpenXml.Spreadsheet.Cell[]{ 
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.GetCellInSheetData(sheetData, "A", 1),
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.GetCellInSheetData(sheetData, "B", 1),
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.GetCellInSheetData(sheetData, "C", 1),
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.GetCellInSheetData(sheetData, "D", 1),
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.GetCellInSheetData(sheetData, "E", 1),
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.GetCellInSheetData(sheetData, "F", 1),
                    };


                    // Every item becomes its own row, even duplicates. Area is written exactly as
                    // given.
                    foreach (var ccell in cropDistribuitionViews)
                    {
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.SetCellValue(spreadSheet, sheetData, "A", dischargeViewRow, ccell.Block, propertiesHeaderCells[0].StyleIndex);
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.SetCellValue(spreadSheet, sheetData, "B", dischargeViewRow, ccell.SubBlock, propertiesHeaderCells[1].StyleIndex);
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.SetCellValue(spreadSheet, sheetData, "C", dischargeViewRow, ccell.CultureGroup, propertiesHeaderCells[2].StyleIndex);
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.SetCellValue(spreadSheet, sheetData, "D", dischargeViewRow, ccell.Culture, propertiesHeaderCells[3].StyleIndex);
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.SetCellValue(spreadSheet, sheetData, "E", dischargeViewRow, ccell.IrrigationMethod, propertiesHeaderCells[4].StyleIndex);
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.SetCellValue(spreadSheet, sheetData, "F", dischargeViewRow, ccell.Area, propertiesHeaderCells[5].StyleIndex);
                        dischargeViewRow++;
                    }
                }
                // The save happens inside the using block, so the changes are written before the
                // package is disposed.
                CalviNor.Utils.OfficeXML.SpreadsheetHandler.SaveDocument(spreadSheet);
                Console.WriteLine("Crop Distribution View written!");
            }
        }

        /// <summary>
        /// Does nothing for any input, including null.
        /// </summary>
        public static void WriteViewToScreen(IList<CropDistribuitionView> cropDistribuitionViews)
        { }
    }
}
