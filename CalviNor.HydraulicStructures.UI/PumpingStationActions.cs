/*
 * Feeds a map layer with every pumping station and handles picks by opening a detail dialog for
 * one station or a list dialog for several. Each dialog is bound to a session opened for that
 * query. The stations on the layer come from a session that is already disposed when GetDataAction
 * returns.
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
    public class PumpingStationActions : IBusinessObjectLayerDataActions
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
                var outputList = shDAL.PumpingStation.GetAll();
                return outputList as IList;
            }
        }

        public void DoQueryLayerAction(IList objects)
        {
            Form form;
            ISessionScope iSessionScope = BDManagerBaseClass.Instance.NewISessionScope();
            try
            {
                // Only the single-station path reattaches and refreshes. The list dialog receives
                // the picked objects as they came from the layer.
                if (objects.Count == 1)
                {
                    var pumpingStation = objects[0] as PumpingStation;
                    // The entity is reattached to the new session and read again there, so the detail dialog can
                    // load data it has not read yet and finds its energy tariff among the tariffs it lists.
                    iSessionScope.Reconnect(pumpingStation);
                    iSessionScope.Refresh(pumpingStation);
                    form = new DlgPumpingStationDetails(iSessionScope, pumpingStation, false);
                }
                else
                {
                    // ToList copies the picked objects, so changes to the BindingList the dialog
                    // uses leave the caller's list unchanged. Cast throws on any element that is
                    // not a PumpingStation.
                    var pumpingStations =
                        new System.ComponentModel.BindingList<PumpingStation>(objects.Cast<PumpingStation>().ToList());
                    form = new DlgPumpingStation(iSessionScope, pumpingStations);
                }
                using (form)
                {
                    form.ShowDialog();
                }
            }
            finally
            {
                // Closes the session after the form is disposed, also when opening the dialog
                // throws.
                iSessionScope?.Dispose();
            }
        }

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
