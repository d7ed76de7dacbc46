namespace MOHID.Studio.UI
{
    partial class DlgCreateOrOpenWorkSpace_v2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCreateOrOpenWorkSpace_v2));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonGroupEmptyWorkspace = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
            this.kryptonTextBoxWorkspaceName = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabelWSname = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonRadioButtonWorkspaceLoad = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonRadioButtonWorkSpaceNew = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonDataGridViewWorkSpacesInDataBase = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.workSpaceBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.nameDataGridViewTextBoxColumn = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.LastSavedTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupEmptyWorkspace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupEmptyWorkspace.Panel)).BeginInit();
            this.kryptonGroupEmptyWorkspace.Panel.SuspendLayout();
            this.kryptonGroupEmptyWorkspace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridViewWorkSpacesInDataBase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.workSpaceBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.kryptonHeaderGroup2);
            resources.ApplyResources(this.panel1, "panel1");
            // 
            // kryptonHeaderGroup2
            // 
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.HeaderSecondary;
            this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            // 
            // kryptonHeaderGroup2.Panel
            // 
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonGroupEmptyWorkspace);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonRadioButtonWorkspaceLoad);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonRadioButtonWorkSpaceNew);
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonDataGridViewWorkSpacesInDataBase);
            resources.ApplyResources(this.kryptonHeaderGroup2.Panel, "kryptonHeaderGroup2.Panel");
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // kryptonGroupEmptyWorkspace
            // 
            resources.ApplyResources(this.kryptonGroupEmptyWorkspace, "kryptonGroupEmptyWorkspace");
            this.kryptonGroupEmptyWorkspace.Name = "kryptonGroupEmptyWorkspace";
            // 
            // kryptonGroupEmptyWorkspace.Panel
            // 
            this.kryptonGroupEmptyWorkspace.Panel.Controls.Add(this.kryptonTextBoxWorkspaceName);
            this.kryptonGroupEmptyWorkspace.Panel.Controls.Add(this.kryptonLabelWSname);
            // 
            // kryptonTextBoxWorkspaceName
            // 
            resources.ApplyResources(this.kryptonTextBoxWorkspaceName, "kryptonTextBoxWorkspaceName");
            this.kryptonTextBoxWorkspaceName.Name = "kryptonTextBoxWorkspaceName";
            // 
            // kryptonLabelWSname
            // 
            resources.ApplyResources(this.kryptonLabelWSname, "kryptonLabelWSname");
            this.kryptonLabelWSname.Name = "kryptonLabelWSname";
            this.kryptonLabelWSname.Values.Text = resources.GetString("kryptonLabelWSname.Values.Text");
            // 
            // kryptonRadioButtonWorkspaceLoad
            // 
            resources.ApplyResources(this.kryptonRadioButtonWorkspaceLoad, "kryptonRadioButtonWorkspaceLoad");
            this.kryptonRadioButtonWorkspaceLoad.Name = "kryptonRadioButtonWorkspaceLoad";
            this.kryptonRadioButtonWorkspaceLoad.Values.Text = resources.GetString("kryptonRadioButtonWorkspaceLoad.Values.Text");
            this.kryptonRadioButtonWorkspaceLoad.CheckedChanged += new System.EventHandler(this.kryptonRadioButtonWorkspaceLoad_CheckedChanged);
            // 
            // kryptonRadioButtonWorkSpaceNew
            // 
            resources.ApplyResources(this.kryptonRadioButtonWorkSpaceNew, "kryptonRadioButtonWorkSpaceNew");
            this.kryptonRadioButtonWorkSpaceNew.Name = "kryptonRadioButtonWorkSpaceNew";
            this.kryptonRadioButtonWorkSpaceNew.Values.Text = resources.GetString("kryptonRadioButtonWorkSpaceNew.Values.Text");
            this.kryptonRadioButtonWorkSpaceNew.CheckedChanged += new System.EventHandler(this.kryptonRadioButtonWorkSpaceNew_CheckedChanged);
            // 
            // kryptonDataGridViewWorkSpacesInDataBase
            // 
            this.kryptonDataGridViewWorkSpacesInDataBase.AllowUserToAddRows = false;
            this.kryptonDataGridViewWorkSpacesInDataBase.AllowUserToDeleteRows = false;
            this.kryptonDataGridViewWorkSpacesInDataBase.AllowUserToResizeRows = false;
            this.kryptonDataGridViewWorkSpacesInDataBase.AutoGenerateColumns = false;
            this.kryptonDataGridViewWorkSpacesInDataBase.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.kryptonDataGridViewWorkSpacesInDataBase.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn,
            this.LastSavedTime});
            this.kryptonDataGridViewWorkSpacesInDataBase.DataSource = this.workSpaceBindingSource;
            resources.ApplyResources(this.kryptonDataGridViewWorkSpacesInDataBase, "kryptonDataGridViewWorkSpacesInDataBase");
            this.kryptonDataGridViewWorkSpacesInDataBase.MultiSelect = false;
            this.kryptonDataGridViewWorkSpacesInDataBase.Name = "kryptonDataGridViewWorkSpacesInDataBase";
            this.kryptonDataGridViewWorkSpacesInDataBase.ReadOnly = true;
            this.kryptonDataGridViewWorkSpacesInDataBase.RowHeadersVisible = false;
            this.kryptonDataGridViewWorkSpacesInDataBase.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.kryptonDataGridViewWorkSpacesInDataBase.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.kryptonDataGridViewWorkSpacesInDataBase.DoubleClick += new System.EventHandler(this.kryptonDataGridView1_DoubleClick);
            // 
            // workSpaceBindingSource
            // 
            this.workSpaceBindingSource.DataSource = typeof(MOHID.Studio.Domain.WorkSpace);
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // LastSavedTime
            // 
            this.LastSavedTime.DataPropertyName = "LastSavedTime";
            dataGridViewCellStyle1.Format = "G";
            dataGridViewCellStyle1.NullValue = null;
            this.LastSavedTime.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.LastSavedTime, "LastSavedTime");
            this.LastSavedTime.Name = "LastSavedTime";
            this.LastSavedTime.ReadOnly = true;
            // 
            // DlgCreateOrOpenWorkSpace_v2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.KeyPreview = true;
            this.Name = "DlgCreateOrOpenWorkSpace_v2";
            this.Load += new System.EventHandler(this.DlgCreateOrOpenWorkSpace_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup2.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupEmptyWorkspace.Panel)).EndInit();
            this.kryptonGroupEmptyWorkspace.Panel.ResumeLayout(false);
            this.kryptonGroupEmptyWorkspace.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupEmptyWorkspace)).EndInit();
            this.kryptonGroupEmptyWorkspace.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridViewWorkSpacesInDataBase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.workSpaceBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        private System.Windows.Forms.BindingSource workSpaceBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton kryptonRadioButtonWorkSpaceNew;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton kryptonRadioButtonWorkspaceLoad;
        private ComponentFactory.Krypton.Toolkit.KryptonGroup kryptonGroupEmptyWorkspace;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelWSname;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxWorkspaceName;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView kryptonDataGridViewWorkSpacesInDataBase;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn LastSavedTime;
    }
}
