/*
 * Edits one Channel in a modal dialog: its name, water loss coefficient, inlet and outlet water
 * containers, its channel reaches, and a read-only list of the connectors attached to those
 * reaches. The constructor wraps the channel in a GenericObjectView, which every handler then
 * uses. Load fills the binding sources. The Add, Edit and Remove buttons manage reaches through
 * DlgChannelReachDetails. Both OK and Add validate and save through saveObject first, which keeps
 * the dialog open on errors. Double-clicking a connector row opens the detail dialog that matches
 * its connector type.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using CalviNor.HydraulicStructures.Business;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using PT.FrameworkIntegration.DAL;
using CalviNor.Utils;
using CalviNor.HydraulicStructures.UI.Properties;
using AGC = CalviNor.Generic.UI.Controls;


#endregion

namespace CalviNor.HydraulicStructures.UI
{
    public class DlgChannelDetails : GenericDetailForm
    {
        /// <summary>
        /// Holds the channel being edited; its BusinessObject is the data behind
        /// domainBindingSource and the source of the reach list.
        /// </summary>
        private GenericObjectView<Channel> domainObjectOV;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelName;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxName;
        /// <summary>
        /// Bound to the Channel; the name and coefficient text boxes and both combo boxes bind
        /// their values to its properties.
        /// </summary>
        private System.Windows.Forms.BindingSource domainBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainerBackground;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainerBottom;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup3;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonEditChannelReach;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView subDomainKryptonDataGridView;
        /// <summary>
        /// Feeds the reach grid from a separate sorted list, so adding or removing a reach must
        /// update both the channel and this source.
        /// </summary>
        private System.Windows.Forms.BindingSource subDomainBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonRemove;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonAdd;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup4;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView kryptonDataGridView1;
        private System.Windows.Forms.BindingSource waterObjectConnectorBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView kryptonDataGridView2;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxTo;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxFrom;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn connectorTypeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fromDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn toDataGridViewTextBoxColumn;
        /// <summary>
        /// The From and To combo boxes each get their own source and their own list, so they do not
        /// share one current position and can select different containers.
        /// </summary>
        private System.Windows.Forms.BindingSource waterContainerFrom;
        private System.Windows.Forms.BindingSource waterContainerTo;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn descriptionDataGridViewTextBoxColumn;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Stores the scope before building the object view. The view gets every channel from the
        /// DAL and the channel validator, which saveObject later runs.
        /// </summary>
        public DlgChannelDetails(ISessionScope scope, Channel domainObject)
            : base()
        {
            InitializeComponent();
            this.scope = scope;

            IHydraulicStructuresDAL dal = new HydraulicStructuresDAL(scope);

            //initialize object view
            domainObjectOV = new GenericObjectView<Channel>(scope,
                domainObject,
                dal.Channel.GetAll(),
                ObjectValidator.ValidateChannel);

        }

        //-------------------------------------------------
        private void DlgChannelDetails_Load(object sender, System.EventArgs e)
        {
            IHydraulicStructuresDAL dal = new HydraulicStructuresDAL(scope);

            var channelReaches = domainObjectOV.BusinessObject.ReachesBindingList;

            foreach (ChannelReach ch in channelReaches)
            {
                //update the ExternalID of the channel reache if empty, extract it from the channel reach name
                if (String.IsNullOrEmpty(ch.ExternalID) && ch.Name.Contains("ID="))
                {
                    // Takes the text between the first '=' and the next ')'; for example, a name
                    // "Reach (ID=R12)" yields "R12". The reach is saved at once through the scope,
                    // whether or not the dialog is later confirmed.
                    ch.ExternalID = ch.Name.Split('=')[1].Split(')')[0];
                    this.scope.SaveOrUpdate(ch);
                }


            }
            //end update

            this.waterContainerFrom.DataSource = dal.WaterContainer.GetAllQueryable().OrderBy(x => x.Name).ToList();
            this.waterContainerTo.DataSource = dal.WaterContainer.GetAllQueryable().OrderBy(x => x.Name).ToList();
            domainBindingSource.DataSource = domainObjectOV.BusinessObject;

            // The handler is subscribed before the DataSource is assigned so that it reacts to the
            // new list. The explicit call below makes sure a channel with no reaches starts with
            // the grid and the Edit and Remove buttons disabled.
            subDomainBindingSource.CurrentChanged += new EventHandler(subDomainBindingSource_CurrentChanged);
            // The reaches are copied in ascending ID order into a sortable list, so the grid's
            // order does not follow the channel's own collection.
            subDomainBindingSource.DataSource = new SortableBindingList<ChannelReach>(domainObjectOV.BusinessObject.Reaches.OrderBy(c => c.ID));

            if (domainObjectOV.BusinessObject.Reaches.Count == 0)
                subDomainBindingSource_CurrentChanged(null, null);

            // Loads all connectors and keeps, in memory, those whose From or To is one of this
            // channel's reaches.
            var allWaterObjectConnectors = dal.WaterObjectConnector.GetAll().Where(x => channelReaches.Contains(x.From) || channelReaches.Contains(x.To)).ToList();

            this.waterObjectConnectorBindingSource.DataSource = allWaterObjectConnectors.OrderBy(x => x.From.Name).ToList();

        }

        /// <summary>
        /// Checks the channel's own Reaches count, not the binding source, to decide whether the
        /// grid and the Edit and Remove buttons are usable. When the count is zero, the grid's rows
        /// are cleared as well.
        /// </summary>
        private void subDomainBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (domainObjectOV.BusinessObject.Reaches.Count > 0)
            {
                this.subDomainKryptonDataGridView.Enabled = true;
                this.kryptonButtonEditChannelReach.Enabled = true;
                this.kryptonButtonRemove.Enabled = true;
            }
            else
            {
                this.subDomainKryptonDataGridView.Enabled = false;
                this.kryptonButtonEditChannelReach.Enabled = false;
                this.kryptonButtonRemove.Enabled = false;
                this.subDomainBindingSource.Clear();
            }

        }


        /// <summary>
        /// Only after saveObject succeeds are the combo selections copied into InletContainer and
        /// OutletContainer and the base OK handling run. If the selection is not a WaterContainer,
        /// the property becomes null.
        /// </summary>
        protected override void btnOK_Click(object sender, System.EventArgs e)
        {
            if (this.saveObject())   
            {
                domainObjectOV.BusinessObject.InletContainer = kryptonComboBoxFrom.SelectedItem as WaterContainer;
                domainObjectOV.BusinessObject.OutletContainer = kryptonComboBoxTo.SelectedItem as WaterContainer;
            
            
                base.btnOK_Click(sender, e);
            }
            else//validation errors
            {
            }
        }

        /// <summary>
        /// The channel must validate and save before a reach can be added. The new reach joins the
        /// channel and the grid only if its dialog returns OK.
        /// </summary>
        private void kryptonButtonAdd_Click(object sender, System.EventArgs e)
        {
            if (!saveObject())
                return;

            ChannelReach newCode = new ChannelReach();
            DlgChannelReachDetails dlg = new DlgChannelReachDetails(scope, newCode);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                domainObjectOV.BusinessObject.AddChannelReach(newCode);
                this.subDomainBindingSource.Add(newCode);
            }
        }

        /// <summary>
        /// On Cancel, scope.Refresh reloads the reach from the store and discards edits made in the
        /// child dialog. In both branches the current row is redrawn.
        /// </summary>
        private void kryptonButtonEditChannelReach_Click(object sender, System.EventArgs e)
        {
            ChannelReach channelReach = subDomainBindingSource.Current as ChannelReach;
            DlgChannelReachDetails dlg = new DlgChannelReachDetails(scope, channelReach);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                subDomainBindingSource.ResetCurrentItem();
            }
            else
            {
                scope.Refresh(channelReach);
                subDomainBindingSource.ResetCurrentItem();
            }

        }

        /// <summary>
        /// The reach is removed from the channel first. The grid item is removed only while reaches
        /// remain; after the last one is removed, the source's bindings are reset instead.
        /// </summary>
        private void kryptonButtonRemove_Click(object sender, System.EventArgs e)
        {
            ChannelReach cr = subDomainBindingSource.Current as ChannelReach;
            domainObjectOV.BusinessObject.RemoveChannelReach(cr);
            if (domainObjectOV.BusinessObject.Reaches.Count > 0)
                this.subDomainBindingSource.Remove(cr);
            else
                this.subDomainBindingSource.ResetBindings(false);

        }

        /// <summary>
        /// ValidateAndSaveObject returns String.Empty on success, and any other message is shown as
        /// an error. Setting DialogResult to None keeps the modal dialog open when this runs from
        /// the OK button.
        /// </summary>
        private bool saveObject()
        {
            string errorMessage = domainObjectOV.ValidateAndSaveObject();

            if (errorMessage != String.Empty)
            {
                MessageBoxHandler.ShowErrorMessage(errorMessage, AGC.Properties.Resources.DlgChannelDetails_saveObject_Invalid_Channel);
                this.DialogResult = DialogResult.None;

                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Relies on full-row selection to make the clicked row the binding source's Current. It
        /// casts the row to the subclass that matches ConnectorType. Connector types other than
        /// these three do nothing. Each dialog is disposed after it closes.
        /// </summary>
        private void kryptonDataGridView2_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            WaterObjectConnector connectorRow = (waterObjectConnectorBindingSource.Current as WaterObjectConnector);

            if (connectorRow.ConnectorType == WaterObjectConnector.ConnectorTypes.ManualGate)
            {
                DlgManualGateDetails dlg = new DlgManualGateDetails(scope, connectorRow as ManualGate, true);
                dlg.ShowDialog();
                dlg.Dispose();
            }
            else if (connectorRow.ConnectorType == WaterObjectConnector.ConnectorTypes.PumpingStation)
            {
                DlgPumpingStationDetails dlg = new DlgPumpingStationDetails(scope, connectorRow as PumpingStation, true);
                dlg.ShowDialog();
                dlg.Dispose();
            }
            else if (connectorRow.ConnectorType == WaterObjectConnector.ConnectorTypes.AutomaticGate)
            {
                DlgAutomaticGateDetails dlg = new DlgAutomaticGateDetails(scope, connectorRow as AutomaticGate, true);
                dlg.ShowDialog();
                dlg.Dispose();
            }
        }

        /// <summary>
        /// Releases the designer's component container, which owns the binding sources, before the
        /// base form disposes.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgChannelDetails));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.domainBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonComboBoxTo = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.waterContainerTo = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonComboBoxFrom = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.waterContainerFrom = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonHeaderGroup4 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonDataGridView2 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fromDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.waterObjectConnectorBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonDataGridView1 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabelName = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBoxName = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonSplitContainerBackground = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonSplitContainerBottom = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.subDomainKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descriptionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.subDomainBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonButtonRemove = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonButtonAdd = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonButtonEditChannelReach = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.domainBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterContainerTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterContainerFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4.Panel)).BeginInit();
            this.kryptonHeaderGroup4.Panel.SuspendLayout();
            this.kryptonHeaderGroup4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterObjectConnectorBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground.Panel1)).BeginInit();
            this.kryptonSplitContainerBackground.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground.Panel2)).BeginInit();
            this.kryptonSplitContainerBackground.Panel2.SuspendLayout();
            this.kryptonSplitContainerBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBottom.Panel1)).BeginInit();
            this.kryptonSplitContainerBottom.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBottom.Panel2)).BeginInit();
            this.kryptonSplitContainerBottom.Panel2.SuspendLayout();
            this.kryptonSplitContainerBottom.SuspendLayout();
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
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBox1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonComboBoxTo);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonComboBoxFrom);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonHeaderGroup4);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabelName);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBoxName);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonTextBox1
            // 
            this.kryptonTextBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.domainBindingSource, "WaterLossCoeficient", true));
            resources.ApplyResources(this.kryptonTextBox1, "kryptonTextBox1");
            this.kryptonTextBox1.Name = "kryptonTextBox1";
            // 
            // domainBindingSource
            // 
            this.domainBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.Channel);
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // kryptonComboBoxTo
            // 
            this.kryptonComboBoxTo.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.domainBindingSource, "OutletContainer", true));
            this.kryptonComboBoxTo.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.domainBindingSource, "OutletContainer", true));
            this.kryptonComboBoxTo.DataSource = this.waterContainerTo;
            this.kryptonComboBoxTo.DropDownWidth = 173;
            resources.ApplyResources(this.kryptonComboBoxTo, "kryptonComboBoxTo");
            this.kryptonComboBoxTo.Name = "kryptonComboBoxTo";
            // 
            // waterContainerTo
            // 
            this.waterContainerTo.DataSource = typeof(CalviNor.HydraulicStructures.Domain.WaterContainer);
            // 
            // kryptonComboBoxFrom
            // 
            this.kryptonComboBoxFrom.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.domainBindingSource, "InletContainer", true));
            this.kryptonComboBoxFrom.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.domainBindingSource, "InletContainer", true));
            this.kryptonComboBoxFrom.DataSource = this.waterContainerFrom;
            this.kryptonComboBoxFrom.DropDownWidth = 173;
            resources.ApplyResources(this.kryptonComboBoxFrom, "kryptonComboBoxFrom");
            this.kryptonComboBoxFrom.Name = "kryptonComboBoxFrom";
            // 
            // waterContainerFrom
            // 
            this.waterContainerFrom.DataSource = typeof(CalviNor.HydraulicStructures.Domain.WaterContainer);
            // 
            // kryptonHeaderGroup4
            // 
            this.kryptonHeaderGroup4.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup4.HeaderVisibleSecondary = false;
            resources.ApplyResources(this.kryptonHeaderGroup4, "kryptonHeaderGroup4");
            this.kryptonHeaderGroup4.Name = "kryptonHeaderGroup4";
            // 
            // kryptonHeaderGroup4.Panel
            // 
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonDataGridView2);
            this.kryptonHeaderGroup4.Panel.Controls.Add(this.kryptonDataGridView1);
            this.kryptonHeaderGroup4.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup4.ValuesPrimary.Heading");
            this.kryptonHeaderGroup4.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup4.ValuesPrimary.Image")));
            // 
            // kryptonDataGridView2
            // 
            this.kryptonDataGridView2.AllowUserToAddRows = false;
            this.kryptonDataGridView2.AllowUserToDeleteRows = false;
            this.kryptonDataGridView2.AutoGenerateColumns = false;
            this.kryptonDataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.kryptonDataGridView2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.fromDataGridViewTextBoxColumn,
            this.toDataGridViewTextBoxColumn});
            this.kryptonDataGridView2.DataSource = this.waterObjectConnectorBindingSource;
            resources.ApplyResources(this.kryptonDataGridView2, "kryptonDataGridView2");
            this.kryptonDataGridView2.Name = "kryptonDataGridView2";
            this.kryptonDataGridView2.ReadOnly = true;
            this.kryptonDataGridView2.RowHeadersVisible = false;
            this.kryptonDataGridView2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.kryptonDataGridView2.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.kryptonDataGridView2_CellContentDoubleClick);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Name";
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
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
            // waterObjectConnectorBindingSource
            // 
            this.waterObjectConnectorBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.WaterObjectConnector);
            // 
            // kryptonDataGridView1
            // 
            this.kryptonDataGridView1.AllowUserToAddRows = false;
            this.kryptonDataGridView1.AllowUserToDeleteRows = false;
            this.kryptonDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.kryptonDataGridView1, "kryptonDataGridView1");
            this.kryptonDataGridView1.Name = "kryptonDataGridView1";
            this.kryptonDataGridView1.ReadOnly = true;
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
            this.kryptonSplitContainerBackground.Panel2.Controls.Add(this.kryptonSplitContainerBottom);
            // 
            // kryptonSplitContainerBottom
            // 
            this.kryptonSplitContainerBottom.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.kryptonSplitContainerBottom, "kryptonSplitContainerBottom");
            this.kryptonSplitContainerBottom.Name = "kryptonSplitContainerBottom";
            // 
            // kryptonSplitContainerBottom.Panel1
            // 
            this.kryptonSplitContainerBottom.Panel1.Controls.Add(this.kryptonHeaderGroup2);
            // 
            // kryptonSplitContainerBottom.Panel2
            // 
            this.kryptonSplitContainerBottom.Panel2.Controls.Add(this.kryptonHeaderGroup3);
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
            this.subDomainKryptonDataGridView.ColumnHeadersVisible = false;
            this.subDomainKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn,
            this.descriptionDataGridViewTextBoxColumn});
            this.subDomainKryptonDataGridView.DataSource = this.subDomainBindingSource;
            resources.ApplyResources(this.subDomainKryptonDataGridView, "subDomainKryptonDataGridView");
            this.subDomainKryptonDataGridView.MultiSelect = false;
            this.subDomainKryptonDataGridView.Name = "subDomainKryptonDataGridView";
            this.subDomainKryptonDataGridView.ReadOnly = true;
            this.subDomainKryptonDataGridView.RowHeadersVisible = false;
            this.subDomainKryptonDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.subDomainKryptonDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // descriptionDataGridViewTextBoxColumn
            // 
            this.descriptionDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.descriptionDataGridViewTextBoxColumn.DataPropertyName = "Description";
            resources.ApplyResources(this.descriptionDataGridViewTextBoxColumn, "descriptionDataGridViewTextBoxColumn");
            this.descriptionDataGridViewTextBoxColumn.Name = "descriptionDataGridViewTextBoxColumn";
            this.descriptionDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // subDomainBindingSource
            // 
            this.subDomainBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.ChannelReach);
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
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButtonRemove);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButtonAdd);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.kryptonButtonEditChannelReach);
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // kryptonButtonRemove
            // 
            resources.ApplyResources(this.kryptonButtonRemove, "kryptonButtonRemove");
            this.kryptonButtonRemove.Name = "kryptonButtonRemove";
            this.kryptonButtonRemove.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Delete;
            this.kryptonButtonRemove.Values.Text = resources.GetString("kryptonButtonRemove.Values.Text");
            this.kryptonButtonRemove.Click += new System.EventHandler(this.kryptonButtonRemove_Click);
            // 
            // kryptonButtonAdd
            // 
            resources.ApplyResources(this.kryptonButtonAdd, "kryptonButtonAdd");
            this.kryptonButtonAdd.Name = "kryptonButtonAdd";
            this.kryptonButtonAdd.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Add;
            this.kryptonButtonAdd.Values.Text = resources.GetString("kryptonButtonAdd.Values.Text");
            this.kryptonButtonAdd.Click += new System.EventHandler(this.kryptonButtonAdd_Click);
            // 
            // kryptonButtonEditChannelReach
            // 
            resources.ApplyResources(this.kryptonButtonEditChannelReach, "kryptonButtonEditChannelReach");
            this.kryptonButtonEditChannelReach.Name = "kryptonButtonEditChannelReach";
            this.kryptonButtonEditChannelReach.Values.Image = global::CalviNor.HydraulicStructures.UI.Properties.Resources.Edit;
            this.kryptonButtonEditChannelReach.Values.Text = resources.GetString("kryptonButtonEditChannelReach.Values.Text");
            this.kryptonButtonEditChannelReach.Click += new System.EventHandler(this.kryptonButtonEditChannelReach_Click);
            // 
            // DlgChannelDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgChannelDetails";
            this.Load += new System.EventHandler(this.DlgChannelDetails_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.domainBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterContainerTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterContainerFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4.Panel)).EndInit();
            this.kryptonHeaderGroup4.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup4)).EndInit();
            this.kryptonHeaderGroup4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterObjectConnectorBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground.Panel1)).EndInit();
            this.kryptonSplitContainerBackground.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground.Panel2)).EndInit();
            this.kryptonSplitContainerBackground.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBackground)).EndInit();
            this.kryptonSplitContainerBackground.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBottom.Panel1)).EndInit();
            this.kryptonSplitContainerBottom.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBottom.Panel2)).EndInit();
            this.kryptonSplitContainerBottom.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainerBottom)).EndInit();
            this.kryptonSplitContainerBottom.ResumeLayout(false);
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
        #endregion
    }
}
