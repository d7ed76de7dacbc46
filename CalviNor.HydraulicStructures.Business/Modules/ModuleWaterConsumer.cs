/*
 * Loads water consumers from a keyword-block data file into a subsystem, writes them back in the
 * same format, and prepares the flow series the model needs for each consumer. The constructor
 * first reads the file named by the WATERCONSUMER_DAT keyword. That read attaches each consumer to
 * its source container and registers it with the subsystem, and only after that can the
 * constructor's two loops find the consumers. Irrigation consumers then get a twelve-value monthly
 * flow series, computed from their crop group's water needs and their irrigation method, plus one
 * row in CropDistributionView. Reservoir reforces are checked against the model period and against
 * each other, then receive an empty non-cyclic series.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using CalviNor.HydraulicStructures.Business.Views;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.Shared.Domain;
using CalviNor.Utils;

namespace CalviNor.HydraulicStructures.Business.Modules
{
    public class ModuleWaterConsumer
    {
        private string dataFile;
        private string hdfFile;
        /// <summary>
        /// One row per irrigation consumer, filled by the constructor with block, sub-block, crop
        /// group, culture, irrigation method and the factor-adjusted area in hectares.
        /// </summary>
        private IList<CropDistribuitionView> cropDistributionView;

        public IList<CropDistribuitionView> CropDistributionView
        {
            get => cropDistributionView;
            set => cropDistributionView = value;
        }

        /// <summary>
        /// The subsystem must already hold crop groups, irrigation methods and water containers.
        /// Reading consumers resolves SOURCE_NAME against its containers, and the irrigation loop
        /// looks up crop groups and methods by name. The model supplies the period that reservoir
        /// reforce dates must fall within.
        /// </summary>
        public ModuleWaterConsumer(SubSystem subSystem, ModuleModel model)
        {
            // Must come first: it fills subSystem.WaterConsumerInSubSystem, which both loops below
            // iterate.
            readKeywords(subSystem);

            CropDistributionView = new List<CropDistribuitionView>();

            foreach (IrrigationWaterConsumption waterConsumer in
                    subSystem.WaterConsumerInSubSystem.Where(x =>
                    x.WaterConsumerType == WaterConsumer.WaterConsumerTypes.Irrigation))
            {
                // The crop group is the single group whose crops include this consumer's culture
                // name. SingleOrDefault yields null when no group matches and throws if two groups
                // list the same culture.
                var cropsGroup =
                    subSystem.CropGroups.SingleOrDefault(cg => cg.Crops.Select(x => x.Name).Contains(waterConsumer.CultureName));
                if (cropsGroup == null)
                    ModelUtils.LogErrorMessage("Invalid Crop group for water consumer: " + waterConsumer,
                        ModelUtils.ErrorTypes.Critical);
               
                var irrigationMethod =
                    subSystem.IrrigationMethods.SingleOrDefault(ir => ir.Name == waterConsumer.IrrigationMethod);
               if (irrigationMethod == null)
                    ModelUtils.LogErrorMessage("Invalid irrigation method for water consumer: " + waterConsumer,
                        ModelUtils.ErrorTypes.Critical);
                // The crop group's water needs are chosen by scenario name: one whose scenario
                // name contains "Theoric" and one containing "Real". Either may be null when
                // absent, and more than one match throws.
                var theorWatNeeds =
                    cropsGroup.WaterNeeds.Where(wn => wn.SimulationScenario.Name.Contains("Theoric")).SingleOrDefault();

                var realWatNeeds =
                    cropsGroup.WaterNeeds.Where(wn => wn.SimulationScenario.Name.Contains("Real")).SingleOrDefault();

                // The area is converted from hectares to square metres and then enlarged by
                // AreaFactor percent. For example, 5 ha with AreaFactor 10 gives 50000 × 1.1 =
                // 55000 m², which the view receives as 5.5 ha.
                double area = waterConsumer.AreaInHa * 10000;

                // A zero factor leaves the area unchanged, and a negative factor shrinks it.
                if (waterConsumer.AreaFactor != 0.0)
                {
                    area *= (1 + waterConsumer.AreaFactor / 100.0);
                }

                CropDistributionView.Add(new CropDistribuitionView(waterConsumer.BlockName, waterConsumer.SubBlockName,
                    cropsGroup.CultureGroup, waterConsumer.CultureName, waterConsumer.IrrigationMethod, area/10000.0));

                // Each irrigation consumer gets a fresh series, replacing any earlier one.
                waterConsumer.FlowTimeSeries = new TimeSeries(new Parameter("Flow"), TimeSeries.TimeSeriesTypes.HarmonicCyclic);


                for (int i = 1; i <= 12; i++)
                {
                    var instant = new DateTime(1900, i, 1);
                    // Month i sets both the instant passed to GetWaterNeeds and the timestamp of
                    // the stored value. The result is twelve points, each on the first day of a
                    // month of year 1900, each holding the flow computed for that month.
                    var volumePerSec = HydraulicStructuresHandler.GetWaterNeeds(waterConsumer, irrigationMethod, area, theorWatNeeds, realWatNeeds,
                        instant);

                    waterConsumer.FlowTimeSeries.AddSeriesValue(new TimeSeriesValue(new DateTime(1900, i, 1), volumePerSec));
                }

            }


            // Reservoir reforces get no computed flow here; they are only validated and given an
            // empty series.
            foreach (ReservoirReforce waterConsumer in
                    subSystem.WaterConsumerInSubSystem.Where(x =>
                        x.WaterConsumerType == WaterConsumer.WaterConsumerTypes.ReservoirReforce))
            {
                // Dates outside the model's start and end are logged as critical, but processing
                // continues.
                if (waterConsumer.StartDate < model.StartInstant)
                {
                    ModelUtils.LogErrorMessage("Start Date invalid for water consumer: " + waterConsumer, ModelUtils.ErrorTypes.Critical);
                }

                if (waterConsumer.EndDate > model.EndInstant)
                {
                    ModelUtils.LogErrorMessage("End Date invalid for water consumer: " + waterConsumer, ModelUtils.ErrorTypes.Critical);

                }

                // The candidates are all reforces drawing from the same source, this one included.
                var cons = subSystem.WaterConsumerInSubSystem.Where(x => x.WaterConsumerType == WaterConsumer.WaterConsumerTypes.ReservoirReforce &&
                                                                         x.Source == waterConsumer.Source)
                    .Cast<ReservoirReforce>();
                // As long as its start is not after its end, this consumer matches its own window,
                // so a count above one means another reforce on the same source starts or ends
                // inside it. For example, A runs January to March and B runs February to April on
                // one source. When A is checked, B's start falls inside A's window, the count is
                // 2, and the exception is thrown.
                if (cons.Where(rr => (rr.StartDate <= waterConsumer.EndDate && rr.StartDate >= waterConsumer.StartDate) ||
                                    (rr.EndDate >= waterConsumer.StartDate && rr.EndDate <= waterConsumer.EndDate)).Count() > 1)
                {
                    // Names the consumer and the source before the critical ModelException stops
                    // construction.
                    Console.WriteLine(waterConsumer.Name + " overlaps other external reforces at "+waterConsumer.Source.Name);
                    throw new ModelException(ModelException.ModelExceptionTypes.CriticalException);
                }

                // The series is created with no values, and IsCyclic is switched off even though
                // it is built with the HarmonicCyclic type.
                waterConsumer.FlowTimeSeries = new TimeSeries(new Parameter("Flow"), TimeSeries.TimeSeriesTypes.HarmonicCyclic);
                waterConsumer.FlowTimeSeries.IsCyclic = false;

            }

        }
        /// <summary>
        /// Loads the consumers from the file named by the WATERCONSUMER_DAT keyword, with
        /// callFromModel at its default of true. A null or empty name ends the process with exit
        /// code 0.
        /// </summary>
        private void readKeywords(SubSystem subSystem)
        {
            string dataFileName = ModelUtils.ReadFileName("WATERCONSUMER_DAT", true);
            if (string.IsNullOrEmpty(dataFileName)) Environment.Exit(0);

            ReadWaterConsumersDataFile(subSystem, dataFileName);
        }

        /// <summary>
        /// Writes one &lt;BeginConsumer&gt;…&lt;EndConsumer&gt; block per consumer in the
        /// subsystem, using the keywords ReadWaterConsumersDataFile parses. Save runs only after
        /// the loop, so an unsupported type throws before anything is saved.
        /// </summary>
        public static void WriteWaterConsumersDataFile(SubSystem subSystem, string datafile)
        {
            using (var writer = new EnterData(datafile, FileAccess.Write, true))
            {
                foreach (WaterConsumer waterConsumer in subSystem.WaterConsumerInSubSystem)
                {
                    writer.WriteLine("<BeginConsumer>");
                    // The type is stored as its integer value, which the reader casts back to
                    // WaterConsumerTypes.
                    writer.WriteLine("TYPE", (int)waterConsumer.WaterConsumerType);
                    writer.WriteLine("NAME", waterConsumer.Name);
                    // When the consumer has no source, SOURCE_NAME is omitted and the reader later
                    // logs it as missing.
                    if (waterConsumer.Source != null) writer.WriteLine("SOURCE_NAME", waterConsumer.Source.Name);
                    switch (waterConsumer.WaterConsumerType)
                    {
                        case WaterConsumer.WaterConsumerTypes.Generic:
                            writer.WriteLine("DEFAULT_FLOW_VALUE", waterConsumer.FlowTimeSeriesInfo.DefaultValue);

                            if (!string.IsNullOrEmpty(waterConsumer.FlowTimeSeriesInfo.TimeSeriesFilePath))
                            {
                                // The path and column are written only when a path is set.
                                // ColumnNumber 1 is written as 3, and the reader subtracts 2 again
                                // to restore 1.
                                writer.WriteLine("FLOW_TIME_SERIES", waterConsumer.FlowTimeSeriesInfo.TimeSeriesFilePath);
                                writer.WriteLine("FLOW_SERIES_COLUMN", waterConsumer.FlowTimeSeriesInfo.ColumnNumber + 2); //Junta a data e a hora
                            }

                            break;

                        case WaterConsumer.WaterConsumerTypes.Irrigation:

                            var iw = waterConsumer as IrrigationWaterConsumption;

                            writer.WriteLine("BLOCK", iw.BlockName);
                            writer.WriteLine("SUBBLOCK", iw.SubBlockName);
                            writer.WriteLine("CULTURE", iw.CultureName);
                            writer.WriteLine("IRRIGATION_METHOD", iw.IrrigationMethod);
                            writer.WriteLine("AREA_HA", iw.AreaInHa);
                            writer.WriteLine("AREA_FACTOR", iw.AreaFactor);
                            writer.WriteLine("PERCENTAGE_THEORETIC", iw.PercentageTheoreticIrrigation);
                            writer.WriteLine("PERCENTAGE_OBSERVED", iw.PercentageObservedIrrigation);
                            writer.WriteLine("PERCENTAGE_SELF_SOURCES", iw.PercentageSelfSources);
                            writer.WriteLine("PERCENTAGE_DISTRIBUTION_LOSS", iw.DistributionLossPercentage);

                            break;

                        case WaterConsumer.WaterConsumerTypes.ReservoirReforce:
                            var rr = waterConsumer as ReservoirReforce;
                            writer.WriteLine("START", rr.StartDate);
                            writer.WriteLine("END", rr.EndDate);
                            writer.WriteLine("VOLUME", rr.TotalVolume);
                            break;
                        default:
                            throw new NotImplementedException("Invalid water consumer type");
                    }

                    writer.WriteLine("<EndConsumer>");


                }

                writer.Save();
            }
        }
        /// <summary>
        /// Reads a water consumers data file and adds them to the given subsystem.
        /// </summary>
        /// <param name="subSystem"></param>
        /// <param name="dataFile"></param>
        /// <param name="callFromModel"> false if we are reading the data file for user viewing editing, in this case missing file is ignored</param>
        public static void ReadWaterConsumersDataFile(SubSystem subSystem ,string dataFile ,bool callFromModel=true)
        {
            // Each <BeginConsumer>…<EndConsumer> block becomes at most one consumer; the loop runs
            // while ExtractBlock finds another block.
            using (var reader = new EnterData(dataFile, FileAccess.Read, false))
            {


                while (reader.ExtractBlock("<BeginConsumer>", "<EndConsumer>"))
                {

                    WaterConsumer waterConsumer = null;

                    int type = int.MinValue;

                    // TYPE decides which subclass is created. An unknown value throws when called
                    // from the model, while the editor leaves the consumer null.
                    if (reader.GetData("TYPE", ref type))
                    {
                        var waterConsumerType = (WaterConsumer.WaterConsumerTypes)type;


                        switch (waterConsumerType)
                        {
                            case WaterConsumer.WaterConsumerTypes.Generic:
                                waterConsumer = new GenericWaterConsumer();
                                waterConsumer.WaterConsumerType = waterConsumerType;
                                break;
                            case WaterConsumer.WaterConsumerTypes.Irrigation:
                                waterConsumer = new IrrigationWaterConsumption();
                                break;
                            case WaterConsumer.WaterConsumerTypes.ReservoirReforce:
                                waterConsumer = new ReservoirReforce();
                                break;
                            default:
                                if (callFromModel)
                                {
                                    throw new NotImplementedException("Invalid water consumer type");
                                }
                                break;

                        }
                    }
                    else ModelUtils.LogMissingKeyword("TYPE", dataFile);


                    // A block whose TYPE was missing, or unknown outside the model, is skipped.
                    if (waterConsumer == null) continue;
                    string Name = "";

                    if (reader.GetData("NAME", ref Name))
                        waterConsumer.Name = Name;
                    else
                        ModelUtils.LogMissingKeyword("NAME", dataFile);


                    string sourceName = "";

                    // SOURCE_NAME is resolved against the subsystem's water containers. An unknown
                    // name throws from the model but leaves the consumer unattached in the editor.
                    // A channel reach on a WaterBodyLimit or MainCollector channel is reported and
                    // not given the consumer. In every case where nothing throws, the consumer is
                    // still added to the subsystem at the end of its block.
                    if(reader.GetData("SOURCE_NAME", ref sourceName))
                    {
                        var source = subSystem.GetWaterContainerByName(sourceName);
                        if(source==null)
                        {
                            if(callFromModel)
                            { 
                                throw new NotSupportedException("Invalid water container");
                            }
                        }
                        else
                        { 

                            if (source is ChannelReach && (((ChannelReach)source).Channel.ChannelType ==Channel.ChannelTypes.WaterBodyLimit 
                                                        || ((ChannelReach)source).Channel.ChannelType == Channel.ChannelTypes.MainCollector))
                                Console.WriteLine("Invalid Source for water consumer. Ignored: "+ source.Name);
                            else
                                source.AddWaterConsumer(waterConsumer);
                        }
                    }
                    else ModelUtils.LogMissingKeyword("SOURCE_NAME", dataFile);




                    // Type-specific keywords follow. Missing required ones are logged rather than
                    // thrown, and the property keeps whatever value it had.
                    switch (waterConsumer.WaterConsumerType)
                    {
                        case WaterConsumer.WaterConsumerTypes.Generic:
                            double defaultValue = 0.0;
                            if (reader.GetData("DEFAULT_FLOW_VALUE", ref defaultValue))
                                waterConsumer.FlowTimeSeriesInfo.DefaultValue = defaultValue;
                            else ModelUtils.LogMissingKeyword("DEFAULT_FLOW_VALUE", dataFile);

                            //Dependending on the number of series inserted we wxtract a time seris from the file
                            string filePath = "";
                            if (reader.GetData("FLOW_TIME_SERIES", ref filePath))
                            {
                                int senesrsColumn = 0;
                                if (!reader.GetData("FLOW_SERIES_COLUMN", ref senesrsColumn))
                                    ModelUtils.LogMissingKeyword("FLOW_SERIES_COLUMN", dataFile);



                                // From the model, the file is opened whether or not it exists. In
                                // the editor, a missing file leaves path, column and series unset.
                                if (System.IO.File.Exists(filePath) || callFromModel)
                                {
                                    // The stored column drops the date and time columns:
                                    // FLOW_SERIES_COLUMN 3 becomes ColumnNumber 1 and selects
                                    // timeSeriesFromFile[1].
                                    waterConsumer.FlowTimeSeriesInfo.ColumnNumber = senesrsColumn - 2;
                                    waterConsumer.FlowTimeSeriesInfo.TimeSeriesFilePath = filePath;
                                    using (var mohidReader = new MOHIDTimeSeriesReader(filePath, System.IO.FileAccess.Read))
                                    {
                                        IList<TimeSeries> timeSeriesFromFile = mohidReader.GetTimeSeries();
                                        // In the editor, an out-of-range column leaves
                                        // FlowTimeSeries unassigned while the path and column are
                                        // still kept.
                                        if (senesrsColumn - 2 < timeSeriesFromFile.Count || callFromModel)
                                        {
                                            //if column specified incorrectlsy we will throw an excaption when the model is actually running, but no on the editor
                                            // x-2 beacsue we already read 2 columns (date and time)
                                            waterConsumer.FlowTimeSeries = timeSeriesFromFile[senesrsColumn - 2];
                                        }
                                    }

                                }
                            }
                            else
                            {
                                // Without FLOW_TIME_SERIES the path is cleared, so the writer
                                // later emits only DEFAULT_FLOW_VALUE for this consumer.
                                waterConsumer.FlowTimeSeriesInfo.TimeSeriesFilePath = null;
                            }
                            break;
                        case WaterConsumer.WaterConsumerTypes.Irrigation:
                            var iw = waterConsumer as IrrigationWaterConsumption;

                            var blockName = string.Empty;
                            if (reader.GetData("BLOCK", ref blockName))
                                iw.BlockName = blockName;
                            else ModelUtils.LogMissingKeyword("BLOCK", dataFile);

                            var subBlockName = string.Empty;
                            if (reader.GetData("SUBBLOCK", ref subBlockName))
                                iw.SubBlockName = subBlockName;
                            else ModelUtils.LogMissingKeyword("SUBBLOCK", dataFile);

                            var cultureName = string.Empty;
                            if (reader.GetData("CULTURE", ref cultureName))
                                iw.CultureName = cultureName;
                            else ModelUtils.LogMissingKeyword("CULTURE", dataFile);

                            var irrigationMethod = string.Empty;
                            if (reader.GetData("IRRIGATION_METHOD", ref irrigationMethod))
                                iw.IrrigationMethod = irrigationMethod;
                            else ModelUtils.LogMissingKeyword("IRRIGATION_METHOD", dataFile);

                            // If AREA_HA is missing, AreaInHa keeps its previous value and the
                            // omission is logged.
                            var areaInHa = double.NaN;
                            if (reader.GetData("AREA_HA", ref areaInHa))
                                iw.AreaInHa = areaInHa;
                            else ModelUtils.LogMissingKeyword("AREA_HA", dataFile);

                            // The five keywords from here on are optional and are not logged when
                            // absent. Each property then takes the local default: AREA_FACTOR 1,
                            // PERCENTAGE_THEORETIC 100, and the others 0.
                            var areaFactor = 1.0;
                            reader.GetData("AREA_FACTOR", ref areaFactor);
                            iw.AreaFactor = areaFactor;

                            var thPercentage = 100.0;
                            reader.GetData("PERCENTAGE_THEORETIC", ref thPercentage);
                            iw.PercentageTheoreticIrrigation = thPercentage;

                            var obsPercentage = 0.0;
                            reader.GetData("PERCENTAGE_OBSERVED", ref obsPercentage);
                            iw.PercentageObservedIrrigation= obsPercentage;

                            var selfSources = 0.0;
                            reader.GetData("PERCENTAGE_SELF_SOURCES", ref selfSources);
                            iw.PercentageSelfSources= selfSources;

                            var disLosses = 0.0;
                            reader.GetData("PERCENTAGE_DISTRIBUTION_LOSS", ref disLosses);
                            iw.DistributionLossPercentage= disLosses;


                            break;

                        case WaterConsumer.WaterConsumerTypes.ReservoirReforce:
                            var rr = waterConsumer as ReservoirReforce;

                            // START, END and VOLUME are required; each missing one is logged and
                            // its property left unchanged.
                            var start = DateTime.MinValue;
                            if (reader.GetData("START", ref start))
                                rr.StartDate = start;
                            else ModelUtils.LogMissingKeyword("START", dataFile);


                            var end = DateTime.MinValue;
                            if (reader.GetData("END", ref end))
                                rr.EndDate = end;
                            else ModelUtils.LogMissingKeyword("END", dataFile);

                            var volume = double.NaN;
                            if (reader.GetData("VOLUME", ref volume))
                                rr.TotalVolume = volume;
                            else ModelUtils.LogMissingKeyword("VOLUME", dataFile);

                            break;

                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    // Registers the consumer with the subsystem after any attachment to its
                    // source. The constructor's loops later iterate this collection.
                    HydraulicStructuresHandler.AddWaterStructureToSubSystem(waterConsumer, subSystem);
                }
            }
        }
    }
}
