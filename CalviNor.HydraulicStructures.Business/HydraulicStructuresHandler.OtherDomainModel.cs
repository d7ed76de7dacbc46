/*
 * Computes irrigation and pumping figures for hydraulic structures: an area total weighted by
 * irrigation method factors, per-block distribution factors spread through the irrigation unit
 * hierarchy, reforce schedules for reservoirs fed by pumping stations, the tariff schedules
 * matching a power plant's current instant, and a count derived from tariff prices and cycles.
 * GetBlockDistributions writes DistributionFactor values onto block compositions, sub-blocks and
 * portions, with FillPortions handling the portions. It then hands the units to
 * BuildDistributionTreeRecursive, whose GetValuesRecursive walks the tree with one shared stack
 * and one shared result list. GetValues follows the same scheme over portions and sectors. Several
 * methods set values directly on the domain objects they are given, such as distribution factors,
 * reforce volumes and schedules.
 */
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.LogicalTests.Domain;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using CalviNor.Utils.DAL;
using CalviNor.Shared;
using CalviNor.Studio.Domain;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalviNor.HydraulicStructures.Business
{
    public static partial class HydraulicStructuresHandler
    {
        /// <summary>
        /// Returns the sum, over each distinct crop and irrigation method pair, of the pair's total
        /// area times that method's SueFactor. For example, areas 2 and 3 under one pair with
        /// factor 0.5 give 2.5. An empty list gives 0.
        /// </summary>
        public static double GetWeightedArea(List<CultivatedArea> CultivatedAreaList)
        {
            // totalArea is the denominator of each group's Weight share.
            double totalArea = CultivatedAreaList.Sum(x => x.Area);

            // Grouping merges rows with the same crop and irrigation method into one permanent
            // CultivatedArea carrying the summed area of the group.
            List<CultivatedArea> entityCultivatedAreaWeight = CultivatedAreaList.GroupBy(x => new { x.Crop, x.IrrigationMethod }).Select(x => new { Crop = x.Key.Crop, IrrigationMethod = x.Key.IrrigationMethod, Area = x.Sum(y => y.Area), Weight = x.Sum(y => y.Area) / totalArea }).ToList().Select(j => new CultivatedArea
            {
                Permanent = true,
                Crop = j.Crop,
                IrrigationMethod = j.IrrigationMethod,
                Weight = j.Weight,
                Area = j.Area
            }).ToList();

            double total = 0.0;

            foreach (CultivatedArea item1 in entityCultivatedAreaWeight)
            {
                // The irrigation method used here is the group key, which GroupBy takes from the
                // first row of each group.
                total += item1.Area * (double)item1.IrrigationMethod.SueFactor;
            }

            return total;
        }

        /// <summary>
        /// Builds distribution factors for the reference year dateTime.Year. It keeps the newest
        /// permanent plantation per unit within that year and the five years before it, adds
        /// temporary areas planted in that year, and writes summed areas as DistributionFactor onto
        /// matching blocks, sub-blocks and portions. It returns the distribution list built from
        /// the units involved.
        /// </summary>
        public static List<IrrigationUnitDistribution> GetBlockDistributions(List<CultivatedArea> CultivatedAreaList, DateTime dateTime)
        {
            // Permanent areas count if planted in the reference year or any earlier year, however
            // long ago. Temporary areas count only if planted in the reference year itself.
            IList<CalviNor.HydraulicStructures.Domain.CultivatedArea> permanentCultivatedAreas = CultivatedAreaList.Where(x => x.PlantationYear <= dateTime.Year && x.Permanent).ToList();

            IList<CalviNor.HydraulicStructures.Domain.CultivatedArea> temporaryCultivatedAreas = CultivatedAreaList.Where(iu => !iu.Permanent && iu.PlantationYear == dateTime.Year).ToList();

            //irrigationUnit permanentes
            IList<CalviNor.HydraulicStructures.Domain.IrrigationUnit> withoutInscription = permanentCultivatedAreas.Select(x => x.IrrigationUnit).Distinct().ToList();

            //irrigationUnit permanentes com plantação no ano de referencia
            IList<CalviNor.HydraulicStructures.Domain.CultivatedArea> hasAreaForYear = permanentCultivatedAreas.Where(iu => iu.Permanent && iu.PlantationYear == dateTime.Year && withoutInscription.Contains(iu.IrrigationUnit)).ToList();

            // Walks back from the previous year to five years earlier, newest first, so for each
            // unit the most recent plantation wins. For reference year Y with plantations of one
            // unit in Y-2 and Y-4, Y-2 is seen first and kept, and Y-4 then finds a match and is
            // skipped.
            for (Int32 year = (dateTime.Year - 1); year >= dateTime.Year - 5; year--)
            {
                IList<CalviNor.HydraulicStructures.Domain.CultivatedArea> areasForYear = permanentCultivatedAreas.Where(x => x.PlantationYear == year).ToList();
                foreach (CalviNor.HydraulicStructures.Domain.CultivatedArea ca in areasForYear)
                {
                    // The match compares names on three levels (unit, parent, grandparent), not
                    // IDs. It reads ca's parent and grandparent names directly, so each area
                    // examined needs both. A kept entry whose unit lacks a parent or grandparent
                    // never matches.
                    if ((hasAreaForYear.FirstOrDefault(x => x.IrrigationUnit.Name == ca.IrrigationUnit.Name
                    && x.IrrigationUnit.ParentUnit != null
                    && x.IrrigationUnit.ParentUnit.Name == ca.IrrigationUnit.ParentUnit.Name
                    && x.IrrigationUnit.ParentUnit.ParentUnit != null
                    && x.IrrigationUnit.ParentUnit.ParentUnit.Name == ca.IrrigationUnit.ParentUnit.ParentUnit.Name
                    ) == null))
                    {
                        hasAreaForYear.Add(ca);
                        withoutInscription.Add(ca.IrrigationUnit);
                    }
                }
            }

            // After Except, withoutInscription holds, once each, the units whose permanent areas
            // were all planted more than five years before the reference year. Except also drops
            // the duplicates added in the loop.
            withoutInscription = withoutInscription.Except(hasAreaForYear.Select(x => x.IrrigationUnit).Distinct()).ToList();

            // Kept permanent areas come first, then the temporary ones. Together they feed the
            // distribution below.
            IList<CultivatedArea> areaForYear = new List<CultivatedArea>();
            areaForYear = areaForYear.Concat(hasAreaForYear).ToList();
            areaForYear = areaForYear.Concat(temporaryCultivatedAreas).ToList();

            // Distinct uses the units' default equality, so each unit reached through several
            // areas becomes a single root when those areas share the unit.
            IList<CalviNor.HydraulicStructures.Domain.IrrigationUnit> irrigationUnits = areaForYear.Select(x => x.IrrigationUnit).Distinct().ToList();

            foreach (var irrigationUnit in irrigationUnits)
            {
                // Selects the areas whose grandparent is this unit, by ID. Every area in
                // areaForYear needs a parent and a grandparent, or this lambda throws
                // NullReferenceException.
                IList<CalviNor.HydraulicStructures.Domain.CultivatedArea> currentAreaCultivatedIrrigationUnit = areaForYear.Where(ca => irrigationUnit.ID == ca.IrrigationUnit.ParentUnit.ParentUnit.ID).ToList();
                foreach (var areaCurrent in currentAreaCultivatedIrrigationUnit)
                {
                    // Because of the filter above, the matching block composition is the one whose
                    // composed unit is this same unit. Each pass over the areas writes it again
                    // with the same summed area.
                    foreach (var blockMatch in irrigationUnit.BlockComposition.Where(x => x.IrrigationUnitComposed.ID == areaCurrent.IrrigationUnit.ParentUnit.ParentUnit.ID))
                    {
                        // The factor is a raw area sum, not a share. GetValuesRecursive later
                        // multiplies it by its running factor.
                        blockMatch.DistributionFactor = currentAreaCultivatedIrrigationUnit.Sum(x => x.Area);

                        // Sub-block areas are those whose direct parent is this unit.
                        IList<CalviNor.HydraulicStructures.Domain.CultivatedArea> currentAreaCultivatedSubBlock = currentAreaCultivatedIrrigationUnit.Where(ca => irrigationUnit.ID == ca.IrrigationUnit.ParentUnit.ID).ToList();

                        // When such areas exist, only the sub-block matching their parent gets
                        // their summed area and portion factors. Otherwise the block's own
                        // portions are filled from all areas under the unit.
                        if (currentAreaCultivatedSubBlock.Count() > 0)
                        {
                            foreach (var subBlockMatch in blockMatch.IrrigationUnitComposed.BlockComposition.Where(x => x.IrrigationUnitComposed.ID == currentAreaCultivatedSubBlock.FirstOrDefault().IrrigationUnit.ParentUnit.ID))
                            {
                                subBlockMatch.DistributionFactor = currentAreaCultivatedSubBlock.Sum(x => x.Area);
                                FillPortions(subBlockMatch.IrrigationUnitComposed, currentAreaCultivatedSubBlock);
                            }
                        }
                        else
                        {
                            FillPortions(blockMatch.IrrigationUnitComposed, currentAreaCultivatedIrrigationUnit);
                        }
                    }
                }
            }

            return BuildDistributionTreeRecursive(irrigationUnits.Cast<WaterObject>().ToList(), withoutInscription);
        }

        /// <summary>
        /// Sets each portion's DistributionFactor to the summed area of the cultivated areas on the
        /// portion's unit, matched by ID. Portions with no unit, or with no area, keep their
        /// current factor. A factor still at 0 is later turned into 1 by GetValues and
        /// GetValuesRecursive.
        /// </summary>
        private static void FillPortions(IrrigationUnit irrigationUnitComposed, IList<CultivatedArea> currentAreaCultivatedIrrigationUnit)
        {
            foreach (var portionMatch in irrigationUnitComposed.Portions.Where(x => x.IrrigationUnit != null && currentAreaCultivatedIrrigationUnit.FirstOrDefault(j => j.IrrigationUnit.ID == x.IrrigationUnit.ID) != null))
            {
                portionMatch.DistributionFactor = currentAreaCultivatedIrrigationUnit.Where(y => y.IrrigationUnit.ID == portionMatch.IrrigationUnit.ID).Sum(x => x.Area);
            }
        }

        /// <summary>
        /// Runs GetValues from each water object with a fresh stack and a starting factor of 1.0.
        /// All runs share one result list, so a unit reached from several roots accumulates into
        /// one entry.
        /// </summary>
        private static List<IrrigationUnitDistribution> BuildDistributionTree(List<WaterObject> waterObjects)
        {
            var result = new List<IrrigationUnitDistribution>();

            foreach (var waterObject in waterObjects)
            {
                var distributionHistory = new List<IrrigationUnitDistribution>();
                GetValues(waterObject, 1.0, result, distributionHistory);
            }

            return result;
        }

        /// <summary>
        /// Works like BuildDistributionTree but through GetValuesRecursive. Every object must be an
        /// IrrigationUnit, because Cast throws InvalidCastException during the loop otherwise.
        /// </summary>
        private static List<IrrigationUnitDistribution> BuildDistributionTreeRecursive(List<WaterObject> waterObjects, IList<CalviNor.HydraulicStructures.Domain.IrrigationUnit> withOutInscription)
        {
            var result = new List<IrrigationUnitDistribution>();
            ICollection<WaterObject> allWaterObjects = waterObjects;

            foreach (var irrigationUnit in waterObjects.Cast<IrrigationUnit>())
            {
                var distributionHistory = new List<IrrigationUnitDistribution>();
                GetValuesRecursive(irrigationUnit, 1.0, result, distributionHistory, ref allWaterObjects);
            }

            return result;
        }

        /// <summary>
        /// Walks an irrigation unit's portions and then its sectors depth first, pushing a
        /// distribution entry for each child onto stack. It recurses into children that have
        /// portions, passing the child's factor as acc. Every other child counts as a leaf and
        /// credits the stack's first entry in result.
        /// </summary>
        static void GetValues(WaterObject entity, double acc, ICollection<IrrigationUnitDistribution> result, List<IrrigationUnitDistribution> stack)
        {
            if (entity is CalviNor.HydraulicStructures.Domain.IrrigationUnit)
            {
                var item = (CalviNor.HydraulicStructures.Domain.IrrigationUnit)entity;

                IEnumerable<WaterObject> composed = item.Portions.Cast<WaterObject>().Concat(item.Sectors);

                // Only portions count toward the divisor, even though sectors are iterated too. An
                // empty portion list is treated as 1 so acc is not divided by zero. Example: acc
                // 1.0 with 4 portions gives 0.25 per child.
                double length = item.Portions.Count;

                if (length == 0)
                {
                    length = 1;
                }

                double cumulative = acc / length;

                for (int i = 0; i < composed.Count(); i++)
                {
                    WaterObject current = composed.ElementAt(i);

                    // A zero factor is overwritten with 1.0 on the child object itself, so the
                    // change persists after the walk.
                    if (current.DistributionFactor == 0.0) //case not it was not informed
                    {
                        current.DistributionFactor = 1.0;
                    }

                    // For a child that is not an IrrigationUnit, the entry's unit is null.
                    IrrigationUnitDistribution cumulativeDistributionFactor = new IrrigationUnitDistribution
                    {
                        IrrigationUnit = current as CalviNor.HydraulicStructures.Domain.IrrigationUnit,
                        DistributionFactor = current.DistributionFactor * cumulative
                    };

                    // The child is pushed only if no stack entry already belongs to the parent
                    // unit item, compared by ID.
                    var flag = false;

                    foreach (var itemStack in stack)
                    {
                        if (itemStack.IrrigationUnit.ID == item.ID)
                        {
                            flag = true;
                            break;
                        }
                    }

                    if (!flag)
                    {
                        stack.Add(cumulativeDistributionFactor);
                    }

                    if (current is CalviNor.HydraulicStructures.Domain.IrrigationUnit && ((CalviNor.HydraulicStructures.Domain.IrrigationUnit)current).Portions != null && ((CalviNor.HydraulicStructures.Domain.IrrigationUnit)current).Portions.Count > 0)
                    {
                        GetValues(current, current.DistributionFactor, result, stack);
                    }
                    else
                    {
                        // Leaf credit: with three entries on the stack, the first entry's unit
                        // gains 1/3. This becomes a new result entry, or is added to the existing
                        // entry with the same unit ID.
                        IrrigationUnitDistribution irrigationUnitDistribution = new IrrigationUnitDistribution
                        {
                            IrrigationUnit = stack.FirstOrDefault().IrrigationUnit,
                            DistributionFactor = 1.0 / stack.Count
                        };

                        IrrigationUnitDistribution oldIrrigationUnitDistribution = null;

                        foreach (var itemResult in result)
                        {
                            if (itemResult.IrrigationUnit.ID == stack.FirstOrDefault().IrrigationUnit.ID)
                            {
                                oldIrrigationUnitDistribution = itemResult;
                                break;
                            }
                        }

                        if (oldIrrigationUnitDistribution == null)
                        {
                            result.Add(irrigationUnitDistribution);
                        }
                        else
                        {
                            foreach (var resultNext in result)
                            {
                                if (resultNext.IrrigationUnit.ID == stack.FirstOrDefault().IrrigationUnit.ID)
                                {
                                    resultNext.DistributionFactor += 1.0 / stack.Count;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A non-unit entity adds the stack's first entry itself, which is null when the
                // stack is empty.
                result.Add(stack.FirstOrDefault());
            }

            // Each call pops one entry. On an empty stack, RemoveAt throws
            // ArgumentOutOfRangeException.
            stack.RemoveAt(stack.Count - 1);

            if (stack.Any())
            {
                // While entries remain, the same entity is walked again with the reciprocal of
                // acc, so 4 becomes 0.25. Under double division, an acc of 0 gives infinity.
                GetValues(entity, 1 / acc, result, stack);
            }
        }

        /// <summary>
        /// Works like GetValues, but the children are the units in BlockComposition followed by the
        /// portions, and the stack is trimmed back on exit. Only children with a non-empty
        /// BlockComposition are recursed into. All other children are credited as leaves.
        /// </summary>
        static void GetValuesRecursive(WaterObject entity, double acc, ICollection<IrrigationUnitDistribution> result, List<IrrigationUnitDistribution> stack, ref ICollection<WaterObject> allWaterObjects)
        {
            // Records the depth on entry, used at the end to drop whatever this call and its
            // descendants pushed.
            int stackDepth = stack.Count;

            if (entity is CalviNor.HydraulicStructures.Domain.IrrigationUnit)
            {
                var item = (CalviNor.HydraulicStructures.Domain.IrrigationUnit)entity;

                IEnumerable<WaterObject> composed = item.BlockComposition.Select(x => x.IrrigationUnitComposed).Concat(item.Portions.Cast<WaterObject>());

                // The count covers both child blocks and portions. A root with neither leaves the
                // stack empty.
                double length = composed.Count();

                // With no children, length is 0 and cumulative becomes infinity or NaN, but the
                // loop below then does not run. Example: acc 1.0 with two blocks and two portions
                // gives 0.25 per child.
                double cumulative = acc / length;

                for (int i = 0; i < composed.Count(); i++)
                {
                    WaterObject current = composed.ElementAt(i);

                    // A zero factor is replaced by 1.0 on the child object, the same way GetValues
                    // does it.
                    if (current.DistributionFactor == 0.0) //case not it was not informed
                    {
                        current.DistributionFactor = 1.0;
                    }

                    IrrigationUnitDistribution cumulativeDistributionFactor = new IrrigationUnitDistribution
                    {
                        IrrigationUnit = current as CalviNor.HydraulicStructures.Domain.IrrigationUnit,
                        DistributionFactor = current.DistributionFactor * cumulative
                    };

                    var flag = false;

                    foreach (var itemStack in stack)
                    {
                        if (itemStack.IrrigationUnit.ID == item.ID)
                        {
                            flag = true;
                            break;
                        }
                    }

                    if (!flag)
                    {
                        stack.Add(cumulativeDistributionFactor);
                    }

                    // Portions alone do not trigger recursion here. A child without blocks is
                    // credited as a leaf even if it has portions.
                    if (current is CalviNor.HydraulicStructures.Domain.IrrigationUnit && ((CalviNor.HydraulicStructures.Domain.IrrigationUnit)current).BlockComposition != null && ((CalviNor.HydraulicStructures.Domain.IrrigationUnit)current).BlockComposition.Count > 0)
                    {
                        GetValuesRecursive(current, current.DistributionFactor, result, stack, ref allWaterObjects);
                    }
                    else
                    {
                        // Example: with four entries on the stack, the stack's first unit gains
                        // 0.25, either as a new result entry or added to the existing entry with
                        // the same ID.
                        IrrigationUnitDistribution irrigationUnitDistribution = new IrrigationUnitDistribution
                        {
                            IrrigationUnit = stack.FirstOrDefault().IrrigationUnit,
                            DistributionFactor = 1.0 / stack.Count
                        };

                        IrrigationUnitDistribution oldIrrigationUnitDistribution = null;

                        foreach (var itemResult in result)
                        {
                            if (itemResult.IrrigationUnit.ID == stack.FirstOrDefault().IrrigationUnit.ID)
                            {
                                oldIrrigationUnitDistribution = itemResult;
                                break;
                            }
                        }

                        if (oldIrrigationUnitDistribution == null)
                        {
                            result.Add(irrigationUnitDistribution);
                        }
                        else
                        {
                            foreach (var resultNext in result)
                            {
                                if (resultNext.IrrigationUnit.ID == stack.FirstOrDefault().IrrigationUnit.ID)
                                {
                                    resultNext.DistributionFactor += 1.0 / stack.Count;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A non-unit entity adds the stack's first entry itself, which is null on an empty
                // stack.
                result.Add(stack.FirstOrDefault());
            }

            // Math.Min covers a stack that nested calls shrank below the entry depth; RemoveRange
            // then removes nothing. Example: entered at depth 2 with the stack at 5, the stack is
            // trimmed to 2 and the pop below leaves 1, so the entity is walked again with 1/acc. A
            // call entered at depth 0 clears everything and does not walk again.
            int pushedFrom = Math.Min(stackDepth, stack.Count);
            stack.RemoveRange(pushedFrom, stack.Count - pushedFrom);

            if (stack.Any())
            {
                // This extra pop removes the top entry at the entry depth. That is the entry the
                // caller pushed for this child, when the caller did push one.
                stack.RemoveAt(stack.Count - 1);
            }

            if (stack.Any())
            {
                GetValuesRecursive(entity, 1 / acc, result, stack, ref allWaterObjects);
            }
        }

        /// <summary>
        /// For each pumping station, goes through its reservoir reforce consumers in priority order
        /// and estimates daily reforce volumes and projected reservoir volume against the
        /// operational limits. When the station's calculated deficit is below 10, it replaces the
        /// leading use's schedule and may then adjust that schedule's interval and time. Returns
        /// the same list with its objects changed.
        /// </summary>
        public static List<PumpingStation> BestReservoirReforceSchedules(List<PumpingStation> pumpingStations, String oldestReservoir, DateTime filterDate)
        {
            foreach (PumpingStation pumpingStation in pumpingStations)
            {
                Double deficit = pumpingStation.CalculatedWaterDeficit;

                // The as/null filter drops consumers that are not ReservoirReforce. Those whose
                // parent is not an IrrigationUnit are dropped next, and the rest are ordered by
                // parent priority, then flow rate, then start date.
                List<ReservoirReforce> thisStationSupply = pumpingStation.WaterConsumers.Select(item => item as ReservoirReforce).Where(item => item != null).ToList();
                List<ReservoirReforce> reservoirReforceList = new List<ReservoirReforce>(thisStationSupply
                .Where(t => t.ParentUnit is CalviNor.HydraulicStructures.Domain.IrrigationUnit)
                .OrderBy(t => ((CalviNor.HydraulicStructures.Domain.IrrigationUnit)t.ParentUnit).Priority)
                .ThenBy(t => t.FlowRate)
                .ThenBy(t => t.StartReforceDate));

                List<ManualGate> gateList = pumpingStation.Gates;

                foreach (ReservoirReforce waterConsumer in reservoirReforceList)
                {
                    // ReforceVolume is set as each consumer is reached. The increment sum below
                    // therefore sees flow rates for this consumer and earlier ones, but the
                    // previous ReforceVolume of later ones.
                    waterConsumer.ReforceVolume = waterConsumer.FlowRate;

                    // Get reservoir

                    List<CalculationModuleTypes.UseOfWaterResource> respectiveUoW =
                        (from uow in waterConsumer.UsesOfWaterResource
                         where ((WaterConsumer)uow.WaterConsumer).ParentUnit.ID == waterConsumer.ParentUnit.ID
                         orderby uow.Percentage descending
                         select uow).ToList();

                    // The use with the highest percentage names the reservoir. At least one use
                    // sharing this consumer's parent is expected, and the header must hold a water
                    // entry with that name, or the lookups throw.
                    String reservoirName = respectiveUoW.FirstOrDefault().NameWaterResource;

                    // The cast throws InvalidCastException if the named container is not a
                    // Reservoir.
                    Reservoir reservoir = (Reservoir)pumpingStation.Header.WaterEntries.Where(t => t.WaterContainer.Name == reservoirName).FirstOrDefault().WaterContainer;

                    Double maximumReservoirVolume = reservoir.MaximumOperacionalVolume;
                    Double minimumReservoirVolume = reservoir.MinimumOperacionalVolume;

                    // Get average Consumption

                    DateTime previousMonth = filterDate.AddMonths(-1);

                    // The window starts on day 1 of the month before filterDate and has no upper
                    // bound. A filterDate in January gives December of the previous year.
                    DateTime dateTime = new DateTime(previousMonth.Year, previousMonth.Month, 1);

                    List<TimeSeriesValue> timeSeriesValues = reservoir.TimeSeriesList.TimeSeriesValues.Where(tsv => tsv.Instant >= dateTime).ToList();

                    // The last element of this list, in stored order, is later taken as the
                    // current volume, so an empty window throws there.
                    Int32 numberSamples = timeSeriesValues.Count;

                    // With no samples this is 0 / 0, which is NaN for doubles.
                    Double averageConsumption = timeSeriesValues.Sum(tsv => tsv.ModulusValue) / numberSamples;

                    // Get mean inflow

                    List<WaterEntry> inflows = reservoir.Inflows;

                    // Inflow values at the same instant are summed component by component before
                    // averaging. Average throws InvalidOperationException when no inflow has data
                    // in the window.
                    List<TimeSeriesValue> timeSeriesValuesMeanInflow = inflows.SelectMany(node => node.Data.TimeSeriesValues.Where(tsv => tsv.Instant >= dateTime)).GroupBy(t => t.Instant).Select(y => new TimeSeriesValue { Instant = y.Key, X = y.Sum(z => z.X), Y = y.Sum(z => z.Y), Z = y.Sum(z => z.Z) }).ToList();

                    Double meanInflow = timeSeriesValuesMeanInflow.Average(t => t.ModulusValue);

                    // Get Reservoir Volume

                    Double currentReservoirVolume = timeSeriesValues[timeSeriesValues.Count - 1].ModulusValue;

                    // Get Gates

                    ManualGate reservoirGate = gateList.Where(x => x.To != null && x.To.Name == reservoir.Name).FirstOrDefault();

                    // Consumers whose reservoir has no gate pointing at it by name are skipped,
                    // after their ReforceVolume has already been changed.
                    if (reservoirGate == null)
                    {
                        continue;
                    }

                    // opening area

                    Double openingArea = reservoirGate.OpeningArea;

                    // Picks the step by opening area: 50000 gives 10000, 250000 gives 100000, and
                    // 2000000 gives 1000000.
                    Int32 openingAreaFactor = (Int32)(openingArea < 100000 ? 10000 : openingArea < 1000000 ? 100000 : 1000000);

                    // Get Increment

                    Double increment = reservoirReforceList.Sum(rr => rr.ReforceVolume);

                    // Get Ways For Reforce Reservoir

                    Double wayForReservoirReforcePercent = respectiveUoW.FirstOrDefault().Percentage;

                    // Example: percentage 50, ReforceVolume 1000 and ReforceTimeInterval 10 give
                    // 50 per iteration (rounded to two decimals), then 20 days and a full-period
                    // volume of 1000.
                    Double reforceVolumeForEachDailyIteration = Math.Round((wayForReservoirReforcePercent / 100) * waterConsumer.ReforceVolume / respectiveUoW.FirstOrDefault().ReforceSchedule.ReforceTimeInterval, 2);

                    // Get Full Time to complete reservoir reforce

                    Int32 numberOfDaysReserviourReforceProcess = (Int32)(waterConsumer.ReforceVolume / reforceVolumeForEachDailyIteration);

                    Int32 reforceDaysPeriod = numberOfDaysReserviourReforceProcess;

                    Double fullPeriodVolumeForReservoirReforce = reforceVolumeForEachDailyIteration * numberOfDaysReserviourReforceProcess;

                    // The projected volume is the current volume plus the full-period reforce,
                    // minus the summed reforce volumes of every consumer in the list.
                    Double incrementOnVolume = currentReservoirVolume + fullPeriodVolumeForReservoirReforce - increment;

                    // Counts down from the day count, adding a whole period's volume each time the
                    // projection is below the minimum, and stops at the first value at or above
                    // it. Example: 20 days at 50, projection 900, minimum 2500: it adds 1000 twice
                    // to reach 2900, with reforceDaysPeriod at 18. If the minimum is never
                    // reached, the count ends at -1.
                    for (reforceDaysPeriod = numberOfDaysReserviourReforceProcess; reforceDaysPeriod >= 0; reforceDaysPeriod--)
                    {
                        if (incrementOnVolume < minimumReservoirVolume)
                        {
                            incrementOnVolume += numberOfDaysReserviourReforceProcess * reforceVolumeForEachDailyIteration;

                            continue;
                        }
                        break;
                    }

                    // Only stations with a calculated deficit below 10 get a new schedule.
                    // Consumers of other stations change only in ReforceVolume.
                    if (deficit < 10)
                    {
                        WaterConsumer.ReforceSchedule schedule = new WaterConsumer.ReforceSchedule();

                        schedule = respectiveUoW.FirstOrDefault().ReforceSchedule;

                        // The new schedule copies the current schedule's times, intervals and
                        // reforce values, passes 2700 and the gate schedule type, and replaces the
                        // schedule on the leading use.
                        respectiveUoW.FirstOrDefault().ReforceSchedule = waterConsumer.CreateReforceSchedule(respectiveUoW.FirstOrDefault(), 2700, schedule.ReforceFromTime.TimeOfDay, schedule.ReforceFromTime, schedule.ReforceToTime.TimeOfDay, schedule.ReforceToTime, schedule.ReforceTimeInterval, schedule.ReforceTime, schedule.ReforceInterval, WaterConsumer.ReforceSchedule.ScheduleTypes.GateReforceSchedule);

                        // The same formulas are applied again, this time with the new schedule's
                        // ReforceTimeInterval.
                        reforceVolumeForEachDailyIteration = Math.Round((wayForReservoirReforcePercent / 100) * waterConsumer.ReforceVolume / respectiveUoW.FirstOrDefault().ReforceSchedule.ReforceTimeInterval, 2);

                        numberOfDaysReserviourReforceProcess = (Int32)(waterConsumer.ReforceVolume / reforceVolumeForEachDailyIteration);

                        reforceDaysPeriod = numberOfDaysReserviourReforceProcess;

                        fullPeriodVolumeForReservoirReforce = reforceVolumeForEachDailyIteration * numberOfDaysReserviourReforceProcess;

                        incrementOnVolume = currentReservoirVolume + fullPeriodVolumeForReservoirReforce - increment;

                        // Only the reservoir named oldestReservoir repeats the minimum-volume
                        // countdown. For others, reforceDaysPeriod stays at the full day count.
                        Boolean oldest = reservoir.Name == oldestReservoir;

                        if (oldest)
                        {
                            for (reforceDaysPeriod = numberOfDaysReserviourReforceProcess; reforceDaysPeriod >= 0; reforceDaysPeriod--)
                            {
                                if (incrementOnVolume < minimumReservoirVolume)
                                {
                                    incrementOnVolume += numberOfDaysReserviourReforceProcess * reforceVolumeForEachDailyIteration;

                                    continue;
                                }
                                break;
                            }
                        }

                        Double lastIncrementOnVolume = incrementOnVolume;

                        Double flowRate = reforceVolumeForEachDailyIteration;

                        // Clamped to at least 1, so the first flow rate below is never divided by
                        // zero or by the -1 a failed countdown leaves.
                        reforceDaysPeriod = reforceDaysPeriod <= 0 ? 1 : reforceDaysPeriod;

                        Int32 flowRateNumberOfDecreases = 0;

                        Boolean firstTime = true;

                        // Loops while the projection stays above both the current volume and the
                        // minimum, and below the maximum. flowRate only falls, so once the gain
                        // test turns false it stays false. After the first pass, the projection
                        // moves by openingAreaFactor × 19 per pass in either direction until it
                        // leaves the range.
                        while (incrementOnVolume > minimumReservoirVolume && incrementOnVolume > currentReservoirVolume && incrementOnVolume < maximumReservoirVolume)
                        {
                            if (firstTime)
                            {
                                // On the first pass, flowRate is the full-period volume per day,
                                // so 1000 over 20 days gives 50. The line below then reduces it by
                                // openingAreaFactor.
                                flowRate = (fullPeriodVolumeForReservoirReforce) / reforceDaysPeriod;

                                flowRateNumberOfDecreases++;
                            }

                            flowRate = flowRate - (openingAreaFactor * flowRateNumberOfDecreases);

                            // The gain test compares flowRate with 19/24 of itself plus 24 times
                            // the average consumption. Exact equality bumps the decrease count,
                            // and the sign then decides whether the projection rises or falls.
                            Boolean increasedVolume = (((flowRate) - (flowRate / 24 * 19 + averageConsumption * 24)) == 0);

                            if (increasedVolume)
                            {
                                flowRateNumberOfDecreases++;
                            }

                            increasedVolume = (((flowRate) - (flowRate / 24 * 19 + averageConsumption * 24)) > 0);

                            if (firstTime)
                            {
                                // The first pass moves the projection by flowRate ×
                                // reforceDaysPeriod. Later passes move it by openingAreaFactor ×
                                // 19, rounded to two decimals.
                                incrementOnVolume = Math.Round((increasedVolume ? incrementOnVolume + (flowRate) * reforceDaysPeriod : incrementOnVolume - (flowRate) * reforceDaysPeriod), 2);

                                firstTime = false;
                            }
                            else
                            {
                                incrementOnVolume = Math.Round((increasedVolume ? incrementOnVolume + openingAreaFactor * 19 : incrementOnVolume - openingAreaFactor * 19), 2);
                            }

                            // Inside the limits, the projection is recorded. Outside them, the
                            // leading use's schedule gets interval 3600, time interval 19, and a
                            // reforce time of flowRate / 2700 truncated to an integer. The loop
                            // condition then fails.
                            if (incrementOnVolume >= currentReservoirVolume && incrementOnVolume <= maximumReservoirVolume && incrementOnVolume >= minimumReservoirVolume)
                            {
                                lastIncrementOnVolume = incrementOnVolume;
                            }
                            else
                            {
                                respectiveUoW.FirstOrDefault().ReforceSchedule.ReforceInterval = 3600;

                                respectiveUoW.FirstOrDefault().ReforceSchedule.ReforceTimeInterval = 19;

                                respectiveUoW.FirstOrDefault().ReforceSchedule.ReforceTime = (Int32)Math.Round((flowRate) / 2700, 2);
                            }
                        }
                    }
                }
            }
            return pumpingStations;
        }

        /// <summary>
        /// Selects the power plant's tariff cycles for the current DST period and day of week whose
        /// time window contains the plant's current instant. If none does, it selects the cycles
        /// whose type lies between ponta and superVazio.
        /// </summary>
        public static List<List<EnergyTariffSchedule>> GetEnergyTariffScheduleListForPowerPLant(PowerPlant powerPlant)
        {
            // Open schedules take precedence when present and non-empty. Otherwise the closed
            // schedules' current entry supplies the DST period and day of week.
            Boolean isOpenEnergyTariffList = !powerPlant.OpenEnergyTariffSchedules.Equals(null) && powerPlant.OpenEnergyTariffSchedules.Count > 0;

            // The window test compares times of day in ticks, inclusive at both ends. A cycle
            // whose end is earlier than its start, such as one crossing midnight, therefore never
            // matches.
            List<EnergyTariffSchedule> bestDayScheduleList =
                (  from cycle in powerPlant.EnergyTariffScheduleList
                   where
                  (  cycle.DaylightSavingTimePeriod == (isOpenEnergyTariffList ? powerPlant.OpenEnergyTariffSchedules.current.DaylightSavingTimePeriod :
                    powerPlant.ClosedEnergyTariffSchedules.current.DaylightSavingTimePeriod))
                   && (cycle.DayOfWeek == (isOpenEnergyTariffList ? powerPlant.OpenEnergyTariffSchedules.current.DayOfWeek :
                    powerPlant.ClosedEnergyTariffSchedules.current.DayOfWeek))
                   && (powerPlant.current.Instant.TimeOfDay.Ticks >= cycle.TimeStart.TimeOfDay.Ticks && powerPlant.current.Instant.TimeOfDay.Ticks <=
                   cycle.TimeEnd.TimeOfDay.Ticks
                  )
                   select cycle).ToList();

            // This fallback ignores time of day and keeps every cycle of the same period and day
            // whose type value lies between ponta and superVazio, inclusive.
            if (bestDayScheduleList.Count == 0)
            {
                EnergyTariffSchedule.EnergyTariffScheduleTypes minSchedule = EnergyTariffSchedule.EnergyTariffScheduleTypes.ponta;
                EnergyTariffSchedule.EnergyTariffScheduleTypes maxSchedule = EnergyTariffSchedule.EnergyTariffScheduleTypes.superVazio;

                bestDayScheduleList =
                    (from cycle in powerPlant.EnergyTariffScheduleList
                     where
                    (cycle.DaylightSavingTimePeriod == (isOpenEnergyTariffList ? powerPlant.OpenEnergyTariffSchedules.current.DaylightSavingTimePeriod :
                    powerPlant.ClosedEnergyTariffSchedules.current.DaylightSavingTimePeriod))
                    && (cycle.DayOfWeek == (isOpenEnergyTariffList ? powerPlant.OpenEnergyTariffSchedules.current.DayOfWeek :
                    powerPlant.ClosedEnergyTariffSchedules.current.DayOfWeek))
                   && ((int)(cycle.EnergyTariffScheduleType) <= (int)(maxSchedule) && (int)(cycle.EnergyTariffScheduleType) >= (int)(minSchedule)
                  )
                    select cycle).ToList();
            }
            // The selection is always wrapped in a one-element outer list, even when it is empty.
            List<List<EnergyTariffSchedule>> energyTariffScheduleList = new List<List<EnergyTariffSchedule>>();
            energyTariffScheduleList.Add(bestDayScheduleList);
            return energyTariffScheduleList;
        }

        /// <summary>
        /// Requires at least one value. Values in two different months give true, two values in the
        /// same month and year give false, and a single value gives true.
        /// </summary>
        public static Boolean IsTimeSeriesMonthlyBased(List<CalviNor.Shared.Domain.TimeSeriesValue> timeSeriesValues)
        {
            Boolean monthlyBased = false;

            Int32 firstMonth = timeSeriesValues.First().Instant.Month;
            Int32 firstYear = timeSeriesValues.First().Instant.Year;

            // The series is monthly when no other value falls in the first value's month. An
            // empty list throws in First.
            if (timeSeriesValues.Skip(1).FirstOrDefault(tsv => tsv.Instant.Month == firstMonth && tsv.Instant.Year == firstYear) == null)
            {
                monthlyBased = true;
            }

            return monthlyBased;
        }

        /// <summary>
        /// Keeps the values in the instant's month across all years, ignoring year and day. Values
        /// from March of several years are all returned for any instant in March.
        /// </summary>
        public static List<CalviNor.Shared.Domain.TimeSeriesValue> GetMonthlyData(List<CalviNor.Shared.Domain.TimeSeriesValue> timeSeriesValues, DateTime instant)
        {
            return timeSeriesValues.Where(tsv => tsv.Instant.Month == instant.Month).ToList();
        }

        /// <summary>
        /// Combines counts of tariff prices that match the schedule with the lowest type value. It
        /// multiplies the annual matches by the in-year cycle matches, adds the weekly matches with
        /// and without the pumping-day limit, and subtracts the yearly start/stop allowance.
        /// </summary>
        public static Int32 GetMaxNumberOfAllowedParallelGeneration(PowerPlant powerplant, List<EnergyTariffSchedule> currentSchedule)
        {
            // Min is evaluated for each element and gives the lowest type value; the first
            // schedule with that value is used. An empty currentSchedule yields null, and the next
            // line then throws.
            var maxEnergyTariffSchedule = (from cycle in currentSchedule
                                           where (int)cycle.EnergyTariffScheduleType == currentSchedule.Min(t => (Int32)t.EnergyTariffScheduleType)
                                           select cycle).FirstOrDefault();

            // The yearly allowance is the schedule's annual repetitions times its per-year
            // start/stop maximum.
            long totalAllowedStartStopPerYear = maxEnergyTariffSchedule.ScheduleAnnualRepetitions * maxEnergyTariffSchedule.MaximumStartStopPerYear;

            List<EnergyTariffPrice> currentEnergyTariffPriceListByAnnualRepetitions =
            (from ap in powerplant.EnergyTariffPriceList
             where ap.DayLightSavingPeriodType == maxEnergyTariffSchedule.DaylightSavingTimePeriod &&
                   ap.EnergyTariffScheduleType == maxEnergyTariffSchedule.EnergyTariffScheduleType
             orderby ap.ReferenceDay ascending
             select ap).ToList();

            // Counts whole days from the plant's DateTime to day 30 of month 12 of the same year,
            // truncated. Noon on day 1 of month 12 gives 28. A DateTime on the last day of the
            // year gives a negative value, which filters out every non-negative ReferenceDay.
            long lastDays = (new DateTime(powerplant.DateTime.Year, 12, 30) - powerplant.DateTime).Days;

            List<EnergyTariffPrice> currentEnergyTariffPriceListByWeeklyRepetitions =
            (from ap in powerplant.EnergyTariffPriceList
             where ap.DayLightSavingPeriodType == maxEnergyTariffSchedule.DaylightSavingTimePeriod &&
                   ap.EnergyTariffScheduleType == maxEnergyTariffSchedule.EnergyTariffScheduleType &&
                   ap.DayOfWeek == maxEnergyTariffSchedule.DayOfWeek &&
                   ap.ReferenceDay <= lastDays
             orderby ap.ReferenceDay ascending
             select ap).ToList();

            Int32 pumpingDays = maxEnergyTariffSchedule.MaximumPumpingDays;

            // Uses the same filter as the weekly list but keeps only the first MaximumPumpingDays
            // entries by ReferenceDay. A value of 0 or less gives an empty list.
            List<EnergyTariffPrice> currentEnergyTariffPriceListByWeeklyRepetitionsWithLimitedPumping =
            (from ap in powerplant.EnergyTariffPriceList
             where ap.DayLightSavingPeriodType == maxEnergyTariffSchedule.DaylightSavingTimePeriod &&
                   ap.EnergyTariffScheduleType == maxEnergyTariffSchedule.EnergyTariffScheduleType &&
                   ap.DayOfWeek == maxEnergyTariffSchedule.DayOfWeek &&
                   ap.ReferenceDay <= lastDays
             orderby ap.ReferenceDay ascending
             select ap).Take(pumpingDays).ToList();

            DateTime limitYearFirstDay = new DateTime(powerplant.DateTime.Year, 1, 1);
            DateTime limitYearLastDay = new DateTime(powerplant.DateTime.Year + 1, 1, 1);

            // Cycles must lie wholly within the plant's calendar year, ending strictly before day
            // 1 of the next year. The join pairs each cycle with the prices whose
            // EnergyTariffSchedule equals it under the default equality comparer, so one cycle can
            // contribute several prices.
            List<EnergyTariffPrice> currentEnergyTariffPriceListByCicle =
            (from cycle in powerplant.EnergyCycleList
             where cycle.FromDate >= limitYearFirstDay &&
                   cycle.ToDate < limitYearLastDay &&
                   cycle.DaylightSavingTimePeriod == maxEnergyTariffSchedule.DaylightSavingTimePeriod &&
                   cycle.EnergyTariffScheduleType == maxEnergyTariffSchedule.EnergyTariffScheduleType &&
                   cycle.DayOfWeek == maxEnergyTariffSchedule.DayOfWeek
             join ap in powerplant.EnergyTariffPriceList on cycle equals ap.EnergyTariffSchedule
             select ap).ToList();

            // Example: 10 annual matches × 2 cycle matches + 3 limited + 5 weekly − 4 allowed
            // gives 24. The result can be negative.
            return
            (currentEnergyTariffPriceListByAnnualRepetitions.Count * currentEnergyTariffPriceListByCicle.Count
             + currentEnergyTariffPriceListByWeeklyRepetitionsWithLimitedPumping.Count + currentEnergyTariffPriceListByWeeklyRepetitions.Count)
             - (int)totalAllowedStartStopPerYear;
        }
    }
}
