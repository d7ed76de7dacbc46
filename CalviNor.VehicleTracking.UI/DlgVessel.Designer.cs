namespace CalviNor.VehicleTracking.UI
{
    partial class DlgVessel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.vesselKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vesselTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.yearDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.flagDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mMSIDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dateUpdatedDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vesselBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).BeginInit();
            this.kryptonSplitContainer1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).BeginInit();
            this.kryptonSplitContainer1.Panel2.SuspendLayout();
            this.kryptonSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vesselKryptonDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vesselBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonSplitContainer1
            // 
            this.kryptonSplitContainer1.Size = new System.Drawing.Size(879, 327);
            this.kryptonSplitContainer1.SplitterDistance = 752;
            // 
            // kryptonHeaderGroup1
            // 
            this.kryptonHeaderGroup1.HeaderVisiblePrimary = false;
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.vesselKryptonDataGridView);
            this.kryptonHeaderGroup1.Size = new System.Drawing.Size(752, 327);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = "List of all Vessels";
            this.kryptonHeaderGroup1.ValuesPrimary.Image = null;
            // 
            // kryptonHeaderGroup2.Panel
            // 
            this.kryptonHeaderGroup2.Panel.AutoScroll = true;
            // 
            // kryptonHeaderGroup2
            // 
            this.kryptonHeaderGroup2.Size = new System.Drawing.Size(122, 327);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = "Options";
            this.kryptonHeaderGroup2.ValuesPrimary.Image = null;
            // 
            // btnAdd
            // 
            this.btnAdd.Values.Image = global::CalviNor.VehicleTracking.UI.Properties.Resources.Add;
            this.btnAdd.Values.Text = "Add...";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Values.Image = global::CalviNor.VehicleTracking.UI.Properties.Resources.Edit;
            this.btnEdit.Values.Text = "Edit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Values.Image = global::CalviNor.VehicleTracking.UI.Properties.Resources.Delete3;
            this.btnRemove.Values.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(879, 327);
            // 
            // vesselKryptonDataGridView
            // 
            this.vesselKryptonDataGridView.AllowUserToAddRows = false;
            this.vesselKryptonDataGridView.AllowUserToDeleteRows = false;
            this.vesselKryptonDataGridView.AllowUserToResizeRows = false;
            this.vesselKryptonDataGridView.AutoGenerateColumns = false;
            this.vesselKryptonDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.vesselKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn,
            this.vesselTypeDataGridViewTextBoxColumn,
            this.yearDataGridViewTextBoxColumn,
            this.flagDataGridViewTextBoxColumn,
            this.mMSIDataGridViewTextBoxColumn,
            this.dateUpdatedDataGridViewTextBoxColumn});
            this.vesselKryptonDataGridView.DataSource = this.vesselBindingSource;
            this.vesselKryptonDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vesselKryptonDataGridView.Location = new System.Drawing.Point(0, 0);
            this.vesselKryptonDataGridView.MultiSelect = false;
            this.vesselKryptonDataGridView.Name = "vesselKryptonDataGridView";
            this.vesselKryptonDataGridView.ReadOnly = true;
            this.vesselKryptonDataGridView.RowHeadersVisible = false;
            this.vesselKryptonDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.vesselKryptonDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.vesselKryptonDataGridView.Size = new System.Drawing.Size(750, 325);
            this.vesselKryptonDataGridView.TabIndex = 0;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // vesselTypeDataGridViewTextBoxColumn
            // 
            this.vesselTypeDataGridViewTextBoxColumn.DataPropertyName = "VesselType";
            this.vesselTypeDataGridViewTextBoxColumn.HeaderText = "Type";
            this.vesselTypeDataGridViewTextBoxColumn.Name = "vesselTypeDataGridViewTextBoxColumn";
            this.vesselTypeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // yearDataGridViewTextBoxColumn
            // 
            this.yearDataGridViewTextBoxColumn.DataPropertyName = "Year";
            this.yearDataGridViewTextBoxColumn.HeaderText = "Year";
            this.yearDataGridViewTextBoxColumn.Name = "yearDataGridViewTextBoxColumn";
            this.yearDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // flagDataGridViewTextBoxColumn
            // 
            this.flagDataGridViewTextBoxColumn.DataPropertyName = "Flag";
            this.flagDataGridViewTextBoxColumn.HeaderText = "Flag";
            this.flagDataGridViewTextBoxColumn.Name = "flagDataGridViewTextBoxColumn";
            this.flagDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // mMSIDataGridViewTextBoxColumn
            // 
            this.mMSIDataGridViewTextBoxColumn.DataPropertyName = "MMSI";
            this.mMSIDataGridViewTextBoxColumn.HeaderText = "MMSI";
            this.mMSIDataGridViewTextBoxColumn.Name = "mMSIDataGridViewTextBoxColumn";
            this.mMSIDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // dateUpdatedDataGridViewTextBoxColumn
            // 
            this.dateUpdatedDataGridViewTextBoxColumn.DataPropertyName = "DateUpdated";
            dataGridViewCellStyle1.Format = "yyyy-MM-dd HH:mm:ss";
            this.dateUpdatedDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            this.dateUpdatedDataGridViewTextBoxColumn.HeaderText = "Updated";
            this.dateUpdatedDataGridViewTextBoxColumn.Name = "dateUpdatedDataGridViewTextBoxColumn";
            this.dateUpdatedDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // vesselBindingSource
            // 
            this.vesselBindingSource.DataSource = typeof(CalviNor.VehicleTracking.Domain.Vessel);
            // 
            // DlgVessel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(879, 397);
            this.HeaderText = "Vessels";
            this.Name = "DlgVessel";
            this.Text = "Vessels";
            this.Load += new System.EventHandler(this.DlgVessel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).EndInit();
            this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).EndInit();
            this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
            this.kryptonSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vesselKryptonDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vesselBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView vesselKryptonDataGridView;
        private System.Windows.Forms.BindingSource vesselBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn vesselTypeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn yearDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn flagDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mMSIDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dateUpdatedDataGridViewTextBoxColumn;
    }
}
