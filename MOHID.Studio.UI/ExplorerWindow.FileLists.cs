/*
 * Event handlers for three file lists in the explorer window: data files, HDF files and time
 * series files. Each handler acts on the Current item of that list's binding source, and the
 * data-file path also reads the selected simulation node in the tree. Data files either open in a
 * module property editor or are checked by extension and format before a dialog adds them to the
 * map. HDF files open in a layer dialog whose default layer type comes from the file name prefix.
 * Time series open in graphs, Excel or the property view, and files are deleted only after a lock
 * check and a confirmation. Context-menu items forward to the matching header-button handlers, and
 * the CurrentChanged handlers turn those buttons on or off as the selection changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls.Properties;
using WeifenLuo.WinFormsUI.Docking;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.UI;
using CalviNor.Shared.Domain;
using CalviNor.Studio.API;
using MOHID.Studio.Business;
using MOHID.Studio.Business.Views;
using CalviNor.Utils;
using CalviNor.XYGraph.UI;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using MOHID.Studio.UI.ModuleProperties;
using ComponentFactory.Krypton.Toolkit;

using Common.Logging;


namespace MOHID.Studio.UI
{
    public partial class ExplorerWindow : DockContent, IExplorerWindowAPI
    {
        private void fileViewKryptonDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A negative row index means the header row was double-clicked, which has no file
            // behind it.
            if (e.RowIndex < 0)
            {
                return;
            }
            // A double-click asks for the module-aware editor; if no simulation node is selected,
            // the method falls back to the plain property view.
            openFileViewFromDataGridViewDataFile(true);
        }

        /// <summary>
        /// With showAsPropertyEditor set, the method parses the file through its module, using the
        /// simulation's definition where it can get one. Each failure steps down one level: parse
        /// with no definition, then show by path only. When the flag is false or no node is
        /// selected, the file is shown by path alone.
        /// </summary>
        private void openFileViewFromDataGridViewDataFile(bool showAsPropertyEditor)
        {
            if (fileViewBindingSourceData.Current != null)
            {
                // The cast yields null when the tree selection is not a simulation node, and that
                // case takes the path-only branch below.
                SimulationTreeNode node = treeView1.SelectedNode as SimulationTreeNode;
                FileView file = fileViewBindingSourceData.Current as FileView;

                if (node != null) //para abrir as propriedades mas tem de ter um nó selecionado
                {
                    if (showAsPropertyEditor)
                    {
                        // The module name is the part of the file name before the first
                        // underscore. For example, "Hydrodynamic_1.dat" gives "Hydrodynamic", and
                        // a name without an underscore is used whole.
                        string moduleName = file.FileName.Split('_')[0];
                        var module = MOHID.Studio.Business.SolutionHandler.GetModuleByName(node.Project.NumericalModelName, moduleName);

                        try
                        {
                            try
                            {
                                //vai ao Nomfich.dat e deduz o ficheiro que é saber inicial

                                Environment.CurrentDirectory = node.Project.DataDirectory;

                                // The process working directory was switched to the project's data
                                // directory just above and is not restored afterwards.
                                var model = MOHID.Studio.Business.SolutionHandler.GetModelByName(node.Project.NumericalModelName);

                                // The definition file is named after the simulation. SimulationID
                                // 3 gives "Nomfich_3.dat" inside the project's data directory.
                                var nomfich = Path.Combine(node.Project.DataDirectory, "Nomfich_" + node.Simulation.SimulationID + ".dat");

                                var defs = model.GetObjectDefinitionFromModelSimulation(nomfich);

                                // A missing definition is turned into an exception so the inner
                                // catch below loads the file without one.
                                if (defs == null)
                                    throw new ApplicationException();

                                var def = defs;

                                // When the model returns an array of definitions, only the first
                                // element is passed on. Any other object is passed unchanged.
                                var l = defs as object[];
                                if (l != null)
                                {
                                    def = l[0];
                                }

                                // The file is parsed with the module-specific definition, and the
                                // resulting object is shown in the property editor.
                                var o = module.GetObjectFromFile(file.FullFileName, def);

                                MOHID.Studio.UI.ModuleProperties.ModulePropertiesManager.Instance.DisplayModuleProperties(file.FullFileName, o, module);

                            }
                            catch (Exception)
                            {
                                // Any failure in the definition path lands here, including a
                                // missing Nomfich file or a null model. The file is then parsed
                                // again with a null definition.
                                var o = module.GetObjectFromFile(file.FullFileName, null);
                                MOHID.Studio.UI.ModuleProperties.ModulePropertiesManager.Instance.DisplayModuleProperties(file.FullFileName, o, module);

                            }
                        }
                        catch (Exception)
                        {
                            // If parsing still fails, or module lookup itself threw, the file is
                            // shown by path only, without a parsed object.
                            MOHID.Studio.UI.ModuleProperties.ModulePropertiesManager.Instance.DisplayModuleProperties(file.FullFileName);
                        }

                    }
                    else
                        MOHID.Studio.UI.ModuleProperties.ModulePropertiesManager.Instance.DisplayModuleProperties(file.FullFileName);
                }
                else
                {
                    MOHID.Studio.UI.ModuleProperties.ModulePropertiesManager.Instance.DisplayModuleProperties(file.FullFileName);
                }
            }
        }

        private void buttonSpecHeaderGroupDeleteFile_Click(object sender, EventArgs e)
        {
            // Opens the current file in the path-only property view, with no module parsing.
            openFileViewFromDataGridViewDataFile(false);
        }

        /// <summary>
        /// Dispatches on the file extension to a format check. Each check opens the add-layer
        /// dialog only when the file really has that format.
        /// </summary>
        private void toolStripMenuItemAddToMap_Click(object sender, EventArgs e)
        {
            if (fileViewBindingSourceData.Current != null)
            {
                FileView file = fileViewBindingSourceData.Current as FileView;
                // A file without an extension gives an empty string here, which falls through to
                // the default case.
                string extension = Path.GetExtension(file.FullFileName);
                var handled = false;

                // Upper-casing makes the match case-insensitive, so "map.Xyz" becomes ".XYZ" and
                // takes the XYZ branch.
                switch (extension.ToUpper())
                {
                    case ".XYZ":
                        handled = openXYZFile(file.FullFileName);
                        break;

                    case ".DAT":
                    case ".GDD":
                    case ".NEW":
                        handled = openGridDataFile(file.FullFileName);
                        break;

                    case ".GRD":
                        handled = openGridFile(file.FullFileName);
                        break;

                    case ".DNT":
                        handled = openDrainageNetworkFile(file.FullFileName);
                        break;

                    // The XML, LIN and XY extensions share the same named-geometry check.
                    case ".XML":
                        handled = openXMLGeometryFile(file.FullFileName);
                        break;

                    case ".LIN":
                        handled = openXMLGeometryFile(file.FullFileName);
                        break;

                    case ".XY":
                        handled = openXMLGeometryFile(file.FullFileName);
                        break;

                    case ".SHP":
                        handled = openShapeFile(file.FullFileName);
                        break;

                    // TIFF rasters skip any format check and go straight to the dialog.
                    case ".TIF":
                    case ".TIFF":
                        showDlgAddGisDataItem(GisDataItemTypes.Raster, file.FullFileName);
                        handled = true;
                        break;

                    // An unsupported extension gets its own message. Setting handled to true stops
                    // the "not recognised" message below from also appearing.
                    default:
                        MessageBox.Show(Resources.ExplorerWindow_toolStripMenuItemAddToMap_Click_1,
                            Resources.ExplorerWindow_toolStripMenuItemShowTopology_Click_Information, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        handled = true;
                        break;
                }

                // Reaching here with handled false means the extension was supported but the
                // format check rejected the file's contents.
                if (!handled)
                {
                    MessageBox.Show(Resources.ExplorerWindow_toolStripMenuItemAddToMap_Click_2,
                        Resources.ExplorerWindow_toolStripMenuItemShowTopology_Click_Information, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }
            }
        }

        private bool openShapeFile(string fileName)
        {
            var accepted = false;
            try
            {
                // Constructing the provider acts as a probe: success means the file is a readable
                // shapefile. It is disposed at once, and if the constructor throws, accepted stays
                // false.
                var shape = new SharpMap.Data.Providers.ShapeFile(fileName);
                shape.Dispose();
                accepted = true;
            }
            catch (Exception)
            {
                
            }
            
            if (accepted)
                showDlgAddGisDataItem(GisDataItemTypes.ShapeFile, fileName);
            return accepted;
        }

        private bool openXMLGeometryFile(string fileName)
        {
            // The same pattern holds for each open helper that follows: a static format test gates
            // the dialog, and the test result is returned as the handled flag.
            var accepted = NamedGeometryCollection.IsGeometryFile(fileName);

            if (accepted)
                showDlgAddGisDataItem(GisDataItemTypes.XMLGeometry, fileName);
            return accepted;
        }

        private bool openDrainageNetworkFile(string fileName)
        {
            var accepted = CalviNor.Shared.Domain.Network.IsNetworkFile(fileName);
            if (accepted)
                showDlgAddGisDataItem(GisDataItemTypes.DrainageNetwork, fileName);
            return accepted;
        }

        private bool openGridFile(string fileName)
        {
            var accepted = Grid.IsGridFile(fileName);
            if (accepted)
                showDlgAddGisDataItem(GisDataItemTypes.Grid, fileName);
            return accepted;
        }

        private bool openXYZFile(string fileName)
        {
            var accepted = XYZPoints.IsXYZPointsFile(fileName);
            if (accepted)
                showDlgAddGisDataItem(GisDataItemTypes.XYZPoints, fileName);
            return accepted;
        }

        private bool openGridDataFile(string fileName)
        {
            var accepted = GridData.IsGridDataFile(fileName);
            if (accepted)
                showDlgAddGisDataItem(GisDataItemTypes.GridData, fileName);
            return accepted;
        }

        /// <summary>
        /// The dialog is modal and is disposed when it closes. It is given the window's layer and
        /// style managers so it can add the item itself, and its result is not checked here.
        /// </summary>
        private void showDlgAddGisDataItem(GisDataItemTypes type, string fileName)
        {
            using (var dlg = new DlgAddGisDataItem())
            {
                dlg.FileName = fileName;
                dlg.LayerManager = LayerManager;
                dlg.StyleManager = StyleManager;

                dlg.GisDataItemType = type;
                dlg.ShowDialog();
            }
        }


        //HDF FILES MENU CONTEXT OPERATIONS

        private void openToolStripMenuItemHdfFile_Click(object sender, EventArgs e)
        {
            // Nothing happens unless a row is selected in the HDF grid.
            if (hdfFileKryptonDataGridView.SelectedRows.Count == 0)
            {
                return;
            }
            openFileViewFromDataGridViewHDFFile();
        }

        private void deleteToolStripMenuItemHdfFile_Click(object sender, EventArgs e)
        {
            //deletes file 
            FileView file = fileViewBindingSourceDataHDF.Current as FileView;
            // The file is null when the list has no current item, and the handler then does
            // nothing.
            if (file == null)
                return;
            // A file locked by another process is never deleted. The user only gets a warning.
            if (FileHandler.IsFileLocked(file.FullFileName))
                MessageBox.Show(Resources.ExplorerWindow_deleteToolStripMenuItemHdfFile_Click_1, Resources.ExplorerWindow_deleteToolStripMenuItemHdfFile_Click_2, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);       
            else
            {
                // The dialog offers Yes, No and Cancel. Only Yes deletes; No and Cancel both leave
                // the file alone.
                var dialogResult = MessageBox.Show(string.Format(Resources.ExplorerWindow_deleteToolStripMenuItemHdfFile_Click_4, file.FileName), Resources.ExplorerWindow_deleteToolStripMenuItemHdfFile_Click_3, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.Yes)
                {
                    File.Delete(file.FullFileName);
                    // Removing the entry from the binding source updates the grid without
                    // rescanning the directory.
                    fileViewBindingSourceDataHDF.Remove(file);
                }
            }
        }

        private void addPolyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            buttonSpecHeaderGroupAddHDFPoly_Click(sender, e);
        }

        private void addVectorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            buttonSpecHeaderGroupAddHDFVector_Click(sender, e);
        }

        private void addLagrangianToolStripMenuItem_Click(object sender, EventArgs e)
        {
            buttonSpecHeaderGroupAddLagrangian_Click(sender, e);
        }

        /// <summary>
        /// All four HDF header buttons follow one rule: enabled when there is a current file,
        /// disabled when there is none.
        /// </summary>
        private void fileViewBindingSourceDataHDF_CurrentChanged(object sender, EventArgs e)
        {
            if (fileViewBindingSourceDataHDF.Current == null)
            {
                buttonSpecHeaderGroupAddHDFPoly.Enabled = ButtonEnabled.False;
                buttonSpecHeaderGroupAddHDFVector.Enabled = ButtonEnabled.False;
                buttonSpecHeaderGroupAddLagrangian.Enabled = ButtonEnabled.False;
                buttonSpecHeaderGroupHDFDelete.Enabled = ButtonEnabled.False;
            }
            else
            {
                buttonSpecHeaderGroupAddHDFPoly.Enabled = ButtonEnabled.True;
                buttonSpecHeaderGroupAddHDFVector.Enabled = ButtonEnabled.True;
                buttonSpecHeaderGroupAddLagrangian.Enabled = ButtonEnabled.True;
                buttonSpecHeaderGroupHDFDelete.Enabled = ButtonEnabled.True;
            }
        }

        /// <summary>
        /// Header-row double-clicks are ignored, the same as in the data-file grid.
        /// </summary>
        private void hdfFileKryptonDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            openFileViewFromDataGridViewHDFFile();
        }

        private void openFileViewFromDataGridViewHDFFile()
        {
            try
            {
                FileView file = fileViewBindingSourceDataHDF.Current as FileView;
                DlgAddHDFPolygonLayer.LayerTypes defaultType;
                // The prefix checks are case-sensitive. For example, "SWMM_out.hdf5" gets
                // DRAINAGE_NETWORK, "Reservoirs.hdf5" gets RESERVOIRS, and any other name gets
                // POLYGON.
                if (file.FileName.StartsWith("Drainage") || file.FileName.StartsWith("SWMM") || file.FileName.StartsWith("Channel")) defaultType = DlgAddHDFPolygonLayer.LayerTypes.DRAINAGE_NETWORK;
                else if (file.FileName.StartsWith("Reservoir")) defaultType = DlgAddHDFPolygonLayer.LayerTypes.RESERVOIRS;
                else defaultType = DlgAddHDFPolygonLayer.LayerTypes.POLYGON;

                using (var form = new DlgAddHDFPolygonLayer(LayerManager, StyleManager, defaultType))
                {
                    form.FileName = file.FullFileName;

                    // Nothing is done here with an OK result. Any layer creation happens inside
                    // the dialog with the managers it was given.
                    if (form.ShowDialog() == DialogResult.OK)
                    {

                    }
                }


            }
            catch (Exception ex)
            {
                // The full exception text is appended to the message and also logged. This covers
                // failures both while building the dialog and while it is open.
                MessageBox.Show(Resources.ExplorerWindow_openFileViewFromDataGridViewHDFFile_1 + ex, Resources.ExplorerWindow_openFileViewFromDataGridViewHDFFile_2, MessageBoxButtons.OK, MessageBoxIcon.Error);
                logger.Error("Error on open HDF file: ", ex);
            }
        }

        private void buttonSpecHeaderGroupAddHDFPoly_Click(object sender, EventArgs e)
        {
            openFileViewFromDataGridViewHDFFile();
        }

        private void buttonSpecHeaderGroupAddHDFVector_Click(object sender, EventArgs e)
        {
            FileView file = fileViewBindingSourceDataHDF.Current as FileView;
            if (file == null)
                return;
            // Only the "Drainage" prefix selects the drainage-network vector type. Every other
            // name, including SWMM and Channel files, gets the plain vector type.
            DlgAddHDFPolygonLayer.LayerTypes defaultType = file.FileName.StartsWith("Drainage") ? DlgAddHDFPolygonLayer.LayerTypes.DRAINAGE_NETWORK_VECTOR : DlgAddHDFPolygonLayer.LayerTypes.VECTOR;
            using (var form = new DlgAddHDFPolygonLayer(LayerManager, StyleManager, defaultType))
            {
                form.FileName = file.FullFileName;

                // Exceptions thrown while the dialog is open are caught here and not reported.
                try
                {
                    form.ShowDialog();
                }
                catch (Exception)
                {

                }
            }
        }

        private void buttonSpecHeaderGroupAddLagrangian_Click(object sender, EventArgs e)
        {
            FileView file = fileViewBindingSourceDataHDF.Current as FileView;
            if (file == null)
                return;
            // Lagrangian layers always use the fixed LAGRANGIAN type, whatever the file name.
            using (var form = new DlgAddHDFPolygonLayer(LayerManager, StyleManager, DlgAddHDFPolygonLayer.LayerTypes.LAGRANGIAN))
            {
                form.FileName = file.FullFileName;
                if (form.ShowDialog() == DialogResult.OK)
                {

                }
            }
        }

        private void buttonSpecHeaderGroupHDFDelete_Click(object sender, EventArgs e)
        {
            // The header button and the context-menu item share one delete routine, so the lock
            // check and confirmation are the same for both.
            deleteToolStripMenuItemHdfFile_Click(sender, e);
        }

        //TIMESERIES FILES MENU CONTEXT OPERATIONS

        private void openFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The "open" menu item routes to the property view handler, not to a graph.
            buttonSpecHeaderGroupLoadTSToDataFile_Click(sender, e);
        }

        private void deleteToolStripMenuItemTimeSeriesFile_Click(object sender, EventArgs e)
        {
            //deletes file 
            FileView file = fileViewBindingSourceDataTS.Current as FileView;
            // Time series deletion follows the same rules as HDF deletion: skip when nothing is
            // current, warn on a lock, delete only on Yes.
            if (file == null)
                return;
            if (FileHandler.IsFileLocked(file.FullFileName))
                MessageBox.Show(Resources.ExplorerWindow_deleteToolStripMenuItemHdfFile_Click_1, Resources.ExplorerWindow_deleteToolStripMenuItemHdfFile_Click_2, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            else
            {
                var dialogResult = MessageBox.Show(string.Format(Resources.ExplorerWindow_deleteToolStripMenuItemTimeSeriesFile_Click_1, file.FileName), Resources.ExplorerWindow_deleteToolStripMenuItemHdfFile_Click_3, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.Yes)
                {
                    File.Delete(file.FullFileName);
                    // Removing the entry from the binding source keeps the grid in step with the
                    // deleted file.
                    fileViewBindingSourceDataTS.Remove(file);
                }
            }
        }

        private void loadTimeSeriesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The context-menu items forward to the header-button handlers, so each action has one
            // implementation.
            buttonSpecHeaderGroupLoadTSToGraph_Click(sender, e);
        }

        private void addTimeSeriesToGraphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            buttonSpecHeaderGroupLoadTSToSmallGraph_Click(sender, e);
        }

        private void buttonSpecHeaderGroupDelete_Click(object sender, EventArgs e)
        {
            deleteToolStripMenuItemTimeSeriesFile_Click(sender, e);
        }


        /// <summary>
        /// Keeps the time series header buttons in step with the current selection.
        /// </summary>
        private void fileViewBindingSourceDataTS_CurrentChanged(object sender, EventArgs e)
        {
            if (fileViewBindingSourceDataTS.Current == null)
            {
                buttonSpecHeaderGroupLoadTSToGraph.Enabled = ButtonEnabled.False;
                buttonSpecHeaderGroupLoadTSToSmallGraph.Enabled = ButtonEnabled.False;
                buttonSpecHeaderGroupLoadTSToDataFile.Enabled = ButtonEnabled.False;
                buttonSpecHeaderGroupTSDelete.Enabled = ButtonEnabled.False;
                buttonSpecHeaderGroupExportExcel.Enabled = ButtonEnabled.False;
            }
            else
            {
                // When the selection helper reports a CSV file, the two graph buttons are
                // disabled. The data-file, delete and export buttons stay enabled for any selected
                // file.
                var isCsv = selectTimeSeriesIsCSV();
                buttonSpecHeaderGroupLoadTSToGraph.Enabled = isCsv ? ButtonEnabled.False : ButtonEnabled.True;
                buttonSpecHeaderGroupLoadTSToSmallGraph.Enabled = isCsv ? ButtonEnabled.False : ButtonEnabled.True;
                buttonSpecHeaderGroupLoadTSToDataFile.Enabled = ButtonEnabled.True;
                buttonSpecHeaderGroupTSDelete.Enabled = ButtonEnabled.True;
                buttonSpecHeaderGroupExportExcel.Enabled = ButtonEnabled.True;
            }
        }

        private void openFileViewFromDataGridTimeSeriesFile()
        {
            FileView file = fileViewBindingSourceDataTS.Current as FileView;
            // The lock check comes before any attempt to open the file in Excel or a graph window.
            if (FileHandler.IsFileLocked(file.FullFileName))
                MessageBox.Show(Resources.ExplorerWindow_deleteToolStripMenuItemHdfFile_Click_1, Resources.ExplorerWindow_openFileViewFromDataGridTimeSeriesFile_1, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            else
            {
                string fileExtension = Path.GetExtension(file.FullFileName);
                // The extension comparison is case-sensitive. "data.xls" opens in Excel, while
                // "DATA.XLS" goes to the graph branch.
                if (fileExtension == ".xls" || fileExtension == ".xlsx" || fileExtension == ".csv") //se for excel abre documento, csv Português está a ser usado para timeseries
                {
                    Process proc = new System.Diagnostics.Process();
                    proc.StartInfo.FileName = "excel.exe";
                    // The path is wrapped in quotes so a path containing spaces reaches Excel as a
                    // single argument.
                    proc.StartInfo.Arguments = "\"" + file.FullFileName + "\"";
                    proc.Start();
                }
                else //se for gráfico abre gráfico
                {
                    // Every other extension is treated as a time series and opens in a new full
                    // graph window.
                    XYGraphModule.NewWindowFromFile(file.FullFileName);
                }
            }
        }

        private void timeSeriesFileKryptonDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                // Header-row double-clicks are ignored.
                return;
            }
            openFileViewFromDataGridTimeSeriesFile();
        }

        private void buttonSpecHeaderGroupLoadTSToGraph_Click(object sender, EventArgs e)
        {
            FileView file = fileViewBindingSourceDataTS.Current as FileView;
            if (file == null)
                return;
            // Opens a full graph window directly, without the lock check that the small-graph and
            // data-file handlers make.
            XYGraphModule.NewWindowFromFile(file.FullFileName);
        }

        private void buttonSpecHeaderGroupLoadTSToSmallGraph_Click(object sender, EventArgs e)
        {
            FileView file = fileViewBindingSourceDataTS.Current as FileView;
            if (file == null)
                return;
            // A locked file produces a warning instead of a small graph.
            if (FileHandler.IsFileLocked(file.FullFileName))
                MessageBox.Show(Resources.ExplorerWindow_deleteToolStripMenuItemHdfFile_Click_1, Resources.ExplorerWindow_openFileViewFromDataGridTimeSeriesFile_1, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            else
                XYGraphModule.NewSmallGraphFromFile(file.FullFileName);
        }

        private void buttonSpecHeaderGroupLoadTSToDataFile_Click(object sender, EventArgs e)
        {
            FileView file = fileViewBindingSourceDataTS.Current as FileView;
            if (file == null)
                return;
            if (FileHandler.IsFileLocked(file.FullFileName))
                MessageBox.Show(Resources.ExplorerWindow_deleteToolStripMenuItemHdfFile_Click_1, Resources.ExplorerWindow_openFileViewFromDataGridTimeSeriesFile_1, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            else
            {
                try
                {
                    // Shows the time series file in the path-only property view.
                    MOHID.Studio.UI.ModuleProperties.ModulePropertiesManager.Instance.DisplayModuleProperties(file.FullFileName);
                }
                catch (Exception exception)
                {
                    // An IOException here is taken to mean the file is in use, and the user gets a
                    // specific message. Any other failure shows the exception's own message.
                    if (exception is IOException)
                    {
                        MessageBox.Show("File is being used! \nPlease close any programs that are using the file first and try again", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }   
            }
        }
    }
}
