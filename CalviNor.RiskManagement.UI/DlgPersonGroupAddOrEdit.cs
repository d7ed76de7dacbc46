/*
 * Lets the user edit a person group's name, description and members by moving people between an
 * available list and the group's own list. On load, each person the DAL returns that the group
 * does not already contain goes into the available list, while the in-group grid is bound directly
 * to the group's Persons collection. The add and remove buttons move the selected rows from one
 * list to the other and refresh both grids. OK closes the dialog only after the object view built
 * in the constructor validates and saves the group.
 */
using CalviNor.Generic.UI.Controls;
using CalviNor.RiskManagement.Business;
using CalviNor.RiskManagement.Domain;
using CalviNor.RiskManagement.UI.Properties;
using CalviNor.Utils;
using PT.FrameworkIntegration.DAL;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CalviNor.RiskManagement.UI
{
    public partial class DlgPersonGroupAddOrEdit : GenericDetailForm
    {
        /// <summary>
        /// Holds the edited group, the session scope and the validator, and ValidateAndSaveObject
        /// on it drives the OK button.
        /// </summary>
        private GenericObjectView<PersonGroup> domainObjectOV;
        private IList<Person> personAvaiable = new SortableBindingList<Person>();
        /// <summary>
        /// Load replaces this with the group's own Persons collection, so the in-group grid and the
        /// group share one list.
        /// </summary>
        private IList<Person> personInGroup = new SortableBindingList<Person>();

        public DlgPersonGroupAddOrEdit(ISessionScope scope, PersonGroup personGroup)
        {
            InitializeComponent();
            this.scope = scope;
            domainObjectOV = new GenericObjectView<PersonGroup>(scope,
                personGroup,
                null,
                new GenericObjectView<PersonGroup>.ObjectValidatorDelegate(RiskManagementHandler.ValidatePersonGroup));
        }

        private void DlgPersonGroupAddOrEdit_Load(object sender, EventArgs e)
        {
            CalviNor.RiskManagement.DAL.IRiskManagementDAL dal = new CalviNor.RiskManagement.DAL.RiskManagementDAL(scope);
            IList<Person> lstPersons = dal.Person.GetAll();

            foreach (Person pes in lstPersons)
            {
                // Membership is tested with Contains on the group's collection, so the equality
                // Person uses decides who counts as already in the group.
                if (!domainObjectOV.BusinessObject.Persons.Contains(pes))
                    personAvaiable.Add(pes);
            }

            personInGroup = domainObjectOV.BusinessObject.Persons;
            personGroupBindingSource.DataSource = domainObjectOV.BusinessObject;
            personInGroupBindingSource.DataSource = personInGroup;
            personAvaiableGroupBindingSource.DataSource = personAvaiable;
        }

        private void addKryptonButton_Click(object sender, EventArgs e)
        {
            if (personAvaiableGroupBindingSource.Current != null)
            {
                foreach (DataGridViewRow avrw in personsOutGroupKryptonDataGridView.SelectedRows)
                {
                    Person pe = avrw.DataBoundItem as Person;
                    domainObjectOV.BusinessObject.Persons.Add(pe);

                    personAvaiable.Remove(pe);
                }
                // Resetting both binding sources makes the two grids reread their changed lists.
                // The Current check above skips all of this when the available grid has no current
                // row.
                personAvaiableGroupBindingSource.ResetBindings(false);
                personInGroupBindingSource.ResetBindings(false);
                ReSort(personsOutGroupKryptonDataGridView);
            }
        }

        /// <summary>
        /// Reverses the add handler: the selected members leave the group's Persons and go back
        /// into the available list.
        /// </summary>
        private void removeKryptonButton_Click(object sender, EventArgs e)
        {
            if (personInGroupBindingSource.Current != null)
            {
                foreach (DataGridViewRow rw in personsInGroupKryptonDataGridView.SelectedRows)
                {
                    Person pe = rw.DataBoundItem as Person;
                    domainObjectOV.BusinessObject.Persons.Remove(pe);

                    personAvaiable.Add(pe);
                }
                personAvaiableGroupBindingSource.ResetBindings(false);
                personInGroupBindingSource.ResetBindings(false);
                ReSort(personsInGroupKryptonDataGridView);
            }
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            string sret = domainObjectOV.ValidateAndSaveObject();
            // Any non-empty text is an error message. Setting DialogResult to None keeps the
            // dialog open so the group can be corrected, and returning skips the base handler.
            if (sret != string.Empty)
            {
                MessageBox.Show(sret, Resources.DlgPersonGroupAddOrEdit_btnOK_Click_Invalid_Group, MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.None;
                return;
            }
            base.btnOK_Click(sender, e);
        }
    }
}
