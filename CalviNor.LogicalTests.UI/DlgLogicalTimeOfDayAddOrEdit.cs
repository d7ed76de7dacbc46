/*
 * Edits a TimeOfDayTest with two time-only pickers, for the start and end, and a check box for
 * whether being inside the period passes. ApplyFields writes all three back without any check.
 */
using System;
using System.Windows.Forms;
using CalviNor.LogicalTests.Domain;
using ComponentFactory.Krypton.Toolkit;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.LogicalTests.UI
{
    /// <summary>
    /// Adds or edits a daily period test: the start and end times and whether inside the period passes.
    /// </summary>
    public class DlgLogicalTimeOfDayAddOrEdit : DlgLogicalTestAddOrEdit
    {
        private readonly TimeOfDayTest test;
        private readonly KryptonDateTimePicker startKryptonDateTimePicker;
        private readonly KryptonDateTimePicker endKryptonDateTimePicker;
        private readonly KryptonCheckBox insideKryptonCheckBox;

        public DlgLogicalTimeOfDayAddOrEdit(ISessionScope scope, LogicalTest logicalTest)
            : base(scope, logicalTest, "Time of Day")
        {
            test = (TimeOfDayTest)logicalTest;
            startKryptonDateTimePicker = AddField("Start:", TimePicker(test.StartInstant));
            endKryptonDateTimePicker = AddField("End:", TimePicker(test.EndInstant));
            insideKryptonCheckBox = AddField("Inside period:", new KryptonCheckBox { Checked = test.InsidePeriod });
        }

        private static KryptonDateTimePicker TimePicker(DateTime value)
        {
            // Keeps only the time of day, placed on today's date, e.g. a stored start of 06:30 on
            // any date opens as 06:30 today.
            return new KryptonDateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true, Value = DateTime.Today + value.TimeOfDay };
        }

        protected override string ApplyFields()
        {
            // The picker values carry the date on which the dialog was opened, not the dates
            // stored before, so the saved instants get that date.
            test.StartInstant = startKryptonDateTimePicker.Value;
            test.EndInstant = endKryptonDateTimePicker.Value;
            test.InsidePeriod = insideKryptonCheckBox.Checked;
            return string.Empty;
        }
    }
}
