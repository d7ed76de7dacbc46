/*
 * Holds per-unit energy records and turns lists of them into summaries, written either to a
 * spreadsheet or to the console. The constructor converts a duration in seconds to hours.
 * WriteViewToFile groups records by type, unit, instant and tariff. It copies an xlsx template to
 * the target path, clears its data rows, and writes consumption and production groups to two
 * separate sheets, styled like each sheet's first row. WriteViewToScreen groups by type and unit
 * only and prints volume and euro totals per group. The two methods share no state, so they can be
 * called in any order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalviNor.Utils.OfficeXML;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace CalviNor.HydraulicStructures.Business.Views
{
    public class EnergyView
    {
        public EnergyView()
        {
        }

        /// <summary>
        /// Copies the arguments into the properties, except that totalTime in seconds becomes
        /// hours. For example, totalTime 7200 with kwh 5 gives TotalTimeInHours 2.0.
        /// </summary>
        public EnergyView(string energyType, string unitName, DateTime instant, double kwh, double euros, string tariff,
            double totalTime, double transferedVolume, double byPassedVolume): this()
        {
            EnergyType = energyType;
            UnitName = unitName;
            Instant = instant;
            KWH = kwh;
            Euros = euros;
            Tariff = tariff;
            // Duration is kept only when kwh is positive. With kwh 0 or negative, the record adds
            // no hours to the summed durations in the file, whatever totalTime was.
            if (kwh > 0)
                TotalTimeInHours = totalTime/3600.0;
            else
                TotalTimeInHours = 0;
            TransferedVolume = transferedVolume;
            ByPassedVolume = byPassedVolume;
        }

        public string EnergyType { get; set; }

        public string UnitName { get; set; }
        
        public DateTime Instant { get; set; }

        public double KWH { get; set; }

        public double Euros { get; set; }

        public string Tariff { get; set; }

        /// <summary>
        /// Set in hours by the full constructor. The parameterless constructor leaves it at 0.
        /// </summary>
        public double TotalTimeInHours { get; set; }

        public double TransferedVolume { get; set; }

        public double ByPassedVolume { get; set; }

        /// <summary>
        /// Overwrites any existing file at fileName. File.Copy throws if the template is missing
        /// from the application's base directory, and then nothing is written.
        /// </summary>
        public static void WriteViewToFile(string fileName, IList<EnergyView> energyViews)
        {
            // Records with the same type, unit, exact instant and tariff merge into one row. kWh
            // sums are divided by 1000 to give MWh: 2500 and 1500 kWh make 4 MWh. Both volume sums
            // are also divided by 1000. Month keeps the instant's year and month, with day 1 and
            // no time of day. The query is deferred, so each of the two filters below runs the
            // grouping again over energyViews.
            var energyVw =
                from e in energyViews
                group e by new {e.EnergyType, e.UnitName, e.Instant, e.Tariff}
                into newGroup
                select new
                {
                    newGroup.Key.EnergyType, newGroup.Key.UnitName, newGroup.Key.Instant, newGroup.Key.Tariff,
                    TotalMwh = newGroup.Sum(x => x.KWH)/1000,
                    TotalEuros = newGroup.Sum(x => x.Euros),
                    TotalDuration = newGroup.Sum(x => x.TotalTimeInHours),
                    TransferedVolume = newGroup.Sum(x => x.TransferedVolume)/1000,
                    ByPassedVolume = newGroup.Sum(x => x.ByPassedVolume)/1000,
                    Month = new DateTime(newGroup.Key.Instant.Year, newGroup.Key.Instant.Month, 1)
                };


            //EnergyView_Template
            var curPath = AppDomain.CurrentDomain.BaseDirectory;
            // The template path is relative to the base directory and uses a backslash separator.
            var originPath = Path.Combine(curPath, @"ReportTemplates\EnergyView-Template.xlsx");
            var destinationPath = fileName;
            // The copy, not the template, is opened for editing, so the template stays unchanged
            // for later calls.
            File.Copy(originPath, destinationPath, true);
            using (var spreadsheetDocument = SpreadsheetDocument.Open(destinationPath, true))
            {
                // Data starts at row 2 because row 1 holds the cells whose styles are reused for
                // every data row.
                uint rowIndex = 2;
                // Consumption and production each go to their own named sheet. A null result makes
                // the code skip that sheet entirely.
                var sheetData = SpreadsheetHandler.GetSheetDataWithName(spreadsheetDocument, "DadosBaseCons");
                var sheetData2 = SpreadsheetHandler.GetSheetDataWithName(spreadsheetDocument, "DadosBaseProd");

                // The match on EnergyType is exact and case-sensitive. Groups with any other type
                // are written to neither sheet.
                var consumption = energyVw.Where(x => x.EnergyType == "Consumption").ToList();
                var production = energyVw.Where(x => x.EnergyType == "Production").ToList();

                if (sheetData != null)
                {
                    // Only rows 2 to 70 are removed before the new rows are written.
                    for (uint currentRow = 2; currentRow <= 70; currentRow++)
                    {
                        SpreadsheetHandler.RemoveRowInSheetData(sheetData, currentRow);
                    }
                    
                    // Columns A to J of row 1 supply the StyleIndex for the same columns in every
                    // written row. The column order here must match the SetCellValue calls below.
                    var consumptionStyles = new Cell[]
                    {
                        SpreadsheetHandler.GetCellInSheetData(sheetData, "A", 1),
                        SpreadsheetHandler.GetCellInSheetData(sheetData, "B", 1),
                        SpreadsheetHandler.GetCellInSheetData(sheetData, "C", 1),
                        SpreadsheetHandler.GetCellInSheetData(sheetData, "D", 1),
                        SpreadsheetHandler.GetCellInSheetData(sheetData, "E", 1),
                        SpreadsheetHandler.GetCellInSheetData(sheetData, "F", 1),
                        SpreadsheetHandler.GetCellInSheetData(sheetData, "G", 1),
                        SpreadsheetHandler.GetCellInSheetData(sheetData, "H", 1),
                        SpreadsheetHandler.GetCellInSheetData(sheetData, "I", 1),
                        SpreadsheetHandler.GetCellInSheetData(sheetData, "J", 1)
                    };

                    // Writes one row per group, in the order each group first appears in
                    // energyViews.
                    foreach (var view in consumption)
                    {
                        SpreadsheetHandler.SetCellValue(spreadsheetDocument, sheetData, "A", rowIndex, view.EnergyType,
                            consumptionStyles[0].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadsheetDocument, sheetData, "B", rowIndex, view.UnitName,
                            consumptionStyles[1].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadsheetDocument, sheetData, "C", rowIndex, view.Instant,
                            consumptionStyles[2].StyleIndex);

                        SpreadsheetHandler.SetCellValue(spreadsheetDocument, sheetData, "D", rowIndex, view.TotalMwh,
                            consumptionStyles[3].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadsheetDocument, sheetData, "E", rowIndex, view.TotalEuros,
                            consumptionStyles[4].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadsheetDocument, sheetData, "F", rowIndex, view.Tariff,
                            consumptionStyles[5].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadsheetDocument, sheetData, "G", rowIndex,
                            view.TotalDuration, consumptionStyles[6].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadsheetDocument, sheetData, "H", rowIndex,
                            view.TransferedVolume, consumptionStyles[7].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadsheetDocument, sheetData, "I", rowIndex,
                            view.ByPassedVolume, consumptionStyles[8].StyleIndex);
                        // Column J gets the first-of-month date, so the sheet can group rows by
                        // month.
                        SpreadsheetHandler.SetCellValue(spreadsheetDocument, sheetData, "J", rowIndex, view.Month,
                            consumptionStyles[9].StyleIndex);
                        rowIndex++;
                    }
                }
                // Reset so production also starts at row 2, on its own sheet.
                rowIndex = 2;
                if (sheetData2 != null)
                {
                    for (uint currentRow = 2; currentRow <= 70; currentRow++)
                    {
                        SpreadsheetHandler.RemoveRowInSheetData(sheetData2, currentRow);
                    }
                    // Same column-to-style mapping as for consumption, but read from the
                    // production sheet's own first row.
                    var productionStyles = new Cell[]
                    {
                     SpreadsheetHandler.GetCellInSheetData(sheetData2, "A", 1),
                     SpreadsheetHandler.GetCellInSheetData(sheetData2, "B", 1),
                     SpreadsheetHandler.GetCellInSheetData(sheetData2, "C", 1),
                     SpreadsheetHandler.GetCellInSheetData(sheetData2, "D", 1),
                     SpreadsheetHandler.GetCellInSheetData(sheetData2, "E", 1),
                     SpreadsheetHandler.GetCellInSheetData(sheetData2, "F", 1),
                     SpreadsheetHandler.GetCellInSheetData(sheetData2, "G", 1),
                     SpreadsheetHandler.GetCellInSheetData(sheetData2, "H", 1),
                     SpreadsheetHandler.GetCellInSheetData(sheetData2, "I", 1),
                     SpreadsheetHandler.GetCellInSheetData(sheetData2, "J", 1)
                     };

                    foreach (var view in production)
                    {
                        SpreadsheetHandler.SetCellValue(spreadsheetDocument, sheetData2, "A", rowIndex, view.EnergyType,
                            productionStyles[0].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadsheetDocument, sheetData2, "B", rowIndex, view.UnitName,
                            productionStyles[1].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadsheetDocument, sheetData2, "C", rowIndex, view.Instant,
                            productionStyles[2].StyleIndex);

                        SpreadsheetHandler.SetCellValue(spreadsheetDocument, sheetData2, "D", rowIndex, view.TotalMwh,
                            productionStyles[3].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadsheetDocument, sheetData2, "E", rowIndex, view.TotalEuros,
                            productionStyles[4].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadsheetDocument, sheetData2, "F", rowIndex, view.Tariff,
                            productionStyles[5].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadsheetDocument, sheetData2, "G", rowIndex,
                            view.TotalDuration, productionStyles[6].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadsheetDocument, sheetData2, "H", rowIndex,
                            view.TransferedVolume, productionStyles[7].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadsheetDocument, sheetData2, "I", rowIndex,
                            view.ByPassedVolume, productionStyles[8].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadsheetDocument, sheetData2, "J", rowIndex, view.Month,
                            productionStyles[9].StyleIndex);
                        rowIndex++;
                    }
                }

                // Saves the changes before the using block disposes the document.
                SpreadsheetHandler.SaveDocument(spreadsheetDocument);
                Console.WriteLine("Energy View written!");
            }
        }

        /// <summary>
        /// Groups only by type and unit, so totals span all instants and tariffs. A unit with both
        /// consumption and production records prints twice, once per type.
        /// </summary>
        public static void WriteViewToScreen(IList<EnergyView> energyViews)
        {
            var energyVw =
                from e in energyViews
                group e by new {e.EnergyType, e.UnitName}
                into newGroup
                select new
                {
                    newGroup.Key.EnergyType, newGroup.Key.UnitName,
                    TotalMwh = newGroup.Sum(x => x.KWH),
                    TotalEuros = newGroup.Sum(x => x.Euros),
                    TransferedVolume = newGroup.Sum(x => x.TransferedVolume)/1000,
                    ByPassedVolume = newGroup.Sum(x => x.ByPassedVolume)/1000
                };
            Console.WriteLine("");
            Console.WriteLine("ENERGY STATISTICS");
            // Each group is printed in first-appearance order. The Station line does not show the
            // energy type, so the two entries for the same unit print with the same heading.
            foreach (var grouping in energyVw)
            {
                Console.WriteLine("Station                   : " + grouping.UnitName);
                // "N0" rounds to a whole number with thousands separators in the current culture:
                // 12345.6 prints as 12,346 under en-US.
                Console.WriteLine("--- Transfered Vol. [dam3]: " + grouping.TransferedVolume.ToString("N0"));
                Console.WriteLine("--- Bypass Vol.     [dam3]: " + grouping.ByPassedVolume.ToString("N0"));
                Console.WriteLine("--- Total. Euros    [€]   : " + grouping.TotalEuros.ToString("N0"));
            }
        }
    }
}
