namespace CalviNor.CoastalRisk.UI
{
    partial class DlgGeoLocationRiskDetails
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            this.kryptonDataGridView1 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.geoLocationRiskBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.DateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.riskValueDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GeoLocationRiskValueModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RiskValueCollisionShipToShipNonModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RiskValuePortCollisionNonModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RiskValueGroundingNonModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RiskValueDriftGroundingNonModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RiskValueFounderingNonModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RiskValueGroundingDuringNavigationNonModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RiskValueCollisionShipToShipModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RiskValuePortCollisionModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RiskValueGroundingModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RiskValueDriftGroundingModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RiskValueFounderingModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RiskValueGroundingDuringNavigationModelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.geoLocationRiskBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.kryptonDataGridView1);
            this.panel1.Size = new System.Drawing.Size(800, 405);
            // 
            // kryptonDataGridView1
            // 
            this.kryptonDataGridView1.AllowUserToAddRows = false;
            this.kryptonDataGridView1.AllowUserToDeleteRows = false;
            this.kryptonDataGridView1.AllowUserToResizeRows = false;
            this.kryptonDataGridView1.AutoGenerateColumns = false;
            this.kryptonDataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.kryptonDataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DateTime,
            this.riskValueDataGridViewTextBoxColumn,
            this.GeoLocationRiskValueModelled,
            this.RiskValueCollisionShipToShipNonModelled,
            this.RiskValuePortCollisionNonModelled,
            this.RiskValueGroundingNonModelled,
            this.RiskValueDriftGroundingNonModelled,
            this.RiskValueFounderingNonModelled,
            this.RiskValueGroundingDuringNavigationNonModelled,
            this.RiskValueCollisionShipToShipModelled,
            this.RiskValuePortCollisionModelled,
            this.RiskValueGroundingModelled,
            this.RiskValueDriftGroundingModelled,
            this.RiskValueFounderingModelled,
            this.RiskValueGroundingDuringNavigationModelled});
            this.kryptonDataGridView1.DataSource = this.geoLocationRiskBindingSource;
            this.kryptonDataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonDataGridView1.Location = new System.Drawing.Point(0, 0);
            this.kryptonDataGridView1.MultiSelect = false;
            this.kryptonDataGridView1.Name = "kryptonDataGridView1";
            this.kryptonDataGridView1.ReadOnly = true;
            this.kryptonDataGridView1.RowHeadersVisible = false;
            this.kryptonDataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.kryptonDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.kryptonDataGridView1.Size = new System.Drawing.Size(800, 405);
            this.kryptonDataGridView1.TabIndex = 0;
            // 
            // geoLocationRiskBindingSource
            // 
            this.geoLocationRiskBindingSource.DataSource = typeof(CalviNor.CoastalRisk.Domain.GeoLocationRisk);
            // 
            // DateTime
            // 
            this.DateTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DateTime.DataPropertyName = "DateTime";
            dataGridViewCellStyle1.Format = "yyyy-MM-dd HH:mm";
            dataGridViewCellStyle1.NullValue = null;
            this.DateTime.DefaultCellStyle = dataGridViewCellStyle1;
            this.DateTime.HeaderText = "Date Time";
            this.DateTime.Name = "DateTime";
            this.DateTime.ReadOnly = true;
            // 
            // riskValueDataGridViewTextBoxColumn
            // 
            this.riskValueDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.riskValueDataGridViewTextBoxColumn.DataPropertyName = "GeoLocationRiskValueNonModelled";
            dataGridViewCellStyle2.Format = "N2";
            dataGridViewCellStyle2.NullValue = null;
            this.riskValueDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
            this.riskValueDataGridViewTextBoxColumn.HeaderText = "Risk [NM]";
            this.riskValueDataGridViewTextBoxColumn.Name = "riskValueDataGridViewTextBoxColumn";
            this.riskValueDataGridViewTextBoxColumn.ReadOnly = true;
            this.riskValueDataGridViewTextBoxColumn.ToolTipText = "Risk Integrated Value (Non Modelled)";
            this.riskValueDataGridViewTextBoxColumn.Width = 75;
            // 
            // GeoLocationRiskValueModelled
            // 
            this.GeoLocationRiskValueModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GeoLocationRiskValueModelled.DataPropertyName = "GeoLocationRiskValueModelled";
            dataGridViewCellStyle3.Format = "N2";
            this.GeoLocationRiskValueModelled.DefaultCellStyle = dataGridViewCellStyle3;
            this.GeoLocationRiskValueModelled.HeaderText = "Risk [M]";
            this.GeoLocationRiskValueModelled.Name = "GeoLocationRiskValueModelled";
            this.GeoLocationRiskValueModelled.ReadOnly = true;
            this.GeoLocationRiskValueModelled.ToolTipText = "Risk Integrated Value (Modelled)";
            this.GeoLocationRiskValueModelled.Width = 75;
            // 
            // RiskValueCollisionShipToShipNonModelled
            // 
            this.RiskValueCollisionShipToShipNonModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.RiskValueCollisionShipToShipNonModelled.DataPropertyName = "RiskValueCollisionShipToShipNonModelled";
            dataGridViewCellStyle4.Format = "N2";
            this.RiskValueCollisionShipToShipNonModelled.DefaultCellStyle = dataGridViewCellStyle4;
            this.RiskValueCollisionShipToShipNonModelled.HeaderText = "RCSS [NM]";
            this.RiskValueCollisionShipToShipNonModelled.Name = "RiskValueCollisionShipToShipNonModelled";
            this.RiskValueCollisionShipToShipNonModelled.ReadOnly = true;
            this.RiskValueCollisionShipToShipNonModelled.ToolTipText = "Risk value for Collision Ship To Ship (Non Modelled)";
            this.RiskValueCollisionShipToShipNonModelled.Width = 75;
            // 
            // RiskValuePortCollisionNonModelled
            // 
            this.RiskValuePortCollisionNonModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.RiskValuePortCollisionNonModelled.DataPropertyName = "RiskValuePortCollisionNonModelled";
            dataGridViewCellStyle5.Format = "N2";
            this.RiskValuePortCollisionNonModelled.DefaultCellStyle = dataGridViewCellStyle5;
            this.RiskValuePortCollisionNonModelled.HeaderText = "RPC [NM]";
            this.RiskValuePortCollisionNonModelled.Name = "RiskValuePortCollisionNonModelled";
            this.RiskValuePortCollisionNonModelled.ReadOnly = true;
            this.RiskValuePortCollisionNonModelled.ToolTipText = "Risk value for Port Collision (Non Modelled)";
            this.RiskValuePortCollisionNonModelled.Width = 75;
            // 
            // RiskValueGroundingNonModelled
            // 
            this.RiskValueGroundingNonModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.RiskValueGroundingNonModelled.DataPropertyName = "RiskValueGroundingNonModelled";
            dataGridViewCellStyle6.Format = "N2";
            this.RiskValueGroundingNonModelled.DefaultCellStyle = dataGridViewCellStyle6;
            this.RiskValueGroundingNonModelled.HeaderText = "RG [NM]";
            this.RiskValueGroundingNonModelled.Name = "RiskValueGroundingNonModelled";
            this.RiskValueGroundingNonModelled.ReadOnly = true;
            this.RiskValueGroundingNonModelled.ToolTipText = "Risk value for Grounding (Non Modelled)";
            this.RiskValueGroundingNonModelled.Width = 75;
            // 
            // RiskValueDriftGroundingNonModelled
            // 
            this.RiskValueDriftGroundingNonModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.RiskValueDriftGroundingNonModelled.DataPropertyName = "RiskValueDriftGroundingNonModelled";
            dataGridViewCellStyle7.Format = "N2";
            this.RiskValueDriftGroundingNonModelled.DefaultCellStyle = dataGridViewCellStyle7;
            this.RiskValueDriftGroundingNonModelled.HeaderText = "RDG [NM]";
            this.RiskValueDriftGroundingNonModelled.Name = "RiskValueDriftGroundingNonModelled";
            this.RiskValueDriftGroundingNonModelled.ReadOnly = true;
            this.RiskValueDriftGroundingNonModelled.ToolTipText = "Risk value for Drift Grounding (Non Modelled)";
            this.RiskValueDriftGroundingNonModelled.Width = 75;
            // 
            // RiskValueFounderingNonModelled
            // 
            this.RiskValueFounderingNonModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.RiskValueFounderingNonModelled.DataPropertyName = "RiskValueFounderingNonModelled";
            dataGridViewCellStyle8.Format = "N2";
            this.RiskValueFounderingNonModelled.DefaultCellStyle = dataGridViewCellStyle8;
            this.RiskValueFounderingNonModelled.HeaderText = "RF [NM]";
            this.RiskValueFounderingNonModelled.Name = "RiskValueFounderingNonModelled";
            this.RiskValueFounderingNonModelled.ReadOnly = true;
            this.RiskValueFounderingNonModelled.ToolTipText = "Risk value for Foundering (Non Modelled)";
            this.RiskValueFounderingNonModelled.Width = 75;
            // 
            // RiskValueGroundingDuringNavigationNonModelled
            // 
            this.RiskValueGroundingDuringNavigationNonModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.RiskValueGroundingDuringNavigationNonModelled.DataPropertyName = "RiskValueGroundingDuringNavigationNonModelled";
            dataGridViewCellStyle9.Format = "N2";
            this.RiskValueGroundingDuringNavigationNonModelled.DefaultCellStyle = dataGridViewCellStyle9;
            this.RiskValueGroundingDuringNavigationNonModelled.HeaderText = "RGDN [NM]";
            this.RiskValueGroundingDuringNavigationNonModelled.Name = "RiskValueGroundingDuringNavigationNonModelled";
            this.RiskValueGroundingDuringNavigationNonModelled.ReadOnly = true;
            this.RiskValueGroundingDuringNavigationNonModelled.ToolTipText = "Risk value for Grounding During Navigation (Non Modelled)";
            this.RiskValueGroundingDuringNavigationNonModelled.Width = 75;
            // 
            // RiskValueCollisionShipToShipModelled
            // 
            this.RiskValueCollisionShipToShipModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.RiskValueCollisionShipToShipModelled.DataPropertyName = "RiskValueCollisionShipToShipModelled";
            dataGridViewCellStyle10.Format = "N2";
            this.RiskValueCollisionShipToShipModelled.DefaultCellStyle = dataGridViewCellStyle10;
            this.RiskValueCollisionShipToShipModelled.HeaderText = "RCSS [M]";
            this.RiskValueCollisionShipToShipModelled.Name = "RiskValueCollisionShipToShipModelled";
            this.RiskValueCollisionShipToShipModelled.ReadOnly = true;
            this.RiskValueCollisionShipToShipModelled.ToolTipText = "Risk value for Collision Ship To Ship (Modelled)";
            this.RiskValueCollisionShipToShipModelled.Width = 75;
            // 
            // RiskValuePortCollisionModelled
            // 
            this.RiskValuePortCollisionModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.RiskValuePortCollisionModelled.DataPropertyName = "RiskValuePortCollisionModelled";
            dataGridViewCellStyle11.Format = "N2";
            this.RiskValuePortCollisionModelled.DefaultCellStyle = dataGridViewCellStyle11;
            this.RiskValuePortCollisionModelled.HeaderText = "RPC [M]";
            this.RiskValuePortCollisionModelled.Name = "RiskValuePortCollisionModelled";
            this.RiskValuePortCollisionModelled.ReadOnly = true;
            this.RiskValuePortCollisionModelled.ToolTipText = "Risk value for Port Collision (Modelled)";
            this.RiskValuePortCollisionModelled.Width = 75;
            // 
            // RiskValueGroundingModelled
            // 
            this.RiskValueGroundingModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.RiskValueGroundingModelled.DataPropertyName = "RiskValueGroundingModelled";
            dataGridViewCellStyle12.Format = "N2";
            this.RiskValueGroundingModelled.DefaultCellStyle = dataGridViewCellStyle12;
            this.RiskValueGroundingModelled.HeaderText = "RG [M]";
            this.RiskValueGroundingModelled.Name = "RiskValueGroundingModelled";
            this.RiskValueGroundingModelled.ReadOnly = true;
            this.RiskValueGroundingModelled.ToolTipText = "Risk value for Grounding (Modelled)";
            this.RiskValueGroundingModelled.Width = 75;
            // 
            // RiskValueDriftGroundingModelled
            // 
            this.RiskValueDriftGroundingModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.RiskValueDriftGroundingModelled.DataPropertyName = "RiskValueDriftGroundingModelled";
            dataGridViewCellStyle13.Format = "N2";
            this.RiskValueDriftGroundingModelled.DefaultCellStyle = dataGridViewCellStyle13;
            this.RiskValueDriftGroundingModelled.HeaderText = "RDG [M]";
            this.RiskValueDriftGroundingModelled.Name = "RiskValueDriftGroundingModelled";
            this.RiskValueDriftGroundingModelled.ReadOnly = true;
            this.RiskValueDriftGroundingModelled.ToolTipText = "Risk value for Drift Grounding (Modelled)";
            this.RiskValueDriftGroundingModelled.Width = 75;
            // 
            // RiskValueFounderingModelled
            // 
            this.RiskValueFounderingModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.RiskValueFounderingModelled.DataPropertyName = "RiskValueFounderingModelled";
            dataGridViewCellStyle14.Format = "N2";
            this.RiskValueFounderingModelled.DefaultCellStyle = dataGridViewCellStyle14;
            this.RiskValueFounderingModelled.HeaderText = "RF [M]";
            this.RiskValueFounderingModelled.Name = "RiskValueFounderingModelled";
            this.RiskValueFounderingModelled.ReadOnly = true;
            this.RiskValueFounderingModelled.ToolTipText = "Risk value for Foundering (Modelled)";
            this.RiskValueFounderingModelled.Width = 75;
            // 
            // RiskValueGroundingDuringNavigationModelled
            // 
            this.RiskValueGroundingDuringNavigationModelled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.RiskValueGroundingDuringNavigationModelled.DataPropertyName = "RiskValueGroundingDuringNavigationModelled";
            dataGridViewCellStyle15.Format = "N2";
            this.RiskValueGroundingDuringNavigationModelled.DefaultCellStyle = dataGridViewCellStyle15;
            this.RiskValueGroundingDuringNavigationModelled.HeaderText = "RGDN [M]";
            this.RiskValueGroundingDuringNavigationModelled.Name = "RiskValueGroundingDuringNavigationModelled";
            this.RiskValueGroundingDuringNavigationModelled.ReadOnly = true;
            this.RiskValueGroundingDuringNavigationModelled.ToolTipText = "Risk value for Grounding During Navigation (Modelled)";
            this.RiskValueGroundingDuringNavigationModelled.Width = 75;
            // 
            // DlgGeoLocationRiskDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(800, 475);
            this.HeaderText = "* Generated by code *";
            this.Name = "DlgGeoLocationRiskDetails";
            this.Text = "Geo Location Risk";
            this.Load += new System.EventHandler(this.DlgGeoLocationRiskDetails_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.geoLocationRiskBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView kryptonDataGridView1;
        private System.Windows.Forms.BindingSource geoLocationRiskBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn DateTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn riskValueDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GeoLocationRiskValueModelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn RiskValueCollisionShipToShipNonModelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn RiskValuePortCollisionNonModelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn RiskValueGroundingNonModelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn RiskValueDriftGroundingNonModelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn RiskValueFounderingNonModelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn RiskValueGroundingDuringNavigationNonModelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn RiskValueCollisionShipToShipModelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn RiskValuePortCollisionModelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn RiskValueGroundingModelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn RiskValueDriftGroundingModelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn RiskValueFounderingModelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn RiskValueGroundingDuringNavigationModelled;
    }
}
