using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using MOHID.Studio.UI.Properties;
using WeifenLuo.WinFormsUI.Docking;

namespace MOHID.Studio.UI
{
    partial class ExplorerWindow
    {
        private IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// The solution tree with the model controller above three file lists (data files, HDF results,
        /// time series), each with its header buttons and context menu.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            treeView1 = new KryptonTreeView { HideSelection = false, ShowNodeToolTips = true, Enabled = false };
            contextMenuStripTreeView = new ContextMenuStrip(components) { Enabled = false };
            backgroundWorker1 = new BackgroundWorker { WorkerReportsProgress = true };
            ucModelController1 = new UCModelController { UncollapsedHeight = 110 };
            kryptonSplitContainer1 = new KryptonSplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            kryptonSplitContainer3 = new KryptonSplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            kryptonSplitContainer4 = new KryptonSplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            kryptonHeaderGroup1 = new KryptonHeaderGroup { Dock = DockStyle.Fill };
            kryptonHeaderGroupFiles = new KryptonHeaderGroup { HeaderVisibleSecondary = false };
            kryptonHeaderGroupHDFFiles = new KryptonHeaderGroup { HeaderVisibleSecondary = false };
            kryptonHeaderGroupTSFiles = new KryptonHeaderGroup { HeaderVisibleSecondary = false };
            fileViewBindingSourceData = new BindingSource(components);
            fileViewBindingSourceDataHDF = new BindingSource(components);
            fileViewBindingSourceDataTS = new BindingSource(components);
            fileViewKryptonDataGridView = fileGrid(fileViewBindingSourceData, fileViewKryptonDataGridView_CellDoubleClick,
                menu(menuItem("Open", openToolStripMenuItem_Click), menuItem("Add to Map", toolStripMenuItemAddToMap_Click), menuItem("Delete", deleteToolStripMenuItem_Click)));
            hdfFileKryptonDataGridView = fileGrid(fileViewBindingSourceDataHDF, hdfFileKryptonDataGridView_CellDoubleClick,
                menu(menuItem("Open", openToolStripMenuItemHdfFile_Click), menuItem("Add Polygon Layer", addPolyToolStripMenuItem_Click), menuItem("Add Vector Layer", addVectorToolStripMenuItem_Click),
                    menuItem("Add Lagrangian Layer", addLagrangianToolStripMenuItem_Click), menuItem("Delete", deleteToolStripMenuItemHdfFile_Click)));
            timeSeriesFileKryptonDataGridView = fileGrid(fileViewBindingSourceDataTS, timeSeriesFileKryptonDataGridView_CellDoubleClick,
                menu(menuItem("Open File", openFileToolStripMenuItem_Click), menuItem("Load Time Series", loadTimeSeriesToolStripMenuItem_Click),
                    menuItem("Add Time Series to Graph", addTimeSeriesToGraphToolStripMenuItem_Click), menuItem("Delete", deleteToolStripMenuItemTimeSeriesFile_Click)));
            buttonSpecHeaderGroupSaveAll = button(kryptonHeaderGroupFiles, "Save All", Resources.Save, buttonSpecHeaderGroupSaveAll_Click);
            buttonSpecHeaderGroupEditFile = button(kryptonHeaderGroupFiles, "Edit File", Resources.Open, buttonSpecHeaderGroupDeleteFile_Click);
            buttonSpecHeaderGroupAddHDFPoly = button(kryptonHeaderGroupHDFFiles, "Add Polygon Layer", Resources.GridData, buttonSpecHeaderGroupAddHDFPoly_Click);
            buttonSpecHeaderGroupAddHDFVector = button(kryptonHeaderGroupHDFFiles, "Add Vector Layer", Resources.Location, buttonSpecHeaderGroupAddHDFVector_Click);
            buttonSpecHeaderGroupAddLagrangian = button(kryptonHeaderGroupHDFFiles, "Add Lagrangian Layer", Resources.Select_Area, buttonSpecHeaderGroupAddLagrangian_Click);
            buttonSpecHeaderGroupHDFDelete = button(kryptonHeaderGroupHDFFiles, "Delete", Resources.Delete, buttonSpecHeaderGroupHDFDelete_Click);
            buttonSpecHeaderGroupLoadTSToGraph = button(kryptonHeaderGroupTSFiles, "Load to Graph", Resources.New, buttonSpecHeaderGroupLoadTSToGraph_Click);
            buttonSpecHeaderGroupLoadTSToSmallGraph = button(kryptonHeaderGroupTSFiles, "Add to Graph", Resources.Add, buttonSpecHeaderGroupLoadTSToSmallGraph_Click);
            buttonSpecHeaderGroupLoadTSToDataFile = button(kryptonHeaderGroupTSFiles, "Open File", Resources.Open, buttonSpecHeaderGroupLoadTSToDataFile_Click);
            buttonSpecHeaderGroupExportExcel = button(kryptonHeaderGroupTSFiles, "Export to Excel", Resources.List, buttonSpecHeaderGroupExportExcel_Click);
            buttonSpecHeaderGroupTSDelete = button(kryptonHeaderGroupTSFiles, "Delete", Resources.Delete, buttonSpecHeaderGroupDelete_Click);
            SuspendLayout();

            kryptonHeaderGroup1.ValuesPrimary.Heading = "Solution Explorer";
            kryptonHeaderGroup1.ValuesSecondary.Heading = Resources.ExplorerWindow_CloseSolution_Description;
            kryptonHeaderGroup1.Panel.Controls.Add(treeView1);
            kryptonHeaderGroup1.Panel.Controls.Add(ucModelController1);
            kryptonHeaderGroup1.Panel.SizeChanged += (s, e) => ChangeSizeOfTreeViewPanel();
            kryptonHeaderGroupFiles.ValuesPrimary.Heading = "Data Files";
            kryptonHeaderGroupHDFFiles.ValuesPrimary.Heading = "HDF Files";
            kryptonHeaderGroupTSFiles.ValuesPrimary.Heading = "Time Series Files";
            kryptonHeaderGroupFiles.Panel.Controls.Add(fileViewKryptonDataGridView);
            kryptonHeaderGroupHDFFiles.Panel.Controls.Add(hdfFileKryptonDataGridView);
            kryptonHeaderGroupTSFiles.Panel.Controls.Add(timeSeriesFileKryptonDataGridView);
            kryptonSplitContainer1.Panel1.Controls.Add(kryptonHeaderGroup1);
            kryptonSplitContainer1.Panel2.Controls.Add(kryptonSplitContainer3);
            kryptonSplitContainer3.Panel1.Controls.Add(kryptonHeaderGroupFiles);
            kryptonSplitContainer3.Panel2.Controls.Add(kryptonSplitContainer4);
            kryptonSplitContainer4.Panel1.Controls.Add(kryptonHeaderGroupHDFFiles);
            kryptonSplitContainer4.Panel2.Controls.Add(kryptonHeaderGroupTSFiles);
            kryptonSplitContainer3.Panel1.SizeChanged += kryptonSplitContainer3_Panel1_SizeChanged;
            kryptonSplitContainer4.Panel1.SizeChanged += kryptonSplitContainer4_Panel1_SizeChanged;
            kryptonSplitContainer4.Panel2.SizeChanged += kryptonSplitContainer4_Panel2_SizeChanged;

            treeView1.ContextMenuStrip = contextMenuStripTreeView;
            treeView1.AfterSelect += treeView1_AfterSelect;
            treeView1.AfterSelect += treeView1_AfterSelect_1;
            treeView1.AfterLabelEdit += treeView1_AfterLabelEdit;
            treeView1.DoubleClick += treeView1_DoubleClick;
            treeView1.NodeMouseDoubleClick += treeView1_NodeMouseDoubleClick;
            treeView1.NodeMouseClick += (s, e) => { if (e.Button == MouseButtons.Right) treeView1.SelectedNode = e.Node; };
            contextMenuStripTreeView.Items.Add(menuItem("Rename Folder", (s, e) => { if (treeView1.SelectedNode is GeneralDataFolderTreeNode) { treeView1.LabelEdit = true; treeView1.SelectedNode.BeginEdit(); } }));
            contextMenuStripTreeView.Items.Add(menuItem("Delete Folder", (s, e) => deleteFolder()));
            ucModelController1.KillRequested += ucModelController1_KillRequested;
            ucModelController1.OutputRequested += ucModelController1_OutputRequested;
            ucModelController1.CollapsingChanged += ucModelController1_CollapsingChanged;
            backgroundWorker1.DoWork += backgroundWorker1_DoWork;
            backgroundWorker1.RunWorkerCompleted += backgroundWorker1_RunWorkerCompleted;
            fileViewBindingSourceData.CurrentChanged += fileViewBindingSourceData_CurrentChanged;
            fileViewBindingSourceDataHDF.CurrentChanged += fileViewBindingSourceDataHDF_CurrentChanged;
            fileViewBindingSourceDataTS.CurrentChanged += fileViewBindingSourceDataTS_CurrentChanged;

            ClientSize = new Size(320, 700);
            Controls.Add(kryptonSplitContainer1);
            Name = "ExplorerWindow";
            Text = TabText = "Solution Explorer";
            ResumeLayout(false);
        }

        #endregion

        private static ToolStripMenuItem menuItem(string text, EventHandler click)
        {
            var item = new ToolStripMenuItem(text);
            item.Click += click;
            return item;
        }

        private ContextMenuStrip menu(params ToolStripItem[] items)
        {
            var strip = new ContextMenuStrip(components);
            strip.Items.AddRange(items);
            return strip;
        }

        private static ButtonSpecHeaderGroup button(KryptonHeaderGroup group, string toolTip, Image image, EventHandler click)
        {
            var spec = new ButtonSpecHeaderGroup { ToolTipTitle = toolTip, Image = image, Enabled = ButtonEnabled.False };
            spec.Click += click;
            group.ButtonSpecs.Add(spec);
            return spec;
        }

        /// <summary>
        /// A read-only grid of FileView rows (name, last access, size) bound to the source.
        /// </summary>
        private static KryptonDataGridView fileGrid(BindingSource source, DataGridViewCellEventHandler doubleClick, ContextMenuStrip contextMenu)
        {
            var grid = new KryptonDataGridView { AutoGenerateColumns = false, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, ContextMenuStrip = contextMenu, DataSource = source };
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "FileName", HeaderText = "File", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "LastAcessTimeFormatted", HeaderText = "Last Access", Width = 120 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "FileSize", HeaderText = "Size", Width = 70 });
            grid.CellDoubleClick += doubleClick;
            return grid;
        }

        private KryptonTreeView treeView1;
        private ContextMenuStrip contextMenuStripTreeView;
        private BackgroundWorker backgroundWorker1;
        private UCModelController ucModelController1;
        private KryptonSplitContainer kryptonSplitContainer1;
        private KryptonSplitContainer kryptonSplitContainer3;
        private KryptonSplitContainer kryptonSplitContainer4;
        private KryptonHeaderGroup kryptonHeaderGroup1;
        private KryptonHeaderGroup kryptonHeaderGroupFiles;
        private KryptonHeaderGroup kryptonHeaderGroupHDFFiles;
        private KryptonHeaderGroup kryptonHeaderGroupTSFiles;
        private KryptonDataGridView fileViewKryptonDataGridView;
        private KryptonDataGridView hdfFileKryptonDataGridView;
        private KryptonDataGridView timeSeriesFileKryptonDataGridView;
        private BindingSource fileViewBindingSourceData;
        private BindingSource fileViewBindingSourceDataHDF;
        private BindingSource fileViewBindingSourceDataTS;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroupSaveAll;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroupEditFile;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroupAddHDFPoly;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroupAddHDFVector;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroupAddLagrangian;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroupHDFDelete;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroupLoadTSToGraph;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroupLoadTSToSmallGraph;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroupLoadTSToDataFile;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroupExportExcel;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroupTSDelete;
    }
}
