/*
 * Lets the user edit the reservoir reforces of a project wizard step: a tree lists them, a detail
 * panel edits the selected one through a binding source, and a map shows a water-consumer layer.
 * OnLoad takes the layer manager and candidate water sources from Step3 and the time window from
 * Step2. OnShowStep rebuilds the shared reforce list when the step is entered moving forward. The
 * tree, the binding source and OnNext all work on that one list, and each tree node's Tag holds
 * its reforce object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CalviNor.HydraulicStructures.Business;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.Utils.DAL;
using PT.FrameworkIntegration.DAL;
using TSWizards;
using System.IO;
using CalviNor.Generic.UI.Controls;
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.UI;
using CalviNor.HydraulicStructures.UI;
using CalviNor.Studio.Domain;
using CalviNor.Studio.UI;

namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    public partial class Step501 : BaseStep
    {
        private CalviNor.GIS.LayerManager.LayerManager _layerManager;

        private PT.FrameworkIntegration.DAL.ISessionScope scope;

        /// <summary>
        /// Returns a new list built from the shared reforce list, each item typed as WaterConsumer,
        /// so callers changing the returned list do not change this step's list.
        /// </summary>
        public IList<WaterConsumer> SelectedReservoirReforces { get { return reservoirReforces.ToList<WaterConsumer>(); } }

        private DlgCreateProjectWizzard baseWizzard = null;
        private Step2 _step2 = null;
        private Step3 _step3 = null;
        /// <summary>
        /// The working set of reforces for this step; it is replaced by OnShowStep, added to by the
        /// Add button, and checked by OnNext.
        /// </summary>
        IList<ReservoirReforce> reservoirReforces = new List<ReservoirReforce>();

        public Step501(PT.FrameworkIntegration.DAL.ISessionScope scope)
        {
            this.scope = scope;
            InitializeComponent();
            SideBarImage = Properties.Resources.customSideBarImage;


        }

        /// <summary>
        /// Metoda will be called when the correspondent step page is displayed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {

            // Step3 and Step2 must already be registered in the wizard, since their members are
            // read here without a null check.
            baseWizzard = Wizard as DlgCreateProjectWizzard;
            _step3 = Wizard.GetStep("Step3") as Step3;
            _step2 = Wizard.GetStep("Step2") as Step2;

            _layerManager = _step3.LayerManager;
            mapControl2.LayerManager = _layerManager;
            mapControl2.mapBox.Map = _layerManager.Map;
            mapControl2.ShowLegendWindow = false;

            // The combo box lists the water containers chosen in Step3; with none, Add stays
            // disabled, which is what lets the Add handler read the first list entry without a
            // bounds check.
            valleyDamedReservoirBindingSource.DataSource = _step3.SelectedReforceContainers;

            if (valleyDamedReservoirBindingSource.Count == 0)
                buttonSpecHeaderGroupAdd.Enabled = ComponentFactory.Krypton.Toolkit.ButtonEnabled.False;
        }



        private void reservoirReforceBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // The detail panel is enabled only while the binding source has a current reforce, so
            // an empty list leaves it greyed out.
            if (reservoirReforceBindingSource.Current == null)
                kryptonHeaderGroup2.Enabled = false;
            else
                kryptonHeaderGroup2.Enabled = true;


        }

       

        /// <summary>
        /// Validates the dates and volumes of the reservoir reforces before moving on.
        /// </summary>
        protected override void OnNext()
        {
            string errors = "";
            foreach (var rr in reservoirReforces)
            {
                // A reforce passes only if its dates lie within the module model's start and end
                // instants and its total volume is positive; for example, a volume of 0 adds one
                // line and keeps the wizard on this step.
                if (rr.StartDate < _step2.ModuleModel.StartInstant || rr.EndDate > _step2.ModuleModel.EndInstant)
                    errors += string.Format("- Reservoir Reforce {0} has invalid dates.\n", rr.Name);
                if (rr.TotalVolume <= 0)
                    errors += string.Format("- Reservoir Reforce {0} has zero or negative volume.\n", rr.Name);

            }
            // base.OnNext is reached only when no error line was collected; otherwise the errors
            // are shown and the step does not advance.
            if (string.IsNullOrEmpty(errors))
                base.OnNext();
            else
            {
                MessageBoxHandler.ShowInfoMessage("The following errors where found:\n" + errors, "Errors in step");
            }
        }

        protected override void OnShowStep(ShowStepEventArgs e)
        {
            if (e.Direction == BaseWizard.StepDirection.Next)
            {

                if (baseWizzard != null && baseWizzard.SubSystem != null)
                {
                    // Only consumers whose type is Reservoir_Reforce are kept; if the wizard or
                    // its sub-system is null, the previous list stays in use.
                    reservoirReforces = new List<ReservoirReforce>(from x in baseWizzard.SubSystem.WaterConsumerInSubSystem where x.WaterConsumerType == WaterConsumer.WaterConsumerTypes.Reservoir_Reforce select (ReservoirReforce)x);
                }
                reservoirReforceBindingSource.DataSource = reservoirReforces;
                reservoirReforceBindingSource.CurrentChanged += new EventHandler(reservoirReforceBindingSource_CurrentChanged);
                // Called directly so that the panel's enabled state matches the new data source
                // even when no change event fires.
                reservoirReforceBindingSource_CurrentChanged(null, null);


                // The tree is cleared and refilled so that its nodes match the rebuilt list one
                // for one.
                kryptonTreeView1.Nodes.Clear();
                foreach (var rr in reservoirReforces)
                {
                    var newNode = new ComponentFactory.Krypton.Toolkit.KryptonTreeNode(rr.Name) { Tag = rr };
                    kryptonTreeView1.Nodes.Add(newNode);
                }
            }
            else
            {
                mapControl2.Refresh();
            }
        }

        private void RefreshMapInformation()
        {
            // Any earlier layer with this name is removed first, so repeated selections leave a
            // single reforce layer; the projection string sets plain longitude and latitude on
            // WGS84.
            PresistableLayer layerW = _layerManager.GetLayerByName("WaterConsumersReforce");
            if (layerW != null)
                _layerManager.RemoveLayer(layerW, true, true);
            _layerManager.AddLayer(LayerFactory.CreateBusinessObjectLayer<WaterConsumer>("WaterConsumersReforce", new WaterConsumersOtherDataAction(kryptonTreeView1), Properties.Resources.Marker_WaterConsumer, "+proj=longlat +ellps=WGS84 +no_defs"));


        }

        private void kryptonTreeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Moves the binding source to the reforce held by the clicked node, and ResetBindings
            // then pushes that object's values into the bound controls.
            reservoirReforceBindingSource.Position = reservoirReforceBindingSource.IndexOf(e.Node.Tag);
            reservoirReforceBindingSource.ResetBindings(false);

            var water = e.Node.Tag as WaterConsumer;
            if (water.Source != null)
            {
                kryptonComboBoxWaterSource.SelectedItem = water.Source;
            }
            else
            {
                kryptonComboBoxWaterSource.SelectedItem = null;
            }

            RefreshMapInformation();
        }

        private void kryptonTreeView1_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            var node = e.Node;
            var rr = node.Tag as ReservoirReforce;
            // The label is null when the edit is cancelled, and in that case the name is left
            // unchanged.
            if (e.Label != null)
                rr.Name = e.Label;
        }

        private void buttonSpecHeaderGroupAdd_Click(object sender, EventArgs e)
        {
            // New reforces take the first listed container as their source and span the module
            // model's full time window, so they pass the date check in OnNext until edited.
            var rr = new ReservoirReforce("New Reforce", "");
            rr.WaterConsumerType = WaterConsumer.WaterConsumerTypes.Reservoir_Reforce;
            rr.Source = valleyDamedReservoirBindingSource.List[0] as WaterContainer;
            rr.StartDate = _step2.ModuleModel.StartInstant;
            rr.EndDate = _step2.ModuleModel.EndInstant;

            ComponentFactory.Krypton.Toolkit.KryptonTreeNode newNode = new ComponentFactory.Krypton.Toolkit.KryptonTreeNode(rr.Name) { Tag = rr };
            newNode.Checked = true;
            kryptonTreeView1.Nodes.Add(newNode);
            reservoirReforces.Add(rr);
        }

        private void buttonSpecHeaderGroupRemove_Click(object sender, EventArgs e)
        {
            if (reservoirReforceBindingSource.Current != null)
            {

                var reservoirreforce = reservoirReforceBindingSource.Current as ReservoirReforce;
                // The tree node whose Tag is the current object is removed, so both removals drop
                // the same entry.
                reservoirReforceBindingSource.RemoveCurrent();

                foreach (TreeNode n in kryptonTreeView1.Nodes)
                {
                    if (n.Tag == reservoirreforce)
                    {
                        kryptonTreeView1.Nodes.Remove(n);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// SelectionChangeCommitted is raised by user choices, not by the code setting SelectedItem
        /// in AfterSelect, so only a user pick writes a new source back to the node's reforce.
        /// </summary>
        private void kryptonComboBoxWaterSource_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var node = kryptonTreeView1.SelectedNode;
            if (node == null)
                return;
            var rr = node.Tag as WaterConsumer;
            rr.Source = kryptonComboBoxWaterSource.SelectedItem as WaterContainer;
        }

        private void kryptonTextBox1_TextChanged(object sender, EventArgs e)
        {

            // Each character not allowed in a file name becomes an underscore, but only in the
            // selected node's text, not in the bound Name value; for example, "a/b" is shown as
            // "a_b".
            char[] invalids = System.IO.Path.GetInvalidFileNameChars();
            string s = kryptonTextBox1.Text;
            foreach (char c in invalids)
                s = s.Replace(c, '_');
            if (kryptonTreeView1.SelectedNode != null)
                kryptonTreeView1.SelectedNode.Text = s;
        }




    }
}
