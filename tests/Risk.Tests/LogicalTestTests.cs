/*
 * Tests how logical tests decide Pass, Fail or Unknown at a given instant. TimeSeriesTest builds a
 * Max test on hourly values starting at T0, and Perform runs the handler at T0 plus some hours and
 * reads the result the handler leaves on the test. The tests cover AND and OR combinations,
 * accumulated windows, time-of-day and day-of-week tests, and a member that cannot be decided.
 */
using System;
using CalviNor.LogicalTests.Business;
using CalviNor.LogicalTests.Domain;
using CalviNor.Shared.Domain;
using Xunit;

namespace Risk.Tests
{
    public class LogicalTestTests
    {
        /// <summary>
        /// Fixed base instant that is also used by the risk level tests.
        /// </summary>
        public static readonly DateTime T0 = new DateTime(2020, 1, 1);

        /// <summary>A Max test on hourly values from T0, its window covering them all when performed at the last one.</summary>
        public static LogicalTimeSeriesTest TimeSeriesTest(bool accumulated, double threshold, double durationHours, params double[] hourlyValues)
        {
            var series = new TimeSeries();
            // Value i is placed at T0 + i hours.
            for (int i = 0; i < hourlyValues.Length; i++) series.AddSeriesValue(new TimeSeriesValue(T0.AddHours(i), hourlyValues[i]));
            return new LogicalTimeSeriesTest
            {
                Name = "TS", TimeSeries = series, BackwardStepTimeSpan = TimeSpan.FromHours(hourlyValues.Length - 1), AccumulatedValues = accumulated,
                Duration = LogicalTimeSeriesTest.RefDate.AddHours(durationHours), ThresholdValue = threshold, RelationType = LogicalTimeSeriesTest.RelationTypes.Max
            };
        }

        /// <summary>
        /// The second argument is passed as null, and the result is read back from the test
        /// afterwards.
        /// </summary>
        static LogicalTest.Results Perform(LogicalTest test, int hour)
        {
            LogicalTestHandler.PerformLogicalTest(test, null, T0.AddHours(hour));
            return test.CurrentResult;
        }

        [Fact]
        public void CombinationPerformsItsTimeSeriesTestsCountingTheTimeAboveTheThresholdUpToEachCrossing()
        {
            // Above 10 from 00:30 (crossing) to 02:30 (crossing): 0.5 + 1 + 0.5 hours, one continuous run.
            var passes = TimeSeriesTest(false, 10, 2, 0, 20, 20, 0);
            // The same series needs 2.1 hours above 10, just more than it has.
            var fails = TimeSeriesTest(false, 10, 2.1, 0, 20, 20, 0);

            // AND fails because one member fails.
            Assert.Equal(LogicalTest.Results.Fail, Perform(new LogicalCombination(LogicalCombination.LogicalOperators.AND, passes, fails), 3));
            // Performing the combination also sets its members' results.
            Assert.Equal(LogicalTest.Results.Pass, passes.CurrentResult);
            Assert.Equal(LogicalTest.Results.Pass, Perform(new LogicalCombination(LogicalCombination.LogicalOperators.OR, passes, fails), 3));
        }

        [Fact]
        public void AccumulatedTestSumsHourlyWindowsThatExcludeTheirEnd()
        {
            // At 04:00 the 3-hour windows sum to 12 and 17, so a threshold of 12 is reached.
            Assert.Equal(LogicalTest.Results.Pass, Perform(TimeSeriesTest(true, 12, 3, 4, 4, 4, 9, 0), 4));
            // The windows 00-03 and 01-04 (the last that ends by 04:00) hold 12 and 17.
            Assert.Equal(LogicalTest.Results.Fail, Perform(TimeSeriesTest(true, 17.5, 3, 4, 4, 4, 9, 0), 4));
            // A single value gives no 3-hour window that ends by 00:00, so the test fails.
            Assert.Equal(LogicalTest.Results.Fail, Perform(TimeSeriesTest(true, 1, 3, 4), 0));
        }

        [Fact]
        public void TimeOfDayAndDayOfWeekTestsAreDecidedAtTheInstant()
        {
            // T0 is a Wednesday, a workday.
            var workday = new DayOfWeekTest { Name = "workday", DayOfWeek = DayOfWeekTypes.Workday };
            // InsidePeriod true means the test passes between 06:00 and 12:00.
            var morning = new TimeOfDayTest { Name = "morning", StartInstant = T0.AddHours(6), EndInstant = T0.AddHours(12), InsidePeriod = true };

            Assert.Equal(LogicalTest.Results.Pass, Perform(new LogicalCombination(LogicalCombination.LogicalOperators.AND, workday, morning), 8));
            // 13:00 is after the period.
            Assert.Equal(LogicalTest.Results.Fail, Perform(morning, 13));
        }

        [Fact]
        public void CombinationWithAnUndecidedTestIsUnknown()
        {
            // The items test has only a name, so it cannot be decided.
            var undecided = new LogicalItemsInAreaTest { Name = "items" };

            // Even under OR, the undecided member makes the whole combination Unknown, whatever
            // the time-series test gives.
            Assert.Equal(LogicalTest.Results.Unknown, Perform(new LogicalCombination(LogicalCombination.LogicalOperators.OR, TimeSeriesTest(false, 0, 0, 1, 1), undecided), 1));
        }
    }
}
