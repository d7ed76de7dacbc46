/*
 * Moves time series between MOHID ASCII files, the database and in-memory calculations. The file
 * methods read through MOHIDTimeSeriesReader and swap each parsed parameter for the
 * ParameterManager instance of the same name. The database methods merge a new series into a
 * station's matching series, replacing overlapping values, through the caller's ISessionScope. The
 * first overload commits or rolls back itself, while the second leaves committing to the caller.
 * Linear time interpolation, hourly, daily and monthly aggregation, and synthetic hourly series
 * built from patterns or a constant are also provided.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using GeoAPI.Geometries;


namespace CalviNor.Shared.Business
{
    /// <summary>
    /// Code and operations in TimeSeries and TimeSeriesValue classes
    /// </summary>
    public static class TimeSeriesHandler
    {
        /// <summary>
        /// Gets the time series values between two instants, interpolating values at the boundaries.
        /// </summary>
        /// <param name="TimeSeries">The time series.</param>
        /// <returns></returns>
        public static IList<TimeSeriesValue> GetTimeSeriesWithBoundaries(ISessionScope sc, TimeSeries TimeSeries, DateTime StartInstant, DateTime FinalInstant)
        {
            var dal = new SharedDAL(sc);

            // The returned list is changed in place below, so the boundary values become part of
            // the same list the caller receives.
            var vals = dal.TimeSeriesValue.GetByStartDateAndEndDate(TimeSeries, StartInstant, FinalInstant);
            // These two neighbours lie at or outside the window and are used only to synthesize
            // values exactly at StartInstant and FinalInstant.
            TimeSeriesValue startValue = dal.TimeSeriesValue.GetTimeSeriesValue(TimeSeries, StartInstant, true);
            TimeSeriesValue endValue = dal.TimeSeriesValue.GetTimeSeriesValue(TimeSeries, FinalInstant, false);

            if (vals.Count > 0)
            {
                // Interpolation only happens when the first stored value starts after
                // StartInstant. Example: startValue 00:00 = 10, vals[0] 02:00 = 20, StartInstant
                // 01:00 gives an inserted value of 15 at 01:00.
                if ((vals[0].Instant > StartInstant) && (startValue != null))
                    vals.Insert(0, InterpolateInTime(StartInstant, startValue, vals[0]));

                // Mirror of the start case: the last stored value and endValue bracket
                // FinalInstant, and the interpolated point is appended.
                if ((vals[vals.Count - 1].Instant < FinalInstant) && (endValue != null))
                    vals.Add(InterpolateInTime(FinalInstant, vals[vals.Count - 1], endValue));
            }
            else
            {
                // With nothing stored inside the window, both boundaries come from the same outer
                // pair. If either neighbour is missing, the list stays empty.
                if ((startValue != null) && (endValue != null))
                {
                    vals.Add(InterpolateInTime(StartInstant, startValue, endValue));
                    vals.Add(InterpolateInTime(FinalInstant, startValue, endValue));
                }
            }

            return vals;
        }

        /// <summary>
        /// Gets the station from ASCII file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public static MonitoringStation GetStationFromASCIIFile(string fileName)
        {

            // After reading, each series whose parameter name is known to ParameterManager is
            // pointed at that shared instance. Unknown names keep the parameter parsed from the
            // file.
            var reader = new MOHIDTimeSeriesReader(fileName, FileAccess.Read);
            var station = reader.GetMonitoringStation();

            Parameter par;
            foreach (var ts in station.TimeSeries)
            {
                par = ParameterManager.Instance.GetByName(ts.Parameter.Name);
                if (par != null)
                    ts.Parameter = par;
            }
            return station;
        }

        /// <summary>
        /// Gets the time series from ASCII file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public static IList<TimeSeries> GetFromASCIIFile(string fileName)
        {

            // Same name-based parameter substitution as GetStationFromASCIIFile, applied to every
            // series read from the file.
            var reader = new MOHIDTimeSeriesReader(fileName, FileAccess.Read);
            var tsList = reader.GetTimeSeries();
            // double check parameter existence
            Parameter par;
            foreach (var ts in tsList)
            {
                par = ParameterManager.Instance.GetByName(ts.Parameter.Name);
                if (par != null)
                    ts.Parameter = par;
            }
            return tsList;
        }

        /// <summary>
        /// Inserts the values of a time series of a given station to the database, skipping the spin up period.
        /// </summary>
        /// <param name="station">The station.</param>
        public static void BestTimeSeriesToDataBase(ISessionScope sc, MonitoringStation station, TimeSeries newSeries, TimeSpan SpinUpPeriod)
        {
            var logger = Common.Logging.LogManager.GetLogger(typeof(TimeSeriesHandler));
            try {
                logger.InfoFormat("Inserting {0} values to station {1}.", newSeries.Values.Count, station.Name);
                var dal = new SharedDAL(sc);
                // Reloads the station by ID and falls back to the passed object if the lookup
                // returns null.
                station = dal.MonitoringStation.GetByID(station.ID) ?? station;
                // StartInstant must have a value or .Value throws, which the catch below turns
                // into a rollback. Example: start 00:00 with a 6 h spin-up keeps only values from
                // 06:00 on.
                var startInsert = newSeries.StartInstant.Value.Add(SpinUpPeriod);

                var vals = newSeries.Values.Where (obj => obj.Instant >= startInsert).ToList();
                // ID 0 is treated as a station that was never persisted. The exception is caught
                // below, logged and rolled back, so the caller never sees it.
                if(station.ID == 0)
                {
                    logger.Error("Monitoring Station {0} must exist! Aborting insertion.");
                    throw new NotSupportedException("Monitoring Station must exist");
                }

                if(newSeries.Parameter == null)
                {
                    logger.Error("Parameter must exist! Aborting insertion.");
                    throw new NotSupportedException("Parameter must exist");
                }
                // The parameter is replaced with the database-checked instance before matching, so
                // the comparison and the new series use that instance.
                newSeries.Parameter = ParameterManager.Instance.CheckParameterExistenceInDb (sc, newSeries.Parameter);

                // A series matches on case-insensitive parameter name, model domain name and
                // series type. More than one match makes SingleOrDefault throw, which ends in the
                // rollback.
                TimeSeries ts = station.TimeSeries.Where(t => t.Parameter.Name.ToLower() == newSeries.Parameter.Name.ToLower() && t.ModelDomainName == newSeries.ModelDomainName && t.TimeSeriesType == newSeries.TimeSeriesType).SingleOrDefault();
                if(ts == null)
                {
                    logger.InfoFormat("Creating a new TimeSeries for this values.");
                    ts = new TimeSeries(newSeries.Parameter, station.Location, newSeries.ModelDomainName);
                    station.AddTimeSeries (ts);
                    // The station is saved right after the new series is attached, before any
                    // values are added to it.
                    sc.SaveOrUpdate(station);
                }

                if (ts.Values.Count > 0)
                {
                    // There is no upper bound here: every stored value at or after startInsert is
                    // removed, even past the end of the new series.
                    var overlappValuesToDelete = ts.Values.Where(obj => obj.Instant >= startInsert).ToList();
                    
                    foreach (var value in overlappValuesToDelete)
                        ts.RemoveSeriesValues(value); // when delete it deletes the record in the database
                }


                foreach (var value in vals)
                    ts.AddSeriesValue(value);

                sc.SaveOrUpdate(ts);

                // Commits but keeps the session open. Any exception above lands in the catch,
                // which rolls back and swallows the error.
                sc.CommitWithoutClose();
            } catch(Exception e) {
                logger.Error("Error inserting best time series at station " + station.Name, e);
                sc.RollbackWithoutClose();
            }
        }

        /// <summary>
        /// Unlike the overload above, this one has no spin-up filter, no station ID or parameter
        /// checks, no try/catch and no commit. Exceptions propagate, and the caller must commit sc.
        /// </summary>
        public static void BestTimeSeriesToDataBase(ISessionScope sc, MonitoringStation station, TimeSeries newSeries)
        {
            // Done first so the station is tied to sc before its TimeSeries collection is read and
            // the station is saved.
            sc.Reconnect(station);
            // Both StartInstant and EndInstant must have values, or .Value throws.
            var startInsert = newSeries.StartInstant.Value;
            var endInsert = newSeries.EndInstant.Value;
            var logger = Common.Logging.LogManager.GetLogger(typeof(TimeSeriesHandler));
            logger.InfoFormat ("Inserting {0} values to station {1}.", newSeries.Values.Count, station.Name);

            newSeries.Parameter = ParameterManager.Instance.CheckParameterExistenceInDb(sc, newSeries.Parameter);

            var listTS = station.TimeSeries;
            TimeSeries ts = null;
            if (listTS != null)
            {
                var before = listTS.Count;
                ts = station.TimeSeries.Where(t => t.Parameter.Name.ToLower() == newSeries.Parameter.Name.ToLower() && t.ModelDomainName == newSeries.ModelDomainName && t.TimeSeriesType == newSeries.TimeSeriesType).SingleOrDefault();
            }
            if (ts == null)
            {
                logger.InfoFormat("Creating a new TimeSeries for this values.");
                // Here the new series takes the series type in its constructor, and the model
                // domain name is set afterwards.
                ts = new TimeSeries(newSeries.Parameter, station.Location, newSeries.TimeSeriesType);
                ts.ModelDomainName = newSeries.ModelDomainName;
                station.AddTimeSeries (ts);
                sc.SaveOrUpdate(station);
            }

            if (ts.Values.Count > 0)
            {
                // The removal is bounded at both ends, inclusive. Example: stored hourly
                // 00:00–23:00 and new data 06:00–12:00 remove 7 values and keep the other 17.
                var overlappValuesToDelete = ts.Values.Where(obj => obj.Instant >= startInsert && obj.Instant <= endInsert).ToList();
                logger.InfoFormat("Overlapp values to delete {0}.", overlappValuesToDelete.Count);
                foreach (var value in overlappValuesToDelete)
                    ts.RemoveSeriesValues(value);  // when delete it deletes the record in the database
            }

            // All incoming values are added, with none filtered out.
            ts.AddSeriesValues(newSeries.Values);
            sc.SaveOrUpdate(ts);
        }

        /// <summary>
        /// Methods to Write values to MOHID ASCII time series file.
        /// </summary>
        /// <param name="ts">The TS.</param>
        /// <param name="fileName">Name of the file.</param>
        public static void WriteToASCIIFile(TimeSeries ts, string fileName)
        {
            // The header name comes from ts.ToString(). Location is cast with as, so a non-point
            // location is passed as null.
            MOHIDTimeSeriesReader.WriteTimeSeries(ts.ToString(), ts.Location as IPoint, ts.Parameter, ts.ModelDomainName, ts.Values, fileName);
        }

        #region TimeSeries interpolation

        /// <summary>
        /// Linear interpolation that accepts the two points in either order, weighting each by the
        /// distance to the other. Example: T1 00:00 = 10, T2 04:00 = 30, Instant 01:00 gives
        /// (3600·30 + 10800·10) / 14400 = 15. An Instant outside the pair extrapolates.
        /// </summary>
        public static TimeSeriesValue InterpolateInTime(DateTime Instant, TimeSeriesValue T1, TimeSeriesValue T2)
        {
            if (T1.Instant > T2.Instant)
            {
                var deltaT = T1.Instant - T2.Instant;
                var deltaT2 = Instant - T2.Instant;
                var deltaT1 = T1.Instant - Instant;

                double value = (deltaT2.TotalSeconds * T1.Value + deltaT1.TotalSeconds * T2.Value) / deltaT.TotalSeconds;
                return new TimeSeriesValue(Instant, value);
            }
            else if (T2.Instant > T1.Instant)
            {
                var deltaT = T2.Instant - T1.Instant;
                var deltaT2 = Instant - T1.Instant;
                var deltaT1 = T2.Instant - Instant;

                double value = (deltaT2.TotalSeconds * T2.Value + deltaT1.TotalSeconds * T1.Value) / deltaT.TotalSeconds;
                return new TimeSeriesValue(Instant, value);
            }
            else
            {
                // Equal instants would divide by zero, so T1 is copied. The copy keeps T1's
                // instant, not the requested one.
                return new TimeSeriesValue(T1.Instant, T1.Value);
            }

        }

        public static TimeSeriesValue InterpolateInTime(double Value, TimeSeriesValue T1, TimeSeriesValue T2)
        {
            // This is the inverse problem: find when the straight line between the two points
            // reaches Value. The time span keeps its sign, so the result is counted from T1
            // toward T2. Example: T1 at 00:00 = 2 and T2 at 02:00 = 6, with Value 4,
            // gives 7200 / 4 * 2 = 3600 s, so 01:00.
            var deltaT = T2.Instant - T1.Instant;
            var deltaV = T2.Value - T1.Value;
            var deltaV1 = Value - T1.Value;

            // A flat line reaches Value either everywhere or nowhere, so null is returned. Callers
            // must handle null.
            if (deltaV != 0)
            {
                // A Value outside the two values gives an instant outside the pair, by
                // extrapolation.
                double timeApprox = (deltaT.TotalSeconds / deltaV) * deltaV1;
                DateTime Instant = T1.Instant.AddSeconds(timeApprox);
                return new TimeSeriesValue(Instant, Value);
            }
            else
            {
                return null;
            }

        }

        public static TimeSeriesValue InterpolateInTime(DateTime instant, TimeSeries timeSeries)
        {
            // A first value dated in 1900 marks a 12-value climatology, one value per month, that
            // is reused for every year.
            if (timeSeries.Values[0].Instant.Year == 1900) // MohidUtil temporized values or global
            {
                if (timeSeries.Values.Count != 12)
                    throw new InvalidOperationException("Time series must have 12 values");

                DateTime MohidInstant;
                // The instant is mapped into 1900, which has no 29 February, so that day is
                // clamped to the 28th.
                if (!(instant.Month == 2 && instant.Day == 29))
                    MohidInstant = new DateTime(1900, instant.Month, instant.Day, instant.Hour, instant.Minute, instant.Second); // To avoid the exception
                else
                    MohidInstant = new DateTime(1900, instant.Month, 28, instant.Hour, instant.Minute, instant.Second); // To avoid the exception


                // Dates in the year before the first monthly value cannot be bracketed and throw,
                // for example 3 January when the first value is on 15 January.
                if (MohidInstant < timeSeries.Values[0].Instant)
                    throw new InvalidOperationException("Can't interpolate for the given date");

                // In January to November the first value at or after the mapped instant is paired
                // with its predecessor. December instead wraps to the first value moved into 1901.
                if (instant.Month < 12)
                {
                    for (int i = 1; i < timeSeries.Values.Count; i++)
                        if (MohidInstant <= timeSeries.Values[i].Instant)
                            return InterpolateInTime(MohidInstant, timeSeries.Values[i - 1], timeSeries.Values[i]);
                }
                else
                    return InterpolateInTime(MohidInstant, timeSeries.Values[11], new TimeSeriesValue(timeSeries.Values[0].Instant.AddYears(1), timeSeries.Values[0].Value));

                // Reached when no monthly value lies at or after the mapped instant.
                return null;
            }
            else
            {
                // Outside the stored range the result is null, with no extrapolation.
                if (instant < timeSeries.Values[0].Instant || instant > timeSeries.Values[timeSeries.Values.Count - 1].Instant)
                    return null;

                var searchTSValue = new TimeSeriesValue(instant, 0.0);
                // The search depends on ValuesAsArray being sorted in the order that
                // TimeSeriesValue comparison uses.
                int index = Array.BinarySearch(timeSeries.ValuesAsArray, searchTSValue);

                if (index < 0)
                {
                    // A miss returns the complement of the insertion point, and subtracting one
                    // selects the value just before. Example: instants 00, 01 and 02 h searched at
                    // 01:30 return ~2, so index 1 pairs 01 with 02.
                    index = ~index - 1;
                }

                // Only an instant equal to the last stored instant reaches the else, which returns
                // that stored value itself.
                if (index < timeSeries.Values.Count - 1)
                    return InterpolateInTime(instant, timeSeries.Values[index], timeSeries.Values[index + 1]);
                else return timeSeries.Values[timeSeries.Values.Count - 1];
            }
        }
        #endregion

        #region TimeSeries Pattern

        /// <summary>
        /// Values are bucketed by calendar date and hour and stamped at the start of the hour.
        /// Values at 10:15 and 10:45 become one averaged value at 10:00.
        /// </summary>
        public static TimeSeries HourlyAverageSeries(TimeSeries inputSeries)
        {
            TimeSeries newSeries = new TimeSeries(inputSeries.Parameter, inputSeries.TimeSeriesType);

            //order and group by hour       
            var tsByLocalHour = inputSeries.Values.GroupBy(x => new { x.Instant.Date, x.Instant.Hour }).OrderBy(x => x.Key.Date.AddHours(x.Key.Hour)); ;


            foreach (var tsHour in tsByLocalHour)
            {
                //calc zbar
                newSeries.AddSeriesValue(new TimeSeriesValue(tsHour.Key.Date.AddHours(tsHour.Key.Hour), tsHour.Average(x => x.Value)));
            }
            return newSeries;
        }

        /// <summary>
        /// Same hourly buckets as HourlyAverageSeries, but each bucket holds the sum of its values.
        /// </summary>
        public static TimeSeries HourlyAccumulatedSeries(TimeSeries inputSeries)
        {
            TimeSeries newSeries = new TimeSeries(inputSeries.Parameter, inputSeries.TimeSeriesType);

            //order and group by hour       
            var tsByLocalHour = inputSeries.Values.GroupBy(x => new { x.Instant.Date, x.Instant.Hour }).OrderBy(x => x.Key.Date.AddHours(x.Key.Hour)); ;


            foreach (var tsHour in tsByLocalHour)
            {
                newSeries.AddSeriesValue(new TimeSeriesValue(tsHour.Key.Date.AddHours(tsHour.Key.Hour), tsHour.Sum(x => x.Value)));
            }
            return newSeries;
        }

        /// <summary>
        /// Buckets values by calendar date, in ascending order, and stamps each average at
        /// midnight.
        /// </summary>
        public static TimeSeries DailyAverageSeries(TimeSeries inputSeries)
        {
            TimeSeries newSeries = new TimeSeries(inputSeries.Parameter, inputSeries.TimeSeriesType);

            //order and group by day       
            var tsByDate = inputSeries.Values.GroupBy(x => x.Instant.Date).OrderBy(x => x.Key);


            foreach (var tsDate in tsByDate)
            {
                //calc zbar
                newSeries.AddSeriesValue(new TimeSeriesValue(tsDate.Key, tsDate.Average(x => x.Value)));
            }
            return newSeries;
        }

        /// <summary>
        /// Daily sums, stamped at midnight and ordered by date.
        /// </summary>
        public static TimeSeries DailyAccumulatedSeries(TimeSeries inputSeries)
        {
            TimeSeries newSeries = new TimeSeries(inputSeries.Parameter, inputSeries.TimeSeriesType);

            //order and group by day       
            var tsByDate = inputSeries.Values.GroupBy(x => x.Instant.Date).OrderBy(x => x.Key);


            foreach (var tsDate in tsByDate)
            {
                newSeries.AddSeriesValue(new TimeSeriesValue(tsDate.Key, tsDate.Sum(x => x.Value)));
            }
            return newSeries;
        }

        /// <summary>
        /// Buckets by year and month and stamps each on the first of the month. No ordering is
        /// applied, so months follow the order in which they first appear in the input.
        /// </summary>
        public static TimeSeries MonthlyAverageSeries(TimeSeries inputSeries)
        {
            TimeSeries newSeries = new TimeSeries(inputSeries.Parameter, inputSeries.TimeSeriesType);

            //group by month       
            var tsByDay = inputSeries.Values.GroupBy(x => new { x.Instant.Date.Year, x.Instant.Date.Month });


            foreach (var tsDay in tsByDay)
            {
                //calc zbar
                newSeries.AddSeriesValue(new TimeSeriesValue(new DateTime(tsDay.Key.Year, tsDay.Key.Month, 1), tsDay.Average(x => x.Value)));
            }
            return newSeries;
        }

        /// <summary>
        /// Monthly sums with the same grouping and the same first-appearance order as
        /// MonthlyAverageSeries.
        /// </summary>
        public static TimeSeries MonthlyAccumulatedSeries(TimeSeries inputSeries)
        {
            TimeSeries newSeries = new TimeSeries(inputSeries.Parameter, inputSeries.TimeSeriesType);

            //group by month       
            var tsByDay = inputSeries.Values.GroupBy(x => new { x.Instant.Date.Year, x.Instant.Date.Month });


            foreach (var tsDay in tsByDay)
            {
                newSeries.AddSeriesValue(new TimeSeriesValue(new DateTime(tsDay.Key.Year, tsDay.Key.Month, 1), tsDay.Sum(x => x.Value)));
            }
            return newSeries;
        }

        /// <summary>
        /// Hourly steps run from start to end, inclusive. The patterns are indexed by hour (0–23),
        /// by DayOfWeek with Sunday as 0, and by month minus one, so they need at least 24, 7 and
        /// 12 entries. Example: Monday 09:00 in March uses base × hourly[9] × daily[1] ×
        /// monthly[2].
        /// </summary>
        public static TimeSeries CreateTimeSeriesFromPattern(DateTime start, DateTime end, double baseFactor, Pattern hourlyPattern, Pattern dailyPattern, Pattern monthlyPattern)
        {
            TimeSeries ts = new TimeSeries(ParameterManager.Instance.GetByName("Pattern"), TimeSeries.TimeSeriesTypes.Hourly);

            for (var date = start; date <= end; date = date.AddHours(1))
            {
                ts.AddSeriesValue(new TimeSeriesValue(date, baseFactor * hourlyPattern.DataValues[date.Hour].Factor * dailyPattern.DataValues[(int)date.DayOfWeek].Factor * monthlyPattern.DataValues[date.Month - 1].Factor));
            }
            return ts;
        }

        /// <summary>
        /// Hourly steps with the end inclusive: 00:00 to 02:00 gives 3 values, and start after end
        /// gives an empty series.
        /// </summary>
        public static TimeSeries CreateConstantTimeSeries(DateTime start, DateTime end, Parameter parameter, double constantValue)
        {
            TimeSeries ts = new TimeSeries(parameter, TimeSeries.TimeSeriesTypes.Hourly);

            for (var date = start; date <= end; date = date.AddHours(1))
            {
                ts.AddSeriesValue(new TimeSeriesValue(date, constantValue));
            }
            return ts;
        }

        #endregion

    }
}
