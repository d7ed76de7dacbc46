/*
 * A dialog for entering time series values one by one and saving them together as a batch. On
 * load, the campaign, parameter and station combos are filled from the data layer, and the grid is
 * bound to the in-memory listView. Add builds a row from the current selections and the value
 * text, which is scaled when it marks a quantification, detection or greater-than limit. It
 * rejects dates outside the campaign and duplicate rows before appending. Save passes the whole
 * list to the business handler, asking first when the handler's check returns true, and then
 * clears the list. OK prompts when rows are still unsaved.
 */
#region usings
using System;
using System.Windows.Forms;
using CalviNor.Shared.Domain;
using CalviNor.Shared.DAL;
using System.Collections.Generic;
using CalviNor.EnvironmentalMonitoring.Business.Views;
using System.Globalization;
using System.Linq;
using CalviNor.EnvironmentalMonitoring.DAL;
using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.Utils;
using CalviNor.EnvironmentalMonitoring.Business;    
#endregion

namespace CalviNor.EnvironmentalMonitoring.UI
{
    public partial class DlgTimeSeriesValuesInsert : CalviNor.Generic.UI.Controls.GenericForm
    {
        /// <summary>
        /// Rows waiting to be saved. It is a plain List, so the grid does not see changes on its
        /// own; every change is followed by ResetBindings.
        /// </summary>
        IList<TimeSeriesValuesParseFromExcelView> listView = new List<TimeSeriesValuesParseFromExcelView>();
        /// <summary>
        /// These strings are both the entries of the limit combo and the values that btnAdd_Click
        /// compares the selection against, so changing one changes both.
        /// </summary>
        private string Item0 = "None";
        private string Item1 = "Quantification";
        private string Item2 = "Detection";
        private string Item3 = "Greater Than";

        public DlgTimeSeriesValuesInsert()
        {
            InitializeComponent();
        }

        private void DlgTimeSeriesValuesInsert_Load(object sender, EventArgs e)
        {
            // Both DAL objects share the form's scope, which is later passed to the save handler.
            SharedDAL sharedDAL = new SharedDAL(this.scope);
            EnvironmentalMonitoringDAL dal = new EnvironmentalMonitoringDAL(this.scope);
            fieldCampaignBindingSource.DataSource = dal.FieldCampaign.GetSortByName();
            parameterBindingSource.DataSource = sharedDAL.Parameter.GetSortByDisplayName();
            monitoringStationBindingSource.DataSource = sharedDAL.MonitoringStation.GetSortByName();
            // Both pickers start at today's midnight; btnAdd_Click takes only the date part of the
            // first and the time of day of the second.
            kryptonDateTimePickerDate.Value = DateTime.Now.Date;
            kryptonDateTimePickerTime.Value = DateTime.Now.Date;
            // The type binding source holds KeyValuePair items, and btnAdd_Click casts its Current
            // back to that type.
            this.timeSeries_TimeSeriesTypesBindingSource.DataSource = TimeSeries.GetAllTypesValues();
            this.timeSeries_TimeSeriesTypesBindingSourceKryptonComboBoxTypes.DisplayMember = "Value";

            timeSeriesValuesParseFromExcelViewBindingSource.DataSource = listView;
            // This is detached again in the FormClosing handler.
            timeSeriesValuesParseFromExcelViewBindingSource.CurrentChanged += new EventHandler(timeSeriesValueParameterStationViewBindingSource_CurrentChanged);

            kryptonComboBoxLimit.Items.Add(Item0);
            kryptonComboBoxLimit.Items.Add(Item1);
            kryptonComboBoxLimit.Items.Add(Item2);
            // Starting on Item0 means a plain number is stored unscaled unless the user picks a
            // limit.
            kryptonComboBoxLimit.SelectedItem = Item0;


        }

        void timeSeriesValueParameterStationViewBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Remove is enabled only while the grid has a current row, so btnRemove_Click always
            // has something to remove.
            if (timeSeriesValuesParseFromExcelViewBindingSource.Current == null)
            {
                btnRemove.Enabled = false;
                return;
            }

            btnRemove.Enabled = true;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            double detectionLimit;
            double quantificationLimit;
            string[] quantificationTokens;
            string[] detectionTokens;
            string[] greaterThanTokens;
            double greaterThanLimit;
            /*==========VALIDAÇÕES FORM==========*/

            DateTime date = kryptonDateTimePickerDate.Value.Date.Add(kryptonDateTimePickerTime.Value.TimeOfDay);

            // The campaign, parameter and station sources are all assumed to have a current item;
            // a null Current would throw at the member access.
            FieldCampaign fc = fieldCampaignBindingSource.Current as FieldCampaign;

            string param = (parameterBindingSource.Current as Parameter).DisplayName;

            var decimalPlaces = (parameterBindingSource.Current as Parameter).NumericDisplayFormat;

            string msName = (monitoringStationBindingSource.Current as MonitoringStation).Name;

            // The type's display text is turned into the stored type name by
            // TimeSeries.GetStringTypesValue.
            string tsType = TimeSeries.GetStringTypesValue(((KeyValuePair<TimeSeries.TimeSeriesTypes, string>)this.timeSeries_TimeSeriesTypesBindingSource.Current).Value);

            double tempValue = 0;
            // A plain number is kept as typed. Other text is checked for limit markers, and
            // tempValue stays 0 if no number can be parsed from it.
            bool valueIsPlainNumber = double.TryParse(kryptonTextBoxValue.Text, out tempValue);
            if (!valueIsPlainNumber)
            {
                if (kryptonTextBoxValue.Text.Contains("LQ") || kryptonTextBoxValue.Text.Contains("L.Q") || kryptonTextBoxValue.Text.Contains("lq") || kryptonTextBoxValue.Text.Contains("l.q"))
                {
                    // The limit is the second-to-last token. For example, "< 0.5 LQ" splits into
                    // ["<", "0.5", "LQ"], which gives 0.5 * -1e+50 = -5e+49.
                    quantificationTokens = kryptonTextBoxValue.Text.Split(' ');
                    if (quantificationTokens.Length > 1 && double.TryParse(quantificationTokens[quantificationTokens.Length - 2], out quantificationLimit))
                    {
                        // Each kind of limit is tagged by its scale factor: -1e+50 for
                        // quantification, -1e+100 for detection, -1e+150 for greater-than.
                        tempValue = quantificationLimit * -1e+50;
                    }
                }
                else if (kryptonTextBoxValue.Text.Contains("LD") || kryptonTextBoxValue.Text.Contains("L.D") || kryptonTextBoxValue.Text.Contains("ld") || kryptonTextBoxValue.Text.Contains("l.d"))
                {
                    // The "LQ" test runs first, so text containing both an LQ and an LD marker is
                    // treated as a quantification limit.
                    detectionTokens = kryptonTextBoxValue.Text.Split(' ');
                    if (detectionTokens.Length > 1 && double.TryParse(detectionTokens[detectionTokens.Length - 2], out detectionLimit))
                    {
                        tempValue = detectionLimit * -1e+100;
                    }
                }
                else
                {
                    // Here the number is the second token, so "> 12" gives 12 * -1e+150 =
                    // -1.2e+151. Text whose second token is not a number leaves the value at 0.
                    greaterThanTokens = kryptonTextBoxValue.Text.Split(' ');
                    if (greaterThanTokens.Length > 1 && double.TryParse(greaterThanTokens[1], out greaterThanLimit))
                    {
                        tempValue = greaterThanLimit * -1e+150;
                    }
                }
            }

            // The limit combo applies the same scales to a plain number. Text that was already
            // scaled above is left as it is.
            if (valueIsPlainNumber && kryptonComboBoxLimit.SelectedItem.ToString() != Item0)
            {
                // For example, 0.3 with "Detection" selected becomes 0.3 * -1e+100 = -3e+99.
                if (kryptonComboBoxLimit.SelectedItem.ToString() == Item1)
                {
                    tempValue = tempValue * -1e+50;
                }
                else if (kryptonComboBoxLimit.SelectedItem.ToString() == Item2)
                {
                    tempValue = tempValue * -1e+100;
                }
                else
                {
                    tempValue = tempValue * -1e+150;
                }
            }

            // The combined date and time must lie within the campaign's start and end, bounds
            // included.
            if (date < fc.DateTimeCampaignStart || date > fc.DateTimeCampaignEnd)
            {
                MessageBox.Show(string.Format(Properties.Resources.DlgTimeSeriesValuesInsert_btnAdd_Click_1, fc.DateTimeCampaignStart.ToShortDateString(), fc.DateTimeCampaignEnd.ToShortDateString()), Properties.Resources.DlgTimeSeriesValuesInsert_btnAdd_Click_Out_of_date, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Because this check stops duplicates from being added, at most one row can match,
            // which keeps SingleOrDefault from throwing.
            if (listView.Where(valueLine => valueLine.FieldCampaign == fc && valueLine.ParameterName == param && valueLine.MonitoringStationName == msName && valueLine.TimeSeriesTypeName == tsType && valueLine.Date == date).SingleOrDefault() != null)
            {
                MessageBox.Show(Properties.Resources.DlgTimeSeriesValuesInsert_btnAdd_Click_2, Properties.Resources.DlgTimeSeriesValuesInsert_btnAdd_Click_Value_repeated, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            /*==========FIM==========*/

            TimeSeriesValuesParseFromExcelView tsv = new TimeSeriesValuesParseFromExcelView(fc, param, msName, tsType, date, tempValue, decimalPlaces);
            // The grid shows the new row only after ResetBindings, because the List raises no
            // change events.
            listView.Add(tsv);
            if (!kryptonButtonSave.Enabled)
            {
                kryptonButtonSave.Enabled = true;
            }
            timeSeriesValuesParseFromExcelViewBindingSource.ResetBindings(false);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Current is never null here, since Remove is disabled whenever there is no current
            // row.
            listView.Remove((TimeSeriesValuesParseFromExcelView)timeSeriesValuesParseFromExcelViewBindingSource.Current);
            timeSeriesValuesParseFromExcelViewBindingSource.ResetBindings(false);

        }

        private void kryptonButtonImport_Click(object sender, EventArgs e)
        {
            saveValuesinDataGridView();
        }

        private void saveValuesinDataGridView()
        {
            // When the handler's check returns true, the user must confirm with Yes. Any other
            // answer leaves the list intact and sets DialogResult to None so the dialog stays
            // open.
            if (EnvironmentalMonitoringHandler.CheckParsedValuesFromExcel(this.scope, listView))
            {
                DialogResult result = MessageBox.Show(Properties.Resources.DlgTimeSeriesValuesInsert_saveValuesinDataGridView_2, Properties.Resources.DlgTimeSeriesValuesInsert_saveValuesinDataGridView_Update_Time_Series_values, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (result != System.Windows.Forms.DialogResult.Yes)
                {
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }

            // The list is cleared only after this save returns, so an exception here keeps the
            // pending rows.
            EnvironmentalMonitoringHandler.SaveInsertedParsedValues(this.scope, listView);
            listView.Clear();
            timeSeriesValuesParseFromExcelViewBindingSource.ResetBindings(false);
            // Save is disabled until btnAdd_Click appends a row again.
            kryptonButtonSave.Enabled = false;
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            if (listView.Count != 0)
            {
                // Yes saves, No closes without saving, and Cancel keeps the dialog open.
                DialogResult choice = MessageBox.Show(Properties.Resources.DlgTimeSeriesValuesInsert_btnOK_Click_2, Properties.Resources.DlgTimeSeriesValuesInsert_btnOK_Click_Close_form, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (choice == DialogResult.Yes)
                {
                    saveValuesinDataGridView();
                    // A non-empty list after saving means the overwrite prompt was declined, so
                    // the dialog stays open.
                    if (listView.Count != 0)
                    {
                        return;
                    }
                }

                if (choice == DialogResult.Cancel)
                {
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }

            base.btnOK_Click(sender, e);
        }

        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            // Pending rows are dropped without a prompt before the base cancel runs.
            listView = null;
            base.btnCancel_Click(sender, e);
        }

        private void kryptonTextBox1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                string decimalSeparator = NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator;
                // Any text containing a comma is rejected and focus stays in the box.
                if (kryptonTextBoxValue.Text.Contains(','))
                {
                    e.Cancel = true;
                    this.errorProvider1.SetError(((ComponentFactory.Krypton.Toolkit.KryptonTextBox)sender), Properties.Resources.DlgTimeSeriesValuesInsert_kryptonTextBox1_Validating_Invalid_number);
                    return;
                }
                // When the conversion succeeds, the text is rewritten in the number's default
                // string form.
                double tempValue = NumberConverter.ConvertToDouble(kryptonTextBoxValue.Text);
                kryptonTextBoxValue.Text = tempValue.ToString();
            }
            catch (Exception)
            {
                // When the conversion throws, text with a limit marker or ">" is kept as typed so
                // that btnAdd_Click can parse it. Any other text is reset to "0", flagged with an
                // error, and focus stays in the box.
                if (kryptonTextBoxValue.Text.Contains("LQ") || kryptonTextBoxValue.Text.Contains("L.Q") || kryptonTextBoxValue.Text.Contains("lq") || kryptonTextBoxValue.Text.Contains("l.q") || kryptonTextBoxValue.Text.Contains("LD") || kryptonTextBoxValue.Text.Contains("L.D") || kryptonTextBoxValue.Text.Contains("ld") || kryptonTextBoxValue.Text.Contains("l.d") || kryptonTextBoxValue.Text.Contains(">"))
                {
                    return;
                }
                else
                {
                    kryptonTextBoxValue.Text = "0";
                    e.Cancel = true;
                    this.errorProvider1.SetError(((ComponentFactory.Krypton.Toolkit.KryptonTextBox)sender), Properties.Resources.DlgTimeSeriesValuesInsert_kryptonTextBox1_Validating_Invalid_number);
                }
            }
        }

        private void kryptonTextBox1_Validated(object sender, EventArgs e)
        {
            // Clears any error left by the Validating handler once the text passes.
            this.errorProvider1.SetError(((ComponentFactory.Krypton.Toolkit.KryptonTextBox)sender), "");
        }

        private void DlgTimeSeriesValuesInsert_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Detaches the handler that was attached in the Load handler.
            timeSeriesValuesParseFromExcelViewBindingSource.CurrentChanged -= new EventHandler(timeSeriesValueParameterStationViewBindingSource_CurrentChanged);
        }

    }
}
