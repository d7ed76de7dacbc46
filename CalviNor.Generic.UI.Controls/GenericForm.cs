using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.Generic.UI.Controls
{
    /// <summary>
    /// Base dialog: a header line (HeaderText), the content panel panel1 and a bottom bar with a
    /// progress bar and either the OK / Cancel pair or a Close button. A form without a scope when
    /// it loads opens its own (unless CreateScope is false) and disposes it when it closes.
    /// </summary>
    public class GenericForm : Form
    {
        protected ISessionScope scope;
        protected KryptonPanel panel1;
        protected ProgressBar progressBar1;
        protected KryptonButton btnOK;
        protected KryptonButton btnCancel;
        protected KryptonButton btnClose;
        private readonly KryptonLabel labelHeader;
        private bool showBtnOkCancel = true;
        private bool showBtnCloseAsOkBtn;
        private bool ownScope;

        public GenericForm()
        {
            labelHeader = new KryptonLabel { AutoSize = false, Dock = DockStyle.Top, Height = 28, TextAlign = ContentAlignment.MiddleLeft, LabelStyle = LabelStyle.BoldControl };
            panel1 = new KryptonPanel { Dock = DockStyle.Fill };
            progressBar1 = new ProgressBar { Dock = DockStyle.Fill, Visible = false };
            btnOK = new KryptonButton { Text = "OK" };
            btnCancel = new KryptonButton { Text = "Cancel" };
            btnClose = new KryptonButton { Text = "Close", Visible = false };
            btnOK.Click += (s, e) => btnOK_Click(s, e);
            btnCancel.Click += (s, e) => btnCancel_Click(s, e);
            btnClose.Click += (s, e) => btnCancel_Click(s, e);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Right, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, WrapContents = false };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOK, btnClose });
            var bar = new Panel { Dock = DockStyle.Bottom, Height = 36, Padding = new Padding(4) };
            bar.Controls.Add(progressBar1);
            bar.Controls.Add(buttons);
            Controls.Add(panel1);
            Controls.Add(labelHeader);
            Controls.Add(bar);
            StartPosition = FormStartPosition.CenterParent;
            // Escape clicks Cancel; its handler, not the button, gives the result (a dialog may ask and stay open).
            CancelButton = btnCancel;
            btnCancel.DialogResult = DialogResult.None;
        }

        public string HeaderText
        {
            get { return labelHeader.Text; }
            set { labelHeader.Text = value; }
        }

        public bool ShowBtnOkCancel
        {
            get { return showBtnOkCancel; }
            set { showBtnOkCancel = btnOK.Visible = btnCancel.Visible = value; }
        }

        /// <summary>Shows a Close button in the OK button's place; it closes like Cancel.</summary>
        public bool ShowBtnCloseAsOkBtn
        {
            get { return showBtnCloseAsOkBtn; }
            set { showBtnCloseAsOkBtn = btnClose.Visible = value; }
        }

        /// <summary>Whether the form opens its own session scope on Load when none was given.</summary>
        public bool CreateScope { get; set; } = true;

        protected override void OnLoad(EventArgs e)
        {
            if (scope == null && CreateScope && !DesignMode)
            {
                scope = BDManagerBaseClass.Instance.NewISessionScope();
                ownScope = true;
            }
            base.OnLoad(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (!ownScope) return;
            ownScope = false;
            scope.Dispose();
            scope = null;
        }

        /// <summary>Closes the form with OK; a handler that sets DialogResult None and skips this keeps it open.</summary>
        protected virtual void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            if (!Modal) Close();
        }

        /// <summary>Closes the form with Cancel, unless a handler already chose another result.</summary>
        protected virtual void btnCancel_Click(object sender, EventArgs e)
        {
            if (DialogResult == DialogResult.None) DialogResult = DialogResult.Cancel;
            if (!Modal) Close();
        }

        /// <summary>Applies the grid's current sort order again, after its list changed.</summary>
        protected void ReSort(DataGridView grid)
        {
            if (grid.SortedColumn != null)
                grid.Sort(grid.SortedColumn, grid.SortOrder == SortOrder.Descending ? System.ComponentModel.ListSortDirection.Descending : System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>Sorts again and makes the row of item the current one.</summary>
        protected void ReSort(DataGridView grid, object item)
        {
            ReSort(grid);
            var row = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => Equals(r.DataBoundItem, item));
            var cell = row?.Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
            if (cell != null) grid.CurrentCell = cell;
        }

        protected void StartProgress(int maximum)
        {
            progressBar1.Style = ProgressBarStyle.Blocks;
            progressBar1.Maximum = maximum;
            progressBar1.Value = 0;
            progressBar1.Visible = true;
        }

        protected void StartProgressWithoutMax()
        {
            progressBar1.Style = ProgressBarStyle.Marquee;
            progressBar1.Visible = true;
        }

        protected void SetProgessValue(int value)
        {
            progressBar1.Value = Math.Max(progressBar1.Minimum, Math.Min(value, progressBar1.Maximum));
        }

        protected void EndProgress()
        {
            progressBar1.Visible = false;
        }

        /// <summary>
        /// Makes the controls under parent read-only (text boxes, grids) or disabled (other inputs)
        /// and leaves only the Close button.
        /// </summary>
        protected void EnableReadOnlyMode(Control parent)
        {
            ShowBtnOkCancel = false;
            ShowBtnCloseAsOkBtn = true;
            foreach (Control c in parent.Controls)
            {
                if (c is TextBoxBase) ((TextBoxBase)c).ReadOnly = true;
                else if (c is DataGridView) ((DataGridView)c).ReadOnly = true;
                else if (c is ButtonBase || c is ListControl || c is UpDownBase || c is DateTimePicker) c.Enabled = c == btnClose;
                else EnableReadOnlyMode(c);
            }
        }
    }
}
