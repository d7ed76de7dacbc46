/*
 * Feeds a map layer of channel reaches. GetDataAction loads all reaches through a session that
 * closes before they are returned, and DoQueryLayerAction opens a detail or list dialog for picked
 * reaches under a new session. GetVectorStyle draws pipes differently from other cross-section
 * types.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager.Style;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using PT.FrameworkIntegration.DAL;
using SharpMap.Layers;
using SharpMap.Styles;
using static CalviNor.HydraulicStructures.Domain.CrossSection;

namespace CalviNor.HydraulicStructures.UI
{
    public class ChannelActions : IBusinessObjectLayerDataActions
    {
        private LayerStyle _layerStyle;

        public bool IsVariableLayer
        {
            get { return false; }
        }

        public LayerStyle LayerStyle
        {
            get { return _layerStyle; }
            set { _layerStyle = value; }
        }

        public IList GetDataAction()
        {
            using (ISessionScope sessionScope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var shDAL = new HydraulicStructuresDAL(sessionScope);
                var outputList = shDAL.ChannelReach.GetAll();
                // The session is already disposed when the caller gets this list, and the
                // as-conversion yields null if the result of GetAll is not an IList.
                return outputList as IList;
            }
        }

        public void DoQueryLayerAction(IList objects)
        {
            Form form;
            ISessionScope iSessionScope = BDManagerBaseClass.Instance.NewISessionScope();
            try
            {
                // One reach is reconnected to this session and opens its detail dialog. Any other
                // count, zero included, opens the list dialog, and Cast throws if an element is
                // not a ChannelReach.
                if (objects.Count == 1)
                {
                    var channelReach = objects[0] as ChannelReach;
                    iSessionScope.Reconnect(channelReach);
                    form = new DlgChannelReachDetails(iSessionScope, channelReach);
                }
                else
                {
                    var channelReaches = new System.ComponentModel.BindingList<ChannelReach>(objects.Cast<ChannelReach>().ToList());
                    form = new DlgChannelReach(iSessionScope, channelReaches);
                }
                using (form)
                {
                    form.ShowDialog();
                }
            }
            finally
            {
                // Runs however the dialog path ends, after the form has been disposed.
                iSessionScope?.Dispose();
            }
        }

        public VectorStyle GetVectorStyle(object obj)
        {
            var channelReach = obj as ChannelReach;
            // Circular and rectangular pipes get a 4-pixel dark-blue line inside a 7-pixel
            // dark-gray outline. Every other type gets a plain 7-pixel dark-gray line, so only
            // pipes show a blue core.
            if (channelReach.CrossSection.CrossSectionType == CrossSectionTypes.CircularPipe || channelReach.CrossSection.CrossSectionType == CrossSectionTypes.RectangularPipe)
            {
                return new VectorStyle
                {
                    EnableOutline = true,
                    Outline = new System.Drawing.Pen(System.Drawing.Brushes.DarkGray, 7),
                    Line = new System.Drawing.Pen(System.Drawing.Brushes.DarkBlue, 4)
                };
            }
            else
            {
                return new VectorStyle
                {
                    EnableOutline = false,
                    Line = new System.Drawing.Pen(System.Drawing.Brushes.DarkGray, 7)
                };
            }
        }

        public bool HasCustomVectorStyle
        {
            get { return true; }
        }
    }
}
