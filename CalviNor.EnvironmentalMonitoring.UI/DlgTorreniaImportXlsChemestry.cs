/*
 * Imports chemistry values from an Excel workbook into a selected field campaign. Load fills the
 * campaign list, Browse picks a file, and parseXLSFile reads it through ExcelHandlerTORRENIA
 * against the current campaign and binds the rows to the grid. The Import button runs a data
 * check, asks before overwriting stored values and then saves. The parsed list is shared state:
 * parsing fills it, clearForm empties it, and a campaign must be current before a file can be
 * parsed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using CalviNor.EnvironmentalMonitoring.Business;
using CalviNor.EnvironmentalMonitoring.Business.Views;
using CalviNor.EnvironmentalMonitoring.DAL;
using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.Generic.DAL.Common;
using CalviNor.Generic.UI.Controls;

namespace CalviNor.EnvironmentalMonitoring.UI
{
    public partial class DlgTorreniaImportXlsChemestry : GenericForm
    {                
        /// <summary>
        /// Rows from the last parse. The Import button is enabled only after a parse returns at
        /// least one row, and that is when the save reads this list; clearForm sets it back to
        /// null.
        /// </summary>
        private IList<TimeSeriesValuesParseFromExcelView> timeSeriesValueParameterStationViewFromXLS;
        
        public DlgTorreniaImportXlsChemestry()
        {
            InitializeComponent();
            ShowBtnOkCancel = false;
        }

        private void DlgTorreniaImportXlsChemestry_Load(object sender, EventArgs e)
        {
            // scope is inherited from GenericForm and is shared with every DAL and handler call in
            // this dialog.
            var environmentalMonitoringDal = new EnvironmentalMonitoringDAL(scope);

            fieldCampaignBindingSource.DataSource = environmentalMonitoringDal.FieldCampaign.GetSortByDateInterval();

            // With no campaigns there is nothing to parse against, so browsing is blocked until
            // CurrentChanged reports a current item.
            if(fieldCampaignBindingSource.Count== 0)
            {
                kryptonButtonBrowse.Enabled = false;
            }
            // Attached only after the first DataSource assignment, so filling the list during Load
            // does not trigger a re-parse.
            fieldCampaignBindingSource.CurrentChanged += fieldCampaignBindingSource_CurrentChanged;
        }
        private void fieldCampaignBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if(fieldCampaignBindingSource.Count != 0)
            {
                kryptonButtonBrowse.Enabled = true;
            }
            // The parse takes the current campaign as input, so a change of campaign re-reads the
            // chosen file against the new one.
            updateDataGridView();
        }      
        private void updateDataGridView()
        {
            // An empty path means no file has been picked yet, so there is nothing to refresh.
            if (kryptonTextBoxFileToImport.Text != "")
            {
                if (File.Exists(kryptonTextBoxFileToImport.Text))
                {
                    // Import is switched off first; parseXLSFile switches it back on only when
                    // rows come back, so a failed or empty parse leaves it disabled.
                    kryptonButtonImport.Enabled = false;
                    parseXLSFile();
                }
                else
                {
                    // The file is gone, so the rows are dropped but the path stays visible to the
                    // user.
                    clearForm(false);
                }
            }
        }

        private void kryptonButtonBrowse_Click(object sender, EventArgs e)
        {
            if((FieldCampaign) fieldCampaignBindingSource.Current == null)
            {
                MessageBox.Show(Properties.Resources.DlgTorreniaImportXlsChemestry_kryptonButtonBrowse_Click_Please_select_one_Field_Campaign, Properties.Resources.DlgTorreniaImportXlsChemestry_kryptonButtonBrowse_Click_Field_Campaign_missing, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if(openFileDialog1.ShowDialog() != DialogResult.OK)
            {
                // Cancelling the file dialog also discards the previous file and its rows.
                clearForm(true);
                return;
            }            
            // Old rows are cleared before the new path is set, so a failed parse cannot leave rows
            // from another file on screen.
            clearForm(true);
            kryptonTextBoxFileToImport.Text = openFileDialog1.FileName;
            if (!File.Exists(kryptonTextBoxFileToImport.Text))
            {
                MessageBox.Show(Properties.Resources.DlgTorreniaImportXlsChemestry_kryptonButtonBrowse_Click_File_not_found_, Properties.Resources.DlgTorreniaImportXlsChemestry_kryptonButtonBrowse_Click_File_not_found, MessageBoxButtons.OK, MessageBoxIcon.Error);
                clearForm(true);
                return;
            }
            parseXLSFile();
        }

        private void parseXLSFile()
        {
            var excelHandler = new ExcelHandlerTORRENIA();
            timeSeriesValueParameterStationViewFromXLS =
                excelHandler.LoadChemistryFromXLS(kryptonTextBoxFileToImport.Text, (FieldCampaign)fieldCampaignBindingSource.Current);
            // A null result means the workbook could not be read, as opposed to an empty list,
            // which means it held no values.
            if (timeSeriesValueParameterStationViewFromXLS == null)
            {
                MessageBox.Show(Properties.Resources.DlgTorreniaImportXlsChemestry_parseXLSFile_1, Properties.Resources.DlgTorreniaImportXlsChemestry_parseXLSFile_File_reading_error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // On an empty result only a message is shown and Import stays disabled.
            if (timeSeriesValueParameterStationViewFromXLS.Count != 0)
            {
                timeSeriesValuesParseFromExcelViewBindingSource.DataSource = timeSeriesValueParameterStationViewFromXLS;
                kryptonButtonImport.Enabled = true;
                timeSeriesValuesParseFromExcelViewKryptonDataGridView.Enabled = true;
            }
            else
            {
                MessageBox.Show(Properties.Resources.DlgTorreniaImportXlsChemestry_parseXLSFile_2, Properties.Resources.DlgTorreniaImportXlsChemestry_parseXLSFile_File_empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void kryptonButtonImport_Click(object sender, EventArgs e)
        {
            saveValuesinDataGridView();
        }

        private void saveValuesinDataGridView()
        {
            if (timeSeriesValueParameterStationViewFromXLS.Count > 0)
            {
                var dialog =
                    MessageBox.Show(
                        String.Format(Properties.Resources.DlgTorreniaImportXlsChemestry_saveValuesinDataGridView_1, ((FieldCampaign) fieldCampaignBindingSource.Current).DateInterval), Properties.Resources.DlgTorreniaImportXlsChemestry_saveValuesinDataGridView_Import_values,
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                // Both No and Cancel leave the database untouched.
                if (dialog != DialogResult.Yes)
                    return;

                // A non-null result is an error text, shown to the user as it is, and nothing is
                // saved.
                var resultCheck = EnvironmentalMonitoringHandler.CheckAllDataFromMatrixXLSParse(scope, timeSeriesValueParameterStationViewFromXLS);
                if (resultCheck != null)
                {
                    MessageBox.Show(resultCheck, Properties.Resources.DlgTorreniaImportXlsChemestry_saveValuesinDataGridView_Incorrect_data, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // True means some parsed values already exist in the database, so the save would
                // overwrite them.
                var valuesExistsinDatabase =
                    EnvironmentalMonitoringHandler.CheckParsedValuesFromExcel(scope, timeSeriesValueParameterStationViewFromXLS);
                if (valuesExistsinDatabase)
                {
                    var overwriteResult =
                        MessageBox.Show(Properties.Resources.DlgTorreniaImportXlsChemestry_saveValuesinDataGridView_2, Properties.Resources.DlgTorreniaImportXlsChemestry_saveValuesinDataGridView_Update_Time_Series_values,
                            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    if (overwriteResult != DialogResult.Yes)
                    {
                        // None keeps the dialog open after the user declines to overwrite.
                        DialogResult = DialogResult.None;
                        return;
                    }
                }

                try
                {
                    EnvironmentalMonitoringHandler.SaveInsertedParsedValues(scope,timeSeriesValueParameterStationViewFromXLS);
                    MessageBox.Show(Properties.Resources.DlgTorreniaImportXlsChemestry_saveValuesinDataGridView_All_the_data_was_successfully_imported, Properties.Resources.DlgTorreniaImportXlsChemestry_saveValuesinDataGridView_Import_complete,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception)
                {
                    MessageBox.Show(Properties.Resources.DlgTorreniaImportXlsChemestry_saveValuesinDataGridView_Error_on_importing_values_to_database_, Properties.Resources.DlgTorreniaImportXlsChemestry_saveValuesinDataGridView_Error_on_importing,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Reached after both success and failure, so the same rows cannot be imported
                // again without browsing to the file once more.
                clearForm(true);
            }
        }

        private void kryptonButtonAddFieldCampaign_Click(object sender, EventArgs e)
        {
            var fieldCampaign = new FieldCampaign();
            var dlgAddOrEdit = new DlgFieldCampaignAddOrEdit(scope, fieldCampaign);
            // The campaign is saved when the dialog returns OK or when the object already has an
            // ID set.
            if (dlgAddOrEdit.ShowDialog() == DialogResult.OK || fieldCampaign.ID != 0)
            {
                scope.SaveOrUpdate(fieldCampaign);
                var environmentalMonitoringDal = new EnvironmentalMonitoringDAL(scope);
                
                // Reloading replaces the list with fresh query results so the new campaign appears
                // in sorted order.
                fieldCampaignBindingSource.DataSource = environmentalMonitoringDal.FieldCampaign.GetSortByDateInterval();
                // Moving to the new campaign raises CurrentChanged, which enables Browse and
                // re-parses any file already chosen.
                fieldCampaignBindingSource.Position = fieldCampaignBindingSource.List.IndexOf(fieldCampaign);
            }           
        }

        /// <summary>
        /// Pass false to keep the path text, for example when the file has disappeared but the user
        /// should still see which path was used.
        /// </summary>
        private void clearForm(bool clearText)
        {
            timeSeriesValueParameterStationViewFromXLS = null;
            timeSeriesValuesParseFromExcelViewBindingSource.DataSource = null;
            timeSeriesValuesParseFromExcelViewKryptonDataGridView.Enabled = false;
            kryptonButtonImport.Enabled = false;

            if(clearText)
            {
                kryptonTextBoxFileToImport.Text = "";
            }
        }
    }
}
