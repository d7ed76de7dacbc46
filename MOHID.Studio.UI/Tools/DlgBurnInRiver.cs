/*
 * Lowers a grid data along river lines. On Load the river list gets the geometry layers backed by
 * vector layers. Process takes the line geometries of the chosen layer and reopens the current
 * grid data from its file. It lowers each mapped cell whose polygon intersects any line, then
 * passes the result to SaveAndShow. Unmapped cells are never changed, and nothing happens when no
 * layer is selected.
 */
using System.Linq;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.Shared.Domain;
using ComponentFactory.Krypton.Toolkit;
using GeoAPI.Geometries;
using SharpMap.Layers;

namespace MOHID.Studio.UI.Tools
{
    /// <summary>
    /// Burns the lines of a geometry layer (rivers) into a grid data: every defined cell a line crosses is lowered
    /// by the depth.
    /// </summary>
    public class DlgBurnInRiver : GridDataToolWindow
    {
        private readonly KryptonComboBox riverComboBox = new KryptonComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
        private readonly KryptonTextBox depthTextBox = new KryptonTextBox { Width = 260, Text = "1" };

        public DlgBurnInRiver() : base("River Burn In")
        {
            AddInput("River lines", riverComboBox);
            AddInput("Depth", depthTextBox);
            AddProcessButton("Process", process);
            Load += (s, e) => riverComboBox.DataSource = LayerManager.GetLayerByType(PresistableLayer.LayerTypes.Geometry).Where(l => l.Layer is VectorLayer).ToList();
        }

        private void process()
        {
            var river = riverComboBox.SelectedItem as PresistableLayer;
            if (river == null) return;
            var source = ((VectorLayer)river.Layer).DataSource;
            // The query covers the layer's full extent; points and polygons are dropped, leaving
            // only lines and multi-lines.
            var lines = source.GetGeometriesInView(source.GetExtents()).Where(g => g is ILineString || g is IMultiLineString).ToList();
            // A new GridData is read from the layer's file, so the layer's own data is not edited
            // here.
            var gridData = new GridData(((FastGridDataLayer)GridDataLayer.Layer).GridData.FileName);
            double depth = ReadNumber(depthTextBox);
            for (int i = 0; i < gridData.Grid.IUB; i++)
                for (int j = 0; j < gridData.Grid.JUB; j++)
                    if (gridData.Mapping[i, j] && lines.Any(l => l.Intersects(gridData.Grid.GetPolygon(i, j))))
                        gridData.Values[i, j] -= depth;
            SaveAndShow(gridData);
        }
    }
}
