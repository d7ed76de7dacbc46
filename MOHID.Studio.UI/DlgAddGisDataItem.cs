/*
 * A small dialog that proposes the file's name as the layer name and refuses a name already on the
 * map. It then builds a layer for the chosen GisDataItemType and inserts it at the top of
 * LayerManager. The caller must set FileName, LayerManager and GisDataItemType before showing it,
 * and also StyleManager for shape files and types without their own case.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager;
using CalviNor.Generic.UI.Controls;
using CalviNor.Shared.Domain;
using ComponentFactory.Krypton.Toolkit;
using SharpMap.Data.Providers;
using SharpMap.Layers;

namespace MOHID.Studio.UI
{
    /// <summary>
    /// Adds a file of one kind of GIS data to the top of the map under a layer name the user may change.
    /// </summary>
    public class DlgAddGisDataItem : GenericForm
    {
        private readonly KryptonTextBox nameTextBox = new KryptonTextBox { Dock = DockStyle.Top };

        public DlgAddGisDataItem()
        {
            Text = HeaderText = "Add to Map";
            ClientSize = new Size(400, 130);
            CreateScope = false;
            panel1.Controls.Add(nameTextBox);
            panel1.Controls.Add(new KryptonLabel { Text = "Layer name", Dock = DockStyle.Top });
            // The name is filled on Load rather than in the constructor, because FileName is only
            // set after construction. For example, "rivers.shp" gives "rivers".
            Load += (s, e) => nameTextBox.Text = Path.GetFileNameWithoutExtension(FileName);
        }

        public string FileName { get; set; }
        public LayerManager LayerManager { get; set; }
        public StyleManager StyleManager { get; set; }
        public GisDataItemTypes GisDataItemType { get; set; }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            // This check runs before any layer is built, so a duplicate name leaves the dialog
            // open and the map unchanged.
            if (LayerManager.GetLayerByName(nameTextBox.Text) != null)
            {
                MessageBox.Show("A layer with this name is already on the map.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            PresistableLayer layer;
            switch (GisDataItemType)
            {
                case GisDataItemTypes.Grid:
                    layer = LayerFactory.GridLayer(FileName, StyleFactory.GetDefaultLineStyle());
                    break;
                case GisDataItemTypes.GridData:
                    layer = LayerFactory.GridDataLayer(FileName);
                    break;
                case GisDataItemTypes.DrainageNetwork:
                    layer = LayerFactory.DrainageNetworkLayer(FileName, StyleFactory.GetDefaultNetworkStyle());
                    break;
                case GisDataItemTypes.XYZPoints:
                    layer = LayerFactory.XYZLayer(FileName, LayerManager.GetProjInfoForNewLayers());
                    break;
                case GisDataItemTypes.Raster:
                    layer = LayerFactory.RasterLayer(FileName);
                    break;
                case GisDataItemTypes.ShapeFile:
                    // Shape files are wrapped directly in a VectorLayer named after the text box.
                    // They use the style manager's default vector style instead of a factory
                    // style.
                    layer = new PresistableLayer(PresistableLayer.LayerTypes.ShapeFile, new VectorLayer(nameTextBox.Text, new ShapeFile(FileName)), StyleManager.GetDefaultSimpleVectorStyle());
                    break;
                default:
                    // Any type without its own case falls back to a geometry layer.
                    layer = LayerFactory.GeometryLayer(FileName, StyleManager.GetDefaultSimpleVectorStyle());
                    break;
            }
            // Setting the name after the switch gives every branch the user's name, whatever name
            // the factory chose.
            layer.LayerName = nameTextBox.Text;
            LayerManager.InsertTopLayer(layer, true);
            base.btnOK_Click(sender, e);
        }
    }
}
