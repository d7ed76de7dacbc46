/*
 * Feeds a map layer with the irrigation units of type IrrigationPortion, read through the same
 * IrrigationUnit accessor that the sub-block classes filter differently. Picking units opens the
 * unit detail dialog for one unit and the unit list dialog otherwise. Both run under a session
 * created for the query and disposed after the dialog closes.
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
    public class IrrigationPortions : IBusinessObjectLayerDataActions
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
                // The type filter and ToList run while the session is open, and only portions
                // reach the layer.
                var outputList = shDAL.IrrigationUnit.GetAllQueryable().Where(x => x.IrrigationUnitType == Domain.IrrigationUnit.IrrigationUnitTypes.IrrigationPortion).ToList();
                return outputList;
            }
        }

        public void DoQueryLayerAction(IList objects)
        {
            Form form;
            ISessionScope iSessionScope = BDManagerBaseClass.Instance.NewISessionScope();
            try
            {
                // Unlike the sub-block layer, the single unit here is reconnected but not
                // refreshed before the dialog gets it.
                if (objects.Count == 1)
                {
                    var irrigationUnit = objects[0] as IrrigationUnit;
                    iSessionScope.Reconnect(irrigationUnit);
                    form = new DlgIrrigationUnitDetails(iSessionScope, irrigationUnit);
                }
                else
                {
                    var irrigationUnits = new System.ComponentModel.BindingList<IrrigationUnit>(objects.Cast<IrrigationUnit>().ToList());
                    form = new DlgIrrigationUnit(iSessionScope, irrigationUnits);
                }
                // The form is disposed on return from ShowDialog. The finally block then disposes
                // the session, also when a dialog constructor throws.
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
            return null;
        }

        public bool HasCustomVectorStyle
        {
            get { return false; }
        }
    }
}
