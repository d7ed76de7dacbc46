/*
 * Advances three kinds of hydraulic connectors by one simulation step and answers cultivated-area
 * queries for irrigation units. ProcessPumpingStation, ProcessPowerPlant and ProcessFreeFlow each
 * copy CurrentFlowNew into CurrentFlowOld before overwriting it. They read logical-test results,
 * reservoir levels and neighbouring connector flows, so those values must already hold the current
 * step's state when the methods run. On the agricultural side, GetCultivatedAreasAtInstant loads
 * every cultivated area, keeps those of the requested units and narrows them by year through
 * FilterCultivatedAreasInUnitByYear. CalculateActiveCropDistribution and
 * CreateCultivatedAreaShapeFile both use that result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using CalviNor.LogicalTests.Domain;

using CalviNor.EnvironmentalMonitoring.Domain;

using CalviNor.Studio.Domain.HydroGeologicalModelingAssistant;

using DotSpatial.Projections;

using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;

using PT.FrameworkIntegration.DAL;

using CalviNor.HydraulicStructures.Domain;
using CalviNor.HydraulicStructures.DAL;

using NetTopologySuite.Operation.Buffer;

using GeoAPI.Geometries;

using System.Data;

using Shapes = NetTopologySuite.Geometries;

namespace CalviNor.HydraulicStructures.Business
{
    public static partial class HydraulicStructuresHandler
    {
        #region Model related methods

        #region Model elements processing methods

        #region ProcessPumpingStation

        /// <summary>
        /// Sets each pump ON or OFF, then sums the flow of the running pumps and sets each pump's
        /// energy use. Pumps must be non-empty, because the first pump's IsOptimized flag decides
        /// the mode for the whole station.
        /// </summary>
        public static void ProcessPumpingStation(PumpingStation pumpingStation, double timeStep)
        {
            pumpingStation.CurrentFlowOld = pumpingStation.CurrentFlowNew;

            //Activation of pumps

            if (pumpingStation.Pumps[0].IsOptimized)
            {
                var flow = pumpingStation.Pumps[0].OptimizedFlow;

                // Pumps switch on in list order until their nominal flows cover the optimized
                // flow, so the last pump switched on may overshoot. Example: optimized 5 with
                // three pumps of nominal 3 turns on the first (5 left, then 2) and the second (2
                // left, then -1), and leaves the third OFF.
                foreach (var pump in pumpingStation.Pumps)
                {
                    if (flow > 0)
                    {
                        pump.PumpState = Pump.PumpStates.ON;
                        flow -= pump.NominalFlow;
                    }
                    else
                    {
                        pump.PumpState = Pump.PumpStates.OFF;
                    }
                }
            }
            else
            {
                if (pumpingStation.To is ValleyDamedReservoir && ((ValleyDamedReservoir)pumpingStation.To).IsExternalReforce)
                {
                    foreach (var pump in pumpingStation.Pumps)
                    {
                        pump.PumpState = pumpingStation.ExternalReforcingOn ? Pump.PumpStates.ON : Pump.PumpStates.OFF;
                    }
                }
                else
                {
                    foreach (var pump in pumpingStation.Pumps)
                    {
                        // The start test is checked first, so it wins when both tests are TRUE.
                        // When neither is TRUE the pump keeps its state from the previous step,
                        // which gives on/off hysteresis.
                        if (pump.StartOperationCondition.CurrentResult == LogicalTest.Results.TRUE)
                        {
                            pump.PumpState = Pump.PumpStates.ON;
                        }
                        else if (pump.StopOperationCondition.CurrentResult == LogicalTest.Results.TRUE)
                        {
                            pump.PumpState = Pump.PumpStates.OFF;
                        }
                        else
                        {
                            //maintain status
                        }
                    }
                }
            }

            //Flow calculation

            pumpingStation.CurrentFlowNew = 0;

            // The static head the pumps must overcome: either up to a fixed level or up to the
            // destination's level, measured from the source level.
            double difference;

            if (pumpingStation.PumpsToFixedLevel)
                difference = pumpingStation.FixedLevel - pumpingStation.From.GetLevelFromVolume(pumpingStation.From.CurrentVolume);
            else
                difference = pumpingStation.To.GetLevelFromVolume(pumpingStation.To.CurrentVolume) - pumpingStation.From.GetLevelFromVolume(pumpingStation.From.CurrentVolume);
            
            foreach (var pump in pumpingStation.Pumps)
            {
                if (pump.PumpState == Pump.PumpStates.ON)
                {
                    // Total head for this pump, which is the static head plus the pump's own head
                    // loss.
                    var headLoss = difference + pump.HeadLoss;

                    // The pump curve has two straight segments: (head 0, flow 2·NominalFlow) to
                    // (NominalHeight, NominalFlow), then (NominalHeight, NominalFlow) to
                    // (1.33·NominalHeight, 0). The variables are named as in the call and not by
                    // axis, because LinearInterpolation takes (x0, y0, x1, y1, x).
                    var x0 = 0;
                    var x1 = 2 * pump.NominalFlow;
                    var y0 = pump.NominalHeight;
                    var y1 = pump.NominalFlow;
                    var x2 = 1.33 * pump.NominalHeight;
                    var y2 = 0;

                    double result;
                    // Example with NominalFlow 2 and NominalHeight 10: head 5 falls on the first
                    // segment, giving 4 + (5·2 − 5·4)/10 = 3. Head 11.65 falls on the second
                    // segment, giving 2 + (1.65·0 − 1.65·2)/3.3 = 1.
                    if (headLoss < pump.NominalHeight)
                        result = LinearInterpolation(x0, x1, y0, y1, headLoss);
                    else
                        result = LinearInterpolation(y0, y1, x2, y2, headLoss);

                    pumpingStation.CurrentFlowNew += result;

                    // Hydraulic power is g times flow times total head, divided by the pump
                    // efficiency. An efficiency of zero would make this infinite.
                    pump.CurrentEnergyConsumption = result * 9.81 * headLoss / pump.Efficiency;
                }
                else
                {
                    pump.CurrentEnergyConsumption = 0;
                }
            }
        }

        #endregion

        #region ProcessPowerPlant

        /// <summary>
        /// Works out how much water the plant must release, then hands that amount to
        /// routeFlowThroughTurbines. Only a ChannelReach or a ValleyDamedReservoir is accepted as
        /// destination.
        /// </summary>
        public static void ProcessPowerPlant(PowerPlant powerPlant, double timeStep)
        {
            powerPlant.CurrentFlowOld = powerPlant.CurrentFlowNew;

            if (powerPlant.To is ChannelReach)
            {
                //sum inflow to river
                var inflow = 0.0;
                // Adds the current flows of the connections leaving the destination reach. The
                // release therefore covers what the reach passes on downstream, plus its consumers
                // and losses, minus precipitation.
                foreach (var inflowConnection in powerPlant.To.OutflowConnections)
                {
                    inflow += inflowConnection.CurrentFlowNew;
                }

                //sum outflow to demand
                var consumption = 0.0;
                foreach (var demand in powerPlant.To.WaterConsumers)
                {
                    consumption += demand.CurrentFlow;
                }

                var evaporationAndLosses = 0.0;
                if (powerPlant.To.EvaporationActive)
                    evaporationAndLosses += powerPlant.To.CurrentEvaporationFlow;

                var precipitaion = 0.0;
                if (powerPlant.To.PrecipitationActive)
                    precipitaion += powerPlant.To.CurrentPrecipitationFlow;

                // Clamped at zero, so heavy precipitation never produces a negative release.
                var totalFlow = Math.Max(inflow + consumption + evaporationAndLosses + powerPlant.To.CurrentLossFlow - precipitaion, 0); 

                routeFlowThroughTurbines(powerPlant, totalFlow);
            }
            else if (powerPlant.To is ValleyDamedReservoir)
            {
                var damedReservoir = powerPlant.To as ValleyDamedReservoir;

                var totalFlow = 0.0;

                if (powerPlant.Turbines[0].IsOptimized)
                {
                    totalFlow = powerPlant.Turbines[0].OptimizedFlow;
                }
                else
                {
                    // The external-reinforcement release sums the nominal flow of every turbine in
                    // the list, whatever its status type.
                    if (((ValleyDamedReservoir)powerPlant.To).IsExternalReforce)
                    {
                        totalFlow = powerPlant.ExternalReforcingOn ? powerPlant.Turbines.Sum(t => t.NominalFlow) : 0;
                    }
                    else
                    {
                        // Only available turbines with both conditions set count here. The stop
                        // condition is required to exist but is not evaluated; a turbine
                        // contributes its nominal flow only when its start test is TRUE.
                        foreach (var t in powerPlant.Turbines.Where(x => x.TurbineStatusType == Turbine.TurbineStatusTypes.Available))
                            if (t.StartOperationCondition != null && t.StopOperationCondition != null)
                                if (t.StartOperationCondition.CurrentResult == LogicalTest.Results.TRUE)
                                {
                                    totalFlow += t.NominalFlow;
                                }
                    }
                }
                routeFlowThroughTurbines(powerPlant, totalFlow);
            }
            else
            {
                throw new NotImplementedException("Invalid to connector");
            }
        }

        /// <summary>
        /// Fills the available turbines in list order, each up to its nominal flow. The first point
        /// of each turbine's efficiency curve acts as its minimum flow.
        /// </summary>
        private static void routeFlowThroughTurbines(PowerPlant powerPlant, double totalFlow)
        {
            // CurrentFlowNew holds the full requested release, while CurrentTurbinedFlow gathers
            // only what the turbines take. The two differ when the turbines cannot absorb
            // everything.
            powerPlant.CurrentFlowNew = totalFlow;
            powerPlant.CurrentTurbinedFlow = 0;

            foreach (var t in powerPlant.Turbines.Where(x => x.TurbineStatusType == Turbine.TurbineStatusTypes.Available))
            {
                if (totalFlow >= t.TurbineEfficiencies[0].Flow)
                {
                    var flow = Math.Min(totalFlow, t.NominalFlow);
                    powerPlant.CurrentTurbinedFlow += flow;
                    calculateCurrentEnergyProduction(t, flow);
                    totalFlow -= flow;
                    t.TurbineState = Turbine.TurbineStates.ON;
                }
                else
                {
                    // Dropping the remainder to zero means no later turbine can take this water,
                    // so every following turbine with a non-zero minimum flow also goes OFF.
                    // Example: 7 to route over two turbines of nominal 4 whose second has minimum
                    // 3.5 gives 4 turbined, then 3 < 3.5, so the second is OFF.
                    totalFlow = 0;
                    t.CurrentEnergyProduction = 0;
                    t.TurbineState = Turbine.TurbineStates.OFF;
                }
            }
        }

        /// <summary>
        /// Calculates the current energy production of the turbine from its efficiency curve
        /// and the current reference height.
        /// </summary>
        private static void calculateCurrentEnergyProduction(Turbine turbine, double currentTurbineFlow)
        {
            // Finds the first curve point whose flow is at least the turbine flow, starting from
            // index 1. The efficiency points must be ordered by rising flow, and the flow must not
            // exceed the last point, or the index runs past the list.
            int j = 1;
            while (currentTurbineFlow > turbine.TurbineEfficiencies[j].Flow)
                j++;

            // Example: points (1, 100 kW) and (4, 500 kW) at flow 2.5 give 100 + (1.5·500 −
            // 1.5·100)/3 = 300.
            double turbinePowerPerEnergyConst = LinearInterpolation(turbine.TurbineEfficiencies[j - 1].Flow, 
                turbine.TurbineEfficiencies[j - 1].GeneratorOutputInKW, turbine.TurbineEfficiencies[j].Flow,
                turbine.TurbineEfficiencies[j].GeneratorOutputInKW, currentTurbineFlow);
            
            double currentReferenceHeight = turbine.NominalHeight;

            // Upstream reservoir: the head is the reservoir level above the turbine axis. Example:
            // level 110, axis 60, nominal head 40 gives head 50, so 300 kW is scaled to 375.
            if (turbine.PowerPlant.From is ValleyDamedReservoir) //Dam to turbine
            {
                currentReferenceHeight = turbine.PowerPlant.From.CurrentLevel - turbine.AxisLevel;
            }
            else if (turbine.PowerPlant.To is ValleyDamedReservoir && turbine.TurbineType != Turbine.TurbineTypes.Reaction) //turbine to dam
            {
                // Downstream reservoir for non-reaction turbines: water standing above the axis
                // reduces the nominal head, and a tail level below the axis leaves the head
                // unchanged.
                currentReferenceHeight = turbine.NominalHeight - Math.Max(0, turbine.PowerPlant.To.CurrentLevel - turbine.AxisLevel);
            }

            turbine.CurrentEnergyProduction = (currentReferenceHeight / turbine.NominalHeight) * turbinePowerPerEnergyConst;
        }

        /// <summary>
        /// Straight line through (x0, y0) and (x1, y1), evaluated at x, including values outside
        /// the segment. Equal x0 and x1 divide by zero.
        /// </summary>
        public static double LinearInterpolation(double x0, double y0, double x1, double y1, double x)
        {
            return y0 + ((x - x0) * y1 - (x - x0) * y0) / (x1 - x0);
        }

        #endregion

        #region ProcessFreeFlow

        /// <summary>
        /// Process
        /// </summary>
        public static void ProcessFreeFlow(FreeFlowConnector freeFlowConnector, double timeStep)
        {
            // Moves water toward the lower side so that the levels tend to equalize, limited by
            // MaximumFlow in either direction. A positive result means flow from From to To, a
            // negative one the reverse.
            freeFlowConnector.CurrentFlowOld = freeFlowConnector.CurrentFlowNew;

            var volumeFrom = 0.0;
            var volumeTo = 0.0;

            var differenceVolumeInTime = 0.0;

            //Is Flow Going From origin to Destination
            if (freeFlowConnector.From.CurrentLevel > freeFlowConnector.To.CurrentLevel)
            {
                volumeFrom = freeFlowConnector.To.CurrentVolume;
                // The volume the destination would hold at the origin's level, taken from the
                // destination's own level–volume curve.
                volumeTo = freeFlowConnector.To.GetVolumeFromLevel(freeFlowConnector.From.CurrentLevel);

                // Only half the volume gap is used. Example: 1000 now and 1600 at the origin's
                // level give 300; over a time step of 60 that is 5, which MaximumFlow 4 caps at 4.
                differenceVolumeInTime = (volumeTo - volumeFrom) / 2;

                freeFlowConnector.CurrentFlowNew = Math.Min(freeFlowConnector.MaximumFlow, differenceVolumeInTime / timeStep);
            }
            else //Is Flow Going From Destination to Origin
            {
                // Equal levels also land in this branch, where the origin's volume at its own
                // level gives a gap near zero and so almost no flow.
                volumeFrom = freeFlowConnector.From.CurrentVolume;
                volumeTo = freeFlowConnector.From.GetVolumeFromLevel(freeFlowConnector.To.CurrentLevel);

                differenceVolumeInTime = (volumeTo - volumeFrom) / 2;

                freeFlowConnector.CurrentFlowNew = Math.Max(-1 * freeFlowConnector.MaximumFlow, -1 * differenceVolumeInTime / timeStep);
            }
        }

        #endregion
        #endregion

        #endregion

        #region Other methods

        /// <summary>
        /// Calculates the relative preference based on the current list of Cultivated Areas 
        /// for the nominal conditions
        /// </summary>
        /// <param name="scope"></param>
        /// <param name="nunit"></param>
        /// <param name="refDate"></param>
        /// <param name="considerPreviousYearsForPermanent"></param>
        public static IList<Tuple<double, double, Crop, IrrigationMethod>> CalculateActiveCropDistribution(ISessionScope scope,
            IrrigationUnit nunit, DateTime refDate, bool considerPreviousYearsForPermanent)
        {
            // Each returned tuple holds the share of total area, the absolute area, the crop and
            // the irrigation method.
            IList<CultivatedArea> cls = GetCultivatedAreasAtInstant(scope, new List<IrrigationUnit>() { nunit }, refDate, considerPreviousYearsForPermanent);

            var cpreference = new List<Tuple<double, double, Crop, IrrigationMethod>> { };

            var totalArea = cls.Sum(x => x.Area);

            // Areas are grouped by the pair of crop and method. A null method forms its own group.
            // Example: 30 and 10 of maize by drip plus 60 of wheat gives shares 0.4 and 0.6.
            var areasByCropAndMethod = cls.GroupBy(x => new { x.Crop, x.IrrigationMethod }).Select(g => new
            {
                Crop = g.Key.Crop,
                Method = g.Key.IrrigationMethod,
                TotalArea = g.Sum(x => x.Area),
                RelativeArea = g.Sum(x => x.Area) / totalArea

            }).ToList();

            foreach (var v in areasByCropAndMethod)
            {
                var t = v.Method != null ? v.Method.ToString() : "";
                var t2 = v.Crop != null ? v.Crop.ToString() : "";

               cpreference.Add(new Tuple<double, double, Crop, IrrigationMethod>(v.RelativeArea, v.TotalArea, v.Crop, v.Method));
            }

            // No cultivated areas gives an empty list. Groups whose areas sum to zero give NaN
            // shares.
            return cpreference;
        }

        /// <summary>
        /// Filters the cultivated areas to those relevant for the year of the given date.
        /// </summary>
        /// <param name="allCultivatedAreas"></param>
        /// <param name="dateTime"></param>
        /// <param name="considerPreviousYearsForPermanent"></param>
        /// <returns></returns>
        public static IList<CultivatedArea> FilterCultivatedAreasInUnitByYear(IList<CultivatedArea> allCultivatedAreas, DateTime dateTime, bool considerPreviousYearsForPermanent)
        {
            // Starts with the areas planted in the reference year.
            var cultivatedAreas = allCultivatedAreas.Where(x => x.PlantationYear == dateTime.Year).ToList();

            if (considerPreviousYearsForPermanent)
            {
                var ius1 = cultivatedAreas.Select(x => x.IrrigationUnit).ToList();
                var ius2 = allCultivatedAreas.Select(x => x.IrrigationUnit).ToList();
                // Irrigation units that have areas in the input but none in the reference year,
                // each listed once.
                var withOutInscription = ius2.Except(ius1).ToList();

                // For each unit, this adds the areas from that unit's latest earlier plantation
                // year. It is done only for units in the withOutInscription list, that is, units
                // with no areas registered this year.
                var cultivatedAreasWithNoInscriptionThisYear = allCultivatedAreas.Where(x => dateTime.Year - x.PlantationYear >= 1 && withOutInscription.Contains(x.IrrigationUnit))
                                                                                  .OrderBy(iu => iu.PlantationYear)
                                                                                  .GroupBy(iu => iu.IrrigationUnit);

                foreach (var ca in cultivatedAreasWithNoInscriptionThisYear)
                {
                    // Groups keep the year ordering applied before grouping, so Last gives the
                    // unit's most recent year before the reference year. Later years are excluded
                    // by the condition of at least one year earlier.
                    int year = ca.Last().PlantationYear;

                    foreach (var cawas in ca.Where(x => x.PlantationYear == year))
                        cultivatedAreas.Add(cawas);
                }
            }

            // Permanent-crop areas of any year are added back. Crop must be loaded on every area,
            // and Union drops areas already selected.
            var permanentCultivatedAreas = allCultivatedAreas.Where(x => x.Crop.Permanent == true).ToList(); //if is permanent we still need the information

            return cultivatedAreas.Union(permanentCultivatedAreas).ToList();
        }

        /// <summary>
        /// Creates a Vector File with the Cultivated Area distribution across the system
        /// </summary>
        public static void CreateCultivatedAreaShapeFile(ISessionScope scope, IList<IrrigationUnit> irrigationUnits, DateTime dateTime, string fileName, bool ConvertBackToTORRENIACoordSys, bool considerPreviousYearsForPermanent)
        {
            // Writes the chosen areas' geometries as a shapefile and their attributes as a
            // matching dBase table, with rows in the same order as the shapes.
            IList<CultivatedArea> cls = GetCultivatedAreasAtInstant(scope, irrigationUnits, dateTime, considerPreviousYearsForPermanent);

            // The shapefile writer receives the path without its extension and derives the file
            // names from it.
            var file = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName));

            var ct = new CoordinateTransformation();
            // Target system for the optional reprojection, given as a Proj4 Transverse Mercator
            // definition. The source is WGS 84.
            ct.Target = DotSpatial.Projections.ProjectionInfo.FromProj4String(" +x_0=200103 +y_0=299822 +lat_0=39.6666666666667 +lon_0=-8.13190611111111 +proj=tmerc +a=6378388 +b=6356911.94612795 +no_defs");
            ct.Source = KnownCoordinateSystems.Geographic.World.WGS1984;

            IList<IGeometry> ls = new List<IGeometry>();

            foreach (var ca in cls)
            {
                var geometry = ca.Geometry;

                if (ConvertBackToTORRENIACoordSys)
                    geometry = GeometryTransform.TransformGeometry(geometry, ct.Source, ct.Target, GeometryFactory.Default);

                ls.Add(geometry);
            }

            var gc = new GeometryCollection(ls.ToArray());

            var dBaseHeader1 = new DbaseFileHeader();

            dBaseHeader1.AddColumn("Crop", 'C', 64, 0);
            dBaseHeader1.AddColumn("Year", 'N', 4, 0);
            dBaseHeader1.AddColumn("Method", 'C', 64, 0);
            dBaseHeader1.AddColumn("Area [ha]", 'N', 32, 4);

            // The record count is set before writing, from the number of geometries, and matches
            // the one row written per area below.
            dBaseHeader1.NumRecords = gc.Geometries.Count();

            var sw = new ShapefileWriter(Geometry.DefaultFactory);
            sw.Write(file, gc);
            
            // The table path comes from replacing ".shp" in fileName, so fileName is expected to
            // contain that extension.
            var dBaseWriter = new DbaseFileWriter(fileName.Replace(".shp", ".dbf"));
            dBaseWriter.Write(dBaseHeader1);

            var hsDAL = new HydraulicStructuresDAL(scope);
            foreach (var ca in cls)
            {
                // Each area is fetched again by ID with Crop and IrrigationMethod loaded, so their
                // names are available for the row.
                var ca1 = hsDAL.CultivatedArea.GetByID(ca.ID, new string[] { "Crop", "IrrigationMethod" });

                // Values are added in the order of the header columns: crop, year, method, area.
                var p = new ArrayList();

                p.Add(ca1.Crop.Name); //The software name for the crop (not the description)
                // The year goes into a numeric column, so it is written as a double.
                p.Add(Convert.ToDouble(ca1.PlantationYear));

                if (ca1.IrrigationMethod != null)
                    p.Add(ca1.IrrigationMethod.Name); //The software name for the irrigation method (not the description)
                else
                    p.Add("");

                // Dividing by 10000 turns square metres into hectares, matching the "Area [ha]"
                // column.
                p.Add(ca1.Area / 10000); //The area in campaign in hectares

                dBaseWriter.Write(p);
            }

            dBaseWriter.Close();
        }

        /// <summary>
        /// Loads every cultivated area with its Crop once, then keeps those that GetCultivatedAreas
        /// selects for each requested unit. Union removes areas shared by several units, and the
        /// year filter runs last. An empty unit list yields an empty result.
        /// </summary>
        private static IList<CultivatedArea> GetCultivatedAreasAtInstant(ISessionScope scope, IList<IrrigationUnit> irrigationUnits, DateTime dateTime, bool considerPreviousYearsForPermanent)
        {
            IList<CultivatedArea> ls = new List<CultivatedArea>();

            var hsDAL = new HydraulicStructuresDAL(scope);

            var allCultivatedAreas = hsDAL.CultivatedArea.GetAll(new string[] { "Crop" });

            foreach (var iu in irrigationUnits)
            {
                ls = ls.Union(GetCultivatedAreas(iu, allCultivatedAreas)).ToList();
            }

            ls = FilterCultivatedAreasInUnitByYear(ls, dateTime, considerPreviousYearsForPermanent);
            
            return ls;
        }

        #endregion
    }
}
