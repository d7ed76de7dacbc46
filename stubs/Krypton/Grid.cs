// Stand-in for the Krypton Toolkit's data grid: the Windows Forms DataGridView and its columns.
using System;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// A data grid view. Bound to a binding source, it takes the columns of each new data source the binding source
    /// gets, as the grid does on .NET (Mono's grid keeps the columns it made for the first).
    /// </summary>
    public class KryptonDataGridView : DataGridView
    {
        private BindingSource source;

        protected override void OnDataSourceChanged(EventArgs e)
        {
            if (source != null) source.DataSourceChanged -= Rebind;
            source = DataSource as BindingSource;
            if (source != null) source.DataSourceChanged += Rebind;
            base.OnDataSourceChanged(e);
        }

        private void Rebind(object sender, EventArgs e)
        {
            if (!AutoGenerateColumns) return;
            BindingSource bound = source;
            DataSource = null;
            DataSource = bound;
        }
    }

    public class KryptonDataGridViewTextBoxColumn : DataGridViewTextBoxColumn
    {
    }

    public class KryptonDataGridViewCheckBoxColumn : DataGridViewCheckBoxColumn
    {
    }
}
