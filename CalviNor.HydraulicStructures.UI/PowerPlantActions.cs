/*
 * Feeds a map layer with all power plants, loaded through a session that closes before the list is
 * returned. When plants are picked, it opens the plant detail or list dialog. The query path opens
 * its own session, passes it to the dialog and disposes it only after the form has been disposed.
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
    public class PowerPlantActions : IBusinessObjectLayerDataActions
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
                var outputList = shDAL.PowerPlant.GetAll();
                return outputList as IList;
            }
        }

        public void DoQueryLayerAction(IList objects)
        {
            Form form;
            ISessionScope iSessionScope = BDManagerBaseClass.Instance.NewISessionScope();
            try
            {
                // Counts other than one, zero included, open the list dialog on a BindingList copy
                // of the picked plants, without reattaching them. Cast throws if an element is not
                // a PowerPlant.
                if (objects.Count == 1)
                {
                    var powerPlant = objects[0] as PowerPlant;
                    // The plant came from an earlier, disposed session and has to be reattached
                    // and read again before the dialog uses it, so it finds its tariff among the tariffs it lists.
                    iSessionScope.Reconnect(powerPlant);
                    iSessionScope.Refresh(powerPlant);
                    form = new DlgPowerPlantDetails(iSessionScope, powerPlant);
                }
                else
                {
                    var powerPlants =
                        new System.ComponentModel.BindingList<PowerPlant>(
                            objects.Cast<PowerPlant>().ToList());
                    form = new DlgPowerPlant(iSessionScope, powerPlants);
                }
                using (form)
                {
                    form.ShowDialog();
                }
            }
            finally
            {
                // Runs however the dialog path ends, including when a constructor throws and the
                // form is never assigned.
                iSessionScope?.Dispose();
            }
        }

        /// <summary>
        /// No per-plant style is built, and HasCustomVectorStyle is false alongside it.
        /// </summary>
        public VectorStyle GetVectorStyle(object obj)
        {
            return null;
        }

        public bool HasCustomVectorStyle
        {
            get { return false; }
        }
    }
}
