/*
 * Lets the user add or edit one RiskInformation rule. On Load it fetches recipient groups,
 * persons, areas at risk, risk levels and every existing rule through RiskManagementDAL. It puts
 * placeholder and header rows into the lists, fills the three combo boxes, preselects the rule's
 * current values and binds the rule to the binding source. The per-control Validating handlers and
 * the OK handler reject placeholder rows by comparing each item's text with the same resource
 * strings. OK copies the combo selections onto the rule before validating them, and it relies on
 * the lists that Load filled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using CalviNor.RiskManagement.DAL;
using CalviNor.RiskManagement.Domain;
using CalviNor.RiskManagement.UI.Properties;
using ComponentFactory.Krypton.Toolkit;
using CalviNor.GeographicFeatures.Domain;
using PT.FrameworkIntegration.DAL;
using Label = System.Windows.Forms.Label;

namespace CalviNor.RiskManagement.UI
{
    /// <summary>
    /// This class is responsible by enables the user to add or edit risk information rules.
    /// <para>Esta classe é responsável por permitir ao usuário adicionar ou editar regras de informação de risco.</para>
    /// </summary>
    public partial class DlgRiskInfoAddOrEdit : GenericDetailForm
    {
        /// <summary>
        /// Null when DomainObject is not a RiskInformation; Load reads its properties without a
        /// check, so the constructor must be given a RiskInformation.
        /// </summary>
        private RiskInformation riskInfo { get { return DomainObject as RiskInformation; } }

        /// <summary>
        /// After Load this holds, in order: the select placeholder, the groups header, the groups,
        /// the persons header and the persons, because JoinGroupsAndPersons fills this same list in
        /// place.
        /// </summary>
        private IList<RiskInformationRecipient> groups;
        /// <summary>
        /// Every stored rule, including the one being edited; used only by the name handler to
        /// detect duplicate names.
        /// </summary>
        private IList<RiskInformation> riskInformations;
        private IList<AreaAtRisk> areas;
        private IList<RiskLevel> levels;
        /// <summary>
        /// Filter passed to the area and level queries, so only areas and levels of this risk type
        /// are offered.
        /// </summary>
        private RiskType.RiskTypes riskTypes;

        public DlgRiskInfoAddOrEdit(ISessionScope scope, object domainObject, RiskType.RiskTypes rt)
        {
            // Data is not loaded here; the DAL calls wait for the Load event, so the combo boxes
            // stay empty until the form is shown.
            InitializeComponent();
            this.scope = scope;
            DomainObject = domainObject;
            riskTypes = rt;
        }
        
        private void DlgRiskInfoAddOrEdit_Load(object sender, EventArgs e)
        {
            IRiskManagementDAL rmDal = new RiskManagementDAL(scope);

            groups = rmDal.RiskInformationRecipient.GetAllGroups();
            IList<RiskInformationRecipient> persons = rmDal.RiskInformationRecipient.GetAllPerson();
            areas = rmDal.AreaAtRisk.GetAllSortByName(riskTypes);
            levels = rmDal.RiskLevel.GetSortByNameOrder(riskTypes);
            riskInformations = rmDal.RiskInformation.GetAll();

            // The placeholder sits at index 0, so an untouched combo shows it. The OK check later
            // spots it through the GeoReferenceBase name, because it carries the same resource
            // text.
            areas.Insert(0, new AreaAtRisk(new GeoReferenceBase(Resources.DlgRiskInfoAddOrEdit_JoinGroupsAndPersons_Seleccionar)));
            // The level placeholder is recognised later by its Name alone.
            levels.Insert(0, new RiskLevel(Resources.DlgRiskInfoAddOrEdit_JoinGroupsAndPersons_Seleccionar, 0, null));

            // Example: groups [G1, G2] and persons [P1] give [Select, Groups header, G1, G2,
            // Persons header, P1].
            groups = JoinGroupsAndPersons(persons);

            areaAtRiskKryptonComboBox.DataSource = areas;
            riskLevelKryptonComboBox.DataSource = levels;
            riskInformationRecipientKryptonComboBox.DataSource = groups;            

            // Selections are applied only after DataSource is assigned, so the combos have items
            // to select from.
            if (riskInfo.AreaAtRisk != null) areaAtRiskKryptonComboBox.SelectedItem = riskInfo.AreaAtRisk;                                
            if (riskInfo.RiskLevel != null) riskLevelKryptonComboBox.SelectedItem = riskInfo.RiskLevel;                
            if (riskInfo.RiskInformationRecipient != null) riskInformationRecipientKryptonComboBox.SelectedItem = riskInfo.RiskInformationRecipient;                

            // The designer bound this source to the type only. Pointing it at the instance here
            // makes the name, description, SMS, email and template controls read and write this
            // rule.
            riskInformationBindingSource.DataSource = DomainObject; 

            scope.Reconnect(DomainObject);
        }

        /// <summary>
        /// The combo selections are written onto the rule before any check runs, so a rejected OK
        /// still leaves them on the object. Only the first failing field gets focus and an error,
        /// and DialogResult.None keeps the dialog open.
        /// </summary>
        protected override void btnOK_Click(object sender, EventArgs e)
        {
            // The "as" casts yield null when nothing is selected.
            RiskInformationRecipient recipient = riskInformationRecipientKryptonComboBox.SelectedItem as RiskInformationRecipient;
            AreaAtRisk areaAtRisk = areaAtRiskKryptonComboBox.SelectedItem as AreaAtRisk;
            RiskLevel riskLevel = riskLevelKryptonComboBox.SelectedItem as RiskLevel;

            ((RiskInformation)DomainObject).AreaAtRisk = areaAtRisk;
            ((RiskInformation)DomainObject).RiskInformationRecipient = recipient;
            ((RiskInformation)DomainObject).RiskLevel = riskLevel;

            // "<Nome>" is the literal default name and counts as not entered.
            if (((RiskInformation)DomainObject).Name == null || ((RiskInformation)DomainObject).Name == "<Nome>")
            {
                nameKryptonTextBox.Focus();
                this.DialogResult = DialogResult.None;
                errorProvider1.SetError(nameKryptonTextBox, Resources.DlgRiskInfoAddOrEdit_btnOK_Click_Nome_de_regra_inválido_);
            }
            else if (((RiskInformation)DomainObject).AreaAtRisk == null || ((RiskInformation)DomainObject).AreaAtRisk.GeoReferenceBase.Name == Resources.DlgRiskInfoAddOrEdit_JoinGroupsAndPersons_Seleccionar)
            {
                areaAtRiskKryptonComboBox.Focus();
                this.DialogResult = DialogResult.None;
                errorProvider1.SetError(areaAtRiskKryptonComboBox, Resources.DlgRiskInfoAddOrEdit_btnOK_Click_A_área_não_pode_ser_nula_);
            }
            else if (recipient.ToString() == Resources.DlgRiskInfoAddOrEdit_JoinGroupsAndPersons_Seleccionar 
                    ||recipient.ToString() == Resources.DlgRiskInfoAddOrEdit_riskInformationRecipientKryptonComboBox_Validating____Grupos_
                    ||recipient.ToString() == Resources.DlgRiskInfoAddOrEdit_JoinGroupsAndPersons____Pessoas_)
            {
                riskInformationRecipientKryptonComboBox.Focus();
                this.DialogResult = DialogResult.None;
                errorProvider1.SetError(riskInformationRecipientKryptonComboBox, Resources.DlgRiskInfoAddOrEdit_btnOK_Click_O_destinatário_não_pode_ser_nulo_);
            }
            else if (((RiskInformation)DomainObject).RiskLevel == null || ((RiskInformation)DomainObject).RiskLevel.Name == Resources.DlgRiskInfoAddOrEdit_JoinGroupsAndPersons_Seleccionar)
            {
                riskLevelKryptonComboBox.Focus();
                this.DialogResult = DialogResult.None;
                errorProvider1.SetError(riskLevelKryptonComboBox, Resources.DlgRiskInfoAddOrEdit_btnOK_Click_O_nível_de_risco_não_pode_ser_nula_);
            }
            else
            {
                // Reached only when the name, area, recipient and level checks all pass.
                base.btnOK_Click(sender, e);
            }
        }

        /// <summary>
        /// Changes groups in place and returns it. After the two inserts at the front, count points
        /// just past the last group. The post-increments then place the persons header and each
        /// person in order. Example: [G1, G2] becomes count 4, with the header at 4, P1 at 5 and P2
        /// at 6. A second call would add a second set of header rows.
        /// </summary>
        private IList<RiskInformationRecipient> JoinGroupsAndPersons(IList<RiskInformationRecipient> ppl)
        {
            groups.Insert(0, new PersonGroup(Resources.DlgRiskInfoAddOrEdit_JoinGroupsAndPersons_Seleccionar));
            groups.Insert(1, new PersonGroup(Resources.DlgRiskInfoAddOrEdit_riskInformationRecipientKryptonComboBox_Validating____Grupos_));
            int count = groups.Count;
            groups.Insert(count++, new PersonGroup(Resources.DlgRiskInfoAddOrEdit_JoinGroupsAndPersons____Pessoas_));
            foreach (RiskInformationRecipient riskInformationRecipient in ppl)
            {
                groups.Insert(count++,riskInformationRecipient);
            }
            return groups;
        }

        #region Erro Provider
        /// <summary>
        /// Runs only after Validating did not cancel, so clearing the error marks the field as
        /// accepted.
        /// </summary>
        private void areaAtRiskKryptonComboBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError((KryptonComboBox)sender, "");
        }

        private void areaAtRiskKryptonComboBox_Validating(object sender, CancelEventArgs e)
        {
            // With no item selected, SelectedItem is null; returning here avoids calling ToString
            // on it. Setting Cancel keeps focus in the control.
            if (((KryptonComboBox)sender).SelectedIndex < 0)
            {
                e.Cancel = true;
                errorProvider1.SetError((KryptonComboBox)sender, Resources.DlgRiskInfoAddOrEdit_btnOK_Click_A_área_não_pode_ser_nula_);
                return;
            }

            // Works only as long as the placeholder's ToString returns the placeholder text.
            string v = ((KryptonComboBox)sender).SelectedItem.ToString();
            if(v == Resources.DlgRiskInfoAddOrEdit_JoinGroupsAndPersons_Seleccionar)
            {
                e.Cancel = true;
                errorProvider1.SetError((KryptonComboBox)sender, Resources.DlgRiskInfoAddOrEdit_areaAtRiskKryptonComboBox_Validating_Área_inválida_);
            }
        }

        private void riskInformationRecipientKryptonComboBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError((KryptonComboBox)sender, "");
        }

        private void riskInformationRecipientKryptonComboBox_Validating(object sender, CancelEventArgs e)
        {
            if (((KryptonComboBox)sender).SelectedIndex < 0)
            {
                e.Cancel = true;
                errorProvider1.SetError((KryptonComboBox)sender, Resources.DlgRiskInfoAddOrEdit_btnOK_Click_O_destinatário_não_pode_ser_nulo_);
                return;
            }

            string v = ((KryptonComboBox)sender).SelectedItem.ToString();
            // Rejects the two header rows and empty text as well as the placeholder, because
            // headers can be picked from the list.
            if (v == Resources.DlgRiskInfoAddOrEdit_JoinGroupsAndPersons_Seleccionar ||
                v == Resources.DlgRiskInfoAddOrEdit_riskInformationRecipientKryptonComboBox_Validating____Grupos_ ||
                v == Resources.DlgRiskInfoAddOrEdit_JoinGroupsAndPersons____Pessoas_ ||
                v == "")
            {
                e.Cancel = true;
                errorProvider1.SetError((KryptonComboBox)sender, Resources.DlgRiskInfoAddOrEdit_riskInformationRecipientKryptonComboBox_Validating_Destinatário_inválido_);
            }
        }

        private void riskLevelKryptonComboBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError((KryptonComboBox)sender, "");
        }

        private void riskLevelKryptonComboBox_Validating(object sender, CancelEventArgs e)
        {
            if (((KryptonComboBox)sender).SelectedIndex < 0)
            {
                e.Cancel = true;
                errorProvider1.SetError((KryptonComboBox)sender, Resources.DlgRiskInfoAddOrEdit_riskLevelKryptonComboBox_Validating_O_nível_de_risco_não_pode_ser_nulo_);
                return;
            }

            string v = ((KryptonComboBox)sender).SelectedItem.ToString();
            // Same placeholder comparison as the area combo; any real level passes.
            if (v == Resources.DlgRiskInfoAddOrEdit_JoinGroupsAndPersons_Seleccionar)
            {
                e.Cancel = true;
                errorProvider1.SetError((KryptonComboBox)sender, Resources.DlgRiskInfoAddOrEdit_riskLevelKryptonComboBox_Validating_Nível_de_Risco_inválido_);
            }
        }
        
        private void nameKryptonTextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError((KryptonTextBox)sender, "");
        }

        /// <summary>
        /// The two checks are independent: after the "&lt;Nome&gt;" check the loop still runs, and
        /// a duplicate match overwrites the message. Names are compared case-insensitively, so
        /// "Flood" and "FLOOD" clash. The rule being edited is skipped by reference, so saving it
        /// unchanged is allowed.
        /// </summary>
        private void nameKryptonTextBox_Validating(object sender, CancelEventArgs e)
        {
            String name = ((Control)sender).Text;
            if (name == "<Nome>")
            {
                e.Cancel = true;
                errorProvider1.SetError((KryptonTextBox)sender, Resources.DlgRiskInfoAddOrEdit_btnOK_Click_Nome_de_regra_inválido_);
            }
            foreach( RiskInformation rInf in riskInformations)
            {
                if(rInf != DomainObject && rInf.Name.ToUpper() == name.ToUpper())
                {
                    e.Cancel = true;
                    errorProvider1.SetError((KryptonTextBox)sender, Resources.DlgRiskInfoAddOrEdit_nameKryptonTextBox_Validating_Nome_de_regra_repetido_);
                }
            }
        }
        #endregion

        /// <summary>
        /// Stores the chosen file path, not the file's contents. The property is set directly, so
        /// ResetBindings(false) is needed to refresh the bound template text box.
        /// </summary>
        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            if(openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                riskInfo.EmailTemplate = openFileDialog1.FileName;
                riskInformationBindingSource.ResetBindings(false);
            }
        }
    }
}
