/*
 * Writes a text file of polygon boxes, each vertex given as one-based grid cell indices, from a
 * chosen grid layer and a chosen polygon vector layer. ValidateWindow is the only code that fills
 * GeoLayers, and Load binds that list to the polygon combo box, so validation has to run first.
 * The Process button settles the output path and then runs bw_DoWork on a BackgroundWorker. That
 * method reads the current item of both binding sources, maps every exterior-ring vertex to a grid
 * point and writes keywords and index pairs. bw_RunWorkerCompleted reports the outcome, and
 * closing the form removes geoTempLayer from the layer manager.
 */
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.MapProjections;
using CalviNor.Models.Base;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using DotSpatial.Projections;
using GeoAPI.Geometries;
using MOHID.Studio.UI.Forms;
using NetTopologySuite.Geometries;
using SharpMap.Data;
using SharpMap.Data.Providers;
using SharpMap.Layers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace MOHID.Studio.UI.Tools
{
    public partial class DlgConstructBoxes : GenericMapToolWindow  
    {
        /// <summary>
        /// Polygon layers found by ValidateWindow, later used as the data source of the second
        /// combo box; it stays empty unless ValidateWindow ran before Load.
        /// </summary>
        IList<PresistableLayer> GeoLayers = new List<PresistableLayer>();

        /// <summary>
        /// Returns an empty string when the tool can run, otherwise a resource message: the first
        /// when no FastGridDataLayer is loaded, the second when no vector layer qualified. As a
        /// side effect it appends every qualifying layer to GeoLayers.
        /// </summary>
        public override string ValidateWindow()
        {
            if (LayerManager.GetLayerByType(typeof(FastGridDataLayer)).Count == 0)
                return Studio.UI.Properties.Resources.DlgConstructBoxes_ValidateWindow_1;

            //currently only seay polygons (without holes) can be written in seay format
            foreach (PresistableLayer presistableLayer in LayerManager.GetLayerByType(PresistableLayer.LayerTypes.Vector))
            {
                var provider = (presistableLayer.Layer as VectorLayer).DataSource as NamedGeometryProvider;

                // A layer is offered when its first geometry is a polygon. bw_DoWork skips the
                // geometries that are not polygons.
                if (provider.NamedGeometryCollection.NamedGeometries.Count > 0
                    && provider.NamedGeometryCollection.NamedGeometries[0].Geometry is IPolygon)
                    GeoLayers.Add(presistableLayer);
            }

            if (GeoLayers.Count <= 0)
                return Studio.UI.Properties.Resources.DlgConstructBoxes_ValidateWindow_2;

            return "";
        }
       



        public DlgConstructBoxes()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds the loaded grid layers to the first combo box and the polygon layers from
        /// GeoLayers to the second. bw_DoWork later reads whichever item is current in each.
        /// </summary>
        private void DlgConstructGridDataFromGridAndXYZ_Load(object sender, EventArgs e)
        {
            presistableLayerBindingSource.DataSource = LayerManager.GetLayerByType(typeof(FastGridDataLayer));
            presistableLayerBindingSourcePolys.CurrentChanged += presistableLayerBindingSourcePolys_CurrentChanged;
            presistableLayerBindingSourcePolys.DataSource = GeoLayers;

            // The temporary layer goes on top of the map here and is taken off again in the
            // FormClosing handler.
            LayerManager.InsertTopLayer(geoTempLayer);

            // An empty path makes the Process button ask for one through the save dialog.
            fileNameTextBox.Text = string.Empty;
        }

        void presistableLayerBindingSourcePolys_CurrentChanged(object sender, EventArgs e)
        {
        }

     

        /// <summary>
        /// Checks first that the layer is still present, so a layer already removed elsewhere is
        /// not removed again.
        /// </summary>
        private void DlgDefineComputePoints_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (LayerManager.Layers.Contains(geoTempLayer))
                LayerManager.RemoveLayer(geoTempLayer, true,true); 
        }

        /// <summary>
        /// Restores the idle state when Process stops before any worker is started.
        /// </summary>
        private void ResetProcessControls()
        {
            progressBarForTools.Visible = false;
            kryptonButtonBrowseFolder.Enabled = true;
            kryptonButtonbtnProcess.Enabled = true;
        }

        /// <summary>
        /// The buttons are disabled before the path is settled, so each early return has to call
        /// ResetProcessControls. With no path the save dialog is shown, and cancelling it aborts.
        /// With an existing file the user confirms, and No or Cancel aborts. A typed path that does
        /// not exist goes straight to writing.
        /// </summary>
        private void kryptonButtonbtnProcess_Click(object sender, EventArgs e)
        {
            progressBarForTools.Value = 0;
            progressBarForTools.Visible = true;
            progressBarForTools.Style = ProgressBarStyle.Continuous;

            kryptonButtonBrowseFolder.Enabled = false;
            kryptonButtonbtnProcess.Enabled = false;

            if (string.IsNullOrEmpty(fileNameTextBox.Text))
            {
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    fileNameTextBox.Text = saveFileDialog1.FileName;
                else
                {
                    ResetProcessControls();
                    return;
                }
            }
            else
                if (File.Exists(fileNameTextBox.Text))
                {
                    if (MessageBox.Show(CalviNor.Generic.UI.Controls.Properties.Resources.DlgConstructGridDataFromGridAndXYZ_kryptonButtonbtnProcess_Click_, Studio.UI.Properties.Resources.DlgConstructGridDataFromGridAndXYZ_kryptonButtonbtnProcess_Click_Replace_File, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
                    {
                        ResetProcessControls();
                        return;
                    }
                }
            
            BackgroundWorker bw = new BackgroundWorker();
            // this allows our worker to report progress during work
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.WorkerReportsProgress = true;
            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);

            // RunWorkerAsync returns at once, and the buttons stay disabled until
            // bw_RunWorkerCompleted enables them.
            bw.RunWorkerAsync();

        }

        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressBarForTools.Value = 0;
            progressBarForTools.Visible = false;

            kryptonButtonBrowseFolder.Enabled = true;
            kryptonButtonbtnProcess.Enabled = true;

            // DoWork sets Result on both its success and failure paths, but not when it throws.
            if (e.Error != null || !(bool)e.Result)
            {
                MessageBox.Show(Studio.UI.Properties.Resources.DlgConstructBoxes_bw_RunWorkerCompleted_4, Studio.UI.Properties.Resources.DlgConstructBoxes_bw_RunWorkerCompleted_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
              
            }
            else
            {
                // After a successful run, Yes closes the dialog, while No or Cancel keeps it open
                // for another run.
                if (MessageBox.Show(Studio.UI.Properties.Resources.DlgConstructBoxes_bw_RunWorkerCompleted_2, Studio.UI.Properties.Resources.DlgConstructBoxes_bw_RunWorkerCompleted_Information, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes) Close();
            }
           
        }

        /// <summary>
        /// Receives percentages computed in bw_DoWork, which lie between 0 and 100.
        /// </summary>
        void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBarForTools.Value = e.ProgressPercentage;
        }


        /// <summary>
        /// Writes DT_OUTPUT_TIME from kryptonTextBox1 and WRITE_BOXES from the check box. When the
        /// box is checked it adds OUTPUT_FILE from kryptonTextBox2. It then writes one beginpolygon
        /// block per polygon geometry.
        /// </summary>
        void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            PresistableLayer layerGrid = presistableLayerBindingSource.Current as PresistableLayer;
            FastGridDataLayer layer = layerGrid.Layer as FastGridDataLayer;

            GridData gridData = layer.GridData;

            PresistableLayer layerPolys = presistableLayerBindingSourcePolys.Current as PresistableLayer;
            var providerPolys = (layerPolys.Layer as VectorLayer).DataSource as NamedGeometryProvider;

            NamedGeometryCollection namedGeomertyCollection = providerPolys.NamedGeometryCollection;

            // Converts polygon coordinates into the grid layer's projection; when this is null,
            // the vertices are used unchanged, as the check inside the loop shows.
            var transformation = CalviNor.GIS.LayerManager.LayerManager.CreateCoordinateTransformationBetweenLayers(layerPolys.ProjectionInfoString, (layerGrid).ProjectionInfoString);

            BackgroundWorker worker = sender as BackgroundWorker;

            using (EnterData enterData = new EnterData(fileNameTextBox.Text, FileAccess.Write, true))
            {
                enterData.WriteLine("DT_OUTPUT_TIME", kryptonTextBox1.Text);
                if (kryptonCheckBox1.Checked)
                {
                    enterData.WriteLine("WRITE_BOXES", true);
                    enterData.WriteLine("OUTPUT_FILE", kryptonTextBox2.Text);
                }
                else
                    enterData.WriteLine("WRITE_BOXES", false);
                // Counts written polygons only, while the progress divisor counts all geometries,
                // so with 4 geometries of which one is a line, progress ends at 75.
                int i = 0; 

                foreach (NamedGeometry polygon in namedGeomertyCollection.NamedGeometries)
                {
                    if (!(polygon.Geometry is IPolygon))
                        continue;

                    enterData.WriteLine("<beginpolygon>");
                    enterData.WriteLine("<<beginvertix>>");

                    var polygonGeometry = polygon.Geometry as IPolygon;
                    // Only the exterior ring is written, so holes are dropped. An NTS ring is
                    // closed, so its first point repeats as the last pair.
                    foreach (Coordinate coordinate in polygonGeometry.ExteriorRing.Coordinates)
                    {
                        Coordinate coordinatePolygon = coordinate;

                        if (transformation != null)
                            coordinatePolygon = GeometryTransform.TransformCoordinate(coordinate, transformation.Source, transformation.Target);

                        var gridPoint = gridData.Grid.GetGridPoint(new Point(coordinatePolygon.X, coordinatePolygon.Y));
                        // A vertex outside the grid stops the run: the partial file is saved and
                        // then deleted, and a false Result makes the completion handler show the
                        // error message.
                        if (gridPoint == null)
                        {
                            enterData.Save();
                            File.Delete(fileNameTextBox.Text);  

                            e.Result = false;
                            return;
                        }

                        // Grid indices start at zero, but the file uses one-based values written J
                        // before I. For example, I=0 and J=4 is written as "5 1".
                        int indexI = gridPoint.I + 1;
                        int indexJ = gridPoint.J  + 1;
                        
                        enterData.WriteLine(indexJ + " " + indexI);
                    }

                    i++;
                    // For the third of 5 geometries this gives 3 / 5 * 100 = 60.
                    worker.ReportProgress((int)(((double)i) / namedGeomertyCollection.NamedGeometries.Count * 100), "Writing File");
                    
                    enterData.WriteLine("<<endvertix>>");
                    enterData.WriteLine("<endpolygon>");
                }
               
                // Save is called on both exit paths, this one and the outside-the-grid return,
                // before the using block disposes enterData.
                enterData.Save();

            }
            e.Result = true;
        }

        /// <summary>
        /// Deletes an existing file at the chosen path immediately, so a later Process finds no
        /// file and does not ask about overwriting.
        /// </summary>
        private void kryptonButtonBrowseFolder_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if (File.Exists(saveFileDialog1.FileName))
                    File.Delete(saveFileDialog1.FileName);

                fileNameTextBox.Text = saveFileDialog1.FileName;
            }
        }
    }
}
