/*
 * Edits a WaterLevelInWaterContainer test. The reservoir list comes from names the caller passes
 * in, the relation from the enum and the level from a numeric field. ApplyFields writes nothing
 * until a reservoir is picked.
 */
using System.Collections.Generic;
using System.Linq;
using CalviNor.LogicalTests.Domain;
using ComponentFactory.Krypton.Toolkit;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.LogicalTests.UI
{
    /// <summary>
    /// Adds or edits a test on the water level of a reservoir, chosen among the given names.
    /// </summary>
    public class DlgLogicalWaterLevelInReservoirAddOrEdit : DlgLogicalTestAddOrEdit
    {
        private readonly WaterLevelInWaterContainer test;
        private readonly KryptonComboBox reservoirKryptonComboBox;
        private readonly KryptonComboBox relationTypeKryptonComboBox;
        private readonly KryptonNumericUpDown waterLevelKryptonNumericUpDown;

        public DlgLogicalWaterLevelInReservoirAddOrEdit(ISessionScope scope, LogicalTest logicalTest, IList<string> reservoirNames)
            : base(scope, logicalTest, "Water Level in Reservoir")
        {
            test = (WaterLevelInWaterContainer)logicalTest;
            // The test holds the reservoir by its name, not as an object, so both the list items
            // and the stored value are plain strings.
            reservoirKryptonComboBox = AddComboBox("Reservoir:", reservoirNames.Cast<object>().ToArray(), test.WaterContainerName);
            relationTypeKryptonComboBox = AddComboBox("Relation:", EnumValues(typeof(WaterLevelInWaterContainer.RelationTypes)), test.RelationType);
            waterLevelKryptonNumericUpDown = AddField("Water level:", NumericUpDown((decimal)test.WaterLevel, 3));
        }

        protected override string ApplyFields()
        {
            // Checked before any field is set, so a rejected apply leaves the test unchanged.
            if (reservoirKryptonComboBox.SelectedItem == null) return "No reservoir given";
            test.WaterContainerName = (string)reservoirKryptonComboBox.SelectedItem;
            test.RelationType = (WaterLevelInWaterContainer.RelationTypes)relationTypeKryptonComboBox.SelectedItem;
            test.WaterLevel = (double)waterLevelKryptonNumericUpDown.Value;
            return string.Empty;
        }
    }
}
