/*
 * Gathers the valley-dammed reservoirs from checked top-level nodes of a tree view for a map
 * layer, and styles them with a single shared style. The constructor builds that VectorStyle once.
 * GetVectorStyle returns it for every ValleyDamedReservoir and null for anything else.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using CalviNor.GIS.LayerManager.Style;
using CalviNor.HydraulicStructures.Domain;
using ComponentFactory.Krypton.Toolkit;
using SharpMap.Layers;
using SharpMap.Styles;

namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    class ReservoirsDataAction : IBusinessObjectLayerDataActions
    {
        private KryptonTreeView _treeView;
        private VectorStyle style;

        public LayerStyle LayerStyle
        {
            get { return this._layerStyle; }
            set { this._layerStyle = value; }
        }
        private LayerStyle _layerStyle;

        public ReservoirsDataAction(KryptonTreeView treeView)
        {
            _treeView = treeView;
            // The style is built here once and reused on every GetVectorStyle call, not rebuilt
            // per object.
            style = new VectorStyle();
            style.EnableOutline = true;
            style.Outline = new Pen(Color.DarkBlue, 1);
            // An alpha of 70 out of 255 keeps the fill translucent, so the map beneath a reservoir
            // stays visible.
            style.Fill = new SolidBrush(Color.FromArgb(70, Color.AliceBlue));
        }

        public IList GetDataAction()
        {
            IList<ValleyDamedReservoir> valleyDamedReservoirs = new List<ValleyDamedReservoir>();
            ValleyDamedReservoir valleyDamedReservoir;

            // Only top-level nodes are read here, and each node's Tag is taken as the reservoir.
            foreach (KryptonTreeNode node in _treeView.Nodes)
            {
                if (node.Checked)
                {
                    valleyDamedReservoir = node.Tag as ValleyDamedReservoir;
                    valleyDamedReservoirs.Add(valleyDamedReservoir);
                }
            }

            return (IList) valleyDamedReservoirs;
        }

        public void DoQueryLayerAction(IList objects)
        {
        }

        public bool IsVariableLayer
        {
            get { return false; }
        }

        public VectorStyle GetVectorStyle(object obj)
        {
            var vdr = obj as ValleyDamedReservoir;
            if (vdr != null)
            {

                // Every reservoir gets this same instance, so changing it restyles all of them at
                // once.
                return style;
            }
            else
            {
                return null;
            }
        }

        public bool HasCustomVectorStyle { get { return true; } }
    }
}
