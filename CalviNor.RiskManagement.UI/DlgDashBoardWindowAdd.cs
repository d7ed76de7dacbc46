/*
 * Lets the user add a dashboard for a risk area of one risk type to a shared dashboard manager.
 * The constructor stores the risk type and the manager and titles the window. On load, dashboards
 * whose area the database no longer lists for that type are removed, and the combo box is filled
 * with the areas that are fully set up and not already on a dashboard. Each add creates a
 * dashboard control for the selected area, refilters the combo box and refreshes every dashboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using CalviNor.RiskManagement.Business;
using CalviNor.RiskManagement.DAL;
using CalviNor.RiskManagement.Domain;
using static CalviNor.RiskManagement.Domain.RiskType;
using CalviNor.Utils;
using CalviNor.Utils.DAL;
using ComponentFactory.Krypton.Toolkit;
using PT.FrameworkIntegration.DAL;
 

namespace CalviNor.RiskManagement.UI
{
    public partial class DlgDashBoardWindowAdd : GenericForm
    {
        public RiskTypes TRiskType { get; set; }
        public UCDashBoardManager UCManager { get; set; }


        /// <summary>
        /// The title is set after InitializeComponent, so the designer's resource values cannot
        /// overwrite it; any risk type outside the three handled cases gets the not-defined title.
        /// </summary>
        public DlgDashBoardWindowAdd(RiskTypes riskTypes, UCDashBoardManager ucManager)
        {
            InitializeComponent();
            UCManager = ucManager;
            TRiskType = riskTypes;
            //Atualiza o título da janela de acordo com o tipo de risco especificado
            switch (riskTypes)
            {
                case RiskTypes.FloodRisk:
                    Text = ResourceRiskManagement.StrNameFloodRisk;
                    break;
                case RiskTypes.ForestFireRisk:
                    Text = ResourceRiskManagement.StrNameForestFireRisk;
                    break;
                case RiskTypes.MeteorologicalRisk:
                    Text = ResourceRiskManagement.StrNameMeteorologicalRisk;
                    break;
                default:
                    Text = ResourceRiskManagement.StrNameNotDefinedRisk;
                    break;
            }
        }


        private void DlgDashBoardWindowAdd_Load(object sender, EventArgs e)
        {
            VerifyConsistenceAfterRemoveAreaAtRisk();
        }


        #region Eventos

        private void addDashBoardKryptonButton_Click(object sender, EventArgs e)
        {
            // The button is enabled only while the combo box has areas, so a click normally comes
            // with a selected area.
            var uCDashBoard = new UCDashBoard((AreaAtRisk)areaAtRiskKryptonComboBox.SelectedItem, UCManager) { Dock = DockStyle.Top };
            UCManager.AddDashboardControl(uCDashBoard);
            // Rebuilds the list from the manager's current dashboards, so the area just added can
            // drop out of the choices.
            UpdateAreasAtRiskComboBox();
            UpdateDashBoards();
           
        }

        #endregion


        #region Métodos publicos

        /// <summary>
        /// Actualiza os dashboards
        /// </summary>
        public void UpdateDashBoards()
        {
            // Every dashboard is refreshed at the shared display time, not only the new one.
            UCManager.UpdateDashBoard(DateTimeManager.Instance.DisplayTime);
        }

        /// <summary>
        /// Actualiza os componentes
        /// </summary>
        public void UpdateAreasAtRiskComboBox()
        {
            IList<AreaAtRisk> areaAtRiskListFromDatabase = new List<AreaAtRisk>();
            IList<AreaAtRisk> areaAtRiskFree = new List<AreaAtRisk>();
            IList<AreaAtRisk> areaAtRiskFromDashBoards = UCManager.AreaAtRiskFromDashBoards;

            //Mostra apenas as areas de risco completamente definidas segundo as configurações do utilizador
            using (ISessionScope session = BDManagerBaseClass.Instance.NewISessionScope(true))
            {
                var manager = new RiskManagementDAL(session);
                // Actualiza as áreas de risco disponíveis
                areaAtRiskListFromDatabase = RiskManagementHandler.ShowOnlyAreasAtRiskWithAllLogicalTestsDefined(session, manager.RiskType.GetByType(TRiskType));
            }

                // Database order is kept. For example, areas A, B and C, with B already on a
                // dashboard, leave A and C.
                foreach (var areaAtRisk in areaAtRiskListFromDatabase.Where(areaAtRisk => !areaAtRiskFromDashBoards.Contains(areaAtRisk)))
                {
                    areaAtRiskFree.Add(areaAtRisk);
                }

            areaAtRiskBindingSource.DataSource = areaAtRiskFree;

            // With nothing left to add, both the combo box and the button are disabled so no
            // dashboard can be created without an area.
            if (areaAtRiskFree.Count == 0)
            {
                areaAtRiskKryptonComboBox.Enabled = false;
                addDashBoardKryptonButton.Enabled = false;
            }
            else
            {
                areaAtRiskKryptonComboBox.Enabled = true;
                addDashBoardKryptonButton.Enabled = true;
            }
        }

        /// <summary>
        /// Run on load, this drops dashboards whose area is no longer returned for this risk type,
        /// then rebuilds the combo box.
        /// </summary>
        public void VerifyConsistenceAfterRemoveAreaAtRisk()
        {
            IList<AreaAtRisk> areaAtRiskOnComboBox = new List<AreaAtRisk>();
            IList<AreaAtRisk> areaAtRiskDashboard = UCManager.AreaAtRiskFromDashBoards;

            using (ISessionScope session = BDManagerBaseClass.Instance.NewISessionScope(true))
            {
                IRiskManagementDAL manager = new RiskManagementDAL(session);
                // This is the full list of areas for the type, not the filtered one, so a
                // dashboard is removed only when its area is gone from the database.
                areaAtRiskOnComboBox = manager.AreaAtRisk.GetAllSortByName(TRiskType);
            }

            foreach (AreaAtRisk areaAtRisk in areaAtRiskDashboard)
            {
                if (!areaAtRiskOnComboBox.Contains(areaAtRisk))
                {
                    UCManager.RemoveDashboardControlByAreaAtRisk(areaAtRisk);
                }
            }
            UpdateAreasAtRiskComboBox();
        }
        #endregion

        
    }
}
