/*
 * Lists reservoirs as top-level tree nodes and, once a reservoir is ticked, loads the channels
 * connected to it as its child nodes; the tick state is the single source for the selection
 * properties the wizard reads and for the map layers. OnLoad fills the tree from the repository or
 * from the wizard's subsystem, ticks the nodes in most cases, and zooms the map to the reservoirs.
 * AfterCheck keeps both ends of a channel consistent: ticking a channel ticks the reservoir at its
 * other end, and unticking it there can untick that reservoir. Two shared flags steer the
 * handlers: _reentrant marks tick changes made by the handler itself, and _multipleLayersChanging
 * holds back map refreshes during bulk changes so one RefreshMapInformation runs at the end.
 */
using System;
using System.Linq;
using CalviNor.GIS.LayerManager;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.HydraulicStructures.UI.Properties;
using PT.FrameworkIntegration.DAL;
using TSWizards;
using ComponentFactory.Krypton.Toolkit;
using System.Windows.Forms;
using System.Collections.Generic;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using DotSpatial.Projections;
using BruTile.Web;
using CalviNor.Generic.UI.Controls;

namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    public partial class Step3 : BaseStep
    {
        public Step3(ISessionScope scope)
        {
            this.scope = scope;

            InitializeComponent();

            #region Load Water Bodies
            // The layer manager is bound to the map control's map here, because OnLoad and
            // RefreshMapInformation add their layers through it.
            LayerManager = new LayerManager();
            LayerManager.Map = mapControl1.mapBox.Map;
            mapControl1.LayerManager = LayerManager;
            mapControl1.ShowLegendWindow = false;
            #endregion Load Water Bodies
        }

        /// <summary>
        /// Rebuilt from the tree on every read: only top-level ticked nodes count, and their Tag is
        /// cast with as, so a tag of another type would yield null.
        /// </summary>
        public IList<ValleyDamedReservoir> SelectedReservoirs
        {
            get { return kryptonTreeView1.Nodes.Cast<TreeNode>().Where(x => x.Checked).Select(x => x.Tag as ValleyDamedReservoir).ToList(); }
        }

        /// <summary>
        /// Only channel nodes under ticked reservoirs are counted; a channel can appear under both
        /// its inlet and outlet reservoirs, and Union drops such duplicates by the type's equality.
        /// </summary>
        public IList<Channel> SelectedChannels
        {
            get
            {
                IList<Channel> selectedChannels = new List<Channel>();

                var reservoirNodes = kryptonTreeView1.Nodes.Cast<TreeNode>().Where(x => x.Checked).ToList();

                foreach (var resNode in reservoirNodes)
                {
                    var reservoirChannels = resNode.Nodes.Cast<TreeNode>().Where(x => x.Checked).Select(x => x.Tag as Channel).ToList();
                    selectedChannels = selectedChannels.Union(reservoirChannels).ToList();
                }
                //#17504
                if (selectedChannels.Where(x => x.Name.StartsWith("Adutor Cuba-Vidigueira. 2º troço")).Count() > 0)
                {
                    // When any selected channel name starts with the prefix tested above, every
                    // stored channel whose name starts with this second prefix is merged in, read
                    // through a new repository on the same scope.
                    var _repository = new HydraulicStructuresDAL(scope);
                    selectedChannels = selectedChannels.Union(_repository.Channel.GetAllQueryable().Where(x => x.Name.StartsWith("Adutor Cuba-Vidigueira. 1º troço")).ToList()).ToList();
                }
                return selectedChannels;
            }
        }

        /// <summary>
        /// Selected reservoirs plus every reach of every selected channel, deduplicated by Union;
        /// each read re-runs SelectedChannels, which may query the repository.
        /// </summary>
        public IList<WaterContainer> SelectedWaterContainers
        {
            get
            {
                IList<WaterContainer> selectedContainers = new List<WaterContainer>();

                selectedContainers = selectedContainers.Union(SelectedReservoirs).ToList();
                foreach (var channel in SelectedChannels)
                {
                    selectedContainers = selectedContainers.Union(channel.Reaches.Cast<WaterContainer>().ToList()).ToList();
                }

                return selectedContainers;
            }
        }

        /// <summary>
        /// Like SelectedWaterContainers, but reservoirs are kept only when CalculateLevel is true;
        /// channel reaches are all included.
        /// </summary>
        public IList<WaterContainer> SelectedAndSimulatedWaterContainers
        {
            get
            {
                IList<WaterContainer> selectedContainers = new List<WaterContainer>();

                selectedContainers = selectedContainers.Union(
                    SelectedReservoirs.Where(x => x.CalculateLevel).Cast<WaterContainer>().ToList()).ToList();
                foreach (var channel in SelectedChannels)
                {
                    selectedContainers = selectedContainers.Union(channel.Reaches.Cast<WaterContainer>().ToList()).ToList();
                }

                return selectedContainers;
            }
        }

        /// <summary>
        /// Reservoirs with CalculateLevel false and IsExternalReforce true, so none of them is also
        /// in the reservoir part of SelectedAndSimulatedWaterContainers.
        /// </summary>
        public IList<WaterContainer> SelectedReforceContainers
        {
            get
            {
                return SelectedReservoirs.Where(x => x.CalculateLevel == false && x.IsExternalReforce == true).Cast<WaterContainer>().ToList();
            }
        }

        /// <summary>
        /// True while AfterCheck changes ticks itself, so the nested AfterCheck calls skip the
        /// select step, the far-end ticking and the map refresh, leaving one refresh to the
        /// outermost call.
        /// </summary>
        bool _reentrant = false;
        /// <summary>
        /// True while a loop changes many ticks, so AfterCheck does not rebuild the map per node.
        /// </summary>
        bool _multipleLayersChanging = false;
        /// <summary>
        /// Null when the hosting wizard is not a DlgCreateProjectWizzard; then the repository list
        /// is shown and every reservoir is ticked.
        /// </summary>
        DlgCreateProjectWizzard baseWizzard = null;

        protected override void OnLoad(EventArgs e)
        {
            baseWizzard = Wizard as DlgCreateProjectWizzard;

            // The base map is in Web Mercator, while the business-object layers are given in
            // geographic WGS84 coordinates.
            LayerManager.AddLayer(LayerFactory.InitializeMapBing(BingMapType.Roads));
            LayerManager.ProjectionInfo = KnownCoordinateSystems.Projected.World.WebMercator;
            LayerManager.TransformMouseCoordinatesToWGS84 = true;
            IGeometry completeArea = null;

            var _repository = new HydraulicStructuresDAL(scope);
            IList<ValleyDamedReservoir> allValleys = null;
            // The repository query always runs; when a subsystem is set, its reservoirs replace
            // the result and are not re-sorted by name here.
            allValleys = _repository.ValleyDamedReservoir.GetAllQueryable().OrderBy(x => x.Name).ToList();
            if (baseWizzard != null && baseWizzard.SubSystem != null)
            {
                allValleys = baseWizzard.SubSystem.ValleyDamedReservoirsInSubSystem.ToList();
            }

            _multipleLayersChanging = true;
            foreach (ValleyDamedReservoir reservoir in allValleys)
            {
                // The extent grows from the envelopes of reservoir centroids, not their full
                // shapes; a reservoir without geometry still gets a node. With one reservoir the
                // extent is a single point.
                if (reservoir.Geometry != null)
                {
                    if (completeArea == null)
                        completeArea = reservoir.Geometry.Centroid.Envelope;
                    else
                    {
                        completeArea = completeArea.Union(reservoir.Geometry.Centroid.Envelope);
                    }
                }

                KryptonTreeNode resNode = new KryptonTreeNode(reservoir.Name) { Tag = reservoir };
                kryptonTreeView1.Nodes.Add(resNode);

                // With a wizard but no subsystem, reservoirs start unticked and their
                // InitialWaterLevel is reset to NaN; in every other case they and their channels
                // are ticked.
                if (baseWizzard != null && baseWizzard.SubSystem == null)
                {
                    reservoir.InitialWaterLevel = double.NaN;
                }
                else
                {
                    resNode.Checked = true;
                    // Ticking the reservoir runs AfterCheck, which loads its channel nodes, so the
                    // loop below walks channels added only just now.
                    System.Windows.Forms.Application.DoEvents();
                    foreach (var chNode in resNode.Nodes.Cast<TreeNode>())
                    {
                        // Each channel tick, with _reentrant false, also ticks the reservoir at
                        // the channel's other end through AfterCheck.
                        chNode.Checked = true;
                        System.Windows.Forms.Application.DoEvents();
                    }                
                }            
            }
            _multipleLayersChanging = false;

            RefreshMapInformation();
            if (completeArea != null)
            {
                // The extent is built in WGS84 and must be transformed to the map projection
                // before zooming.
                completeArea = GeometryTransform.TransformGeometry(completeArea, KnownCoordinateSystems.Geographic.World.WGS1984, LayerManager.ProjectionInfo, GeometryFactory.Default);
                LayerManager.Map.ZoomToBox(completeArea.EnvelopeInternal);
            }

            base.OnLoad(e);
        }

        protected override void OnNext()
        {
            // Channels only count under ticked reservoirs, so this passes exactly when at least
            // one reservoir is ticked.
            if (SelectedReservoirs.Count + SelectedChannels.Count == 0)
            {
                MessageBoxHandler.ShowInfoMessage(
                    CalviNor.Generic.UI.Controls.Properties.Resources.Step3_OnNext_1, CalviNor.Generic.UI.Controls.Properties.Resources.Step3_OnNext_2);
                return;
            }
            else
            {
                base.OnNext();
            }
        }

        private void kryptonTreeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Tick changes made by the user or by bulk loops also go through AfterSelect, so a
            // newly ticked reservoir becomes the binding source's data.
            if (!_reentrant)
                kryptonTreeView1_AfterSelect(sender, e);

            if (e.Node.Tag is ValleyDamedReservoir)
            {
                var selectedReservoir = e.Node.Tag as ValleyDamedReservoir;
                // Each ticked channel is unticked with _reentrant set, which still runs the untick
                // branch below and can untick the same channel and its reservoir at the far end;
                // the child nodes are then removed.
                if (!e.Node.Checked)
                {
                    var children = e.Node.Nodes.Cast<TreeNode>().ToList();
                    foreach (var node in children)
                    {
                        if (node.Checked)
                        {
                            _reentrant = true;
                            node.Checked = false;
                            _reentrant = false;
                        }
                    }
                    e.Node.Nodes.Clear();
                }
                else
                {
                    // Channels load only into an empty node; since unticking clears the children,
                    // re-ticking a reservoir reloads them. The reservoir is reconnected to the
                    // session before the query, and with a subsystem the list is replaced by
                    // subsystem channels matched by container name.
                    if (e.Node.Nodes.Count == 0)
                    {
                        scope.Reconnect(selectedReservoir);
                        #region Load channels
                        HydraulicStructuresDAL _repository = new HydraulicStructuresDAL(scope);
                        var channles = _repository.Channel.GetAllQueryable().Where(x => x.InletContainer == selectedReservoir || x.OutletContainer == selectedReservoir).ToList();
                        if (baseWizzard != null && baseWizzard.SubSystem != null)
                        {
                            channles = baseWizzard.SubSystem.ChannelsInSubSystem.Where(x => x.InletContainerName == selectedReservoir.Name || x.OutletContainerName == selectedReservoir.Name).ToList();
                        }  
                        foreach (var channel in channles)
                        {
                            // A channel whose name is already a child here is not added again.
                            var node = e.Node.Nodes.Cast<TreeNode>().ToList().SingleOrDefault(x => x.Text == channel.Name);
                            if (node == null)
                            {
                                int qtdReaches = channel.Reaches.Count;
                                e.Node.Nodes.Add(new KryptonTreeNode(channel.Name) { Tag = channel });
                            }
                        }
                        #endregion Load channels
                    }
                    // For a reservoir ticked as the far end of a channel: if channel C links A and
                    // B and is ticked under ticked A, B gets ticked, C loads under B, and since
                    // SelectedChannels already holds C it is ticked under B too.
                    if (_reentrant)
                    {
                        var channelNodes = e.Node.Nodes.Cast<TreeNode>().ToList();
                        foreach (var auxNode in channelNodes)
                        {
                            var node = auxNode;

                            if (node.Checked == false)
                            {
                                var channel = node.Tag as Channel;
                                if (SelectedChannels.Contains(channel))
                                {
                                    node.Checked = true;
                                }
                            }
                        }
                    }
                }
            }
            else if (e.Node.Tag is Channel)
            {
                var selectedChannel = e.Node.Tag as Channel;
                if (e.Node.Checked)
                {
                    #region Check other terminal
                    if (!_reentrant)
                    {
                        // If the parent node is the inlet, the other end is the outlet, otherwise
                        // the inlet; a missing container gives null. Two top-level nodes with the
                        // same name would make SingleOrDefault throw.
                        var otherTerminalReservoirName = (selectedChannel.InletContainer != null && selectedChannel.InletContainer.Name == e.Node.Parent.Text
                            ? selectedChannel.OutletContainer != null ? selectedChannel.OutletContainer.Name : null
                            : selectedChannel.InletContainer != null ? selectedChannel.InletContainer.Name : null);

                        var otherReservoir = kryptonTreeView1.Nodes.Cast<TreeNode>().ToList().Where(x => x.Text == otherTerminalReservoirName).SingleOrDefault();
                        if (otherReservoir != null)
                        {
                            _reentrant = true;
                            otherReservoir.Checked = true;
                            // The channel's own reservoir is ticked as well, so the channel counts
                            // in SelectedChannels.
                            if (!e.Node.Parent.Checked)
                                e.Node.Parent.Checked = true;
                            _reentrant = false;
                        }

                    }

                    #endregion Check other terminal
                }
                else
                {
                    #region UnCheck other terminal
                    // This branch runs even when _reentrant is set, so unticking reservoir A
                    // unticks C under A, then C under B, and B itself when nothing else under B
                    // stays ticked.
                    var otherTerminalReservoirName = (selectedChannel.InletContainer != null && selectedChannel.InletContainer.Name == e.Node.Parent.Text
                            ? selectedChannel.OutletContainer != null ? selectedChannel.OutletContainer.Name : null
                            : selectedChannel.InletContainer != null ? selectedChannel.InletContainer.Name : null);

                    var otherReservoir = kryptonTreeView1.Nodes.Cast<TreeNode>().ToList().Where(x => x.Text == otherTerminalReservoirName).SingleOrDefault();
                    if (otherReservoir != null)
                    {
                        // The far reservoir is unticked only when no other channel stays ticked
                        // under it.
                        _reentrant = true;
                        bool hasAnotherCheckedChannel = false;
                        var channels = otherReservoir.Nodes.Cast<TreeNode>().ToList();
                        foreach (var channel in channels)
                        {
                            // The node of the channel just unticked is unticked at the far end
                            // too.
                            if (channel != null && channel.Text == e.Node.Text && channel.Checked)
                            {
                                channel.Checked = false;
                            }
                            if (channel != null && channel.Checked && channel.Text != e.Node.Text)
                            {
                                hasAnotherCheckedChannel = true;
                            }
                        }
                        if (!hasAnotherCheckedChannel)
                            otherReservoir.Checked = false;
                        _reentrant = false;
                    }
                    #endregion UnCheck other terminal

                    #region Hide selected reservoir when its no longer selected
                    // The channel's own reservoir is unticked once none of its channels stays
                    // ticked, which clears its children through the reservoir branch.
                    var parentNode = e.Node.Parent;
                    if (parentNode != null)
                    {
                        bool found = false;
                        foreach (var aux in parentNode.Nodes.Cast<TreeNode>())
                        {
                            if (aux.Checked)
                                found = true;
                        }
                        if (!found)
                            parentNode.Checked = false;
                    }
                    #endregion Hide selected reservoir when its no longer selected
                }
            }

            // Only the outermost, non-bulk change rebuilds the map.
            if (!_reentrant && !_multipleLayersChanging)
            {
                RefreshMapInformation();
            }
        }

        /// <summary>
        /// Every business-object layer is removed and the channel-reach and reservoir layers are
        /// recreated; their data actions receive the tree view, so a rebuild is needed after ticks
        /// change.
        /// </summary>
        private void RefreshMapInformation()
        {
            foreach (var layer in LayerManager.BusinessObjectLayers)
            {
                LayerManager.RemoveLayer(layer, true, true);
            }

            LayerManager.AddLayer(LayerFactory.CreateBusinessObjectLayer<ChannelReach>("Channels",
                new ChannelsDataAction(kryptonTreeView1), null, "+proj=longlat +ellps=WGS84 +no_defs"));

            LayerManager.AddLayer(LayerFactory.CreateBusinessObjectLayer<ValleyDamedReservoir>("Reservoirs",
                    new ReservoirsDataAction(kryptonTreeView1), Resources.Marker_Reservoir, "+proj=longlat +ellps=WGS84 +no_defs"));
        }

        /// <summary>
        /// Step show
        /// </summary>
        /// <param name="e"></param>
        protected override void OnShowStep(ShowStepEventArgs e)
        {
            // The map is rebuilt each time the step is shown.
            RefreshMapInformation();
        }

        /// <summary>
        /// Only a ticked reservoir becomes the binding source's data; other selections leave the
        /// previous one.
        /// </summary>
        private void kryptonTreeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Tag is ValleyDamedReservoir && e.Node.Checked)
            {
                valleyDamedReservoirBindingSource.DataSource = e.Node.Tag;
            }
        }

        /// <summary>
        /// Refreshes are held back while ticks change and run once at the end.
        /// </summary>
        private void buttonSpecHeaderGroupUncheck_Click(object sender, EventArgs e)
        {
            _multipleLayersChanging = true;
            foreach (var node in kryptonTreeView1.Nodes.Cast<TreeNode>())
            {
                if (node.Checked)
                {
                    node.Checked = false;
                    foreach (var cNode in node.Nodes.Cast<TreeNode>())
                    {
                        if (cNode.Checked)
                        {
                            cNode.Checked = false;
                        }
                    }
                }
            }
            _multipleLayersChanging = false;
            RefreshMapInformation();
        }

        /// <summary>
        /// Ticking a reservoir loads its channels first, so the inner loop then walks them; each
        /// channel tick also ticks its far reservoir. DoEvents lets queued messages run between
        /// ticks.
        /// </summary>
        private void buttonSpecHeaderGroupCheckAll_Click(object sender, EventArgs e)
        {
            _multipleLayersChanging = true;
            foreach (var node in kryptonTreeView1.Nodes.Cast<TreeNode>())
            {
                if (!node.Checked)
                {
                    node.Checked = true;
                    System.Windows.Forms.Application.DoEvents();
                }
                foreach (var cNode in node.Nodes.Cast<TreeNode>())
                {
                    if (!cNode.Checked)
                    {
                        cNode.Checked = true;
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                System.Windows.Forms.Application.DoEvents();
            }
            _multipleLayersChanging = false;
            RefreshMapInformation();
        }

    }
}
