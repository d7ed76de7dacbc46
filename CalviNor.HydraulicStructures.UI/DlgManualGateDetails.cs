/*
 * Edits a ManualGate in a detail dialog. The constructor wraps the gate in a GenericObjectView,
 * together with all stored manual gates and ValidateManualGate. The Load handler fills both
 * water-container lists sorted by name, then binds the gate. OK validates and saves through that
 * view, and closes only when no message comes back.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.LogicalTests.DAL;
using CalviNor.LogicalTests.Domain;
using PT.FrameworkIntegration.DAL;
using CalviNor.Utils;
using CalviNor.HydraulicStructures.Business;

#endregion

namespace CalviNor.HydraulicStructures.UI
{
    public partial class DlgManualGateDetails : GenericDetailForm
    {
        private GenericObjectView<ManualGate> domainObjectOV;
        /// <summary>
        /// Every LogicalTest in the scope, sorted by name, read once in the constructor.
        /// </summary>
        private IList<LogicalTest> _allTests;


        public DlgManualGateDetails(ISessionScope scope, ManualGate domainObject, bool readOnly = false)
        {
            InitializeComponent();

            this.scope = scope;

            IHydraulicStructuresDAL _dataAccess = new HydraulicStructuresDAL(scope);
            LogicalTestDAL daLogicalTest = new LogicalTestDAL(scope);
            _allTests = daLogicalTest.GetAllQueryable().OrderBy(x => x.Name).ToList();

            domainObjectOV = new GenericObjectView<ManualGate>(scope, domainObject, _dataAccess.ManualGate.GetAll(), ObjectValidator.ValidateManualGate);

            // Runs after InitializeComponent, so every control it switches already exists.
            if (readOnly) EnableReadOnlyMode(this);
        }

        private void DlgAutomaticGateDetails_Load(object sender, EventArgs e)
        {
            IHydraulicStructuresDAL _dataAccess = new HydraulicStructuresDAL(scope);
            waterContainerBindingSourceFrom.DataSource = _dataAccess.WaterContainer.GetAllQueryable().OrderBy(x => x.Name).ToList();
            // Each combo box gets its own freshly queried list, so From and To are filled
            // independently.
            waterContainerBindingSourceTo.DataSource = _dataAccess.WaterContainer.GetAllQueryable().OrderBy(x => x.Name).ToList();

            manualGateBindingSource.DataSource = domainObjectOV.BusinessObject;
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            var sMessage = domainObjectOV.ValidateAndSaveObject();
            // An empty message means validation passed and the save ran; any other text names the
            // problem.
            if (sMessage != String.Empty)
            {
                MessageBox.Show(sMessage, Properties.Resources.DlgManualGateDetails_btnOK_Click_Invalid_Field,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Setting None cancels the close, so the dialog stays open for the user to correct
                // the field.
                DialogResult = DialogResult.None;
            }else
                base.btnOK_Click(sender, e);
        }
    }
}
