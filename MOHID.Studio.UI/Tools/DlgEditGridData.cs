using System.Windows.Forms;
using CalviNor.Shared.Domain;
using ComponentFactory.Krypton.Toolkit;
using GeoAPI.Geometries;
using SharpMap.Forms;
using SharpMap.Layers;

namespace MOHID.Studio.UI.Tools
{
    /// <summary>
    /// Edits single cells of a grid data: a click on the map picks the cell, its value is changed in the box and
    /// Set writes it; Save writes the grid data to the output file.
    /// </summary>
    public class DlgEditGridData : GridDataToolWindow
    {
        private readonly KryptonLabel cellLabel = new KryptonLabel { AutoSize = true };
        private readonly KryptonTextBox valueTextBox = new KryptonTextBox { Width = 260 };
        private GridData gridData;
        private int cellI = -1, cellJ = -1;

        public DlgEditGridData() : base("Edit Grid Data")
        {
            var set = new KryptonButton { Text = "Set", Width = 120 };
            set.Click += (s, e) => setValue();
            AddInput("Cell (click on the map)", cellLabel);
            AddInput("Value", valueTextBox);
            inputs.Controls.Add(set);
            AddProcessButton("Save", () => { if (gridData != null) SaveAndShow(gridData); });
            gridDataComboBox.SelectedIndexChanged += (s, e) => gridData = GridDataLayer == null ? null : new GridData(((FastGridDataLayer)GridDataLayer.Layer).GridData.FileName);
            // The pick tool is set again whenever the window is chosen (its tab or a click into it): others change it.
            VisibleChanged += (s, e) => { if (Visible) MapBox.ActiveTool = MapBox.Tools.ShowCoordinates; };
            Enter += (s, e) => MapBox.ActiveTool = MapBox.Tools.ShowCoordinates;
            // A click where the focus already is raises no Enter: a click on its controls or on its own tab sets it too.
            MouseEventHandler pick = (s, e) => MapBox.ActiveTool = MapBox.Tools.ShowCoordinates;
            foreach (Control control in inputs.Controls) control.MouseDown += pick;
            inputs.MouseDown += pick;
            Load += (s, e) => { var pane = Pane; pane.TabStripControl.MouseUp += (o, a) => { if (pane.ActiveContent == this) pick(o, a); }; };
        }

        protected override void MapBox_GeometryDefined(IGeometry geometry)
        {
            if (gridData == null || !(geometry is IPoint)) return;
            gridData.Grid.GetIJ((IPoint)geometry, out cellI, out cellJ);
            cellLabel.Text = cellI < 0 ? "outside the grid" : (cellI + 1) + ", " + (cellJ + 1);
            valueTextBox.Text = cellI < 0 ? "" : gridData.Values[cellI, cellJ].ToString(cultureInfoUS);
        }

        private void setValue()
        {
            if (gridData == null || cellI < 0) return;
            gridData.Values[cellI, cellJ] = ReadNumber(valueTextBox);
            gridData.Mapping[cellI, cellJ] = gridData.Values[cellI, cellJ] != gridData.FillValue;
        }
    }
}
