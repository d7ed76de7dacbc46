/*
 * Lets the user pick a field campaign and a monitoring station, browse to a spreadsheet profile,
 * preview its parsed rows in a read-only grid, and then check and save them. The parsed rows live
 * in one field that parseXLSFile fills, saveValuesinDataGridView reads and clearForm resets. The
 * Import button is enabled only after a parse returns at least one row, so saving never starts
 * from an empty preview. After Load, changing the campaign or station re-parses the chosen file
 * with the new selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using CalviNor.EnvironmentalMonitoring.Business;
using CalviNor.EnvironmentalMonitoring.DAL;
using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.EnvironmentalMonitoring.Business.Views;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using CalviNor.Utils;

namespace CalviNor.EnvironmentalMonitoring.UI
{
    public partial class DlgTorreniaImportXlsProfile : CalviNor.Generic.UI.Controls.GenericForm
    {
        /// <summary>
        /// Parsed rows from the current file. Null after clearForm or when the handler reports a
        /// read failure. Empty when the file held no rows.
        /// </summary>
        private IList<MovingTimeSeriesValuesParseFromExcelView> movingTimeSeriesValueParameterStationViewFromXLS;

        public DlgTorreniaImportXlsProfile()
        {
            InitializeComponent();
            // Import and closing are driven by this dialog's own buttons and message boxes, not by
            // the base form's OK/Cancel pair.
            ShowBtnOkCancel = false;
        }

        private void DlgTorreniaImportXlsProfile_Load(object sender, EventArgs e)
        {
            SharedDAL sharedDal = new SharedDAL(scope);
            EnvironmentalMonitoringDAL environmentalMonitoringDal = new EnvironmentalMonitoringDAL(scope);
            

            // Browse stays disabled when either lookup list is empty, because a parse needs both a
            // current campaign and a current station.
            fieldCampaignBindingSource.DataSource = environmentalMonitoringDal.FieldCampaign.GetSortByDateInterval();
            if (fieldCampaignBindingSource.Count == 0)
            {
                kryptonButtonBrowse.Enabled = false;
            }

            monitoringStationBindingSource.DataSource = sharedDal.MonitoringStation.GetSortByName();
            if (monitoringStationBindingSource.Count == 0)
            {
                kryptonButtonBrowse.Enabled = false;
            }


            // Subscribed only after both data sources are assigned, so the initial binding does
            // not run updateDataGridView.
            fieldCampaignBindingSource.CurrentChanged += fieldCampaignBindingSource_CurrentChanged;
            monitoringStationBindingSource.CurrentChanged += monitoringStationBindingSource_CurrentChanged;


        }

        /// <summary>
        /// Re-enables Browse once campaigns exist, for example after one is added through
        /// kryptonButtonAddFieldCampaign_Click on a list that was empty.
        /// </summary>
        private void fieldCampaignBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (fieldCampaignBindingSource.Count != 0)
                kryptonButtonBrowse.Enabled = true;

            updateDataGridView();
        }

        private void monitoringStationBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            updateDataGridView();
        }

        /// <summary>
        /// Nothing happens while no path has been chosen. A path whose file has vanished clears the
        /// preview but keeps the text visible. Import is disabled before re-parsing, and
        /// parseXLSFile turns it back on only for a non-empty result.
        /// </summary>
        private void updateDataGridView()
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

        /// <summary>
        /// Both selections are checked before the file dialog opens, because parseXLSFile casts and
        /// dereferences both Current values.
        /// </summary>
        private void kryptonButtonBrowse_Click(object sender, EventArgs e)
        {
            if ((FieldCampaign)fieldCampaignBindingSource.Current == null)
            {
                MessageBox.Show(Properties.Resources.DlgTorreniaImportXlsProfile_kryptonButtonBrowse_Click_Please_select_one_Field_Campaign, Properties.Resources.DlgTorreniaImportXlsProfile_kryptonButtonBrowse_Click_Field_Campaign_missing, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if ((MonitoringStation)monitoringStationBindingSource.Current == null)
            {
                MessageBox.Show(Properties.Resources.DlgTorreniaImportXlsProfile_kryptonButtonBrowse_Click_Please_select_one_Monitoring_Station, Properties.Resources.DlgTorreniaImportXlsProfile_kryptonButtonBrowse_Click_Monitoring_Station_missing, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Cancelling the file dialog also clears the previous path and preview.
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
            {
                clearForm(true);
                return;
            }

            // Drops any earlier preview before the new path is shown and parsed.
            clearForm(true);
            kryptonTextBoxFileToImport.Text = openFileDialog1.FileName;
            if (!File.Exists(kryptonTextBoxFileToImport.Text))
            {
                MessageBox.Show(Properties.Resources.DlgTorreniaImportXlsProfile_kryptonButtonBrowse_Click_1, Properties.Resources.DlgTorreniaImportXlsProfile_kryptonButtonBrowse_Click_File_not_found, MessageBoxButtons.OK, MessageBoxIcon.Error);
                clearForm(true);
                return;
            }
            parseXLSFile();
        }

        private void parseXLSFile()
        {
            ExcelHandlerTORRENIA excelHandler = new ExcelHandlerTORRENIA();
            // The station is passed by name, the campaign as the whole object.
            movingTimeSeriesValueParameterStationViewFromXLS = excelHandler.LoadProfileFromXLS(kryptonTextBoxFileToImport.Text, ((MonitoringStation)monitoringStationBindingSource.Current).Name, (FieldCampaign)fieldCampaignBindingSource.Current);


            // Null and an empty list are reported separately: null means the file could not be
            // read, zero rows means it read but contained no values.
            if (movingTimeSeriesValueParameterStationViewFromXLS == null)
            {
                MessageBox.Show(Properties.Resources.DlgTorreniaImportXlsProfile_parseXLSFile_1, Properties.Resources.DlgTorreniaImportXlsProfile_parseXLSFile_File_reading_error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (movingTimeSeriesValueParameterStationViewFromXLS.Count != 0)
            {
                movingTimeSeriesValuesParseFromExcelViewBindingSource.DataSource = movingTimeSeriesValueParameterStationViewFromXLS;
                kryptonButtonImport.Enabled = true;
                movingTimeSeriesKryptonDataGridView.Enabled = true;

            }
            else
            {
                MessageBox.Show(Properties.Resources.DlgTorreniaImportXlsProfile_parseXLSFile_2, Properties.Resources.DlgTorreniaImportXlsProfile_parseXLSFile_File_empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void kryptonButtonImport_Click(object sender, EventArgs e)
        {
            saveValuesinDataGridView();
        }

        /// <summary>
        /// Each confirmation treats No and Cancel alike and returns without saving or clearing.
        /// </summary>
        private void saveValuesinDataGridView()
        {
            if (movingTimeSeriesValueParameterStationViewFromXLS.Count > 0)
            {
                DialogResult importResult = MessageBox.Show(string.Format(Properties.Resources.DlgTorreniaImportXlsProfile_saveValuesinDataGridView_1, ((MonitoringStation)monitoringStationBindingSource.Current).Name, ((FieldCampaign)fieldCampaignBindingSource.Current).DateInterval), Properties.Resources.DlgTorreniaImportXlsProfile_saveValuesinDataGridView_Import_values, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (importResult != DialogResult.Yes)
                {
                    return;
                }

                // A non-null result is the message text to show. Null means the data passed the
                // check.
                string checkAllData = EnvironmentalMonitoringHandler.CheckAllDataFromProfileXLSParse(scope, movingTimeSeriesValueParameterStationViewFromXLS);
                
                if (checkAllData != null)
                {
                    MessageBox.Show( checkAllData, Properties.Resources.DlgTorreniaImportXlsProfile_saveValuesinDataGridView_Incorrect_data, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
             
                // When this returns true, a second confirmation about updating time series values
                // is required before saving.
                if(EnvironmentalMonitoringHandler.CheckParsedValuesFromExcelProfile(scope,movingTimeSeriesValueParameterStationViewFromXLS))
                {

                    DialogResult overwriteResult = MessageBox.Show(Properties.Resources.DlgTorreniaImportXlsProfile_saveValuesinDataGridView_2, Properties.Resources.DlgTorreniaImportXlsProfile_saveValuesinDataGridView_Update_Time_Series_values, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    if (overwriteResult != DialogResult.Yes)
                    {
                        // Keeps the dialog open, so the preview remains for another attempt.
                        DialogResult = DialogResult.None;
                        return;
                    }
                }

               
                // A save exception is only reported. The form is cleared afterwards either way, so
                // the file must be browsed again to retry.
                try
                    {
                        EnvironmentalMonitoringHandler.SaveInsertedParsedValuesProfile(scope, movingTimeSeriesValueParameterStationViewFromXLS);
                        MessageBox.Show(Properties.Resources.DlgTorreniaImportXlsProfile_saveValuesinDataGridView_3, Properties.Resources.DlgTorreniaImportXlsProfile_saveValuesinDataGridView_Import_complete, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(Properties.Resources.DlgTorreniaImportXlsProfile_saveValuesinDataGridView_4, Properties.Resources.DlgTorreniaImportXlsProfile_saveValuesinDataGridView_Error_on_importing, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        
                    }
                    

                clearForm(true);

            }
        }

        /// <summary>
        /// The new campaign object is filled in by DlgFieldCampaignAddOrEdit. It is saved when that
        /// dialog returns OK or when the object already carries a non-zero ID.
        /// </summary>
        private void kryptonButtonAddFieldCampaign_Click(object sender, EventArgs e)
        {
            FieldCampaign fieldCampaign = new FieldCampaign();
            DlgFieldCampaignAddOrEdit dlgFormFieldCampaignAddOrEdit = new DlgFieldCampaignAddOrEdit(scope, fieldCampaign);

            
            if (dlgFormFieldCampaignAddOrEdit.ShowDialog() == DialogResult.OK || fieldCampaign.ID != 0)
            {
                scope.SaveOrUpdate(fieldCampaign);
              

                EnvironmentalMonitoringDAL environmentalMonitoringDal = new EnvironmentalMonitoringDAL(scope);
                // Reloads the sorted list so the new campaign appears in its date-interval place.
                fieldCampaignBindingSource.DataSource = environmentalMonitoringDal.FieldCampaign.GetSortByDateInterval();
                

                // Moving Position fires CurrentChanged, which enables Browse and re-parses any
                // chosen file against the new campaign.
                fieldCampaignBindingSource.Position = fieldCampaignBindingSource.List.IndexOf(fieldCampaign);
            }
        }

        /// <summary>
        /// clearText is false only when updateDataGridView finds the path missing, so the user can
        /// still see which file vanished.
        /// </summary>
        private void clearForm(bool clearText)
        {
            movingTimeSeriesValueParameterStationViewFromXLS = null;
            movingTimeSeriesValuesParseFromExcelViewBindingSource.DataSource = null;

            movingTimeSeriesKryptonDataGridView.Enabled = false;
            kryptonButtonImport.Enabled = false;

            if (clearText)
                kryptonTextBoxFileToImport.Text = "";
        }
    }
}
