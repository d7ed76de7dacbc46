using System;
using System.Linq;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.Shared.Domain;
using ComponentFactory.Krypton.Toolkit;
using MOHID.Studio.UI.Properties;
using SharpMap.Layers;

namespace MOHID.Studio.UI.Tools
{
    /// <summary>
    /// Base of the grid data tools without a designer of their own: a grid data layer to work on, the tool's
    /// inputs in a column and the output file; Process writes the result there and puts it on the map.
    /// </summary>
    public abstract class GridDataToolWindow : GenericMapToolWindow
    {
        protected readonly KryptonComboBox gridDataComboBox = new KryptonComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
        protected readonly KryptonTextBox outputTextBox = new KryptonTextBox { Width = 260 };
        protected readonly FlowLayoutPanel inputs = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };

        protected GridDataToolWindow(string title)
        {
            Text = TabText = title;
            kryptonSplitContainerBasePanel.Panel1.Controls.Add(inputs);
            AddInput("Grid data", gridDataComboBox);
            Load += (s, e) => gridDataComboBox.DataSource = LayerManager.GetLayerByType(typeof(FastGridDataLayer)).ToList();
        }

        protected PresistableLayer GridDataLayer
        {
            get { return gridDataComboBox.SelectedItem as PresistableLayer; }
        }

        protected void AddInput(string label, Control control)
        {
            inputs.Controls.Add(new KryptonLabel { Text = label, AutoSize = true });
            inputs.Controls.Add(control);
        }

        protected void AddProcessButton(string text, Action process)
        {
            AddInput("Output file", outputTextBox);
            var button = new KryptonButton { Text = text, Width = 120 };
            button.Click += (s, e) => process();
            inputs.Controls.Add(button);
        }

        public override string ValidateWindow()
        {
            return LayerManager.GetLayerByType(typeof(FastGridDataLayer)).Count == 0 ? Resources.DlgShapeToGridData_ValidateWindow_1 : "";
        }

        /// <summary>
        /// Writes the grid data to the output file and puts it on top of the map, replacing a layer of that name.
        /// </summary>
        protected void SaveAndShow(GridData gridData)
        {
            gridData.SaveAs(outputTextBox.Text);
            var layer = LayerFactory.GridDataLayer(outputTextBox.Text);
            layer.ProjectionInfoString = GridDataLayer.ProjectionInfoString;
            LayerManager.RemoveLayer(LayerManager.GetLayerByName(layer.LayerName), false, true);
            LayerManager.InsertTopLayer(layer);
        }

        protected static double ReadNumber(KryptonTextBox textBox)
        {
            return CalviNor.Utils.NumberConverter.ConvertToDouble(textBox.Text);
        }
    }
}
