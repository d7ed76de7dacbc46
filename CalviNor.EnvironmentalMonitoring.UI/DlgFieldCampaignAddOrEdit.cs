/*
 * Provides an add/edit dialog for a field campaign, built as a two-column label and control grid
 * on the generic detail form. The controls are filled from the campaign when the dialog is built.
 * The campaign is changed only when OK passes validation, and then it is saved in the given scope
 * without a commit, leaving the commit to the caller.
 */
using System;
using System.Windows.Forms;
using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.EnvironmentalMonitoring.UI.Properties;
using ComponentFactory.Krypton.Toolkit;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.EnvironmentalMonitoring.UI
{
    /// <summary>
    /// Dialog for adding or editing a field campaign: name, start, end and description. OK saves
    /// the campaign in the scope when it has a name and ends after it starts.
    /// </summary>
    public class DlgFieldCampaignAddOrEdit : CalviNor.Generic.UI.Controls.GenericDetailForm
    {
        private readonly FieldCampaign fieldCampaign;
        private readonly KryptonTextBox nameKryptonTextBox = new KryptonTextBox();
        /// <summary>
        /// Both pickers show day, month, year, hour and minute, so a campaign can start and end
        /// within one day.
        /// </summary>
        private readonly KryptonDateTimePicker startKryptonDateTimePicker = new KryptonDateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "dd-MM-yyyy HH:mm" };
        private readonly KryptonDateTimePicker endKryptonDateTimePicker = new KryptonDateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "dd-MM-yyyy HH:mm" };
        private readonly KryptonRichTextBox descriptionKryptonRichTextBox = new KryptonRichTextBox { Dock = DockStyle.Fill };

        public DlgFieldCampaignAddOrEdit(ISessionScope scope, FieldCampaign fieldCampaign)
        {
            // The scope is stored in the base form's field, and btnOK_Click saves through it.
            this.scope = scope;
            this.fieldCampaign = fieldCampaign;
            DomainObject = fieldCampaign;
            Text = HeaderText = "Field Campaign";
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            // With two columns, the controls fill row by row as label and control pairs, so this
            // order sets the layout.
            table.Controls.AddRange(new Control[] { new KryptonLabel { Text = "Name:" }, nameKryptonTextBox, new KryptonLabel { Text = "Start:" }, startKryptonDateTimePicker,
                new KryptonLabel { Text = "End:" }, endKryptonDateTimePicker, new KryptonLabel { Text = "Description:" }, descriptionKryptonRichTextBox });
            foreach (Control control in table.Controls)
                control.Dock = DockStyle.Fill;
            panel1.Controls.Add(table);
            ClientSize = new System.Drawing.Size(420, 260);

            nameKryptonTextBox.Text = fieldCampaign.Name;
            // When ID is 0, both pickers start at today instead of the campaign's stored dates.
            startKryptonDateTimePicker.Value = fieldCampaign.ID == 0 ? DateTime.Today : fieldCampaign.DateTimeCampaignStart;
            endKryptonDateTimePicker.Value = fieldCampaign.ID == 0 ? DateTime.Today : fieldCampaign.DateTimeCampaignEnd;
            descriptionKryptonRichTextBox.Text = fieldCampaign.Description;
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            // An end equal to the start is accepted; only an end strictly before the start is
            // rejected.
            if (nameKryptonTextBox.Text.Trim() == string.Empty || endKryptonDateTimePicker.Value < startKryptonDateTimePicker.Value)
            {
                MessageBox.Show(nameKryptonTextBox.Text.Trim() == string.Empty ? "No name given" : "The campaign ends before it starts",
                    Resources.DlgFieldCampaignAddOrEdit_btnOK_Click_Invalid_Field_Campaign, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Setting DialogResult to None keeps the form open, so the user can correct the
                // fields without losing the other input.
                DialogResult = DialogResult.None;
                return;
            }

            // The name is stored trimmed, matching the blank-name check above.
            fieldCampaign.Name = nameKryptonTextBox.Text.Trim();
            fieldCampaign.DateTimeCampaignStart = startKryptonDateTimePicker.Value;
            fieldCampaign.DateTimeCampaignEnd = endKryptonDateTimePicker.Value;
            fieldCampaign.Description = descriptionKryptonRichTextBox.Text;
            // The campaign is only saved into the scope here; base.btnOK_Click then closes the
            // dialog.
            scope.SaveOrUpdate(fieldCampaign);
            base.btnOK_Click(sender, e);
        }
    }
}
