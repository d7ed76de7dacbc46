/*
 * Gathers the channel reaches chosen in a two-level tree view for a map layer, and gives each
 * reach a line style. GetDataAction takes reaches from a child node only when that child and its
 * top-level parent are both checked. The child's Tag is read as a Channel. GetVectorStyle then
 * draws each returned reach according to its cross-section type. LayerStyle is only stored and
 * handed back.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CalviNor.GIS.LayerManager.Style;
using CalviNor.HydraulicStructures.Domain;
using ComponentFactory.Krypton.Toolkit;
using SharpMap.Layers;
using SharpMap.Styles;

namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    class ChannelsDataAction : IBusinessObjectLayerDataActions
    {
        private KryptonTreeView _treeView;
        private LayerStyle _layerStyle;

        public ChannelsDataAction(KryptonTreeView treeView)
        {
            _treeView = treeView;
        }

        public IList GetDataAction()
        {
            IList<ChannelReach> channelReaches = new List<ChannelReach>();
            Channel channel;

            // An unchecked top-level node hides all its children, even ones that are checked.
            foreach (KryptonTreeNode node in _treeView.Nodes)
            {
                if (node.Checked)
                {
                    foreach (KryptonTreeNode innerNode in node.Nodes)
                    {
                        if (innerNode.Checked)
                        {
                            channel = innerNode.Tag as Channel;
                            // Concat followed by ToList builds a new list each time, so reaches
                            // keep tree order, then each channel's own order.
                            channelReaches = channelReaches.Concat(channel.Reaches).ToList();
                        }
                    }
                }
            }

            // The cast works because List<T> implements the non-generic IList.
            return (IList)channelReaches;
        }

        public void DoQueryLayerAction(IList objects)
        {
        }

        public bool IsVariableLayer { get { return false; } }
        public LayerStyle LayerStyle
        {
            get { return this._layerStyle; }
            set { this._layerStyle = value; }
        }

        /// <summary>
        /// A new VectorStyle and new pens are built on each call, so no two reaches share a style
        /// object.
        /// </summary>
        public VectorStyle GetVectorStyle(object obj)
        {
            var channelReac = obj as ChannelReach;
            // Compound sections get a 4-pixel dark blue line inside a 7-pixel dark gray outline.
            // Other types get a plain 7-pixel dark gray line, so both are drawn at the same
            // overall width.
            if (channelReac.CrossSection.CrossSectionType == CrossSection.CrossSectionTypes.CompoundTrapezoidal ||
                channelReac.CrossSection.CrossSectionType == CrossSection.CrossSectionTypes.CompoundRectangular)
            {
                var vectorStyle = new VectorStyle();
                vectorStyle.EnableOutline = true;
                vectorStyle.Outline = new Pen(Brushes.DarkGray, 7);
                vectorStyle.Line = new Pen(Brushes.DarkBlue, 4);
                return vectorStyle;
            }
            else
            {
                var vectorStyle = new VectorStyle();
                vectorStyle.EnableOutline = false;
                vectorStyle.Line = new Pen(Brushes.DarkGray, 7);
                return vectorStyle;
            }
        }

        public bool HasCustomVectorStyle { get { return true; } }
    }
}
