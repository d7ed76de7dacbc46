/*
 * Shows one water consumer for editing and saves it through a validating object view. The
 * constructor builds the data access layer and the view on the same scope. Load then points the
 * binding sources and combo boxes at the view's object and at the stored water containers. OK
 * copies the chosen source into the object, then validates and saves it. View opens the selected
 * flow time series in a monthly series dialog. Load and both handlers rely on the two fields the
 * constructor fills.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using CalviNor.HydraulicStructures.Business;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.HydraulicStructures.UI.Properties;

using CalviNor.Utils;
using CalviNor.Shared.Domain;
using CalviNor.Shared.UI;
using ComponentFactory.Krypton.Toolkit;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.HydraulicStructures.UI
{
    /// <summary>
    /// Edits one GenericWaterConsumer in the given session scope. Name, Description and consumer
    /// type are data-bound; the water source is copied in by hand on OK.
    /// </summary>
    public class DlgGenericWaterConsumerDetails : CalviNor.Generic.UI.Controls.GenericDetailForm
    {
        /// <summary>
        /// Holds the object that every binding, the source copy and the save act on, and returns
        /// the message that decides whether OK closes the dialog.
        /// </summary>
        private GenericObjectView<GenericWaterConsumer> domainObjectOV;
        /// <summary>
        /// Serves both the consumer list passed to the view and the water container list loaded
        /// into the source combo.
        /// </summary>
        private IHydraulicStructuresDAL hydraulicStructuresDAL;

        private KryptonHeaderGroup kryptonHeaderGroup1;
        private KryptonRichTextBox kryptonRichTextBox1;
        private KryptonLabel kryptonLabelDescription;
        private KryptonLabel kryptonLabelName;
        private KryptonTextBox kryptonTextBoxName;
        private BindingSource domainBindingSource;
        private KryptonSplitContainer kryptonSplitContainerBackground;
        private KryptonSplitContainer kryptonSplitContainerSecondary;
        private KryptonHeaderGroup kryptonHeaderGroup2;
        private KryptonDataGridView subDomainKryptonDataGridView;
        private BindingSource subDomainBindingSource;
        private KryptonHeaderGroup kryptonHeaderGroup3;
        private KryptonButton kryptonButtonView;
        private KryptonComboBox kryptonComboBoxWaterConsumeTypes;
        private KryptonLabel kryptonLabel1;
        private KryptonComboBox kryptonComboBoxWaterSource;
        private BindingSource genericWaterConsumerBindingSource;
        private KryptonLabel kryptonLabel2;
        private DataGridViewTextBoxColumn SimulationScenario;
        private DataGridViewTextBoxColumn parameterNameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn timeSeriesTypeNameDataGridViewTextBoxColumn;
        private IContainer components = null;

        /// <summary>
        /// InitializeComponent runs first so the controls and binding sources exist. The scope is
        /// then shared with the data access layer and the view.
        /// </summary>
        public DlgGenericWaterConsumerDetails(ISessionScope scope, GenericWaterConsumer domainObject)
        {
            InitializeComponent();
            this.scope = scope;
            DomainObject = domainObject;
            // The data access layer must exist before the view, because the view's consumer list
            // comes from it.
            hydraulicStructuresDAL = new HydraulicStructuresDAL(scope);
            domainObjectOV = new GenericObjectView<GenericWaterConsumer>(scope, domainObject, 
                hydraulicStructuresDAL.GenericWaterConsume.GetAll(),
                ObjectValidator.ValidateGenericWaterConsume);
        }

        private void DlgDomesticWaterUsageDetails_Load(object sender, EventArgs e)
        {
            // The enum list is filled before the object is bound at the next step, so the bound
            // GenericConsumerType lands in a filled list.
            kryptonComboBoxWaterConsumeTypes.DataSource = Enum.GetValues(typeof(GenericWaterConsumer.GenericConsumerTypes));

            // The bindings write Name, Description and consumer type back into this object as the
            // user edits, so OK sees the edits without copying them.
            domainBindingSource.DataSource = domainObjectOV.BusinessObject;
            // Feeds the read-only grid, whose current row is the series that the View button
            // opens.
            subDomainBindingSource.DataSource = domainObjectOV.BusinessObject.FlowTimeSeries;
            // This replaces the designer's data source, with containers listed by name.
            kryptonComboBoxWaterSource.DataSource = hydraulicStructuresDAL.WaterContainer.GetAllQueryable().OrderBy(x => x.Name).ToList();
            // When Source is null, the combo keeps whatever item setting its DataSource selected,
            // and OK saves that item.
            if (domainObjectOV.BusinessObject.Source != null)
            {
                // The stored source is selected only if it equals one of the loaded containers.
                kryptonComboBoxWaterSource.SelectedItem = domainObjectOV.BusinessObject.Source;
            }
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            // The source combo is not bound to the object, so its value is copied here before
            // validation. No selection, or an item that is not a WaterContainer, gives null.
            domainObjectOV.BusinessObject.Source = kryptonComboBoxWaterSource.SelectedItem as WaterContainer;
            // Runs after the source copy, so validation sees the combo's choice.
            String message = domainObjectOV.ValidateAndSaveObject();
            // An empty string means the object was saved. Any other value, null included, is shown
            // as the error.
            if (message != String.Empty)
            {
                // The dialog title is read from resources.
                MessageBox.Show(message, Resources.DlgGenericWaterConsumerDetails_btnOK_Click_Invalid_Field, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // None keeps the dialog open so the user can correct the field.
                DialogResult = DialogResult.None;
            }
            else
                base.btnOK_Click(sender, e);
        }

        /// <summary>
        /// Opens the series in the grid's current row for viewing.
        /// </summary>
        private void kryptonButtonView_Click(object sender, EventArgs e)
        {
            // This is null when the grid has no rows.
            TimeSeries dm = subDomainBindingSource.Current as TimeSeries;
            // 2592 and the dam³/month label are passed together.
            DlgMonthyCiclicTimeSeriesDetails dlg = new DlgMonthyCiclicTimeSeriesDetails(dm, domainObjectOV.BusinessObject.Name, 2592d, Resources.DlgGenericWaterConsumerDetails_kryptonButtonView_Click_dam3_month);
            // Modal, so the editor waits until the series dialog closes; its result is not read.
            dlg.ShowDialog();
        }

        /// <summary>
        /// The components container holds the three binding sources; the base call disposes the
        /// rest of the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Suspends layout while it builds three header groups: fields in the first, the series
        /// grid in the second and the View button in the third. The grid shows only its three
        /// declared columns, because AutoGenerateColumns is off.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgGenericWaterConsumerDetails));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonComboBoxWaterSource = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.genericWaterConsumerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonComboBoxWaterConsumeTypes = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.domainBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonRichTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonRichTextBox();
            this.kryptonLabelDescription = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabelName = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBoxName = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonSplitContainerBackground = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonSplitContainerSecondary = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.subDomainKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.SimulationScenario = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.parameterNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeSeriesTypeNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.subDomainBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonButtonView = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxWaterSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.genericWaterConsumerBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxWaterConsumeTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.domainBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground.Panel1)).BeginInit();
            this.kryptonSplitContainerBackground.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground.Panel2)).BeginInit();
            this.kryptonSplitContainerBackground.Panel2.SuspendLayout();
            this.kryptonSplitContainerBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerSecondary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerSecondary.Panel1)).BeginInit();
            this.kryptonSplitContainerSecondary.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerSecondary.Panel2)).BeginInit();
            this.kryptonSplitContainerSecondary.Panel2.SuspendLayout();
            this.kryptonSplitContainerSecondary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.subDomainKryptonDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.subDomainBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.kryptonSplitContainerBackground);
            resources.ApplyResources(this.panel1, "panel1");
            // 
            // kryptonHeaderGroup1
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonComboBoxWaterSource);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonComboBoxWaterConsumeTypes);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonRichTextBox1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabelDescription);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabelName);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBoxName);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonComboBoxWaterSource
            // 
            this.kryptonComboBoxWaterSource.DataSource = this.genericWaterConsumerBindingSource;
            this.kryptonComboBoxWaterSource.DisplayMember = "Description";
            this.kryptonComboBoxWaterSource.DropDownWidth = 274;
            resources.ApplyResources(this.kryptonComboBoxWaterSource, "kryptonComboBoxWaterSource");
            this.kryptonComboBoxWaterSource.Name = "kryptonComboBoxWaterSource";
            this.kryptonComboBoxWaterSource.ValueMember = "Description";
            // 
            // genericWaterConsumerBindingSource
            // 
            this.genericWaterConsumerBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.GenericWaterConsumer);
            // 
            // kryptonComboBoxWaterConsumeTypes
            // 
            this.kryptonComboBoxWaterConsumeTypes.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.domainBindingSource, "GenericConsumerType", true));
            this.kryptonComboBoxWaterConsumeTypes.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.domainBindingSource, "GenericConsumerType", true));
            this.kryptonComboBoxWaterConsumeTypes.DropDownWidth = 274;
            resources.ApplyResources(this.kryptonComboBoxWaterConsumeTypes, "kryptonComboBoxWaterConsumeTypes");
            this.kryptonComboBoxWaterConsumeTypes.Name = "kryptonComboBoxWaterConsumeTypes";
            // 
            // domainBindingSource
            // 
            this.domainBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.GenericWaterConsumer);
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonRichTextBox1
            // 
            this.kryptonRichTextBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.domainBindingSource, "Description", true));
            resources.ApplyResources(this.kryptonRichTextBox1, "kryptonRichTextBox1");
            this.kryptonRichTextBox1.Name = "kryptonRichTextBox1";
            // 
            // kryptonLabelDescription
            // 
            resources.ApplyResources(this.kryptonLabelDescription, "kryptonLabelDescription");
            this.kryptonLabelDescription.Name = "kryptonLabelDescription";
            this.kryptonLabelDescription.Values.Text = resources.GetString("kryptonLabelDescription.Values.Text");
            // 
            // kryptonLabelName
            // 
            resources.ApplyResources(this.kryptonLabelName, "kryptonLabelName");
            this.kryptonLabelName.Name = "kryptonLabelName";
            this.kryptonLabelName.Values.Text = resources.GetString("kryptonLabelName.Values.Text");
            // 
            // kryptonTextBoxName
            // 
            this.kryptonTextBoxName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.domainBindingSource, "Name", true));
            resources.ApplyResources(this.kryptonTextBoxName, "kryptonTextBoxName");
            this.kryptonTextBoxName.Name = "kryptonTextBoxName";
            // 
            // kryptonSplitContainerBackground
            // 
            this.kryptonSplitContainerBackground.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.kryptonSplitContainerBackground, "kryptonSplitContainerBackground");
            this.kryptonSplitContainerBackground.Name = "kryptonSplitContainerBackground";
            // 
            // kryptonSplitContainerBackground.Panel1
            // 
            this.kryptonSplitContainerBackground.Panel1.Controls.Add(this.kryptonHeaderGroup1);
            // 
            // kryptonSplitContainerBackground.Panel2
            // 
            this.kryptonSplitContainerBackground.Panel2.Controls.Add(this.kryptonSplitContainerSecondary);
            // 
            // kryptonSplitContainerSecondary
            // 
            this.kryptonSplitContainerSecondary.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.kryptonSplitContainerSecondary, "kryptonSplitContainerSecondary");
            this.kryptonSplitContainerSecondary.Name = "kryptonSplitContainerSecondary";
            // 
            // kryptonSplitContainerSecondary.Panel1
            // 
            this.kryptonSplitContainerSecondary.Panel1.Controls.Add(this.kryptonHeaderGroup2);
            // 
            // kryptonSplitContainerSecondary.Panel2
            // 
            this.kryptonSplitContainerSecondary.Panel2.Controls.Add(this.kryptonHeaderGroup3);
            // 
            // kryptonHeaderGroup2
            // 
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            // 
            // kryptonHeaderGroup2.Panel
            // 
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.subDomainKryptonDataGridView);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // subDomainKryptonDataGridView
            // 
            this.subDomainKryptonDataGridView.AllowUserToAddRows = false;
            this.subDomainKryptonDataGridView.AllowUserToDeleteRows = false;
            this.subDomainKryptonDataGridView.AllowUserToResizeRows = false;
            this.subDomainKryptonDataGridView.AutoGenerateColumns = false;
            this.subDomainKryptonDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.subDomainKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SimulationScenario,
            this.parameterNameDataGridViewTextBoxColumn,
            this.timeSeriesTypeNameDataGridViewTextBoxColumn});
            this.subDomainKryptonDataGridView.DataSource = this.subDomainBindingSource;
            resources.ApplyResources(this.subDomainKryptonDataGridView, "subDomainKryptonDataGridView");
            this.subDomainKryptonDataGridView.MultiSelect = false;
            this.subDomainKryptonDataGridView.Name = "subDomainKryptonDataGridView";
            this.subDomainKryptonDataGridView.ReadOnly = true;
            this.subDomainKryptonDataGridView.RowHeadersVisible = false;
            this.subDomainKryptonDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.subDomainKryptonDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // SimulationScenario
            // 
            this.SimulationScenario.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.SimulationScenario.DataPropertyName = "SimulationScenario";
            resources.ApplyResources(this.SimulationScenario, "SimulationScenario");
            this.SimulationScenario.Name = "SimulationScenario";
            this.SimulationScenario.ReadOnly = true;
            // 
            // parameterNameDataGridViewTextBoxColumn
            // 
            this.parameterNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.parameterNameDataGridViewTextBoxColumn.DataPropertyName = "ParameterName";
            this.parameterNameDataGridViewTextBoxColumn.FillWeight = 194.9239F;
            resources.ApplyResources(this.parameterNameDataGridViewTextBoxColumn, "parameterNameDataGridViewTextBoxColumn");
            this.parameterNameDataGridViewTextBoxColumn.Name = "parameterNameDataGridViewTextBoxColumn";
            this.parameterNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // timeSeriesTypeNameDataGridViewTextBoxColumn
            // 
            this.timeSeriesTypeNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.timeSeriesTypeNameDataGridViewTextBoxColumn.DataPropertyName = "TimeSeriesTypeName";
            this.timeSeriesTypeNameDataGridViewTextBoxColumn.FillWeight = 5.076141F;
            resources.ApplyResources(this.timeSeriesTypeNameDataGridViewTextBoxColumn, "timeSeriesTypeNameDataGridViewTextBoxColumn");
            this.timeSeriesTypeNameDataGridViewTextBoxColumn.Name = "timeSeriesTypeNameDataGridViewTextBoxColumn";
            this.timeSeriesTypeNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // subDomainBindingSource
            // 
            this.subDomainBindingSource.DataSource = typeof(CalviNor.Shared.Domain.TimeSeries);
            // 
            // kryptonHeaderGroup3
            // 
            resources.ApplyResources(this.kryptonHeaderGroup3, "kryptonHeaderGroup3");
            this.kryptonHeaderGroup3.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup3.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            // 
            // kryptonHeaderGroup3.Panel
            // 
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButtonView);
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // kryptonButtonView
            // 
            resources.ApplyResources(this.kryptonButtonView, "kryptonButtonView");
            this.kryptonButtonView.Name = "kryptonButtonView";
            this.kryptonButtonView.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Search;
            this.kryptonButtonView.Values.Text = resources.GetString("kryptonButtonView.Values.Text");
            this.kryptonButtonView.Click += new System.EventHandler(this.kryptonButtonView_Click);
            // 
            // DlgGenericWaterConsumerDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgGenericWaterConsumerDetails";
            this.Load += new System.EventHandler(this.DlgDomesticWaterUsageDetails_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxWaterSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.genericWaterConsumerBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxWaterConsumeTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.domainBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground.Panel1)).EndInit();
            this.kryptonSplitContainerBackground.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground.Panel2)).EndInit();
            this.kryptonSplitContainerBackground.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground)).EndInit();
            this.kryptonSplitContainerBackground.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerSecondary.Panel1)).EndInit();
            this.kryptonSplitContainerSecondary.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerSecondary.Panel2)).EndInit();
            this.kryptonSplitContainerSecondary.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerSecondary)).EndInit();
            this.kryptonSplitContainerSecondary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.subDomainKryptonDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.subDomainBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
