/*
 * Moves a subsystem's irrigation methods and crop groups between the SubSystem lists and a keyword
 * text file, read and written through EnterData. WriteAgricultureDataFile writes one
 * <BeginIrrigationMethod> block per method and one <BeginCropGroup> block per group. Each group
 * block carries optional twelve-value monthly water-need lines and a nested <<BeginCrops>> list.
 * ReadAgricultureDataFile parses the same layout and appends to the existing lists rather than
 * replacing them. The constructor that takes a SubSystem finds the file through the
 * AGRICULTURE_DAT keyword and runs the read, and ends the process when no file name is given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.Shared.Domain;
using CalviNor.Utils;

namespace CalviNor.HydraulicStructures.Business.Modules
{
    public class ModuleAgriculture
    {
        #region Constructors

        public ModuleAgriculture()
        {
        }

        /// <summary>
        /// The file is read at once, so the subsystem's IrrigationMethods and CropGroups must
        /// already be non-null collections, because the reader calls Add on them.
        /// </summary>
        public ModuleAgriculture(SubSystem subSystem)
        {
            ReadKeywords(subSystem);
        }

        #endregion

        #region Private Methods

        private void ReadKeywords(SubSystem subSystem)
        {
            // A null or empty file name ends the process with exit code 0 instead of throwing, so
            // callers never get control back in that case.
            var agricultureFile = ModelUtils.ReadFileName("AGRICULTURE_DAT", true);

            if (string.IsNullOrEmpty(agricultureFile))
                Environment.Exit(0);

            // A ModelException waits for Enter and then ends the process; any other exception is
            // printed and then rethrown to the caller.
            try
            {
                ReadAgricultureDataFile(subSystem, agricultureFile);
            }
            catch (ModelException)
            {
                Console.WriteLine("Press enter to exit");
                Console.ReadLine();
                Environment.Exit(0);
            }
            catch (Exception)
            {
                Console.WriteLine("Unhandled Exception");
                throw;
            }
        }

        #endregion

        #region Public Methods

        public static void WriteAgricultureDataFile(SubSystem subSystem, string dataFile)
        {
            // The file is opened for writing and rewound first, so output starts at the beginning
            // of the buffer. The markers and keywords written below must match exactly what
            // ReadAgricultureDataFile searches for.
            using (var file = new EnterData(dataFile, FileAccess.Write, true))
            {
                file.RewindBuffer();

                #region Irrigation Methods

                // The ! lines are section headings; the reader only searches for block markers and
                // keywords, so they are not parsed back.
                file.WriteLine("!");
                file.WriteLine("!IRRIGATION METHODS");
                file.WriteLine("!");

                foreach (var irriMethod in subSystem.IrrigationMethods)
                {
                    file.WriteLine("<BeginIrrigationMethod>");

                    file.WriteLine("NAME", irriMethod.Name);
                    file.WriteLine("EFFICIENCY", irriMethod.Efficiency);

                    file.WriteLine("<EndIrrigationMethod>");
                }

                #endregion

                #region Crop Groups

                file.WriteLine("!");
                file.WriteLine("!CROP GROUPS");
                file.WriteLine("!");

                foreach (var cropGroup in subSystem.CropGroups)
                {
                    file.WriteLine("<BeginCropGroup>");

                    file.WriteLine("CULTURE_GROUP", cropGroup.CultureGroup);
                    file.WriteLine("REPRESENTATIVE_CROP", cropGroup.RepresentativeCulture);

                    // A group read from a file without MONTHLY_VALUES_T has no entry named
                    // "Theoric"; the MONTHLY_VALUES_T line is then left out.
                    var theoricWaterNeeds = cropGroup.WaterNeeds.SingleOrDefault(wn => wn.SimulationScenario.Name == "Theoric");
                    // Values are joined with a trailing space, so 1.2, 0, 3 and so on give "1.2 0
                    // 3 ... ". The loop reads positions 0 to 11, so the series must hold at least
                    // twelve values; the reader inserts them from January to December.
                    string theoricValues = "";

                    for (int i = 0; theoricWaterNeeds != null && i <= 11; i++)
                    {
                        theoricValues += theoricWaterNeeds.WaterNeedsValues.Values[i].Value + " ";
                    }

                    if (theoricWaterNeeds != null)
                        file.WriteLine("MONTHLY_VALUES_T", theoricValues);

                    // SingleOrDefault throws InvalidOperationException when two entries share the
                    // scenario name, so a group may hold at most one Real entry and one Theoric
                    // entry.
                    var realWaterNeeds = cropGroup.WaterNeeds.SingleOrDefault(wn => wn.SimulationScenario.Name == "Real");
                    string realValues = "";

                    for (int i = 0; realWaterNeeds != null && i <= 11; i++)
                    {
                        realValues += realWaterNeeds.WaterNeedsValues.Values[i].Value + " ";
                    }

                    if (realWaterNeeds != null)
                        file.WriteLine("MONTHLY_VALUES_R", realValues);

                    // Crop names are written one per line with no keyword, which matches how the
                    // reader turns each line of the nested crops block into a crop.
                    file.WriteLine("<<BeginCrops>>");

                    foreach (var crop in cropGroup.Crops)
                    {
                        file.WriteLine(crop.Name);
                    }

                    file.WriteLine("<<EndCrops>>");
                    file.WriteLine("<EndCropGroup>");
                }
                #endregion

                file.Save();
            }
        }

        public static void ReadAgricultureDataFile(SubSystem subSystem, string dataFile,
            bool callFromModel = true)
        {
            using (var file = new EnterData(dataFile, FileAccess.Read, false))
            {
                file.RewindBuffer();

                // Each pass handles the next irrigation-method block. NAME and EFFICIENCY are both
                // required, and a missing one is logged with ErrorTypes.Terminate; the method is
                // added after both reads.
                while (file.ExtractBlock("<BeginIrrigationMethod>", "<EndIrrigationMethod>"))
                {
                    var irrigationMethod = new IrrigationMethod();

                    string name = "";
                    if (file.GetData<string>("NAME", ref name))
                    {
                        irrigationMethod.Name = name;
                    }
                    else
                    {
                        ModelUtils.LogMissingKeyword("NAME", dataFile, ModelUtils.ErrorTypes.Terminate);
                    }

                    double efficiency = double.NaN;
                    if (file.GetData<double>("EFFICIENCY", ref efficiency))
                    {
                        irrigationMethod.Efficiency = efficiency;
                    }
                    else
                    {
                        ModelUtils.LogMissingKeyword("EFFICIENCY", dataFile, ModelUtils.ErrorTypes.Terminate);
                    }

                    subSystem.IrrigationMethods.Add(irrigationMethod);
                }

                // The buffer is rewound again so the crop-group search starts from the top, not
                // from where the irrigation-method loop stopped.
                file.RewindBuffer();

                while (file.ExtractBlock("<BeginCropGroup>", "<EndCropGroup>"))
                {
                    var cropGroup = new CropGroup();

                    string cultureGroup = "";
                    if (file.GetData<string>("CULTURE_GROUP", ref cultureGroup))
                    {
                        cropGroup.CultureGroup = cultureGroup;
                    }
                    else
                    {
                        ModelUtils.LogMissingKeyword("CULTURE_GROUP", dataFile, ModelUtils.ErrorTypes.Terminate);
                    }


                    string representativeCrop = "";
                    if (file.GetData<string>("REPRESENTATIVE_CROP", ref representativeCrop))
                    {
                        cropGroup.RepresentativeCulture = representativeCrop;
                    }
                    else
                    {
                        ModelUtils.LogMissingKeyword("REPRESENTATIVE_CROP", dataFile, ModelUtils.ErrorTypes.Terminate);
                    }

                    IList<double> monthlyWaterNeeds_Theoric = new List<double>();
                    // MONTHLY_VALUES_T is optional and no Theoric entry is made when it is absent.
                    // When present it must hold exactly twelve values; otherwise the error is
                    // logged with Terminate and this block adds no Theoric entry to the group.
                    if (file.GetData<IList<double>>("MONTHLY_VALUES_T", ref monthlyWaterNeeds_Theoric))
                    {
                        if (monthlyWaterNeeds_Theoric.Count == 12)
                        {
                            var theoricWaterNeeds = new WaterNeeds(cropGroup, new SimulationScenario("Theoric"));
                            theoricWaterNeeds.WaterNeedsValues = new TimeSeries();

                            // Month i gets the value at index i - 1, dated the 15th of month i in
                            // 1900, so the third value becomes March 15. The writer reads values
                            // back by position, so this order matters.
                            for (int i = 1; i <= 12; i++)
                            {
                                theoricWaterNeeds.WaterNeedsValues.AddSeriesValue(
                                    new TimeSeriesValue(new DateTime(1900, i, 15), monthlyWaterNeeds_Theoric[i - 1]));
                            }

                            cropGroup.WaterNeeds.Add(theoricWaterNeeds);
                        }
                        else
                        {
                            ModelUtils.LogErrorMessage("Invalid number of water needs values",
                                ModelUtils.ErrorTypes.Terminate);
                        }
                    }

                    IList<double> monthlyWaterNeeds_Real = new List<double>();
                    // MONTHLY_VALUES_R follows the same rules as the theoric values and creates
                    // the Real scenario entry.
                    if (file.GetData<IList<double>>("MONTHLY_VALUES_R", ref monthlyWaterNeeds_Real))
                    {
                        if (monthlyWaterNeeds_Real.Count == 12)
                        {
                            var realWaterNeeds = new WaterNeeds(cropGroup, new SimulationScenario("Real"));
                            realWaterNeeds.WaterNeedsValues = new TimeSeries();

                            for (int i = 1; i <= 12; i++)
                            {
                                realWaterNeeds.WaterNeedsValues.AddSeriesValue(
                                    new TimeSeriesValue(new DateTime(1900, i, 15), monthlyWaterNeeds_Real[i - 1]));
                            }

                            cropGroup.WaterNeeds.Add(realWaterNeeds);
                        }
                        else
                        {
                            ModelUtils.LogErrorMessage("Invalid number of water needs values",
                                ModelUtils.ErrorTypes.Terminate);
                        }
                    }

                    file.ExtractBlock("<<BeginCrops>>", "<<EndCrops>>");

                    // Each line from StartLine to EndLine of the current reading limits becomes
                    // one Crop built from the full line text.
                    for (int line = file.GetReadingLimits().StartLine; line <= file.GetReadingLimits().EndLine; line++)
                    {
                        cropGroup.AddCrop(new Crop(file.GetFullLine(line)));
                    }

                    file.ReleaseBlock();

                    // A group is appended in file order only after its water needs and crops are
                    // attached.
                    subSystem.CropGroups.Add(cropGroup);
                }
            }
        }

        public void Finalize(SubSystem subSystem)
        {
        }
        #endregion
    }
}
