/*
 * Wizard step that lets the user pick irrigation units for the project from a checkable tree of
 * parent units and their sub-units, shown beside a map. On load it takes the layer manager and map
 * from Step3 and loads the water-needs simulation scenarios. Each time the step is entered going
 * forward, the tree is rebuilt. The source is either the wizard's subsystem irrigation consumers
 * grouped by block, or the irrigation consumers fed by Step3's selected containers. Checking a
 * node cascades to its children and rebuilds the agriculture map layer, and SelectedWaterConsumers
 * reports the checked child nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TSWizards;
using PT.FrameworkIntegration.DAL;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.GIS.UI.Expressions;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.Shared.Domain;
using CalviNor.HydraulicStructures.Business.Expressions;
using CalviNor.GIS.LayerManager;
using CalviNor.Shared.DAL;
using ComponentFactory.Krypton.Toolkit;
using GeoAPI.Geometries;

namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    public partial class Step4 : BaseStep
    {
        private LayerManager _layerManager;
        private Step3 _step3 = null;
        private ISessionScope scope;
        /// <summary>
        /// Setting a child's Checked inside AfterCheck raises AfterCheck again. While this flag is
        /// set, those nested calls return at once, so the cascade goes one level deep and the map
        /// layer is rebuilt once per user check.
        /// </summary>
        private bool _reentrant = false;
        private DlgCreateProjectWizzard baseWizzard = null;

        public Step4(ISessionScope scope)
        {
            this.scope = scope;
            InitializeComponent();
            SideBarImage = Properties.Resources.customSideBarImage;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Null when the host wizard is not a DlgCreateProjectWizzard; OnShowStep then falls
            // back to Step3's container selection.
            baseWizzard = Wizard as DlgCreateProjectWizzard;
            // Requires a step registered as "Step3"; its LayerManager is shared, so layers added
            // here also appear in Step3's map.
            _step3 = Wizard.GetStep("Step3") as Step3;
            _layerManager = _step3.LayerManager;
           
            mapControl1.LayerManager = _layerManager;
            mapControl1.mapBox.Map = _layerManager.Map;

            ISharedDAL SharedDAL = new SharedDAL(scope);
            // Only scenarios of type WaterNeeds are kept, and ToList materialises them so the
            // binding source holds a list rather than a live query.
            simulationScenarioBindingSource.DataSource = SharedDAL.SimulationScenario.GetAllQueryable().Where(x => x.Type == SimulationScenario.SimulationScenarioTypes.WaterNeeds).ToList();

            mapControl1.ShowLegendWindow = false;
        }

        protected override void OnShowStep(ShowStepEventArgs e)
        {
            // The tree is rebuilt only on forward navigation; coming back from a later step keeps
            // the existing checks and just redraws the map.
            if (e.Direction == BaseWizard.StepDirection.Forward)
            {
                IGeometry projectBondaryPolygon = null;
                HydraulicStructuresDAL HSDAL = new HydraulicStructuresDAL(scope);
                IList<WaterConsumer> allBNs = null;

                if (baseWizzard != null && baseWizzard.SubSystem != null)
                {

                   // Irrigation consumers are sorted by name and viewed as
                   // IrrigationWaterConsumption to reach their BlockName and SubBlockName.
                   var irrigationConsumptions = baseWizzard.SubSystem.WaterConsumerInSubSystem.Where(x => x.WaterConsumerType == WaterConsumer.WaterConsumerTypes.IRRIGATION).OrderBy(x => x.Name).Cast<IrrigationWaterConsumption>().ToList();
                   var allBlockNames = irrigationConsumptions.Select(ic => ic.BlockName);
                    allBlockNames= allBlockNames.Distinct().ToList();


                    var irrigationConsumptionsGroupByBlock = irrigationConsumptions.GroupBy(x => x.BlockName).Select(y => new { BlockName = y.Key, IrrigationConsumptions = y.ToList() }).ToList();

                    // Only top-level units (no parent) whose name equals one of the block names
                    // are fetched.
                    var allUnits = HSDAL.IrrigationUnit.GetAllQueryable().Where(x => allBlockNames.Contains(x.Name) == true && x.ParentUnit == null).ToList();

                    allBNs = new List<WaterConsumer>();
                    foreach (var irrigationConsumptionByBlock in irrigationConsumptionsGroupByBlock)
                    {
                  
                        // SingleOrDefault throws if two top-level units share a block name, and
                        // blocks with no matching unit are skipped.
                        var blockUnit = allUnits.SingleOrDefault(x => x.Name == irrigationConsumptionByBlock.BlockName);

                        var subBlockNames = irrigationConsumptionByBlock.IrrigationConsumptions.Select(y => y.SubBlockName).Distinct().ToList();
                        // Example: consumers in block A name sub-blocks A1 and A2, and unit A has
                        // sub-units A1, A2, A3; only A1 and A2 are added, and Union drops any
                        // duplicates.
                        if (blockUnit != null)
                            allBNs = allBNs.Union(blockUnit.SubUnits.Where(x=>subBlockNames.Contains(x.Name))).ToList();
                    }
                }
                else
                {
                    // Fallback: irrigation consumers whose Source is among Step3's selected,
                    // simulated containers.
                    IQueryable<WaterConsumer> validBNs = HSDAL.WaterConsumer.GetAllQueryable().Where(x => _step3.SelectedAndSimulatedWaterContainers.Contains(x.Source) && x.WaterConsumerType == WaterConsumer.WaterConsumerTypes.IRRIGATION);
                    allBNs = validBNs.OrderBy(x => x.Name).ToList();
                }

                // The consumers are treated as IrrigationUnits. Those without a parent are
                // dropped, and GroupBy on ParentUnit yields each distinct parent once, in
                // first-seen order.
                List<IrrigationUnit> structures = allBNs.Cast<IrrigationUnit>().Where(n => n.ParentUnit != null).GroupBy(n => n.ParentUnit).Select(g => g.Key).ToList();
                kryptonTreeView1.Nodes.Clear();
                foreach (IrrigationUnit structure in structures)
                {
                    KryptonTreeNode treeNode = new KryptonTreeNode(structure.Name);
                    treeNode.Tag = structure;
                    if (structure.SubUnits.Count > 0)
                    {
                        // The union covers only the sub-blocks listed in allBNs.
                        projectBondaryPolygon = null;
                        // Sub-units are visited by name; only those found in allBNs get a child
                        // node and add to the union.
                        foreach (IrrigationUnit station in structure.SubUnits.OrderBy(x => x.Name))
                        {
                            if (allBNs.Contains(station))
                            {
                                projectBondaryPolygon = projectBondaryPolygon == null ? station.Geometry : projectBondaryPolygon.Union(station.Geometry);
                                treeNode.Nodes.Add(new KryptonTreeNode(station.Name) { Tag = station });
                            }
                        }
                        // The parent's stored geometry is replaced by the centroid of the union of
                        // its listed sub-units and saved through the scope, so it depends on which
                        // sub-blocks were listed on this visit.
                        structure.Geometry = projectBondaryPolygon.Centroid;  //calculate centroid of the block
                        scope.SaveOrUpdate(structure);
                    }

                    kryptonTreeView1.Nodes.Add(treeNode);
                }

                if (baseWizzard != null && baseWizzard.SubSystem != null)
                {
                    foreach (KryptonTreeNode node in kryptonTreeView1.Nodes.Cast<KryptonTreeNode>())
                    {
                        // Checking each parent fires AfterCheck, which checks its children and
                        // rebuilds the map layer once per parent.
                        node.Checked = true;
                    }
                }
            }
            else
            {
                mapControl1.Refresh();
            }
        }
        /// <summary>
        /// Only checked second-level nodes count; a parent's own check state and childless parents
        /// are ignored. Union removes duplicates.
        /// </summary>
        public IList<WaterConsumer> SelectedWaterConsumers
        {
            get
            {
                IEnumerable<WaterConsumer> selectedWaterConsumers = new List<WaterConsumer>();
                foreach (TreeNode node in kryptonTreeView1.Nodes.Cast<TreeNode>())
                {
                    if (node.Nodes.Count > 0)
                    {
                        selectedWaterConsumers = selectedWaterConsumers.Union
                        (node.Nodes.Cast<TreeNode>()
                        .Where(x => x.Checked)
                        .Select(x => x.Tag as WaterConsumer));
                    }
                }

                return selectedWaterConsumers.ToList();
            }
        }

        /// <summary>
        /// Both consumer layers are removed by name if present, but only the agriculture layer is
        /// re-added, built from the tree's current state in WGS84 longitude/latitude.
        /// </summary>
        private void RefreshMapInformation()
        {
            #region Remove Oldest Layers Agricultural

            PresistableLayer layerAgricultural = _layerManager.GetLayerByName("WaterConsumersAgriculture");
            if (layerAgricultural != null) _layerManager.RemoveLayer(layerAgricultural, true, true);

            #endregion

            #region Remove Oldest Layers Other

            PresistableLayer layerOther = _layerManager.GetLayerByName("WaterConsumersOther");
            if (layerOther != null) _layerManager.RemoveLayer(layerOther, true, true);

            #endregion

            #region Water Consumers

            _layerManager.AddLayer(
                LayerFactory.CreateBusinessObjectLayer<WaterConsumer>(
                    "WaterConsumersAgriculture",
                    new WaterConsumersAgricultureDataAction(kryptonTreeView1),
                    Properties.Resources.Marker_Irrigation,
                    "+proj=longlat +ellps=WGS84 +no_defs"));
            #endregion
        }

        /// <summary>
        /// Copies the node's check state to its direct children, then rebuilds the map layer.
        /// </summary>
        private void kryptonTreeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (_reentrant) return;
            _reentrant = true;

            foreach(KryptonTreeNode node in e.Node.Nodes.Cast<KryptonTreeNode>())
            {
                node.Checked = e.Node.Checked;
            }
            RefreshMapInformation();
            _reentrant = false;
        }

        /// <summary>
        /// Only top-level nodes are touched; the AfterCheck cascade unchecks their children. A
        /// parent that is already unchecked is not changed, so any checked children under it keep
        /// their state.
        /// </summary>
        private void buttonSpecHeaderGroupUncheckAll_Click(object sender, EventArgs e)
        {
            foreach (TreeNode node in kryptonTreeView1.Nodes.Cast<TreeNode>())
            {
                if (node.Checked)
                {
                    node.Checked = false;
                }
            }
        }

        /// <summary>
        /// Unchecked parents are checked and cascade to their children. For parents already
        /// checked, each unchecked child is checked directly, and every such change rebuilds the
        /// map layer.
        /// </summary>
        private void buttonSpecHeaderGroupCheckAll_Click(object sender, EventArgs e)
        {
            foreach (TreeNode node in kryptonTreeView1.Nodes.Cast<TreeNode>())
            {
                if (!node.Checked)
                {
                    node.Checked = true;
                }
                else
                {
                    foreach (TreeNode locNode in node.Nodes.Cast<TreeNode>())
                    {
                        if (!locNode.Checked) locNode.Checked = true;
                    }
                }
            }
        }

        private void kryptonTreeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only distribution-network units enable the losses panel. Its text box is bound to
            // DistributionLoss, so edits there write straight into the selected unit.
            if (e.Node.Tag != null && e.Node.Tag is IrrigationUnit && ((IrrigationUnit)e.Node.Tag).IrrigationUnitType == IrrigationUnit.IrrigationUnitTypes.DISTRIBUTION_NETWORK)
            {
                kryptonHeaderGroupLosses.Enabled = true;
                irrigationUnitBindingSource.DataSource = e.Node.Tag;
                // Makes the text box reread the newly assigned unit's values.
                irrigationUnitBindingSource.ResetBindings(false);
            }
            else
            {
                kryptonHeaderGroupLosses.Enabled = false;
            }
        }
    }
}
