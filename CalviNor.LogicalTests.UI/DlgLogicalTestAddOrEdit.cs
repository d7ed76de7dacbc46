using System;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using CalviNor.LogicalTests.Domain;
using ComponentFactory.Krypton.Toolkit;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.LogicalTests.UI
{
    /// <summary>
    /// Base of the dialogs that add or edit one logical test: its name, then the fields of its kind, one per
    /// row. OK copies the fields to the test and saves it in the scope.
    /// </summary>
    public class DlgLogicalTestAddOrEdit : GenericDetailForm
    {
        private readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
        private readonly KryptonTextBox nameKryptonTextBox = new KryptonTextBox();
        private readonly LogicalTest logicalTest;

        public DlgLogicalTestAddOrEdit()
        {
        }

        protected DlgLogicalTestAddOrEdit(ISessionScope scope, LogicalTest logicalTest, string headerText)
        {
            this.scope = scope;
            this.logicalTest = logicalTest;
            DomainObject = logicalTest;
            Text = HeaderText = headerText;
            Width = 440;
            Height = 340;
            panel1.Controls.Add(table);
            nameKryptonTextBox.Text = logicalTest.Name;
            AddField("Name:", nameKryptonTextBox);
        }

        protected T AddField<T>(string label, T control) where T : Control
        {
            control.Dock = DockStyle.Fill;
            table.Controls.Add(new KryptonLabel { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, table.RowCount);
            table.Controls.Add(control, 1, table.RowCount++);
            return control;
        }

        /// <summary>
        /// A combo box holding the items, with selected chosen.
        /// </summary>
        protected KryptonComboBox AddComboBox(string label, object[] items, object selected)
        {
            var comboBox = AddField(label, new KryptonComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            comboBox.Items.AddRange(items);
            comboBox.SelectedItem = selected;
            if (comboBox.SelectedIndex < 0 && items.Length > 0) comboBox.SelectedIndex = 0;
            return comboBox;
        }

        /// <summary>
        /// The values of an enum, each value once (the enums of the tests give some values two names).
        /// </summary>
        protected static object[] EnumValues(Type enumType)
        {
            return Enum.GetValues(enumType).Cast<object>().Distinct().ToArray();
        }

        protected static KryptonNumericUpDown NumericUpDown(decimal value, int decimalPlaces)
        {
            return new KryptonNumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue, DecimalPlaces = decimalPlaces, Value = value };
        }

        /// <summary>
        /// Copies the fields of the dialog to the test; returns an error message, or an empty string.
        /// </summary>
        protected virtual string ApplyFields()
        {
            return string.Empty;
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            string error = string.IsNullOrWhiteSpace(nameKryptonTextBox.Text) ? "No name given" : ApplyFields();
            if (error != string.Empty)
            {
                MessageBoxHandler.ShowWarningMessage(error, Text);
                DialogResult = DialogResult.None;
                return;
            }
            logicalTest.Name = nameKryptonTextBox.Text;
            scope.SaveOrUpdate(logicalTest);
            base.btnOK_Click(sender, e);
        }
    }
}
