/*
 * A collapsing panel that shows one area's risk gauge under the area's ID as its heading. When the
 * panel loads, it reloads the area and colours the gauge from that area's risk levels. The manager
 * then feeds levels to the gauge through DashBoard and replaces AreaAtRisk with fresh copies on
 * each refresh. The header button asks the owning manager to remove the panel.
 */
using CalviNor.Generic.UI.Controls;
using CalviNor.RiskManagement.DAL;
using CalviNor.RiskManagement.Domain;
using PT.FrameworkIntegration.DAL;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using System.Drawing.Drawing2D;
using System.Timers;
using CalviNor.Utils.Presenter.UI;


namespace CalviNor.RiskManagement.UI
{
    public partial class UCDashBoard : UCCollapsingPanel
    {
        /// <summary>
        /// The area must be non-null because its AreaID is read here; the manager is kept so the
        /// header button can remove this panel.
        /// </summary>
        public UCDashBoard(AreaAtRisk areaAtRisk, UCDashBoardManager manager)
        {
            InitializeComponent();

            this.areaAtRisk = areaAtRisk;
            kryptonHeaderGroup1.ValuesPrimary.Heading = areaAtRisk.AreaID;
            this.UCManager = manager;

            this.CollapseDirection = CollapseDirections.Down;
        }

        private void UCDashboard_Load(object sender, EventArgs e)
        {
            this.InitializeDashBoard();
        }

        private void InitializeDashBoard()
        {
            using (ISessionScope ss = BDManagerBaseClass.GetInstance().NewISessionScope())
            {
                IRiskManagementDAL rmdal = new RiskManagementDAL(ss);
                areaAtRisk = rmdal.AreaAtRisk.GetByID(areaAtRisk.ID);
                // The gauge gets one colour per risk level of the area's risk type, in the order
                // sorted by name.
                IList<RiskLevel> riskLevels =rmdal.RiskLevel.GetRiskLevelSortByName(areaAtRisk.RiskType.TypeOfRisk);
                IList<Color> colorList = new List<Color>();
                foreach (RiskLevel riskLevel in riskLevels)
                {
                    colorList.Add(riskLevel.Color.Color);
                }

                dashBoard1.OrderInverted = true;
                dashBoard1.DashBoardColors = new System.Collections.ObjectModel.Collection<Color>(colorList);
            }
        }

        private void buttonSpecHeaderGroup1_Click(object sender, EventArgs e)
        {
            UCManager.RemoveDashboardControl(this);
        }

        /// <summary>
        /// Shows the level number of the given risk level on the gauge.
        /// </summary>
        public void RefreshDashboard(RiskLevel riskLevel)
        {
            dashBoard1.RefreshDashBoard(riskLevel.Level);
        }

        public DashBoard DashBoard { get { return dashBoard1; } }

        public AreaAtRisk AreaAtRisk { get { return this.areaAtRisk; } set { this.areaAtRisk = value; } }

        private AreaAtRisk areaAtRisk;

        public UCDashBoardManager UCManager { get; set; }
    }
}
