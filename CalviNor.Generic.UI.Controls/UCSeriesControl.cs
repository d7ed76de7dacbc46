/*
 * Shows one chart Series in a property grid, without its toolbar, inside the collapsing panel's
 * header group; the grid's selected object is the only store of the series.
 */
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using CalviNor.Generic;
using CalviNor.Generic.UI.Controls;

namespace CalviNor.XYGraph.UI
{
    /// <summary>Collapsing panel that edits the properties of one chart series.</summary>
    public class UCSeriesControl : UCCollapsingPanel
    {
        private readonly PropertyGridControl propertyGrid = new PropertyGridControl { Dock = DockStyle.Fill, ToolbarVisible = false };

        public UCSeriesControl()
        {
            kryptonHeaderGroup1.ValuesPrimary.Heading = "Series";
            kryptonHeaderGroup1.Panel.Controls.Add(propertyGrid);
        }

        public Series Series
        {
            // Returns null when no series is set or the grid holds another kind of object.
            get { return propertyGrid.SelectedObject as Series; }
            set { propertyGrid.SelectedObject = value; }
        }
    }
}
