/*
 * Shows one monthly cyclic helper as a single grid row with one column per month. The helper
 * property drives a BindingSource, and each column binds by month name to the helper. SeriesUnit
 * and TextBoxFormat only set the unit label and the cell number format. ResetBindings must be
 * called after the helper's values change in code.
 */
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Shared.Domain;

namespace CalviNor.Shared.UI
{
    /// <summary>
    /// Edits the twelve monthly values of a monthly cyclic series (through its MonthlyCiclicTimeSeriesHelper)
    /// in one grid row, in the unit SeriesUnit and the number format TextBoxFormat.
    /// </summary>
    public class UCMonthlyCiclicTimeSeries : UserControl
    {
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
        private readonly Label labelUnit = new Label { Dock = DockStyle.Top, Height = 20 };
        private readonly BindingSource bindingSource = new BindingSource();
        private MonthlyCiclicTimeSeriesHelper helper;

        public UCMonthlyCiclicTimeSeries()
        {
            // The invariant month-name list has thirteen entries, the last one empty, so Take(12)
            // keeps January to December. These English names are the bound property names, so the
            // helper must expose properties named that way.
            foreach (var month in CultureInfo.InvariantCulture.DateTimeFormat.MonthNames.Take(12))
                grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = month, HeaderText = month, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            grid.DataSource = bindingSource;
            Controls.Add(grid);
            Controls.Add(labelUnit);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MonthlyCiclicTimeSeriesHelper MonthlyCiclicTimeSeriesHelper
        {
            get { return helper; }
            set
            {
                helper = value;
                // With null, the helper type becomes the data source, so the columns keep their
                // binding schema but no row is shown. A helper object gives exactly one row.
                bindingSource.DataSource = value == null ? (object)typeof(MonthlyCiclicTimeSeriesHelper) : value;
            }
        }

        public string SeriesUnit
        {
            get { return labelUnit.Text; }
            set { labelUnit.Text = value; }
        }

        public string TextBoxFormat
        {
            get { return grid.DefaultCellStyle.Format; }
            // One format applies to every month cell. For example "N2" shows 3.14159 as 3.14.
            set { grid.DefaultCellStyle.Format = value; }
        }

        /// <summary>
        /// Shows the helper's current values again.
        /// </summary>
        public void ResetBindings()
        {
            // Passing false keeps the column schema and only rereads the values.
            bindingSource.ResetBindings(false);
        }
    }
}
