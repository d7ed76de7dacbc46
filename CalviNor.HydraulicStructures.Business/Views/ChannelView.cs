/*
 * Carries channel-reach occupation readings taken at an instant and exports them to a spreadsheet.
 * WriteViewToFile merges readings that share channel, reach and instant into one row with averaged
 * inflow and outflow occupation. It copies a workbook template from the program's folder over the
 * target file, clears old data rows on the sheet named DadosBase, and writes one styled row per
 * group. Styles come from the template's first row, so that row must stay in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalviNor.HydraulicStructures.Business.Views
{
    public class ChannelView
    {
        /// <summary>
        /// Description of Channel in SPIH
        /// </summary>
        public string ChannelName { get; set; }
        /// <summary>
        /// Description of Reach in SPIH
        /// </summary>
        public string ReachName { get; set; }

        public DateTime Instant { get; set; }

        public double InFlowOcupation { get; set; }

        public double OutFlowOcupation { get; set; }

        public ChannelView()
        {
        }

        public ChannelView(string channelName, string reachName, DateTime instant, double inflowOcupation,double outFlowOcupation) : this()
        {
            this.ChannelName = channelName;
            this.ReachName = reachName;
            this.Instant = instant;
            this.InFlowOcupation = inflowOcupation;
            this.OutFlowOcupation = outFlowOcupation;
        }


        /// <summary>
        /// Any file already at fileName is overwritten by the template copy, and a null list throws
        /// in GroupBy before the file is touched.
        /// </summary>
        public static void WriteViewToFile(String fileName, IList<ChannelView> channelViews)
        {
            // The query is deferred and only runs in the row loop below, and groups keep the order
            // in which their first reading appears. For example, two readings for one channel,
            // reach and instant with inflow 0.4 and 0.6 become one row with 0.5, and the Month
            // column turns any instant into midnight on the 1st of its month.
            var mapList = channelViews
                 .GroupBy(channelView => new { ChannelName = channelView.ChannelName, ReachName = channelView.ReachName, Instant = channelView.Instant})
                 .Select(newGroup => new
                 {
                     ChannelName = newGroup.Key.ChannelName,
                     ReachName = newGroup.Key.ReachName,
                     Instant = newGroup.Key.Instant,
                     MaximumIn = newGroup.Average(x => x.InFlowOcupation),
                     MaximumOut = newGroup.Average(x => x.OutFlowOcupation),
                     Month = new DateTime(newGroup.Key.Instant.Year, newGroup.Key.Instant.Month,1)
                 });

            //Create a copy of the template file and open the copy
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            // The template is looked up in the program's folder, so the ReportTemplates folder
            // must ship next to it.
            var templatefile = System.IO.Path.Combine(dir, "ReportTemplates\\ChannelView-Template.xlsx");
            // The copy throws if the template is missing, and it does so before any workbook is
            // opened.
            System.IO.File.Copy(templatefile, fileName, true);

            using (DocumentFormat.OpenXml.Packaging.SpreadsheetDocument spreadsheetDocument =
                    DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(fileName, true))
            {

                
                // Row 1 holds the header cells whose styles are reused, so data starts at row 2.
                uint rowIndex = 2;
                var sheetData = CalviNor.Utils.OfficeXML.SpreadsheetHandler.GetSheetDataWithName(
                    spreadsheetDocument, "DadosBase");
                // If the sheet named DadosBase is absent, nothing is written, but the copied
                // template is still saved.
                if (sheetData != null)
                {
                    //Delete previous cells
                    for (uint i = 2; i <= 70; i++)
                    {
                        // Only rows 2 to 70 of the copied template are cleared, so any template
                        // rows beyond 70 stay in place.
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.RemoveRowInSheetData(
                            sheetData, i);
                    }


                    #region Style     

                    //Get the New Cell style that was saved in the template file
                    var newCellStyle0 = CalviNor.Utils.OfficeXML.SpreadsheetHandler.GetCellInSheetData(sheetData,
                            "A", 1);

                    var newCellStyle1 = CalviNor.Utils.OfficeXML.SpreadsheetHandler.GetCellInSheetData(sheetData,
                            "B", 1);

                    var newCellStyle2 = CalviNor.Utils.OfficeXML.SpreadsheetHandler.GetCellInSheetData(sheetData,
                            "C", 1);

                    var newCellStyle3 = CalviNor.Utils.OfficeXML.SpreadsheetHandler.GetCellInSheetData(sheetData,
                            "D", 1);

                    var newCellStyle4 = CalviNor.Utils.OfficeXML.SpreadsheetHandler.GetCellInSheetData(sheetData,
                           "E", 1);

                    var newCellStyle5 = CalviNor.Utils.OfficeXML.SpreadsheetHandler.GetCellInSheetData(sheetData,
                           "F", 1);

                    #endregion

                    // Columns are A channel, B reach, C instant, D averaged inflow, E averaged
                    // outflow and F month, and each cell uses the style of the row-1 cell in the
                    // same column.
                    foreach (var map in mapList)
                    {
                        #region Row copy

                       
                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.SetCellValue(spreadsheetDocument,
                            sheetData, "A", rowIndex, map.ChannelName, newCellStyle0.StyleIndex);

                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.SetCellValue(spreadsheetDocument,
                             sheetData, "B", rowIndex, map.ReachName, newCellStyle1.StyleIndex);

                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.SetCellValue(spreadsheetDocument,
                            sheetData, "C", rowIndex, map.Instant, newCellStyle2.StyleIndex);

                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.SetCellValue(spreadsheetDocument,
                            sheetData, "D", rowIndex, map.MaximumIn, newCellStyle3.StyleIndex);

                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.SetCellValue(spreadsheetDocument,
                            sheetData, "E", rowIndex, map.MaximumOut, newCellStyle4.StyleIndex);

                        CalviNor.Utils.OfficeXML.SpreadsheetHandler.SetCellValue(spreadsheetDocument,
                            sheetData, "F", rowIndex, map.Month, newCellStyle5.StyleIndex);

                        rowIndex++;

                        #endregion
                    }

                }


                // Saving before the using block disposes the document keeps the written rows in
                // the output file.
                CalviNor.Utils.OfficeXML.SpreadsheetHandler.SaveDocument(spreadsheetDocument);

                Console.WriteLine("Channel View written!");
                
            }
        }
    }
}
