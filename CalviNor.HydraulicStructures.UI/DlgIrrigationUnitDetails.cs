/*
 * A Windows Forms dialog for editing one irrigation unit. It edits the unit's name, description,
 * type and distribution loss, and for Block units its water source. It also lists the unit's
 * sub-units and can report the unit's crop distribution. The constructor loads the sub-units and
 * builds an object view over the shared scope. Load binds the controls to that view. OK copies the
 * two combo choices into the object, then validates and saves. The view button opens a nested
 * dialog on the same scope for the selected grid row. State shared across these steps is the
 * scope, the object view, the DAL and the "No Source" sentinel.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using PT.FrameworkIntegration.DAL;
using CalviNor.HydraulicStructures.Business;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.HydraulicStructures.UI.Config;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.Utils;
using System.Collections.Generic;
using CalviNor.Generic.UI.Controls;

namespace CalviNor.HydraulicStructures.UI
{
    /// <summary>
    /// Summary description for DlgIrrigationUnitDetails.
    /// </summary>
    public class DlgIrrigationUnitDetails : GenericDetailForm
    {
        /// <summary>
        /// Wraps the edited unit together with its sub-blocks and the validator method. Load binds
        /// to its BusinessObject, OK saves through it, and the crop-distribution task reads the
        /// unit from it.
        /// </summary>
        GenericObjectView<IrrigationUnit> domainObjectOV;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonRichTextBox kryptonRichTextBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelDescription;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabelName;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxName;
        private System.Windows.Forms.BindingSource domainBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer1;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer2;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup3;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView subDomainKryptonDataGridView;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        private System.Windows.Forms.BindingSource subDomainBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn hydrographsDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn irrigationUnitTypeDataGridViewTextBoxColumn;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxIrrigationUnitTypes;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonViewSubBlock;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxWaterSource;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButtonCropDistribution;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxDistributionLoss;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox kryptonCheckBox1;
        /// <summary>
        /// Created in the constructor over the same scope. It supplies the sub-block list there and
        /// the water-container list in Load.
        /// </summary>
        IHydraulicStructuresDAL hydraulicStructuresDAL;

        /// <summary>
        /// Sentinel entry that stands for "no source" in the water-source combo. OK maps it back to
        /// a null Source, and Load selects it when Source is null.
        /// </summary>
        ValleyDamedReservoir dummyReservoir = new ValleyDamedReservoir
            {
                Name = "No Source",
            };

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The scope is stored before the DAL and the object view are built, because both take it.
        /// The same scope is later passed to every child dialog opened from the grid, so parent and
        /// child edit objects held by one scope.
        /// </summary>
        public DlgIrrigationUnitDetails(ISessionScope scope, IrrigationUnit domainObject)
        {
            InitializeComponent();
            this.scope = scope;
            DomainObject = domainObject;
            hydraulicStructuresDAL = new HydraulicStructuresDAL(scope);
            // Loads SubUnits through the scope now, because Load reads the collection to fill the
            // grid.
            scope.InitializeLazyProperty(domainObject, "SubUnits");
            // The sub-block list goes to the object view along with
            // ObjectValidator.ValidateIrrigationUnit, so validation at OK time has the sub-blocks
            // available.
            IList<IrrigationUnit> subBlocks = hydraulicStructuresDAL.IrrigationUnit.GetAllSubBlocks(domainObject);
            domainObjectOV = new GenericObjectView<IrrigationUnit>(scope, domainObject, subBlocks, ObjectValidator.ValidateIrrigationUnit);
            
        }

        /// <summary>
        /// Binds the domain source first, so the name, description, distribution-loss and type
        /// controls bound in the designer show this unit's values before the combos are filled.
        /// </summary>
        private void DlgIrrigationUnitDetails_Load(object sender, EventArgs e)
        {
            domainBindingSource.DataSource = domainObjectOV.BusinessObject;
            // The grid is bound to a name-sorted copy, not to the SubUnits collection itself.
            subDomainBindingSource.DataSource = new SortableBindingList<IrrigationUnit>(domainObjectOV.BusinessObject.SubUnits.OrderBy(c => c.Name));
            // Opening details needs a current row, so the view button is enabled only when there
            // is at least one sub-unit.
            if (domainObjectOV.BusinessObject.SubUnits.Count > 0)
                kryptonButtonViewSubBlock.Enabled = true;
            // The type combo lists every enum value. SelectedItem is then set explicitly as well
            // as through the designer's SelectedItem binding, so the unit's own type ends up
            // selected after the DataSource change.
            kryptonComboBoxIrrigationUnitTypes.DataSource=Enum.GetValues(typeof(IrrigationUnit.IrrigationUnitTypes));
            kryptonComboBoxIrrigationUnitTypes.SelectedItem = domainObjectOV.BusinessObject.IrrigationUnitType;

            // The query is sorted by Name and materialised into a List so that the sentinel can be
            // inserted into it.
            var watercontainer = hydraulicStructuresDAL.WaterContainer.GetAllQueryable().OrderBy(x=>x.Name).ToList();
            // Insert at index 0 so the "No Source" choice is listed first, ahead of the
            // name-sorted containers. Every unit's source is listed, so OK keeps it (it reads the combo's choice).
            watercontainer.Insert(0, dummyReservoir);
            // Assigning DataSource moves the selection to the first item. The if/else at the end
            // of Load replaces that selection.
            kryptonComboBoxWaterSource.DataSource = watercontainer;
            // The water-source and distribution-loss fields are shown only for Block units.
            if (domainObjectOV.BusinessObject.IrrigationUnitType == IrrigationUnit.IrrigationUnitTypes.Block)
            {
                // Nothing in Load hides these four controls again. For other unit types they keep
                // the visibility the designer resources give them.
                kryptonComboBoxWaterSource.Visible = true;
                kryptonLabel2.Visible = true;

                kryptonTextBoxDistributionLoss.Visible = true;
                kryptonLabel3.Visible = true;
            } 
            // A null Source is shown as the sentinel entry, not as an empty selection.
            if (domainObjectOV.BusinessObject.Source != null)
            {
                kryptonComboBoxWaterSource.SelectedItem = domainObjectOV.BusinessObject.Source;
            }
            else
            {
                kryptonComboBoxWaterSource.SelectedItem = dummyReservoir;
            }
        }

        /// <summary>
        /// Overrides the base OK handler. The base handler is reached only after a save that
        /// returns no message.
        /// </summary>
        protected override void btnOK_Click(object sender, EventArgs e)
        {
            // Copy the combo choice to the object explicitly before the type check below reads it.
            domainObjectOV.BusinessObject.IrrigationUnitType = (IrrigationUnit.IrrigationUnitTypes)kryptonComboBoxIrrigationUnitTypes.SelectedItem;

            // Source is written only for units whose type is not IrrigationUnit. Otherwise the
            // stored value is kept.
            if (domainObjectOV.BusinessObject.IrrigationUnitType != IrrigationUnit.IrrigationUnitTypes.IrrigationUnit)
            {
                // Matching the sentinel clears the source rather than saving the placeholder
                // reservoir.
                if (kryptonComboBoxWaterSource.SelectedItem.Equals(dummyReservoir))
                {
                    domainObjectOV.BusinessObject.Source = null;
                }
                else
                {
                    // The "as" cast yields null for any item that is not a WaterContainer, which
                    // also clears Source.
                    domainObjectOV.BusinessObject.Source = kryptonComboBoxWaterSource.SelectedItem as WaterContainer;
                }
            }
            
            // An empty string means validation passed and the object was saved. Any other text is
            // the message to show.
            string validation = domainObjectOV.ValidateAndSaveObject();
            if (validation != string.Empty)
            {
                // The message text is whatever ValidateAndSaveObject returned; only the caption
                // comes from resources.
                MessageBox.Show(validation, Properties.Resources.DlgIrrigationUnitDetails_btnOK_Click_Invalid_Field, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                // Resetting DialogResult keeps the dialog open so the user can correct the fields.
                DialogResult = DialogResult.None;
            }
            else
                base.btnOK_Click(sender, e);
        }

        /// <summary>
        /// Opens a details dialog for the grid's current row. Because the grid allows single
        /// full-row selection only, Current is one sub-unit from the name-sorted copy. After either
        /// dialog closes, the current item is reset in both outcomes so the bound controls re-read
        /// the unit. Only after OK does ReSort receive the grid and the edited unit.
        /// </summary>
        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            IrrigationUnit irrigationUnitToSubBlock = subDomainBindingSource.Current as IrrigationUnit;
            // A unit whose parent is a Block opens the sub-unit dialog. Any other unit opens this
            // same dialog for itself.
            if (irrigationUnitToSubBlock.ParentUnit != null && irrigationUnitToSubBlock.ParentUnit.IrrigationUnitType == IrrigationUnit.IrrigationUnitTypes.Block)
            {
                // The child dialog gets the same scope as this one, so its changes land in objects
                // this dialog also holds.
                var subIrrigationUnitDetails = new DlgSubIrrigationUnitDetails(scope, irrigationUnitToSubBlock);
                if (subIrrigationUnitDetails.ShowDialog() == DialogResult.OK)
                {
                    domainBindingSource.ResetCurrentItem();
                    ReSort(subDomainKryptonDataGridView, irrigationUnitToSubBlock);

                }
                else
                {
                    // On cancel, the child dialog has read the unit back in the shared scope (GenericDetailForm).
                    domainBindingSource.ResetCurrentItem();
                }
            }
            else
            {
                // Opens this dialog type recursively. The child builds its own DAL and object
                // view, with the clicked sub-unit as its unit and that unit's sub-blocks as its
                // list.
                var irrigationUnitDetails = new DlgIrrigationUnitDetails(scope, irrigationUnitToSubBlock);
                if (irrigationUnitDetails.ShowDialog() == DialogResult.OK)
                {
                    domainBindingSource.ResetCurrentItem();
                    ReSort(subDomainKryptonDataGridView, irrigationUnitToSubBlock);
                }
                else
                {
                    domainBindingSource.ResetCurrentItem();
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the two BindingSources, which were created with it as container, so
            // disposing it releases them.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgIrrigationUnitDetails));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonCheckBox1 = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButtonCropDistribution = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonComboBoxWaterSource = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonComboBoxIrrigationUnitTypes = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.domainBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonRichTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonRichTextBox();
            this.kryptonLabelDescription = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabelName = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonTextBoxDistributionLoss = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonTextBoxName = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonSplitContainer2 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.subDomainKryptonDataGridView = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.irrigationUnitTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.subDomainBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonButtonViewSubBlock = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxWaterSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxIrrigationUnitTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.domainBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).BeginInit();
            this.kryptonSplitContainer1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).BeginInit();
            this.kryptonSplitContainer1.Panel2.SuspendLayout();
            this.kryptonSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel1)).BeginInit();
            this.kryptonSplitContainer2.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel2)).BeginInit();
            this.kryptonSplitContainer2.Panel2.SuspendLayout();
            this.kryptonSplitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.subDomainKryptonDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.subDomainBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.kryptonSplitContainer1);
            resources.ApplyResources(this.panel1, "panel1");
            // 
            // kryptonHeaderGroup1
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonCheckBox1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonButtonCropDistribution);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonComboBoxWaterSource);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonComboBoxIrrigationUnitTypes);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonRichTextBox1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabelDescription);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonLabelName);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBoxDistributionLoss);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTextBoxName);
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // kryptonCheckBox1
            // 
            this.kryptonCheckBox1.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            resources.ApplyResources(this.kryptonCheckBox1, "kryptonCheckBox1");
            this.kryptonCheckBox1.Name = "kryptonCheckBox1";
            this.kryptonCheckBox1.Values.Text = resources.GetString("kryptonCheckBox1.Values.Text");
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // kryptonButtonCropDistribution
            // 
            resources.ApplyResources(this.kryptonButtonCropDistribution, "kryptonButtonCropDistribution");
            this.kryptonButtonCropDistribution.Name = "kryptonButtonCropDistribution";
            this.kryptonButtonCropDistribution.Values.Image = CalviNor.HydraulicStructures.UI.Properties.Resources.SelectArea;
            this.kryptonButtonCropDistribution.Values.Text = resources.GetString("kryptonButtonCropDistribution.Values.Text");
            this.kryptonButtonCropDistribution.Click += new System.EventHandler(this.kryptonButtonCropDistribution_Click);
            // 
            // kryptonComboBoxWaterSource
            // 
            this.kryptonComboBoxWaterSource.DisplayMember = "Description";
            this.kryptonComboBoxWaterSource.DropDownWidth = 274;
            resources.ApplyResources(this.kryptonComboBoxWaterSource, "kryptonComboBoxWaterSource");
            this.kryptonComboBoxWaterSource.Name = "kryptonComboBoxWaterSource";
            this.kryptonComboBoxWaterSource.ValueMember = "Description";
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonComboBoxIrrigationUnitTypes
            // 
            this.kryptonComboBoxIrrigationUnitTypes.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.domainBindingSource, "IrrigationUnitType", true));
            this.kryptonComboBoxIrrigationUnitTypes.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.domainBindingSource, "IrrigationUnitType", true));
            this.kryptonComboBoxIrrigationUnitTypes.DropDownWidth = 170;
            resources.ApplyResources(this.kryptonComboBoxIrrigationUnitTypes, "kryptonComboBoxIrrigationUnitTypes");
            this.kryptonComboBoxIrrigationUnitTypes.Name = "kryptonComboBoxIrrigationUnitTypes";
            // 
            // domainBindingSource
            // 
            this.domainBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.IrrigationUnit);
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
            // kryptonTextBoxDistributionLoss
            // 
            this.kryptonTextBoxDistributionLoss.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.domainBindingSource, "DistributionLoss", true));
            resources.ApplyResources(this.kryptonTextBoxDistributionLoss, "kryptonTextBoxDistributionLoss");
            this.kryptonTextBoxDistributionLoss.Name = "kryptonTextBoxDistributionLoss";
            // 
            // kryptonTextBoxName
            // 
            this.kryptonTextBoxName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.domainBindingSource, "Name", true));
            resources.ApplyResources(this.kryptonTextBoxName, "kryptonTextBoxName");
            this.kryptonTextBoxName.Name = "kryptonTextBoxName";
            // 
            // kryptonSplitContainer1
            // 
            this.kryptonSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.kryptonSplitContainer1, "kryptonSplitContainer1");
            this.kryptonSplitContainer1.Name = "kryptonSplitContainer1";
            // 
            // kryptonSplitContainer1.Panel1
            // 
            this.kryptonSplitContainer1.Panel1.Controls.Add(this.kryptonHeaderGroup1);
            // 
            // kryptonSplitContainer1.Panel2
            // 
            this.kryptonSplitContainer1.Panel2.Controls.Add(this.kryptonSplitContainer2);
            // 
            // kryptonSplitContainer2
            // 
            this.kryptonSplitContainer2.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.kryptonSplitContainer2, "kryptonSplitContainer2");
            this.kryptonSplitContainer2.Name = "kryptonSplitContainer2";
            // 
            // kryptonSplitContainer2.Panel1
            // 
            this.kryptonSplitContainer2.Panel1.Controls.Add(this.kryptonHeaderGroup3);
            // 
            // kryptonSplitContainer2.Panel2
            // 
            this.kryptonSplitContainer2.Panel2.Controls.Add(this.kryptonHeaderGroup2);
            // 
            // kryptonHeaderGroup3
            // 
            resources.ApplyResources(this.kryptonHeaderGroup3, "kryptonHeaderGroup3");
            this.kryptonHeaderGroup3.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            // 
            // kryptonHeaderGroup3.Panel
            // 
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.subDomainKryptonDataGridView);
            this.kryptonHeaderGroup3.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup3.ValuesPrimary.Heading");
            this.kryptonHeaderGroup3.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup3.ValuesPrimary.Image")));
            // 
            // subDomainKryptonDataGridView
            // 
            this.subDomainKryptonDataGridView.AllowUserToAddRows = false;
            this.subDomainKryptonDataGridView.AllowUserToDeleteRows = false;
            this.subDomainKryptonDataGridView.AllowUserToResizeRows = false;
            this.subDomainKryptonDataGridView.AutoGenerateColumns = false;
            this.subDomainKryptonDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.subDomainKryptonDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn,
            this.irrigationUnitTypeDataGridViewTextBoxColumn});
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
            // irrigationUnitTypeDataGridViewTextBoxColumn
            // 
            this.irrigationUnitTypeDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.irrigationUnitTypeDataGridViewTextBoxColumn.DataPropertyName = "IrrigationUnitType";
            resources.ApplyResources(this.irrigationUnitTypeDataGridViewTextBoxColumn, "irrigationUnitTypeDataGridViewTextBoxColumn");
            this.irrigationUnitTypeDataGridViewTextBoxColumn.Name = "irrigationUnitTypeDataGridViewTextBoxColumn";
            this.irrigationUnitTypeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // subDomainBindingSource
            // 
            this.subDomainBindingSource.DataSource = typeof(CalviNor.HydraulicStructures.Domain.IrrigationUnit);
            // 
            // kryptonHeaderGroup2
            // 
            resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
            this.kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            // 
            // kryptonHeaderGroup2.Panel
            // 
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonButtonViewSubBlock);
            this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // kryptonButtonViewSubBlock
            // 
            resources.ApplyResources(this.kryptonButtonViewSubBlock, "kryptonButtonViewSubBlock");
            this.kryptonButtonViewSubBlock.Name = "kryptonButtonViewSubBlock";
            this.kryptonButtonViewSubBlock.Values.Image = CalviNor.HydraulicStructures.UI.Properties.Resources.Search;
            this.kryptonButtonViewSubBlock.Values.Text = resources.GetString("kryptonButtonViewSubBlock.Values.Text");
            this.kryptonButtonViewSubBlock.Click += new System.EventHandler(this.kryptonButton1_Click);
            // 
            // DlgIrrigationUnitDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DlgIrrigationUnitDetails";
            this.Load += new System.EventHandler(this.DlgIrrigationUnitDetails_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            this.kryptonHeaderGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxWaterSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxIrrigationUnitTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.domainBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).EndInit();
            this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).EndInit();
            this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
            this.kryptonSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel1)).EndInit();
            this.kryptonSplitContainer2.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel2)).EndInit();
            this.kryptonSplitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2)).EndInit();
            this.kryptonSplitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3.Panel)).EndInit();
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.subDomainKryptonDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.subDomainBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Shows a message box listing the crop distribution of this unit, one row per result
        /// tuple, with the total area in the heading.
        /// </summary>
        private async void kryptonButtonCropDistribution_Click(object sender, EventArgs e)
        {
            // The progress display has no maximum while the task is pending, and it is ended as
            // soon as the result arrives.
            StartProgressWithoutMax();
            kryptonButtonCropDistribution.Enabled = false;
            // The distribution is computed on a thread-pool task so the UI stays responsive. The
            // button stays disabled until the task returns so only one calculation runs at a time.
            IList<Tuple<double, double, Crop, IrrigationMethod>> cropDistribution = await Task<IList<Tuple<double, double, Crop, IrrigationMethod>>>.Factory.StartNew(CalculateCropDistribution);
            // The await resumes on the WinForms synchronization context, so ending the progress
            // and re-enabling the button run on the UI thread.
            EndProgress();
            kryptonButtonCropDistribution.Enabled = true;
            // The form may have been closed while the task ran. In that case stop before any
            // further UI work.
            if (IsDisposed)
                return;
            // Item1 is the share as a fraction and Item2 is the area. Rows are listed from largest
            // share to smallest.
            cropDistribution = cropDistribution.OrderByDescending(c => c.Item1).ToList();
            // The header widths (30, 13, 14) match the row format below so the columns line up.
            // Item1 is formatted with P1, which multiplies by 100: 0.253 shows as "25.3 %". Area
            // uses N0, so 1234.6 shows as "1,235".
            var messageBoxText = string.Format("{0,-30}{1,13}{2,14}\n\n", Properties.Resources.DlgIrrigationUnitDetails_kryptonButtonCropDistribution_Click_Crop_Type, Properties.Resources.DlgIrrigationUnitDetails_kryptonButtonCropDistribution_Click_Area, "(%)");
            // The total is the sum of all row areas. With no rows it is 0 and only the header is
            // shown.
            var totalArea = cropDistribution.Sum(x => x.Item2);
            // The resource format string receives the unit name, the total area and the header, in
            // that order.
            messageBoxText = string.Format(Properties.Resources.DlgIrrigationUnitDetails_kryptonButtonCropDistribution_Click_ , domainObjectOV.BusinessObject.Name, totalArea, messageBoxText);
            // Item3, the crop, is formatted through its ToString and left-aligned in 30
            // characters. Area and share are right-aligned in 13 and 14 characters. Item4, the
            // irrigation method, does not appear in the text.
            var messageBoxRows = cropDistribution.Select(x => string.Format("{0,-30}{1,13:N0}{2,14:P1}\n", x.Item3, x.Item2, x.Item1)).ToList();
            // Rows are appended in the descending-share order set above, each ending with its own
            // newline.
            foreach (var row in messageBoxRows)
                messageBoxText += row;
            MessageBox.Show(messageBoxText, Properties.Resources.DlgIrrigationUnitDetails_kryptonButtonCropDistribution_Click_Crop_Distribution, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Returns tuples ordered as (share, area, crop, irrigation method), which is the order the
        /// click handler reads them in. The checkbox's Checked state is passed to the handler as
        /// the last argument.
        /// </summary>
        private IList<Tuple<double, double, Crop, IrrigationMethod>> CalculateCropDistribution()
        {
            // Runs on the background task with the current local time as the reference date.
            return HydraulicStructuresHandler.CalculateActiveCropDistribution(scope, domainObjectOV.BusinessObject, DateTime.Now, kryptonCheckBox1.Checked);
        }
    }
}
