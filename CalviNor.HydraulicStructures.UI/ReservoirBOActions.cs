/*
 * Feeds a map layer with all reservoirs and opens the ValleyDamedReservoir detail or list dialog
 * when some are picked. Every reservoir is outlined the same way. Loading and querying use
 * separate sessions: the first is disposed before the data is returned, and the second lives until
 * the dialog is closed.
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

namespace CalviNor.HydraulicStructures.UI
{
    public class ReservoirBOActions : IBusinessObjectLayerDataActions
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
                var outputList = shDAL.Reservoir.GetAll();
                return outputList as IList;
            }
        }

        public void DoQueryLayerAction(IList objects)
        {
            Form form;
            ISessionScope iSessionScope = BDManagerBaseClass.Instance.NewISessionScope();
            try
            {
                if (objects.Count == 1)
                {
                    // Data comes from the Reservoir accessor, but the query path treats each
                    // object as a ValleyDamedReservoir. For any other type, as yields null and
                    // Cast throws.
                    var reservoir = objects[0] as ValleyDamedReservoir;
                    iSessionScope.Reconnect(reservoir);
                    form = new DlgValleyDamedReservoirDetails(iSessionScope, reservoir);
                }
                else
                {
                    var reservoirs = new System.ComponentModel.BindingList<ValleyDamedReservoir>(objects.Cast<ValleyDamedReservoir>().ToList());
                    form = new DlgValleyDamedReservoir(iSessionScope, reservoirs);
                }
                using (form)
                {
                    form.ShowDialog();
                }
            }
            finally
            {
                iSessionScope?.Dispose();
            }
        }

        public VectorStyle GetVectorStyle(object obj)
        {
            // The same style applies to every object: a dark-blue outline at the Pen default width
            // of 1, and no fill brush.
            return new VectorStyle
            {
                EnableOutline = true,
                Outline = new System.Drawing.Pen(System.Drawing.Color.DarkBlue),
                Fill = null
            };
        }

        /// <summary>
        /// True, paired with GetVectorStyle above, which never inspects obj.
        /// </summary>
        public bool HasCustomVectorStyle
        {
            get { return true; }
        }
    }
}
