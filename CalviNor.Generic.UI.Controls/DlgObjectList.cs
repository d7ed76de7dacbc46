using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.Generic.UI.Controls
{
    /// <summary>
    /// A list of objects (name and description, or a crop group's group and culture): Edit, or a double click, opens the detail
    /// dialog of the current one; Remove is offered where the type has a removal rule.
    /// </summary>
    public class DlgObjectList<T> : GenericListView where T : class
    {
        private readonly BindingSource domainBindingSource = new BindingSource();
        private readonly KryptonDataGridView domainKryptonDataGridView = new KryptonDataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };

        public DlgObjectList(ISessionScope scope, IList<T> domainObjects, Func<T, Form> createDetails, Func<T, bool> remove = null)
        {
            this.scope = scope;
            HeaderText = typeof(T).Name;
            ClientSize = new System.Drawing.Size(600, 400);
            foreach (var name in new[] { "Name", "Description", "CultureGroup", "RepresentativeCulture" }.Where(n => typeof(T).GetProperty(n) != null))
                domainKryptonDataGridView.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = name, HeaderText = name, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            // A type with none of these (an area at risk) is listed by its text.
            if (domainKryptonDataGridView.Columns.Count == 0)
            {
                domainKryptonDataGridView.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = HeaderText, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
                domainKryptonDataGridView.CellFormatting += (s, e) => e.Value = domainKryptonDataGridView.Rows[e.RowIndex].DataBoundItem.ToString();
            }
            domainBindingSource.DataSource = domainObjects;
            domainKryptonDataGridView.DataSource = domainBindingSource;
            kryptonHeaderGroup1.Panel.Controls.Add(domainKryptonDataGridView);
            btnAdd.Visible = false;
            btnRemove.Visible = remove != null;
            btnEdit.Enabled = btnRemove.Enabled = domainObjects.Count > 0;

            EventHandler edit = (s, e) =>
            {
                var current = domainBindingSource.Current as T;
                if (current == null) return;
                // Objects handed in (a map layer's) are attached to this list's scope and read again there, as the details use it.
                scope.Reconnect(current);
                scope.Refresh(current);
                using (var dlg = createDetails(current))
                    // The details edit this same object: what a cancelled dialog changed is read back from the database.
                    if (dlg.ShowDialog(this) != DialogResult.OK)
                        scope.Refresh(current);
                domainBindingSource.ResetCurrentItem();
            };
            btnEdit.Click += edit;
            domainKryptonDataGridView.CellDoubleClick += (s, e) => edit(s, e);
            btnRemove.Click += (s, e) =>
            {
                var current = domainBindingSource.Current as T;
                if (current != null && remove(current))
                    domainBindingSource.Remove(current);
                btnEdit.Enabled = btnRemove.Enabled = domainBindingSource.Count > 0;
            };
        }
    }
}
