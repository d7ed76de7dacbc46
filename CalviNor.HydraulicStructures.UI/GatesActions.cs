/*
 * Feeds a map layer with every gate, loaded through a short-lived session. Picking gates only
 * shows an information message, and no custom style is given.
 */
using System.Collections;
using System.Collections.Generic;
using CalviNor.Generic.UI.Controls;
using CalviNor.GIS.LayerManager.Style;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using PT.FrameworkIntegration.DAL;
using SharpMap.Layers;
using SharpMap.Styles;

namespace CalviNor.HydraulicStructures.UI
{
    public class GatesActions : IBusinessObjectLayerDataActions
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
                var outputList = shDAL.Gate.GetAll();
                // The session closes once this returns, and the as-conversion yields null if the
                // result of GetAll is not an IList.
                return outputList as IList;
            }
        }

        /// <summary>
        /// No session is opened, and the picked objects are ignored whatever their number.
        /// </summary>
        public void DoQueryLayerAction(IList objects)
        {
            MessageBoxHandler.ShowInfoMessage("There is no information to show on Gates.", "Information");
        }

        public VectorStyle GetVectorStyle(object obj)
        {
            return null;
        }

        /// <summary>
        /// False, and GetVectorStyle returns null for any gate.
        /// </summary>
        public bool HasCustomVectorStyle
        {
            get { return false; }
        }
    }
}
