/*
 * Lets the user edit a PowerPlant in a dialog. The constructor builds a GenericObjectView over the
 * plant, all existing plants and a validator. Load then fills the binding sources for the water
 * container and tariff lists, the plant itself and its turbine grid. OK copies the chosen From and
 * To containers into the plant, then validates and saves. The turbine button edits the selected
 * turbine in a nested dialog and refreshes the grid. Load relies on scope and domainObjectOV being
 * set in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using CalviNor.HydraulicStructures.Domain;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Business;
using CalviNor.Generic.UI.Controls;
using CalviNor.Utils;
using PT.FrameworkIntegration.DAL;
using CalviNor.LogicalTests.DAL;
using CalviNor.LogicalTests.Domain;

namespace CalviNor.HydraulicStructures.UI
{
    /// <summary>
    ///Windows form pentru editarea detaliilor unei centrale
    /// </summary>
    public partial class DlgPowerPlantDetails : GenericDetailForm
    {
        #region Domain Object View

        /// <summary>
        /// View-ul pentru obiectul domeniu
        /// </summary>
        private GenericObjectView<PowerPlant> domainObjectOV;

        #endregion

        /// <summary>
        /// Stores scope because Load and the turbine dialog each build their own data access
        /// objects from it.
        /// </summary>
        public DlgPowerPlantDetails(ISessionScope scope, PowerPlant domainObject)
        {
            InitializeComponent();

            //salvare scope
            this.scope = scope;
            DomainObject = domainObject;

            //creare DAL layer
            IHydraulicStructuresDAL dal = new HydraulicStructuresDAL(scope);
            LogicalTestDAL logicalTestDAL = new LogicalTestDAL(scope);
            //creare view pt detalii domeniu
            domainObjectOV = new GenericObjectView<PowerPlant>(scope, domainObject, dal.PowerPlant.GetAll(),
                ObjectValidator.ValidatePowerPlant);

            List<LogicalTest> logicalTests = logicalTestDAL.GetAllQueryable().OrderBy(x => x.Name).ToList();
        }

        private void DlgPowerPlantDetails_Load(object sender, EventArgs e)
        {
            IHydraulicStructuresDAL dal = new HydraulicStructuresDAL(scope);
            // From and To each get their own binding source, so each combo box keeps its own
            // current item.
            waterContainerBindingSourceFrom.DataSource = dal.WaterContainer.GetAll();
            waterContainerBindingSourceTo.DataSource = dal.WaterContainer.GetAll();

            kryptonComboBoxEnergyTariffs.DataSource = dal.EnergyTariff.GetAll();

            //initializare DataSource cu obiectul principal
            powerPlantBindingSource.DataSource = domainObjectOV.BusinessObject;

            //initializare DataSource cu lista de turbine
            subDomainBindingSource.DataSource = domainObjectOV.BusinessObject.Turbines;
        }

        #region Buttons events
        /// <summary>
        /// Salveaza modificarile facute si inchide dialog-ul
        /// </summary>
        protected override void btnOK_Click(object sender, EventArgs e)
        {
            // Writes the containers picked in the From and To combo boxes into the plant before it
            // is validated and saved.
            domainObjectOV.BusinessObject.From = (WaterContainer)waterContainerBindingSourceFrom.Current;

            domainObjectOV.BusinessObject.To = (WaterContainer)waterContainerBindingSourceTo.Current;

            //validare si salvare obiect
            string strResult = domainObjectOV.ValidateAndSaveObject();

            // An empty string means validation and saving succeeded; any other value is the error
            // text shown to the user.
            if (strResult != string.Empty)
            {
                //anulare inchidere dialog
                MessageBox.Show(strResult, Properties.Resources.DlgPowerPlantDetails_btnOK_Click_Invalid_Field,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Setting DialogResult to None keeps the dialog open so the user can correct the
                // fields.
                DialogResult = DialogResult.None;
            }
            else
                base.btnOK_Click(sender, e);
        }

        private void kryptonButtonAdd_Click(object sender, EventArgs e)
        {
        }

        private void kryptonButtonRemove_Click(object sender, EventArgs e)
        {
        }

        private void kryptonButtonEditTurbine_Click(object sender, EventArgs e)
        {
            Turbine turbine = subDomainBindingSource.Current as Turbine;

            if (turbine != null)
            {
                DlgTurbineDetails dlgTurbineDetails = new DlgTurbineDetails(scope, turbine);
                dlgTurbineDetails.ShowDialog();
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here.
                dlgTurbineDetails.Dispose();

                // The turbine was edited in place, so only the values are refreshed (false), not
                // the column schema.
                subDomainBindingSource.ResetBindings(false);
            }
        }
        #endregion
    }
}
