/*
 * Loads ValleyDamedReservoir objects for a subsystem from a keyword-based data file, checks them,
 * and can write them back in the same layout. The constructor first calls readKeywords, which
 * resolves the file through the RESERVOIR_DAT keyword and passes it to ReadReservoirDataFile. That
 * method builds one reservoir per <BeginReservoir>/<EndReservoir> block and registers it on the
 * SubSystem, the only state the methods share. The constructor then walks the subsystem's
 * reservoirs; for those that calculate their level, it checks the limits against the
 * level/area/volume table and sets the current and maximum volumes from it. WriteReservoirDataFile
 * emits the keywords and geometry block that ReadReservoirDataFile parses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SharpMap.Rendering;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.Utils;

namespace CalviNor.HydraulicStructures.Business.Modules
{
    /// <summary>
    /// Holds no fields of its own. Construction does both the load and the validation, so creating
    /// an instance is what fills the subsystem with reservoirs.
    /// </summary>
    public class ModuleReservoir
    {
        /// <summary>
        /// Reading comes before validation, so the loop below sees the reservoirs just loaded as
        /// well as any the subsystem already held. Problems in the values are reported through
        /// ModelUtils.LogErrorMessage, and the loop itself does not stop on them. A failure while
        /// reading the file never returns here, because readKeywords ends the process.
        /// </summary>
        public ModuleReservoir(SubSystem subSystem, ModuleModel model)
        {
            // This must run first: the volume calculations below interpolate from the level/volume
            // tables that this call fills in.
            readKeywords(subSystem);
            foreach (ValleyDamedReservoir reservoir in subSystem.ValleyDamedReservoirsInSubSystem)
            {
                // Reservoirs with an imposed level skip every check in this block. Their
                // CurrentVolume and MaximumVolume are not set here.
                if (reservoir.CalculateLevel)
                {
                    // The checks index the first and last relation, so the table is assumed to be
                    // ordered by rising level and non-empty; an empty table throws here for any
                    // reservoir that calculates its level.
                    if (reservoir.MinimumExplorationLevel < reservoir.LevelVolumeRelations[0].WaterLevel)
                        ModelUtils.LogErrorMessage("The minimum exploration level is below the minimum level of the level/volume relation " + reservoir.Name, ModelUtils.ErrorTypes.ERROR);

                    // The comparison is strict. With table levels from 100 to 150, a
                    // MaximumFloodLevel of 150 passes and 152 logs the error. The minimum check
                    // above works the same way at the lower end.
                    if (reservoir.MaximumFloodLevel > reservoir.LevelVolumeRelations[reservoir.LevelVolumeRelations.Count - 1].WaterLevel)
                        ModelUtils.LogErrorMessage("The maximum flood level is above the maximum level of the level/volume relation " + reservoir.Name, ModelUtils.ErrorTypes.ERROR);

                    // Both volumes are interpolated from the level/volume table, so the table must
                    // already be loaded by readKeywords above.
                    reservoir.CurrentVolume = reservoir.GetVolumeFromLevel(reservoir.InitialWaterLevel);
                    // FullStorgeLevel is not range-checked against the table the way the minimum
                    // and flood levels are, although its volume is read from the same table.
                    reservoir.MaximumVolume = reservoir.GetVolumeFromLevel(reservoir.FullStorgeLevel);

                    // The units are only inspected when evaporation is active, so an inactive
                    // source may carry any unit text.
                    if (reservoir.EvaporationActive)
                    {
                        // Units are compared after trimming and lowering, so "MM/Month " is
                        // accepted; anything other than m/s or mm/month only logs an error and the
                        // reservoir is still kept.
                        if (!reservoir.EvaporationUnits.Trim().ToLower().Equals("m/s") && !reservoir.EvaporationUnits.Trim().ToLower().Equals("mm/month"))
                            ModelUtils.LogErrorMessage("Incorrect units for evaporation " + reservoir.Name, ModelUtils.ErrorTypes.ERROR);
                    }

                    // The same rule as for evaporation applies: m/s or mm/month is accepted,
                    // ignoring case and surrounding spaces.
                    if (reservoir.PrecipitationActive)
                    {
                        if (!reservoir.PrecipitationUnits.Trim().ToLower().Equals("m/s") && !reservoir.PrecipitationUnits.Trim().ToLower().Equals("mm/month"))
                            ModelUtils.LogErrorMessage("Incorrect units for precipitation " + reservoir.Name, ModelUtils.ErrorTypes.ERROR);
                    }
                }
            }
        }
        /// <summary>
        /// The file name comes from ModelUtils.ReadFileName under the keyword RESERVOIR_DAT.
        /// ReadReservoirDataFile is then called with callFromModel left at its default of true, so
        /// missing initial or imposed levels are reported and series files are opened
        /// unconditionally.
        /// </summary>
        private void readKeywords(SubSystem subSystem)
        {
            string reservoirDataFileName = ModelUtils.ReadFileName("RESERVOIR_DAT", true);
            // Without a data file name the process ends with exit code 0, the same code as a
            // normal run.
            if (string.IsNullOrEmpty(reservoirDataFileName)) Environment.Exit(0);

            // Both handlers block on console input and then exit with code 0. A read failure
            // therefore stops the program instead of leaving a half-filled subsystem to validate.
            try
            {
                ReadReservoirDataFile(subSystem, reservoirDataFileName);
            }
            catch (ModelException)
            {
                // A ModelException prints only the prompt. The general handler below also prints
                // the exception itself.
                Console.WriteLine("Press enter to exit");
                Console.ReadLine();
                Environment.Exit(0);
            }
            catch (Exception e)
            {
                Console.WriteLine("Unhandled Exception");
                Console.WriteLine(e);
                Console.WriteLine("Press enter to exit");
                Console.ReadLine();
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Writes one block per reservoir, in the subsystem's order. Reservoirs that calculate
        /// their level get the initial level and the four optional sources. Imposed-level
        /// reservoirs get IMPOSED_LEVEL and their own EXTERNAL_REFORCE value. STATION_ID and
        /// COORD_X/COORD_Y, which the reader accepts, are not written here.
        /// </summary>
        public static void WriteReservoirDataFile(SubSystem subSystem, string dataFile)
        {
            using (EnterData reservoirDataFile = new EnterData(dataFile, FileAccess.Write, true))
            {
                reservoirDataFile.RewindBuffer();
                foreach (ValleyDamedReservoir reservoir in subSystem.ValleyDamedReservoirsInSubSystem)
                {
                    reservoirDataFile.WriteLine("<BeginReservoir>");
                    reservoirDataFile.WriteLine("NAME", reservoir.Name);
                    // Without geometry, no location keyword is written. When the file is read
                    // back, the COORD_X/COORD_Y fallback finds nothing and the geometry stays
                    // null.
                    if (reservoir.Geometry != null)
                        reservoirDataFile.WriteLine("WKT_GEOMETRY", reservoir.Geometry.AsText());
                    reservoirDataFile.WriteLine("MINIMUM_LEVEL", reservoir.MinimumExplorationLevel);
                    reservoirDataFile.WriteLine("MAXIMUM_FLOOD_LEVEL", reservoir.MaximumFloodLevel);
                    reservoirDataFile.WriteLine("FULL_STORAGE_LEVEL", reservoir.FullStorgeLevel);
                    // CALCULATE_LEVEL is written in every case, so the reader's default of true
                    // never has to apply to files produced here.
                    reservoirDataFile.WriteLine("CALCULATE_LEVEL", reservoir.CalculateLevel);
                    if (reservoir.CalculateLevel)
                    {
                        // The initial level is written explicitly, so reading back does not fall
                        // back to the top level of the table.
                        reservoirDataFile.WriteLine("INITIAL_WATER_LEVEL", reservoir.InitialWaterLevel);
                        // Reservoirs that calculate their level are always written with
                        // EXTERNAL_REFORCE false, since the reader logs an error when both flags
                        // are true.
                        reservoirDataFile.WriteLine("EXTERNAL_REFORCE", false);
                        reservoirDataFile.WriteLine("NATURAL_INFLOW", reservoir.NaturalInflowActive);
                        // A series path and its column are written together, and only when a path
                        // is set. This matches the reader, which asks for FLOW_COLUMN only after
                        // it finds INFLOW_SERIES.
                        if (reservoir.NaturalInflowActive)
                        {
                            // The default inflow is written whenever the source is active, because
                            // the reader logs an error if an active source lacks it.
                            reservoirDataFile.WriteLine("DEFAULT_INFLOW", reservoir.NaturalInflowSeriesInfo.DefaultValue);
                            if (!string.IsNullOrEmpty(reservoir.NaturalInflowSeriesInfo.TimeSeriesFilePath))
                            {
                                reservoirDataFile.WriteLine("INFLOW_SERIES", reservoir.NaturalInflowSeriesInfo.TimeSeriesFilePath);
                                reservoirDataFile.WriteLine("FLOW_COLUMN", reservoir.NaturalInflowSeriesInfo.ColumnNumber);
                            }
                        }
                        reservoirDataFile.WriteLine("EVAPORATION", reservoir.EvaporationActive);
                        if (reservoir.EvaporationActive)
                        {
                            // The units are written next to the default value. The constructor
                            // rejects evaporation units other than m/s or mm/month once the file
                            // is read back.
                            reservoirDataFile.WriteLine("DEFAULT_EVAPORATION", reservoir.EvaporationSeriesInfo.DefaultValue);
                            reservoirDataFile.WriteLine("EVAPORATION_UNITS", reservoir.EvaporationUnits);
                            if (!string.IsNullOrEmpty(reservoir.EvaporationSeriesInfo.TimeSeriesFilePath))
                            {
                                reservoirDataFile.WriteLine("EVAPORATION_TIME_SERIES", reservoir.EvaporationSeriesInfo.TimeSeriesFilePath);
                                reservoirDataFile.WriteLine("EVAPORATION_COLUMN", reservoir.EvaporationSeriesInfo.ColumnNumber);
                            }
                        }
                        reservoirDataFile.WriteLine("PRECIPITATION", reservoir.PrecipitationActive);
                        if (reservoir.PrecipitationActive)
                        {
                            // Same layout as evaporation: default, units, then an optional path
                            // and column pair.
                            reservoirDataFile.WriteLine("DEFAULT_PRECIPITATION", reservoir.PrecipitationSeriesInfo.DefaultValue);
                            reservoirDataFile.WriteLine("PRECIPITATION_UNITS", reservoir.PrecipitationUnits);
                            if (!string.IsNullOrEmpty(reservoir.PrecipitationSeriesInfo.TimeSeriesFilePath))
                            {
                                reservoirDataFile.WriteLine("PRECIPITATION_TIME_SERIES", reservoir.PrecipitationSeriesInfo.TimeSeriesFilePath);
                                reservoirDataFile.WriteLine("PRECIPITATION_COLUMN", reservoir.PrecipitationSeriesInfo.ColumnNumber);
                            }
                        }
                        reservoirDataFile.WriteLine("ECOLOGICAL_FLOW", reservoir.EcologicalFlowActive);
                        if (reservoir.EcologicalFlowActive)
                        {
                            // The default ecological flow is written for every active source,
                            // since the reader requires DEFAULT_ECOLOGICAL_FLOW once
                            // ECOLOGICAL_FLOW is true.
                            reservoirDataFile.WriteLine("DEFAULT_ECOLOGICAL_FLOW", reservoir.EcologicalFlowSeriesInfo.DefaultValue);
                            if (!string.IsNullOrEmpty(reservoir.EcologicalFlowSeriesInfo.TimeSeriesFilePath))
                                reservoirDataFile.WriteLine("ECOLOGICAL_FLOW_TIME_SERIES", reservoir.EcologicalFlowSeriesInfo.TimeSeriesFilePath);
                            // ECOLOGICAL_FLOW_COLUMN is written even without a series file, unlike
                            // the other columns, which are written only alongside their series
                            // path.
                            reservoirDataFile.WriteLine("ECOLOGICAL_FLOW_COLUMN", reservoir.EcologicalFlowSeriesInfo.ColumnNumber);
                        }
                        // TIME_SERIES is written only in the calculated-level branch. The reader
                        // sets WriteTimeSeries to false for imposed-level reservoirs whatever the
                        // file says.
                        reservoirDataFile.WriteLine("TIME_SERIES", reservoir.WriteTimeSeries);
                    }
                    else
                    {
                        // Imposed-level reservoirs get neither the table-derived initial level nor
                        // any source series, just the fixed level and the reforce flag.
                        reservoirDataFile.WriteLine("IMPOSED_LEVEL", reservoir.ImposedLevel);
                        reservoirDataFile.WriteLine("EXTERNAL_REFORCE", reservoir.IsExternalReforce);
                    }
                    // The geometry block is omitted for an empty table; a file written that way
                    // cannot be read back into a reservoir that calculates its level, because the
                    // reader takes the last table entry.
                    if (reservoir.LevelVolumeRelations.Count > 0)
                    {
                        // This header line sits before <<BeginGeometry>>, outside the rows the
                        // reader parses as level/area/volume triples.
                        reservoirDataFile.WriteLine("Level   Area   Volume");
                        reservoirDataFile.WriteLine("<<BeginGeometry>>");
                        // Rows are written in list order. The reader adds them back in file order
                        // through AddLevelVolumeRelations, so the order that the first/last checks
                        // and Last() depend on is kept.
                        foreach (LevelVolumeRelation relation in reservoir.LevelVolumeRelations)
                        {
                            // Values are written with the current culture's number format, so
                            // reading back relies on ConvertToDouble accepting the same format.
                            reservoirDataFile.WriteLine(string.Format("{0} {1} {2}", relation.WaterLevel, relation.SurfaceArea, relation.Volume));
                        }
                        reservoirDataFile.WriteLine("<<EndGeometry>>");
                    }
                    // Each reservoir block is closed before the next one starts, because the
                    // reader extracts one <BeginReservoir>/<EndReservoir> block per loop pass.
                    reservoirDataFile.WriteLine("<EndReservoir>");
                }
                // Save runs once, after every reservoir block has been written and before the
                // using block disposes the EnterData.
                reservoirDataFile.Save();
            }
        }

        /// <summary>
        /// callFromModel true means a simulation is being prepared: missing initial or imposed
        /// levels are reported, and series files are opened even when they cannot be found. False
        /// is meant for editing, where absent files are tolerated.
        /// </summary>
        public static void ReadReservoirDataFile(SubSystem subSystem, string dataFile, bool callFromModel = true)
        {
            // The file is opened read-only. The loop body runs once for each reservoir block that
            // ExtractBlock finds, and every keyword lookup inside it concerns that reservoir.
            using (EnterData reservoirDataFile = new EnterData(dataFile, FileAccess.Read, false))
            {
                reservoirDataFile.RewindBuffer();
                while (reservoirDataFile.ExtractBlock("<BeginReservoir>", "<EndReservoir>"))
                {
                    // A fresh reservoir is made for each block. A missing NAME, MINIMUM_LEVEL,
                    // MAXIMUM_FLOOD_LEVEL or FULL_STORAGE_LEVEL is logged as an error and leaves
                    // that property as the new object had it.
                    ValleyDamedReservoir valleyDamedReservoir = new ValleyDamedReservoir();
                    string value = "";
                    if (reservoirDataFile.GetData("NAME", ref value)) valleyDamedReservoir.Name = value; else ModelUtils.LogMissingKeyword("NAME", dataFile, ModelUtils.ErrorTypes.ERROR);

                    // A WKT string that fails to parse is printed to the console and the geometry
                    // is cleared. Reading goes on to the coordinate fallback instead of stopping.
                    try
                    {
                        value = "";
                        if (reservoirDataFile.GetData("WKT_GEOMETRY", ref value))
                            valleyDamedReservoir.Geometry = SharpMap.Converters.WellKnownText.GeometryFromWKT.Parse(value);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                        valleyDamedReservoir.Geometry = null;
                    }

                    // COORD_X and COORD_Y are only a fallback for files without a parseable WKT
                    // geometry; if neither form is present the geometry stays null.
                    if (valleyDamedReservoir.Geometry == null)
                    {
                        double coordX = double.NaN;
                        double coordY = double.NaN;
                        // Both coordinates are required. Because of the &&, COORD_Y is not looked
                        // up when COORD_X is missing, and a point is built only when both lookups
                        // succeed.
                        if (reservoirDataFile.GetData("COORD_X", ref coordX) &&
                            reservoirDataFile.GetData("COORD_Y", ref coordY))
                            valleyDamedReservoir.Geometry = new NetTopologySuite.Geometries.Point(coordX, coordY);
                    }

                    // CALCULATE_LEVEL defaults to true when absent, so older files without the
                    // keyword are treated as calculated-level reservoirs.
                    bool calculateLevel = true;
                    if (reservoirDataFile.GetData("CALCULATE_LEVEL", ref calculateLevel))
                        valleyDamedReservoir.CalculateLevel = calculateLevel;
                    else
                        valleyDamedReservoir.CalculateLevel = true;

                    // EXTERNAL_REFORCE defaults to false when absent, so only an explicit true can
                    // conflict with CALCULATE_LEVEL below.
                    bool isExternalReforce = false;
                    if (reservoirDataFile.GetData("EXTERNAL_REFORCE", ref isExternalReforce))
                        valleyDamedReservoir.IsExternalReforce = isExternalReforce;
                    else
                        valleyDamedReservoir.IsExternalReforce = false;

                    // The conflict is only logged. Both flags keep their values, and the
                    // calculated-level branch below is still taken.
                    if (valleyDamedReservoir.IsExternalReforce && valleyDamedReservoir.CalculateLevel)
                        ModelUtils.LogErrorMessage(string.Format("The reservoir {0} has CALCULATE_LEVEL and EXTERNAL_REFORCE set to both to true.", valleyDamedReservoir.Name), ModelUtils.ErrorTypes.ERROR);

                    string monitoringStationID = "";
                    // STATION_ID is optional, and nothing is logged when it is absent.
                    if (reservoirDataFile.GetData("STATION_ID", ref monitoringStationID))
                        valleyDamedReservoir.MonitoringStationID = monitoringStationID;

                    // The level/area/volume rows are read as whitespace-separated triples in file
                    // order; each line needs at least three numbers or the indexing below throws.
                    if (reservoirDataFile.ExtractBlock("<<BeginGeometry>>", "<<EndGeometry>>"))
                    {
                        // Lines from StartLine to EndLine inclusive are read by index. For
                        // example, the row "100 2.5 300" gives WaterLevel 100, SurfaceArea 2.5 and
                        // Volume 300. Values after the third are ignored. Only spaces separate
                        // values, so a tab-separated row stays as fewer tokens.
                        EnterDataBlock block = reservoirDataFile.GetReadingLimits();
                        for (int i = block.StartLine; i <= block.EndLine; i++)
                        {
                            string line = reservoirDataFile.GetFullLine(i);
                            string[] data = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            LevelVolumeRelation relation = new LevelVolumeRelation();
                            relation.WaterLevel = EnterData.ConvertToDouble(data[0]);
                            relation.SurfaceArea = EnterData.ConvertToDouble(data[1]);
                            relation.Volume = EnterData.ConvertToDouble(data[2]);
                            valleyDamedReservoir.AddLevelVolumeRelations(relation);
                        }
                        // ReleaseBlock is called only when the geometry ExtractBlock succeeded,
                        // pairing with it before the keywords below are read.
                        reservoirDataFile.ReleaseBlock();
                    }

                    // These three levels are read for both kinds of reservoir. The constructor
                    // later compares the minimum and flood levels with the table for
                    // calculated-level reservoirs.
                    double minimumLevel = 0.0;
                    if (reservoirDataFile.GetData("MINIMUM_LEVEL", ref minimumLevel)) valleyDamedReservoir.MinimumExplorationLevel = minimumLevel; else ModelUtils.LogMissingKeyword("MINIMUM_LEVEL", dataFile, ModelUtils.ErrorTypes.ERROR);

                    double maximumLevel = 0.0;
                    // The message names MAXIMUM_LEVEL although the keyword read is
                    // MAXIMUM_FLOOD_LEVEL.
                    if (reservoirDataFile.GetData("MAXIMUM_FLOOD_LEVEL", ref maximumLevel)) valleyDamedReservoir.MaximumFloodLevel = maximumLevel; else ModelUtils.LogMissingKeyword("MAXIMUM_LEVEL", dataFile, ModelUtils.ErrorTypes.ERROR);

                    double fullStorageLevel = 0.0;
                    if (reservoirDataFile.GetData("FULL_STORAGE_LEVEL", ref fullStorageLevel)) valleyDamedReservoir.FullStorgeLevel = fullStorageLevel; else ModelUtils.LogMissingKeyword("FULL_STORAGE_LEVEL", dataFile, ModelUtils.ErrorTypes.ERROR);

                    // Calculated-level reservoirs read their initial level and the four optional
                    // sources. The else branch reads a fixed imposed level instead.
                    if (valleyDamedReservoir.CalculateLevel)
                    {
                        // The initial level defaults to the top entry of the level/area/volume
                        // table, so this read must come after the geometry block is parsed; with
                        // no table rows Last() throws.
                        double waterLevel = valleyDamedReservoir.LevelVolumeRelations.Last().WaterLevel;
                        // The code relies on the table-top value surviving a failed lookup. With a
                        // table whose last level is 150 and no INITIAL_WATER_LEVEL keyword,
                        // InitialWaterLevel becomes 150. A model run also logs a warning; an
                        // editing read logs nothing.
                        if (!reservoirDataFile.GetData("INITIAL_WATER_LEVEL", ref waterLevel) && callFromModel)
                            ModelUtils.LogMissingKeyword("INITIAL_WATER_LEVEL", dataFile, ModelUtils.ErrorTypes.WARNING);
                        valleyDamedReservoir.InitialWaterLevel = waterLevel;

                        bool naturalInflow = false;
                        // NATURAL_INFLOW, EVAPORATION, PRECIPITATION and ECOLOGICAL_FLOW all
                        // default to off when absent; the series blocks below are read only when
                        // their flag is true.
                        reservoirDataFile.GetData("NATURAL_INFLOW", ref naturalInflow);
                        if (naturalInflow)
                        {
                            // Unlike the other three sources, there is no else branch that sets
                            // NaturalInflowActive to false. When NATURAL_INFLOW is false or
                            // absent, the flag keeps the value the new reservoir started with.
                            valleyDamedReservoir.NaturalInflowActive = true;
                            double defaultInflow = 0.0;
                            // DEFAULT_INFLOW is the value used when no series applies; a missing
                            // keyword is an error only while the source is active.
                            if (reservoirDataFile.GetData("DEFAULT_INFLOW", ref defaultInflow)) valleyDamedReservoir.NaturalInflowSeriesInfo.DefaultValue = defaultInflow; else ModelUtils.LogMissingKeyword("DEFAULT_INFLOW", dataFile, ModelUtils.ErrorTypes.ERROR);
                            string inflowSeriesFile = "";
                            if (reservoirDataFile.GetData("INFLOW_SERIES", ref inflowSeriesFile))
                            {
                                int column = 0;
                                // If FLOW_COLUMN is missing, column stays 0. Outside a model run,
                                // that fails the column >= 2 test, so the series is left unset.
                                if (!reservoirDataFile.GetData("FLOW_COLUMN", ref column)) ModelUtils.LogMissingKeyword("FLOW_COLUMN", dataFile, ModelUtils.ErrorTypes.ERROR);
                                // Outside a model run a series file that does not exist is skipped
                                // silently, leaving the path, column and series unset; inside a
                                // model run the reader is opened regardless and a missing file
                                // surfaces as an exception.
                                if (File.Exists(inflowSeriesFile) || callFromModel)
                                {
                                    valleyDamedReservoir.NaturalInflowSeriesInfo.TimeSeriesFilePath = inflowSeriesFile;
                                    valleyDamedReservoir.NaturalInflowSeriesInfo.ColumnNumber = column;
                                    using (CalviNor.Shared.Domain.MOHIDTimeSeriesReader r = new CalviNor.Shared.Domain.MOHIDTimeSeriesReader(inflowSeriesFile, FileAccess.Read))
                                    {
                                        IList<CalviNor.Shared.Domain.TimeSeries> series = r.GetTimeSeries();
                                        if ((column >= 2 && column - 2 < series.Count) || callFromModel)
                                        {
                                            // A column number of N selects series[N - 2], so
                                            // column 2 maps to the first series. When called from
                                            // the model the bounds check is bypassed, so a column
                                            // below 2 or past the last series throws here rather
                                            // than being skipped.
                                            valleyDamedReservoir.NaturalInflowSeries = series[column - 2];
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Without an inflow series file only the default value applies.
                                valleyDamedReservoir.NaturalInflowSeries = null;
                            }
                        }

                        bool evaporation = false;
                        reservoirDataFile.GetData("EVAPORATION", ref evaporation);
                        if (evaporation)
                        {
                            // The evaporation branch follows the inflow pattern but also reads
                            // units. The else branch sets EvaporationActive to false explicitly.
                            valleyDamedReservoir.EvaporationActive = true;
                            double defaultEvaporation = 0.0;
                            if (reservoirDataFile.GetData("DEFAULT_EVAPORATION", ref defaultEvaporation)) valleyDamedReservoir.EvaporationSeriesInfo.DefaultValue = defaultEvaporation; else ModelUtils.LogMissingKeyword("DEFAULT_EVAPORATION", dataFile, ModelUtils.ErrorTypes.ERROR);
                            // The unit stays unset on the reservoir when EVAPORATION_UNITS is
                            // missing; this local default is never stored.
                            string evaporationUnits = "m/s";
                            if (reservoirDataFile.GetData("EVAPORATION_UNITS", ref evaporationUnits))
                                valleyDamedReservoir.EvaporationUnits = evaporationUnits;
                            string evaporationSeriesFile = "";
                            if (reservoirDataFile.GetData("EVAPORATION_TIME_SERIES", ref evaporationSeriesFile))
                            {
                                int column = 0;
                                // A missing EVAPORATION_COLUMN is logged and leaves column at 0,
                                // which the bounds test below rejects outside a model run.
                                if (!reservoirDataFile.GetData("EVAPORATION_COLUMN", ref column)) ModelUtils.LogMissingKeyword("EVAPORATION_COLUMN", dataFile, ModelUtils.ErrorTypes.ERROR);
                                if (File.Exists(evaporationSeriesFile) || callFromModel)
                                {
                                    valleyDamedReservoir.EvaporationSeriesInfo.TimeSeriesFilePath = evaporationSeriesFile;
                                    valleyDamedReservoir.EvaporationSeriesInfo.ColumnNumber = column;
                                    using (CalviNor.Shared.Domain.MOHIDTimeSeriesReader r = new CalviNor.Shared.Domain.MOHIDTimeSeriesReader(evaporationSeriesFile, FileAccess.Read))
                                    {
                                        IList<CalviNor.Shared.Domain.TimeSeries> series = r.GetTimeSeries();
                                        if ((column >= 2 && column - 2 < series.Count) || callFromModel)
                                        {
                                            // As with inflow, column N selects series[N - 2]; for
                                            // example, column 3 picks the second series in the
                                            // file.
                                            valleyDamedReservoir.EvaporationSeries = series[column - 2];
                                        }
                                    }
                                }
                            }
                            else
                            {
                                valleyDamedReservoir.EvaporationSeries = null;
                            }
                        }
                        else
                        {
                            valleyDamedReservoir.EvaporationActive = false;
                        }

                        bool precipitation = false;
                        reservoirDataFile.GetData("PRECIPITATION", ref precipitation);
                        if (precipitation)
                        {
                            // The precipitation branch mirrors the evaporation one: default value,
                            // optional units, then an optional series file with its column.
                            valleyDamedReservoir.PrecipitationActive = true;
                            double defaultPrecipitation = 0.0;
                            if (reservoirDataFile.GetData("DEFAULT_PRECIPITATION", ref defaultPrecipitation)) valleyDamedReservoir.PrecipitationSeriesInfo.DefaultValue = defaultPrecipitation; else ModelUtils.LogMissingKeyword("DEFAULT_PRECIPITATION", dataFile, ModelUtils.ErrorTypes.ERROR);
                            // As with evaporation, the m/s default here only applies to the local
                            // variable and is not copied when the keyword is absent.
                            string precipitationUnits = "m/s";
                            if (reservoirDataFile.GetData("PRECIPITATION_UNITS", ref precipitationUnits))
                                valleyDamedReservoir.PrecipitationUnits = precipitationUnits;
                            string precipitationSeriesFile = "";
                            if (reservoirDataFile.GetData("PRECIPITATION_TIME_SERIES", ref precipitationSeriesFile))
                            {
                                int column = 0;
                                // The column is still looked up and logged the same way even when
                                // the file turns out not to exist. Only the assignments below
                                // depend on File.Exists.
                                if (!reservoirDataFile.GetData("PRECIPITATION_COLUMN", ref column)) ModelUtils.LogMissingKeyword("PRECIPITATION_COLUMN", dataFile, ModelUtils.ErrorTypes.ERROR);
                                if (File.Exists(precipitationSeriesFile) || callFromModel)
                                {
                                    valleyDamedReservoir.PrecipitationSeriesInfo.TimeSeriesFilePath = precipitationSeriesFile;
                                    valleyDamedReservoir.PrecipitationSeriesInfo.ColumnNumber = column;

                                    using (CalviNor.Shared.Domain.MOHIDTimeSeriesReader r = new CalviNor.Shared.Domain.MOHIDTimeSeriesReader(precipitationSeriesFile, FileAccess.Read))
                                    {
                                        IList<CalviNor.Shared.Domain.TimeSeries> series = r.GetTimeSeries();
                                        if ((column >= 2 && column - 2 < series.Count) || callFromModel)
                                        {
                                            // The same column mapping applies, with series[N - 2]
                                            // taken for column N.
                                            valleyDamedReservoir.PrecipitationSeries = series[column - 2];
                                        }
                                    }
                                }
                            }
                            else
                            {
                                valleyDamedReservoir.PrecipitationSeries = null;
                            }
                        }
                        else
                        {
                            valleyDamedReservoir.PrecipitationActive = false;
                        }

                        bool ecologicalFlow = false;
                        reservoirDataFile.GetData("ECOLOGICAL_FLOW", ref ecologicalFlow);
                        if (ecologicalFlow)
                        {
                            // The ecological flow branch reads no units, unlike evaporation and
                            // precipitation. Its default is stored in
                            // EcologicalFlowSeriesInfo.DefaultValue.
                            valleyDamedReservoir.EcologicalFlowActive = true;
                            double defaultOutflow = 0.0;
                            if (reservoirDataFile.GetData("DEFAULT_ECOLOGICAL_FLOW", ref defaultOutflow)) valleyDamedReservoir.EcologicalFlowSeriesInfo.DefaultValue = defaultOutflow; else ModelUtils.LogMissingKeyword("DEFAULT_ECOLOGICAL_FLOW", dataFile, ModelUtils.ErrorTypes.ERROR);
                            string ecologicalFlowSeriesFile = "";
                            if (reservoirDataFile.GetData("ECOLOGICAL_FLOW_TIME_SERIES", ref ecologicalFlowSeriesFile))
                            {
                                int ecologicalFlowSeriesColumn = 0;
                                // Here the column is required only when
                                // ECOLOGICAL_FLOW_TIME_SERIES is present, even though the writer
                                // emits ECOLOGICAL_FLOW_COLUMN for every active source.
                                if (!reservoirDataFile.GetData("ECOLOGICAL_FLOW_COLUMN", ref ecologicalFlowSeriesColumn)) ModelUtils.LogMissingKeyword("ECOLOGICAL_FLOW_COLUMN", dataFile, ModelUtils.ErrorTypes.ERROR);
                                if (File.Exists(ecologicalFlowSeriesFile) || callFromModel)
                                {
                                    valleyDamedReservoir.EcologicalFlowSeriesInfo.TimeSeriesFilePath = ecologicalFlowSeriesFile;
                                    valleyDamedReservoir.EcologicalFlowSeriesInfo.ColumnNumber = ecologicalFlowSeriesColumn;
                                    using (CalviNor.Shared.Domain.MOHIDTimeSeriesReader r = new CalviNor.Shared.Domain.MOHIDTimeSeriesReader(ecologicalFlowSeriesFile, FileAccess.Read))
                                    {
                                        IList<CalviNor.Shared.Domain.TimeSeries> series = r.GetTimeSeries();
                                        if ((ecologicalFlowSeriesColumn >= 2 && ecologicalFlowSeriesColumn - 2 < series.Count) || callFromModel)
                                        {
                                            // Column N again maps to series[N - 2]. When called
                                            // from the model, the check is bypassed, so an
                                            // out-of-range column throws here.
                                            valleyDamedReservoir.EcologicalFlowSeries = series[ecologicalFlowSeriesColumn - 2];
                                        }
                                    }
                                }
                            }
                            else
                            {
                                valleyDamedReservoir.EcologicalFlowSeries = null;
                            }
                        }
                        else
                        {
                            valleyDamedReservoir.EcologicalFlowActive = false;
                        }

                        bool writeTimeSeries = false;
                        // TIME_SERIES defaults to true for calculated-level reservoirs, while
                        // imposed-level reservoirs never write time series.
                        if (reservoirDataFile.GetData("TIME_SERIES", ref writeTimeSeries))
                            valleyDamedReservoir.WriteTimeSeries = writeTimeSeries;
                        else
                            valleyDamedReservoir.WriteTimeSeries = true;
                    }
                    else
                    {
                        // NaN marks an imposed level that was not given; outside a model run the
                        // missing keyword is not reported and NaN is not stored.
                        double imposedLevel = double.NaN;
                        if (reservoirDataFile.GetData("IMPOSED_LEVEL", ref imposedLevel))
                            valleyDamedReservoir.ImposedLevel = imposedLevel;
                        else if (callFromModel)
                            ModelUtils.LogMissingKeyword("IMPOSED_LEVEL", dataFile, ModelUtils.ErrorTypes.ERROR);

                        // This is set regardless of any TIME_SERIES keyword in the block, so an
                        // imposed-level reservoir never produces time series output.
                        valleyDamedReservoir.WriteTimeSeries = false;
                    }

                    // Each reservoir is registered with the subsystem as soon as its block is
                    // read, so reading the same file twice adds the reservoirs again.
                    HydraulicStructuresHandler.AddWaterStructureToSubSystem(valleyDamedReservoir, subSystem);
                }
            }
        }

        public void Finalize(SubSystem subSystem)
        {

        }
    }
}
