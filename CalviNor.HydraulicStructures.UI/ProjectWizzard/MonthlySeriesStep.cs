/*
 * Shows series of twelve monthly values in an editable grid, one row per series, and lets the user
 * scale the selected months by a percentage. A subclass supplies the rows through CreateSeries.
 * CreateSeries runs each time the wizard moves forward onto the page, so leaving backwards and
 * returning forward rebuilds the rows, while arriving backwards keeps the edits. Each month column
 * binds to the helper property with that month's invariant name. The apply button writes scaled
 * values into the selected cells and then refreshes the binding.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.HydraulicStructures.UI.Properties;
using CalviNor.Shared.Domain;
using ComponentFactory.Krypton.Toolkit;
using TSWizards;

namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    /// <summary>
    /// A wizard page with one row of twelve monthly values per series; a factor (in percent) can be
    /// added to the selected cells. The rows are built each time the page is shown going forward.
    /// </summary>
    public abstract class MonthlySeriesStep : BaseStep
    {
        /// <summary>
        /// Rows come only from CreateSeries; the user can neither add nor delete them.
        /// </summary>
        protected readonly KryptonDataGridView kryptonDataGridView1 = new KryptonDataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
        /// <summary>
        /// Typed to the helper so the columns can bind before any list exists; OnShowStep later
        /// replaces it with the real list.
        /// </summary>
        protected readonly BindingSource monthlyCiclicTimeSeriesHelperBindingSource = new BindingSource { DataSource = typeof(MonthlyCiclicTimeSeriesHelper) };
        /// <summary>
        /// These limits keep the multiplier between 0 (at -100 %) and 11 (at 1000 %).
        /// </summary>
        private readonly KryptonNumericUpDown kryptonNumericUpDownFactorValue = new KryptonNumericUpDown { Minimum = -100, Maximum = 1000, Dock = DockStyle.Left, Width = 80 };
        private readonly KryptonButton kryptonButtonApplyToMonth = new KryptonButton { Text = "Apply factor (%)", Dock = DockStyle.Left, Width = 120 };

        protected MonthlySeriesStep(string description, string unit)
        {
            Description.Text = description + " [" + unit + "]";
            kryptonDataGridView1.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Name", HeaderText = "Name", ReadOnly = true });
            // MonthNames has a thirteenth slot for calendars with thirteen months, and Take(12)
            // keeps January to December. Each header is the first three letters of the name, e.g.
            // "January" becomes "Jan".
            foreach (var month in CultureInfo.InvariantCulture.DateTimeFormat.MonthNames.Take(12))
                kryptonDataGridView1.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = month, HeaderText = month.Substring(0, 3), Width = 60, DefaultCellStyle = { Format = "N2" } });
            kryptonDataGridView1.DataSource = monthlyCiclicTimeSeriesHelperBindingSource;
            var factorPanel = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            factorPanel.Controls.AddRange(new Control[] { kryptonButtonApplyToMonth, kryptonNumericUpDownFactorValue });
            Controls.Add(kryptonDataGridView1);
            Controls.Add(factorPanel);
            // Keeping the fill-docked grid frontmost makes it dock last, so it takes only the
            // space the bottom panel leaves.
            kryptonDataGridView1.BringToFront();
            kryptonButtonApplyToMonth.Click += kryptonButtonApplyToMonth_Click;
        }

        /// <summary>
        /// The series shown, one per row.
        /// </summary>
        protected abstract IList<MonthlyCiclicTimeSeriesHelper> CreateSeries();

        protected IList<ValleyDamedReservoir> SelectedReservoirs
        {
            // Reads Step3's selection anew on every call, so subclasses always get the current
            // choice; the cast throws if the step named "Step3" is another type.
            get { return ((Step3)Wizard.GetStep("Step3")).SelectedReservoirs; }
        }

        protected override void OnShowStep(ShowStepEventArgs e)
        {
            // Only a forward move rebuilds the rows; a backward move keeps the bound list and any
            // edits in it.
            if (e.Direction == BaseWizard.StepDirection.Forward)
                monthlyCiclicTimeSeriesHelperBindingSource.DataSource = CreateSeries();
        }

        private void kryptonButtonApplyToMonth_Click(object sender, EventArgs e)
        {
            if (kryptonDataGridView1.SelectedCells.Count == 0)
            {
                MessageBoxHandler.ShowWarningMessage(Resources.Step302_kryptonButtonApplyToMonth_Click_A_2, Resources.Step302_kryptonButtonApplyToMonth_Click_Information);
                return;
            }

            // Example: factor 10 gives the multiplier 10 / 100 + 1 = 1.1, so 50.00 becomes 55.00;
            // factor -100 sets the value to 0.
            decimal factorValue = kryptonNumericUpDownFactorValue.Value;
            // Both No and Cancel leave every value unchanged.
            if (MessageBox.Show(string.Format(Resources.Step302_kryptonButtonApplyToMonth_Click_1, factorValue), Resources.Step302_kryptonButtonApplyToMonth_Click_Apply_factor_, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // Column 0 is the read-only name column.
            foreach (DataGridViewCell cell in kryptonDataGridView1.SelectedCells.Cast<DataGridViewCell>().Where(c => c.ColumnIndex > 0))
                cell.Value = (double)cell.Value * (double)((factorValue / 100) + 1);
            // Only cell values changed, not the list's shape, so false keeps the column metadata
            // and just repaints the rows.
            monthlyCiclicTimeSeriesHelperBindingSource.ResetBindings(false);
        }
    }
}
