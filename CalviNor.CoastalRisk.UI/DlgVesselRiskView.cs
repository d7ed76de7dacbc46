/*
 * Shows vessel risk rows in a read-only grid. A caller either passes a prepared list with a layer
 * name, or passes nothing and the Load handler builds rows from every stored vessel risk using the
 * form's scope. Load fetches only when no list was given.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalviNor.CoastalRisk.Business;
using CalviNor.CoastalRisk.DAL;
using CalviNor.CoastalRisk.Domain;
using CalviNor.Utils;
using CalviNor.VehicleTracking.DAL;
using CalviNor.VehicleTracking.Domain;

namespace CalviNor.CoastalRisk.UI
{
	public partial class DlgVesselRiskView : CalviNor.Generic.UI.Controls.GenericForm
	{
		#region Private data
		/// <summary>
		/// Stays null with the parameterless constructor; Load uses null as the signal to fetch.
		/// </summary>
		IList<VesselRiskView> vesselRiskViews;
		#endregion

		public DlgVesselRiskView()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}

		public DlgVesselRiskView(IList<VesselRiskView> list, string layerName)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			vesselRiskViews = list;
			// Changing the header here is what makes Load hide the port-collision column.
			this.HeaderText += " (" + layerName + ")";
			this.Width = 810;
		}

		private void DlgVesselRiskView_Load(object sender, EventArgs e)
		{
			if (!this.DesignMode)
			{
				if (vesselRiskViews == null)
				{
					vesselRiskViews = new List<VesselRiskView>();
					ICoastalRiskDAL coastalRiskDAL = new CoastalRiskDAL(this.scope);
					IVehicleDAL vehicleDAL = new VehicleDAL(this.scope);
					IList<VesselRisk> allRisks = coastalRiskDAL.VesselRisk.GetAllVesselRisks();
					foreach (VesselRisk vr in allRisks)
					{
						// Each position's vehicle must be a Vessel, or this cast throws.
						vesselRiskViews.Add(new VesselRiskView(vr.DateTimeOfRisk, vr.IntegratedRiskValueNonModelled,
							vr.VehiclePosition,
							vr.VehiclePosition.VehicleStatusType,
							(Vessel)vr.VehiclePosition.Vehicle,
							vr.RiskValueCollisionShipToShipNonModelled,
							vr.RiskValueDriftGroundingNonModelled,
							vr.RiskValueFounderingNonModelled,
							vr.RiskValueGroundingNonModelled,
							vr.RiskValueGroundingDuringNavigationNonModelled,
							vr.RiskValuePortCollisionNonModelled,
							vr.ID));
					}
				}
				vesselRiskViewBindingSource.DataSource = new SortableBindingList<VesselRiskView>(vesselRiskViews);
				// Any appended layer name, e.g. "Vessel Risk (Coast)", fails this test and hides
				// column 5, the port-collision column.
				if (this.HeaderText != "Vessel Risk")
					kryptonDataGridView1.Columns[5].Visible = false;
			}
		}
	}
}
