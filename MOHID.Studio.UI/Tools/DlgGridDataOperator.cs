/*
 * Applies one arithmetic operation with a constant to a grid data. Process reopens the grid data
 * of the current layer from its file and reads the constant. It changes every mapped cell and
 * leaves unmapped cells as they were. It then passes the result to SaveAndShow.
 */
using System.Windows.Forms;
using CalviNor.Shared.Domain;
using ComponentFactory.Krypton.Toolkit;
using SharpMap.Layers;

namespace MOHID.Studio.UI.Tools
{
    /// <summary>
    /// Applies an operation with a constant (add, subtract, multiply, divide) to every defined cell of a grid data.
    /// </summary>
    public class DlgGridDataOperator : GridDataToolWindow
    {
        private readonly KryptonComboBox operationComboBox = new KryptonComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
        private readonly KryptonTextBox valueTextBox = new KryptonTextBox { Width = 260, Text = "0" };

        public DlgGridDataOperator() : base("Grid Data Operator")
        {
            // The order of these items is what the switch in process relies on.
            operationComboBox.Items.AddRange(new object[] { "+", "-", "*", "/" });
            operationComboBox.SelectedIndex = 0;
            AddInput("Operation", operationComboBox);
            AddInput("Value", valueTextBox);
            AddProcessButton("Process", process);
        }

        private void process()
        {
            var gridData = new GridData(((FastGridDataLayer)GridDataLayer.Layer).GridData.FileName);
            double value = ReadNumber(valueTextBox);
            for (int i = 0; i < gridData.Grid.IUB; i++)
                for (int j = 0; j < gridData.Grid.JUB; j++)
                    if (gridData.Mapping[i, j])
                        switch (operationComboBox.SelectedIndex)
                        {
                            case 0: gridData.Values[i, j] += value; break;
                            case 1: gridData.Values[i, j] -= value; break;
                            case 2: gridData.Values[i, j] *= value; break;
                            // These are double operations. With a value of 0, a cell of 4 becomes
                            // positive infinity and a cell of 0 becomes NaN.
                            default: gridData.Values[i, j] /= value; break;
                        }
            SaveAndShow(gridData);
        }
    }
}
