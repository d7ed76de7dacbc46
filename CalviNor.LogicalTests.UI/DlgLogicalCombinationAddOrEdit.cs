/*
 * Edits a LogicalCombination. The two test lists offer every other stored test, and the operator
 * list offers the enum values. ApplyFields returns an error text, or an empty string once both
 * tests and the operator are written to the combination.
 */
using System.Linq;
using CalviNor.LogicalTests.DAL;
using CalviNor.LogicalTests.Domain;
using ComponentFactory.Krypton.Toolkit;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.LogicalTests.UI
{
    /// <summary>
    /// Adds or edits the combination of two other tests by AND or OR.
    /// </summary>
    public class DlgLogicalCombinationAddOrEdit : DlgLogicalTestAddOrEdit
    {
        private readonly LogicalCombination combination;
        private readonly KryptonComboBox logicalTest1KryptonComboBox;
        private readonly KryptonComboBox logicalOperatorKryptonComboBox;
        private readonly KryptonComboBox logicalTest2KryptonComboBox;

        public DlgLogicalCombinationAddOrEdit(ISessionScope scope, LogicalTest logicalTest)
            : base(scope, logicalTest, "Combination")
        {
            // The cast throws if the dialog is given a test of another type.
            combination = (LogicalCombination)logicalTest;
            // Leaving out the edited test keeps it from being chosen as one of its own sides; both
            // test lists use this same array.
            object[] others = new LogicalTestDAL(scope).GetAllExceptThis(logicalTest).Cast<object>().ToArray();
            logicalTest1KryptonComboBox = AddComboBox("Test 1:", others, combination.LogicalTest1);
            logicalOperatorKryptonComboBox = AddComboBox("Operator:", EnumValues(typeof(LogicalCombination.LogicalOperators)), combination.LogicalOperator);
            logicalTest2KryptonComboBox = AddComboBox("Test 2:", others, combination.LogicalTest2);
        }

        protected override string ApplyFields()
        {
            // Both sides are checked before anything is written, so a rejected apply leaves the
            // combination unchanged.
            if (logicalTest1KryptonComboBox.SelectedItem == null || logicalTest2KryptonComboBox.SelectedItem == null) return "Two tests must be chosen";
            combination.LogicalTest1 = (LogicalTest)logicalTest1KryptonComboBox.SelectedItem;
            combination.LogicalOperator = (LogicalCombination.LogicalOperators)logicalOperatorKryptonComboBox.SelectedItem;
            combination.LogicalTest2 = (LogicalTest)logicalTest2KryptonComboBox.SelectedItem;
            return string.Empty;
        }
    }
}
