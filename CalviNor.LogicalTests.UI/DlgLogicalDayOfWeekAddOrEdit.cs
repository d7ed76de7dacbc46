/*
 * Edits a DayOfWeekTest through one list of DayOfWeekTypes values, with the stored day
 * preselected. ApplyFields writes the chosen day back and always returns an empty string, as there
 * is nothing to reject.
 */
using CalviNor.LogicalTests.Domain;
using ComponentFactory.Krypton.Toolkit;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.LogicalTests.UI
{
    /// <summary>
    /// Adds or edits a day of week test.
    /// </summary>
    public class DlgLogicalDayOfWeekAddOrEdit : DlgLogicalTestAddOrEdit
    {
        private readonly DayOfWeekTest test;
        private readonly KryptonComboBox dayOfWeekKryptonComboBox;

        public DlgLogicalDayOfWeekAddOrEdit(ISessionScope scope, LogicalTest logicalTest)
            : base(scope, logicalTest, "Day of Week")
        {
            // The cast throws if a test of another type is passed.
            test = (DayOfWeekTest)logicalTest;
            dayOfWeekKryptonComboBox = AddComboBox("Day:", EnumValues(typeof(DayOfWeekTypes)), test.DayOfWeek);
        }

        protected override string ApplyFields()
        {
            test.DayOfWeek = (DayOfWeekTypes)dayOfWeekKryptonComboBox.SelectedItem;
            return string.Empty;
        }
    }
}
