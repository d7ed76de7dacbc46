/*
 * Lets the user edit a Pump, validating and saving it through a GenericObjectView. The constructor
 * builds that view and a test list, Load binds the pump's fields and the status choices to the
 * controls, and OK copies the chosen status back before validating and saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using CalviNor.Utils;
using CalviNor.LogicalTests.Domain;
using CalviNor.LogicalTests.DAL;
using PT.FrameworkIntegration.DAL;
using ComponentFactory.Krypton.Toolkit;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Business;
using CalviNor.HydraulicStructures.UI.Properties;

namespace CalviNor.HydraulicStructures.UI
{
	public partial class DlgPumpDetails : GenericDetailForm
	{
		private GenericObjectView<Pump> domainObjectOV;
 		private IList<LogicalTest> _allTests;

		public DlgPumpDetails(ISessionScope scope, Pump domainObject)
		{
			InitializeComponent();
            this.scope = scope;
            IHydraulicStructuresDAL navalHydraulicStructuresDAL = new HydraulicStructuresDAL(scope);
            LogicalTestDAL logicalTestDAL = new LogicalTestDAL(scope);
			
			//All Logical Test
            _allTests = new List<LogicalTest>();
            // A placeholder test with ID -1 goes first, so the list opens with the no-condition
            // entry and the stored tests follow, sorted by name.
            _allTests.Insert(0, new DayOfWeekTest()
			                	{
			                		ID = -1,
                                    Name = Resources.DlgPumpDetails_DlgPumpDetails__No_Condition_,
                                    Description = Resources.DlgPumpDetails_DlgPumpDetails__No_Condition_
			                	});
			_allTests = _allTests.Concat(logicalTestDAL.GetAllQueryable()
			                             	.OrderBy(x => x.Name)
			                             	.ToList()).ToList();

			domainObjectOV = new GenericObjectView<Pump>(scope,domainObject,
				navalHydraulicStructuresDAL.Pump.GetAll(),
				ObjectValidator.ValidatePump);
        }

		private void DlgPumpDetails_Load(object sender, EventArgs e)
        {
			pumpBindingSource.DataSource = domainObjectOV.BusinessObject;
			// The combo box lists the enum values; it must be filled before the next line, or the
			// pump's current status would have no item to select.
			pump_PumpStatusTypesBindingSource.DataSource = Enum.GetValues(typeof(Pump.PumpStatusTypes));
			kryptonComboBox1.SelectedItem = domainObjectOV.BusinessObject.PumpStatusType;
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
			// The combo box has no binding to PumpStatusType, so the selection is copied by hand;
			// the binding source's Current follows the combo's position.
			domainObjectOV.BusinessObject.PumpStatusType = (Pump.PumpStatusTypes) pump_PumpStatusTypesBindingSource.Current;
            string validationMessage = domainObjectOV.ValidateAndSaveObject();
        	// An empty message means the pump passed validation and was saved.
        	if (validationMessage != string.Empty)
        	{
        		MessageBox.Show(validationMessage, Resources.DlgPumpDetails_btnOK_Click_Invalid_Field, MessageBoxButtons.OK,
        		                MessageBoxIcon.Error);
        		// Clearing DialogResult keeps the dialog open so the user can correct the field.
        		DialogResult = DialogResult.None;
        	}
        	else
        		base.btnOK_Click(sender, e);
        }
	}
}
