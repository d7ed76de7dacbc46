/*
 * Shows one channel reach for editing through WinForms data binding and saves it only when it
 * passes validation. The constructor wraps the reach in a GenericObjectView together with every
 * stored reach and the reach validator, then builds the controls. Load attaches the reach to its
 * binding source, fills the channel name and fills the connector grid. If the reach has a
 * cross-section, Load also rebinds the section boxes and enables the fields for its shape. OK
 * closes the dialog only when ValidateAndSaveObject returns an empty string, and double-clicking a
 * connector opens its own modal detail dialog in the same session scope. InitializeComponent must
 * run before Load, because Load reads the bindings it creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using PT.FrameworkIntegration.DAL;

using ComponentFactory.Krypton.Toolkit;

using CalviNor.Utils;
using CalviNor.Generic.UI.Controls;

using CalviNor.HydraulicStructures.Domain;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Business;

using System.Linq;


namespace CalviNor.HydraulicStructures.UI
{
    /// <summary>
    /// Detail dialog for one channel reach. It covers the reach's own fields, its cross-section
    /// geometry and the connectors attached to it.
    /// </summary>
    public class DlgChannelReachDetails : GenericDetailForm
    {
        /// <summary>
        /// Holds the reach being edited. Load reads BusinessObject from it and btnOK_Click saves
        /// through it, so both act on the same instance.
        /// </summary>
        private GenericObjectView<ChannelReach> domainObjectOV;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonRichTextBox kryptonRichTextBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelDescription;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelName;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxName;
        private System.Windows.Forms.BindingSource channelReachBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox3;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel9;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox7;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxChannel;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup3;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelCSType;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxCSType;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelGeometry1;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxGeometry2;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxGeometry3;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxGeometry1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelGeometry2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelGeometry3;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView kryptonDataGridView2;
        private System.Windows.Forms.BindingSource waterObjectConnectorBindingSource1;
        private System.Windows.Forms.DataGridViewTextBoxColumn connectorTypeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fromDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn toDataGridViewTextBoxColumn;
        /// <summary>
        /// Owns the two binding sources created with it in InitializeComponent and is released in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DlgChannelReachDetails(ISessionScope scope, ChannelReach domainObject)
        {
            // The scope is kept for Load and for the connector dialogs, which open in the same
            // session.
            this.scope = scope;
            DomainObject = domainObject;
            // This data access object is used here only to read all reaches for the view. Load
            // creates its own over the same scope.
            IHydraulicStructuresDAL dal = new HydraulicStructuresDAL(scope);
            // The view is built before InitializeComponent. It wraps the reach together with all
            // stored reaches and the reach validator, which ValidateAndSaveObject uses on OK.
            domainObjectOV =
                new GenericObjectView<ChannelReach>(scope, domainObject, dal.ChannelReach.GetAll(),
                    ObjectValidator.ValidateChannelReach);
            // Runs last in the constructor and creates the designer bindings that Load later reads
            // and partly replaces.
            InitializeComponent();
        }

        /// <summary>
        /// Wired to the form's Load event in InitializeComponent, so it runs once before the form
        /// is first shown.
        /// </summary>
        private void DlgChannelReachDetails_Load(object sender, EventArgs e)
        {
            IHydraulicStructuresDAL dal = new HydraulicStructuresDAL(scope);
            // The binding source is declared with the ChannelReach type at design time. Giving it
            // the instance here is what fills the bound text boxes.
            channelReachBindingSource.DataSource = domainObjectOV.BusinessObject;
            // This box has no binding. It gets the channel name once here and is read-only, so it
            // does not follow later changes to the reach's channel.
            kryptonTextBoxChannel.Text = domainObjectOV.BusinessObject.Channel.Name;
            // Materialised once with ToList, so the grid shows a snapshot taken at load time. It
            // holds every connector with this reach at either end, sorted by the name of its
            // upstream object.
            waterObjectConnectorBindingSource1.DataSource =
                dal.WaterObjectConnector.GetAllQueryable().Where(
                    x =>
                        x.From == domainObjectOV.BusinessObject ||
                        x.To == domainObjectOV.BusinessObject).OrderBy(x => x.From.Name).ToList();
            //cross section
            if (domainObjectOV.BusinessObject.CrossSection != null)
            {
                CrossSection cs = domainObjectOV.BusinessObject.CrossSection;
                // Mono binds no path through a property ("CrossSection.Geometry1") of a binding source: the section's boxes bind to the section.
                foreach (var box in new[] { kryptonTextBoxCSType, kryptonTextBoxGeometry1, kryptonTextBoxGeometry2, kryptonTextBoxGeometry3 })
                {
                    // BindingField is the last member of the designer path. For example,
                    // "CrossSection.Geometry1" gives "Geometry1" and
                    // "CrossSection.CrossSectionType" gives "CrossSectionType". Index 0 works
                    // because the designer gives each of these four boxes exactly one binding.
                    var member = box.DataBindings[0].BindingMemberInfo.BindingField;
                    // The old binding must be cleared first, because a control holds only one
                    // binding per property and adding a second "Text" binding throws.
                    box.DataBindings.Clear();
                    // The last argument turns formatting on, so the numeric or enum value is
                    // converted to and from text as in the designer bindings. When there is no
                    // cross-section, these boxes keep their designer bindings to the reach's
                    // binding source.
                    box.DataBindings.Add("Text", cs, member, true);
                }
                // The type and geometry controls are enabled only when a cross-section exists.
                // Otherwise they stay as the designer left them.
                kryptonLabelCSType.Enabled = true;
                // The designer leaves this box ReadOnly, so enabling it shows the type without
                // letting the user edit it.
                kryptonTextBoxCSType.Enabled = true;
                // Each shape enables and relabels only the geometry fields it uses: trapezoidal
                // uses 1 and 2, round uses 1 and irregular uses 1 to 3. Fields a shape does not
                // use keep their designer state.
                if (cs.CrossSectionType == CrossSection.CrossSectionTypes.Trapezoidal)
                {
                    kryptonLabelGeometry1.Enabled = true;
                    kryptonTextBoxGeometry1.Enabled = true;
                    // The resource text replaces the designer label text for as long as this
                    // dialog is open.
                    kryptonLabelGeometry1.Text = UI.Properties.Resources.DlgChannelReachDetails_DlgChannelReachDetails_Load_Height_;
                    kryptonLabelGeometry2.Enabled = true;
                    kryptonTextBoxGeometry2.Enabled = true;
                    kryptonLabelGeometry2.Text = UI.Properties.Resources.DlgChannelReachDetails_DlgChannelReachDetails_Load_Width_;
                }
                else if (cs.CrossSectionType == CrossSection.CrossSectionTypes.Round)
                {
                    kryptonLabelGeometry1.Enabled = true;
                    kryptonTextBoxGeometry1.Enabled = true;
                    kryptonLabelGeometry1.Text = UI.Properties.Resources.DlgChannelReachDetails_DlgChannelReachDetails_Load_Diameter_;
                }
                else if (cs.CrossSectionType == CrossSection.CrossSectionTypes.Irregular)
                {
                    kryptonLabelGeometry1.Enabled = true;
                    kryptonTextBoxGeometry1.Enabled = true;
                    // Irregular sections take their height caption from a different resource key
                    // than trapezoidal ones, so the two captions can differ.
                    kryptonLabelGeometry1.Text = UI.Properties.Resources.DlgChannelReachDetails_DlgChannelReachDetails_Load_Height;
                    kryptonLabelGeometry2.Enabled = true;
                    kryptonTextBoxGeometry2.Enabled = true;
                    kryptonLabelGeometry2.Text = UI.Properties.Resources.DlgChannelReachDetails_DlgChannelReachDetails_Load_Bottom_Width_;
                    kryptonLabelGeometry3.Enabled = true;
                    kryptonTextBoxGeometry3.Enabled = true;
                    kryptonLabelGeometry3.Text = UI.Properties.Resources.DlgChannelReachDetails_DlgChannelReachDetails_Load_Top_Width_;
                }
            }
        }

        /// <summary>
        /// The base OK handling runs only after the reach has validated and saved.
        /// </summary>
        protected override void btnOK_Click(object sender, EventArgs e)
        {
            // An empty string means validation and saving succeeded. Any other value is the
            // message to show.
            string res = domainObjectOV.ValidateAndSaveObject();
            // Any non-empty result, whether from validation or from saving, is treated as failure.
            if (res != string.Empty)
            {
                MessageBox.Show(res, UI.Properties.Resources.DlgChannelReachDetails_btnOK_Click_Invalid_Field,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Resetting DialogResult to None keeps the dialog open, so the user can correct
                // the field named in the message.
                DialogResult = System.Windows.Forms.DialogResult.None;
            }
            else
                base.btnOK_Click(sender, e);
        }

        /// <summary>
        /// Wired in InitializeComponent to the connector grid's CellContentDoubleClick. It fires
        /// only when cell content is double-clicked, not empty cell space.
        /// </summary>
        private void kryptonDataGridView1_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Current follows the grid's row because the grid is bound to this binding source.
            // With full-row select and multi-select off, this is the row that was clicked.
            WaterObjectConnector net = waterObjectConnectorBindingSource1.Current as WaterObjectConnector;
            // Only manual gates, pumping stations and automatic gates open a detail dialog. Other
            // connector types do nothing on double-click.
            if (net.ConnectorType == WaterObjectConnector.ConnectorTypes.Manual_Gate)
            {
                // Each child dialog is shown modally and disposed when it closes.
                using (DlgManualGateDetails dlg = new DlgManualGateDetails(scope, net as ManualGate, true))
                    dlg.ShowDialog();
            }
            else if (net.ConnectorType == WaterObjectConnector.ConnectorTypes.Pumping_Station)
            {
                using (
                    DlgPumpingStationDetails dlg = new DlgPumpingStationDetails(scope, net as PumpingStation, true)
                    ) dlg.ShowDialog();
            }
            else if (net.ConnectorType == WaterObjectConnector.ConnectorTypes.Automatic_Gate)
            {
                using (
                    DlgAutomaticGateDetails dlg = new DlgAutomaticGateDetails(scope, net as AutomaticGate, true)
                    ) dlg.ShowDialog();
            }
        }



        /// <summary>
        /// Disposes the components container, which owns the two binding sources, before the base
        /// form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, the container is skipped, because managed objects must not
            // be touched on that path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds three header groups: reach fields in group 1, the connector grid in group 2 and
        /// the cross-section fields in group 3, which sits inside group 1. Both binding sources get
        /// only a type here, and their data is set in Load. The grid has AutoGenerateColumns off
        /// and three read-only columns bound to Name, From and To. The ExternalName and
        /// cross-section type boxes are read-only, while Name, Description, Length, MaximumFlow and
        /// the three geometry boxes are editable. The cross-section boxes bind through the
        /// "CrossSection." path, which Load replaces when a section exists.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgChannelReachDetails));
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonDataGridView2 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fromDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.waterObjectConnectorBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonLabelCSType = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBoxCSType = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.channelReachBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabelGeometry1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBoxGeometry2 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonTextBoxGeometry3 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonTextBoxGeometry1 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabelGeometry2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabelGeometry3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel9 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBox7 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBox3 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonTextBoxChannel = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonRichTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonRichTextBox();
            this.kryptonLabelDescription = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabelName = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBoxName = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterObjectConnectorBindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.channelReachBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.kryptonHeaderGroup1);
            resources.ApplyResources(this.panel1, "panel1");
            // 
            // kryptonHeaderGroup2
            // 
            this.kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            // 
            // kryptonHeaderGroup2.Panel
            // 
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonDataGridView2);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // kryptonDataGridView2
            // 
            this.kryptonDataGridView2.AllowUserToAddRows = false;
            this.kryptonDataGridView2.AllowUserToDeleteRows = false;
            this.kryptonDataGridView2.AutoGenerateColumns = false;
            this.kryptonDataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.kryptonDataGridView2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn,
            this.fromDataGridViewTextBoxColumn,
            this.toDataGridViewTextBoxColumn});
            this.kryptonDataGridView2.DataSource = this.waterObjectConnectorBindingSource1;
            resources.ApplyResources(this.kryptonDataGridView2, "kryptonDataGridView2");
            this.kryptonDataGridView2.MultiSelect = false;
            this.kryptonDataGridView2.Name = "kryptonDataGridView2";
            this.kryptonDataGridView2.ReadOnly = true;
            this.kryptonDataGridView2.RowHeadersVisible = false;
            this.kryptonDataGridView2.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.kryptonDataGridView2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.kryptonDataGridView2.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.kryptonDataGridView1_CellContentDoubleClick);
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // fromDataGridViewTextBoxColumn
            // 
            this.fromDataGridViewTextBoxColumn.DataPropertyName = "From";
            resources.ApplyResources(this.fromDataGridViewTextBoxColumn, "fromDataGridViewTextBoxColumn");
            this.fromDataGridViewTextBoxColumn.Name = "fromDataGridViewTextBoxColumn";
            this.fromDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // toDataGridViewTextBoxColumn
            // 
            this.toDataGridViewTextBoxColumn.DataPropertyName = "To";
            resources.ApplyResources(this.toDataGridViewTextBoxColumn, "toDataGridViewTextBoxColumn");
            this.toDataGridViewTextBoxColumn.Name = "toDataGridViewTextBoxColumn";
            this.toDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // waterObjectConnectorBindingSource1
            // 
            this.waterObjectConnectorBindingSource1.DataSource = typeof(CalviNor.HydraulicStructures.Domain.WaterObjectConnector);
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
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonHeaderGroup3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonHeaderGroup2);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel9);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBox7);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBox3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBox1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBoxChannel);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonRichTextBox1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabelDescription);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabelName);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBoxName);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonHeaderGroup3
            // 
            this.kryptonHeaderGroup3.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup3.HeaderVisibleSecondary = false;
            resources.ApplyResources(this.kryptonHeaderGroup3, "kryptonHeaderGroup3");
            this.kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            // 
            // kryptonHeaderGroup3.Panel
            // 
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabelCSType);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonTextBoxCSType);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabelGeometry1);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonTextBoxGeometry2);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonTextBoxGeometry3);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonTextBoxGeometry1);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabelGeometry2);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonLabelGeometry3);
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // kryptonLabelCSType
            // 
            resources.ApplyResources(this.kryptonLabelCSType, "kryptonLabelCSType");
            this.kryptonLabelCSType.Name = "kryptonLabelCSType";
            this.kryptonLabelCSType.Values.Text = resources.GetString("kryptonLabelCSType.Values.Text");
            // 
            // kryptonTextBoxCSType
            // 
            this.kryptonTextBoxCSType.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.channelReachBindingSource, "CrossSection.CrossSectionType", true));
            resources.ApplyResources(this.kryptonTextBoxCSType, "kryptonTextBoxCSType");
            this.kryptonTextBoxCSType.Name = "kryptonTextBoxCSType";
            this.kryptonTextBoxCSType.ReadOnly = true;
            // 
            // channelReachBindingSource
            // 
            this.channelReachBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.ChannelReach);
            // 
            // kryptonLabelGeometry1
            // 
            resources.ApplyResources(this.kryptonLabelGeometry1, "kryptonLabelGeometry1");
            this.kryptonLabelGeometry1.Name = "kryptonLabelGeometry1";
            this.kryptonLabelGeometry1.Values.Text = resources.GetString("kryptonLabelGeometry1.Values.Text");
            // 
            // kryptonTextBoxGeometry2
            // 
            this.kryptonTextBoxGeometry2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.channelReachBindingSource, "CrossSection.Geometry2", true));
            resources.ApplyResources(this.kryptonTextBoxGeometry2, "kryptonTextBoxGeometry2");
            this.kryptonTextBoxGeometry2.Name = "kryptonTextBoxGeometry2";
            // 
            // kryptonTextBoxGeometry3
            // 
            this.kryptonTextBoxGeometry3.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.channelReachBindingSource, "CrossSection.Geometry3", true));
            resources.ApplyResources(this.kryptonTextBoxGeometry3, "kryptonTextBoxGeometry3");
            this.kryptonTextBoxGeometry3.Name = "kryptonTextBoxGeometry3";
            // 
            // kryptonTextBoxGeometry1
            // 
            this.kryptonTextBoxGeometry1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.channelReachBindingSource, "CrossSection.Geometry1", true));
            resources.ApplyResources(this.kryptonTextBoxGeometry1, "kryptonTextBoxGeometry1");
            this.kryptonTextBoxGeometry1.Name = "kryptonTextBoxGeometry1";
            // 
            // kryptonLabelGeometry2
            // 
            resources.ApplyResources(this.kryptonLabelGeometry2, "kryptonLabelGeometry2");
            this.kryptonLabelGeometry2.Name = "kryptonLabelGeometry2";
            this.kryptonLabelGeometry2.Values.Text = resources.GetString("kryptonLabelGeometry2.Values.Text");
            // 
            // kryptonLabelGeometry3
            // 
            resources.ApplyResources(this.kryptonLabelGeometry3, "kryptonLabelGeometry3");
            this.kryptonLabelGeometry3.Name = "kryptonLabelGeometry3";
            this.kryptonLabelGeometry3.Values.Text = resources.GetString("kryptonLabelGeometry3.Values.Text");
            // 
            // kryptonLabel9
            // 
            resources.ApplyResources(this.kryptonLabel9, "kryptonLabel9");
            this.kryptonLabel9.Name = "kryptonLabel9";
            this.kryptonLabel9.Values.Text = resources.GetString("kryptonLabel9.Values.Text");
            // 
            // kryptonTextBox7
            // 
            this.kryptonTextBox7.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.channelReachBindingSource, "Length", true));
            resources.ApplyResources(this.kryptonTextBox7, "kryptonTextBox7");
            this.kryptonTextBox7.Name = "kryptonTextBox7";
            // 
            // kryptonLabel5
            // 
            resources.ApplyResources(this.kryptonLabel5, "kryptonLabel5");
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
            // 
            // kryptonTextBox3
            // 
            this.kryptonTextBox3.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.channelReachBindingSource, "MaximumFlow", true));
            resources.ApplyResources(this.kryptonTextBox3, "kryptonTextBox3");
            this.kryptonTextBox3.Name = "kryptonTextBox3";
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
            // kryptonTextBox1
            // 
            this.kryptonTextBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.channelReachBindingSource, "ExternalName", true));
            resources.ApplyResources(this.kryptonTextBox1, "kryptonTextBox1");
            this.kryptonTextBox1.Name = "kryptonTextBox1";
            this.kryptonTextBox1.ReadOnly = true;
            // 
            // kryptonTextBoxChannel
            // 
            resources.ApplyResources(this.kryptonTextBoxChannel, "kryptonTextBoxChannel");
            this.kryptonTextBoxChannel.Name = "kryptonTextBoxChannel";
            this.kryptonTextBoxChannel.ReadOnly = true;
            // 
            // kryptonRichTextBox1
            // 
            this.kryptonRichTextBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.channelReachBindingSource, "Description", true));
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
            this.kryptonTextBoxName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.channelReachBindingSource, "Name", true));
            resources.ApplyResources(this.kryptonTextBoxName, "kryptonTextBoxName");
            this.kryptonTextBoxName.Name = "kryptonTextBoxName";
            // 
            // DlgChannelReachDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgChannelReachDetails";
            this.Load += new System.EventHandler(this.DlgChannelReachDetails_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterObjectConnectorBindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup3.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.channelReachBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
