/*
 * A dialog for importing a matrix-shaped Excel file of time series values into a chosen field
 * campaign. The user picks a campaign, browses to a file, and ExcelHandlerTORRENIA parses it
 * against that campaign into TimeSeriesValuesParseFromExcelView rows. Those rows are held in
 * timeSeriesValueParameterStationViewFromXLS and shown read-only in the grid. Import enables after
 * a parse that passes validation and yields rows; it then runs EnvironmentalMonitoringHandler
 * checks and saves. Changing the campaign reparses the chosen file. clearForm resets the shared
 * list, grid and Import button after cancels, missing files and each finished import attempt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalviNor.EnvironmentalMonitoring.Business;
using CalviNor.EnvironmentalMonitoring.Business.Views;
using CalviNor.EnvironmentalMonitoring.DAL;
using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.EnvironmentalMonitoring.UI.Properties;
using CalviNor.Generic.UI.Controls;
using System.IO;
using CalviNor.Utils.DAL;

namespace CalviNor.EnvironmentalMonitoring.UI
{
    public partial class DlgTorreniaImportXlsMatrix : GenericForm
    {
        /// <summary>
        /// Rows from the latest parse. parseXLSFile assigns this before validating, so it can hold
        /// rows that failed validation. clearForm sets it back to null.
        /// </summary>
        IList<TimeSeriesValuesParseFromExcelView> timeSeriesValueParameterStationViewFromXLS;

        public DlgTorreniaImportXlsMatrix()
        {
            InitializeComponent();

            ShowBtnOkCancel = false;
        }

        private void DlgTorreniaImportXlsMatrix_Load(object sender, EventArgs e)
        {
            EnvironmentalMonitoringDAL dal = new EnvironmentalMonitoringDAL(scope);

            // Campaigns come back sorted by date interval. The combo box shows DateInterval and
            // uses ID as its value.
            fieldCampaignBindingSource.DataSource = dal.FieldCampaign.GetSortByDateInterval();

            // Without a campaign no file can be parsed, so Browse stays off until one is added.
            if (fieldCampaignBindingSource.Count == 0)
            {
                kryptonButtonBrowse.Enabled = false;
            }

            // The handler is attached only after the list is bound, so this first binding triggers
            // no reparse. Later rebinding, as in kryptonButtonAddFieldCampaign_Click, does trigger
            // it.
            fieldCampaignBindingSource.CurrentChanged += fieldCampaignBindingSource_CurrentChanged;
        }

        /// <summary>
        /// Parsing depends on the current campaign, so a change of selection reparses any file
        /// already chosen.
        /// </summary>
        private void fieldCampaignBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (fieldCampaignBindingSource.Count != 0)
            {
                kryptonButtonBrowse.Enabled = true;
            }

            updateDataGridView();
        }

        /// <summary>
        /// An empty path means no file was chosen, and nothing happens. Import is turned off before
        /// the reparse, and parseXLSFile turns it back on only for valid, non-empty content. If the
        /// file has vanished, the data is cleared but the path text stays visible.
        /// </summary>
        void updateDataGridView()
        {
            if (kryptonTextBoxFileToImport.Text != "")
            {
                if (File.Exists(kryptonTextBoxFileToImport.Text))
                {
                    kryptonButtonImport.Enabled = false;

                    parseXLSFile();
                }
                else
                {
                    clearForm(false);
                }
            }
        }

        private void kryptonButtonBrowse_Click(object sender, EventArgs e)
        {
            // The file is parsed against the current campaign, so one must be selected first.
            if ((FieldCampaign)fieldCampaignBindingSource.Current == null)
            {
                MessageBox.Show(Resources.DlgTorreniaImportXlsMatrix_kryptonButtonBrowse_Click_Please_select_one_Field_Campaign);
                return;
            }

            if (openFileDialog1.ShowDialog() != DialogResult.OK)
            {
                // Cancelling the file dialog discards the previous file and its rows, not just the
                // new choice.
                clearForm(true);

                return;
            }
            // Old rows are cleared before the new parse, so a failed parse leaves an empty,
            // disabled grid rather than stale data.
            clearForm(true);

            kryptonTextBoxFileToImport.Text = openFileDialog1.FileName;

            if (!File.Exists(kryptonTextBoxFileToImport.Text))
            {
                MessageBox.Show(Resources.DlgTorreniaImportXlsMatrix_kryptonButtonBrowse_Click_, Resources.DlgTorreniaImportXlsMatrix_kryptonButtonBrowse_Click_File_not_found, MessageBoxButtons.OK,
                                                MessageBoxIcon.Error);

                clearForm(true);

                return;
            }

            parseXLSFile();
        }

        void parseXLSFile()
        {
            ExcelHandlerTORRENIA excelHandler = new ExcelHandlerTORRENIA();

            timeSeriesValueParameterStationViewFromXLS =
                excelHandler.LoadMatrixFromXLS(kryptonTextBoxFileToImport.Text, (FieldCampaign)fieldCampaignBindingSource.Current);

            // A null result is treated as a reading failure. Any non-empty text from
            // ValidateXLSParsedFromMatrix is treated as a content error.
            if (timeSeriesValueParameterStationViewFromXLS == null)
            {
                MessageBox.Show(Resources.DlgTorreniaImportXlsMatrix_parseXLSFile_1, Resources.DlgTorreniaImportXlsMatrix_parseXLSFile_File_reading_error, MessageBoxButtons.OK,
                                                MessageBoxIcon.Error);

                return;
            }

            string message = excelHandler.ValidateXLSParsedFromMatrix(timeSeriesValueParameterStationViewFromXLS);

            if (message != "")
            {
                MessageBox.Show(message, Resources.DlgTorreniaImportXlsMatrix_parseXLSFile_File_content, MessageBoxButtons.OK,
                                                MessageBoxIcon.Error);
                return;
            }

            // A valid file with zero rows only informs the user; Import stays disabled.
            if (timeSeriesValueParameterStationViewFromXLS.Count != 0)
            {
                timeSeriesValuesParseFromExcelViewBindingSource.DataSource = timeSeriesValueParameterStationViewFromXLS;

                kryptonButtonImport.Enabled = true;

                timeSeriesValuesParseFromExcelViewKryptonDataGridView.Enabled = true;
            }
            else
            {
                MessageBox.Show(Resources.DlgTorreniaImportXlsMatrix_parseXLSFile_2, Resources.DlgTorreniaImportXlsMatrix_parseXLSFile_File_empty, MessageBoxButtons.OK,
                                                MessageBoxIcon.Information);
            }
        }

        private void kryptonButtonImport_Click(object sender, EventArgs e)
        {
            saveValuesinDataGridView();
        }

        void saveValuesinDataGridView()
        {
            // The user confirms with the campaign's DateInterval shown. Any answer other than Yes,
            // including Cancel, aborts.
            if (timeSeriesValueParameterStationViewFromXLS.Count > 0)
            {
                DialogResult result =
                    MessageBox.Show(string.Format(Resources.DlgTorreniaImportXlsMatrix_saveValuesinDataGridView_1,
                                                    ((FieldCampaign)fieldCampaignBindingSource.Current).DateInterval),
                                                    Resources.DlgTorreniaImportXlsMatrix_saveValuesinDataGridView_Import_values, MessageBoxButtons.YesNoCancel,
                                                    MessageBoxIcon.Warning);

                if (result != DialogResult.Yes)
                {
                    return;
                }

                // A null result means the data passed the check; otherwise the returned text lists
                // the problems.
                string messages = EnvironmentalMonitoringHandler.CheckAllDataFromMatrixXLSParse(scope, timeSeriesValueParameterStationViewFromXLS);

                if (messages != null)
                {
                    MessageBox.Show(messages, Resources.DlgTorreniaImportXlsMatrix_saveValuesinDataGridView_Incorrect_data, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // When this returns true, the user is asked a second time before saving, and
                // declining stops here.
                if (EnvironmentalMonitoringHandler.CheckParsedValuesFromExcel(scope, timeSeriesValueParameterStationViewFromXLS))
                {
                    DialogResult overwriteResult = MessageBox.Show(Resources.DlgTorreniaImportXlsMatrix_saveValuesinDataGridView_2, Resources.DlgTorreniaImportXlsMatrix_saveValuesinDataGridView_Update_Time_Series_values, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                    if (overwriteResult != DialogResult.Yes)
                    {
                        // Setting None keeps this modal form open.
                        DialogResult = DialogResult.None;
                        return;
                    }
                }

                try
                {
                    EnvironmentalMonitoringHandler.SaveInsertedParsedValues(scope, timeSeriesValueParameterStationViewFromXLS);

                    MessageBox.Show(Resources.DlgTorreniaImportXlsMatrix_saveValuesinDataGridView_All_the_data_was_successfully_imported, Resources.DlgTorreniaImportXlsMatrix_saveValuesinDataGridView_Import_complete, MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                }
                catch (Exception)
                {
                    MessageBox.Show(Resources.DlgTorreniaImportXlsMatrix_saveValuesinDataGridView_Error_on_importing_values_to_database_, Resources.DlgTorreniaImportXlsMatrix_saveValuesinDataGridView_Error_on_importing, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                clearForm(true);
            }
        }

        private void kryptonButtonAddFieldCampaign_Click(object sender, EventArgs e)
        {
            FieldCampaign fieldCampaign = new FieldCampaign();
            DlgFieldCampaignAddOrEdit dlg = new DlgFieldCampaignAddOrEdit(scope, fieldCampaign);

            // The new campaign is saved when the editor returns OK, or when it assigned a non-zero
            // ID even without OK.
            if (dlg.ShowDialog() == DialogResult.OK || fieldCampaign.ID != 0)
            {
                scope.SaveOrUpdate(fieldCampaign);

                EnvironmentalMonitoringDAL dal = new EnvironmentalMonitoringDAL(scope);
                // Rebinding fires CurrentChanged, which reparses any chosen file against the new
                // selection.
                fieldCampaignBindingSource.DataSource = dal.FieldCampaign.GetSortByDateInterval();

                // The new campaign is located in the freshly sorted list by IndexOf and made
                // current.
                fieldCampaignBindingSource.Position = fieldCampaignBindingSource.List.IndexOf(fieldCampaign);

                kryptonButtonBrowse.Enabled = true;
            }
        }

        /// <summary>
        /// Resets the parsed rows, grid and Import button. clearText false keeps the path shown,
        /// which updateDataGridView uses when the file is missing.
        /// </summary>
        void clearForm(bool clearText)
        {
            timeSeriesValueParameterStationViewFromXLS = null;

            timeSeriesValuesParseFromExcelViewBindingSource.DataSource = null;

            timeSeriesValuesParseFromExcelViewKryptonDataGridView.Enabled = false;

            kryptonButtonImport.Enabled = false;

            if (clearText)
            {
                kryptonTextBoxFileToImport.Text = "";
            }
        }
    }
}
