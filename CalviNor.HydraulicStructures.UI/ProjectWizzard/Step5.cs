/*
 * Lets the user choose the water consumers of type Other, assign each a source reservoir and a
 * monthly flow series, and show the checked ones on a map. OnLoad borrows Step3's layer manager,
 * so this map draws the same layers. Each forward entry fills the tree, either from the wizard's
 * subsystem or from the database filtered by Step3's reservoirs, and fills the source combo with
 * those reservoirs. Selecting a node binds the series editor and combo to that consumer, and each
 * check change rebuilds the map layer. Each node's Tag holds the consumer object itself, so every
 * edit lands on that object, and SelectedWaterConsumers returns those same objects.
 */
using PT.FrameworkIntegration.DAL;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.Shared.Domain;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TSWizards;

using CalviNor.GIS.LayerManager;
using SharpMap.Layers;
using CalviNor.Shared.Domain.Spatial;
using SharpMap.Converters.WellKnownText;
using CalviNor.HydraulicStructures.Business;
using CalviNor.HydraulicStructures.UI.Properties;
using CalviNor.HydraulicStructures.UI;
using CalviNor.Shared.DAL;
using CalviNor.Shared.UI;
using CalviNor.Generic.UI.Controls;
using ComponentFactory.Krypton.Toolkit;

namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    public class Step5 : BaseStep
    {
        /// <summary>
        /// The consumers whose nodes are checked, in tree order. Only top-level nodes are read.
        /// </summary>
        public IList<WaterConsumer> SelectedWaterConsumers
        {
            get
            {
                IList<WaterConsumer> ret = new List<WaterConsumer>();
                foreach (TreeNode item in kryptonTreeView1.Nodes.Cast<TreeNode>())
                {
                    if (item.Checked)
                    {
                        // A node whose Tag is not a WaterConsumer adds null here, because the as
                        // operator yields null instead of throwing.
                        ret.Add(item.Tag as WaterConsumer);
                    }
                }

                // Each call builds a new list from the tree, so changing the returned list does
                // not change which nodes are checked.
                return ret.ToList();
            }
        }

        /// <summary>
        /// All top-level consumers, checked or not; used to keep names unique.
        /// </summary>
        private IList<WaterConsumer> AllWaterConsumers
        {
            get
            {
                IList<WaterConsumer> ret = new List<WaterConsumer>();
                foreach (TreeNode item in kryptonTreeView1.Nodes.Cast<TreeNode>())
                {
                    // The list is rebuilt from the tree on every access, so names added or renamed
                    // a moment earlier are already included.
                    ret.Add(item.Tag as WaterConsumer);
                }

                return ret.ToList();
            }
        }

        #region Private properties

        /// <summary>
        /// Owned by Step3 and only borrowed here; it stays null until OnLoad runs, so
        /// RefreshMapInformation must not be reached before the step has loaded.
        /// </summary>
        private LayerManager _layerManager;

        /// <summary>
        /// Used only to build the DAL in OnShowStep when the wizard has no subsystem.
        /// </summary>
        private ISessionScope scope;

        /// <summary>
        /// Set in OnLoad; OnShowStep reads its selected reservoirs on every forward entry.
        /// </summary>
        private CalviNor.HydraulicStructures.UI.ProjectWizzard.Step3 _step3 = null;

        /// <summary>
        /// Null when the hosting wizard is not a DlgCreateProjectWizzard, and then OnShowStep takes
        /// the database path.
        /// </summary>
        private DlgCreateProjectWizzard baseWizzard = null;

        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion Private properties

        #region Constructor and init methods

        public Step5(ISessionScope scope)
        {
            this.scope = scope;

            InitializeComponent();

            this.SideBarImage = Resources.customSideBarImage;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Fetched with as, so a host of another type leaves the field null without throwing.
            baseWizzard = this.Wizard as CalviNor.HydraulicStructures.UI.ProjectWizzard.DlgCreateProjectWizzard;

            // Requires a step named "Step3" of type Step3 with its LayerManager set, so this step
            // shares its map layers.
            _step3 = this.Wizard.GetStep("Step3") as Step3;
            _layerManager = _step3.LayerManager;

            // Both the manager and its Map are handed to the map control, so layers added in
            // RefreshMapInformation show up here and in Step3's map alike.
            mapControl2.LayerManager = _layerManager;
            mapControl2.mapBox.Map = _layerManager.Map;

            // The dam³/month unit matches the 2592 factor used in AfterSelect.
            ucMonthlyCiclicTimeSeries1.SeriesUnit = Resources.Step5_OnLoad_dam3_month;
            // Two decimals replace the N0 format set in InitializeComponent, which runs earlier.
            ucMonthlyCiclicTimeSeries1.TextBoxFormat = "N2";

            mapControl2.ShowLegendWindow = false;
        }

        #endregion Constructor and init methods

        #region Event processing

        /// <summary>
        /// Next is blocked while any checked consumer has no source; unchecked consumers are never
        /// tested.
        /// </summary>
        protected override void OnNext()
        {
            // The first checked consumer without a source stops the loop; its name goes into the
            // warning, and base.OnNext is skipped so the wizard stays on this step.
            foreach (WaterConsumer waterConsumer in SelectedWaterConsumers)
            {
                if (waterConsumer.Source == null)
                {
                    MessageBoxHandler.ShowWarningMessage(string.Format(Resources.Step5_OnNext_Error_in_water_source_for_consumer__0__, waterConsumer.Name), "Warning");
                    return;
                }
            }
            base.OnNext();
        }

        protected override void OnShowStep(ShowStepEventArgs e)
        {
            // Coming back from the next step keeps the current tree and its checks, and only
            // repaints the map.
            if (e.Direction == BaseWizard.StepDirection.Forward)
            {
                // Read once per entry and used both to filter the database query and to fill the
                // combo, so the tree and the combo see the same reservoirs.
                var sources = _step3.SelectedAndSimulatedWaterContainers;

                // With a subsystem on the wizard, its own "Other" consumers are shown and all
                // start checked. Otherwise every "Other" consumer whose source is among the
                // reservoirs chosen in Step3 is loaded and starts unchecked.
                IList<WaterConsumer> consumersList = null;
                if (baseWizzard != null && baseWizzard.SubSystem != null)
                {
                    consumersList = baseWizzard.SubSystem.WaterConsumerInSubSystem.
                                   Where(x => x.WaterConsumerType == WaterConsumer.WaterConsumerTypes.Other).
                                   ToList();
                }
                else
                {
                    // A new DAL over the shared session scope; it does not open a scope of its
                    // own.
                    var scopeInner = new HydraulicStructuresDAL(scope);
                    // For example, if Step3 selected reservoirs A and B, an Other consumer whose
                    // source is C is left out, as is a consumer whose source is null unless null
                    // is itself among the sources.
                    consumersList = scopeInner.WaterConsumer.GetAllQueryable().Where(x => sources.Contains(x.Source) && x.WaterConsumerType == WaterConsumer.WaterConsumerTypes.Other).ToList();
                }

                // The list is rebuilt on every forward entry, so checks, added consumers and
                // renames are lost when the user goes back past this step and returns.
                kryptonTreeView1.Nodes.Clear();

                // Every consumer here is cast to GenericWaterConsumer; a WaterConsumer of another
                // type in the list throws InvalidCastException.
                foreach (GenericWaterConsumer consumer in consumersList)
                {
                    // The label joins name and type with " - ", but a rename in AfterLabelEdit
                    // sets the text to the bare name.
                    var newNode = new KryptonTreeNode(consumer.Name + " - " + consumer.GenericConsumerType)
                    {
                        Tag = consumer
                    };
                    // Checked is set before the node joins the tree, so the box is already ticked
                    // when it appears.
                    if (baseWizzard != null && baseWizzard.SubSystem != null)
                    {
                        newNode.Checked = true;
                    }

                    kryptonTreeView1.Nodes.Add(newNode);

                    // A consumer without a flow series gets a fresh monthly series, so the series
                    // editor always has one to bind when a node is selected.
                    if (consumer.FlowTimeSeries == null)
                    {
                        // This assigns to the consumer object itself, so a subsystem consumer
                        // keeps the new series even if the user cancels the wizard later.
                        consumer.FlowTimeSeries = HydraulicStructuresHandler.InitializeMontlhyTimeSeries();
                    }
                }

                // The combo lists only the Step3 reservoirs, sorted by name; a consumer whose
                // source is not among them shows no selection.
                kryptonComboBoxWaterSource.DataSource =
                    sources.OrderBy(x => x.Name).ToList();
            }
            else
            {
                mapControl2.Refresh();
            }
        }

        /// <summary>
        /// The layer is dropped and created again so that it matches the current checks in the
        /// tree.
        /// </summary>
        private void RefreshMapInformation()
        {
            // The name must match the one used in AddLayer below, or old layers pile up instead of
            // being replaced.
            var layer = _layerManager.GetLayerByName("WaterConsumersOther");
            if (layer != null)
                _layerManager.RemoveLayer(layer, true, true);

            // Coordinates are read as WGS84 longitude/latitude.
            _layerManager.AddLayer(LayerFactory.CreateBusinessObjectLayer<WaterConsumer>
                   ("WaterConsumersOther", new WaterConsumersOtherDataAction(kryptonTreeView1), CalviNor.HydraulicStructures.UI.Properties.Resources.Marker_WaterConsumer, "+proj=longlat +ellps=WGS84 +no_defs"));
        }

        /// <summary>
        /// Each check change rebuilds the whole map layer, so checking or unchecking all redraws it
        /// once per node.
        /// </summary>
        private void kryptonTreeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            RefreshMapInformation();
        }

        private void buttonSpecHeaderGroupUncheckAll_Click(object sender, EventArgs e)
        {
            // Only nodes that are checked are changed, so AfterCheck, and with it a layer rebuild,
            // fires once per node that actually changes.
            foreach (TreeNode item in kryptonTreeView1.Nodes.Cast<TreeNode>())
            {
                if (item.Checked)
                    item.Checked = false;
            }
        }

        /// <summary>
        /// On a node that is already checked, its child nodes get checked as well.
        /// </summary>
        private void buttonSpecHeaderGroupCheckAll_Click(object sender, EventArgs e)
        {
            // Nodes built in this class have no child nodes, so in practice only the first branch
            // changes anything.
            foreach (TreeNode item in kryptonTreeView1.Nodes.Cast<TreeNode>())
            {
                if (!item.Checked)
                    item.Checked = true;
                else
                    foreach (TreeNode item2 in item.Nodes.Cast<TreeNode>())
                    {
                        if (!item2.Checked) item2.Checked = true;
                    }
            }
        }

        private void kryptonTreeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode selectedNode = e.Node;

            // The combo and the series editor are both bound to this one object, so their edits go
            // straight to the consumer in the tree.
            var waterConsumer = selectedNode.Tag as WaterConsumer;
            // 2592 is the number of thousand cubic metres in one m³/s held for a 30-day month:
            // 86400 s × 30 = 2,592,000 m³ = 2592 dam³, matching the dam³/month unit set in OnLoad.
            ucMonthlyCiclicTimeSeries1.MonthlyCiclicTimeSeriesHelper = new MonthlyCiclicTimeSeriesHelper(waterConsumer.FlowTimeSeries, waterConsumer.Name, 2592d);
            // Only enabled once a node has been selected, since a source can't be assigned without
            // a consumer.
            kryptonComboBoxWaterSource.Enabled = true;
            if (waterConsumer.Source != null)
                kryptonComboBoxWaterSource.SelectedItem = waterConsumer.Source;
            else
                kryptonComboBoxWaterSource.SelectedItem = null;

            // Called last, after the new helper and the combo selection are in place, so the
            // editor redraws with the newly selected consumer's months.
            ucMonthlyCiclicTimeSeries1.ResetBindings();
        }

        private void kryptonTreeView1_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            var waterConsumer = e.Node.Tag as GenericWaterConsumer;
            // Each character that is invalid in a file name becomes '_', so "a/b" is stored as
            // "a_b".
            char[] invalids = System.IO.Path.GetInvalidFileNameChars();
            // WinForms passes a null label when the user cancels the edit; an empty label is
            // skipped too, and in both cases the consumer's name is not touched.
            if (!string.IsNullOrEmpty(e.Label))
            {
                string newLabel = e.Label;
                foreach (char item in invalids)
                {
                    newLabel = newLabel.Replace(item, '_');
                }

                // Names must stay unique across all listed consumers; a label that matches an
                // existing name leaves the old name in place.
                if (AllWaterConsumers.All(x => x.Name != newLabel))
                {
                    // The node text becomes the bare name, dropping the " - type" part shown when
                    // the list was loaded.
                    waterConsumer.Name = newLabel;
                    e.Node.Text = newLabel;
                    // The edit is cancelled even on success because Node.Text is already set
                    // above; letting the edit go through would overwrite it with the raw label,
                    // which may still hold invalid characters.
                    e.CancelEdit = true;
                }
                else
                {
                    e.CancelEdit = true;
                }
            }
        }

        /// <summary>
        /// The new consumer is a Custom type with an empty monthly series. It is added unchecked,
        /// so Next does not test it for a source until it is checked.
        /// </summary>
        private void buttonSpecHeaderGroupAdd_Click(object sender, EventArgs e)
        {
            var newConsumerName = GenerateConsumerName();
            // The new consumer has no source, so once checked it blocks Next until a source is
            // chosen in the combo.
            GenericWaterConsumer newConsumer = new GenericWaterConsumer(newConsumerName, "");
            newConsumer.GenericConsumerType = GenericWaterConsumer.GenericConsumerTypes.Custom;
            newConsumer.FlowTimeSeries = HydraulicStructuresHandler.InitializeMontlhyTimeSeries();

            var newNode = new KryptonTreeNode(newConsumer.Name)
            {
                Tag = newConsumer
            };

            // Adding an unchecked node raises no AfterCheck, so the map does not change until it
            // is checked.
            kryptonTreeView1.Nodes.Add(newNode);
        }

        /// <summary>
        /// Tries suffixes 0 to 999 and returns the first free one, e.g. "Unnamed - [Custom]_0". If
        /// all are in use it returns the name with no suffix, which is not tested for uniqueness.
        /// </summary>
        private string GenerateConsumerName()
        {
            var existingConsumers = AllWaterConsumers;
            // Each try scans the whole list; with "_0" and "_2" taken, "_1" is returned.
            for (int i = 0; i < 1000; i++)
            {
                var name = $"Unnamed - [Custom]_{i}";
                if (existingConsumers.All(x => x.Name != name))
                {
                    return name;
                }
            }
            return "Unnamed - [Custom]";
        }

        /// <summary>
        /// SelectionChangeCommitted fires only on a choice by the user, so setting SelectedItem in
        /// AfterSelect does not write back to the consumer.
        /// </summary>
        private void kryptonComboBoxWaterSource_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Does nothing when no node is selected.
            TreeNode selectedNode = kryptonTreeView1.SelectedNode;
            if (selectedNode == null)
                return;

            var waterConsumer = selectedNode.Tag as WaterConsumer;

            // The chosen item is one of Step3's container objects, so the consumer references that
            // same reservoir instance.
            waterConsumer.Source = kryptonComboBoxWaterSource.SelectedItem as WaterContainer;
        }

        #endregion Event processing

        #region Dispose and Inicijalizacija

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Because components is always null here, only base.Dispose releases anything.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout, wires the tree, combo and button handlers, and sets the wizard links:
        /// Step403 before this step and Step501 after it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Step5));
            this.kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.mapControl2 = new CalviNor.GIS.UI.MapControl();
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.buttonSpecHeaderGroupUncheckAll = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.buttonSpecHeaderGroupCheckAll = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.buttonSpecHeaderGroupAdd = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this.kryptonGroupBox1 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.kryptonComboBoxWaterSource = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.kryptonTreeView1 = new ComponentFactory.Krypton.Toolkit.KryptonTreeView();
            this.ucMonthlyCiclicTimeSeries1 = new CalviNor.Shared.UI.UCMonthlyCiclicTimeSeries();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
            this.kryptonHeaderGroup2.Panel.SuspendLayout();
            this.kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1.Panel)).BeginInit();
            this.kryptonGroupBox1.Panel.SuspendLayout();
            this.kryptonGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxWaterSource)).BeginInit();
            this.SuspendLayout();
            // 
            // Description
            // 
            resources.ApplyResources(this.Description, "Description");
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
            this.kryptonHeaderGroup2.Panel.Controls.Add(this.mapControl2);
            this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            this.kryptonHeaderGroup2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
            // 
            // mapControl2
            // 
            this.mapControl2.Description = "Map Control";
            resources.ApplyResources(this.mapControl2, "mapControl2");
            this.mapControl2.LayerManager = null;
            this.mapControl2.Name = "mapControl2";
            this.mapControl2.PanToolContextMenuStrip = null;
            this.mapControl2.ShowLegendWindow = false;
            // 
            // kryptonHeaderGroup1
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this.buttonSpecHeaderGroupUncheckAll,
            this.buttonSpecHeaderGroupCheckAll,
            this.buttonSpecHeaderGroupAdd});
            this.kryptonHeaderGroup1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonGroupBox1);
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonTreeView1);
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            // 
            // buttonSpecHeaderGroupUncheckAll
            // 
            this.buttonSpecHeaderGroupUncheckAll.Image = ((System.Drawing.Image)(global::CalviNor.HydraulicStructures.UI.Properties.Resources.Uncheck));
            this.buttonSpecHeaderGroupUncheckAll.UniqueName = "A73EF45D3F6542DA26ACFB8D3E1EC1DD";
            this.buttonSpecHeaderGroupUncheckAll.Click += new System.EventHandler(this.buttonSpecHeaderGroupUncheckAll_Click);
            // 
            // buttonSpecHeaderGroupCheckAll
            // 
            this.buttonSpecHeaderGroupCheckAll.Image = ((System.Drawing.Image)(global::CalviNor.HydraulicStructures.UI.Properties.Resources.Check));
            this.buttonSpecHeaderGroupCheckAll.UniqueName = "35EF994596B646180B861DD2E4C3DDEA";
            this.buttonSpecHeaderGroupCheckAll.Click += new System.EventHandler(this.buttonSpecHeaderGroupCheckAll_Click);
            // 
            // buttonSpecHeaderGroupAdd
            // 
            this.buttonSpecHeaderGroupAdd.Image = ((System.Drawing.Image)(global::CalviNor.HydraulicStructures.UI.Properties.Resources.Add));
            this.buttonSpecHeaderGroupAdd.UniqueName = "C8D35E1E295143A446B450F9BCC088C7";
            this.buttonSpecHeaderGroupAdd.Click += new System.EventHandler(this.buttonSpecHeaderGroupAdd_Click);
            // 
            // kryptonGroupBox1
            // 
            this.kryptonGroupBox1.CaptionOverlap = 0D;
            this.kryptonGroupBox1.GroupBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelAlternate;
            resources.ApplyResources(this.kryptonGroupBox1, "kryptonGroupBox1");
            this.kryptonGroupBox1.Name = "kryptonGroupBox1";
            // 
            // kryptonGroupBox1.Panel
            // 
            this.kryptonGroupBox1.Panel.Controls.Add(this.kryptonComboBoxWaterSource);
            this.kryptonGroupBox1.Values.Heading = resources.GetString("kryptonGroupBox1.Values.Heading");
            // 
            // kryptonComboBoxWaterSource
            // 
            this.kryptonComboBoxWaterSource.DropDownWidth = 226;
            resources.ApplyResources(this.kryptonComboBoxWaterSource, "kryptonComboBoxWaterSource");
            this.kryptonComboBoxWaterSource.Name = "kryptonComboBoxWaterSource";
            this.kryptonComboBoxWaterSource.SelectionChangeCommitted += new System.EventHandler(this.kryptonComboBoxWaterSource_SelectionChangeCommitted);
            // 
            // kryptonTreeView1
            // 
            resources.ApplyResources(this.kryptonTreeView1, "kryptonTreeView1");
            this.kryptonTreeView1.BackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.InputControlSparkle;
            this.kryptonTreeView1.BorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.InputControlSparkle;
            this.kryptonTreeView1.CheckBoxes = true;
            this.kryptonTreeView1.ItemHeight = 21;
            this.kryptonTreeView1.ItemStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.ToolStrip;
            this.kryptonTreeView1.LabelEdit = true;
            this.kryptonTreeView1.Name = "kryptonTreeView1";
            this.kryptonTreeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.kryptonTreeView1_AfterCheck);
            this.kryptonTreeView1.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.kryptonTreeView1_AfterLabelEdit);
            this.kryptonTreeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.kryptonTreeView1_AfterSelect);
            // 
            // ucMonthlyCiclicTimeSeries1
            // 
            resources.ApplyResources(this.ucMonthlyCiclicTimeSeries1, "ucMonthlyCiclicTimeSeries1");
            this.ucMonthlyCiclicTimeSeries1.MonthlyCiclicTimeSeriesHelper = null;
            this.ucMonthlyCiclicTimeSeries1.Name = "ucMonthlyCiclicTimeSeries1";
            this.ucMonthlyCiclicTimeSeries1.SeriesUnit = null;
            this.ucMonthlyCiclicTimeSeries1.TextBoxFormat = "N0";
            // 
            // Step5
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.ucMonthlyCiclicTimeSeries1);
            this.Controls.Add(this.kryptonHeaderGroup2);
            this.Controls.Add(this.kryptonHeaderGroup1);
            this.Name = "Step5";
            this.NextStep = "Step501";
            this.PreviousStep = "Step403";
            this.Controls.SetChildIndex(this.Description, 0);
            this.Controls.SetChildIndex(this.kryptonHeaderGroup1, 0);
            this.Controls.SetChildIndex(this.kryptonHeaderGroup2, 0);
            this.Controls.SetChildIndex(this.ucMonthlyCiclicTimeSeries1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
            this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
            this.kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1.Panel)).EndInit();
            this.kryptonGroupBox1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).EndInit();
            this.kryptonGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonComboBoxWaterSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Dispose and Inicijalizacija

        #region Controls

        #region Kontrole

        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup2;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
        /// <summary>
        /// Check boxes and label editing are on; the tree is the only store of the consumer list,
        /// which both properties rebuild from it.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonTreeView kryptonTreeView1;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroupUncheckAll;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroupCheckAll;
        private CalviNor.Shared.UI.UCMonthlyCiclicTimeSeries ucMonthlyCiclicTimeSeries1;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroupAdd;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox kryptonGroupBox1;
        /// <summary>
        /// Its data source is replaced on every forward entry; it writes to a consumer only through
        /// SelectionChangeCommitted.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox kryptonComboBoxWaterSource;

        #endregion Kontrole

        /// <summary>
        /// Gets its layer manager in OnLoad; the designer leaves it null.
        /// </summary>
        private CalviNor.GIS.UI.MapControl mapControl2;

        #endregion Controls
    }
}
