/*
 * Shows the energy tariff schedule entries from the hydraulic structures data layer in a read-only
 * grid and lets the user add, edit or remove them through a details dialog. On load, the entries
 * are wrapped in a sortable binding list that feeds the binding source. The selection handler
 * keeps Edit and Remove enabled only while a row is current. Add and Edit hand the shared scope to
 * DlgEnergyTariffScheduleDetails, and Remove deletes and commits through that same scope. Leaving
 * through the cancel button is refused until the schedule times pass the overlap check.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalviNor.HydraulicStructures.Business;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.HydraulicStructures.UI.Properties;
using CalviNor.Utils;
using CalviNor.Utils.DAL;

namespace CalviNor.HydraulicStructures.UI
{
    public class DlgEnergyTariffSchedule : Generic.UI.Controls.GenericListView
    {
        /// <summary>
        /// Backing list for the grid, filled in the Load handler; add, remove and the overlap check
        /// all work on this same list, so it must stay the binding source's data source.
        /// </summary>
        IList<EnergyTariffSchedule> domainObjects;

        /// <summary>
        /// The first five columns bind description and formatted-time properties and set their own
        /// sizing; the later ones bind the raw and description properties by their generated names.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView domainKryptonDataGridView;
        private BindingSource domainBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn DaylightSavingTimePeriodDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn DayOfWeekDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn EnergyTariffScheduleTypeDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn TimeStartFormated;
        private System.Windows.Forms.DataGridViewTextBoxColumn TimeEndFormated;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeStartDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeStartFormatedDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeEndDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeEndFormatedDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dayOfWeekDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dayOfWeekDescriptionDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn daylightSavingTimePeriodDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn daylightSavingTimePeriodDescriptionDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn energyTariffScheduleTypeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn energyTariffScheduleTypeDescriptionDataGridViewTextBoxColumn;
        /// <summary>
        /// Owns the binding source so that Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DlgEnergyTariffSchedule()
        {
            InitializeComponent();
        }

        private void DlgEnergyTariffSchedule_Load(object sender, EventArgs e)
        {
            // Built over the base form's scope, which the details dialog, refresh, delete and
            // commit calls below also use.
            IHydraulicStructuresDAL energyTariffScheduleDAL = new HydraulicStructuresDAL(scope);
            domainObjects = new SortableBindingList<EnergyTariffSchedule>(energyTariffScheduleDAL.EnergyTariffSchedule.GetAll());
            // Subscribed before DataSource is assigned, so the change raised by that assignment
            // already sets the buttons; with an empty list Current is null and Edit and Remove
            // start disabled.
            domainBindingSource.CurrentChanged += domainBindingSource_CurrentChanged;
            domainBindingSource.DataSource = domainObjects;
        }

        void domainBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Any non-null current row enables both actions together; they never differ.
            if (domainBindingSource.Current != null)
            {
                btnEdit.Enabled = true;
                btnRemove.Enabled = true;
            }
            else
            {
                btnEdit.Enabled = false;
                btnRemove.Enabled = false;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The entity joins the list only if the dialog returns OK, so a cancelled add leaves
            // the grid untouched.
            var newEnergyTariffSchedule = new EnergyTariffSchedule();
            
            var dlg = new DlgEnergyTariffScheduleDetails(scope, newEnergyTariffSchedule);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                domainObjects.Add(newEnergyTariffSchedule);
                // Passing false rereads the items without rebuilding the column metadata, which
                // the new row does not change.
                domainBindingSource.ResetBindings(false);
                ReSort(domainKryptonDataGridView, newEnergyTariffSchedule);
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Edit is enabled only while Current is non-null, so this cast has a row to act on.
            var currentEnergyTariffSchedule = (EnergyTariffSchedule)domainBindingSource.Current;

            DlgEnergyTariffScheduleDetails dlg = new DlgEnergyTariffScheduleDetails(scope, currentEnergyTariffSchedule);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                domainBindingSource.ResetCurrentItem();
                ReSort(domainKryptonDataGridView, currentEnergyTariffSchedule);
            }
            else
            {
                // Passed to scope.Refresh before the row is redrawn, so the grid shows the object
                // as it stands after that call rather than as the cancelled dialog left it.
                scope.Refresh(currentEnergyTariffSchedule);
                domainBindingSource.ResetCurrentItem();
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            EnergyTariffSchedule currentEnergyTariffSchedule = (EnergyTariffSchedule)domainBindingSource.Current;

            DialogResult result = MessageBox.Show(Resources.DlgEnergyTariffSchedule_btnRemove_Click_Do_you_want_to_remove_, Resources.DlgEnergyTariffSchedule_btnRemove_Click_Remove, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);

            // Only Yes removes; No and Cancel both leave the list and scope as they were.
            if (result == DialogResult.Yes)
            {
                domainObjects.Remove(currentEnergyTariffSchedule);
                // An ID of zero is taken as not yet stored, so such an entry is only dropped from
                // the list; the commit still runs in both cases.
                if (currentEnergyTariffSchedule.ID != 0)
                    scope.Delete(currentEnergyTariffSchedule);
                scope.CommitWithoutClose();
            }
        }

        /// <summary>
        /// Validate scheduler time. They can not overlap
        /// </summary>
        /// <returns>true if there are no overlapped scheduler times and false if there are</returns>
        private bool validateEnergySchedulers()
        {
            // A null or empty message means no overlap; any other text is shown to the user as the
            // reason.
            String result = ObjectValidator.CheckEnergySchedulesTimes(domainObjects);
            if (!String.IsNullOrEmpty(result))
            {
                MessageBox.Show(result, Resources.DlgEnergyTariffSchedule_validateEnergySchedulers_Validation_fails, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }


        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult to None keeps the modal form open, so the user must resolve
            // overlapping times before the base cancel handling runs.
            if (validateEnergySchedulers())
                base.btnCancel_Click(sender, e);
            else
                DialogResult = DialogResult.None;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is only disposed on an explicit Dispose call, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgEnergyTariffSchedule));
            this.domainKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.DaylightSavingTimePeriodDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DayOfWeekDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EnergyTariffScheduleTypeDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TimeStartFormated = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TimeEndFormated = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.domainBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.timeStartDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeStartFormatedDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeEndDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeEndFormatedDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dayOfWeekDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dayOfWeekDescriptionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.daylightSavingTimePeriodDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.daylightSavingTimePeriodDescriptionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.energyTariffScheduleTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.energyTariffScheduleTypeDescriptionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).BeginInit();
            this.kryptonSplitContainer1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).BeginInit();
            this.kryptonSplitContainer1.Panel2.SuspendLayout();
            this.kryptonSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.domainKryptonDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.domainBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonSplitContainer1
            // 
            resources.ApplyResources(this.kryptonSplitContainer1, "kryptonSplitContainer1");
            // 
            // kryptonHeaderGroup1
            // 
            this.kryptonHeaderGroup1.HeaderVisiblePrimary = false;
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.domainKryptonDataGridView);
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonHeaderGroup2
            // 
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // btnAdd
            // 
            this.btnAdd.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Add;
            this.btnAdd.Values.Text = resources.GetString("btnAdd.Values.Text");
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Edit;
            this.btnEdit.Values.Text = resources.GetString("btnEdit.Values.Text");
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Delete;
            this.btnRemove.Values.Text = resources.GetString("btnRemove.Values.Text");
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            // 
            // domainKryptonDataGridView
            // 
            this.domainKryptonDataGridView.AllowUserToAddRows = false;
            this.domainKryptonDataGridView.AllowUserToDeleteRows = false;
            this.domainKryptonDataGridView.AllowUserToResizeRows = false;
            this.domainKryptonDataGridView.AutoGenerateColumns = false;
            this.domainKryptonDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.domainKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DaylightSavingTimePeriodDescription,
            this.DayOfWeekDescription,
            this.EnergyTariffScheduleTypeDescription,
            this.TimeStartFormated,
            this.TimeEndFormated,
            this.timeStartDataGridViewTextBoxColumn,
            this.timeStartFormatedDataGridViewTextBoxColumn,
            this.timeEndDataGridViewTextBoxColumn,
            this.timeEndFormatedDataGridViewTextBoxColumn,
            this.dayOfWeekDataGridViewTextBoxColumn,
            this.dayOfWeekDescriptionDataGridViewTextBoxColumn,
            this.daylightSavingTimePeriodDataGridViewTextBoxColumn,
            this.daylightSavingTimePeriodDescriptionDataGridViewTextBoxColumn,
            this.energyTariffScheduleTypeDataGridViewTextBoxColumn,
            this.energyTariffScheduleTypeDescriptionDataGridViewTextBoxColumn});
            this.domainKryptonDataGridView.DataSource = this.domainBindingSource;
            resources.ApplyResources(this.domainKryptonDataGridView, "domainKryptonDataGridView");
            this.domainKryptonDataGridView.MultiSelect = false;
            this.domainKryptonDataGridView.Name = "domainKryptonDataGridView";
            this.domainKryptonDataGridView.ReadOnly = true;
            this.domainKryptonDataGridView.RowHeadersVisible = false;
            this.domainKryptonDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.domainKryptonDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // DaylightSavingTimePeriodDescription
            // 
            this.DaylightSavingTimePeriodDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DaylightSavingTimePeriodDescription.DataPropertyName = "DaylightSavingTimePeriodDescription";
            resources.ApplyResources(this.DaylightSavingTimePeriodDescription, "DaylightSavingTimePeriodDescription");
            this.DaylightSavingTimePeriodDescription.Name = "DaylightSavingTimePeriodDescription";
            this.DaylightSavingTimePeriodDescription.ReadOnly = true;
            // 
            // DayOfWeekDescription
            // 
            this.DayOfWeekDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DayOfWeekDescription.DataPropertyName = "DayOfWeekDescription";
            resources.ApplyResources(this.DayOfWeekDescription, "DayOfWeekDescription");
            this.DayOfWeekDescription.Name = "DayOfWeekDescription";
            this.DayOfWeekDescription.ReadOnly = true;
            // 
            // EnergyTariffScheduleTypeDescription
            // 
            this.EnergyTariffScheduleTypeDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.EnergyTariffScheduleTypeDescription.DataPropertyName = "EnergyTariffScheduleTypeDescription";
            resources.ApplyResources(this.EnergyTariffScheduleTypeDescription, "EnergyTariffScheduleTypeDescription");
            this.EnergyTariffScheduleTypeDescription.Name = "EnergyTariffScheduleTypeDescription";
            this.EnergyTariffScheduleTypeDescription.ReadOnly = true;
            // 
            // TimeStartFormated
            // 
            this.TimeStartFormated.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.TimeStartFormated.DataPropertyName = "TimeStartFormated";
            resources.ApplyResources(this.TimeStartFormated, "TimeStartFormated");
            this.TimeStartFormated.Name = "TimeStartFormated";
            this.TimeStartFormated.ReadOnly = true;
            // 
            // TimeEndFormated
            // 
            this.TimeEndFormated.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.TimeEndFormated.DataPropertyName = "TimeEndFormated";
            resources.ApplyResources(this.TimeEndFormated, "TimeEndFormated");
            this.TimeEndFormated.Name = "TimeEndFormated";
            this.TimeEndFormated.ReadOnly = true;
            // 
            // domainBindingSource
            // 
            this.domainBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.EnergyTariffSchedule);
            // 
            // timeStartDataGridViewTextBoxColumn
            // 
            this.timeStartDataGridViewTextBoxColumn.DataPropertyName = "TimeStart";
            resources.ApplyResources(this.timeStartDataGridViewTextBoxColumn, "timeStartDataGridViewTextBoxColumn");
            this.timeStartDataGridViewTextBoxColumn.Name = "timeStartDataGridViewTextBoxColumn";
            this.timeStartDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // timeStartFormatedDataGridViewTextBoxColumn
            // 
            this.timeStartFormatedDataGridViewTextBoxColumn.DataPropertyName = "TimeStartFormated";
            resources.ApplyResources(this.timeStartFormatedDataGridViewTextBoxColumn, "timeStartFormatedDataGridViewTextBoxColumn");
            this.timeStartFormatedDataGridViewTextBoxColumn.Name = "timeStartFormatedDataGridViewTextBoxColumn";
            this.timeStartFormatedDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // timeEndDataGridViewTextBoxColumn
            // 
            this.timeEndDataGridViewTextBoxColumn.DataPropertyName = "TimeEnd";
            resources.ApplyResources(this.timeEndDataGridViewTextBoxColumn, "timeEndDataGridViewTextBoxColumn");
            this.timeEndDataGridViewTextBoxColumn.Name = "timeEndDataGridViewTextBoxColumn";
            this.timeEndDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // timeEndFormatedDataGridViewTextBoxColumn
            // 
            this.timeEndFormatedDataGridViewTextBoxColumn.DataPropertyName = "TimeEndFormated";
            resources.ApplyResources(this.timeEndFormatedDataGridViewTextBoxColumn, "timeEndFormatedDataGridViewTextBoxColumn");
            this.timeEndFormatedDataGridViewTextBoxColumn.Name = "timeEndFormatedDataGridViewTextBoxColumn";
            this.timeEndFormatedDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // dayOfWeekDataGridViewTextBoxColumn
            // 
            this.dayOfWeekDataGridViewTextBoxColumn.DataPropertyName = "DayOfWeek";
            resources.ApplyResources(this.dayOfWeekDataGridViewTextBoxColumn, "dayOfWeekDataGridViewTextBoxColumn");
            this.dayOfWeekDataGridViewTextBoxColumn.Name = "dayOfWeekDataGridViewTextBoxColumn";
            this.dayOfWeekDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // dayOfWeekDescriptionDataGridViewTextBoxColumn
            // 
            this.dayOfWeekDescriptionDataGridViewTextBoxColumn.DataPropertyName = "DayOfWeekDescription";
            resources.ApplyResources(this.dayOfWeekDescriptionDataGridViewTextBoxColumn, "dayOfWeekDescriptionDataGridViewTextBoxColumn");
            this.dayOfWeekDescriptionDataGridViewTextBoxColumn.Name = "dayOfWeekDescriptionDataGridViewTextBoxColumn";
            this.dayOfWeekDescriptionDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // daylightSavingTimePeriodDataGridViewTextBoxColumn
            // 
            this.daylightSavingTimePeriodDataGridViewTextBoxColumn.DataPropertyName = "DaylightSavingTimePeriod";
            resources.ApplyResources(this.daylightSavingTimePeriodDataGridViewTextBoxColumn, "daylightSavingTimePeriodDataGridViewTextBoxColumn");
            this.daylightSavingTimePeriodDataGridViewTextBoxColumn.Name = "daylightSavingTimePeriodDataGridViewTextBoxColumn";
            this.daylightSavingTimePeriodDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // daylightSavingTimePeriodDescriptionDataGridViewTextBoxColumn
            // 
            this.daylightSavingTimePeriodDescriptionDataGridViewTextBoxColumn.DataPropertyName = "DaylightSavingTimePeriodDescription";
            resources.ApplyResources(this.daylightSavingTimePeriodDescriptionDataGridViewTextBoxColumn, "daylightSavingTimePeriodDescriptionDataGridViewTextBoxColumn");
            this.daylightSavingTimePeriodDescriptionDataGridViewTextBoxColumn.Name = "daylightSavingTimePeriodDescriptionDataGridViewTextBoxColumn";
            this.daylightSavingTimePeriodDescriptionDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // energyTariffScheduleTypeDataGridViewTextBoxColumn
            // 
            this.energyTariffScheduleTypeDataGridViewTextBoxColumn.DataPropertyName = "EnergyTariffScheduleType";
            resources.ApplyResources(this.energyTariffScheduleTypeDataGridViewTextBoxColumn, "energyTariffScheduleTypeDataGridViewTextBoxColumn");
            this.energyTariffScheduleTypeDataGridViewTextBoxColumn.Name = "energyTariffScheduleTypeDataGridViewTextBoxColumn";
            this.energyTariffScheduleTypeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // energyTariffScheduleTypeDescriptionDataGridViewTextBoxColumn
            // 
            this.energyTariffScheduleTypeDescriptionDataGridViewTextBoxColumn.DataPropertyName = "EnergyTariffScheduleTypeDescription";
            resources.ApplyResources(this.energyTariffScheduleTypeDescriptionDataGridViewTextBoxColumn, "energyTariffScheduleTypeDescriptionDataGridViewTextBoxColumn");
            this.energyTariffScheduleTypeDescriptionDataGridViewTextBoxColumn.Name = "energyTariffScheduleTypeDescriptionDataGridViewTextBoxColumn";
            this.energyTariffScheduleTypeDescriptionDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgEnergyTariffSchedule";
            this.Load += new System.EventHandler(this.DlgEnergyTariffSchedule_Load);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).EndInit();
            this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).EndInit();
            this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
            this.kryptonSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.domainKryptonDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.domainBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
