/*
 * Edits a LogicalTimeSeriesTest field by field. Each stored value is converted for its control on
 * opening and converted back in ApplyFields, which writes nothing until a time series is chosen.
 * The series list offers every series in the shared store. The duration is held as an instant
 * after LogicalTimeSeriesTest.RefDate and shown in hours. The backward window is a TimeSpan shown
 * in hours, while the forward window is a plain number of minutes.
 */
using System;
using System.Linq;
using CalviNor.LogicalTests.Domain;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using ComponentFactory.Krypton.Toolkit;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.LogicalTests.UI
{
    /// <summary>
    /// Adds or edits a test on the values of a time series: the series, Max or Min, the threshold, the
    /// duration (hours), whether the values are accumulated, and the window before and after the instant.
    /// </summary>
    public class DlgLogicalTimeSeriesTestAddOrEdit : DlgLogicalTestAddOrEdit
    {
        private readonly LogicalTimeSeriesTest test;
        private readonly KryptonComboBox timeSeriesKryptonComboBox;
        private readonly KryptonComboBox relationTypeKryptonComboBox;
        private readonly KryptonNumericUpDown thresholdKryptonNumericUpDown;
        private readonly KryptonNumericUpDown durationKryptonNumericUpDown;
        private readonly KryptonCheckBox accumulatedKryptonCheckBox;
        private readonly KryptonNumericUpDown backwardKryptonNumericUpDown;
        private readonly KryptonNumericUpDown forwardKryptonNumericUpDown;

        public DlgLogicalTimeSeriesTestAddOrEdit(ISessionScope scope, LogicalTest logicalTest)
            : base(scope, logicalTest, "Time Series Test")
        {
            test = (LogicalTimeSeriesTest)logicalTest;
            timeSeriesKryptonComboBox = AddComboBox("Time series:", new SharedDAL(scope).TimeSeries.GetAll().Cast<object>().ToArray(), test.TimeSeries);
            relationTypeKryptonComboBox = AddComboBox("Relation:", EnumValues(typeof(LogicalTimeSeriesTest.RelationTypes)), test.RelationType);
            thresholdKryptonNumericUpDown = AddField("Threshold:", NumericUpDown((decimal)test.ThresholdValue, 3));
            // The duration is an offset from RefDate, e.g. RefDate plus 1.5 hours shows as 1.50.
            durationKryptonNumericUpDown = AddField("Duration (h):", NumericUpDown((decimal)(test.Duration - LogicalTimeSeriesTest.RefDate).TotalHours, 2));
            accumulatedKryptonCheckBox = AddField("Accumulated:", new KryptonCheckBox { Checked = test.AccumulatedValues });
            backwardKryptonNumericUpDown = AddField("Hours before:", NumericUpDown((decimal)test.BackwardStepTimeSpan.TotalHours, 2));
            // Unlike the backward window, this one is in minutes, as its label says.
            forwardKryptonNumericUpDown = AddField("Minutes after:", NumericUpDown((decimal)test.ForwardStepMinutes, 0));
        }

        protected override string ApplyFields()
        {
            // Checked first, so a missing series leaves every field of the test unchanged.
            if (timeSeriesKryptonComboBox.SelectedItem == null) return "No time series given";
            test.TimeSeries = (TimeSeries)timeSeriesKryptonComboBox.SelectedItem;
            test.RelationType = (LogicalTimeSeriesTest.RelationTypes)relationTypeKryptonComboBox.SelectedItem;
            test.ThresholdValue = (double)thresholdKryptonNumericUpDown.Value;
            // Reverses the opening conversion: 1.50 becomes RefDate plus 1.5 hours.
            test.Duration = LogicalTimeSeriesTest.RefDate.AddHours((double)durationKryptonNumericUpDown.Value);
            test.AccumulatedValues = accumulatedKryptonCheckBox.Checked;
            // e.g. 2.5 becomes a span of two hours and thirty minutes.
            test.BackwardStepTimeSpan = TimeSpan.FromHours((double)backwardKryptonNumericUpDown.Value);
            test.ForwardStepMinutes = (double)forwardKryptonNumericUpDown.Value;
            return string.Empty;
        }
    }
}
