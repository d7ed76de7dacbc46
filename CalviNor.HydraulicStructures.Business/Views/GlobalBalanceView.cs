/*
 * Turns per-instant pump, turbine and delivery totals into spreadsheet rows by copying an Excel
 * template and filling its "Dados Base" sheet. Callers build GlobalBalanceView objects through the
 * constructors. They then pass a list of them to WriteViewToFile, which groups entries by Instant,
 * sums and rescales each figure, and writes one row per distinct instant. Cell formatting is taken
 * from row 1 of that sheet in the template, so the template file must exist under ReportTemplates
 * beside the application.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using CalviNor.Utils.OfficeXML;
using DocumentFormat.OpenXml.Spreadsheet;

namespace CalviNor.HydraulicStructures.Business.Views
{
    public class GlobalBalanceView
    {
        /// <summary>
        /// Used as the grouping key when writing, so entries with exactly the same DateTime,
        /// including time of day, are merged into one row.
        /// </summary>
        public DateTime Instant { get; set; }
        public double TotalDeliveredVolume { get; set; }
        public double TotalPumpVolume { get; set; }
        public double TotalPumpKWH { get; set; }
        public double TotalPumpEuros { get; set; }

        public double TotalTurbineVolume { get; set; }
        public double TotalTurbineKWH { get; set; }
        public double TotalTurbineEuros { get; set; }

        public GlobalBalanceView()
        {

        }

        /// <summary>
        /// Starts a running total for one day with every pump, turbine and delivery figure at zero,
        /// ready to be accumulated into.
        /// </summary>
        public GlobalBalanceView(DateTime day)
        {
            Instant = day;

            TotalDeliveredVolume = 0d;
            TotalPumpEuros = 0d;
            TotalPumpKWH = 0d;
            TotalPumpVolume = 0d;

            TotalTurbineEuros = 0d;
            TotalTurbineKWH = 0d;
            TotalTurbineVolume = 0d;
        }

        public GlobalBalanceView(DateTime instant, double deliveredVolume,
            double totalPumpVolume, double totalPumpKWH, double totalPumpEuros,
            double totalTurbineVolume, double totalTurbineKWH, double totalTurbineEuros)
            : this()
        {
            Instant = instant;

            TotalDeliveredVolume = deliveredVolume;
            TotalPumpVolume = totalPumpVolume;
            TotalPumpKWH = totalPumpKWH;
            TotalPumpEuros = totalPumpEuros;

            TotalTurbineVolume = totalTurbineVolume;
            TotalTurbineKWH = totalTurbineKWH;
            TotalTurbineEuros = totalTurbineEuros;
        }

        /// <summary>
        /// Overwrites fileName with a copy of the template, then fills it with aggregated rows
        /// starting at row 2 and saves it.
        /// </summary>
        public static void WriteViewToFile(string fileName, IList<GlobalBalanceView> globalViews)
        {
            // Volumes are divided by 1000 per entry before summing, kWh are summed then divided by
            // 1000 to give MWh, and euros are left unscaled. For example, two entries at one
            // instant with delivered volumes 1500 and 500 and pump kWh 1200 and 800 give
            // TotalDeliveredVolume 2 and TotalPumpMWH 2. Month is the first day of the key's
            // month. Groups keep the order in which each Instant first appears in the list.
            var auxGlobalViews = from globalBalanceView in globalViews
                                 group globalBalanceView by globalBalanceView.Instant into newGroup
                                 select new { Day = newGroup.Key, TotalDeliveredVolume = newGroup.Sum(x => x.TotalDeliveredVolume / 1000), TotalPumpVolume = newGroup.Sum(x => x.TotalPumpVolume / 1000), TotalPumpMWH = (newGroup.Sum(x => x.TotalPumpKWH) / 1000), TotalPumpEuros = newGroup.Sum(x => x.TotalPumpEuros), TotalTurbineVolume = newGroup.Sum(x => x.TotalTurbineVolume / 1000), TotalTurbineMWH = (newGroup.Sum(x => x.TotalTurbineKWH) / 1000), TotalTurbineEuros = newGroup.Sum(x => x.TotalTurbineEuros), Month = new DateTime(newGroup.Key.Year, newGroup.Key.Month, 1) };
            // expected columns: Day, TotalDeliveredVolume, TotalPumpVolume, TotalPumpMWH, TotalPumpEuros, TotalTurbineVolume, TotalTurbineMWH, TotalTurbineEuros, Month

            string relativeTemplateXLS = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReportTemplates\\GlobalView-Template.xlsx");
            string documentXLS = fileName;

            // The copy must happen before opening, since the document is edited in place and any
            // existing file at fileName is replaced.
            File.Copy(relativeTemplateXLS, documentXLS, true);

            using (SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.Open(documentXLS, true))
            {
                // Row 1 keeps the template's column headers and styles, so data begins at row 2.
                uint rowIndex = 2;
                SheetData dadosBaseSheetData = spreadsheetDocument.GetSheetDataWithName("Dados Base");
                if (dadosBaseSheetData != null)
                {
                    // Clears template rows 2 through 70 so leftover sample rows do not mix with
                    // the new data.
                    for (uint i = 2; i <= 70; i++)
                    {
                        dadosBaseSheetData.RemoveRowInSheetData(i);
                    }
                    Cell[] editableStylesCells = new Cell[9]
                                      {
                                          dadosBaseSheetData.GetCellInSheetData("A", 1),
                                          dadosBaseSheetData.GetCellInSheetData("B", 1),
                                          dadosBaseSheetData.GetCellInSheetData("C", 1),
                                          dadosBaseSheetData.GetCellInSheetData("D", 1),
                                          dadosBaseSheetData.GetCellInSheetData("E", 1),
                                          dadosBaseSheetData.GetCellInSheetData("F", 1),
                                          dadosBaseSheetData.GetCellInSheetData("G", 1),
                                          dadosBaseSheetData.GetCellInSheetData("H", 1),
                                          dadosBaseSheetData.GetCellInSheetData("I", 1)
                                      };
                    foreach (var globalView in auxGlobalViews)
                    {
                        spreadsheetDocument.SetCellValue(dadosBaseSheetData, "A", rowIndex, globalView.Day, editableStylesCells[0].StyleIndex);
                        spreadsheetDocument.SetCellValue(dadosBaseSheetData, "B", rowIndex, globalView.TotalDeliveredVolume, editableStylesCells[1].StyleIndex);
                        spreadsheetDocument.SetCellValue(dadosBaseSheetData, "C", rowIndex, globalView.TotalPumpVolume, editableStylesCells[2].StyleIndex);
                        spreadsheetDocument.SetCellValue(dadosBaseSheetData, "D", rowIndex, globalView.TotalPumpMWH, editableStylesCells[3].StyleIndex);
                        spreadsheetDocument.SetCellValue(dadosBaseSheetData, "E", rowIndex, globalView.TotalPumpEuros, editableStylesCells[4].StyleIndex);
                        spreadsheetDocument.SetCellValue(dadosBaseSheetData, "F", rowIndex, globalView.TotalTurbineVolume, editableStylesCells[5].StyleIndex);
                        spreadsheetDocument.SetCellValue(dadosBaseSheetData, "G", rowIndex, globalView.TotalTurbineMWH, editableStylesCells[6].StyleIndex);
                        spreadsheetDocument.SetCellValue(dadosBaseSheetData, "H", rowIndex, globalView.TotalTurbineEuros, editableStylesCells[7].StyleIndex);
                        spreadsheetDocument.SetCellValue(dadosBaseSheetData, "I", rowIndex, globalView.Month, editableStylesCells[8].StyleIndex);
                        rowIndex++;
                    }

                }

                // Saving also runs when the sheet is missing, in which case the output is an
                // unchanged copy of the template.
                spreadsheetDocument.SaveDocument();

                Console.WriteLine("Global Balance View written!");
            }
        }

        public static void WriteViewToScreen(IList<GlobalBalanceView> globalViews)
        {
        }
    }
}
