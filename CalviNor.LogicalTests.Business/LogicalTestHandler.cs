using CalviNor.LogicalTests.Domain;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;
using System;
using System.Linq;

namespace CalviNor.LogicalTests.Business
{
    public static class LogicalTestHandler
    {

        public static void PerformLogicalTest(ILogicalTest LT, object parameter1, DateTime Instant)
        {
            // Basic RTs: Call the appropriate RegRTEval method and...
            // ...Nothing to do!
            if (LT is LogicalItemsInAreaTest)
            {
                //...nothing to do!
            }
            // ...PerformTimeSeriesThresholdTest
            else if (LT is LogicalTimeSeriesTest)
            {
                PerformTimeSeriesThresholdTest((LogicalTimeSeriesTest)LT, Instant);
            }
            else if (LT is TimeOfDayTest)
            {
                PerformTimeOfDayTest((TimeOfDayTest)LT, Instant);
            }
            else if (LT is DayOfWeekTest)
            {
                PerformDayOfWeekTest((DayOfWeekTest)LT, Instant);
            }

            // Combined RTs: Evaluate both subRTs and then call PerformCombinationTest
            else if (LT is LogicalCombination)
            {
                // Both sub-tests are evaluated before combining, so the combination reads their
                // results for this same Instant. Nesting is handled recursively.
                LogicalCombination LC = LT as LogicalCombination;
                PerformLogicalTest(LC.LogicalTest1, parameter1, Instant);
                PerformLogicalTest(LC.LogicalTest2, parameter1, Instant);
                PerformLogicalCombinationTest(LC);
            }
        }

        /// <summary>
        /// Performs a TimeSeries Threshold Regulation Test. Verifies whether the target Values lie above (or below) a Maximum Threshold (TMax, TRATipo==0) or an Minimum Threshold (TMin, TRATipo==1) during a defined Duration (RTTTempo).
        /// </summary>
        public static void PerformTimeSeriesThresholdTest(LogicalTimeSeriesTest logicalTest, DateTime Instant)
        {
            // Dados de Entrada
            var min = Instant.Subtract(logicalTest.BackwardStepTimeSpan);
            // The window runs from BackwardStepTimeSpan before Instant to ForwardStepMinutes after
            // it, and both ends are included.
            var max = Instant.AddMinutes(logicalTest.ForwardStepMinutes);
            // The continuous case assumes these values are in chronological order, because each
            // segment is the difference between neighbouring instants.
            var tsValues = logicalTest.TimeSeries.Values.Where(tsv => tsv.Instant >= min && tsv.Instant <= max).ToList();
            if (tsValues.Count == 0)
            {
                System.Console.WriteLine(logicalTest.ToString());
            }

            // Caso 0: não existem medições suficientes os testes (TMax e TMin) não podem acontecer.
            if (tsValues.Count < 2)
            {
                logicalTest.CurrentResult = LogicalTest.Results.Fail;
            }

            // Caso 1: Testar Duração Acumulada de Violação.
            else if (logicalTest.AccumulatedValues)
            {
                // Verifica vioção durante cada período de 1 hora após o tempo da medição
                var duration = logicalTest.Duration - LogicalTimeSeriesTest.RefDate;
                var currentTime = min;
                logicalTest.CurrentResult = LogicalTest.Results.Fail;
                // Windows of length duration start at min and step forward one hour. Each must end
                // by max, and the loop stops at the first window that passes. With min at 00:00,
                // max at 06:00 and a 3 hour duration, the windows start at 00:00, 01:00, 02:00 and
                // 03:00.
                while ((currentTime.Add(duration) <= max) && (logicalTest.CurrentResult == LogicalTest.Results.Fail))
                {
                    // Each window includes its start and excludes its end, so a value lying on a
                    // boundary between two windows counts only in the later one.
                    var currentValue = tsValues.Where(tsv => tsv.Instant >= currentTime && tsv.Instant < currentTime.Add(duration)).Sum(tsv => tsv.Value);
                    // The summed values are compared with the threshold. Reaching the threshold
                    // exactly is enough to pass.
                    if (currentValue >= logicalTest.ThresholdValue) logicalTest.CurrentResult = LogicalTest.Results.Pass;
                    currentTime = currentTime.AddHours(1);
                }
            }

            // Caso 2: Testar Duração Ininterrupta.
            else
            {
                TimeSpan duration = new TimeSpan(0, 0, 0);

                for (int i = 1; i <= tsValues.Count - 1; i++)
                {
                    bool interpolate = false;
                    TimeSpan ts;

                    // Only values strictly above the threshold count as above it. A value equal to
                    // the threshold is treated as below, for both Max and Min.
                    if (tsValues[i - 1].Value > logicalTest.ThresholdValue &&
                        tsValues[i].Value > logicalTest.ThresholdValue)
                    {
                        if (logicalTest.RelationType == LogicalTimeSeriesTest.RelationTypes.Max) 
                            ts = tsValues[i].Instant - tsValues[i - 1].Instant;
                        else 
                            ts = new TimeSpan(0);
                    }
                    else if (tsValues[i - 1].Value <= logicalTest.ThresholdValue &&
                        tsValues[i].Value <= logicalTest.ThresholdValue)
                    {
                        if (logicalTest.RelationType == LogicalTimeSeriesTest.RelationTypes.Min) 
                            ts = tsValues[i].Instant - tsValues[i - 1].Instant;
                        else 
                            ts = new TimeSpan(0);
                    }
                    else
                    {
                        interpolate = true;
                        // The crossing instant is interpolated at the threshold value. Only the
                        // part of the segment on the violating side is counted.
                        var tsv = TimeSeriesHandler.InterpolateInTime(logicalTest.ThresholdValue, tsValues[i - 1], tsValues[i]);
                        if (logicalTest.RelationType == LogicalTimeSeriesTest.RelationTypes.Max)
                        {
                            // For Max, the violating side is the part above the threshold. If the
                            // segment starts above, time is counted up to the crossing; otherwise
                            // it is counted from the crossing onward.
                            if (tsValues[i - 1].Value > logicalTest.ThresholdValue) 
                                ts = tsv.Instant - tsValues[i - 1].Instant;
                            else 
                                ts = tsValues[i].Instant - tsv.Instant;
                        }
                        else
                        {
                            // For Min, the violating side is the part at or below the threshold,
                            // counted the same way.
                            if (tsValues[i - 1].Value <= logicalTest.ThresholdValue) 
                                ts = tsv.Instant - tsValues[i - 1].Instant;
                            else 
                                ts = tsValues[i].Instant - tsv.Instant;
                        }
                    }

                    duration += ts;
                    // Duration is a DateTime measured from RefDate, so subtracting gives the
                    // required span; a Duration of RefDate plus 2 hours means 2 hours of
                    // continuous violation are needed. The check runs after every segment, so Pass
                    // returns as soon as the running total reaches that span.
                    if (duration >= logicalTest.Duration - LogicalTimeSeriesTest.RefDate)
                    {
                        logicalTest.CurrentResult = LogicalTest.Results.Pass;
                        return;
                    }
                    // A segment that crosses out of the violating side ends the continuous run. Its
                    // partial time counts only toward the check just above, and the next segment
                    // starts again from zero. A segment crossing into the violating side keeps its
                    // partial time for the run that follows.
                    if (interpolate && ((tsValues[i].Value > logicalTest.ThresholdValue) != (logicalTest.RelationType == LogicalTimeSeriesTest.RelationTypes.Max)))
                        duration = new TimeSpan(0);
                }

                logicalTest.CurrentResult = LogicalTest.Results.Fail;

            }
        }

        /// <summary>
        /// Perform a combination of a two Regulation Tests
        /// </summary>
        public static void PerformLogicalCombinationTest(LogicalCombination logicalTest)
        {
            // Logical Test with Unknown value sis Unknow
            if (logicalTest.LogicalTest1.CurrentResult == LogicalTest.Results.Unknown || logicalTest.LogicalTest2.CurrentResult == LogicalTest.Results.Unknown)
            {
                logicalTest.CurrentResult = LogicalTest.Results.Unknown;
            }
            else
            {
                var v1 = logicalTest.LogicalTest1.CurrentResult == LogicalTest.Results.Pass;
                var v2 = logicalTest.LogicalTest2.CurrentResult == LogicalTest.Results.Pass;
                bool result;
                if (logicalTest.LogicalOperator == LogicalCombination.LogicalOperators.AND)
                    result = v1 && v2;
                else
                    result = v1 || v2;
                logicalTest.CurrentResult = result ? LogicalTest.Results.Pass : LogicalTest.Results.Fail;
            }
        }


        /// <summary>
        /// Performs a Water Level in Water Container Rgulation Test. Verifies whether the currentLevel of water lies above (or below) a Maximum Water Level
        /// </summary>
        public static void PerformWaterLevelInWaterContainerTest(WaterLevelInWaterContainer logicalTest, double currentLevel)
        {
            switch (logicalTest.RelationType)
            {
                case WaterLevelInWaterContainer.RelationTypes.Max:
                    // Max passes when the level is at or above WaterLevel; the boundary is
                    // inclusive.
                    if (currentLevel >= logicalTest.WaterLevel) logicalTest.CurrentResult = LogicalTest.Results.Pass;
                    else logicalTest.CurrentResult = LogicalTest.Results.Fail;
                    break;

                case WaterLevelInWaterContainer.RelationTypes.Min:
                    // Min passes when the level is at or below WaterLevel.
                    if (currentLevel <= logicalTest.WaterLevel) logicalTest.CurrentResult = LogicalTest.Results.Pass;
                    else logicalTest.CurrentResult = LogicalTest.Results.Fail;
                    break;
                default:
                    // Any RelationType other than Max or Min is rejected instead of leaving the
                    // previous result in place.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Performs a Time Of Day Test. Verifies whether the current instant lies inside (or outside) a daily time period
        /// </summary>
        public static void PerformTimeOfDayTest(TimeOfDayTest timeOfDayTest, DateTime currentInstant)
        {
            // Both ends of the period are inclusive, and only the time of day is compared. When
            // StartInstant is later in the day than EndInstant, no instant is ever inside.
            var inside = currentInstant.TimeOfDay >= timeOfDayTest.StartInstant.TimeOfDay &&
                          currentInstant.TimeOfDay <= timeOfDayTest.EndInstant.TimeOfDay;
            // InsidePeriod chooses whether being inside or being outside the period means Pass.
            if ((inside && timeOfDayTest.InsidePeriod) || (!inside && !timeOfDayTest.InsidePeriod))
                timeOfDayTest.CurrentResult = LogicalTest.Results.Pass;
            else timeOfDayTest.CurrentResult = LogicalTest.Results.Fail;
        }

        /// <summary>
        /// Performs a Day Of The Week Regulation Test. Verifies whether the current instant falls on the defined day of week
        /// </summary>
        public static void PerformDayOfWeekTest(DayOfWeekTest dayOfWeekTest, DateTime currentInstant)
        {
            switch (dayOfWeekTest.DayOfWeek)
            {
                case DayOfWeekTypes.Sunday:
                    if (currentInstant.DayOfWeek == DayOfWeek.Sunday) dayOfWeekTest.CurrentResult = LogicalTest.Results.Pass;
                    else dayOfWeekTest.CurrentResult = LogicalTest.Results.Fail;
                    break;
                case DayOfWeekTypes.Saturday:
                    if (currentInstant.DayOfWeek == DayOfWeek.Saturday) dayOfWeekTest.CurrentResult = LogicalTest.Results.Pass;
                    else dayOfWeekTest.CurrentResult = LogicalTest.Results.Fail;
                    break;
                // Workday means Monday to Friday. A DayOfWeek value not matched by any case leaves
                // CurrentResult unchanged.
                case DayOfWeekTypes.Workday:
                    if ((currentInstant.DayOfWeek == DayOfWeek.Monday) ||
                        (currentInstant.DayOfWeek == DayOfWeek.Tuesday) ||
                        (currentInstant.DayOfWeek == DayOfWeek.Wednesday) ||
                        (currentInstant.DayOfWeek == DayOfWeek.Thursday) ||
                        (currentInstant.DayOfWeek == DayOfWeek.Friday)) 
                        dayOfWeekTest.CurrentResult = LogicalTest.Results.Pass;
                    else dayOfWeekTest.CurrentResult = LogicalTest.Results.Fail;
                    break;
            }
        }

    }
}
