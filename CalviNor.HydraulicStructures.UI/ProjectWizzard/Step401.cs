/*
 * Builds, for the irrigation units chosen in an earlier wizard step, a list of water consumption
 * rows keyed by block, sub-block, crop and irrigation method. OnShowStep turns Step4's selection
 * into a subsystem, block and sub-block tree. Selecting a node makes updateDataBinding filter the
 * shared IrrigationWaterConsumptions list into the grid and show the area totals in the header.
 * Rows come either from yearly cultivated-area records or from the transformed geometry area of
 * the selected sub-blocks. A row that already exists for the same key gets the new area added to
 * it, and selected rows can be removed or bulk-edited. Every change ends by re-running
 * updateDataBinding on the selected tree node.
 */
using CalviNor.HydraulicStructures.Business;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.Utils;
using CalviNor.Utils.DAL;
using ComponentFactory.Krypton.Toolkit;
using DotSpatial.Projections;
using PT.FrameworkIntegration.DAL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    public partial class Step401 : TSWizards.BaseStep
    {        
        /// <summary>
        /// Session scope passed in by the wizard; the constructor uses it to load crops and
        /// methods, and the import button uses it to query cultivated areas.
        /// </summary>
        private PT.FrameworkIntegration.DAL.ISessionScope scope;

        Step2 _step2 = null;
        /// <summary>
        /// Supplies SelectedWaterConsumers, from which OnShowStep builds the tree; it is looked up
        /// by step name in OnLoad.
        /// </summary>
        Step4 _step4 = null;

        /// <summary>
        /// Master list of consumption rows for the whole subsystem; the grid only ever shows a
        /// filtered view of it built by updateDataBinding.
        /// </summary>
        internal IList<IrrigationWaterConsumption> IrrigationWaterConsumptions;

        /// <summary>
        /// Becomes true after the first forward visit, so later forward visits keep the rows
        /// already built instead of starting a new empty list.
        /// </summary>
        bool _reentrant = false;

        /// <summary>
        /// The hosting wizard cast to its concrete type, or null if the wizard is some other type;
        /// OnShowStep reads its SubSystem when it has one.
        /// </summary>
        DlgCreateProjectWizzard baseWizzard = null;

        private KryptonHeaderGroup kryptonHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonTreeView kryptonTreeView1;
        private KryptonHeaderGroup kryptonHeaderGroup2;
        private System.Windows.Forms.DataGridViewTextBoxColumn item1DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn item2DataGridViewTextBoxColumn;
        private KryptonButton kryptonButtonAddFromInscriptions;
        private System.Windows.Forms.DataGridViewTextBoxColumn cultureNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn irrigationMethodDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn areaInHaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn areaFactorDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn percentageTheoreticIrrigationDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn percentageObservedIrrigationDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn percentageSelfSourcesDataGridViewTextBoxColumn;
        private KryptonHeaderGroup kryptonHeaderGroup4;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxIrrigation;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxCulture;
        private KryptonButton kryptonButton1;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown kryptonNumericUpDownPerOfTotalEquipped;
        private KryptonHeaderGroup kryptonHeaderGroup3;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown kryptonNumericUpDownYear;
        private System.Windows.Forms.BindingSource irrigationMethodBindingSource;
        private System.Windows.Forms.BindingSource cropBindingSource;
        private KryptonHeaderGroup kryptonHeaderGroup6;
        private KryptonHeaderGroup kryptonHeaderGroup5;
        private KryptonLabel kryptonLabelValue;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBoxNewValue;
        private KryptonLabel kryptonLabelItem;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxItem;
        private KryptonButton kryptonButton2;
        private KryptonLabel kryptonLabel3;
        private KryptonLabel kryptonLabelrrigation;
        private KryptonLabel kryptonLabelCulture;
        private KryptonLabel kryptonLabelYear;
        private System.Windows.Forms.BindingSource irrigationWaterConsumptionBindingSource;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroup1;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView irrigationWaterConsumptionDataGridView;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private KryptonLabel kryptonLabelPreviousYears;
        private KryptonCheckBox kryptonCheckBoxConsiderPreviousYears;
        
        /// <summary>
        /// Stores the scope before InitializeComponent and replaces the designer's type-only data
        /// sources with real crop and method lists, sorted by name, so the two combo boxes have
        /// items to pick from.
        /// </summary>
        public Step401(PT.FrameworkIntegration.DAL.ISessionScope scope)
        {
            this.scope = scope;

            InitializeComponent();

            SideBarImage = Properties.Resources.customSideBarImage;

            var dalFactory = new HydraulicStructuresDAL(scope);

            cropBindingSource.DataSource = dalFactory.Crop.GetAll().OrderBy(x=>x.Name).ToList();
            irrigationMethodBindingSource.DataSource = dalFactory.IrrigationMethod.GetAll().OrderBy(x => x.Name).ToList();
        }
        
        /// <summary>
        /// Steps are resolved here rather than in the constructor because this.Wizard is only
        /// available once the step is hosted; a missing or differently typed step leaves the field
        /// null.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            baseWizzard = this.Wizard as DlgCreateProjectWizzard;

            _step2 = this.Wizard.GetStep("Step2") as Step2;
            _step4 = this.Wizard.GetStep("Step4") as Step4;

            // Starts on the first edit item, which kryptonButton2_Click treats as the area factor.
            kryptonComboBoxItem.SelectedIndex = 0;

            kryptonNumericUpDownYear.Value = DateTime.Now.Year;
        }

        /// <summary>
        /// Only forward navigation rebuilds the tree, so returning from a later step leaves the
        /// rows and the grid as they were.
        /// </summary>
        protected override void OnShowStep(TSWizards.ShowStepEventArgs e)
        {
            if (e.Direction == TSWizards.BaseWizard.StepDirection.Forward)
            {
                if (!_reentrant)
                {
                    IrrigationWaterConsumptions = new List<IrrigationWaterConsumption>();
                    _reentrant = true;
                }

                kryptonTreeView1.Nodes.Clear();

                // The root node carries a null Tag, which updateDataBinding and
                // GetSelectedSubBlocks read as "whole subsystem".
                var subSystemNode = new KryptonTreeNode("SubSystem") { Tag = null };

                // The selected units are treated as sub-blocks; grouping by ParentUnit yields each
                // parent block once, ordered by block name. Cast throws if any selected consumer
                // is not an IrrigationUnit.
                var selectedBlocks = _step4.SelectedWaterConsumers.Cast<IrrigationUnit>().GroupBy(x => x.ParentUnit).OrderBy(x => x.Key.Name).Select(x => x.Key).ToList();

                foreach (var sb in selectedBlocks)
                {
                    
                    var blockNode = new KryptonTreeNode(sb.Name) { Tag = sb};

                    // Only sub-blocks that were themselves selected in Step4 are listed, even when
                    // the block has other sub-units.
                    foreach (var ssb in sb.SubUnits)
                    {
                        if (_step4.SelectedWaterConsumers.Cast<IrrigationUnit>().Contains(ssb))
                            blockNode.Nodes.Add(new KryptonTreeNode(ssb.Name) { Tag = ssb });
                    }

                    subSystemNode.Nodes.Add(blockNode);
                }

                kryptonTreeView1.Nodes.Add(subSystemNode);

                // Selecting the root normally raises AfterSelect, which binds the grid to the
                // whole list.
                kryptonTreeView1.SelectedNode = subSystemNode;


                // When the wizard already holds a subsystem, its existing irrigation rows replace
                // the list and the grid is rebound explicitly, because the root node is already
                // selected and may not raise AfterSelect again.
                if (baseWizzard != null && baseWizzard.SubSystem != null)
                {
                    IrrigationWaterConsumptions = new BindingList<IrrigationWaterConsumption>(baseWizzard.SubSystem.WaterConsumerInSubSystem.
                        Where(x => x is IrrigationWaterConsumption).Cast<IrrigationWaterConsumption>().ToList());

                    updateDataBinding(subSystemNode);
                }
            }
        }

        /// <summary>
        /// Each change of tree selection re-filters the grid to the chosen subsystem, block or
        /// sub-block.
        /// </summary>
        private void kryptonTreeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            updateDataBinding(e.Node);
        }

        /// <summary>
        /// Picks the rows that belong to the node, binds them to the grid and writes the area
        /// totals into the main header. Any Tag other than null or an IrrigationUnit of type Block
        /// or SubBlock throws.
        /// </summary>
        private void updateDataBinding(TreeNode treeNode)
        {
            IList<IrrigationWaterConsumption> input;

            if (treeNode.Tag == null)
            {
                input = IrrigationWaterConsumptions;
            }
            else if (treeNode.Tag is IrrigationUnit)
            {
                var irrigationUnit = treeNode.Tag as IrrigationUnit;

                if (irrigationUnit.IrrigationUnitType == IrrigationUnit.IrrigationUnitTypes.Block)
                {
                    // A block shows every row whose BlockName equals the block's name, across all
                    // its sub-blocks.
                    input = IrrigationWaterConsumptions.Where(a => a.BlockName == irrigationUnit.Name).ToList();
                }
                else if (irrigationUnit.IrrigationUnitType == IrrigationUnit.IrrigationUnitTypes.SubBlock)
                {
                    // Sub-block names are only matched together with the parent block's name, so
                    // two blocks can each have a sub-block with the same name.
                    input = IrrigationWaterConsumptions.Where(a => a.SubBlockName == irrigationUnit.Name && a.BlockName == irrigationUnit.ParentUnit.Name).ToList();                    
                }
                else
                    throw new NotSupportedException("Invalid irrigation unit type");
            }            
            else
                throw new System.NotImplementedException("Not implemented TAG of tree node");

            irrigationWaterConsumptionBindingSource.DataSource =
                new SortableBindingList<IrrigationWaterConsumption>(input);

            // ResetBindings(false) refreshes the grid's rows and values without raising a metadata
            // change, so the designer columns stay as they are.
            irrigationWaterConsumptionBindingSource.ResetBindings(false);

            var totalArea = input.Select(i => i.AreaInHa).Sum();
            // The factor is a percentage added to the area. For example, 10 ha with factor 20
            // counts as 10 × (1 + 20/100) = 12 ha; with factor 0 both totals match.
            var totalAreaWithFactor = input.Select(i => i.AreaInHa * (1 + i.AreaFactor / 100)).Sum();

            kryptonHeaderGroup2.ValuesPrimary.Description = string.Format("Area (without/ with factor) {0} / {1} ha.", totalArea.ToString("N2"), totalAreaWithFactor.ToString("N2")); 
                    
        }

        protected override void OnNext()
        {
            base.OnNext();
        }

        
        /// <summary>
        /// Imports cultivated areas for the chosen year, optionally including earlier years, for
        /// the sub-blocks under the selected node, then merges them into the list.
        /// </summary>
        private void kryptonButtonAddFromInscriptions_Click(object sender, EventArgs e)
        {
            // importar as inscricoes
            
            var SelectedWaterConsumers = GetSelectedSubBlocks();

            // The year control holds a decimal, so it is converted to int before the handler call.
            var SelectedCultivatedAreas = HydraulicStructuresHandler.GetAreasForYearAndIrrigationUnits(scope, Convert.ToInt32(kryptonNumericUpDownYear.Value), SelectedWaterConsumers, kryptonCheckBoxConsiderPreviousYears.Checked);

            foreach (var cultivatedArea in SelectedCultivatedAreas)
            {
                // A cultivated area sits one level below a sub-block: its ParentUnit is the
                // sub-block and that unit's parent is the block. Records missing any link, crop or
                // method are skipped without notice.
                if (cultivatedArea.IrrigationUnit != null && 
                    cultivatedArea.IrrigationUnit.ParentUnit != null &&
                    cultivatedArea.IrrigationUnit.ParentUnit.ParentUnit != null &&
                    cultivatedArea.Crop != null &&
                    cultivatedArea.IrrigationMethod != null)
                { 
                    // SingleOrDefault returns null when no row has this crop, method, block and
                    // sub-block, and throws if more than one does.
                    IrrigationWaterConsumption iwc = IrrigationWaterConsumptions.Where(x => x.CultureName == cultivatedArea.Crop.Name && x.IrrigationMethod == cultivatedArea.IrrigationMethod.Name && x.BlockName == cultivatedArea.IrrigationUnit.ParentUnit.ParentUnit.Name && x.SubBlockName == cultivatedArea.IrrigationUnit.ParentUnit.Name).SingleOrDefault();

                    if (iwc == null)
                    {
                        var iwcNew = new IrrigationWaterConsumption();

                        iwcNew.AreaFactor = 0;
                        iwcNew.BlockName = cultivatedArea.IrrigationUnit.ParentUnit.ParentUnit.Name;
                        iwcNew.SubBlockName = cultivatedArea.IrrigationUnit.ParentUnit.Name;
                        // Areas arrive in square metres and are stored in hectares; for example,
                        // 25000 m² becomes 2.5 ha.
                        iwcNew.AreaInHa = cultivatedArea.Area / 10000;
                        iwcNew.CultureName = cultivatedArea.Crop.Name;
                        iwcNew.IrrigationMethod = cultivatedArea.IrrigationMethod.Name;
                        iwcNew.PercentageObservedIrrigation = 0;
                        // New rows start with no area factor, fully theoretic irrigation and no
                        // observed or self-sourced share; the edit panel changes these later.
                        iwcNew.PercentageTheoreticIrrigation = 100;
                        iwcNew.PercentageSelfSources = 0;
                        iwcNew.Source = cultivatedArea.IrrigationUnit.ParentUnit.Source;
                        iwcNew.Name = iwcNew.BlockName + " - " + iwcNew.SubBlockName;
                        iwcNew.DistributionLossPercentage = cultivatedArea.IrrigationUnit.ParentUnit.DistributionLoss;                    

                        IrrigationWaterConsumptions.Add(iwcNew);
                    }
                    else
                    {
                        // A matching row accumulates area, so importing the same year twice adds
                        // its areas twice.
                        iwc.AreaInHa = iwc.AreaInHa + cultivatedArea.Area/ 10000;
                    }
                }
            }

            // Rebinds the current node so the new rows and totals show without changing the tree
            // selection.
            updateDataBinding(kryptonTreeView1.SelectedNode);
        }

        /// <summary>
        /// Collects the sub-block units under the selected tree node: every grandchild for the
        /// root, every child for a block, or the unit itself for a sub-block. Any other unit type
        /// gives an empty list.
        /// </summary>
        IList<IrrigationUnit> GetSelectedSubBlocks()
        {
            IList<IrrigationUnit> waterConsumers = new List<IrrigationUnit>();

            if (kryptonTreeView1.SelectedNode.Tag == null) //is subsystem
            {
                foreach (TreeNode blockNode in kryptonTreeView1.SelectedNode.Nodes)
                    foreach(TreeNode subBlockNode in blockNode.Nodes)
                        waterConsumers.Add(subBlockNode.Tag as IrrigationUnit);
            }
            else if (kryptonTreeView1.SelectedNode.Tag is IrrigationUnit)
            {
                var irrigationUnit = kryptonTreeView1.SelectedNode.Tag as IrrigationUnit;

                if (irrigationUnit.IrrigationUnitType == IrrigationUnit.IrrigationUnitTypes.Block)
                {
                    foreach (TreeNode subBlockNode in kryptonTreeView1.SelectedNode.Nodes)
                        waterConsumers.Add(subBlockNode.Tag as IrrigationUnit);
                }
                else if (irrigationUnit.IrrigationUnitType == IrrigationUnit.IrrigationUnitTypes.SubBlock)
                {
                    waterConsumers.Add(irrigationUnit);
                }
            }

            return waterConsumers;
        }

        /// <summary>
        /// Adds a row for every sub-block under the selected node, using the crop and method
        /// currently chosen in the combo boxes. The area comes from the sub-block's own sub-unit
        /// geometries.
        /// </summary>
        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            // Conversao UTM WGS84 para UTM Datum73 (o qual temos os shapes)
            CoordinateTransformation coordinateTransformation = new CoordinateTransformation();
            // Geometries are read as WGS 1984 coordinates and projected with the Proj4 definition
            // below, so that Area is measured in that projection's planar units.
            coordinateTransformation.Source = DotSpatial.Projections.KnownCoordinateSystems.Geographic.World.WGS1984;
            coordinateTransformation.Target = ProjectionInfo.FromProj4String(" +x_0=200103 +y_0=299822 +lat_0=39.6666666666667 +lon_0=-8.13190611111111 +proj=tmerc +a=6378388 +b=6356911.94612795 +no_defs");

            var SelectedWaterConsumers = GetSelectedSubBlocks();

            foreach (var subBlock in SelectedWaterConsumers)
            {
                // area is in square meters (its utm)
                double subBlockArea = 0;

                // A sub-block's area is the sum of the projected areas of all its sub-units; a
                // sub-block with none contributes 0 ha.
                foreach (var Polygonee in subBlock.SubUnits)
                {
                    var convertedPolyGeometry = GeometryTransform.TransformGeometry(Polygonee.Geometry, coordinateTransformation.Source, coordinateTransformation.Target, NetTopologySuite.Geometries.GeometryFactory.Default);

                    subBlockArea += convertedPolyGeometry.Area;
                }



                // Uses the same key as the import, with crop and method taken from the binding
                // sources' Current items.
                IrrigationWaterConsumption iwc = IrrigationWaterConsumptions.Where(x => x.CultureName == (cropBindingSource.Current as Crop).Name && x.IrrigationMethod == (irrigationMethodBindingSource.Current as IrrigationMethod).Name && x.BlockName == subBlock.ParentUnit.Name && x.SubBlockName == subBlock.Name).SingleOrDefault();

                if (iwc == null)
                {
                    var iwcNew = new IrrigationWaterConsumption();

                    iwcNew.AreaFactor = 0;
                    iwcNew.BlockName = subBlock.ParentUnit.Name;
                    iwcNew.SubBlockName = subBlock.Name;
                    // Converts to hectares, then applies the equipped-area percentage. For
                    // example, 50000 m² at 50 gives 50000 / 10000 × 50 / 100 = 2.5 ha.
                    iwcNew.AreaInHa = subBlockArea / 10000 * Convert.ToDouble(kryptonNumericUpDownPerOfTotalEquipped.Value) / 100;
                    iwcNew.CultureName = (cropBindingSource.Current as Crop).Name;
                    iwcNew.IrrigationMethod = (irrigationMethodBindingSource.Current as IrrigationMethod).Name;
                    iwcNew.PercentageObservedIrrigation = 0;
                    iwcNew.PercentageTheoreticIrrigation = 100;
                    iwcNew.PercentageSelfSources = 0;
                    iwcNew.Source = subBlock.Source;
                    iwcNew.Name = iwcNew.BlockName + " - " + iwcNew.SubBlockName;
                    iwcNew.DistributionLossPercentage = subBlock.DistributionLoss;

                    IrrigationWaterConsumptions.Add(iwcNew);
                }
                else
                {
                    // An existing row for the same key gets the scaled area added rather than
                    // replaced.
                    iwc.AreaInHa = iwc.AreaInHa + subBlockArea / 10000 * Convert.ToDouble(kryptonNumericUpDownPerOfTotalEquipped.Value) / 100;
                }
            }

            updateDataBinding(kryptonTreeView1.SelectedNode);
        }

        

        /// <summary>
        /// Only a Yes answer removes anything; No and Cancel both leave the list unchanged.
        /// </summary>
        private void buttonSpecHeaderGroup1_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show("Remove the selected rows?", "Remove rows", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                foreach (DataGridViewRow row in irrigationWaterConsumptionDataGridView.SelectedRows)
                {
                    // Rows are removed from the master list by reference, so removing from a block
                    // or sub-block view also removes them from the subsystem.
                    IrrigationWaterConsumption iwc = row.DataBoundItem as IrrigationWaterConsumption;
                    IrrigationWaterConsumptions.Remove(iwc);
                }

                updateDataBinding(kryptonTreeView1.SelectedNode);
            }
        }

        /// <summary>
        /// Applies one typed value to the field chosen in the item combo box on every selected row,
        /// after confirmation.
        /// </summary>
        private void kryptonButton2_Click(object sender, EventArgs e)
        {
            double newValue;

            try
            {
                // Any exception from parsing is caught, reported as an invalid value, and the
                // handler stops before asking for confirmation.
                newValue = EnterData.ConvertToDouble(kryptonTextBoxNewValue.Text);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Invalid value", "Error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string message = "Update the selected rows?";

            if (kryptonComboBoxItem.SelectedIndex == 0) // Warning! this will only work if the area factor item stays at index 0!
            {
                // For the area factor only, the prompt previews the effect on the selected rows.
                // For example, rows of 10 ha at factor 0 and 5 ha at factor 20 sum to 10 + 6 = 16
                // ha; with a new value of 10 they become 11 + 5.5 = 16.5 ha.
                var originalArea = 0.0;
                var newArea = 0.0;

                foreach (DataGridViewRow row in irrigationWaterConsumptionDataGridView.SelectedRows)
                {
                    IrrigationWaterConsumption iwc = row.DataBoundItem as IrrigationWaterConsumption;

                    originalArea = originalArea + iwc.AreaInHa * (1 + iwc.AreaFactor / 100);
                    newArea = newArea + iwc.AreaInHa * (1 + newValue / 100);
                }

                message = message + "\nThis will change the area from " + originalArea.ToString("N2") + " ha to " + newArea.ToString("N2") + " ha!";
            }

            if (MessageBox.Show(message, "Update rows", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                foreach (DataGridViewRow row in irrigationWaterConsumptionDataGridView.SelectedRows)
                {
                    IrrigationWaterConsumption iwc = row.DataBoundItem as IrrigationWaterConsumption;

                    // Indexes 0 to 3 map to area factor, theoretic, observed and self-sources
                    // percentages; the combo box holds five items, so picking the fifth throws.
                    if (kryptonComboBoxItem.SelectedIndex == 0)
                        iwc.AreaFactor = newValue;
                    else if (kryptonComboBoxItem.SelectedIndex == 1)
                        iwc.PercentageTheoreticIrrigation = newValue;
                    else if (kryptonComboBoxItem.SelectedIndex == 2)
                        iwc.PercentageObservedIrrigation = newValue;
                    else if (kryptonComboBoxItem.SelectedIndex == 3)
                        iwc.PercentageSelfSources = newValue;
                    else
                        throw new NotImplementedException("Invalid option");
                }

                updateDataBinding(kryptonTreeView1.SelectedNode);
            }
        }

        /// <summary>
        /// Keeps the remove button and the edit group disabled while no row is selected, so their
        /// handlers only run with at least one selected row.
        /// </summary>
        private void irrigationWaterConsumptionDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (irrigationWaterConsumptionDataGridView.SelectedRows.Count == 0)
            {
                buttonSpecHeaderGroup1.Enabled = ButtonEnabled.False;

                kryptonHeaderGroup5.Enabled = false;
            }
            else
            {
                buttonSpecHeaderGroup1.Enabled = ButtonEnabled.True;

                kryptonHeaderGroup5.Enabled = true;
            }
        }

        private void kryptonHeaderGroup2_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
