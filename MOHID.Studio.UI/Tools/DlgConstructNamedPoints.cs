/*
 * Builds a list of points either as XYZ points or as named points, keeping three things in step:
 * the `points` list, the grid bound to it, and a temporary map layer (`geoTempLayer`). On load,
 * the window prepares or reuses that layer, reads any existing file into `points` and binds the
 * grid. Points come in from map clicks through `MapBox_GeometryDefined`, from grid edits and from
 * edits made on the map. Removals also change the list, and after each change the grid is rebound
 * and `refreshTempLayerDataSource` rebuilds the layer from `points`. Saving writes either to a
 * file picked in a dialog or over `fileName`, and closing removes the temporary layer unless the
 * caller owns it.
 */
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.UI;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using GeoAPI.Geometries;
using MOHID.Studio.Business.Views;
using NetTopologySuite.Geometries;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MOHID.Studio.UI.Tools
{
  public partial class DlgConstructNamedPoints : GenericMapToolWindow
  {
    /// <summary>
    /// Selects between two modes. XYZ mode uses a FastPointLayer and .xyz files, and the Z column
    /// is visible. Named mode uses a vector layer with a NamedGeometryProvider and .xml files.
    /// </summary>
    public bool ConstructAsXYZPoints { get; set; }     

    /// <summary>
    /// Read on load to fill the grid and again on save. When it is null or empty and the layer is
    /// not an existing one, saving asks for a new file.
    /// </summary>
    private string fileName;

    // Construct from an existing file (xyz, xml or nothing)
    public DlgConstructNamedPoints(bool constructAsXYZPoints, string fileName)
    {
      InitializeComponent();
      ConstructAsXYZPoints = constructAsXYZPoints;
      if (ConstructAsXYZPoints)
        TabText = Properties.Resources.DlgConstructNamedPoints_DlgConstructNamedPoints_Construct_XYZ_Points;
      else
        TabText = Properties.Resources.DlgConstructNamedPoints_DlgConstructNamedPoints_Construct_Named_Points;

      // Nothing is read from the file here; loading waits until the Load event.
      this.fileName = fileName;
    }

    // Construct from an existing point layer (xyz or xml)
    public DlgConstructNamedPoints(PresistableLayer pl)
    {
      InitializeComponent();
      ConstructAsXYZPoints = false;
      // Marks the layer as owned by the caller, so Load does not insert it, closing does not
      // remove it, and saving writes straight to `fileName`.
      isExistingLayer = true;
      TabText = Properties.Resources.DlgConstructNamedPoints_DlgConstructNamedPoints_Construct_Named_Points;
      this.fileName = pl.FileName;

      geoTempLayer = pl; // This layer is used as starting point to the editor
    }

    /// <summary>
    /// The one list every view is built from: the grid wraps it in a binding list, and the temp
    /// layer is rebuilt from it after each change.
    /// </summary>
    private readonly IList<NamedPoint> points = new List<NamedPoint>();

    private bool isExistingLayer = false;

    private void DlgConstructNamedPoints_Load(object sender, EventArgs e)
    {
      // Default z value when selecting point button
      double z = 0;
      // The default Z is formatted with two decimals in the US culture, giving "0.00", which
      // `MapBox_GeometryDefined` parses back for new points.
      kryptonTextBox1.Text = z.ToString("F02", cultureInfoUS);
      
      if (ConstructAsXYZPoints)
      {
        // XYZ point construction
        var layer = new SharpMap.Layers.FastPointLayer(geoTempLayer.Layer.LayerName, new IPoint[] { }, LayerManager.GetProjInfoForNewLayers());
        // XYZ mode replaces `geoTempLayer` with an empty FastPointLayer that takes the current
        // layer's name, so `geoTempLayer` must already be set when Load runs.
        var pl = new PresistableLayer(PresistableLayer.LayerTypes.XYZEditionLayer, layer, StyleFactory.GetDefaultGradientStyle());
        //store the temp layer
        geoTempLayer = pl;

        kryptonTextBox1.Enabled = true;        
      }
      else
      {
        //Lists with names construction
        zDataGridViewTextBoxColumn.Visible = false;
        // Named mode hides Z and locks the Z box, so every map click gets Z = 0 from the default
        // "0.00".
        kryptonLabel1.Enabled = false;
        kryptonTextBox1.Enabled = false;

        geoTempLayer.EditEnable = true;
      }
      // Only a layer created by this window is added on top; a caller's layer is already in the
      // map.
      if (!isExistingLayer) LayerManager.InsertTopLayer(geoTempLayer);

      //
      // Load existing data
      //
      if (!string.IsNullOrEmpty(fileName))
      {
        if (ConstructAsXYZPoints)
        {
          // Load point into grid
          var xyzPoints = XYZPoints.CreateFromFile(fileName);
          // Names follow position because Count grows on each add: the first point becomes
          // "Point_1", the second "Point_2".
          foreach (IPoint p in xyzPoints)
            points.Add(new NamedPoint(p.X, p.Y, p.Z, "Point_" + (points.Count + 1)));
        }
        else
        {
          var namedGeometryCollection = NamedGeometryCollection.Load(fileName);

          foreach (NamedGeometry g in namedGeometryCollection.NamedGeometries)
          {
            var p = g.Geometry as IPoint;
            points.Add(new NamedPoint(p.X, p.Y, p.Z, g.Name));
          }
        }
      }

      // Both handlers are attached before the list is bound, so the button state can follow the
      // binding. The map handler is detached again on closing.
      MapBox.ActiveToolChanged += MapBox_ActiveToolChanged;
      namedPointBindingSource.CurrentChanged += namedPointBindingSource_CurrentChanged;

      // Every change rebinds a fresh SortableBindingList over `points` instead of editing the
      // bound list in place.
      namedPointBindingSource.DataSource = new SortableBindingList<NamedPoint>(points);

      LayerManager.ForceRefresh(true);
    }

    /// <summary>
    /// Both remove buttons follow the current row, so an empty list disables both.
    /// </summary>
    private void namedPointBindingSource_CurrentChanged(object sender, EventArgs e)
    {
      kryptonButtonRemove.Enabled = (namedPointBindingSource.Current != null);
      kryptonButtonRemoveAll.Enabled = (namedPointBindingSource.Current != null);
    }
    
    private void MapBox_ActiveToolChanged(SharpMap.Forms.MapBox.Tools tool)
    {
      // Keeps the toggle in step when the active tool is changed outside this window.
      kryptonCheckButtonSelectOnMap.Checked = (MapBox.ActiveTool == SharpMap.Forms.MapBox.Tools.ConstructNamedPoints);
    }

    private void kryptonButtonRemove_Click(object sender, EventArgs e)
    {
      string title = Properties.Resources.DlgConstructNamedPoints_kryptonButtonRemove_Click_Remove_the_selected_point_;
      // Swaps the singular word in the prompt for its plural when more than one row is selected.
      if (gridDataPointKryptonDataGridView.SelectedRows.Count > 1)
        title = title.Replace(Properties.Resources.DlgConstructNamedPoints_kryptonButtonRemove_Click_point, Properties.Resources.DlgConstructNamedPoints_kryptonButtonRemove_Click_points);

      // Only Yes removes anything; No and Cancel leave the list unchanged.
      if (MessageBox.Show(title, Properties.Resources.DlgConstructNamedPoints_kryptonButtonRemove_Click_Remove_points, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
      {
        foreach (DataGridViewRow r in gridDataPointKryptonDataGridView.SelectedRows)
        {
          var np = r.DataBoundItem as NamedPoint;
          // Each row's bound NamedPoint is removed from `points` by reference.
          points.Remove(np);
        }

        // The grid is rebound and the layer rebuilt from the shorter list before the map is
        // redrawn.
        namedPointBindingSource.DataSource = new SortableBindingList<NamedPoint>(points);
        refreshTempLayerDataSource();
        LayerManager.ForceRefresh();
      }
    }

    private void kryptonButtonRemoveAll_Click(object sender, EventArgs e)
    {
      if (MessageBox.Show(Properties.Resources.DlgConstructNamedPoints_kryptonButtonRemoveAll_Click_Remove_all_the_points_, Properties.Resources.DlgConstructNamedPoints_kryptonButtonRemoveAll_Click_Remove_all_points, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
      {
        points.Clear();

        namedPointBindingSource.DataSource = new SortableBindingList<NamedPoint>(points);
        refreshTempLayerDataSource();
        LayerManager.ForceRefresh();
      }
    }

    protected override void MapControl_GeometryEditionConcluded(object o, GeometryEditionConcludedEventArgs eventArgs)
    {
      // Points are matched to the edited geometry by name, so every point with that name gets the
      // new X, Y and Z. Business objects that are not NamedGeometry skip the update but the grid
      // is still rebound.
      var namedGeometry = eventArgs.BusinessObject.BusinessObject as NamedGeometry;

      if (namedGeometry != null)
      {
        foreach (NamedPoint p in points)
          if (p.Name == namedGeometry.Name)
          {
            var geo = namedGeometry.Geometry as IPoint;
            p.X = geo.X;
            p.Y = geo.Y;
            p.Z = geo.Z;
          }
            
      }

      namedPointBindingSource.DataSource = new SortableBindingList<NamedPoint>(points);

      refreshTempLayerDataSource();
    }

    protected override void MapBox_GeometryDefined(IGeometry geometry)
    {
      // The clicked geometry is transformed through LayerManager before use, and Z comes from the
      // text box, not from the map.
      var point = (IPoint)LayerManager.GetTransformedGeometry(geometry);
      point.Z = NumberConverter.ConvertToDouble(kryptonTextBox1.Text);

      // The decimal count is clamped to 0–15, the range Math.Round accepts for doubles, and
      // written back to the control. With the default 4, an X of 123.456789 is stored as 123.4568;
      // Z is not rounded.
      int decimals = Math.Max(Math.Min(((int)kryptonNumericUpDown1.Value), 15), 0);
      kryptonNumericUpDown1.Value = decimals;

      // The default name starts from the count before adding, so names run Point_1, Point_2 and so on.
      // A name that is already in use is skipped.
      int index = points.Count + 1;
      while (points.Any(np => np.Name == "Point_" + index)) index++;
      var namedPoint = new NamedPoint(Math.Round(point.X, decimals), Math.Round(point.Y, decimals), point.Z, "Point_" + index);
      points.Add(namedPoint);

      namedPointBindingSource.DataSource = new SortableBindingList<NamedPoint>(points);
      refreshTempLayerDataSource();

      LayerManager.ForceRefresh();

      // The previous tool comes back unless exactly Control is held, so holding Ctrl keeps placing
      // points.
      if (ModifierKeys != Keys.Control)
        MapBox.ActiveTool = previousTool;
    }

    private void kryptonCheckButtonSelectOnMap_Click(object sender, EventArgs e)
    {
      if (kryptonCheckButtonSelectOnMap.Checked)
      {
        // Saved so it can be restored when the toggle is unchecked or after a point is placed.
        previousTool = MapBox.ActiveTool;
        MapBox.ActiveTool = SharpMap.Forms.MapBox.Tools.ConstructNamedPoints;
      }
      else
      {
        MapBox.ActiveTool = previousTool;
      }
    }

    private void gridDataPointKryptonDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      // Grid edits have already reached the NamedPoint objects through binding, so the layer only
      // needs to be rebuilt from `points`.
      refreshTempLayerDataSource();
      LayerManager.ForceRefresh();
    }

    /// <summary>
    /// Rebuilds the layer contents in full from `points`. XYZ mode replaces the FastPointLayer's
    /// XYZPoints and drops names. Named mode clears the provider's collection and adds one
    /// NamedGeometry per point.
    /// </summary>
    private void refreshTempLayerDataSource()
    {
      if (ConstructAsXYZPoints)
      {
        var fpLayer = geoTempLayer.Layer as SharpMap.Layers.FastPointLayer;

        IList<IPoint> p = new List<IPoint>();

        foreach (NamedPoint np in points)
          p.Add(new Point(np.X, np.Y, np.Z));

        fpLayer.XYZPoints = new XYZPoints(p.ToArray<IPoint>());
      }
      else
      {
        var provider = (SharpMap.Data.Providers.NamedGeometryProvider)((SharpMap.Layers.VectorLayer)geoTempLayer.Layer).DataSource;
        provider.NamedGeometryCollection.NamedGeometries.Clear();

        foreach (NamedPoint np in points)
          provider.AddNamedGeometry(new CalviNor.Shared.Domain.NamedGeometry(np.Name, new Point(np.X, np.Y, np.Z)));

      }
    }

    /// <summary>
    /// Turns editing off and removes the layer only if this window created it. It also detaches the
    /// tool handler so the closed window stops reacting to tool changes.
    /// </summary>
    private void DlgEditGridData_FormClosing(object sender, FormClosingEventArgs e)
    {
      geoTempLayer.EditEnable = false;

      if (!isExistingLayer) LayerManager.RemoveLayer(geoTempLayer, true, true);
      MapBox.ActiveToolChanged -= MapBox_ActiveToolChanged;
    }

    private void kryptonButton2_Click(object sender, EventArgs e)
    {
      // Editing is turned off before any save, even if the save dialog is then cancelled.
      geoTempLayer.EditEnable = false;

      // This is a new not yet saved list of points
      if (string.IsNullOrEmpty(fileName) && !isExistingLayer)
      {
        if (ConstructAsXYZPoints)
        {
          saveFileDialog1.Filter = "XYZ Files|*.xyz|All Files|*.*";
          saveFileDialog1.FileName = "XYZPoints";

          if (saveFileDialog1.ShowDialog() == DialogResult.OK)
          {
            IList<IPoint> p = new List<IPoint>();
            foreach (NamedPoint np in points)
              p.Add(new Point(np.X, np.Y, np.Z));

            var xyzPoints = new XYZPoints(p.ToArray<IPoint>());
            // Only coordinates go into the XYZ file, along with the layer's projection string;
            // point names are not saved.
            xyzPoints.ProjProjectionString = geoTempLayer.Layer.Proj4Projection;
            xyzPoints.SaveAs(saveFileDialog1.FileName);

            // The saved file is reopened as a layer and inserted at index 1 unless a layer with
            // the same name already exists, in which case only a message is shown.
            var layer = CalviNor.GIS.LayerManager.LayerFactory.XYZLayer(saveFileDialog1.FileName, LayerManager.GetProjInfoForNewLayers());

            if (LayerManager.GetLayerByName(layer.LayerName) == null)
              LayerManager.InsertLayer(1, layer);
            else
              MessageBox.Show(Properties.Resources.DlgConstructNamedPoints_kryptonButton2_Click_1, Properties.Resources.DlgConstructNamedPoints_kryptonButton2_Click_Add_Layer, MessageBoxButtons.OK, MessageBoxIcon.Information);


            if (MessageBox.Show(Properties.Resources.DlgConstructNamedPoints_kryptonButton2_Click_2, Properties.Resources.DlgConstructNamedPoints_kryptonButton2_Click_Points, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
              Close();
            
          }
        }
        else
        {
          saveFileDialog1.Filter = "XML Files|*.xml|All Files|*.*";

          if (saveFileDialog1.ShowDialog() == DialogResult.OK)
          {
            var collection = new NamedGeometryCollection();
            // The collection takes the layer's Proj4 string, so the saved XML carries the map
            // projection.
            collection.Proj4String = geoTempLayer.Layer.Proj4Projection;

            foreach (NamedPoint np in points)
              collection.AddNamedGeometry(new NamedGeometry(np.Name, new Point(np.X,np.Y, np.Z)));

            collection.SaveAs(saveFileDialog1.FileName);

            var layer = CalviNor.GIS.LayerManager.LayerFactory.GeometryLayer(saveFileDialog1.FileName, CalviNor.GIS.LayerManager.StyleFactory.GetDefaultSymbolStyle());            

            if (LayerManager.GetLayerByName(layer.LayerName) == null)
              LayerManager.InsertLayer(1, layer);
            else
              MessageBox.Show(Properties.Resources.DlgConstructNamedPoints_kryptonButton2_Click_1, Properties.Resources.DlgConstructNamedPoints_kryptonButton2_Click_Add_Layer, MessageBoxButtons.OK, MessageBoxIcon.Information);

            if (MessageBox.Show(Properties.Resources.DlgConstructNamedPoints_kryptonButton2_Click_2, Properties.Resources.DlgConstructNamedPoints_kryptonButton2_Click_Points, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
              Close();
          }
          
        }
      }
      // We are saving a previous file
      else
      {
        // Overwrites `fileName` in place, with no dialog and no new layer added.
        if (ConstructAsXYZPoints)
        {     
          IList<IPoint> p = new List<IPoint>();
          foreach (NamedPoint np in points)
            p.Add(new Point(np.X, np.Y, np.Z));

          var sc = new XYZPoints(p.ToArray<IPoint>());
          sc.SaveAs(fileName);
        }
        else
        {
          var collection = new NamedGeometryCollection();                   

          // When overwriting a named-point file, the projection comes from the layer's
          // ProjectionInfoString.
          collection.Proj4String = geoTempLayer.ProjectionInfoString;

          foreach (NamedPoint np in points)
          {
            var point = new Point(np.X, np.Y, np.Z);
            point.Z = np.Z;

            collection.AddNamedGeometry(new NamedGeometry(np.Name, point));             
          }

          collection.SaveAs(fileName);
        }

        if (MessageBox.Show(Properties.Resources.DlgConstructNamedPoints_kryptonButton2_Click_2, Properties.Resources.DlgConstructNamedPoints_kryptonButton2_Click_Points, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
          Close();
      }

    }
  }

}
