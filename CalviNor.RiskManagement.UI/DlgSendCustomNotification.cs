/*
 * Lets a user send a one-off message by email, SMS or both to one person or to every person in a
 * group. On load it reads the recipients through RiskManagementDAL and fills the combo box in this
 * order: a select prompt, a groups header, the groups, a persons header, then the persons. The
 * send button checks the inputs, resolves the selection to one or many Person objects and calls
 * SendEmailSMSToPerson for each. That method sets the shared emailFailed flag, which
 * ShowSendResult reads once after all sends. The radio pair switches between a typed text message
 * and an HTML template file picked through the file dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using CalviNor.GeographicFeatures.Domain;
using CalviNor.RiskManagement.Business;
using CalviNor.RiskManagement.DAL;
using CalviNor.RiskManagement.Domain;
using CalviNor.RiskManagement.UI.Properties;
using CalviNor.Utils;
using CalviNor.Utils.DAL;
using PT.FrameworkIntegration.DAL;
using CalviNor.Comunication.Domain;

namespace CalviNor.RiskManagement.UI
{
    public partial class DlgSendCustomNotification : GenericDetailForm
    {
        private IRiskManagementDAL RiskManagementDAL;
        private IList<RiskInformationRecipient> groups;
        private IList<RiskInformation> riskInformations;
        private IList<AreaAtRisk> areas;
        private IList<RiskLevel> levels;
        private RiskType.RiskTypes riskTypes;
        /// <summary>
        /// Reset at the start of each send click and set by any failed email, so one failure in a
        /// group of ten turns the whole result into a warning; saving an SMS never touches it.
        /// </summary>
        private bool emailFailed;
        

        public DlgSendCustomNotification()
        {
            InitializeComponent();
            // One session scope, opened by the form when it loads, serves both the data loaded here
            // and every message saved from this dialog; closing the dialog commits it.
        }

        private void DlgRiskLevelAddOrEdit_Load(object sender, EventArgs e)
        {
            ShowBtnOkCancel = false;
            ShowBtnCloseAsOkBtn = true;

            IRiskManagementDAL RiskManagementDAL = new RiskManagementDAL(scope);
            groups = RiskManagementDAL.RiskInformationRecipient.GetAllGroups();
            IList<RiskInformationRecipient> personList = RiskManagementDAL.RiskInformationRecipient.GetAllPerson();
            areas = RiskManagementDAL.AreaAtRisk.GetAllSortByName(riskTypes);
            levels = RiskManagementDAL.RiskLevel.GetSortByNameOrder(riskTypes);
            riskInformations = RiskManagementDAL.RiskInformation.GetAll();


            // Each list gets a prompt entry at index 0, so the first row the user sees is the
            // select text rather than real data.
            areas.Insert(0, new AreaAtRisk(new GeoReferenceBase(Resources.DlgSendCustomNotification_JoinGroupsAndPersons_Seleccionar)));
            levels.Insert(0, new RiskLevel(Resources.DlgSendCustomNotification_JoinGroupsAndPersons_Seleccionar, 0, null));
            // Must run after groups is filled above, because JoinGroupsAndPersons edits the groups
            // field in place and takes only the persons from its argument.
            groups = JoinGroupsAndPersons(personList);
           
            riskInformationRecipientKryptonComboBox.DataSource = groups;
        }

        private IList<RiskInformationRecipient> JoinGroupsAndPersons(IList<RiskInformationRecipient> ppl)
        {
            // Works on the groups field, not a copy, so calling it twice would add the headers
            // again. Example: with three groups the list becomes prompt, groups header, G1, G2, G3
            // (count 5); the persons header goes in at index 5 and the persons follow from index
            // 6.
            groups.Insert(0, new PersonGroup(Resources.DlgSendCustomNotification_JoinGroupsAndPersons_Seleccionar));
            groups.Insert(1, new PersonGroup(Resources.DlgSendCustomNotification_JoinGroupsAndPersons____Grupos_));
            int index = groups.Count;
            groups.Insert(index++, new PersonGroup(Resources.DlgSendCustomNotification_JoinGroupsAndPersons____Pessoas_));

            foreach (RiskInformationRecipient ri in ppl)
            {

                groups.Insert(index++, ri);
            }

            return groups;
        }

        private void kryptonButtonSendNotification_Click(object sender, EventArgs e)
        {
            // Checks run in order: at least one channel, then a non-empty body for the chosen
            // mode, which is the typed text in plain mode and the template path in template mode.
            if (!kryptonCheckBoxEmail.Checked && !kryptonCheckBoxSMS.Checked)
            {
                MessageBoxHandler.ShowWarningMessage(Resources.DlgSendCustomNotification_kryptonButtonSendNotification_Click_The_destination_must_select_Email_or_SMS_, Resources.DlgSendCustomNotification_kryptonButtonSendNotification_Click_WARNING);
                return;
            }
            if (kryptonRadioButton1.Checked && string.IsNullOrEmpty(kryptonRichTextBoxMessage.Text))
            {
                MessageBoxHandler.ShowWarningMessage(Resources.DlgSendCustomNotification_kryptonButtonSendNotification_Click_Message_is_empty_, Resources.DlgSendCustomNotification_kryptonButtonSendNotification_Click_WARNING);
                return;
            }
            if (kryptonRadioButton2.Checked && string.IsNullOrEmpty(kryptonTextBox1.Text))
            {
                MessageBoxHandler.ShowWarningMessage(Resources.DlgSendCustomNotification_kryptonButtonSendNotification_Click_Message_is_empty_, Resources.DlgSendCustomNotification_kryptonButtonSendNotification_Click_WARNING);
                return;
            }

            // The as cast gives null for any other item type; null, like a PersonGroup whose ID is
            // 0, falls through to the "destination must be selected" warning.
            var method = riskInformationRecipientKryptonComboBox.SelectedItem as RiskInformationRecipient;
            emailFailed = false;
            if (method is Person)
            {
                var p = method as Person;
                SendEmailSMSToPerson(p);
                ShowSendResult();
            }
            else if (method is PersonGroup && method.ID != 0)
            {
                var pg = method as PersonGroup;

                // Each member gets its own send, and the result dialog is shown once after the
                // loop.
                foreach (Person p in pg.Persons)
                {
                    SendEmailSMSToPerson(p);                        
                }

                ShowSendResult();
            }
            else
            {
                MessageBoxHandler.ShowWarningMessage(Resources.DlgSendCustomNotification_kryptonButtonSendNotification_Click_The_destination_must_be_selected_, Resources.DlgSendCustomNotification_kryptonButtonSendNotification_Click_WARNING);
            }

        }

        /// <summary>
        /// "Messages Sent." only when every email send reported success, else a warning.
        /// </summary>
        private void ShowSendResult()
        {
            if (emailFailed)
                MessageBoxHandler.ShowWarningMessage("The email could not be sent.", Resources.DlgSendCustomNotification_kryptonButtonSendNotification_Click_WARNING);
            else
                MessageBoxHandler.ShowInfoMessage(Resources.DlgSendCustomNotification_kryptonButtonSendNotification_Click_Messages_Sent_, Resources.DlgSendCustomNotification_kryptonButtonSendNotification_Click_Message);
        }

        private void SendEmailSMSToPerson(Person person)
        {

            // Email and SMS are handled separately, so with both boxes checked a person gets an
            // email and an SMS record.
            if (kryptonCheckBoxEmail.Checked)
            {
                if (kryptonRadioButton1.Checked)
                {
                    var email = new Email(person.Email, Resources.DlgSendCustomNotification_SendEmailSMSToPerson_Mensagem, kryptonRichTextBoxMessage.Text);
                    // The Email record is saved whether the send succeeded or not, and SuccessSend
                    // holds the outcome.
                    email.SuccessSend = EmailHandler.SendEmailMessage(email.Subject, email.Message, email.Address, email.Attachment, null);
                    if (!email.SuccessSend) emailFailed = true;

                    scope.Save(email);
                }
                else
                {
                    // In template mode the stored body is a fixed text. The real content is built
                    // from the file path in kryptonTextBox1 and sent with a fixed subject rather
                    // than the stored one.
                    var email = new Email(person.Email, Resources.DlgSendCustomNotification_SendEmailSMSToPerson_Mensagem, "HTML Message");
                    email.SuccessSend = EmailHandler.SendEmailMessageHTML(email.Address, "Action Modulers | Operational Information", RiskManagementHandler.CreateAlternateViewFromTemplate(kryptonTextBox1.Text), null, null);
                    if (!email.SuccessSend) emailFailed = true;

                    scope.Save(email);
                }

            }

            if (kryptonCheckBoxSMS.Checked)
            {
                // The SMS is only saved as a record stamped with the current time, not sent here,
                // and it always uses the typed text. Template mode unchecks and disables the SMS
                // box, so this runs only in plain mode.
                var sms = new SMSMessage(SMSMessage.SMSMessageTypes.Message, SMSMessage.SMSPriorityTypes.High, person.PhoneNumber, kryptonRichTextBoxMessage.Text, DateTime.Now);
                scope.Save(sms);
            }
        }

        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            // Only an OK result replaces the path; cancelling keeps the previous one.
            if(openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                kryptonTextBox1.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Only the first radio button is wired to this handler; choosing the second reaches the
        /// else branch when it clears the first. Checked is set in the designer before this handler
        /// is attached, so it does not run at startup.
        /// </summary>
        private void kryptonRadioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (kryptonRadioButton1.Checked)
            {
                kryptonCheckBoxSMS.Enabled = true;
                kryptonRichTextBoxMessage.Enabled = true;

                kryptonButton1.Enabled = false;
                kryptonTextBox1.Enabled = false;
            }
            else
            {
                kryptonCheckBoxSMS.Enabled = false;
                // Unchecking as well as disabling stops a box checked earlier from still sending
                // SMS in template mode.
                kryptonCheckBoxSMS.Checked = false;
                kryptonRichTextBoxMessage.Enabled = false;

                kryptonButton1.Enabled = true;
                kryptonTextBox1.Enabled = true;
            }
        }
    }
}
