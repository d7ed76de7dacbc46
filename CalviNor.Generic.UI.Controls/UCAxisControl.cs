/*
 * Assigning Axises fills the drop-down and selects its first axis, and each selection puts that
 * axis in the property grid. Every property edit then checks the selected axis and raises
 * AxisYChanged only for the primary Y axis.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using CalviNor.Generic;
using CalviNor.Generic.UI.Controls;

namespace CalviNor.XYGraph.UI
{
    /// <summary>
    /// Collapsing panel that edits the axes of a chart area: pick an axis, change its properties;
    /// a change to the Y axis raises AxisYChanged.
    /// </summary>
    public class UCAxisControl : UCCollapsingPanel
    {
        private readonly ComboBox comboBoxAxis = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };
        private readonly PropertyGridControl propertyGrid = new PropertyGridControl { Dock = DockStyle.Fill, ToolbarVisible = false };
        private Axis[] axises;

        public UCAxisControl()
        {
            kryptonHeaderGroup1.ValuesPrimary.Heading = "Axis";
            kryptonHeaderGroup1.Panel.Controls.Add(propertyGrid);
            kryptonHeaderGroup1.Panel.Controls.Add(comboBoxAxis);
            // Selecting an axis hands that Axis object to the grid, so edits change it in place.
            comboBoxAxis.SelectedIndexChanged += (s, e) => propertyGrid.SelectedObject = comboBoxAxis.SelectedItem;
            propertyGrid.PropertyValueChanged += (s, e) =>
            {
                // The cast holds because the combo is only filled with Axis objects; edits to X,
                // X2 or Y2 raise nothing.
                if (((Axis)propertyGrid.SelectedObject).AxisName == AxisName.Y) AxisYChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        public event EventHandler<EventArgs> AxisYChanged;

        /// <summary>The window of the chart whose axes are edited.</summary>
        public Form GraphWindow { get; set; }

        public Axis[] Axises
        {
            get { return axises; }
            set
            {
                axises = value;
                comboBoxAxis.Items.Clear();
                // Blanks the grid, so a null or empty array leaves no axis of the previous chart
                // editable.
                propertyGrid.SelectedObject = null;
                if (value == null) return;
                comboBoxAxis.Items.AddRange(value.Cast<object>().ToArray());
                // Selecting index 0 fires SelectedIndexChanged, which shows the first axis in the
                // grid.
                if (value.Length > 0) comboBoxAxis.SelectedIndex = 0;
            }
        }
    }
}
