/*
 * Registers a vessel-position layer with the layer manager's list of available layers, then marks
 * as selected each listed layer that the manager already holds under the same name.
 */
using CalviNor.GIS.LayerManager;
using CalviNor.VehicleTracking.Domain;
using CalviNor.VehicleTracking.UI.Properties;

namespace CalviNor.VehicleTracking.UI
{
    public static class BusinessObjectInitializer
    {
        public static void InitializeLayersList(LayerManager lm)
        {
            lm.AllLayersAvailable.Add(new LayerHelper()
            {
                LayerName = "Vessels",
                LayerActions = new VesselPositionBOActions(),
                LayerType = typeof(VehiclePosition),
                LayerIcon = Resources.Vessel20
            });

            // Mark the layers already loaded in the layer manager as selected
            foreach (LayerHelper lh in lm.AllLayersAvailable)
            {
                // A non-null lookup by name means the layer is loaded; unmatched entries keep
                // their selected flag unchanged.
                if (lm.GetLayerByName(lh.LayerName) != null)
                {
                    lh.LayerSelected = true;
                }
            }
        }
    }
}
