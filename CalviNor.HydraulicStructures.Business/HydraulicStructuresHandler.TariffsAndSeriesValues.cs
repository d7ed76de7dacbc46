/*
 * Helpers for hydraulic structures that look up energy tariff schedules and prices, read time
 * series values, fetch a reservoir's starting water level from a downloaded monitoring series,
 * update channel loss flows and check whether a reservoir can be deleted. The tariff methods turn
 * a DateTime into a daylight saving period (Summertime or Wintertime) and a day type (Workday,
 * Saturday or Sunday), then filter the subsystem's EnergyTariffSchedules by them.
 * GetTariffNameAtInstant builds on GetTariffScheduleAtInstant. GetTimeSeriesValue sends cyclic
 * series to GetMontlyValue and others to interpolation. The remaining methods stand alone and keep
 * no shared state.
 */
using CalviNor.EnvironmentalMonitoring.Business;
using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using DotSpatial.Projections;
using PT.FrameworkIntegration.DAL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace CalviNor.HydraulicStructures.Business
{
    // This class include helper methods for HydraulicStructures assets manipulation
    public static partial class HydraulicStructuresHandler
    {
        /// <summary>
        /// Schedules match on the half-open interval from TimeStart to TimeEnd, comparing only time
        /// of day. Single throws when no schedule or more than one schedule matches, so for each
        /// period and day type the schedules must not overlap and must cover the instant asked for.
        /// </summary>
        public static EnergyTariffSchedule GetTariffScheduleAtInstant(SubSystem subSystem, DateTime currentInstant)
        {
            // normalize acording to daseoactie saving time and weekEND
            var daylightSavingTime = currentInstant.IsDaylightSavingTime() ? EnergyTariffSchedule.DaylightSavingTimePeriodTypes.Summertime : EnergyTariffSchedule.DaylightSavingTimePeriodTypes.Wintertime;
            // Sunday maps to Sunday, Saturday to Saturday and every weekday collapses to
            // Workday, so schedules are only ever keyed as Workday, Saturday or Sunday.
            var dayOfWeek = currentInstant.DayOfWeek == DayOfWeek.Sunday ? LogicalTests.Domain.DayOfWeekTypes.Sunday : currentInstant.DayOfWeek == DayOfWeek.Saturday ? LogicalTests.Domain.DayOfWeekTypes.Saturday : LogicalTests.Domain.DayOfWeekTypes.Workday;
            // get EnergyTariffSchedule at current instant
            return (from r in subSystem.EnergyTariffSchedules
                                      where r.DaylightSavingTimePeriod == daylightSavingTime
                                            && r.DayOfWeek == dayOfWeek
                                            && ((currentInstant.TimeOfDay >= r.TimeStart.TimeOfDay)
                                            && (currentInstant.TimeOfDay < r.TimeEnd.TimeOfDay))
                                      select r).Single();
        }

        /// <summary>
        /// Returns the description of the matched schedule type, so it throws in the same cases as
        /// GetTariffScheduleAtInstant.
        /// </summary>
        public static string GetTariffNameAtInstant(SubSystem subSystem, DateTime currentInstant)
        {
            return EnergyTariffSchedule.GetEnergyTariffScheduleTypeTypeDescription(HydraulicStructuresHandler.GetTariffScheduleAtInstant(subSystem, currentInstant).EnergyTariffScheduleType);
        }

        /// <summary>
        /// Adds up the lengths of the day's schedules whose type falls between minSchedule and
        /// maxSchedule inclusive, by enum order; the time of day in the day argument is not used.
        /// </summary>
        public static TimeSpan GetTariffDurationAtDay(SubSystem subSystem,DateTime day, EnergyTariffSchedule.EnergyTariffScheduleTypes minSchedule, EnergyTariffSchedule.EnergyTariffScheduleTypes maxSchedule)
        {
            IList<EnergyTariffSchedule> ebtEneryTariffSchedule;
            TimeSpan res;
            DateTime timeStart, timeEnd;
            // normalize acording to daseoactie saving time and weekEND
            var daylightSavingTime = day.IsDaylightSavingTime() ? EnergyTariffSchedule.DaylightSavingTimePeriodTypes.Summertime : EnergyTariffSchedule.DaylightSavingTimePeriodTypes.Wintertime;
            var dayOfWeek = day.DayOfWeek == DayOfWeek.Sunday ? LogicalTests.Domain.DayOfWeekTypes.Sunday : day.DayOfWeek == DayOfWeek.Saturday ? LogicalTests.Domain.DayOfWeekTypes.Saturday : LogicalTests.Domain.DayOfWeekTypes.Workday;
            // get EnergyTariffSchedule at current instant
            ebtEneryTariffSchedule = (from r in subSystem.EnergyTariffSchedules
                                      where r.DaylightSavingTimePeriod == daylightSavingTime
                                            && r.DayOfWeek == dayOfWeek
                                            && r.EnergyTariffScheduleType >= minSchedule
                                            && r.EnergyTariffScheduleType <= maxSchedule
                                      select r).ToList();

            // With no matching schedules the loop does not run and the result is a zero TimeSpan.
            res = TimeSpan.FromDays(0);
            foreach(EnergyTariffSchedule icycle in ebtEneryTariffSchedule)
            {
                timeStart = icycle.TimeStart;
                timeEnd = icycle.TimeEnd;
                // An end of exactly midnight is read as the end of the day, so a 22:00 to 00:00
                // schedule on the same date counts as 2 hours rather than minus 22. The
                // subtraction uses the full DateTime values, so the date parts of TimeStart and
                // TimeEnd also affect the result.
                if (timeEnd.Hour == 0 && timeEnd.Minute == 0 && timeEnd.Second == 0)
                    timeEnd = timeEnd.AddDays(1);
                res = res.Add(timeEnd - timeStart);
            }

            return res;

        }

        /// <summary>
        /// Cyclic series hold one value per month, stored in year 1900. Single
        /// throws if a month is missing or repeated.
        /// </summary>
        private static double GetMontlyValue(TimeSeries timeSeries,DateTime instant)
        {
            // The day and time of the instant are ignored, so any instant in March reads the March
            // 1900 entry.
            return (from r in timeSeries.Values
                    where r.Instant.Month == instant.Month && r.Instant.Year == 1900
                    select r).Single().Value;
        }

        /// <summary>
        /// The default is returned for a null series and when interpolation gives null. A cyclic
        /// series never falls back to it; a missing month makes GetMontlyValue throw.
        /// </summary>
        public static double GetTimeSeriesValue(TimeSeries timeSeries,double defaultValue,DateTime instant)
        {
            double res = defaultValue;

            if (timeSeries != null)
            {
                if (timeSeries.IsCyclic)
                    res = GetMontlyValue(timeSeries, instant);
                else
                {
                    TimeSeriesValue newValue = TimeSeriesHandler.InterpolateInTime(instant, timeSeries);
                    if (newValue != null)
                        res = newValue.Value;
                }
            }

            return res;
        }

        /// <summary>
        /// get ebt water cost by DateTime
        /// </summary>
        public static EnergyTariffPrice GetEnergyTariffPriceByDateTime(SubSystem subSystem, WaterObjectConnector station, string tariffName, DateTime date)
        {
            // normalize acording to daseoactie saving time and weekEND
            var daylightSavingTime = date.IsDaylightSavingTime() ? EnergyTariffSchedule.DaylightSavingTimePeriodTypes.Summertime : EnergyTariffSchedule.DaylightSavingTimePeriodTypes.Wintertime;
            // Unlike GetTariffScheduleAtInstant, FirstOrDefault is used here, so overlapping
            // schedules give the first match instead of throwing.
            var dayOfWeek = date.DayOfWeek == DayOfWeek.Sunday ? LogicalTests.Domain.DayOfWeekTypes.Sunday : date.DayOfWeek == DayOfWeek.Saturday ? LogicalTests.Domain.DayOfWeekTypes.Saturday : LogicalTests.Domain.DayOfWeekTypes.Workday;
            // filter EnergyTariffSchedule acording to day of week
            EnergyTariffSchedule energyCycle = subSystem.EnergyTariffSchedules.Where(r => r.DaylightSavingTimePeriod == daylightSavingTime && r.DayOfWeek == dayOfWeek && ((date.TimeOfDay >= r.TimeStart.TimeOfDay) && (date.TimeOfDay < r.TimeEnd.TimeOfDay))).FirstOrDefault();
            // if no energyCycle try to find one regardless of the day of week
            if (energyCycle == null)
            {
                // The fallback keeps the daylight saving period and time window but drops the day
                // type, so a day type with no schedules borrows the first schedule from another
                // day type.
                energyCycle=subSystem.EnergyTariffSchedules.Where(r => r.DaylightSavingTimePeriod == daylightSavingTime && ((date.TimeOfDay >= r.TimeStart.TimeOfDay) && (date.TimeOfDay < r.TimeEnd.TimeOfDay))).FirstOrDefault();
            }

            // filter EnergyTariffPrice  acording to EnergyTariffSchedule of station
            return station.EnergyTariff.EnergyTariffPrices.Where(f => f.EnergyTariffScheduleType == energyCycle.EnergyTariffScheduleType).Single();
        }

        /// <summary>
        /// Returns the level and sets refDate to the instant it refers to. A result of -1 with
        /// refDate set to DateTime.MinValue means no value could be found.
        /// </summary>
        public static double GetInitialWaterLevelFromInag(ValleyDamedReservoir reservoir, DateTime startDate,out DateTime refDate)
        {
            // The station is created from the reservoir name; it gets an ID only when a usable
            // MonitoringStationID is present.
            InagMonitoringStation inagStation = new InagMonitoringStation(reservoir.Name);

            // An empty MonitoringStationID skips the download and falls through to the -1 result.
            if (reservoir.MonitoringStationID!="")
            {
                long userInagID = 0;
                // When parsing fails, TryParse leaves userInagID at 0, so non-numeric IDs, zero
                // and negative IDs all give -1.
                long.TryParse(reservoir.MonitoringStationID, out userInagID);
                if (userInagID>0)
                {
                    inagStation.InagID = userInagID;                                        
                    // The parameter is fixed, so every reservoir downloads the same kind of
                    // series.
                    InagParameter inagParameter = new InagParameter(1629599726L, "Cota Albufeira");
                    // The download window runs from six months before startDate to three months
                    // after it, so the series can have values on both sides of startDate for
                    // interpolation.
                    Shared.Domain.TimeSeries timeSeries = INAGDownloader.DownloadTimeSeries(inagStation, inagParameter, startDate.AddMonths(-6), startDate.AddMonths(3), 1, 0);
                    // Interpolation is attempted only when the series has values.
                    TimeSeriesValue value = timeSeries.Values.Count > 0 ? TimeSeriesHandler.InterpolateInTime(startDate, timeSeries) : null;
                    // An interpolated value is preferred. Otherwise the last downloaded value and
                    // its instant are returned; a series without values gives -1.
                    if (value != null)
                    {
                        refDate = value.Instant;
                        return value.Value;
                    }
                    else if (timeSeries.Values.Count<=0 )
                    {
                        refDate = DateTime.MinValue;
                        return -1;
                    }
                    else if (((timeSeries.Values.Last().Instant-startDate).Duration().TotalDays >= 15))
                    {
                        refDate = timeSeries.Values.Last().Instant;
                        return timeSeries.Values.Last().Value;
                    }
                    else
                    {
                        value = timeSeries.Values.Last();
                        refDate = value.Instant;
                        return value.Value;
                    }
                    
                }
            }

            refDate = DateTime.MinValue;
            return -1;
        }

        /// <summary>
        /// Sets each reach's loss flow from a reference volume scaled by the reach's depth ratio
        /// and its share of the channel length. A coefficient of zero or less leaves the reaches
        /// unchanged.
        /// </summary>
        public static void UpdateChannelLossFlow(Channel channel,double timeStep)
        {
            if (channel.WaterLossCoeficient > 0)
            {
                // The coefficient is a percentage, channel length is in metres converted to
                // kilometres, and timeStep is in seconds converted to days. Example: coefficient
                // 2, MaxFlowRate 10, Length 5000 and timeStep 3600 give 0.02 × 10 × 5 × (1/24) ≈
                // 0.0417.
                double waterReferenceVolume = ((channel.WaterLossCoeficient / 100) * channel.MaxFlowRate * (channel.Length / 1000) * (timeStep / 86400.0));
                foreach (ChannelReach ichannelReach in channel.Reaches)
                {
                    // Continuing the example, a 1000 m reach with CurrentDepth 1 and Geometry1 2
                    // gets 0.5 × 0.0417 × 0.2 ≈ 0.0042. A Geometry1 of zero makes the double
                    // division give infinity or NaN.
                    ichannelReach.CurrentLossFlow = ((ichannelReach.CurrentDepth / ichannelReach.CrossSection.Geometry1) * waterReferenceVolume * ichannelReach.Length / channel.Length);
                }
            }
        }


        /// <summary>
        /// Checks if this reservoir can be deleted from the database
        /// </summary>
        /// <param name="scope">scope</param>
        /// <param name="reservoir">The reservoir to be removed</param>
        /// <param name="errorMessage">This variable will contain the error message to show inthe in case that the method returns false. 
        /// This value is empty if the method returns true.</param>
        /// <returns>Returns true if this reservoir can be removed from database. False otherwise.</returns>
        public static bool CanRemoveReservoirFromDB(ISessionScope scope, ValleyDamedReservoir reservoir, out string errorMessage)
        {
            // The checks run in a fixed order: water consumers, then channels, then flow control
            // structures. Only the first reference found is reported, so the user clears blocking
            // links one kind at a time.
            IHydraulicStructuresDAL dal = new HydraulicStructuresDAL(scope);
            errorMessage = string.Empty;

            var waterConsumers = dal.WaterConsumer.GetAllQueryable();
            // Consumers without a source are skipped by the null check before their source ID is
            // compared.
            if (waterConsumers.Any(x => x.Source != null && x.Source.ID == reservoir.ID))
            {
                errorMessage = "It's not possible to remove this reservoir.\nFirst deassociate/remove all water consumers";
                return false;
            }


            var channels = dal.Channel.GetAllQueryable();
            // A channel blocks removal if the reservoir is either its inlet or its outlet
            // container.
            if (channels.Any(x => x.InletContainer.ID == reservoir.ID || x.OutletContainer.ID == reservoir.ID))
            {
                errorMessage = "It's not possible to remove this reservoir.\nFirst remove all associated channels!";
                return false;
            }

            var controlStructures = dal.WaterObjectConnector.GetAllQueryable();
            // Any connector whose From or To end is the reservoir blocks removal.
            if (controlStructures.Any(x => x.From.ID == reservoir.ID || x.To.ID == reservoir.ID))
            {
                errorMessage = "It's not possible to remove this reservoir.\nFirst remove all associated flow control structures!";
                return false;
            }

            // The error message stays empty when true is returned.
            return true;
        }
    }
}
