/*
 * Feeds a map layer of water consumers from the checked nodes of a tree view and gives each
 * feature a style. GetDataAction turns the tree's check state into a list of WaterConsumer objects
 * taken from the node tags. GetVectorStyle draws an irrigation unit that has a parent unit as a
 * dark outlined line, and every other object as a marker symbol. The subclass at the end keeps all
 * of this behaviour unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using CalviNor.GIS.LayerManager.Style;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.HydraulicStructures.UI.Properties;
using ComponentFactory.Krypton.Toolkit;
using SharpMap.Layers;
using SharpMap.Styles;

namespace CalviNor.HydraulicStructures.UI.ProjectWizzard
{
    class WaterConsumersAgricultureDataAction : IBusinessObjectLayerDataActions
    {
        private KryptonTreeView _treeView;

        public WaterConsumersAgricultureDataAction(KryptonTreeView treeView)
        {
            _treeView = treeView;
        }

        #region IBusinessObjectLayerDataActions Members

        public System.Collections.IList GetDataAction()
        {
            IList<WaterConsumer> data = new List<WaterConsumer>();
            // Only root nodes and their direct children are read, and a child counts only under a
            // checked parent. For example, root A checked with children B checked and C unchecked,
            // plus root D unchecked with child E checked, gives [A, B]. A tag that is not a
            // WaterConsumer is added as null.
            foreach (KryptonTreeNode node in _treeView.Nodes)
            {
                if(node.Checked)
                {
                    data.Add(node.Tag as WaterConsumer);
                    if(node.Nodes.Count > 0)
                    {
                        foreach(KryptonTreeNode child in node.Nodes.Cast<KryptonTreeNode>())
                        {
                            if(child.Checked)
                            {
                                data.Add(child.Tag as WaterConsumer);
                            }
                        }
                    }
                }
            }

            return data as System.Collections.IList;
        }

        public void DoQueryLayerAction(System.Collections.IList objects)
        {
            throw new NotImplementedException();
        }

        public bool IsVariableLayer
        {
            get { return false; }
        }

        public SharpMap.Styles.VectorStyle GetVectorStyle(object obj)
        {
            IrrigationUnit irrigation = obj as IrrigationUnit;

            // A unit without a parent, and any object that is not an IrrigationUnit, including
            // null, falls through to the marker style below.
            if (irrigation != null && irrigation.ParentUnit != null)
            {                
                    VectorStyle style = new VectorStyle();
                    style.Line = new Pen(Brushes.DarkSlateGray, 3);
                    style.EnableOutline = true;
                    style.Outline = style.Line;
                    return style;
            }

            return new VectorStyle()
                {
                    Symbol = Resources.Marker_Irrigation

                };

        }



        public bool HasCustomVectorStyle
        {
            get { return true; }
        }

        public LayerStyle LayerStyle
        {
            get;
            set;
        }

        #endregion


    }



    class WaterConsumersOtherDataAction : WaterConsumersAgricultureDataAction
    {
        public WaterConsumersOtherDataAction(KryptonTreeView treeView)
            : base(treeView)
        {

        }
    }



}
