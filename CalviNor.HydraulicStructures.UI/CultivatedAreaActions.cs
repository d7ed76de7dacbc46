/*
 * Feeds a map layer with the cultivated areas whose plantation year is the current one. When areas
 * are picked, it opens their detail or list dialog under a new session, which is disposed after
 * the dialog closes; no custom style is supplied.
 */
using System;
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
    public class CultivatedAreaActions : IBusinessObjectLayerDataActions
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
                // ToList runs the query while the session is still open. The year is read from the
                // local clock on each call, so a layer loaded just before a year ends keeps that
                // year's areas after the change until it is reloaded.
                var outputList = shDAL.CultivatedArea.GetAllQueryable().Where(x => x.PlantationYear == DateTime.Now.Year).ToList();
                return outputList;
            }
        }

        public void DoQueryLayerAction(IList objects)
        {
            Form form;
            ISessionScope iSessionScope = BDManagerBaseClass.Instance.NewISessionScope();
            try
            {
                // A single area is reconnected to the new session for its detail dialog, while
                // several areas go to the list dialog without reconnecting.
                if (objects.Count == 1)
                {
                    var cultivatedArea = objects[0] as CultivatedArea;
                    iSessionScope.Reconnect(cultivatedArea);
                    form = new DlgCultivatedAreaDetails(iSessionScope, cultivatedArea);
                }
                else
                {
                    var systems = new System.ComponentModel.BindingList<CultivatedArea>(objects.Cast<CultivatedArea>().ToList());
                    form = new DlgCultivatedArea(iSessionScope, systems);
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
            return null;
        }

        public bool HasCustomVectorStyle
        {
            get { return false; }
        }
    }
}
