using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CalviNor.GIS.LayerManager.Style;
using PT.FrameworkIntegration.DAL;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using SharpMap.Layers;

namespace CalviNor.HydraulicStructures.UI
{
    /// <summary>
    /// Map-layer actions for the "Water Consumers" layer: loads the rows to draw and opens the
    /// detail dialog for the consumers picked on the map.
    /// </summary>
    public class WaterConsumerActions : IBusinessObjectLayerDataActions
    {
        public bool IsVariableLayer { get { return false; } }
        private LayerStyle _layerStyle;
        public LayerStyle LayerStyle { get { return _layerStyle; } set { _layerStyle = value; } }

        public IList GetDataAction()
        {
            using (ISessionScope s = BDManagerBaseClass.Instance.NewISessionScope())
            {
                IHydraulicStructuresDAL dal = new HydraulicStructuresDAL(s);

                // Only rows whose WaterConsumerType is Generic are drawn. ToList runs the
                // query while the session scope is still open.
                var q = dal.WaterConsumer.GetAllQueryable().Where(x => x.WaterConsumerType== WaterConsumer.WaterConsumerTypes.Generic).ToList();

                return q;
            }
        }

        public void DoQueryLayerAction(IList objects)
        {
            using (ISessionScope s = BDManagerBaseClass.Instance.NewISessionScope())
            {
                Form frmEdi;
                if (objects.Count == 1)
                {
                    var consumer = objects[0] as GenericWaterConsumer;
                    // The picked object was loaded in an earlier session, so it is attached to
                    // this one and read again there before the dialog selects its source among this session's containers.
                    s.Reconnect(consumer);
                    s.Refresh(consumer);
                    frmEdi = new DlgGenericWaterConsumerDetails(s, consumer);
                }
                else
                {
                    // Cast throws if any picked object is not a GenericWaterConsumer. An empty
                    // selection also takes this branch.
                    IList<GenericWaterConsumer> consumers = new BindingList<GenericWaterConsumer>(objects.Cast<GenericWaterConsumer>().ToList());
                    frmEdi = new DlgGenericWaterConsumer(s, consumers);
                }

                // ShowDialog is modal, so the dialog is closed and disposed before the session
                // scope ends.
                using (frmEdi)
                {
                    frmEdi.ShowDialog();
                }

            }
        }
        public SharpMap.Styles.VectorStyle GetVectorStyle(object obj)
        {
            return null;
        }

        public bool HasCustomVectorStyle
        {
            get { return false; }
        }
    }
}
