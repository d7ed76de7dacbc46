/*
 * Sets up and advances the water balance of reservoirs and other water containers in a
 * time-stepped simulation. The Calculate methods run once per reservoir: each looks up a time
 * series whose monitoring station has the reservoir's name, then sets the matching active flag,
 * series info and units. Each step, the Update methods read series values at the current instant
 * into the container's Current flow fields. UpdateVolumesInWaterContainer then reads those fields
 * together with connector, consumer and loss flows, so the rate updates must run before it in each
 * step.
 */
using System;
using System.Linq;
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.Shared.Business;
using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.EnvironmentalMonitoring.Business;

namespace CalviNor.HydraulicStructures.Business
{
    public static partial class HydraulicStructuresHandler
    {

        public static void CalculateReservoirEvaporation(ISessionScope scope, ValleyDamedReservoir valleyDamedReservoir)
        {
            SharedDAL sharedDAL = new SharedDAL(scope);
            
            // SingleOrDefault returns null when no series matches the station name and evaporation
            // parameter, and throws when more than one does.
            valleyDamedReservoir.EvaporationSeries = sharedDAL.TimeSeries.GetAllQueryable()
                .SingleOrDefault(x => x.MonitoringStation.Name == valleyDamedReservoir.Name &&
                    x.Parameter.Name == EVAPORATION);

            if (valleyDamedReservoir.EvaporationSeries != null)
            {
                // A stored series is taken to be in m/s, so UpdateEvaporationRate uses its values
                // without conversion.
                valleyDamedReservoir.EvaporationActive = true;
                // DefaultValue 0 is passed to GetTimeSeriesValue as the fallback value when the
                // series is read.
                valleyDamedReservoir.EvaporationSeriesInfo = new TimeSeriesInformation();
                (valleyDamedReservoir.EvaporationSeriesInfo).ColumnNumber = 2;
                (valleyDamedReservoir.EvaporationSeriesInfo).DefaultValue = 0;
                valleyDamedReservoir.EvaporationUnits = "m/s";
            }
            else
            {
                // Without a stored series, evaporation is switched off and EvaporationUnits keeps
                // whatever value it already had.
                valleyDamedReservoir.EvaporationActive = false;
                valleyDamedReservoir.EvaporationSeriesInfo = new TimeSeriesInformation();
                (valleyDamedReservoir.EvaporationSeriesInfo).ColumnNumber = 2;
                (valleyDamedReservoir.EvaporationSeriesInfo).DefaultValue = 0;
                // The series from InitializeMontlhyTimeSeries is not read while EvaporationActive
                // is false.
                valleyDamedReservoir.EvaporationSeries = InitializeMontlhyTimeSeries();
            }
        }

        public static void UpdateEvaporationRate(WaterContainer waterContainer, DateTime instant, double timeStep)
        {
            if (waterContainer.EvaporationActive)
            {
                // GetTimeSeriesValue gives the evaporation rate at this instant, falling back to
                // the series' DefaultValue.
                double evaporationVelocity = GetTimeSeriesValue(waterContainer.EvaporationSeries,
                    waterContainer.EvaporationSeriesInfo.DefaultValue, instant);

                // The unit check ignores case and surrounding spaces, so " MM/Month " also
                // matches.
                if (waterContainer.EvaporationUnits != null && waterContainer.EvaporationUnits.Trim().ToLower() == "mm/month")
                {
                    // A month is counted as 30 days, or 2,592,000 s, and millimetres become
                    // metres, so the divisor is 2,592,000 × 1000; for example, 90 mm/month becomes
                    // about 3.47e-8 m/s.
                    evaporationVelocity = evaporationVelocity / 2592000000;
                }

                double waterLevel = waterContainer.GetLevelFromVolume(waterContainer.CurrentVolume);
                // The level drops by the rate times the step and is clamped at the level for zero
                // volume. For example, level 100 m, rate 1e-7 m/s and a 3600 s step give 99.99964
                // m.
                double newWaterLevel = Math.Max(waterLevel - evaporationVelocity * timeStep,
                    waterContainer.GetLevelFromVolume(0));
                double vol = waterContainer.GetVolumeFromLevel(newWaterLevel);

                // The volume lost is turned back into a positive outflow rate through the
                // level-volume curve, so the reservoir's shape is taken into account.
                waterContainer.CurrentEvaporationFlow = (waterContainer.CurrentVolume - vol) / timeStep;
            }
            else
                waterContainer.CurrentEvaporationFlow = 0;
        }
        
        public static void CalculateReservoirPrecipitation(ISessionScope scope, ValleyDamedReservoir valleyDamedReservoir, SimulationScenario hidrologicalScenario)
        {
            SharedDAL sharedDAL = new SharedDAL(scope);
            
            // Unlike evaporation, the precipitation series must also belong to the given
            // simulation scenario; more than one match makes SingleOrDefault throw.
            valleyDamedReservoir.PrecipitationSeries =
                sharedDAL.TimeSeries.GetAllQueryable().SingleOrDefault(x => x.MonitoringStation.Name == valleyDamedReservoir.Name &&
                    x.SimulationScenario == hidrologicalScenario && x.Parameter.Name == PRECIPITATION);
            if (valleyDamedReservoir.PrecipitationSeries != null)
            {
                valleyDamedReservoir.PrecipitationActive = true;
                valleyDamedReservoir.PrecipitationSeriesInfo = new TimeSeriesInformation();
                (valleyDamedReservoir.PrecipitationSeriesInfo).ColumnNumber = 2;
                (valleyDamedReservoir.PrecipitationSeriesInfo).DefaultValue = 0;
                valleyDamedReservoir.PrecipitationUnits = "m/s";
            }
            else
            {
                valleyDamedReservoir.PrecipitationActive = false;
                valleyDamedReservoir.PrecipitationSeriesInfo = new TimeSeriesInformation();
                (valleyDamedReservoir.PrecipitationSeriesInfo).ColumnNumber = 2;
                (valleyDamedReservoir.PrecipitationSeriesInfo).DefaultValue = 0;
                valleyDamedReservoir.PrecipitationSeries = InitializeMontlhyTimeSeries();
            }
        }


        public static void UpdatePrecipitationRate(WaterContainer waterContainer, DateTime instant, double timeStep)
        {
            if (waterContainer.PrecipitationActive)
            {
                // The rate read at this instant is a vertical water speed, converted below when
                // the units are mm/month.
                double precipitationVelocity = GetTimeSeriesValue(waterContainer.PrecipitationSeries,
                    waterContainer.PrecipitationSeriesInfo.DefaultValue, instant);

                if (waterContainer.PrecipitationUnits != null && waterContainer.PrecipitationUnits.Trim().ToLower() == "mm/month")
                {
                    precipitationVelocity = precipitationVelocity / 2592000000;
                }

                // The inflow is the surface area at the current volume times the vertical rate,
                // which gives a volume per second.
                waterContainer.CurrentPrecipitationFlow = waterContainer.GetSurfaceAreaFromVolume(waterContainer.CurrentVolume) * precipitationVelocity;

                // If this step's rain would push the volume past MaximumVolume, all of the
                // precipitation is dropped, not just the excess.
                if (waterContainer.CurrentVolume + waterContainer.CurrentPrecipitationFlow * timeStep > waterContainer.MaximumVolume)
                {
                    waterContainer.CurrentPrecipitationFlow = 0;
                }
            }
            else
                waterContainer.CurrentPrecipitationFlow = 0;
        }


        public static void UpdateNaturalInflow(ValleyDamedReservoir valleyDamedReservoir, DateTime instant)
        {
            if (valleyDamedReservoir.NaturalInflowActive)
            {
                // The natural inflow series value is used directly as a flow, with no unit
                // conversion.
                valleyDamedReservoir.CurrentNaturalInflow = GetTimeSeriesValue(valleyDamedReservoir.NaturalInflowSeries,
                    valleyDamedReservoir.NaturalInflowSeriesInfo.DefaultValue, instant);
            }
            else
            {
                valleyDamedReservoir.CurrentNaturalInflow = 0;
            }
        }


        public static void UpdateEcologicalFlow(ValleyDamedReservoir valleyDamedReservoir, DateTime instant)
        {
            if (valleyDamedReservoir.EcologicalFlowActive)
            {
                // The ecological flow is read the same way and is later subtracted as an outflow
                // in the volume update.
                valleyDamedReservoir.CurrentEcologicalFlow = GetTimeSeriesValue(valleyDamedReservoir.EcologicalFlowSeries,
                    valleyDamedReservoir.EcologicalFlowSeriesInfo.DefaultValue, instant);
            }
            else
                valleyDamedReservoir.CurrentEcologicalFlow = 0;
        }


        /// <summary>
        /// This method updates the volume of water in the objects of type WaterContainer within the subsystem
        /// according to the mass balance
        /// </summary>
        public static void UpdateVolumesInWaterContainer(SubSystem subSystem,
                double timeStep)
        {
            foreach (WaterContainer waterContainer in subSystem.WaterContainers)
            {
                bool calculateLevel = true;
                // Reservoirs with CalculateLevel false are skipped, so their CurrentVolume stays
                // as it is.
                if (waterContainer is ValleyDamedReservoir && !((ValleyDamedReservoir) waterContainer).CalculateLevel)
                    calculateLevel = false;
                if (calculateLevel)
                {
                    double totalInflow = 0;
                    foreach (WaterObjectConnector inputConnection in waterContainer.InflowConnections)
                    {
                        // Connector flows are averaged over the step, for example old 4 and new 6
                        // give 5.
                        totalInflow += (inputConnection.CurrentFlowOld + inputConnection.CurrentFlowNew)/2;
                    }
                    double totalOutflow = 0;
                    foreach (WaterObjectConnector outputConnection in waterContainer.OutflowConnections)
                    {
                        totalOutflow += (outputConnection.CurrentFlowOld + outputConnection.CurrentFlowNew)/2;
                    }
                    foreach (WaterConsumer waterConsumer in waterContainer.WaterConsumers)
                    {
                        // Consumer flows use the current value only, without averaging.
                        totalOutflow += waterConsumer.CurrentFlow;
                    }

                    if (waterContainer.EvaporationActive)
                    {
                        totalOutflow += waterContainer.CurrentEvaporationFlow;
                    }

                    // The loss flow is always subtracted; evaporation and precipitation count only
                    // when their flags are on.
                    totalOutflow += waterContainer.CurrentLossFlow;

                    if (waterContainer.PrecipitationActive)
                        totalInflow += waterContainer.CurrentPrecipitationFlow;

                    if (waterContainer is ValleyDamedReservoir){
                        ValleyDamedReservoir valleyDamedReservoir = waterContainer as ValleyDamedReservoir;
                        totalInflow += valleyDamedReservoir.CurrentNaturalInflow;
                        totalOutflow += valleyDamedReservoir.CurrentEcologicalFlow;

                        // This trial volume finds any overflow. For example, volume 990, net
                        // inflow 0.02 and a 1000 s step give 1010; with a maximum of 1000, the
                        // flood flow is 0.01 and the reservoir ends at exactly 1000.
                        double volumeWithoutFlood = waterContainer.CurrentVolume + (totalInflow - totalOutflow) * timeStep;

                        if (volumeWithoutFlood > waterContainer.MaximumVolume)
                        {
                            valleyDamedReservoir.CurrentFloodFlow = (volumeWithoutFlood - waterContainer.MaximumVolume) / timeStep;
                        }
                        else
                        {
                            valleyDamedReservoir.CurrentFloodFlow = 0;
                        }
                        totalOutflow += valleyDamedReservoir.CurrentFloodFlow;
                    }

                    // For reservoirs, the flood outflow keeps this at or below MaximumVolume apart
                    // from rounding; other containers may go over and are clamped below.
                    waterContainer.CurrentVolume = waterContainer.CurrentVolume + (totalInflow - totalOutflow) * timeStep;

                    if (waterContainer.CurrentVolume < 0)
                    {
                        // A warning is logged only when the deficit is more than 1% of
                        // MaximumVolume; smaller negatives are set to zero without a message.
                        if (waterContainer.CurrentVolume / waterContainer.MaximumVolume < -.01)
                        {
                            Console.WriteLine("Mass CREATED at water container: " + waterContainer.Name);
                        }
                        waterContainer.CurrentVolume = 0;
                    }
                    else if (waterContainer.CurrentVolume > waterContainer.MaximumVolume)
                    {
                        // An excess of more than 1e-8 in absolute volume is logged before the
                        // volume is clamped.
                        if (waterContainer.CurrentVolume - waterContainer.MaximumVolume > 1E-8)
                        {
                            Console.WriteLine("Mass DISPOSED at water container: " + waterContainer.Name);
                        }
                        waterContainer.CurrentVolume = waterContainer.MaximumVolume;
                    }

                    if (waterContainer is ValleyDamedReservoir)
                    {
                        var valleyDamedReservoir = waterContainer as ValleyDamedReservoir;
                        // Falling below the volume for MinimumExplorationLevel only logs a message
                        // and changes no state.
                        if (valleyDamedReservoir.CurrentVolume < valleyDamedReservoir.GetVolumeFromLevel(valleyDamedReservoir.MinimumExplorationLevel))
                        {
                            Console.WriteLine("Level below minimum exploration level in: " + valleyDamedReservoir.Name);
                        }
                    }
                }
            }
        }


    }
}
