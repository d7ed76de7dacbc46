/*
 * Validates hydraulic-structure domain objects before they are accepted and returns either an
 * error message or an empty string when the object passes. Most validators make the same two
 * checks in order, a null object and then an empty Name, and stop at the first failure. The
 * crop-group validator also checks crop names within the group and across the other groups in the
 * supplied list. The energy-tariff validator rejects repeated period and schedule pairs.
 * CheckEnergySchedulesTimes requires the schedules for each daylight-saving period and day type to
 * add up to exactly one day.
 */
using System.Collections.Generic;
using System.Linq;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.LogicalTests.Domain;

namespace CalviNor.HydraulicStructures.Business {
    public static class ObjectValidator {
        /// <summary>
        /// The result is a message to show, not an exception, and string.Empty means the gate is
        /// valid. A Name that is null or empty fails here, but one made only of spaces passes.
        /// </summary>
        public static string ValidateAutomaticGate(Gate domainObject, IList<AutomaticGate> domainObjects) {
            if (domainObject == null)
                return "No domain given";
            if (string.IsNullOrEmpty(domainObject.Name))
                return "The field name cannot be empty";
            return string.Empty;
        }

        /// <summary>
        /// Makes the same null and empty-name checks as the automatic-gate validator and gives the
        /// same messages.
        /// </summary>
        public static string ValidateManualGate(Gate domainObject, IList<ManualGate> domainObjects) {
            if (domainObject == null)
                return "No domain given";
            if (string.IsNullOrEmpty(domainObject.Name))
                return "The field name cannot be empty";
            return string.Empty;
        }

        public static string ValidateChannel(Channel domainObject, IList<Channel> domainObjects) {
            if (domainObject == null)
                return "No domain given";
            if (string.IsNullOrEmpty(domainObject.Name))
                return "The field name cannot be empty";
            return string.Empty;
        }

        public static string ValidateChannelReach(ChannelReach domainObject, IList<ChannelReach> domainObjects) {
            if (domainObject == null)
                return "No domain given";
            if (string.IsNullOrEmpty(domainObject.Name))
                return "The field name cannot be empty";
            return string.Empty;
        }

        public static string ValidateGenericWaterConsume(GenericWaterConsumer domainObject, IList<GenericWaterConsumer> domainObjects) {
            if (domainObject == null)
                return "No domain given";
            if (string.IsNullOrEmpty(domainObject.Name))
                return "The field name cannot be empty";
            return string.Empty;
        }

        public static string ValidateIrrigationUnit(IrrigationUnit domainObject, IList<IrrigationUnit> domainObjects) {
            if (domainObject == null)
                return "No domain given";
            if (string.IsNullOrEmpty(domainObject.Name))
                return "The field name cannot be empty";
            return string.Empty;
        }

        public static string ValidatePowerPlant(PowerPlant domainObject, IList<PowerPlant> domainObjects) {
            if (domainObject == null)
                return "No domain given";
            if (string.IsNullOrEmpty(domainObject.Name))
                return "The field name cannot be empty";
            return string.Empty;
        }

        public static string ValidatePump(Pump domainObject, IList<Pump> domainObjects) {
            if (domainObject == null)
                return "No domain given";
            if (string.IsNullOrEmpty(domainObject.Name))
                return "The field name cannot be empty";
            return string.Empty;
        }

        public static string ValidateTurbine(Turbine domainObject, IList<Turbine> domainObjects) {
            if (domainObject == null)
                return "No domain given";
            if (string.IsNullOrEmpty(domainObject.Name))
                return "The field name cannot be empty";
            return string.Empty;
        }

        public static string ValidateValleyDamedReservoir(ValleyDamedReservoir domainObject, IList<ValleyDamedReservoir> domainObjects) {
            if (domainObject == null)
                return "No domain given";
            if (string.IsNullOrEmpty(domainObject.Name))
                return "The field name cannot be empty";
            return string.Empty;
        }

        /// <summary>
        /// This method does not check the group's own Name. It only checks the names of the crops
        /// in the group and how those names overlap with other groups.
        /// </summary>
        public static string ValidateCropGroup(CropGroup domainObject, IList<CropGroup> domainObjects) {
            if (domainObject == null)
                return "No domain given";
            // The comparison matches only the exact empty string, so a null crop name is not
            // caught here.
            if (domainObject.Crops.Where(c => c.Name == "").ToList().Count != 0)
                return "The crop's name cannot empty";

            // Only the first duplicated name is reported. For crops named Maize, Maize and Wheat,
            // the result is "Maize is duplicated!".
            foreach (var g in domainObject.Crops.GroupBy(x => x.Name).Where(g => g.Count() > 1))
                return g.Key + " is duplicated!";
            // Starts with this group's crop names. Every crop name found in the other groups is
            // then added, so the list grows as the loop runs.
            IList<string> crops = domainObject.Crops.Select(x => x.Name).ToList();
            // A group in domainObjects with the same ID as domainObject is taken to be the object
            // being edited and is skipped, so its old crop names are not compared against its new
            // ones.
            foreach(CropGroup cg in domainObjects)
                if(cg.ID != domainObject.ID)
                    foreach (Crop c in cg.Crops) {
                        // Two other groups that share a name also fail, because the name from the
                        // first group was already added. For example, if group A holds Wheat and
                        // group B holds Wheat, the message names B's RepresentativeCulture.
                        if (!(crops.Contains(c.Name)))
                            crops.Add(c.Name);
                        else
                            return c.Name + " already belongs to crop group \"" + cg.RepresentativeCulture + "\"";
                    }
            if (domainObject.Crops.Where(c => c.Name == "").ToList().Count != 0)
                return "Crops with empty name";
            return string.Empty;
        }

        public static string ValidateSubSystem(SubSystem domainObject, IList<SubSystem> domainObjects) {
            if (domainObject == null)
                return "No domain given";
            if (string.IsNullOrEmpty(domainObject.Name))
                return "The field name cannot be empty";
            return string.Empty;
        }

        public static string ValidateCultivatedArea(CultivatedArea domainObject, IList<CultivatedArea> domainObjects) {
            if (domainObject == null)
                return "No domain given";
            if (string.IsNullOrEmpty(domainObject.Name))
                return "The field name cannot be empty";
            return string.Empty;
        }

        public static string ValidateIrrigationMethod(IrrigationMethod domainObject, IList<IrrigationMethod> domainObjects) {
            if (domainObject == null)
                return "No domain given";
            if (string.IsNullOrEmpty(domainObject.Name))
                return "The field name cannot be empty";
            return string.Empty;
        }

        public static string ValidateEnergyTariff(EnergyTariff domainObject, IList<EnergyTariff> domainObjects) {
            if (domainObject == null)
                return "No domain given";
            if (string.IsNullOrEmpty(domainObject.Name))
                return "The field name cannot be empty";
            // Each price is compared with the whole list, including itself, so a count of 1 means
            // it is unique. The first price whose pair occurs twice or more decides the message.
            foreach (var item in domainObject.EnergyTariffPrices) {
                var list = domainObject.EnergyTariffPrices.Where(etp => etp.DayLightSavingPeriodType == item.DayLightSavingPeriodType && etp.EnergyTariffScheduleType == item.EnergyTariffScheduleType).ToList();
                if (list.Count > 1)
                    return "The period: " + item.DayLightSavingPeriodTypeDescription + " for the schedule " +
                        item.EnergyTariffScheduleTypeDescription + " is repeated!";
            }

            return string.Empty;
            
        }

        /// <summary>
        /// Only the null check applies to a single schedule. Its times are checked as a set by
        /// CheckEnergySchedulesTimes.
        /// </summary>
        public static string ValidateEnergyTariffSchedule(EnergyTariffSchedule domainObject, IList<EnergyTariffSchedule> domainObjects) {
            if (domainObject == null)
                return "No domain given";
            return string.Empty;
        }

        public static string ValidatePumpingStation(PumpingStation domainObject, IList<PumpingStation> domainObjects)
        {
            if (domainObject == null)
                return "No domain given";
            if (string.IsNullOrEmpty(domainObject.Name))
                return "The field name cannot be empty";
            return string.Empty;
        }

        /// <summary>
        /// This checks six period and day combinations in a fixed order: summertime Sunday,
        /// Saturday and Workday, then the same three days in wintertime. Only the first failing
        /// combination is reported.
        /// </summary>
        public static string CheckEnergySchedulesTimes(IList<EnergyTariffSchedule> domainObjects) {
            string returnValue = checkEnergySchedulesTimes(domainObjects, EnergyTariffSchedule.DaylightSavingTimePeriodTypes.Summertime, DayOfWeekTypes.Sunday);
            // The helper signals success with string.Empty, so any other value is an error message
            // and is returned unchanged.
            if (returnValue != "")
                return returnValue;
            returnValue = checkEnergySchedulesTimes(domainObjects, EnergyTariffSchedule.DaylightSavingTimePeriodTypes.Summertime, DayOfWeekTypes.Saturday);
            if (returnValue != "")
                return returnValue;
            returnValue = checkEnergySchedulesTimes(domainObjects, EnergyTariffSchedule.DaylightSavingTimePeriodTypes.Summertime, DayOfWeekTypes.Workday);
            if (returnValue != "")
                return returnValue;
            returnValue = checkEnergySchedulesTimes(domainObjects, EnergyTariffSchedule.DaylightSavingTimePeriodTypes.Wintertime, DayOfWeekTypes.Sunday);
            if (returnValue != "")
                return returnValue;
            returnValue = checkEnergySchedulesTimes(domainObjects, EnergyTariffSchedule.DaylightSavingTimePeriodTypes.Wintertime, DayOfWeekTypes.Saturday);
            if (returnValue != "")
                return returnValue;
            returnValue = checkEnergySchedulesTimes(domainObjects, EnergyTariffSchedule.DaylightSavingTimePeriodTypes.Wintertime, DayOfWeekTypes.Workday);
            if (returnValue != "")
                return returnValue;
            return string.Empty;
        }

        private static string checkEnergySchedulesTimes(IList<EnergyTariffSchedule> domainObjects, EnergyTariffSchedule.DaylightSavingTimePeriodTypes period, DayOfWeekTypes dayOfWeek) {
            // An empty selection leaves totalTime at zero, so a period and day type with no
            // schedules fails the 24-hour check.
            IList<EnergyTariffSchedule> list = domainObjects.Where(ets => ets.DaylightSavingTimePeriod == period && ets.DayOfWeek == dayOfWeek).ToList();
            System.TimeSpan totalTime = new System.TimeSpan();
            foreach (EnergyTariffSchedule item in list) {
                System.DateTime endTime = item.TimeEnd;
                // Any end time whose seconds value is 59 is rounded up by one second, so 07:59:59
                // counts as 08:00:00. This lets 00:00:00–07:59:59 and 08:00:00–23:59:59 total
                // exactly 24 hours.
                if (item.TimeEnd.Second == 59)
                    endTime = item.TimeEnd.AddSeconds(1);
                // Only the times of day are used. An end that rolled over to midnight makes this
                // difference negative, for example 00:00 − 22:00 = −22 hours.
                totalTime += (endTime.TimeOfDay.Subtract(item.TimeStart.TimeOfDay));
                // A midnight end stands for the end of the day, so 24 hours are added back: −22 +
                // 24 = 2 hours for a 22:00:00–23:59:59 entry. Slots of 00:00–08:00 (8 hours),
                // 08:00–22:00 (14 hours) and 22:00–24:00 (2 hours) sum to 24.
                if (endTime.Hour == 0 && endTime.Minute == 0 && endTime.Second == 0)
                    totalTime += new System.TimeSpan(24, 0, 0);
            }
            // The duration must equal exactly 24 hours, so both gaps and overlaps make it fail.
            // The check looks only at the total, not at where each slot lies in the day.
            if (totalTime != new System.TimeSpan(24, 0, 0))
                return "Error validating the scheduler " + EnergyTariffSchedule.GetDaylightSavingTimePeriodTypeDescription(period) + " for " + EnergyTariffSchedule.GetDayOfWeekTypeDescription(dayOfWeek);
            return string.Empty;
        }
    }
}
