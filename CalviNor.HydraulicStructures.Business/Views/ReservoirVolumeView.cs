/*
 * Holds one reservoir reading (level, stored volume, fill percentage, and evaporation, ecological
 * flow, natural inflow and precipitation volumes at an instant) and turns a list of such readings
 * into reports. WriteViewToFile groups readings by reservoir and instant, copies an xlsx template
 * from beside the executable onto the target path, then clears and refills the "DadosBase" sheet
 * from row 2, styling each cell like the header cell above it. WriteViewToScreen groups by
 * reservoir only and prints flow totals to the console. In both reports, stored states (level,
 * volume, percentage) are averaged, flow volumes are summed, and every volume is divided by 1000.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using CalviNor.Utils.OfficeXML;
using System.Collections;

namespace CalviNor.HydraulicStructures.Business.Views
{
    /// <summary>
    /// A plain data holder whose properties are all settable, so readings can be built with either
    /// constructor and then fed to the static report methods.
    /// </summary>
    public class ReservoirVolumeView
    {
        public string ReservoirName { get; set; }
        public double ReservoirLevel { get; set; }
        /// <summary>
        /// Averaged per group in both reports and divided by 1000 there, so a group with volumes
        /// 5000 and 7000 reports 6.
        /// </summary>
        public double Volume { get; set; }
        /// <summary>
        /// Averaged like the level but never divided by 1000, so it reaches the report in the same
        /// unit it is stored in.
        /// </summary>
        public double PercentageUtilVolume { get; set; }
        public double EvaporationVolume { get; set; }
        public double EcologicalFlowVolume { get; set; }
        public double NaturalInFlowVolume { get; set; }
        public double PrecipitationVolume { get; set; }
        /// <summary>
        /// Compared as a full DateTime in the file report's grouping key, so two readings for one
        /// reservoir only merge into one row when their instants match exactly, time included.
        /// </summary>
        public DateTime Instant { get; set; }

        public ReservoirVolumeView()
        {}

        /// <summary>
        /// The arguments map to properties in the order given; the natural inflow and precipitation
        /// arguments sit next to each other, so swapping them compiles silently.
        /// </summary>
        public ReservoirVolumeView(string reservoirName, double level, double volume, double volumePercentage,
            double evaporationVolume, double ecologicalFlowVolume, double naturalInflowVolume,
            double precipitationVolume, DateTime instant)
            : this()
        {
            ReservoirName = reservoirName;
            ReservoirLevel = level;
            Volume = volume;
            PercentageUtilVolume = volumePercentage;
            EvaporationVolume = evaporationVolume;
            EcologicalFlowVolume = ecologicalFlowVolume;
            NaturalInFlowVolume = naturalInflowVolume;
            PrecipitationVolume = precipitationVolume;
            Instant = instant;
        }

        /// <summary>
        /// Overwrites any existing file at fileName, and throws from File.Copy if the template is
        /// absent, before any spreadsheet work starts.
        /// </summary>
        public static void WriteViewToFile(string fileName, IList<ReservoirVolumeView> reservoirViews)
        {

            //Group and get average volume by reservoir and Date
            var NewReservoirList = from reservoirView in reservoirViews
                                   group reservoirView by new
                                               {
                                                    // The anonymous-type key compares by value on both
                                                    // fields, so readings for the same reservoir at the
                                                    // same instant collapse into one group.
                                                    ReservoirName = reservoirView.ReservoirName, 
                                                    Instant = reservoirView.Instant
                                               }
                                   into newGroup
                                   select new
                                               {
                                                   // Example: two readings with evaporation 300 and 500
                                                   // sum to 800 and are written as 0.8, while their
                                                   // levels 100 and 102 average to 101.
                                                   ReservoirName = newGroup.Key.ReservoirName,
                                                   Instant = newGroup.Key.Instant,
                                                   ReservoirLevel = newGroup.Average(x => x.ReservoirLevel),
                                                   ReservoirVolume = newGroup.Average(x => x.Volume) / 1000,
                                                   ReservoirPercentage = newGroup.Average(x => x.PercentageUtilVolume),
                                                   EcololgicalFlowVolume = newGroup.Sum(x => x.EcologicalFlowVolume) / 1000,
                                                   EvaporationVolume = newGroup.Sum(x => x.EvaporationVolume) / 1000,
                                                   NaturalInflowVolume = newGroup.Sum(x => x.NaturalInFlowVolume) / 1000,
                                                   PrecipitationVolume = newGroup.Sum(x => x.PrecipitationVolume) / 1000,
                                                   Month = new DateTime(newGroup.Key.Instant.Year, newGroup.Key.Instant.Month,1),
                                               };

            // The first command-line argument holds the executable path, so the directory is
            // taken from the executable alone and never from any arguments that follow.
            string commandLinePath = Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]);

            // The template is found relative to the executable's folder, not the working
            // directory, using a backslash separator.
            string sourceFileName = Path.Combine(commandLinePath, "ReportTemplates\\ReservoirView-Template.xlsx");
            string destinationFileName = fileName;

            // Passing true replaces an existing destination; all later edits go to this copy,
            // leaving the template unchanged.
            File.Copy(sourceFileName, destinationFileName, true);

            using (SpreadsheetDocument spreadSheet = SpreadsheetDocument.Open(destinationFileName, true))
            {

                // Row 1 holds the template headers, so data starts one row below.
                uint xlsxCurrentRow = 2;
                // When the sheet is not found, no rows are written, but the document is still
                // saved and the success message still printed.
                SheetData dadosBaseSheet = SpreadsheetHandler.GetSheetDataWithName(spreadSheet, "DadosBase");
                
                if (dadosBaseSheet != null)
                {
                    //Clear the base sheet's data rows
                    for (uint index = 2; index <= 70; index++)
                    {
                        // Only rows 2 to 70 are removed; any template rows beyond 70 stay in
                        // place.
                        SpreadsheetHandler.RemoveRowInSheetData(dadosBaseSheet, index);
                    }

                    // The header cells A to J serve as style sources, and array position n
                    // supplies the style for the nth column written below, so reordering columns
                    // means reordering this array too.
                    var defaultCell = new Cell[10]
                                          {
                                              SpreadsheetHandler.GetCellInSheetData(dadosBaseSheet, "A", 1),
                                              SpreadsheetHandler.GetCellInSheetData(dadosBaseSheet, "B", 1),
                                              SpreadsheetHandler.GetCellInSheetData(dadosBaseSheet, "C", 1),
                                              SpreadsheetHandler.GetCellInSheetData(dadosBaseSheet, "D", 1),
                                              SpreadsheetHandler.GetCellInSheetData(dadosBaseSheet, "E", 1),
                                              SpreadsheetHandler.GetCellInSheetData(dadosBaseSheet, "F", 1),
                                              SpreadsheetHandler.GetCellInSheetData(dadosBaseSheet, "G", 1),
                                              SpreadsheetHandler.GetCellInSheetData(dadosBaseSheet, "H", 1),
                                              SpreadsheetHandler.GetCellInSheetData(dadosBaseSheet, "I", 1),
                                              SpreadsheetHandler.GetCellInSheetData(dadosBaseSheet, "J", 1),
                                          };

                    // The grouping query is deferred and runs here; groups come out in the order
                    // their key first appears in the input list.
                    foreach (var newReservoirData in NewReservoirList)
                    {
                        
                        SpreadsheetHandler.SetCellValue(spreadSheet, dadosBaseSheet, "A", xlsxCurrentRow,
                                        newReservoirData.ReservoirName, defaultCell[0].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadSheet, dadosBaseSheet, "B", xlsxCurrentRow,
                                        newReservoirData.Instant, defaultCell[1].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadSheet, dadosBaseSheet, "C", xlsxCurrentRow,
                                       newReservoirData.ReservoirLevel, defaultCell[2].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadSheet, dadosBaseSheet, "D", xlsxCurrentRow,
                                       newReservoirData.ReservoirPercentage, defaultCell[3].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadSheet, dadosBaseSheet, "E", xlsxCurrentRow,
                                       newReservoirData.ReservoirVolume, defaultCell[4].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadSheet, dadosBaseSheet, "F", xlsxCurrentRow,
                                       newReservoirData.EcololgicalFlowVolume, defaultCell[5].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadSheet, dadosBaseSheet, "G", xlsxCurrentRow,
                                       newReservoirData.EvaporationVolume, defaultCell[6].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadSheet, dadosBaseSheet, "H", xlsxCurrentRow,
                                       newReservoirData.NaturalInflowVolume, defaultCell[7].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadSheet, dadosBaseSheet, "I", xlsxCurrentRow,
                                       newReservoirData.PrecipitationVolume, defaultCell[8].StyleIndex);
                        SpreadsheetHandler.SetCellValue(spreadSheet, dadosBaseSheet, "J", xlsxCurrentRow,
                                       newReservoirData.Month, defaultCell[9].StyleIndex);

                        // One sheet row per reservoir and instant group, with no upper limit on
                        // the row number.
                        xlsxCurrentRow++;
                    }
                }

                // Saves while the document is still open, before the using block disposes it.
                SpreadsheetHandler.SaveDocument(spreadSheet);
                Console.WriteLine("Reservoir View written!");
            }
        }

        //This method is used to write Reservoir Data to Console.
        public static void WriteViewToScreen(IList<ReservoirVolumeView> reservoirViews)
        {
            // Grouping by name alone averages level, volume and percentage across all instants of
            // a reservoir and sums each flow over the whole list.
            var NewReservoirList = from reservoirView in reservoirViews
                                   group reservoirView by new { ReservoirName = reservoirView.ReservoirName }
                                   into newGroup
                                   select new
                                              {
                                                  ReservoirName = newGroup.Key.ReservoirName,
                                                  ReservoirLevel = newGroup.Average(x => x.ReservoirLevel),
                                                  ReservoirVolume = newGroup.Average(x => x.Volume) / 1000,
                                                  ReservoirPercentage = newGroup.Average(x => x.PercentageUtilVolume),
                                                  EcololgicalFlowVolume = newGroup.Sum(x => x.EcologicalFlowVolume) / 1000,
                                                  EvaporationVolume = newGroup.Sum(x => x.EvaporationVolume) / 1000,
                                                  NaturalInflowVolume = newGroup.Sum(x => x.NaturalInFlowVolume) / 1000,
                                              };

            // An empty line separates this block from earlier console output.
            Console.WriteLine("");
            Console.WriteLine("RESERVOIR STATISTICS");
            foreach (var newReservoirData in NewReservoirList)
            {
                Console.WriteLine("Reservoir                 : " + newReservoirData.ReservoirName);
                // "N0" rounds to whole numbers with group separators of the current culture, so a
                // summed 0.8 prints as "1".
                Console.WriteLine("--- Evaporation [dam3]    : " + newReservoirData.EvaporationVolume.ToString("N0"));
                Console.WriteLine("--- Nat. Inflow [dam3]    : " + newReservoirData.NaturalInflowVolume.ToString("N0"));
                // Precipitation is not computed in this grouping, and level, volume and percentage
                // are computed but not printed.
                Console.WriteLine("--- Eco. Flow   [dam3]    : " + newReservoirData.EcololgicalFlowVolume.ToString("N0"));
            }
        }

    }
}
