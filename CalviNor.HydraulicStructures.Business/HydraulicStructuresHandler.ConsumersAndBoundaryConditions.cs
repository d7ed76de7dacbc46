/*
 * Sets water consumer flows, prepares consumption input files and creates or loads reservoir
 * boundary-condition series for the hydraulic structures handler. During a run,
 * UpdateWaterConsumerFlow and UpdateExternalWaterConsumerFlow set one time step's flow on a
 * consumer, and the external variant also adds that flow to an accumulated volume. Before a run,
 * generic consumers' flow series are written to .srm files and their series info is pointed at
 * those files. InitializeReservoirBoundaryConditions saves a station named after the reservoir,
 * and the natural inflow and ecological flow lookups later find its series by that name, the
 * parameter name and the scenario.
 */
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using GeoAPI.Geometries;
using PT.FrameworkIntegration.DAL;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CalviNor.HydraulicStructures.Business
{
    public static partial class HydraulicStructuresHandler
    {
        // A unit's cultivated areas are those of the unit itself and of the units below it
        private static IList<CultivatedArea> GetCultivatedAreas(IrrigationUnit irrigationUnit, IList<CultivatedArea> allAreas)
        {
            // An area is linked to its unit (IrrigationUnit) and that unit to the ones above it
            // (ParentUnit), so the area belongs to every unit on that chain.
            return allAreas.Where(ca =>
            {
                // Walks from the area's own unit up through each ParentUnit, so an area in a
                // sub-unit also counts for the sub-unit's parent and grandparent.
                for (var unit = ca.IrrigationUnit; unit != null; unit = unit.ParentUnit)
                    if (unit.ID == irrigationUnit.ID)
                        return true;
                // The top of the chain was reached without meeting the requested unit's ID, so the
                // area belongs to an unrelated branch.
                return false;
            }).ToList();
        }

        /// <summary>
        /// </summary>
        /// <param name="waterConsumer"></param>
        /// <param name="instant"></param>
        public static void UpdateWaterConsumerFlow(WaterConsumer waterConsumer, DateTime instant)
        {
            // Reads the consumer's flow for this instant from its series, passing the series
            // info's DefaultValue to GetTimeSeriesValue.
            double flow = GetTimeSeriesValue(waterConsumer.FlowTimeSeries, waterConsumer.FlowTimeSeriesInfo.DefaultValue, instant);
            // Only a valley dammed reservoir source can cut supply; consumers on any other source
            // keep the flow read from the series.
            if (waterConsumer.Source is ValleyDamedReservoir)
            {
                var source = waterConsumer.Source as ValleyDamedReservoir;
                // When the reservoir is below its minimum exploration level, the consumer gets
                // zero flow for this step and a message naming it is printed.
                if (source.CurrentLevel < source.MinimumExplorationLevel)
                {
                    Console.WriteLine("Water not supplied to consumer:" + waterConsumer.Name);
                    flow = 0.0;
                }
            }
            waterConsumer.SetNewFlow(flow);
        }

        /// <summary>
        /// Atualiza os consumos para uma reserva externa
        /// </summary>
        /// <param name="subSystem"></param>
        /// <param name="waterConsumer"></param>
        /// <param name="instant"></param>
        /// <param name="timeStep"></param>
        public static void UpdateExternalWaterConsumerFlow(SubSystem subSystem, ReservoirReforce waterConsumer, DateTime instant, double timeStep)
        {
            // Single throws unless exactly one connector runs from this consumer to a reservoir,
            // so a missing or duplicated link fails here rather than giving a wrong flow.
            var connector = subSystem.WaterObjectConnectores.Where(wc => wc.UpstreamObject == waterConsumer && wc.DownstreamObject.WaterStructureType == WaterStructure.WaterStructureTypes.Reservoir).Single();

            double flow;
            // The active window includes StartDate and excludes EndDate; outside it the consumer
            // takes no water even if the connector carries flow.
            if (waterConsumer.StartDate <= instant && waterConsumer.EndDate > instant)
                flow = connector.CurrentFlowNew;
            else
                flow = 0.0;

            waterConsumer.SetNewFlow(flow);
            // The volume grows by flow times step length, e.g. a flow of 2 over a timeStep of 3600
            // adds 7200, in the flow's units multiplied by timeStep's time units.
            waterConsumer.AccumulatedVolume += flow * timeStep;
        }

        /// <summary>
        /// Cria cenários de consumo para cada consumidor não agrícola
        /// </summary>
        /// <param name="scope"></param>
        /// <param name="consumers"></param>
        /// <param name="startInstant"></param>
        /// <param name="endInstant"></param>
        /// <param name="baseDirectory"></param>
        public static void CreateConsumptionCenarioForGenericConsumers(ISessionScope scope, IList<WaterConsumer> consumers, DateTime startInstant, DateTime endInstant, string baseDirectory)
        {
            foreach (WaterConsumer consumer in consumers)
            {
                // The consumer is reconnected to the session before its series and type are read.
                scope.Reconnect(consumer);
                // Consumers without a flow series are skipped and keep their existing
                // FlowTimeSeriesInfo.
                if (consumer.FlowTimeSeries != null)
                {
                    // The type comes before the name in the file name because of the {1}-{0}
                    // order, e.g. type X and name A give GenericConsumer-X-A.srm in baseDirectory.
                    string serieFilename = Path.Combine(baseDirectory, string.Format("GenericConsumer-{1}-{0}.srm", consumer.Name, consumer.WaterConsumerType));
                    // A cyclic series is written in the monthly cyclic form with one column named
                    // Flow; any other series is written from its values with its own parameter.
                    if (consumer.FlowTimeSeries.IsCyclic)
                    {
                        IList<string> parameterNames = new List<string>();
                        parameterNames.Add("Flow");

                        IList<TimeSeries> timeSeries = new List<TimeSeries>();
                        timeSeries.Add(consumer.FlowTimeSeries);

                        MOHIDTimeSeriesReader.WriteTimeSeriesCyclicMonth(consumer.Name, consumer.Geometry as IPoint, null, parameterNames, timeSeries, serieFilename);
                    }
                    else
                    {
                        MOHIDTimeSeriesReader.WriteTimeSeries(consumer.Name, consumer.Geometry as IPoint, consumer.FlowTimeSeries.Parameter, null, consumer.FlowTimeSeries.Values, serieFilename);
                    }
                    // The consumer's series info is replaced so that it points at the file just
                    // written, reading column 0 and falling back to 0.0.
                    consumer.FlowTimeSeriesInfo = new TimeSeriesInformation();
                    consumer.FlowTimeSeriesInfo.TimeSeriesFilePath = serieFilename;
                    consumer.FlowTimeSeriesInfo.DefaultValue = 0.0;
                    consumer.FlowTimeSeriesInfo.ColumnNumber = 0;
                }
            }
        }

        /// <summary>
        /// Método que retorna uma listagem de áreas cultivadas para uma dada associação de UR e um dado ano
        /// </summary>
        /// <param name="sessionScope"></param>
        /// <param name="year"></param>
        /// <param name="irrigationSubBlocks"></param>
        /// <returns></returns>
        public static IList<CultivatedArea> GetAreasForYearAndIrrigationUnits(ISessionScope sessionScope, int year, IList<IrrigationUnit> irrigationSubBlocks, bool considerPreviousYearsForPermanent = true)
        {
            IHydraulicStructuresDAL hydraulicStructureDAL = new HydraulicStructuresDAL(sessionScope);
            // All cultivated areas are loaded once, with "Crop" passed to GetAll, and every unit
            // below is filtered from this same list.
            IList<CultivatedArea> allAreas = hydraulicStructureDAL.CultivatedArea.GetAll(new string[] { "Crop" });
            IList<CultivatedArea> filteredAreas = new List<CultivatedArea>();

            // Each unit contributes its own areas and its descendants' areas, filtered for 1
            // January of the requested year; an empty unit list gives an empty result.
            foreach (IrrigationUnit subIrrigationUnit in irrigationSubBlocks)
            {
                // Union drops repeats, so an area reached through two listed units, e.g. a parent
                // and its child, appears once in the result.
                filteredAreas = filteredAreas.Union(FilterCultivatedAreasInUnitByYear(GetCultivatedAreas(subIrrigationUnit, allAreas), new DateTime(year, 1, 1), considerPreviousYearsForPermanent)).ToList();
            }

            return filteredAreas;
        }

        public static void CreateConsumptionCenario(ISessionScope sessionScope, IList<IrrigationWaterConsumption> agricultureWaterConsumerOptions,
                                                            SimulationScenario simulationScenario, DateTime startInstant, DateTime endInstant, string baseDirectory)
        {
            throw new Exception("Missing update code");
        }


        /// <summary>
        /// Combines theoretical and observed monthly needs for the area into a demand for the
        /// date's month, weighted by the consumption's percentages and adjusted for own sources and
        /// distribution losses.
        /// </summary>
        public static double GetWaterNeeds(IrrigationWaterConsumption waterConsumption, IrrigationMethod irrigationMethod, double area, WaterNeeds waterNeedT, WaterNeeds waterNeedR, DateTime timeSeriesDateTime)
        {
            double theorical = 0;
            if (waterNeedT != null)
            {
                // The theoretical need is scaled up by the method's efficiency, e.g. area 10 with
                // a monthly value of 5 and 80% efficiency gives 50 / 0.8 = 62.5.
                theorical = area * GetMontlyValue(waterNeedT.WaterNeedsValues, timeSeriesDateTime);
                if (irrigationMethod != null && irrigationMethod.Efficiency != 0)
                    theorical /= irrigationMethod.Efficiency / 100.0;
                else
                    theorical /= 0.7;//assume irrigation method uses decrete dripping aspersion irrigation method
            }

            double observed = 0;
            if (waterNeedR != null)
            {
                observed = area * GetMontlyValue(waterNeedR.WaterNeedsValues, timeSeriesDateTime);
                //The observed value is already defined as the value actually used in the corresponding irrigation method
            }

            // With 50% theoretical and 50% observed, 62.5 and an observed 40 (area 10 × 4) give
            // 31.25 + 20 = 51.25; a missing needs record contributes 0.
            double waterNeeds = (waterConsumption.PercentageTheoreticIrrigation / 100.0) * theorical + (waterConsumption.PercentageObservedIrrigation / 100.0) * observed;
            // A 20% own-source share takes 51.25 down to 51.25 × 0.8 = 41; zero or negative
            // percentages leave the value untouched.
            if (waterConsumption.PercentageSelfSources > 0)
            {
                //remove percentage that comes from other sources 
                waterNeeds *= (1.0 - (waterConsumption.PercentageSelfSources / 100.0));
            }

            // A 10% distribution loss then raises 41 to 41 × 1.1 = 45.1, the amount returned in
            // the example.
            if (waterConsumption.DistributionLossPercentage > 0)
            {
                //add percentage lost in distribution (extraction from other sources)
                waterNeeds *= (1.0 + (waterConsumption.DistributionLossPercentage / 100.0));
            }

            return waterNeeds;
        }


        /// <summary>
        ///  Method to calculate natural inflow for a reservoir
        /// </summary>
        public static void CalculateRevoirNaturalInflow(ISessionScope scope, ValleyDamedReservoir valleyDamedReservoir, SimulationScenario hidrologicalScenario)
        {
            ISharedDAL iSharedDAL = new SharedDAL(scope);
            // The series is matched by station name equal to the reservoir name, the natural
            // inflow parameter and the scenario; SingleOrDefault throws if more than one matches.
            valleyDamedReservoir.NaturalInflowSeries = iSharedDAL.TimeSeries.GetAllQueryable().SingleOrDefault(
                                                    x => x.MonitoringStation.Name == valleyDamedReservoir.Name &&
                                                    x.Parameter.Name == NATURALINFLOW && x.SimulationScenario == hidrologicalScenario);

            if (valleyDamedReservoir.NaturalInflowSeries != null)
            {
                valleyDamedReservoir.NaturalInflowActive = true;
                valleyDamedReservoir.NaturalInflowSeriesInfo = new TimeSeriesInformation();
                // Stored series are read from column 2 with 0.0 as the default value.
                valleyDamedReservoir.NaturalInflowSeriesInfo.ColumnNumber = 2;
                valleyDamedReservoir.NaturalInflowSeriesInfo.DefaultValue = 0.0;
            }
            else
            {
                // Without a stored series, the inflow is still marked active but uses twelve zero
                // monthly values, so the reservoir receives no natural inflow.
                valleyDamedReservoir.NaturalInflowActive = true;
                valleyDamedReservoir.NaturalInflowSeriesInfo = new TimeSeriesInformation();
                valleyDamedReservoir.NaturalInflowSeriesInfo.ColumnNumber = 2;
                valleyDamedReservoir.NaturalInflowSeriesInfo.DefaultValue = 0.0;
                valleyDamedReservoir.NaturalInflowSeries = InitializeMontlhyTimeSeries();
            }
        }

        public static TimeSeries InitializeMontlhyTimeSeries()
        {
            TimeSeries timeSeries = new TimeSeries();
            // The series is cyclic, so the year 1900 on its dates only carries the month; each
            // month from January to December gets a value of 0.0 dated on its first day.
            timeSeries.IsCyclic = true;
            for (int i = 1; i <= 12; i++)
            {
                timeSeries.AddSeriesValue(new TimeSeriesValue(new DateTime(1900, i, 1), 0.0));
            }
            return timeSeries;
        }

        public static TimeSeries InitializeMontlhyTimeSeries(Parameter parameter)
        {
            // Builds on the parameterless overload, so the result is still the cyclic twelve-month
            // zero series, now tagged with the parameter.
            TimeSeries timeSeries = HydraulicStructuresHandler.InitializeMontlhyTimeSeries();
            timeSeries.Parameter = parameter;

            return timeSeries;
        }

        public static TimeSeries InitializeMontlhyTimeSeries(Parameter parameter, SimulationScenario scenario)
        {
            // Adds the scenario as well, which is what the reservoir lookups match on together
            // with the parameter name.
            TimeSeries timeSeries = HydraulicStructuresHandler.InitializeMontlhyTimeSeries();
            timeSeries.Parameter = parameter;
            timeSeries.SimulationScenario = scenario;

            return timeSeries;
        }

        public static void InitializeReservoirBoundaryConditions(ISessionScope scope, ValleyDamedReservoir valleyDamedReservoir)
        {
            ISharedDAL sharedDAL = new SharedDAL(scope);
            // Only weather-condition scenarios get hydrological series; other scenario types are
            // ignored.
            var hidrologicalScenarios = sharedDAL.SimulationScenario.GetAllQueryable().Where(x => x.Type == SimulationScenario.SimulationScenarioTypes.WeatherConditions).ToList();

            Parameter parameterEvaporation = sharedDAL.Parameter.GetByName(HydraulicStructuresHandler.EVAPORATION);
            Parameter parameterNaturalInflow = sharedDAL.Parameter.GetByName(HydraulicStructuresHandler.NATURALINFLOW);
            Parameter parameterEcologicalFlow = sharedDAL.Parameter.GetByName(HydraulicStructuresHandler.ECOLOGICALFLOW);
            Parameter parameterPrecipitation = sharedDAL.Parameter.GetByName(HydraulicStructuresHandler.PRECIPITATION);

            IList<Parameter> hidrologicalParameters = new List<Parameter>();
            hidrologicalParameters.Add(parameterNaturalInflow);
            hidrologicalParameters.Add(parameterEcologicalFlow);
            hidrologicalParameters.Add(parameterPrecipitation);

            // The station is named after the reservoir because later lookups find its series
            // through MonitoringStation.Name equal to the reservoir name.
            MonitoringStation valleyDamStation = new MonitoringStation(valleyDamedReservoir.Name, MonitoringStation.MonitoringStationTypes.WaterStructure);

            // Evaporation gets a single series with no scenario, unlike the hydrological
            // parameters below.
            TimeSeries evaporationTimeSeries = HydraulicStructuresHandler.InitializeMontlhyTimeSeries(parameterEvaporation);
            valleyDamStation.AddTimeSeries(evaporationTimeSeries);

            TimeSeries hidrologicalTimeSeries;
            // One zero series per parameter and scenario, e.g. three parameters and two weather
            // scenarios give six series plus the evaporation one.
            foreach (var hidrologicalParameter in hidrologicalParameters)
            {
                foreach (var hidrologicalScenario in hidrologicalScenarios)
                {
                    hidrologicalTimeSeries = HydraulicStructuresHandler.InitializeMontlhyTimeSeries(hidrologicalParameter, hidrologicalScenario);
                    valleyDamStation.AddTimeSeries(hidrologicalTimeSeries);
                }
            }

            if (valleyDamedReservoir.Geometry != null)
            {
                // The station's position is the reservoir geometry's centroid, Y as latitude and X
                // as longitude; without geometry both are left unset.
                valleyDamStation.Latitude = valleyDamedReservoir.Geometry.Centroid.Y;
                valleyDamStation.Longitude = valleyDamedReservoir.Geometry.Centroid.X;
            }

            // Saving the station through the scope stores the new series with it for the later
            // lookups.
            scope.Save(valleyDamStation);
        }

        /// <summary>
        /// Method to calculate ecological flow for a reservoir
        /// </summary>
        public static void CalculateReservoirEcologicalFlow(ISessionScope scope, ValleyDamedReservoir valleyDamedReservoir, SimulationScenario hidrologicalScenario)
        {
            ISharedDAL sharedDAL = new SharedDAL(scope);
            // Looks up the ecological flow series for this reservoir and scenario the same way as
            // the natural inflow; a second match makes SingleOrDefault throw.
            valleyDamedReservoir.EcologicalFlowSeries = sharedDAL.TimeSeries.GetAllQueryable().SingleOrDefault(
                                                    x => x.MonitoringStation.Name == valleyDamedReservoir.Name &&
                                                    x.Parameter.Name == ECOLOGICALFLOW && x.SimulationScenario == hidrologicalScenario);


            if (valleyDamedReservoir.EcologicalFlowSeries != null)
            {
                valleyDamedReservoir.EcologicalFlowActive = true;
                valleyDamedReservoir.EcologicalFlowSeriesInfo = new TimeSeriesInformation();
                valleyDamedReservoir.EcologicalFlowSeriesInfo.ColumnNumber = 2;
                valleyDamedReservoir.EcologicalFlowSeriesInfo.DefaultValue = 0.0;
            }
            else
            {
                // Without a stored series the ecological flow is switched off, yet an info and a
                // zero monthly series are still assigned.
                valleyDamedReservoir.EcologicalFlowActive = false;
                valleyDamedReservoir.EcologicalFlowSeriesInfo = new TimeSeriesInformation();
                valleyDamedReservoir.EcologicalFlowSeriesInfo.ColumnNumber = 2;
                valleyDamedReservoir.EcologicalFlowSeriesInfo.DefaultValue = 0.0;
                valleyDamedReservoir.EcologicalFlowSeries = InitializeMontlhyTimeSeries();
            }
        }
    }
}
