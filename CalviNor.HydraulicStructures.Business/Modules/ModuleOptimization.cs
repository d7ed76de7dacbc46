using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using CalviNor.Generic;
using CalviNor.HydraulicStructures.Domain;
using CrossSection = CalviNor.HydraulicStructures.Domain.CrossSection;
using CalviNor.Shared.Domain;
using CalviNor.Utils;

namespace CalviNor.HydraulicStructures.Business.Modules
{
    /// <summary>
    /// Holds the minimum-level conditions read for a subsystem. Once built with a subsystem and
    /// model, it also holds the optimized flow and level for every turbine, pump or manual gate
    /// that feeds an optimized reservoir.
    /// </summary>
    [TypeConverter(typeof (ListExpandableConverter))]
    public class ModuleOptimization : IDisplay
    {
        /// <summary>
        /// Path taken from the OPTIMIZATION_DAT keyword. When it is null or empty, no data file is
        /// read and ReservoirsOptimizationConditions stays empty.
        /// </summary>
        private string dataFile;

        /// <summary>
        /// One entry per reservoir block of the data file. constructOptimization finds a
        /// reservoir's entry with SingleOrDefault, so two entries for the same reservoir make it
        /// throw. A reservoir without an entry falls back to the level at five percent of its
        /// usable volume.
        /// </summary>
        [DisplayName("Reservoirs Conditions")]
        [TypeConverter(typeof(CalviNor.Generic.ListConverter<ReservoirsConditions>))]
        public BindingList<ReservoirsConditions> ReservoirsOptimizationConditions { get; set; }
        /// <summary>
        /// Filled once for each optimized reservoir, with one entry per managed object returned by
        /// GetMaxInflowRateAndManagableObjects. Entries are added with Add, so an object that
        /// appeared for two reservoirs would throw ArgumentException.
        /// </summary>
        private IDictionary<IManageableObject, IDictionary<DateTime, OptimizedCondition>> optimizedConditions;
        public IDictionary<IManageableObject, IDictionary<DateTime, OptimizedCondition>> OptimizedConditions
        {
            get { return optimizedConditions; }
            set { optimizedConditions = value; }
        }

        /// <summary>
        /// Creates the empty collections. The subsystem constructor chains to it first, because
        /// readKeywords adds to ReservoirsOptimizationConditions and constructOptimization adds to
        /// OptimizedConditions.
        /// </summary>
        public ModuleOptimization()
        {
            ReservoirsOptimizationConditions = new BindingList<ReservoirsConditions>();
            OptimizedConditions =
                new Dictionary<IManageableObject, IDictionary<DateTime, OptimizedCondition>>();
        }

        /// <summary>
        /// Conditions must be read before the optimization runs, since each computed-level
        /// reservoir looks up its minimum level condition in the list filled here. The model clock
        /// is moved by the whole run and is left wherever the last loop stops.
        /// </summary>
        public ModuleOptimization(SubSystem subSystem, ModuleModel model) : this()
        {
            readKeywords(subSystem);
            constructOptimization(subSystem, model);
        }

        /// <summary>
        /// Reads the data file name and, when one is given, parses the file into this instance
        /// through the static reader, which may also overwrite maxShiftDays.
        /// </summary>
        private void readKeywords(SubSystem subSystem)
        {
            dataFile = ModelUtils.ReadFileName("OPTIMIZATION_DAT", false);
            if (string.IsNullOrEmpty(dataFile)) return;
            ReadOptimizationDataFile(subSystem, this, dataFile);
        }

        /// <summary>
        /// Largest gap in days allowed between the step a block leaves and the step it moves to in
        /// the tariff shifting methods. It is set from MAX_SHIFT_DAYS when that keyword is present.
        /// </summary>
        private double maxShiftDays = 600;

        /// <summary>
        /// Tolerances. Flows below littleFlow count as zero when choosing shiftable and free steps,
        /// and volumes or deficits within littleVolume count as zero in the balance and deficit
        /// checks.
        /// </summary>
        private double littleFlow = 1e-8;
        private double littleVolume = 1e-7;

        /// <summary>
        /// The quantity being optimized: the flow entering each reservoir through its upstream
        /// channel at each time step. Only reservoirs with CalculateLevel or IsExternalReforce get
        /// an entry, and reforce reservoirs get their step keys only in the merge loop.
        /// </summary>
        private Dictionary<ValleyDamedReservoir, Dictionary<DateTime, double>> aductionInflows = new Dictionary<ValleyDamedReservoir, Dictionary<DateTime, double>>();
        /// <summary>
        /// Per-step outflow of a computed-level reservoir: water consumers, ecological flow and
        /// downstream channel entry flows, plus the spill most recently added by
        /// updateRealVolumeAndDeficit.
        /// </summary>
        private Dictionary<ValleyDamedReservoir, Dictionary<DateTime, double>> totalOutFlows = new Dictionary<ValleyDamedReservoir, Dictionary<DateTime, double>>();
        /// <summary>
        /// Spill per step from the latest balance. It is kept separately so the next balance can
        /// subtract it from totalOutFlows before recomputing.
        /// </summary>
        private Dictionary<ValleyDamedReservoir, Dictionary<DateTime, double>> spillFlows = new Dictionary<ValleyDamedReservoir, Dictionary<DateTime, double>>();
        /// <summary>
        /// Natural inflow per step; it is zero at every step when NaturalInflowActive is false.
        /// </summary>
        private Dictionary<ValleyDamedReservoir, Dictionary<DateTime, double>> naturalInflows = new Dictionary<ValleyDamedReservoir, Dictionary<DateTime, double>>();
        /// <summary>
        /// Volume matching the minimum level at each step. Deficits are measured against it, and
        /// final levels are never set below its level.
        /// </summary>
        private Dictionary<ValleyDamedReservoir, Dictionary<DateTime, double>> minimumVolumes = new Dictionary<ValleyDamedReservoir, Dictionary<DateTime, double>>();
        /// <summary>
        /// Simulated volume at each step, where the value at a step is the result of the balance
        /// run for the step before it. The value at StartInstant comes from InitialWaterLevel.
        /// </summary>
        private Dictionary<ValleyDamedReservoir, Dictionary<DateTime, double>> realVolumes = new Dictionary<ValleyDamedReservoir, Dictionary<DateTime, double>>();
        /// <summary>
        /// deficitVolumes holds realVolume minus minimumVolume capped at zero, so it is never
        /// positive. deficitDifferences holds its change from the previous step and has no
        /// StartInstant key.
        /// </summary>
        private Dictionary<ValleyDamedReservoir, Dictionary<DateTime, double>> deficitVolumes = new Dictionary<ValleyDamedReservoir, Dictionary<DateTime, double>>();
        private Dictionary<ValleyDamedReservoir, Dictionary<DateTime, double>> deficitDifferences = new Dictionary<ValleyDamedReservoir, Dictionary<DateTime, double>>();
        /// <summary>
        /// Final levels and their usable-volume percentages, built once from the last balance of
        /// each computed-level reservoir.
        /// </summary>
        private Dictionary<ValleyDamedReservoir, Dictionary<DateTime, double>> optimumLevels = new Dictionary<ValleyDamedReservoir, Dictionary<DateTime, double>>();
        private Dictionary<ValleyDamedReservoir, Dictionary<DateTime, double>> optimumPercentageLevels = new Dictionary<ValleyDamedReservoir, Dictionary<DateTime, double>>();

        /// <summary>
        /// Flow each channel must take in at each step, summed over every optimized reservoir
        /// downstream that it feeds, including channel consumption.
        /// </summary>
        private Dictionary<Channel, Dictionary<DateTime, double>> optimizedChannelEntryFlow = new Dictionary<Channel, Dictionary<DateTime, double>>();
        /// <summary>
        /// Per-step sum, over a channel's reaches, of water consumer flow, evaporation and loss. It
        /// is computed once before any reservoir is optimized.
        /// </summary>
        private Dictionary<Channel, Dictionary<DateTime, double>> channelConsumptionFlow = new Dictionary<Channel, Dictionary<DateTime, double>>();

        /// <summary>
        /// Runs the whole optimization for one subsystem. It first caches a tariff schedule and the
        /// channel consumption for each step, then optimizes reservoirs one by one, and finally
        /// writes five result files. Each loop sets model.CurrentTime itself before walking the
        /// period, so the clock value on entry is not used.
        /// </summary>
        private void constructOptimization(SubSystem subSystem, ModuleModel model)
        {
            // Every step from StartInstant to EndInstant inclusive gets a tariff entry. The
            // shifting methods index schedules[time] directly, so a step missing here would throw
            // KeyNotFoundException there.
            model.CurrentTime = model.StartInstant;
            var energyTariff = new Dictionary<DateTime, EnergyTariffSchedule>();
            while (model.CurrentTime <= model.EndInstant)
            {
                energyTariff.Add(model.CurrentTime,
                                 HydraulicStructuresHandler.GetTariffScheduleAtInstant(subSystem, model.CurrentTime));
                model.UpdateCurrentTime(false);
            }

            // Reforce reservoirs only need the inflow series, while computed-level reservoirs need
            // the full set used by the balance. Reservoirs with neither flag get no series and are
            // skipped in the main loop.
            foreach (var valleyDamedReservoir in subSystem.ValleyDamedReservoirsInSubSystem)
            {
                if (valleyDamedReservoir.CalculateLevel || valleyDamedReservoir.IsExternalReforce)
                    aductionInflows.Add(valleyDamedReservoir, new Dictionary<DateTime, double>());

                if (valleyDamedReservoir.CalculateLevel)
                {
                    totalOutFlows.Add(valleyDamedReservoir, new Dictionary<DateTime, double>());
                    spillFlows.Add(valleyDamedReservoir, new Dictionary<DateTime, double>());
                    naturalInflows.Add(valleyDamedReservoir, new Dictionary<DateTime, double>());
                    minimumVolumes.Add(valleyDamedReservoir, new Dictionary<DateTime, double>());
                    realVolumes.Add(valleyDamedReservoir, new Dictionary<DateTime, double>());
                    deficitVolumes.Add(valleyDamedReservoir, new Dictionary<DateTime, double>());
                    deficitDifferences.Add(valleyDamedReservoir, new Dictionary<DateTime, double>());
                    optimumLevels.Add(valleyDamedReservoir, new Dictionary<DateTime, double>());
                    optimumPercentageLevels.Add(valleyDamedReservoir, new Dictionary<DateTime, double>());
                }
            }

            foreach (var channel in subSystem.ChannelsInSubSystem)
            {
                optimizedChannelEntryFlow.Add(channel, new Dictionary<DateTime, double>());
                channelConsumptionFlow.Add(channel, new Dictionary<DateTime, double>());
            }

            // Consumer flows are updated at each step before being read, so the stored value is
            // the total the channel loses along all its reaches at that step.
            model.CurrentTime = model.StartInstant;
            while (model.CurrentTime <= model.EndInstant)
            {
                foreach (var channel in subSystem.ChannelsInSubSystem)
                {
                    var consumption = 0.0;
                    foreach (var channelReach in channel.Reaches)
                    {
                        foreach (var waterConsumer in channelReach.WaterConsumers)
                        {
                            HydraulicStructuresHandler.UpdateWaterConsumerFlow(waterConsumer, model.CurrentTime);
                            consumption += waterConsumer.CurrentFlow;
                        }
                        consumption += GetChannelReachEvaporationFlow(channelReach, model);
                        consumption += GetChannelReachLossFlow(channelReach, model);
                    }
                    channelConsumptionFlow[channel][model.CurrentTime] = consumption;
                }
                model.UpdateCurrentTime(false);
            }

            // A reservoir counts a downstream channel's flow only when the reservoir that channel
            // feeds was optimized before it. The OrderNumber sequence therefore decides which
            // downstream demands are included in each outflow.
            foreach (var valleyDamedReservoir in subSystem.ValleyDamedReservoirsInSubSystem.OrderBy(x => x.OrderNumber))
            {
                Console.WriteLine("Optimizing: " + valleyDamedReservoir.Name);

                #region Optimized Reservoir
                if (valleyDamedReservoir.CalculateLevel)
                {
                    #region Optimized valley damed reservoir
                    //All reservoirs have to be wired in a way that only one
                    // channel as valleyDamedReservoir as outlet container
                    //The flows which pass though that channel will be optimized

                    var channel = subSystem.ChannelsInSubSystem.SingleOrDefault(
                        ch => ch.OutletContainer == valleyDamedReservoir);

                    // SingleOrDefault throws when two channels end at the reservoir. With none,
                    // the messages are printed and the method returns, which skips every later
                    // reservoir and the file writing.
                    if (channel == null)
                    {
                        Console.WriteLine("Reservoirs which do not have imposed level must have an upstream channel!");
                        Console.WriteLine("Reservoir : " + valleyDamedReservoir.Name);
                        Console.WriteLine("Review your data file.");
                        return;
                    }

                    // Channels that leave this reservoir; their optimized entry flows become part
                    // of its outflow.
                    var channelDownstream = subSystem.ChannelsInSubSystem.Where(c => c.InletContainer == valleyDamedReservoir).ToList();

                    var reservoirOptimizationCondition = ReservoirsOptimizationConditions.
                        SingleOrDefault(roc => roc.Reservoir == valleyDamedReservoir);

                    // This first pass over the period fills every per-step series for the
                    // reservoir. Values are added with Add, so each step key is created once here
                    // and only updated afterwards.
                    model.CurrentTime = model.StartInstant;
                    while (model.CurrentTime <= model.EndInstant)
                    {
                        var totalOutflow = 0.0;


                        foreach (var waterConsumer in valleyDamedReservoir.WaterConsumers)
                        {
                            HydraulicStructuresHandler.UpdateWaterConsumerFlow(waterConsumer, model.CurrentTime);

                            totalOutflow += waterConsumer.CurrentFlow;
                        }


                        if (valleyDamedReservoir.EcologicalFlowActive)
                        {
                            HydraulicStructuresHandler.UpdateEcologicalFlow(valleyDamedReservoir, model.CurrentTime);
                            totalOutflow += valleyDamedReservoir.CurrentEcologicalFlow;
                        }



                        // optimizedChannelEntryFlow for a downstream channel is filled only after
                        // its outlet reservoir has been optimized. If that has not happened, for
                        // example for an imposed-level outlet, the channel adds no outflow.
                        foreach (var channelDown in channelDownstream)
                        {
                            double channelDownFlow;
                            if (optimizedChannelEntryFlow[channelDown].TryGetValue(model.CurrentTime, out channelDownFlow))
                                totalOutflow += channelDownFlow;
                        }


                        // The outflow stored here holds no spill yet. Spill starts at zero so that
                        // the first balance subtracts nothing.
                        totalOutFlows[valleyDamedReservoir].Add(model.CurrentTime, totalOutflow);
                        spillFlows[valleyDamedReservoir].Add(model.CurrentTime, 0);

                        var naturalInflow = 0.0;
                        if (valleyDamedReservoir.NaturalInflowActive)
                        {
                            HydraulicStructuresHandler.UpdateNaturalInflow(valleyDamedReservoir, model.CurrentTime);
                            naturalInflow += valleyDamedReservoir.CurrentNaturalInflow;
                        }

                        naturalInflows[valleyDamedReservoir].Add(model.CurrentTime, naturalInflow);

                        // The minimum level for each step comes from the condition's series when
                        // it has one, otherwise from the condition's default value, otherwise from
                        // five percent of usable volume.
                        double minimumLevel;
                        if (reservoirOptimizationCondition != null)
                        {
                            if (reservoirOptimizationCondition.MinimumLevelSeries != null)
                            {
                                minimumLevel = HydraulicStructuresHandler.GetTimeSeriesValue(
                                    reservoirOptimizationCondition.MinimumLevelSeries,
                                    reservoirOptimizationCondition.MinimumLevelSeriesInfo.DefaultValue,
                                    model.CurrentTime);
                            }
                            else
                                minimumLevel = reservoirOptimizationCondition.MinimumLevelSeriesInfo.DefaultValue;
                        }
                        else
                        {
                            minimumLevel = valleyDamedReservoir.GetLevelFromPercentageOfUsableVolume(5);
                        }
                        minimumVolumes[valleyDamedReservoir]
                            .Add(model.CurrentTime, valleyDamedReservoir.GetVolumeFromLevel(minimumLevel));

                        // Inflow starts at zero everywhere. The deficit loop below only ever
                        // raises it, up to maxInflowRate per step.
                        aductionInflows[valleyDamedReservoir].Add(model.CurrentTime, 0);

                        // These are placeholders only: updateRealVolumeAndDeficit overwrites every
                        // volume and deficit key. deficitDifferences skips StartInstant because a
                        // difference needs a previous step.
                        realVolumes[valleyDamedReservoir].Add(model.CurrentTime, double.MinValue);
                        deficitVolumes[valleyDamedReservoir].Add(model.CurrentTime, double.MinValue);

                        if (model.CurrentTime > model.StartInstant)
                            deficitDifferences[valleyDamedReservoir].Add(model.CurrentTime, double.MinValue);

                        model.UpdateCurrentTime(false);
                    }


                    // Gets the largest flow the upstream channel can bring in per step, and the
                    // turbines, pumps or gates that will receive the optimized series.
                    var maxInflowRate = GetMaxInflowRateAndManagableObjects(subSystem, valleyDamedReservoir, channel,
                        out IList<IManageableObject> manageableObjects);

                    // Baseline balance with zero inflow, which shows where the reservoir would
                    // fall below its minimum.
                    updateRealVolumeAndDeficit(valleyDamedReservoir, model);

                    // Selects the steps where the deficit grows by more than littleVolume.
                    // Example: a minimum of 1000 and volumes 1200, 900, 700 give deficits 0, -100,
                    // -300 and differences -100 and -200, so both later steps are selected.
                    var shiftableDeficits = deficitDifferences[valleyDamedReservoir].Where(dd => dd.Value < -littleVolume).ToList();

                    // Repeats until no step makes the deficit grow. Inflow added for one step
                    // changes evaporation, precipitation and spill, so the balance is recomputed
                    // after each pass and new deficits may appear.
                    while (shiftableDeficits.Count > 0) //optimization
                    {
                        foreach (var deficit in shiftableDeficits)
                        {
                            // The missing volume is spread backward over earlier steps, since
                            // inflow at a step raises the volume stored at the next one. Example
                            // with maxInflowRate 0.5, TimeStep 3600 and a difference of -3000: the
                            // previous step gets 0.5 (1800), the step before that gets min(0.5,
                            // 1200/3600) ≈ 0.333, and neededVolume reaches zero.
                            var neededVolume = -1 * deficit.Value;

                            var currentTime = deficit.Key;
                            // The walk stops after StartInstant itself has been tried, so the
                            // earliest step can receive inflow. Steps already at maxInflowRate are
                            // passed over.
                            while (currentTime > model.StartInstant && neededVolume > littleVolume)
                            {
                                currentTime = currentTime.AddSeconds(-1 * model.TimeStep);
                                if (aductionInflows[valleyDamedReservoir][currentTime] < maxInflowRate)
                                {
                                    var threshholdInflowRes = maxInflowRate - aductionInflows[valleyDamedReservoir][currentTime];
                                    var shiftableVolume = Math.Min(threshholdInflowRes, neededVolume / model.TimeStep);
                                    neededVolume -= shiftableVolume * model.TimeStep;
                                    aductionInflows[valleyDamedReservoir][currentTime] =
                                    aductionInflows[valleyDamedReservoir][currentTime] + shiftableVolume;
                                }
                            }

                            // When the earlier steps cannot hold the needed volume at the
                            // channel's rate, the messages are printed and Environment.Exit(1)
                            // ends the whole process.
                            if (neededVolume > littleVolume)
                            {
                                Console.WriteLine("For the current conditions, the optimization is not possible.");
                                Console.WriteLine("Please check the impossed minimium levels, initial levels and channel capacity");
                                Console.WriteLine("Error ocurred at: " + valleyDamedReservoir.Name);
                                Environment.Exit(1);
                            }
                        }
                        updateRealVolumeAndDeficit(valleyDamedReservoir, model);

                        shiftableDeficits = deficitDifferences[valleyDamedReservoir].Where(dd => dd.Value < -littleVolume).ToList();
                    }

                    //Volume balance - fill up till total outflow

                    model.CurrentTime = model.EndInstant;

                    // Walks backward from EndInstant and rebuilds the volume at the start of each
                    // step by removing that step's net flow from the later volume. Evaporation and
                    // precipitation are evaluated at the later volume. The rebuilt volume is what
                    // the room check for a full block uses.
                    var volumeBalance = realVolumes[valleyDamedReservoir][model.EndInstant];
                    var shiftedInflow = 0.0;
                    while (model.CurrentTime > model.StartInstant)
                    {
                        model.UpdateCurrentTime(true);

                        var waterEvaporation =
                            GetUnconditionedEvaporationFlow(valleyDamedReservoir, volumeBalance, model);
                        var precipitation = GetPrecipitationFlow(valleyDamedReservoir, volumeBalance, model);

                        volumeBalance -= (
                                             naturalInflows[valleyDamedReservoir][model.CurrentTime] +
                                             aductionInflows[valleyDamedReservoir][model.CurrentTime] +
                                             precipitation -
                                             totalOutFlows[valleyDamedReservoir][model.CurrentTime] - waterEvaporation
                                         ) * model.TimeStep;

                        // Inflow from every step is pooled here and paid back in maxInflowRate
                        // blocks. The pool already holds the current step's inflow.
                        shiftedInflow += aductionInflows[valleyDamedReservoir][model.CurrentTime];

                        // A step gets a full block only when the pool can supply it and one more
                        // block fits below MaximumVolume. A step with no room for the block keeps
                        // its own inflow, which leaves the pool. Otherwise its inflow stays pooled
                        // for an earlier step and is zeroed in the else branch.
                        if (shiftedInflow >= maxInflowRate)
                        {
                            if (volumeBalance + maxInflowRate * model.TimeStep <
                                valleyDamedReservoir.MaximumVolume)
                            {
                                // Example with maxInflowRate 0.5 and inflows 0.2, 0.2, 0.2 met
                                // going backward. The pool reads 0.2 and then 0.4, so those two
                                // steps are zeroed. It then reads 0.6, so the third step gets 0.5
                                // and 0.1 stays pooled for earlier steps.
                                shiftedInflow -= maxInflowRate;
                                aductionInflows[valleyDamedReservoir][model.CurrentTime] = maxInflowRate;
                            }
                            else
                            {
                                // The step keeps its own inflow, so only that amount leaves the
                                // pool. A larger pool keeps looking for room at earlier steps.
                                shiftedInflow -= aductionInflows[valleyDamedReservoir][model.CurrentTime];
                            }
                        }
                        else
                        {
                            aductionInflows[valleyDamedReservoir][model.CurrentTime] = 0;
                        }
                    }
                    // Pool volume still left at StartInstant is placed as inflow at steps that now
                    // hold exactly zero, taken in the order the snapshot list enumerates them, at
                    // most maxInflowRate each. The list is built before the loop because writing
                    // to a dictionary while enumerating it throws. No volume limit is checked
                    // here; the next balance turns any excess into spill.
                    if (shiftedInflow > littleFlow)
                    {
                        var possibleInflows =
                            aductionInflows[valleyDamedReservoir].Where(f => f.Value == 0.0).ToList();

                        foreach (var pp in possibleInflows)
                        {
                            var inflow = Math.Min(maxInflowRate, shiftedInflow);

                            aductionInflows[valleyDamedReservoir][pp.Key] = inflow;
                            shiftedInflow -= inflow;

                            if (shiftedInflow <= littleFlow)
                            {
                                break;
                            }
                        }
                        // A remainder above zero is reported on the console and is not placed at
                        // any step.
                        if (shiftedInflow > 0.0) Console.WriteLine("This code has to be revised... Optimization not possible?");
                    }

                    // Recomputes volumes and spill with the regrouped inflow, since the tariff
                    // shifting below reads realVolumes for its volume check.
                    updateRealVolumeAndDeficit(valleyDamedReservoir, model);

                    // Records which kind of machine ultimately feeds a manual gate channel: 1 for
                    // a tunnel or power plant, 2 for a plain channel or pumping station. It stays
                    // 0 for other channel types, which are then routed by their own type below.
                    var sourceObjType = 0; //0 = unknown, 1 = power plant, 2 = pumping station


                    if (channel.ChannelType == Channel.ChannelTypes.ManualGate)
                    {
                        var currentChannel = channel;
                        // Walks upstream until a tunnel, plain channel, power plant or pumping
                        // station is found. A water body link moves to the channel ending at its
                        // inlet container. Otherwise the connector feeding the first reach is
                        // checked and, when it is neither machine, the walk moves to the channel
                        // that ends at or contains the connector's source. Single throws when a
                        // step finds no match or several, and nothing else ends the loop.
                        while (sourceObjType == 0)
                        {
                            if (currentChannel.ChannelType == Channel.ChannelTypes.Tunnel)
                                sourceObjType = 1;
                            else if (currentChannel.ChannelType == Channel.ChannelTypes.Channel)
                                sourceObjType = 2;
                            else if (currentChannel.ChannelType == Channel.ChannelTypes.WaterBodyLink)
                                currentChannel = subSystem.ChannelsInSubSystem.Single(
                                    ch => ch.OutletContainer == currentChannel.InletContainer);
                            else
                            {
                                var connector =
                                    subSystem.WaterObjectConnectores.Single(
                                        woc => woc.To == currentChannel.Reaches.First());
                                if (connector is PowerPlant) sourceObjType = 1;
                                else if (connector is PumpingStation) sourceObjType = 2;
                                else currentChannel = subSystem.ChannelsInSubSystem.Single(
                                    ch =>
                                        ch.OutletContainer == connector.From ||
                                        ch.Reaches.Contains(connector.From));
                            }
                        }
                    }


                    // Pump-fed inflow is moved toward lower tariff enum values, eliminating
                    // superVazio, then vazio, then cheias. Turbine-fed inflow is moved toward
                    // higher values, eliminating ponta, then cheias, then vazio. The balance is
                    // recomputed after each pass because the next pass reads realVolumes and
                    // spill. A water body link channel matches neither branch and keeps its
                    // regrouped inflow.
                    if (channel.ChannelType == Channel.ChannelTypes.Channel || sourceObjType == 2)
                    {
                        shiftFlowFromSchedule_v2(valleyDamedReservoir, channel, model, maxInflowRate,
                            energyTariff, EnergyTariffSchedule.EnergyTariffScheduleTypes.superVazio, true);
                        updateRealVolumeAndDeficit(valleyDamedReservoir, model);
                        shiftFlowFromSchedule_v2(valleyDamedReservoir, channel, model, maxInflowRate,
                            energyTariff, EnergyTariffSchedule.EnergyTariffScheduleTypes.vazio, true);
                        updateRealVolumeAndDeficit(valleyDamedReservoir, model);
                        shiftFlowFromSchedule_v2(valleyDamedReservoir, channel, model, maxInflowRate,
                            energyTariff, EnergyTariffSchedule.EnergyTariffScheduleTypes.cheias, true);
                        updateRealVolumeAndDeficit(valleyDamedReservoir, model);
                    }
                    else if (channel.ChannelType == Channel.ChannelTypes.Tunnel || sourceObjType == 1)
                    {
                        shiftFlowFromSchedule_v2(valleyDamedReservoir, channel, model, maxInflowRate,
                            energyTariff, EnergyTariffSchedule.EnergyTariffScheduleTypes.ponta, false);
                        updateRealVolumeAndDeficit(valleyDamedReservoir, model);
                        shiftFlowFromSchedule_v2(valleyDamedReservoir, channel, model, maxInflowRate,
                            energyTariff, EnergyTariffSchedule.EnergyTariffScheduleTypes.cheias, false);
                        updateRealVolumeAndDeficit(valleyDamedReservoir, model);
                        shiftFlowFromSchedule_v2(valleyDamedReservoir, channel, model, maxInflowRate,
                            energyTariff, EnergyTariffSchedule.EnergyTariffScheduleTypes.vazio, false);
                        updateRealVolumeAndDeficit(valleyDamedReservoir, model);
                    }

                    // Turns each final volume into a level held between that step's minimum level
                    // and the level at MaximumVolume, and stores it with its usable volume
                    // percentage.
                    foreach (var volume in realVolumes[valleyDamedReservoir])
                    {
                        double level;

                        // The unbraced inner if and else sit under this test, and the braced else
                        // below belongs to it. Volumes above the minimum map directly, volumes at
                        // or below it use the minimum volume, and volumes above MaximumVolume use
                        // the maximum and print a message.
                        if (volume.Value <= valleyDamedReservoir.MaximumVolume)

                            if (volume.Value > minimumVolumes[valleyDamedReservoir][volume.Key])
                                level = valleyDamedReservoir.GetLevelFromVolume(volume.Value);
                            else
                            {
                                level =
                                    valleyDamedReservoir.GetLevelFromVolume(minimumVolumes[valleyDamedReservoir][
                                        volume.Key]);
                            }
                        else
                        {
                            level =
                                valleyDamedReservoir.GetLevelFromVolume(valleyDamedReservoir.MaximumVolume);
                            Console.WriteLine("Optimization not possible. Level above Max: " +
                                valleyDamedReservoir.Name);
                        }

                        optimumLevels[valleyDamedReservoir].Add(volume.Key, level);

                        optimumPercentageLevels[valleyDamedReservoir].Add(volume.Key,
                            valleyDamedReservoir.GetUsableVolumePercentage(level));
                    }

                    // Every managed object gets the same full reservoir inflow series, not a share
                    // of it, together with the optimized level of the same step.
                    foreach (var manageableObject in manageableObjects)
                    {
                        var omo = manageableObject;

                        var conditions =
                            new Dictionary<DateTime, OptimizedCondition>(
                                aductionInflows[valleyDamedReservoir].Count);

                        foreach (var d in aductionInflows[valleyDamedReservoir].Keys)
                        {
                            DateTime dCopy = d;
                            conditions.Add(dCopy, new OptimizedCondition { Flow = aductionInflows[valleyDamedReservoir][dCopy], Level = optimumLevels[valleyDamedReservoir][dCopy] });
                        }
                        OptimizedConditions.Add(omo, conditions);
                    }

                    // Adds this reservoir's inflow and its channel's consumption to every channel
                    // up to the source reservoir, so reservoirs optimized later count them as
                    // outflow.
                    updateChannelEntryFlows(model, channel, aductionInflows[valleyDamedReservoir]);

                    #endregion
                }
                #endregion
                #region Reforce Optimization
                else if (valleyDamedReservoir.IsExternalReforce)
                {
                    #region Reforc Optimization
                    var channel = subSystem.ChannelsInSubSystem.SingleOrDefault(
                        ch => ch.OutletContainer == valleyDamedReservoir);

                    // As for computed-level reservoirs, SingleOrDefault throws when two channels
                    // end here, and having no channel prints the messages and ends the whole
                    // optimization.
                    if (channel == null)
                    {
                        Console.WriteLine("Reservoirs with external reforce must have an upstream channel!");
                        Console.WriteLine("Reservoir : " + valleyDamedReservoir.Name);
                        Console.WriteLine("Check your data files!");
                        return;
                    }

                    // The rate caps each reforce's grouped blocks, and the managed objects receive
                    // the merged series below.
                    var maxInflowRate = GetMaxInflowRateAndManagableObjects(subSystem, valleyDamedReservoir, channel,
                        out IList<IManageableObject> manageableObjects);

                    var reforces =
                        subSystem.WaterConsumerInSubSystem.Where(
                                wc => wc.Source == valleyDamedReservoir && wc.WaterConsumerType == WaterConsumer.WaterConsumerTypes.ExternalReforce).Select(wc => wc as ReservoirReforce)
                            .ToList();


                    // Each reforce gets its own per-step series, so reforces can be grouped and
                    // shifted separately before being summed.
                    var reforcesDictionaries = new Dictionary<ReservoirReforce, Dictionary<DateTime, double>>();

                    foreach (var reforce in reforces)
                    {
                        reforcesDictionaries.Add(reforce, new Dictionary<DateTime, double>());
                        // The reforce volume is spread evenly over its window in seconds. Example:
                        // a TotalVolume of 864000 over a ten-day window of 864000 seconds gives
                        // 1.0 per second at each step inside the window.
                        var flow = reforce.TotalVolume / (reforce.EndDate - reforce.StartDate).TotalSeconds;
                        //-------------------------------
                        model.CurrentTime = model.StartInstant;
                        while (model.CurrentTime <= model.EndInstant)
                        {
                            // The window is half-open: a step at StartDate gets the flow and a
                            // step at EndDate gets zero.
                            if (model.CurrentTime >= reforce.StartDate && model.CurrentTime < reforce.EndDate)
                                reforcesDictionaries[reforce][model.CurrentTime] = flow;
                            else
                                reforcesDictionaries[reforce][model.CurrentTime] = 0;

                            model.UpdateCurrentTime(false);
                        }
                        //-------------------------------
                        model.CurrentTime = model.EndInstant;
                        var shiftedInflow = 0.0;
                        while (model.CurrentTime > model.StartInstant)
                        {
                            model.UpdateCurrentTime(true);

                            shiftedInflow += reforcesDictionaries[reforce][model.CurrentTime];

                            // This is the same block regrouping as for computed reservoirs,
                            // without the volume limit, because a reforce has no balance to check.
                            // Volume left in the pool at StartInstant is placed at free steps of
                            // the reforce window.
                            if (shiftedInflow >= maxInflowRate)
                            {
                                // Example with maxInflowRate 1.0 and eight window steps of 0.25
                                // met going backward. The pool reaches 1.0 at the fourth and
                                // eighth of them, which get 1.0, while the other six become zero
                                // and nothing is left over.
                                shiftedInflow -= maxInflowRate;
                                reforcesDictionaries[reforce][model.CurrentTime] = maxInflowRate;
                            }
                            else
                            {
                                reforcesDictionaries[reforce][model.CurrentTime] = 0;
                            }
                        }
                        // Free steps must hold exactly zero flow and lie inside the window. They
                        // are filled in snapshot order with at most maxInflowRate each, and any
                        // remainder after them is not placed.
                        if (shiftedInflow > littleFlow)
                        {
                            var freeSteps = reforcesDictionaries[reforce].Where(f => f.Value == 0.0 &&
                                f.Key >= reforce.StartDate && f.Key < reforce.EndDate).ToList();
                            foreach (var pp in freeSteps)
                            {
                                var inflow = Math.Min(maxInflowRate, shiftedInflow);
                                reforcesDictionaries[reforce][pp.Key] = inflow;
                                shiftedInflow -= inflow;
                                if (shiftedInflow <= littleFlow) break;
                            }
                        }

                        // Tunnel-fed reforces are moved away from ponta, then cheias, then vazio.
                        // Channel-fed ones are moved away from superVazio, then vazio, then
                        // cheias. Reforces on manual gate and water body link channels are not
                        // shifted.
                        if (channel.ChannelType == Channel.ChannelTypes.Tunnel)
                        {
                            shiftFlowFromScheduleExternal_v2(model, maxInflowRate,
                                energyTariff, EnergyTariffSchedule.EnergyTariffScheduleTypes.ponta, channel.ChannelType, reforcesDictionaries[reforce], reforce.StartDate);
                            shiftFlowFromScheduleExternal_v2(model, maxInflowRate,
                                energyTariff, EnergyTariffSchedule.EnergyTariffScheduleTypes.cheias, channel.ChannelType, reforcesDictionaries[reforce], reforce.StartDate);
                            shiftFlowFromScheduleExternal_v2(model, maxInflowRate,
                                energyTariff, EnergyTariffSchedule.EnergyTariffScheduleTypes.vazio, channel.ChannelType, reforcesDictionaries[reforce], reforce.StartDate);
                        }
                        else if (channel.ChannelType == Channel.ChannelTypes.Channel)
                        {
                            shiftFlowFromScheduleExternal_v2(model, maxInflowRate,
                                energyTariff, EnergyTariffSchedule.EnergyTariffScheduleTypes.superVazio, channel.ChannelType, reforcesDictionaries[reforce], reforce.StartDate);
                            shiftFlowFromScheduleExternal_v2(model, maxInflowRate,
                                energyTariff, EnergyTariffSchedule.EnergyTariffScheduleTypes.vazio, channel.ChannelType, reforcesDictionaries[reforce], reforce.StartDate);
                            shiftFlowFromScheduleExternal_v2(model, maxInflowRate,
                                energyTariff, EnergyTariffSchedule.EnergyTariffScheduleTypes.cheias, channel.ChannelType, reforcesDictionaries[reforce], reforce.StartDate);
                        }
                    }
                    #region Merge Reforces
                    // Sums all reforce series into the reservoir inflow, creating each step key
                    // here, since the allocation loop left this reservoir's inflow series empty.
                    model.CurrentTime = model.StartInstant;
                    while (model.CurrentTime <= model.EndInstant)
                    {
                        aductionInflows[valleyDamedReservoir].Add(model.CurrentTime, 0);
                        foreach (var reforce in reforces)
                            aductionInflows[valleyDamedReservoir][model.CurrentTime] +=
                                reforcesDictionaries[reforce][model.CurrentTime];

                        model.UpdateCurrentTime(false);
                    }
                    #endregion

                    // Level is set to double.MinValue because no volume balance is computed for
                    // reforce reservoirs.
                    foreach (var manageableObject in manageableObjects)
                    {
                        var omo = manageableObject;

                        var conditions =
                            new Dictionary<DateTime, OptimizedCondition>(
                                aductionInflows[valleyDamedReservoir].Count);
                        foreach (var d in aductionInflows[valleyDamedReservoir].Keys)
                        {
                            var dCopy = d;
                            conditions.Add(dCopy, new OptimizedCondition { Flow = aductionInflows[valleyDamedReservoir][dCopy], Level = double.MinValue });
                        }
                        OptimizedConditions.Add(omo, conditions);
                    }

                    // Writes the grouped and shifted series back into each reforce's
                    // FlowTimeSeries, one value per model step.
                    model.CurrentTime = model.StartInstant;
                    while (model.CurrentTime <= model.EndInstant)
                    {
                        foreach (var reforce in reforces)
                        {
                            // The flow series gets each reforce's own inflow inside its window and
                            // zero outside it.
                            if (model.CurrentTime >= reforce.StartDate && model.CurrentTime < reforce.EndDate)
                                reforce.FlowTimeSeries.AddSeriesValue(new TimeSeriesValue(model.CurrentTime, reforcesDictionaries[reforce][model.CurrentTime]));
                            else
                                reforce.FlowTimeSeries.AddSeriesValue(new TimeSeriesValue(model.CurrentTime, 0));
                        }
                        model.UpdateCurrentTime(false);
                    }

                    // Passes the merged reforce inflow up the channel chain in the same way as for
                    // computed-level reservoirs.
                    updateChannelEntryFlows(model, channel, aductionInflows[valleyDamedReservoir]);
                    #endregion
                }
                #endregion
            }

            #region Write Optimized Time Series

            // Writes one file per result, with one column per reservoir. Only computed-level
            // reservoirs have outflow, volume and level series, while the inflow file also holds
            // reforce reservoirs. An early return above skips all five files.
            MOHIDTimeSeriesReader.WriteTimeSeries("Total Outflow", new NetTopologySuite.Geometries.Point(0, 0),
                "Always Model", totalOutFlows.Keys.Select(a => a.Name).ToList(), totalOutFlows.Values.ToList(),
                ModelUtils.GetTimeSeriesFileName("i_Optimized_Total_Outflows.srr"));

            MOHIDTimeSeriesReader.WriteTimeSeries("Total Inflows", new NetTopologySuite.Geometries.Point(0, 0),
                "Always Model", aductionInflows.Keys.Select(a => a.Name).ToList(), aductionInflows.Values.ToList(),
                ModelUtils.GetTimeSeriesFileName("i_Optimized_Total_Inflows.srr"));

            MOHIDTimeSeriesReader.WriteTimeSeries("Optimized Volume", new NetTopologySuite.Geometries.Point(0, 0),
                "Always Model", realVolumes.Keys.Select(a => a.Name).ToList(), realVolumes.Values.ToList(),
                ModelUtils.GetTimeSeriesFileName("i_Optimized_Reservoirs_Volume.srr"));

            MOHIDTimeSeriesReader.WriteTimeSeries("Optimized Levels", new NetTopologySuite.Geometries.Point(0, 0),
                "Always Model", optimumLevels.Select(a => a.Key.Name).ToList(),
                optimumLevels.Select(a => a.Value).ToList(),
                ModelUtils.GetTimeSeriesFileName("i_Optimized_Reservoirs_Level.srr"));

            MOHIDTimeSeriesReader.WriteTimeSeries("Optimized Volume%", new NetTopologySuite.Geometries.Point(0, 0),
                "Always Model", optimumPercentageLevels.Select(a => a.Key.Name).ToList(),
                optimumPercentageLevels.Select(a => a.Value).ToList(),
                ModelUtils.GetTimeSeriesFileName("i_Optimized_Reservoirs_Volume%.srr"));
            #endregion
        }

        /// <summary>
        /// Walks upward from the given channel, adding at each step the reservoir inflow plus that
        /// first channel's consumption. Example: channel A fed from a reach of channel B, which
        /// leaves reservoir R, gets the amount added to A and then to B, and the walk stops at R.
        /// An inlet container that is neither a reservoir nor a channel reach throws
        /// NotImplementedException after the current channel's sums are added.
        /// </summary>
        private void updateChannelEntryFlows(ModuleModel model, Channel upstreamChannel,
            Dictionary<DateTime, double> aductionInflow)
        {
            var upChannel = upstreamChannel;

            // The inflow plus the consumption of the first channel is added to every channel up to
            // the source reservoir. Consumption on the upper channels is always taken from
            // upstreamChannel, not from upChannel: an upper channel's own consumption is added when
            // the reservoir it feeds is optimized.
            while (upChannel != null)
            {
                model.CurrentTime = model.StartInstant;
                while (model.CurrentTime <= model.EndInstant)
                {
                    // A channel already carrying flow for another downstream reservoir is
                    // increased rather than overwritten, so shared channels end up with the sum
                    // for every reservoir they feed.
                    if (optimizedChannelEntryFlow[upChannel].ContainsKey(model.CurrentTime))
                    {
                        optimizedChannelEntryFlow[upChannel][model.CurrentTime] +=
                            aductionInflow[model.CurrentTime] +
                            channelConsumptionFlow[upstreamChannel][model.CurrentTime];
                    }
                    else
                    {
                        optimizedChannelEntryFlow[upChannel].Add(model.CurrentTime,
                            aductionInflow[model.CurrentTime] +
                            channelConsumptionFlow[upstreamChannel][model.CurrentTime]);
                    }

                    model.UpdateCurrentTime(false);
                }

                if (upChannel.InletContainer is ValleyDamedReservoir)
                    upChannel = null;
                else if (upChannel.InletContainer is ChannelReach)
                    upChannel = ((ChannelReach)upChannel.InletContainer).Channel;
                else
                {
                    throw new NotImplementedException("Unsupported inlet water container");
                }
            }
        }

        /// <summary>
        /// Returns the inflow limit for a reservoir from its upstream channel type, and lists the
        /// objects that control that inflow. Tunnel and channel types sum the nominal flows of the
        /// active turbines or pumps of the single power plant or pumping station discharging into
        /// the reservoir; Single throws when there is none or several. A manual gate channel uses
        /// the smallest of its MaxFlowRate and the MaximumFlow of gates on its reaches. A water
        /// body link uses MaxFlowRate with no objects, and other types throw.
        /// </summary>
        private double GetMaxInflowRateAndManagableObjects(SubSystem subSystem, ValleyDamedReservoir valleyDamedReservoir, Channel upstreamChannel, out IList<IManageableObject> manageableObjects)
        {
            var maxInflowRate = 0.0;
            manageableObjects = new List<IManageableObject>();

            switch (upstreamChannel.ChannelType)
            {
                case Channel.ChannelTypes.Tunnel:
                    var powerPlant =
                        subSystem.PowerPlantsInSubSystem.Single(
                            ps => ps.To == valleyDamedReservoir);
                    // With no active turbines the rate is zero, so the deficit fill can place no
                    // inflow and any deficit ends the process there.
                    foreach (var turbine in powerPlant.Turbines.Where(x => x.TurbineStatusType == Turbine.TurbineStatusTypes.Active))
                    {
                        maxInflowRate += turbine.NominalFlow;
                        manageableObjects.Add(turbine);
                    }
                    break;
                case Channel.ChannelTypes.Channel:
                    var pumpingStation =
                        subSystem.PumpingStationsInSubSystem.Single(
                            ps => ps.To == valleyDamedReservoir);
                    foreach (var pump in pumpingStation.Pumps.Where(x => x.PumpStatusType == Pump.PumpStatusTypes.Active))
                    {
                        maxInflowRate += pump.NominalFlow;
                        manageableObjects.Add(pump);
                    }
                    break;

                case Channel.ChannelTypes.ManualGate:
                    maxInflowRate = upstreamChannel.MaxFlowRate;
                    var manualGates =
                        subSystem.ManualGatesInSubSystem.Where(
                            mg => upstreamChannel.Reaches.Contains(mg.To) || upstreamChannel.Reaches.Contains(mg.From)).ToList();
                    foreach (var manualGate in manualGates)
                    {
                        manageableObjects.Add(manualGate);

                        if (manualGate.MaximumFlow < maxInflowRate) maxInflowRate = manualGate.MaximumFlow;
                    }

                    break;
                case Channel.ChannelTypes.WaterBodyLink:
                    maxInflowRate = upstreamChannel.MaxFlowRate;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }


            //---
            //   Workaround for specific case in Alqueva
            //---

            var pumpingStationAlqueva =
               subSystem.PumpingStationsInSubSystem.SingleOrDefault(
                   ps => CalviNor.Utils.CultureManager.RemoveAccents(ps.Name) == CalviNor.Utils.CultureManager.RemoveAccents("Estação Elevatória do Alqueva"));

            // When the subsystem has a pumping station with the name matched above, compared after
            // removing accents, its active pump count sets a further cap from
            // GetTopologyRestrictedMaxInflowRate. For channels that method does not list, the cap
            // is double.MaxValue and the rate is unchanged.
            if (pumpingStationAlqueva != null)
            {
                var pumpsEAlqueva = pumpingStationAlqueva.Pumps.Where(p => p.PumpStatusType == Pump.PumpStatusTypes.Active).Count();

                maxInflowRate = Math.Min(maxInflowRate,
                    GetTopologyRestrictedMaxInflowRate(upstreamChannel, pumpsEAlqueva));
            }

            return maxInflowRate;
        }

        /// <summary>
        /// Moves full-rate blocks out of steps with the given tariff to the nearest earlier free
        /// step whose tariff enum value is exactly one lower (towardsVazio) or one higher.
        /// Shiftable and free steps are both listed latest first, so each block goes to the latest
        /// free step before it. A move needs the gap to be under maxShiftDays, and needs the
        /// highest stored volume over the gap plus the block's volume to stay under MaximumVolume.
        /// </summary>
        private void shiftFlowFromSchedule(ValleyDamedReservoir valleyDamedReservoir, ModuleModel model, double maxInflowRate, Dictionary<DateTime, EnergyTariffSchedule> schedules, EnergyTariffSchedule.EnergyTariffScheduleTypes scheduleTypeToEliminate, bool towardsVazio)
        {
            var delta = -1;
            if (!towardsVazio) delta = 1;

            var freeScheduleTimes = schedules.Where(s => s.Value.EnergyTariffScheduleType == scheduleTypeToEliminate + delta).Select(s => s.Key).ToList();
            var scheduleTimesToEliminate =
                    schedules.Where(s => s.Value.EnergyTariffScheduleType == scheduleTypeToEliminate).Select(s => s.Key).ToList();

            var shiftableFlows = aductionInflows[valleyDamedReservoir].OrderByDescending(a => a.Key)
                .Where(a => scheduleTimesToEliminate.Contains(a.Key) && a.Value > maxInflowRate - littleFlow).ToList();

            var freeTimes = aductionInflows[valleyDamedReservoir].OrderByDescending(a => a.Key)
                .Where(a => freeScheduleTimes.Contains(a.Key) && a.Value < littleFlow).ToList();



            foreach (var shiftableFlow in shiftableFlows)
            {
                var usedFreeTimes = freeTimes.Where(f => f.Key >= shiftableFlow.Key).ToList();

                // Free steps at or after the current block are dropped for good; blocks come
                // latest first, so no later block could use them anyway. When no free steps
                // remain, the loop stops.
                freeTimes = freeTimes.Except(usedFreeTimes).OrderByDescending(x => x.Key).ToList();
                if (freeTimes.Count > 0)
                {
                    var freeTime = freeTimes.First();
                    var start = freeTime.Key;
                    var end = shiftableFlow.Key;

                    if ((end - start).TotalDays < maxShiftDays)
                    {
                        // The block arrives earlier and is removed only at end, so the volume from
                        // start through end rises by one block volume. Example: 0.5 for a
                        // 3600-second step adds 1800 to each stored volume in the gap.
                        var maxVolumeInPeriod = realVolumes[valleyDamedReservoir].Where(vol => vol.Key >= start && vol.Key <= end).Select(vol => vol.Value).Max();
                        var volumeShifted = shiftableFlow.Value * model.TimeStep;
                        if (maxVolumeInPeriod + volumeShifted < valleyDamedReservoir.MaximumVolume)
                        {
                            if (aductionInflows[valleyDamedReservoir][start] > littleFlow) Console.WriteLine("Internal Error");

                            aductionInflows[valleyDamedReservoir][start] = shiftableFlow.Value;

                            for (var time = start; time <= end; time = time.AddSeconds(model.TimeStep))
                            {
                                realVolumes[valleyDamedReservoir][time] += shiftableFlow.Value * model.TimeStep;

                                if (realVolumes[valleyDamedReservoir][time] > valleyDamedReservoir.MaximumVolume)
                                    Console.WriteLine("Internal Error");
                            }

                            aductionInflows[valleyDamedReservoir][end] = 0;
                            freeTimes.Remove(freeTime);
                        }

                    }


                }
                else
                {
                    break;
                }
            }
        }


        /// <summary>
        /// Performs the same block move as shiftFlowFromSchedule, but any inflow above littleFlow
        /// can be moved. The target is the latest earlier step after StartInstant whose tariff
        /// value is lower (towardsVazio) or higher than the one eliminated and that has room for
        /// the block. Blocks are handled latest first, and the first block that finds no target
        /// ends the pass, leaving earlier blocks where they are.
        /// </summary>
        private void shiftFlowFromSchedule_v2(ValleyDamedReservoir valleyDamedReservoir, Channel upstreamChannel, ModuleModel model, double maxInflowRate, Dictionary<DateTime, EnergyTariffSchedule> schedules, EnergyTariffSchedule.EnergyTariffScheduleTypes scheduleTypeToEliminate, bool towardsVazio)
        {
            var scheduleTimesToEliminate =
                    schedules.Where(s => s.Value.EnergyTariffScheduleType == scheduleTypeToEliminate).Select(s => s.Key).ToList();

            var shiftableFlows = aductionInflows[valleyDamedReservoir].OrderByDescending(a => a.Key)
                .Where(a => scheduleTimesToEliminate.Contains(a.Key) && a.Value > littleFlow).ToList();

            foreach (var shiftableFlow in shiftableFlows)
            {
                DateTime? freeTime = null;
                // Searches backward from the step just before the block; StartInstant itself is
                // never a target.
                for (var time = shiftableFlow.Key.AddSeconds(-1 * model.TimeStep); time > model.StartInstant; time = time.AddSeconds(-1 * model.TimeStep))
                {
                    // A step that already has some inflow can be chosen while the block still
                    // fits below maxInflowRate. The block is then added to its inflow.
                    if (aductionInflows[valleyDamedReservoir][time] + shiftableFlow.Value <= maxInflowRate + littleFlow)
                    {
                        if (towardsVazio && schedules[time].EnergyTariffScheduleType < scheduleTypeToEliminate)
                        {
                            freeTime = time;
                            break;
                        }
                        if (!towardsVazio && schedules[time].EnergyTariffScheduleType > scheduleTypeToEliminate)
                        {
                            freeTime = time;
                            break;
                        }
                    }
                }

                if (freeTime.HasValue)
                {
                    var start = freeTime.Value;
                    var end = shiftableFlow.Key;

                    // A target older than maxShiftDays, or a gap whose volume would reach
                    // MaximumVolume, leaves this block in place and moves on to the next one.
                    if ((end - start).TotalDays < maxShiftDays)
                    {
                        var maxVolumeInPeriod = realVolumes[valleyDamedReservoir].Where(vol => vol.Key >= start && vol.Key <= end).Select(vol => vol.Value).Max();
                        var volumeShifted = shiftableFlow.Value * model.TimeStep;

                        if (maxVolumeInPeriod + volumeShifted < valleyDamedReservoir.MaximumVolume)
                        {
                            // The block is added at start and the value at end cleared, so the
                            // total moved is one block. Stored volumes are updated here directly
                            // and recomputed by the caller afterwards.
                            aductionInflows[valleyDamedReservoir][start] += shiftableFlow.Value;
                            aductionInflows[valleyDamedReservoir][end] = 0;

                            for (var time = start; time <= end; time = time.AddSeconds(model.TimeStep))
                            {
                                realVolumes[valleyDamedReservoir][time] += shiftableFlow.Value * model.TimeStep;

                                if (realVolumes[valleyDamedReservoir][time] > valleyDamedReservoir.MaximumVolume)
                                    Console.WriteLine("Internal Error");
                            }
                        }
                    }
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Moves blocks within a single reforce series, without a volume check. Free steps have
        /// near-zero flow and a tariff value one below the eliminated one for a plain channel, or
        /// one above for any other channel type. For each full block, latest first, only free steps
        /// strictly earlier remain and the latest of them takes the block. The pass stops when none
        /// are left.
        /// </summary>
        private void shiftFlowFromScheduleExternal(double maxInflowRate, Dictionary<DateTime, EnergyTariffSchedule> schedules, EnergyTariffSchedule.EnergyTariffScheduleTypes scheduleTypeToEliminate, Channel.ChannelTypes channelType, Dictionary<DateTime, double> aductionInflow)
        {
            var delta = -1;
            if (channelType != Channel.ChannelTypes.Channel) delta = 1;

            var freeScheduleTimes = schedules.Where(s => s.Value.EnergyTariffScheduleType == scheduleTypeToEliminate + delta)
                .Select(s => s.Key).ToList();

            var scheduleTimesToEliminate =
                    schedules.Where(s => s.Value.EnergyTariffScheduleType == scheduleTypeToEliminate)
                    .Select(s => s.Key).ToList();

            var shiftableFlows = aductionInflow.OrderByDescending(a => a.Key)
                .Where(a => scheduleTimesToEliminate.Contains(a.Key) && a.Value > maxInflowRate - littleFlow).ToList();

            var freeTimes = aductionInflow.OrderByDescending(a => a.Key)
                .Where(a => freeScheduleTimes.Contains(a.Key) && a.Value < littleFlow).ToList();

            foreach (var shiftableFlow in shiftableFlows)
            {
                freeTimes = freeTimes.Where(x => x.Key < shiftableFlow.Key).OrderByDescending(x => x.Key).ToList();
                if (freeTimes.Count > 0)
                {
                    var freeTime = freeTimes.First();
                    var start = freeTime.Key;
                    var end = shiftableFlow.Key;

                    // A free step beyond maxShiftDays leaves the block in place but keeps that
                    // free step available for earlier blocks.
                    if ((end - start).TotalDays < maxShiftDays)
                    {
                        if (aductionInflow[start] > littleFlow) Console.WriteLine("Internal Error");
                        aductionInflow[start] = shiftableFlow.Value;
                        aductionInflow[end] = 0;
                        freeTimes.Remove(freeTime);
                    }
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Reforce counterpart of shiftFlowFromSchedule_v2. Only full blocks are moved, the target
        /// must hold near-zero flow rather than just have room for a block, and no volume is
        /// checked. A plain channel looks for a lower tariff value and a tunnel for a higher one;
        /// any other channel type finds no target, so its first block ends the pass.
        /// </summary>
        private void shiftFlowFromScheduleExternal_v2(
            ModuleModel model, double maxInflowRate, Dictionary<DateTime, EnergyTariffSchedule> schedules,
            EnergyTariffSchedule.EnergyTariffScheduleTypes scheduleTypeToEliminate, Channel.ChannelTypes channelType,
            Dictionary<DateTime, double> aductionInflow, DateTime startDate)
        {
            var scheduleTimesToEliminate =
                    schedules.Where(s => s.Value.EnergyTariffScheduleType == scheduleTypeToEliminate)
                    .Select(s => s.Key).ToList();

            var shiftableFlows = aductionInflow.OrderByDescending(a => a.Key)
                .Where(a => scheduleTimesToEliminate.Contains(a.Key) && a.Value > maxInflowRate - littleFlow).ToList();

            foreach (var shiftableFlow in shiftableFlows)
            {
                DateTime? freeTime = null;
                // The search is bounded by the reforce StartDate and by the model start, so
                // flow is not moved before the reforce begins. It never checks EndDate.
                for (var time = shiftableFlow.Key.AddSeconds(-1 * model.TimeStep); time > startDate && time >= model.StartInstant; time = time.AddSeconds(-1 * model.TimeStep))
                {
                    if (aductionInflow[time] < littleFlow)
                    {
                        if (channelType == Channel.ChannelTypes.Channel && schedules[time].EnergyTariffScheduleType < scheduleTypeToEliminate)
                        {
                            freeTime = time;
                            break;
                        }
                        if (channelType == Channel.ChannelTypes.Tunnel && schedules[time].EnergyTariffScheduleType > scheduleTypeToEliminate)
                        {
                            freeTime = time;
                            break;
                        }
                    }
                }

                if (freeTime.HasValue)
                {
                    var start = freeTime.Value;
                    var end = shiftableFlow.Key;
                    // When the gap is too long the block stays where it is, and the next block is
                    // tried.
                    if ((end - start).TotalDays < maxShiftDays)
                    {
                        if (aductionInflow[start] > littleFlow) Console.WriteLine("Internal Error");
                        aductionInflow[start] = shiftableFlow.Value;
                        aductionInflow[end] = 0;
                    }
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Prints a diagnostic balance for one reservoir. It integrates the given inflow minus
        /// outflow from the stored volume at StartInstant over every step before EndInstant,
        /// without evaporation or precipitation. It then prints the result beside the stored final
        /// volume and the summed totals.
        /// </summary>
        private void reservoirVolumeBalance(ValleyDamedReservoir valleyDamedReservoir, ModuleModel model, Dictionary<DateTime, double> inflow, Dictionary<DateTime, double> outflow, Dictionary<DateTime, double> realVolume)
        {
            var volumeAtT = realVolume[model.StartInstant];
            model.CurrentTime = model.StartInstant;
            var totalIn = 0.0;
            var totalOut = 0.0;
            while (model.CurrentTime < model.EndInstant)
            {
                totalIn += inflow[model.CurrentTime] * model.TimeStep;
                totalOut += outflow[model.CurrentTime] * model.TimeStep;
                volumeAtT += (inflow[model.CurrentTime] - outflow[model.CurrentTime]) * model.TimeStep;

                model.UpdateCurrentTime(false);
            }
            Console.WriteLine("Reservoir          : " + valleyDamedReservoir.Name);
            Console.WriteLine("Volume Final (calc): " + volumeAtT);
            Console.WriteLine("Volume Final (exp ): " + realVolume[model.EndInstant]);
            Console.WriteLine("Volume error       : " + (volumeAtT - realVolume[model.EndInstant] + totalIn - totalOut));

            Console.WriteLine("Total In           : " + totalIn);
            Console.WriteLine("Total Out          : " + totalOut);
        }

        /// <summary>
        /// Recomputes the whole volume series from InitialWaterLevel with the current inflows, so
        /// every call replaces the earlier volumes, spill and deficits. The volume after a step's
        /// balance is stored at the next step, and evaporation and precipitation use the volume at
        /// the start of the step. Volumes may go negative; only values within littleVolume of zero
        /// are snapped to it.
        /// </summary>
        private void updateRealVolumeAndDeficit(ValleyDamedReservoir valleyDamedReservoir, ModuleModel model)
        {
            model.CurrentTime = model.StartInstant;

            var volume = valleyDamedReservoir.GetVolumeFromLevel(valleyDamedReservoir.InitialWaterLevel);

            realVolumes[valleyDamedReservoir][model.CurrentTime] = volume;


            while (model.CurrentTime < model.EndInstant)
            {
                // The spill of the previous balance is taken out of the outflow before this one
                // is computed.
                totalOutFlows[valleyDamedReservoir][model.CurrentTime] -= spillFlows[valleyDamedReservoir][model.CurrentTime];
                spillFlows[valleyDamedReservoir][model.CurrentTime] = 0;

                var waterEvaporation = GetUnconditionedEvaporationFlow(valleyDamedReservoir, volume, model);
                var precipitation = GetPrecipitationFlow(valleyDamedReservoir, volume, model);

                volume += (
                    naturalInflows[valleyDamedReservoir][model.CurrentTime] +
                    aductionInflows[valleyDamedReservoir][model.CurrentTime] +
                    precipitation -
                    totalOutFlows[valleyDamedReservoir][model.CurrentTime] - waterEvaporation
                    ) * model.TimeStep;


                if (volume < littleVolume && -1 * volume < littleVolume) volume = 0;

                // Overflow becomes spill: the excess is added to that step's outflow and the
                // volume is clamped. totalOutFlows therefore holds the spill of the last call
                // only.
                if (volume > valleyDamedReservoir.MaximumVolume)
                {
                    spillFlows[valleyDamedReservoir][model.CurrentTime] =
                        (volume - valleyDamedReservoir.MaximumVolume) / model.TimeStep;
                    totalOutFlows[valleyDamedReservoir][model.CurrentTime] +=
                        spillFlows[valleyDamedReservoir][model.CurrentTime];
                    volume = valleyDamedReservoir.MaximumVolume;
                }

                model.UpdateCurrentTime(false);

                // The value stored at EndInstant is the volume after the last step. No balance is
                // run for the EndInstant step itself, so its outflow and spill keep their values.
                realVolumes[valleyDamedReservoir][model.CurrentTime] = volume;
            }

            model.CurrentTime = model.StartInstant;
            //Calculate deficits
            while (model.CurrentTime <= model.EndInstant)
            {
                // The deficit is zero when the volume meets the minimum and negative otherwise.
                // Example: a volume of 700 against a minimum of 1000 gives -300, and a previous
                // deficit of -100 gives a difference of -200 at this step.
                var deficit = Math.Min(realVolumes[valleyDamedReservoir][model.CurrentTime] -
                                       minimumVolumes[valleyDamedReservoir][model.CurrentTime], 0);
                deficitVolumes[valleyDamedReservoir][model.CurrentTime] = deficit;

                if (model.CurrentTime > model.StartInstant)
                {
                    // The previous step is found by subtracting TimeStep, which relies on every
                    // step key lying a whole number of steps after StartInstant.
                    var deficitDifference = deficit - deficitVolumes[valleyDamedReservoir][model.CurrentTime.AddSeconds(-1 * model.TimeStep)];
                    deficitDifferences[valleyDamedReservoir][model.CurrentTime] = deficitDifference;
                }
                model.UpdateCurrentTime(false);
            }
        }

        /// <summary>
        /// Returns the flow lost to evaporation in one step, as the volume between the current
        /// level and that level lowered by evaporation times TimeStep. The volume is first held
        /// between the first level-volume relation and the full storage volume. The lowered level
        /// is not allowed below the level of zero volume, and a negative result becomes zero.
        /// Inactive evaporation gives zero.
        /// </summary>
        private double GetUnconditionedEvaporationFlow(ValleyDamedReservoir valleyDamedReservoir, double volume, ModuleModel model)
        {
            var flow = 0.0;

            if (valleyDamedReservoir.EvaporationActive)
            {
                var evaporation = HydraulicStructuresHandler.GetTimeSeriesValue(valleyDamedReservoir.EvaporationSeries, valleyDamedReservoir.EvaporationSeriesInfo.DefaultValue, model.CurrentTime);

                // Values in mm/month, compared after trimming and lowercasing, are divided by the
                // same constant used for precipitation; any other unit is used as read.
                if (valleyDamedReservoir.EvaporationUnits.Trim().ToLower() == "mm/month") evaporation /= 2592000000;

                var auxVolume = Math.Max(valleyDamedReservoir.LevelVolumeRelations[0].Volume,
                    Math.Min(volume,
                        valleyDamedReservoir.GetVolumeFromLevel(
                            valleyDamedReservoir.FullStorgeLevel)));
                var auxLevel = valleyDamedReservoir.GetLevelFromVolume(auxVolume);

                // Example: an evaporation of 1e-7 per second and a TimeStep of 86400 lower the
                // level by 0.00864, and the flow is the volume between the two levels divided by
                // 86400.
                var auxLevel2 = Math.Max(auxLevel - evaporation * model.TimeStep,
                    valleyDamedReservoir.GetLevelFromVolume(0));

                var auxVolume2 = valleyDamedReservoir.GetVolumeFromLevel(auxLevel2);

                flow = (auxVolume - auxVolume2) / model.TimeStep;

                if (flow < 0.0) flow = 0.0;
            }

            return flow;

        }

        /// <summary>
        /// The precipitation flow is the surface area at the clamped volume times the rate, with
        /// the same mm/month conversion. Inactive precipitation gives zero.
        /// </summary>
        private double GetPrecipitationFlow(ValleyDamedReservoir valleyDamedReservoir, double volume, ModuleModel model)
        {
            var flow = 0.0;
            if (valleyDamedReservoir.PrecipitationActive)
            {
                var precipitation = HydraulicStructuresHandler.GetTimeSeriesValue(valleyDamedReservoir.PrecipitationSeries, valleyDamedReservoir.PrecipitationSeriesInfo.DefaultValue, model.CurrentTime);
                if (valleyDamedReservoir.PrecipitationUnits.Trim().ToLower() == "mm/month") precipitation /= 2592000000; //To m/s

                var auxVolume = Math.Max(valleyDamedReservoir.LevelVolumeRelations[0].Volume,
                    Math.Min(volume,
                        valleyDamedReservoir.GetVolumeFromLevel(
                            valleyDamedReservoir.FullStorgeLevel)));

                flow = valleyDamedReservoir.GetSurfaceAreaFromVolume(auxVolume) * precipitation;
            }
            return flow;
        }

        /// <summary>
        /// Reach evaporation is the rate times the reach length times one cross-section dimension
        /// chosen by shape. Circular reaches evaporate nothing and unknown shapes throw. Unlike the
        /// reservoir methods, no unit conversion is applied.
        /// </summary>
        private double GetChannelReachEvaporationFlow(ChannelReach channelReach, ModuleModel model)
        {
            var flow = 0.0;
            if (channelReach.EvaporationActive)
            {

                var evaporation = HydraulicStructuresHandler.GetTimeSeriesValue(channelReach.EvaporationSeries, channelReach.EvaporationSeriesInfo.DefaultValue, model.CurrentTime);

                switch (channelReach.CrossSection.CrossSectionType)
                {
                    case CrossSection.CrossSectionTypes.Circular:
                        flow = 0;
                        break;
                    case CrossSection.CrossSectionTypes.Rectangular:
                        flow = evaporation * channelReach.Length * channelReach.CrossSection.Geometry2;
                        break;
                    case CrossSection.CrossSectionTypes.Trapezoidal:
                        flow = evaporation * channelReach.Length * channelReach.CrossSection.Geometry3;
                        break;
                    default:
                        throw new NotImplementedException("Invalid Cross Section");
                }
            }
            return flow;
        }

        /// <summary>
        /// Spreads a loss proportional to channel length over the reaches by their length. Example:
        /// coefficient 2, MaxFlowRate 10, channel length 5000 and TimeStep 3600 give 0.02 × 10 × 5
        /// × 3600/86400 ≈ 0.0417, and a reach of length 1000 gets a fifth of that, ≈ 0.0083. A
        /// coefficient of zero or less gives no loss.
        /// </summary>
        private double GetChannelReachLossFlow(ChannelReach channelReach, ModuleModel model)
        {
            var flow = 0.0;

            //basically we assume that the maximum flowrate of a channel corresponds 
            //to a loss of x%
            if (channelReach.Channel.WaterLossCoeficient > 0)
            {
                var totalLoss = channelReach.Channel.WaterLossCoeficient / 100 * channelReach.Channel.MaxFlowRate *
                                channelReach.Channel.Length / 1000 * model.TimeStep / 86400;//dQ / dt in m3/day => m3/s

                flow = totalLoss * channelReach.Length / channelReach.Channel.Length;
            }
            return flow;
        }

        /// <summary>
        /// Returns a fixed cap for five channels matched by exact name. Four of the caps scale with
        /// the active pump count by fixed factors and one is a constant. Example: four active pumps
        /// give 27.52 for the first two names. Any other name returns double.MaxValue, which leaves
        /// the caller's Math.Min unchanged.
        /// </summary>
        public static double GetTopologyRestrictedMaxInflowRate(Channel channel, int numberOfActivePumpsAlqueva)
        {
            if (channel.Name == "Canal Interligação Álamos")
            {
                return 6.88 * numberOfActivePumpsAlqueva;
            }
            else if (channel.Name == "Ligação Álamos-Loureiro")
            {
                return 6.88 * numberOfActivePumpsAlqueva;
            }
            else if (channel.Name == "Ligação Loureiro-Res. 4")
            {
                return 6.88 * numberOfActivePumpsAlqueva * 9.41 / 41.41;
            }
            else if (channel.Name == "Ligação Loureiro-Alvito")
            {
                return 6.88 * numberOfActivePumpsAlqueva * 32 / 41.41;
            }
            else if (channel.Name == "Ligação Res. Álamo - Res. Beringel")
            {
                return 6;
            }
            else
                return double.MaxValue;
        }

        /// <summary>
        /// Writes maxShiftDays, then one block per condition with the reservoir name. When a series
        /// is set, its first twelve values are written as MINIMUM_LEVELS, in the form
        /// ReadOptimizationDataFile reads back. A series that is not cyclic throws
        /// NotImplementedException.
        /// </summary>
        public static void WriteOptimizationDataFile(ModuleOptimization moduleOptimization, string path)
        {
            using (var writer = new EnterData(path, FileAccess.Write, true))
            {
                writer.WriteLine("MAX_SHIFT_DAYS", moduleOptimization.maxShiftDays);

                foreach (var roc in moduleOptimization.ReservoirsOptimizationConditions)
                {
                    writer.WriteLine("<BeginReservoir>");
                    writer.WriteLine("NAME", roc.Reservoir.Name);

                    if (roc.MinimumLevelSeriesInfo != null && roc.MinimumLevelSeries != null)
                    {
                        // The constructor always creates the info, so only a condition that has
                        // a series writes minimum levels.
                        if (roc.MinimumLevelSeries.IsCyclic)
                        {
                            string minimumLevelsString = "";
                            // The twelve values are joined into one string, each followed by a
                            // space; the series must hold at least twelve values.
                            for (int i = 0; i <= 11; i++)
                            {
                                minimumLevelsString += roc.MinimumLevelSeries.Values[i].Value.ToString() + " ";
                            }
                            writer.WriteLine("MINIMUM_LEVELS", minimumLevelsString);
                        }
                        else
                        {
                            throw new NotImplementedException("Time Series for minimum levels must be cyclic");
                        }

                    }

                    writer.WriteLine("<EndReservoir>");
                }
                writer.Save();
            }
        }

        /// <summary>
        /// Reads the optimization data file
        /// </summary>
        /// <param name="subSystem"></param>
        /// <param name="moduleOptimization"></param>
        /// <param name="dataFile"></param>
        /// <remarks>
        /// <list type="">
        /// <item>NAME : name of the valley damed reservoir name</item>
        /// </list>
        /// </remarks>
        public static void ReadOptimizationDataFile(SubSystem subSystem, ModuleOptimization moduleOptimization, string dataFile)
        {
            // Reads MAX_SHIFT_DAYS, then for each reservoir block its name, default minimum level
            // and an optional minimum level series. One condition is appended per block that has a
            // NAME; a block without NAME is logged and skipped.
            using (var reader = new EnterData(dataFile, FileAccess.Read, false))
            {
                var maxShiftDays = 600.0;
                if (reader.GetData("MAX_SHIFT_DAYS", ref maxShiftDays)) moduleOptimization.maxShiftDays = maxShiftDays;

                while (reader.ExtractBlock("<BeginReservoir>", "<EndReservoir>"))
                {
                    var name = string.Empty;
                    if (reader.GetData("NAME", ref name))
                    {
                        var valleyDamedReservoir = subSystem.GetWaterContainerByName(name) as ValleyDamedReservoir;

                        ReservoirsConditions roc = new ReservoirsConditions(valleyDamedReservoir);

                        // The default minimum level starts at the level for five percent of usable
                        // volume and is replaced by DEFAULT_MINIMUM_LEVEL when that keyword is
                        // present.
                        var minimumLevel = valleyDamedReservoir.GetLevelFromPercentageOfUsableVolume(5);

                        reader.GetData("DEFAULT_MINIMUM_LEVEL", ref minimumLevel);

                        roc.MinimumLevelSeriesInfo.DefaultValue = minimumLevel;

                        IList<double> minimumLevels = new List<double>();

                        // MINIMUM_LEVELS takes priority over MINIMUM_SERIES. Exactly twelve values
                        // become a cyclic series with one value on the fifteenth of each month of
                        // a fixed year. Any other count is logged and leaves the series unset, so
                        // the default level applies.
                        if (reader.GetData("MINIMUM_LEVELS", ref minimumLevels))
                        {
                            if (minimumLevels.Count == 12)
                            {
                                roc.MinimumLevelSeries = new TimeSeries();
                                roc.MinimumLevelSeries.IsCyclic = true;
                                for (int i = 1; i <= 12; i++)
                                {
                                    roc.MinimumLevelSeries.AddSeriesValue(new TimeSeriesValue(new DateTime(1900, i, 15), minimumLevels[i - 1]));
                                }
                            }
                            else
                            {
                                ModelUtils.LogErrorMessage("Invalid number of minimum levels provided",
                                    ModelUtils.ErrorTypes.Verification);
                            }
                        }
                        else
                        {
                            var fileName = "";
                            // MINIMUM_SERIES names a time series file, and MINIMUM_COLUMN counts
                            // the time column as column 1, so column 3 selects the second series
                            // (index 1). A missing file leaves the series unset.
                            if (reader.GetData("MINIMUM_SERIES", ref fileName))
                            {
                                var timeSeriesColumn = 0;

                                if (!reader.GetData("MINIMUM_COLUMN", ref timeSeriesColumn))
                                    ModelUtils.LogMissingKeyword("MINIMUM_COLUMN", dataFile,
                                        ModelUtils.ErrorTypes.Verification);

                                if (File.Exists(fileName))
                                {
                                    roc.MinimumLevelSeriesInfo.TimeSeriesFilePath = fileName;
                                    roc.MinimumLevelSeriesInfo.ColumnNumber = timeSeriesColumn;

                                    using (var reader2 = new MOHIDTimeSeriesReader(fileName, FileAccess.Read))
                                    {
                                        var timeSeries = reader2.GetTimeSeries();
                                        if (timeSeriesColumn - 2 < timeSeries.Count) //first column is time
                                        {
                                            roc.MinimumLevelSeries = timeSeries[timeSeriesColumn - 2];
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Without either keyword, the default level is used at every step.
                                roc.MinimumLevelSeries = null;
                            }
                        }


                        moduleOptimization.ReservoirsOptimizationConditions.Add(roc);
                    }
                    else
                        ModelUtils.LogMissingKeyword("NAME", dataFile, ModelUtils.ErrorTypes.Verification);
                }
            }
        }

        #region IDisplay Members

        /// <summary>
        /// The module's display text is empty.
        /// </summary>
        public string Text
        {
            get
            {
                return "";
            }
        }

        #endregion



        /// <summary>
        /// Minimum level settings for one reservoir: a default level in MinimumLevelSeriesInfo and
        /// an optional series that overrides it per step.
        /// </summary>
        [TypeConverter(typeof(ListExpandableConverter))]
        public class ReservoirsConditions : IDisplay
        {
            private ValleyDamedReservoir reservoir;

            public ValleyDamedReservoir Reservoir
            {
                get { return reservoir; }
                set { reservoir = value; }
            }

            private TimeSeries minimumLevelSeries;
            /// <summary>
            /// Browsable(false) hides the series from property grids, while the information object
            /// stays visible.
            /// </summary>
            [Browsable(false)]
            public virtual TimeSeries MinimumLevelSeries
            {
                get { return minimumLevelSeries; }
                set
                {
                    minimumLevelSeries = value;
                }
            }

            private TimeSeriesInformation minimumLevelSeriesInfo;

            public virtual TimeSeriesInformation MinimumLevelSeriesInfo
            {
                get { return minimumLevelSeriesInfo; }
                set { minimumLevelSeriesInfo = value; }
            }


            /// <summary>
            /// Creates a new ReservoirsConditions object
            /// </summary>
            /// <param name="res"></param>
            public ReservoirsConditions(ValleyDamedReservoir res)
            {
                Reservoir = res;
                // The information object always exists, so readers can set DefaultValue straight
                // after construction.
                MinimumLevelSeriesInfo = new TimeSeriesInformation();
            }

            #region IDisplay Members

            public string Text
            {
                get
                {
                    return Reservoir.Name;
                }
            }

            #endregion
        }

        /// <summary>
        /// Per-tariff use flags for one pump; a new instance allows only superVazio. The name
        /// properties read as empty when no pump is set.
        /// </summary>
        [TypeConverter(typeof(ListExpandableConverter))]
        public class PumpingConditions : IDisplay
        {
            private Pump pump;

            public Pump Pump
            {
                get { return pump; }
                set { pump = value; }
            }

            public string Name
            {
                get
                {
                    if (Pump != null) return Pump.Name;
                    return String.Empty;
                }
            }
            public string PumpingStationName
            {
                get
                {
                    if (Pump != null) return Pump.PumpingStation.Name;
                    return String.Empty;
                }
            }


            private bool useInSuperVazio;
            public bool UseInSuperVazio
            {
                get { return useInSuperVazio; }
                set { useInSuperVazio = value; }
            }

            private bool useInVazio;
            public bool UseInVazio
            {
                get { return useInVazio; }
                set { useInVazio = value; }
            }


            private bool useInCheias;
            public bool UseInCheias
            {
                get { return useInCheias; }
                set { useInCheias = value; }
            }


            private bool useInPonta;
            public bool UseInPonta
            {
                get { return useInPonta; }
                set { useInPonta = value; }
            }


            public PumpingConditions(Pump p)
            {
                Pump = p;

                UseInSuperVazio = true;
            }

            #region IDisplay Members

            public string Text
            {
                get
                {
                    return this.Name;
                }
            }

            #endregion

        }

        /// <summary>
        /// The same per-tariff flags for one turbine, also starting with only superVazio allowed
        /// and with empty names when no turbine is set.
        /// </summary>
        [TypeConverter(typeof(ListExpandableConverter))]
        public class TurbineConditions : IDisplay
        {
            private Turbine turbine;

            public Turbine Turbine
            {
                get { return turbine; }
                set { turbine = value; }
            }

            public string Name
            {
                get
                {
                    if (Turbine != null) return Turbine.Name;
                    return String.Empty;
                }
            }
            public string PowerPlantName
            {
                get
                {
                    if (Turbine != null) return Turbine.PowerPlant.Name;
                    return String.Empty;
                }
            }


            private bool useInSuperVazio;
            public bool UseInSuperVazio
            {
                get { return useInSuperVazio; }
                set { useInSuperVazio = value; }
            }

            private bool useInVazio;
            public bool UseInVazio
            {
                get { return useInVazio; }
                set { useInVazio = value; }
            }


            private bool useInCheias;
            public bool UseInCheias
            {
                get { return useInCheias; }
                set { useInCheias = value; }
            }


            private bool useInPonta;
            public bool UseInPonta
            {
                get { return useInPonta; }
                set { useInPonta = value; }
            }


            public TurbineConditions(Turbine t)
            {
                Turbine = t;

                UseInSuperVazio = true;
            }

            #region IDisplay Members

            public string Text
            {
                get
                {
                    return this.Name;
                }
            }

            #endregion

        }

        /// <summary>
        /// Optimized flow and level of one managed object at one step. Level is double.MinValue for
        /// reforce reservoirs.
        /// </summary>
        public class OptimizedCondition
        {
            private double flow;

            public double Flow
            {
                get { return flow; }
                set { flow = value; }
            }


            private double level;

            public double Level
            {
                get { return level; }
                set { level = value; }
            }
        }
    }
}
