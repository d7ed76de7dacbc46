/*
 * Holds the tide gauges of the tide module and moves them to and from a configuration file through
 * EnterData. Each gauge has a position, grid cell, reference level, time reference and tidal
 * constituents stored as amplitude and phase pairs. The list starts with a blank placeholder; the
 * first gauge read from a file replaces it, and later gauges are appended. Each gauge occupies one
 * begingauge/endgauge block, which ReadFromFile walks with ExtractBlock and WriteToFile emits in
 * list order. Both methods return an empty string on success and the exception message otherwise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CalviNor.Utils;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    public class ModuleTide
    {
        public IList<TideGauge> TideGauges { get; set; }

        /// <summary>
        /// Points at the placeholder until the first gauge block has been read. It is then set to
        /// null, so no later read removes a gauge.
        /// </summary>
        private TideGauge initialGauge;

        /// <summary>
        /// Starts with one blank gauge. The first gauge read by ReadFromFile takes the place of
        /// that blank gauge; later gauges are appended to this list.
        /// </summary>
        public ModuleTide()
        {
            TideGauges = new List<TideGauge>();
            var tideGauge = new TideGauge();
            TideGauges.Add(tideGauge);
            initialGauge = tideGauge;
        }

        public string ReadFromFile(string fileName)
        {
            var result = "";

            try
            {
                using (var configurationFile = new EnterData(fileName, FileAccess.Read, true))
                {
                    var boolValue = false;
                    var stringValue = "";
                    var intValue = 0;
                    var doubleValue = 0.0;
                    IList<double> listValues = new List<double>();

                    // There is one pass per gauge block. On a first read, a file without gauge
                    // blocks leaves the placeholder in the list. Example: two blocks turn [blank]
                    // into [g1], then [g1, g2].
                    while (configurationFile.ExtractBlock("<begingauge>", "<endgauge>"))
                    {
                        var tideGauge = new TideGauge();

                        // A keyword that GetData does not report leaves that field unassigned on
                        // the new gauge.
                        if (configurationFile.GetData("NAME", ref stringValue))
                            tideGauge.Name = stringValue;

                        if (configurationFile.GetData("LONGITUDE", ref listValues))
                            tideGauge.Longitude = listValues;

                        if (configurationFile.GetData("LATITUDE", ref listValues))
                            tideGauge.Latitude = listValues;

                        if (configurationFile.GetData("METRIC_X", ref doubleValue))
                            tideGauge.MetricX = doubleValue;

                        if (configurationFile.GetData("METRIC_Y", ref doubleValue))
                            tideGauge.MetricY = doubleValue;

                        if (configurationFile.GetData("GRID_I", ref intValue))
                            tideGauge.GridI = intValue;

                        if (configurationFile.GetData("GRID_J", ref intValue))
                            tideGauge.GridJ = intValue;

                        if (configurationFile.GetData("REF_LEVEL", ref doubleValue))
                            tideGauge.RefLevel = doubleValue;

                        if (configurationFile.GetData("TIME_REF", ref doubleValue))
                            tideGauge.TimeRef = doubleValue;

                        // Only these 14 constituents are looked up, and any other constituent
                        // keyword is ignored. TideComponents receives them in this list's order,
                        // not the file's.
                        var darwinList = new List<string>() {"M2", "S2", "K1", "K2", "N2", "2N2", "O1", "Q1", "P1",
                            "M4", "Mf", "Mm", "Mtm", "MSqm" };
                        foreach (var darwinName in darwinList)
                        {
                            var tideComponent = new TideComponent();
                            tideComponent.DarwinName = darwinName;
                            // A found constituent's values are taken as amplitude at index 0 and
                            // phase at index 1, so its line is expected to hold at least two
                            // numbers.
                            if (configurationFile.GetData(tideComponent.DarwinName, ref listValues))
                            {
                                tideComponent.Amplitude = listValues[0];
                                tideComponent.Phase = listValues[1];
                                tideGauge.TideComponents.Add(tideComponent);
                            }
                        }                        

                        // The placeholder is removed only once a complete gauge is ready. If
                        // reading the first block throws, the placeholder stays in the list.
                        if (initialGauge != null)
                        {
                            TideGauges.Remove(initialGauge);
                            initialGauge = null;
                        }

                        // Gauges are appended, so a second call to ReadFromFile keeps the first
                        // call's gauges ahead of the new ones.
                        TideGauges.Add(tideGauge);
                    }
                }
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }

            return result;
        }

        public string WriteToFile(string fileName)
        {
            var result = "";

            try
            {
                using (var configurationFile = new EnterData(fileName, FileAccess.Write, true))
                {
                    foreach (var tideGauge in TideGauges)
                    {
                        // Each gauge is written as its own block, preceded by a blank line, in the
                        // keyword layout ReadFromFile parses.
                        configurationFile.WriteLine("");
                        configurationFile.WriteLine("<begingauge>");
                        configurationFile.SetData("NAME", tideGauge.Name);
                        configurationFile.SetData("LONGITUDE", tideGauge.Longitude);
                        configurationFile.SetData("LATITUDE", tideGauge.Latitude);
                        configurationFile.SetData("METRIC_X", tideGauge.MetricX);
                        configurationFile.SetData("METRIC_Y", tideGauge.MetricY);
                        // A grid index of -99 or below is not written, and reading the file back
                        // then leaves GridI or GridJ unassigned on the new gauge.
                        if (tideGauge.GridI > -99)
                            configurationFile.SetData("GRID_I", (double)tideGauge.GridI);
                        if (tideGauge.GridJ > -99)
                            configurationFile.SetData("GRID_J", (double)tideGauge.GridJ);
                        configurationFile.SetData("REF_LEVEL", tideGauge.RefLevel);
                        configurationFile.SetData("TIME_REF", tideGauge.TimeRef);
                        // Each constituent becomes one keyword named by its DarwinName, holding a
                        // two-value list with amplitude first, matching the index order
                        // ReadFromFile uses.
                        foreach (var tideComponent in tideGauge.TideComponents)
                        {
                            IList<double> listValues = new List<double>();
                            listValues.Add(tideComponent.Amplitude);
                            listValues.Add(tideComponent.Phase);                                
                            configurationFile.SetData(tideComponent.DarwinName, listValues);
                        }
                        configurationFile.WriteLine("<endgauge>");

                        // Save runs once per gauge, right after that gauge's end tag.
                        configurationFile.Save();
                    }                    
                }
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            return result;
        }
    }
}
