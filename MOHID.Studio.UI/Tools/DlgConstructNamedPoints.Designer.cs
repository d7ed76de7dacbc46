using ComponentFactory.Krypton.Toolkit;

namespace MOHID.Studio.UI.Tools
{
  partial class DlgConstructNamedPoints
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Designer code

    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgConstructNamedPoints));
      this.kryptonHeaderGroup2 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
      this.kryptonButtonRemoveAll = new ComponentFactory.Krypton.Toolkit.KryptonButton();
      this.kryptonButtonRemove = new ComponentFactory.Krypton.Toolkit.KryptonButton();
      this.gridDataPointKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
      this.xDataGridViewTextBoxColumn = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
      this.yDataGridViewTextBoxColumn = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
      this.zDataGridViewTextBoxColumn = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
      this.nameDataGridViewTextBoxColumn = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
      this.namedPointBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.kryptonHeaderGroup3 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
      this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
      this.kryptonButton2 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
      this.kryptonHeaderGroup1 = new PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup();
      this.kryptonLabel12 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
      this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
      this.kryptonNumericUpDown1 = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
      this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
      this.kryptonTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
      this.kryptonCheckButtonSelectOnMap = new ComponentFactory.Krypton.Toolkit.KryptonCheckButton();
      this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel1)).BeginInit();
      this.kryptonSplitContainerBasePanel.Panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel2)).BeginInit();
      this.kryptonSplitContainerBasePanel.Panel2.SuspendLayout();
      this.kryptonSplitContainerBasePanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonPanelToolDescription)).BeginInit();
      this.kryptonPanelToolDescription.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonPanelMain)).BeginInit();
      this.kryptonPanelMain.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
      this.kryptonHeaderGroup2.Panel.SuspendLayout();
      this.kryptonHeaderGroup2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridDataPointKryptonDataGridView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.namedPointBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
      this.kryptonHeaderGroup3.Panel.SuspendLayout();
      this.kryptonHeaderGroup3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
      this.kryptonHeaderGroup1.Panel.SuspendLayout();
      this.kryptonHeaderGroup1.SuspendLayout();
      this.SuspendLayout();
      // 
      // kryptonSplitContainerBasePanel.Panel1
      // 
      this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup1);
      this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup3);
      this.kryptonSplitContainerBasePanel.Panel1.Controls.Add(this.kryptonHeaderGroup2);
      resources.ApplyResources(this.kryptonSplitContainerBasePanel, "kryptonSplitContainerBasePanel");
      // 
      // kryptonPanelToolDescription
      // 
      resources.ApplyResources(this.kryptonPanelToolDescription, "kryptonPanelToolDescription");
      this.kryptonPanelToolDescription.StateNormal.Color1 = System.Drawing.Color.White;
      // 
      // kryptonPanelMain
      // 
      resources.ApplyResources(this.kryptonPanelMain, "kryptonPanelMain");
      this.kryptonPanelMain.StateNormal.Color1 = System.Drawing.Color.DarkGray;
      this.kryptonPanelMain.StateNormal.Color2 = System.Drawing.Color.LightGray;
      this.kryptonPanelMain.StateNormal.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.OfficeUniversal;
      // 
      // kryptonHeaderGroup2
      // 
      resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
      this.kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
      this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
      this.kryptonHeaderGroup2.InitialStateCollapsed = false;
      this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
      // 
      // kryptonHeaderGroup2.Panel
      // 
      resources.ApplyResources(this.kryptonHeaderGroup2.Panel, "kryptonHeaderGroup2.Panel");
      this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButtonRemoveAll);
      this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButtonRemove);
      this.kryptonHeaderGroup2.Panel.Controls.Add(this.gridDataPointKryptonDataGridView);
      this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
      this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
      // 
      // kryptonButtonRemoveAll
      // 
      resources.ApplyResources(this.kryptonButtonRemoveAll, "kryptonButtonRemoveAll");
      this.kryptonButtonRemoveAll.Name = "kryptonButtonRemoveAll";
      this.kryptonButtonRemoveAll.Values.Image = global::MOHID.Studio.UI.Properties.Resources.List;
      this.kryptonButtonRemoveAll.Values.Text = resources.GetString("kryptonButtonRemoveAll.Values.Text");
      this.kryptonButtonRemoveAll.Click += new System.EventHandler(this.kryptonButtonRemoveAll_Click);
      // 
      // kryptonButtonRemove
      // 
      resources.ApplyResources(this.kryptonButtonRemove, "kryptonButtonRemove");
      this.kryptonButtonRemove.Name = "kryptonButtonRemove";
      this.kryptonButtonRemove.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Delete;
      this.kryptonButtonRemove.Values.Text = resources.GetString("kryptonButtonRemove.Values.Text");
      this.kryptonButtonRemove.Click += new System.EventHandler(this.kryptonButtonRemove_Click);
      // 
      // gridDataPointKryptonDataGridView
      // 
      this.gridDataPointKryptonDataGridView.AllowUserToAddRows = false;
      this.gridDataPointKryptonDataGridView.AllowUserToDeleteRows = false;
      this.gridDataPointKryptonDataGridView.AllowUserToResizeRows = false;
      resources.ApplyResources(this.gridDataPointKryptonDataGridView, "gridDataPointKryptonDataGridView");
      this.gridDataPointKryptonDataGridView.AutoGenerateColumns = false;
      this.gridDataPointKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.xDataGridViewTextBoxColumn,
            this.yDataGridViewTextBoxColumn,
            this.zDataGridViewTextBoxColumn,
            this.nameDataGridViewTextBoxColumn});
      this.gridDataPointKryptonDataGridView.DataSource = this.namedPointBindingSource;
      this.gridDataPointKryptonDataGridView.MultiSelect = false;
      this.gridDataPointKryptonDataGridView.Name = "gridDataPointKryptonDataGridView";
      this.gridDataPointKryptonDataGridView.RowHeadersVisible = false;
      this.gridDataPointKryptonDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
      this.gridDataPointKryptonDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.gridDataPointKryptonDataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridDataPointKryptonDataGridView_CellEndEdit);
      // 
      // xDataGridViewTextBoxColumn
      // 
      this.xDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.xDataGridViewTextBoxColumn.DataPropertyName = "X";
      resources.ApplyResources(this.xDataGridViewTextBoxColumn, "xDataGridViewTextBoxColumn");
      this.xDataGridViewTextBoxColumn.Name = "xDataGridViewTextBoxColumn";
      // 
      // yDataGridViewTextBoxColumn
      // 
      this.yDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.yDataGridViewTextBoxColumn.DataPropertyName = "Y";
      resources.ApplyResources(this.yDataGridViewTextBoxColumn, "yDataGridViewTextBoxColumn");
      this.yDataGridViewTextBoxColumn.Name = "yDataGridViewTextBoxColumn";
      // 
      // zDataGridViewTextBoxColumn
      // 
      this.zDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.zDataGridViewTextBoxColumn.DataPropertyName = "Z";
      resources.ApplyResources(this.zDataGridViewTextBoxColumn, "zDataGridViewTextBoxColumn");
      this.zDataGridViewTextBoxColumn.Name = "zDataGridViewTextBoxColumn";
      // 
      // nameDataGridViewTextBoxColumn
      // 
      this.nameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
      resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
      this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
      // 
      // namedPointBindingSource
      // 
      this.namedPointBindingSource.DataSource = typeof(MOHID.Studio.Business.Views.NamedPoint);
      // 
      // kryptonHeaderGroup3
      // 
      resources.ApplyResources(this.kryptonHeaderGroup3, "kryptonHeaderGroup3");
      this.kryptonHeaderGroup3.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
      this.kryptonHeaderGroup3.HeaderVisibleSecondary = false;
      this.kryptonHeaderGroup3.InitialStateCollapsed = false;
      this.kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
      // 
      // kryptonHeaderGroup3.Panel
      // 
      this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabel3);
      this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButton2);
      resources.ApplyResources(this.kryptonHeaderGroup3.Panel, "kryptonHeaderGroup3.Panel");
      this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
      this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
      // 
      // kryptonLabel3
      // 
      resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
      this.kryptonLabel3.Name = "kryptonLabel3";
      this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
      // 
      // kryptonButton2
      // 
      resources.ApplyResources(this.kryptonButton2, "kryptonButton2");
      this.kryptonButton2.Name = "kryptonButton2";
      this.kryptonButton2.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Save;
      this.kryptonButton2.Values.Text = resources.GetString("kryptonButton2.Values.Text");
      this.kryptonButton2.Click += new System.EventHandler(this.kryptonButton2_Click);
      // 
      // kryptonHeaderGroup1
      // 
      resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
      this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
      this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
      this.kryptonHeaderGroup1.InitialStateCollapsed = false;
      this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
      // 
      // kryptonHeaderGroup1.Panel
      // 
      this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel12);
      this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel2);
      this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonNumericUpDown1);
      this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
      this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBox1);
      this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonCheckButtonSelectOnMap);
      resources.ApplyResources(this.kryptonHeaderGroup1.Panel, "kryptonHeaderGroup1.Panel");
      this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
      this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
      // 
      // kryptonLabel12
      // 
      resources.ApplyResources(this.kryptonLabel12, "kryptonLabel12");
      this.kryptonLabel12.Name = "kryptonLabel12";
      this.kryptonLabel12.Values.Text = resources.GetString("kryptonLabel12.Values.Text");
      // 
      // kryptonLabel2
      // 
      resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
      this.kryptonLabel2.Name = "kryptonLabel2";
      this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
      // 
      // kryptonNumericUpDown1
      // 
      resources.ApplyResources(this.kryptonNumericUpDown1, "kryptonNumericUpDown1");
      this.kryptonNumericUpDown1.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
      this.kryptonNumericUpDown1.Name = "kryptonNumericUpDown1";
      this.kryptonNumericUpDown1.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
      // 
      // kryptonLabel1
      // 
      resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
      this.kryptonLabel1.Name = "kryptonLabel1";
      this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
      // 
      // kryptonTextBox1
      // 
      resources.ApplyResources(this.kryptonTextBox1, "kryptonTextBox1");
      this.kryptonTextBox1.Name = "kryptonTextBox1";
      // 
      // kryptonCheckButtonSelectOnMap
      // 
      resources.ApplyResources(this.kryptonCheckButtonSelectOnMap, "kryptonCheckButtonSelectOnMap");
      this.kryptonCheckButtonSelectOnMap.Name = "kryptonCheckButtonSelectOnMap";
      this.kryptonCheckButtonSelectOnMap.Values.Image = global::MOHID.Studio.UI.Properties.Resources.Location;
      this.kryptonCheckButtonSelectOnMap.Values.Text = resources.GetString("kryptonCheckButtonSelectOnMap.Values.Text");
      this.kryptonCheckButtonSelectOnMap.Click += new System.EventHandler(this.kryptonCheckButtonSelectOnMap_Click);
      // 
      // saveFileDialog1
      // 
      this.saveFileDialog1.FileName = "NamedPoints";
      resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
      // 
      // DlgConstructNamedPoints
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      resources.ApplyResources(this, "$this");
      this.Name = "DlgConstructNamedPoints";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgEditGridData_FormClosing);
      this.Load += new System.EventHandler(this.DlgConstructNamedPoints_Load);
      ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel1)).EndInit();
      this.kryptonSplitContainerBasePanel.Panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel.Panel2)).EndInit();
      this.kryptonSplitContainerBasePanel.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBasePanel)).EndInit();
      this.kryptonSplitContainerBasePanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.kryptonPanelToolDescription)).EndInit();
      this.kryptonPanelToolDescription.ResumeLayout(false);
      this.kryptonPanelToolDescription.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonPanelMain)).EndInit();
      this.kryptonPanelMain.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
      this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
      this.kryptonHeaderGroup2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridDataPointKryptonDataGridView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.namedPointBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
      this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
      this.kryptonHeaderGroup3.Panel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
      this.kryptonHeaderGroup3.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
      this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
      this.kryptonHeaderGroup1.Panel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
      this.kryptonHeaderGroup1.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
    private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup2;
    private KryptonDataGridView gridDataPointKryptonDataGridView;
    private KryptonCheckButton kryptonCheckButtonSelectOnMap;
    private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonRemove;
    private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup3;
    private System.Windows.Forms.BindingSource namedPointBindingSource;
    private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonRemoveAll;
    private PT.FrameworkIntegration.UI.Controls.CollapsingHeaderGroup kryptonHeaderGroup1;
    private KryptonTextBox kryptonTextBox1;
    private KryptonLabel kryptonLabel1;
    private KryptonButton kryptonButton2;
    private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    private KryptonLabel kryptonLabel2;
    private KryptonNumericUpDown kryptonNumericUpDown1;
    private KryptonDataGridViewTextBoxColumn xDataGridViewTextBoxColumn;
    private KryptonDataGridViewTextBoxColumn yDataGridViewTextBoxColumn;
    private KryptonDataGridViewTextBoxColumn zDataGridViewTextBoxColumn;
    private KryptonDataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
    private KryptonLabel kryptonLabel12;
    private KryptonLabel kryptonLabel3;
  }
}
