namespace CalviNor.CoastalRisk.UI
{
	partial class DlgVesselRiskView
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposing of used resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Forms Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dateTimeCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle riskCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle collisionShipToShipCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle portCollisionCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle groundingCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle driftGroundingCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle founderingCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle groundingDuringNavigationCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle latitudeCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle longitudeCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
			this.kryptonDataGridView1 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
			this.vesselRiskViewBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.dateTimeOfRiskDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.mMSIDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.vesselNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.RiskValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.RiskValueCollisionShipToShip = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.RiskValuePortCollision = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.RiskValueGrounding = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.RiskValueDriftGrounding = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.RiskValueFoundering = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.RiskValueGroundingDuringNavigation = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.latitudeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.longitudeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.vehiclePositionStatusTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
			this.kryptonHeaderGroup1.Panel.SuspendLayout();
			this.kryptonHeaderGroup1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vesselRiskViewBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.kryptonHeaderGroup1);
			this.panel1.Size = new System.Drawing.Size(885, 343);
			// 
			// kryptonHeaderGroup1
			// 
			this.kryptonHeaderGroup1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
			this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
			this.kryptonHeaderGroup1.Location = new System.Drawing.Point(0, 0);
			this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
			// 
			// kryptonHeaderGroup1.Panel
			// 
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonDataGridView1);
			this.kryptonHeaderGroup1.Size = new System.Drawing.Size(885, 343);
			this.kryptonHeaderGroup1.TabIndex = 0;
			this.kryptonHeaderGroup1.ValuesPrimary.Heading = "List";
			this.kryptonHeaderGroup1.ValuesPrimary.Image = null;
			// 
			// kryptonDataGridView1
			// 
			this.kryptonDataGridView1.AllowUserToAddRows = false;
			this.kryptonDataGridView1.AllowUserToDeleteRows = false;
			this.kryptonDataGridView1.AutoGenerateColumns = false;
			this.kryptonDataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.dateTimeOfRiskDataGridViewTextBoxColumn,
			this.mMSIDataGridViewTextBoxColumn,
			this.vesselNameDataGridViewTextBoxColumn,
			this.RiskValue,
			this.RiskValueCollisionShipToShip,
			this.RiskValuePortCollision,
			this.RiskValueGrounding,
			this.RiskValueDriftGrounding,
			this.RiskValueFoundering,
			this.RiskValueGroundingDuringNavigation,
			this.latitudeDataGridViewTextBoxColumn,
			this.longitudeDataGridViewTextBoxColumn,
			this.vehiclePositionStatusTypeDataGridViewTextBoxColumn});
			this.kryptonDataGridView1.DataSource = this.vesselRiskViewBindingSource;
			this.kryptonDataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.kryptonDataGridView1.Location = new System.Drawing.Point(0, 0);
			this.kryptonDataGridView1.Name = "kryptonDataGridView1";
			this.kryptonDataGridView1.ReadOnly = true;
			this.kryptonDataGridView1.RowHeadersVisible = false;
			this.kryptonDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.kryptonDataGridView1.Size = new System.Drawing.Size(883, 320);
			this.kryptonDataGridView1.TabIndex = 0;
			// 
			// vesselRiskViewBindingSource
			// 
			this.vesselRiskViewBindingSource.DataSource = typeof(CalviNor.CoastalRisk.Business.VesselRiskView);
			// 
			// dateTimeOfRiskDataGridViewTextBoxColumn
			// 
			this.dateTimeOfRiskDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.dateTimeOfRiskDataGridViewTextBoxColumn.DataPropertyName = "DateTimeOfRisk";
			dateTimeCellStyle.Format = "yyyy-MM-dd HH:mm:ss";
			this.dateTimeOfRiskDataGridViewTextBoxColumn.DefaultCellStyle = dateTimeCellStyle;
			this.dateTimeOfRiskDataGridViewTextBoxColumn.HeaderText = "Date Time";
			this.dateTimeOfRiskDataGridViewTextBoxColumn.Name = "dateTimeOfRiskDataGridViewTextBoxColumn";
			this.dateTimeOfRiskDataGridViewTextBoxColumn.ReadOnly = true;
			this.dateTimeOfRiskDataGridViewTextBoxColumn.Width = 120;
			// 
			// mMSIDataGridViewTextBoxColumn
			// 
			this.mMSIDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.mMSIDataGridViewTextBoxColumn.DataPropertyName = "MMSI";
			this.mMSIDataGridViewTextBoxColumn.HeaderText = "MMSI";
			this.mMSIDataGridViewTextBoxColumn.Name = "mMSIDataGridViewTextBoxColumn";
			this.mMSIDataGridViewTextBoxColumn.ReadOnly = true;
			this.mMSIDataGridViewTextBoxColumn.Width = 70;
			// 
			// vesselNameDataGridViewTextBoxColumn
			// 
			this.vesselNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.vesselNameDataGridViewTextBoxColumn.DataPropertyName = "VesselName";
			this.vesselNameDataGridViewTextBoxColumn.HeaderText = "Name";
			this.vesselNameDataGridViewTextBoxColumn.Name = "vesselNameDataGridViewTextBoxColumn";
			this.vesselNameDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// RiskValue
			// 
			this.RiskValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.RiskValue.DataPropertyName = "RiskValue";
			riskCellStyle.Format = "N2";
			this.RiskValue.DefaultCellStyle = riskCellStyle;
			this.RiskValue.HeaderText = "Risk";
			this.RiskValue.Name = "RiskValue";
			this.RiskValue.ReadOnly = true;
			this.RiskValue.ToolTipText = "Integrated Risk";
			this.RiskValue.Width = 60;
			// 
			// RiskValueCollisionShipToShip
			// 
			this.RiskValueCollisionShipToShip.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.RiskValueCollisionShipToShip.DataPropertyName = "RiskValueCollisionShipToShip";
			collisionShipToShipCellStyle.Format = "N2";
			this.RiskValueCollisionShipToShip.DefaultCellStyle = collisionShipToShipCellStyle;
			this.RiskValueCollisionShipToShip.HeaderText = "RCSS";
			this.RiskValueCollisionShipToShip.Name = "RiskValueCollisionShipToShip";
			this.RiskValueCollisionShipToShip.ReadOnly = true;
			this.RiskValueCollisionShipToShip.ToolTipText = "Risk Value Collision Ship To Ship";
			this.RiskValueCollisionShipToShip.Width = 60;
			// 
			// RiskValuePortCollision
			// 
			this.RiskValuePortCollision.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.RiskValuePortCollision.DataPropertyName = "RiskValuePortCollision";
			portCollisionCellStyle.Format = "N2";
			this.RiskValuePortCollision.DefaultCellStyle = portCollisionCellStyle;
			this.RiskValuePortCollision.HeaderText = "RPC";
			this.RiskValuePortCollision.Name = "RiskValuePortCollision";
			this.RiskValuePortCollision.ReadOnly = true;
			this.RiskValuePortCollision.ToolTipText = "Risk Port Collision";
			this.RiskValuePortCollision.Width = 60;
			// 
			// RiskValueGrounding
			// 
			this.RiskValueGrounding.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.RiskValueGrounding.DataPropertyName = "RiskValueGrounding";
			groundingCellStyle.Format = "N2";
			this.RiskValueGrounding.DefaultCellStyle = groundingCellStyle;
			this.RiskValueGrounding.HeaderText = "RG";
			this.RiskValueGrounding.Name = "RiskValueGrounding";
			this.RiskValueGrounding.ReadOnly = true;
			this.RiskValueGrounding.ToolTipText = "Risk Grounding";
			this.RiskValueGrounding.Width = 60;
			// 
			// RiskValueDriftGrounding
			// 
			this.RiskValueDriftGrounding.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.RiskValueDriftGrounding.DataPropertyName = "RiskValueDriftGrounding";
			driftGroundingCellStyle.Format = "N2";
			this.RiskValueDriftGrounding.DefaultCellStyle = driftGroundingCellStyle;
			this.RiskValueDriftGrounding.HeaderText = "RDG";
			this.RiskValueDriftGrounding.Name = "RiskValueDriftGrounding";
			this.RiskValueDriftGrounding.ReadOnly = true;
			this.RiskValueDriftGrounding.ToolTipText = "Risk Drift Grounding";
			this.RiskValueDriftGrounding.Width = 60;
			// 
			// RiskValueFoundering
			// 
			this.RiskValueFoundering.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.RiskValueFoundering.DataPropertyName = "RiskValueFoundering";
			founderingCellStyle.Format = "N2";
			this.RiskValueFoundering.DefaultCellStyle = founderingCellStyle;
			this.RiskValueFoundering.HeaderText = "RF";
			this.RiskValueFoundering.Name = "RiskValueFoundering";
			this.RiskValueFoundering.ReadOnly = true;
			this.RiskValueFoundering.ToolTipText = "Risk Foundering";
			this.RiskValueFoundering.Width = 60;
			// 
			// RiskValueGroundingDuringNavigation
			// 
			this.RiskValueGroundingDuringNavigation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.RiskValueGroundingDuringNavigation.DataPropertyName = "RiskValueGroundingDuringNavigation";
			groundingDuringNavigationCellStyle.Format = "N2";
			this.RiskValueGroundingDuringNavigation.DefaultCellStyle = groundingDuringNavigationCellStyle;
			this.RiskValueGroundingDuringNavigation.HeaderText = "RDGN";
			this.RiskValueGroundingDuringNavigation.Name = "RiskValueGroundingDuringNavigation";
			this.RiskValueGroundingDuringNavigation.ReadOnly = true;
			this.RiskValueGroundingDuringNavigation.ToolTipText = "Risk Grounding During Navigation";
			this.RiskValueGroundingDuringNavigation.Width = 60;
			// 
			// latitudeDataGridViewTextBoxColumn
			// 
			this.latitudeDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.latitudeDataGridViewTextBoxColumn.DataPropertyName = "Latitude";
			latitudeCellStyle.Format = "N5";
			latitudeCellStyle.NullValue = null;
			this.latitudeDataGridViewTextBoxColumn.DefaultCellStyle = latitudeCellStyle;
			this.latitudeDataGridViewTextBoxColumn.HeaderText = "Latitude";
			this.latitudeDataGridViewTextBoxColumn.Name = "latitudeDataGridViewTextBoxColumn";
			this.latitudeDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// longitudeDataGridViewTextBoxColumn
			// 
			this.longitudeDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.longitudeDataGridViewTextBoxColumn.DataPropertyName = "Longitude";
			longitudeCellStyle.Format = "N5";
			longitudeCellStyle.NullValue = null;
			this.longitudeDataGridViewTextBoxColumn.DefaultCellStyle = longitudeCellStyle;
			this.longitudeDataGridViewTextBoxColumn.HeaderText = "Longitude";
			this.longitudeDataGridViewTextBoxColumn.Name = "longitudeDataGridViewTextBoxColumn";
			this.longitudeDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// vehiclePositionStatusTypeDataGridViewTextBoxColumn
			// 
			this.vehiclePositionStatusTypeDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.vehiclePositionStatusTypeDataGridViewTextBoxColumn.DataPropertyName = "VehiclePositionStatusType";
			this.vehiclePositionStatusTypeDataGridViewTextBoxColumn.HeaderText = "Status";
			this.vehiclePositionStatusTypeDataGridViewTextBoxColumn.Name = "vehiclePositionStatusTypeDataGridViewTextBoxColumn";
			this.vehiclePositionStatusTypeDataGridViewTextBoxColumn.ReadOnly = true;
			this.vehiclePositionStatusTypeDataGridViewTextBoxColumn.Width = 120;
			// 
			// DlgVesselRiskView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(885, 413);
			this.HeaderText = "Vessel Risk";
			this.KeyPreview = true;
			this.Name = "DlgVesselRiskView";
			this.Text = "Vessel Risk";
			this.Load += new System.EventHandler(this.DlgVesselRiskView_Load);
			((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
			this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
			this.kryptonHeaderGroup1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vesselRiskViewBindingSource)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
		private ComponentFactory.Krypton.Toolkit.KryptonDataGridView kryptonDataGridView1;
		private System.Windows.Forms.BindingSource vesselRiskViewBindingSource;
		private System.Windows.Forms.DataGridViewTextBoxColumn dateTimeOfRiskDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn mMSIDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn vesselNameDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn RiskValue;
		private System.Windows.Forms.DataGridViewTextBoxColumn RiskValueCollisionShipToShip;
		private System.Windows.Forms.DataGridViewTextBoxColumn RiskValuePortCollision;
		private System.Windows.Forms.DataGridViewTextBoxColumn RiskValueGrounding;
		private System.Windows.Forms.DataGridViewTextBoxColumn RiskValueDriftGrounding;
		private System.Windows.Forms.DataGridViewTextBoxColumn RiskValueFoundering;
		private System.Windows.Forms.DataGridViewTextBoxColumn RiskValueGroundingDuringNavigation;
		private System.Windows.Forms.DataGridViewTextBoxColumn latitudeDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn longitudeDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn vehiclePositionStatusTypeDataGridViewTextBoxColumn;
	}
}
