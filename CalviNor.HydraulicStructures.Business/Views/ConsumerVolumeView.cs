/*
 * Represents one volume delivered to a water consumer at an instant, and turns a list of them into
 * either an Excel report or a console summary. WriteViewToFile groups entries by consumer name,
 * type and instant, copies an xlsx template over the target file, clears its data rows and writes
 * one styled row per group. WriteViewToScreen groups by name and type only and prints the totals.
 * Both methods divide the summed volume by 1000 before output, and the screen label calls the
 * result dam3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalviNor.HydraulicStructures.Domain.Infrastructure;
using System.IO;

using CalviNor.Utils.OfficeXML;
using CalviNor.HydraulicStructures.Domain.Secondary;

namespace CalviNor.HydraulicStructures.Business.Views
{
    public class ConsumerVolumeView
    {
        public string ConsumerName { get; set; }
        public string ConsumerType { get; set; }
        public double DeliveredVolume { get; set; }
        public DateTime Instant { get; set; }


        public ConsumerVolumeView()
        { }

        public ConsumerVolumeView(string consumerName, string consumerType, double volume, DateTime instant)
            : this()
        {
            this.ConsumerName = consumerName;
            this.ConsumerType = consumerType;
            this.DeliveredVolume = volume;
            this.Instant = instant;
        }

        /// <summary>
        /// fileName is the output path, and any file already there is replaced. Rows go into the
        /// sheet named DadosBase, starting below its header row.
        /// </summary>
        public static void WriteViewToFile(string fileName, IList<ConsumerVolumeView> consumerViews)
        {
            // The anonymous-type key compares name, type and Instant by value, so only entries
            // matching all three are merged. For example, 1500 and 500 at the same instant with
            // the same consumer give DeliveredVolume 2. Month truncates Instant to midnight on day
            // 1 of the same month and year. The query is deferred and only runs when the foreach
            // below enumerates it.
            var volumeView = consumerViews
                .GroupBy(consumerView => new 
                { 
                    ConsumerName = consumerView.ConsumerName
                    , ConsumerType = consumerView.ConsumerType
                    , Instant = consumerView.Instant
                })
                .Select(newGroup => new 
                { 
                    ConsumerName = newGroup.Key.ConsumerName
                    , Instant = newGroup.Key.Instant
                    , ConsumerType = newGroup.Key.ConsumerType
                    , DeliveredVolume = newGroup.Sum(x => x.DeliveredVolume) / 1000  
                    , Month = new DateTime(newGroup.Key.Instant.Year, newGroup.Key.Instant.Month, 1)
                });

            //Actual Path
            string actualPath = AppDomain.CurrentDomain.BaseDirectory;
            //Original File
            string sourceFile = Path.Combine(actualPath, "ReportTemplates\\ConsumerView-Template.xlsx");
            //Destination File
            string destinationFile = fileName;

            // The template lies in ReportTemplates under the program's folder. Any existing output
            // file is overwritten by a fresh copy before editing.
            File.Copy(sourceFile, destinationFile, overwrite: true);

            // The copied file is opened for editing, and the using block disposes the package when
            // the method ends.
            using (DocumentFormat.OpenXml.Packaging.SpreadsheetDocument spreadSheet = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(destinationFile, true))
            {
                // Data starts at row 2 because row 1 holds the headers whose styles are reused for
                // every written cell.
                uint consumerViewRow = 2;
                var sheetData = CalviNor.Utils.OfficeXML.SpreadsheetHandler.GetSheetDataWithName(spreadSheet, "DadosBase");

                // Without a DadosBase sheet, nothing is cleared or written, but the document is
                // still saved and the message still printed. Otherwise, template rows 2 through 70
                // are removed first.
                if (sheetData != null)
                {
                    //REMOVE VALUES
                    for (uint rowIndexRemove = 2; rowIndexRemove <= 70; rowIndexRemove++)
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.RemoveRowInSheetData(sheetData, rowIndexRemove);

                    //GET PROPERTY STYLES 
                    var propertiesHeaderCells = new DocumentFormat.OpenXml.Spreadsheet.Cell[]{ 
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.GetCellInSheetData(sheetData, "A", 1),
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.GetCellInSheetData(sheetData, "B", 1),
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.GetCellInSheetData(sheetData, "C", 1),
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.GetCellInSheetData(sheetData, "D", 1),
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.GetCellInSheetData(sheetData, "E", 1)
                    };

                    // Groups come out in the order their keys first appear in consumerViews, one
                    // row each.
                    foreach (var consumerView in volumeView)
                    {
                        // Columns A to E receive name, type, instant, the divided volume and the
                        // month start, each styled like the header cell of its column.
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.SetCellValue(spreadSheet, sheetData, "A", consumerViewRow, consumerView.ConsumerName, propertiesHeaderCells[0].StyleIndex);
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.SetCellValue(spreadSheet, sheetData, "B", consumerViewRow, consumerView.ConsumerType, propertiesHeaderCells[1].StyleIndex);
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.SetCellValue(spreadSheet, sheetData, "C", consumerViewRow, consumerView.Instant, propertiesHeaderCells[2].StyleIndex);
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.SetCellValue(spreadSheet, sheetData, "D", consumerViewRow, consumerView.DeliveredVolume, propertiesHeaderCells[3].StyleIndex);
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.SetCellValue(spreadSheet, sheetData, "E", consumerViewRow, consumerView.Month, propertiesHeaderCells[4].StyleIndex);
                        consumerViewRow++;
                    }
                }
                CalviNor.Utils.OfficeXML.SpreadsheetHandler.SaveDocument(spreadSheet);
                Console.WriteLine("Consumer View written!");
            }
        }

        /// <summary>
        /// Only name and type form the key here, so volumes from every instant add up into one
        /// total. For example, 2000 and 3000 print as 5.00 in the current culture's N2 format. The
        /// type is grouped on but never printed.
        /// </summary>
        public static void WriteViewToScreen(IList<ConsumerVolumeView> consumerViews)
        {
            var volumeView = consumerViews
                .GroupBy(consumerView => new { ConsumerName = consumerView.ConsumerName, ConsumerType = consumerView.ConsumerType })
                .Select(newGroup => new { ConsumerName = newGroup.Key.ConsumerName, ConsumerType = newGroup.Key.ConsumerType, DeliveredVolume = newGroup.Sum(x => x.DeliveredVolume) / 1000 });

            Console.WriteLine("");
            Console.WriteLine("GLOBAL CONSUMPTIONS");
            foreach (var consumerView in volumeView)
            {
                Console.WriteLine("Water Consumer            : " + consumerView.ConsumerName);
                Console.WriteLine("--- Volume [dam3]         : " + consumerView.DeliveredVolume.ToString("N2"));
            }
        }
    }
}
