/*
 * Lets the user choose a spreadsheet of boat cruise values, parses it into rows shown in a
 * read-only grid, and saves those rows against the parameter and monitoring station selected in
 * the two combo boxes. Browsing first clears the form, then parseXlsFile fills listView, the state
 * shared by the grid, the value count label and the Import button. Both the Import button and the
 * OK button go through saveValuesinDataGridView, which asks for confirmation, warns about dates
 * already stored and then calls the business handler. clearForm resets listView to an empty list
 * after each browse and each import attempt.
 */
namespace CalviNor.EnvironmentalMonitoring.UI
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Windows.Forms;
	using CalviNor.EnvironmentalMonitoring.Business;
	using Shared.DAL;
	using Shared.Domain;
	using Generic.UI.Controls;

	public partial class DlgImportXlsValuesBoatCruise : GenericForm
	{
		/// <summary>
		/// Every path except Cancel replaces this with a list rather than null, because the Count
		/// checks below read it directly.
		/// </summary>
		IList<CalviNor.EnvironmentalMonitoring.Business.Views.TimeSeriesImportedFromXLSView> listView = new List<CalviNor.EnvironmentalMonitoring.Business.Views.TimeSeriesImportedFromXLSView>();

		public DlgImportXlsValuesBoatCruise()
		{
			InitializeComponent();

			ShowBtnOkCancel = false;
		}

		private void DlgImportXlsTimeSeriesValues_Load(object sender, EventArgs e)
		{
			// The binding sources' Current items are what the import later saves against, so the
			// first entry of each sorted list is the default choice.
			SharedDAL sdal = new SharedDAL(scope);

			parameterBindingSource.DataSource = sdal.Parameter.GetSortByDisplayName();
			monitoringStationBindingSource.DataSource = sdal.MonitoringStation.GetSortByName();
		}

		private void kryptonButtonBrowse_Click(object sender, EventArgs e)
		{
			// Clearing first means that cancelling the file dialog leaves an empty form with
			// Import disabled, not the previous file's rows.
			clearForm(true);

			if (openFileDialog1.ShowDialog() != DialogResult.OK) {
				return;
			}

			kryptonTextBoxFileToImport.Text = openFileDialog1.FileName;

			if (File.Exists(kryptonTextBoxFileToImport.Text) == false) {

				MessageBox.Show(Properties.Resources.DlgImportXlsValuesBoatCruise_kryptonButtonBrowse_Click_File_not_found_, Properties.Resources.DlgImportXlsValuesBoatCruise_kryptonButtonBrowse_Click_File_not_found, MessageBoxButtons.OK, MessageBoxIcon.Error);

				clearForm(true);

				kryptonButtonImport.Enabled = false;

				return;
			}

			parseXlsFile();
		}

        private void parseXlsFile()
        {
            var oox = new OpenXMLHandler();
            // A null result is treated as a read failure and an empty list as a file without
            // values, and each gets its own message below.
            listView = oox.LoadFromXLSBoatCruiseValues(kryptonTextBoxFileToImport.Text);

            if (listView == null)
            {
                MessageBox.Show(Properties.Resources.DlgImportXlsValuesBoatCruise_parseXlsFile_1, Properties.Resources.DlgImportXlsValuesBoatCruise_parseXlsFile_File_reading_error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Replaced with an empty list so the later Count checks still work while Import
                // stays disabled.
                listView = new List<CalviNor.EnvironmentalMonitoring.Business.Views.TimeSeriesImportedFromXLSView>();
            }
            else
            {
                // Only a non-empty result is bound to the grid and enables Import; an empty file
                // still shows the count label, reading 0.
                if (listView.Count > 0)
                {
                    timeSeriesImportedFromXLSViewBindingSource.DataSource = listView;
                    kryptonButtonImport.Enabled = true;
                    timeSeriesImportedFromXLSViewKryptonDataGridView.Enabled = true;
                }
                else
                {
                    MessageBox.Show(Properties.Resources.DlgImportXlsValuesBoatCruise_parseXlsFile_2, Properties.Resources.DlgImportXlsValuesBoatCruise_parseXlsFile_File_empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                kryptonLabelValues.Visible = true;
                kryptonLabelValuesFound.Visible = true;
                kryptonLabelValuesFound.Text = listView.Count.ToString();
            }
        }

		private void kryptonButtonImport_Click(object sender, EventArgs e)
		{
			saveValuesinDataGridView();
		}

		private void saveValuesinDataGridView()
		{
            // With no parsed rows this does nothing and shows no prompt.
            if (listView.Count > 0)
            {

              DialogResult result = MessageBox.Show(Properties.Resources.DlgImportXlsValuesBoatCruise_saveValuesinDataGridView_Do_you_want_to_import_these_values_, Properties.Resources.DlgImportXlsValuesBoatCruise_saveValuesinDataGridView_Import_values, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
              // No and Cancel both abort without touching the database.
              if (result != DialogResult.Yes)
              {
                  return;
              }
  
              // shows a warning message if some values dates already exist in the database asking for the confirmation to update them
              if (EnvironmentalMonitoringHandler.CheckParsedValuesFromImportedXLSView(scope, listView, (Parameter)this.parameterBindingSource.Current, (MonitoringStation)this.monitoringStationBindingSource.Current))
              {
                  // Declining here returns before clearForm, so the parsed rows stay loaded;
                  // setting DialogResult to None keeps the form open when this was reached from
                  // the OK button.
                  DialogResult res = MessageBox.Show(Properties.Resources.DlgImportXlsValuesBoatCruise_saveValuesinDataGridView_1, Properties.Resources.DlgImportXlsValuesBoatCruise_saveValuesinDataGridView_Update_Time_Series_values, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                  if (res != DialogResult.Yes)
                  {
                      this.DialogResult = DialogResult.None;
                      return;
                  }
              }
              try
              {
                  // The parameter and station are read at this moment, so changing the combo boxes
                  // after parsing changes where the values are saved.
                  EnvironmentalMonitoringHandler.SaveImportedValuesFromXLS(scope, listView, (Parameter)this.parameterBindingSource.Current, (MonitoringStation)this.monitoringStationBindingSource.Current);
                  MessageBox.Show(Properties.Resources.DlgImportXlsValuesBoatCruise_saveValuesinDataGridView_Import_complete_, Properties.Resources.DlgImportXlsValuesBoatCruise_saveValuesinDataGridView_Task_complete, MessageBoxButtons.OK, MessageBoxIcon.Information);
              }
              catch (Exception)
              {
                  // Any exception gets the same generic message, and the form is still cleared
                  // afterwards, so the file must be browsed again to retry.
                  MessageBox.Show(Properties.Resources.DlgImportXlsValuesBoatCruise_saveValuesinDataGridView_Error_on_importing_values_to_database_, Properties.Resources.DlgImportXlsValuesBoatCruise_saveValuesinDataGridView_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
              }
              clearForm(true);
          }
        }

		protected override void btnOK_Click(object sender, EventArgs e)
		{
			// ask for confirmation to add new values to the database
			// if user wants to close the form but not to save anything leave the form
			if (listView.Count > 0)
            {
				DialogResult result = MessageBox.Show(Properties.Resources.DlgImportXlsValuesBoatCruise_btnOK_Click_, Properties.Resources.DlgImportXlsValuesBoatCruise_btnOK_Click_Close_form, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                // Yes saves before closing, No closes without saving, and Cancel keeps the form
                // open.
                if (result == DialogResult.Yes)
	            {
                    saveValuesinDataGridView();
	            }
                if (result == DialogResult.Cancel)
                {
                    this.DialogResult = DialogResult.None; return;
                }
            }

			base.btnOK_Click(sender, e);
		}
                
		protected override void btnCancel_Click(object sender, EventArgs e)
		{
			// Drops the parsed rows before the base class handles the cancel.
			listView = null;

			base.btnCancel_Click(sender, e);
		}

		/// <summary>
		/// The flag only decides whether the file path is emptied; every call in this form passes
		/// true.
		/// </summary>
		private void clearForm(bool clear)
		{
			if (clear) {
				kryptonTextBoxFileToImport.Text = "";
			}

			kryptonButtonImport.Enabled = false;

			// The grid is unbound before listView is replaced, so it stops showing rows from the
			// old list.
			timeSeriesImportedFromXLSViewBindingSource.DataSource = null;
			listView = new List<CalviNor.EnvironmentalMonitoring.Business.Views.TimeSeriesImportedFromXLSView>();

			timeSeriesImportedFromXLSViewKryptonDataGridView.Enabled = false;
		}

    }
}
