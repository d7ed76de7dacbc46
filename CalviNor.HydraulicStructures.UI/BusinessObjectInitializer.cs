/*
 * Fills the layer manager's list of available map layers with one entry for each kind of
 * hydraulic-structure object, then marks the entries that the manager already holds as selected.
 * Each entry ties a display name to an actions object, the object type drawn on that layer and a
 * marker icon. The list is only added to, so calling this twice on the same manager lists every
 * layer twice. The selection pass has to run after all entries are added, because it walks the
 * whole list.
 */
using CalviNor.GIS.LayerManager;
using CalviNor.GIS.LayerManager.Style;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.HydraulicStructures.UI.Properties;

namespace CalviNor.HydraulicStructures.UI
{
    public static class BusinessObjectInitializer
    {
        /// <summary>
        /// The caller passes in the manager. Entries are appended to AllLayersAvailable in the
        /// order written here.
        /// </summary>
        public static void InitializeLayersList(LayerManager lm)
        {
            lm.AllLayersAvailable.Add(new LayerHelper()
            {
                LayerName = "Reservoir",
                LayerActions = new ReservoirBOActions(),
                LayerType = typeof(Reservoir),
                LayerIcon = Resources.Marker_Reservoir
            });

            lm.AllLayersAvailable.Add(new LayerHelper()
            {
                LayerName = "Power Stations",
                LayerActions = new PowerPlantActions(),
                LayerType = typeof(PowerPlant),
                LayerIcon = Resources.Marker_PowerPlant
            });
            lm.AllLayersAvailable.Add(new LayerHelper()
            {
                LayerName = "Pumping Stations",
                LayerActions = new PumpingStationActions(),
                LayerType = typeof(PumpingStation),
                LayerIcon = Resources.Marker_Pump
            });
           
            lm.AllLayersAvailable.Add(new LayerHelper()
            {
                LayerName = "Channels",
                LayerActions = new ChannelActions(),
                LayerType = typeof(ChannelReach),
                LayerIcon = Resources.Marker_Channel
            });
            lm.AllLayersAvailable.Add(new LayerHelper()
            {
                LayerName = "Gates",
                LayerActions = new GatesActions(),
                LayerType = typeof(Gate),
                LayerIcon = Resources.Marker_Gate
            });

            // This entry and "Irrigation Portions" both use IrrigationUnit as LayerType. They
            // differ only by name, actions object and icon.
            lm.AllLayersAvailable.Add(new LayerHelper()
            {
                LayerName = "Irrigation SubBlocks",
                LayerActions = new IrrigationSubBlocks(),
                LayerType = typeof(IrrigationUnit),
                LayerIcon = Resources.Marker_Irrigation
            });

            // The layer type here is the view type nested inside IrrigationSubBlocksSources, not a
            // domain class.
            lm.AllLayersAvailable.Add(new LayerHelper()
            {
                LayerName = "Irrigation SubBlocks Sources",
                LayerActions = new IrrigationSubBlocksSources(),
                LayerType = typeof(IrrigationSubBlocksSources.IrrigationSubBlocksSourcesView),
                LayerIcon = Resources.Marker_Irrigation
            });

            lm.AllLayersAvailable.Add(new LayerHelper()
            {
                LayerName = "Irrigation Portions",
                LayerActions = new IrrigationPortions(),
                LayerType = typeof(IrrigationUnit),
                LayerIcon = Resources.Marker_CultivatedArea
            });

            lm.AllLayersAvailable.Add(new LayerHelper()
            {
                LayerName = "Cultivated Areas",
                LayerActions = new CultivatedAreaActions(),
                LayerType = typeof(CultivatedArea),
                LayerIcon = Resources.Marker_CultivatedArea
            });

            lm.AllLayersAvailable.Add(new LayerHelper()
            {
                LayerName = "Water Consumers",
                LayerActions = new WaterConsumerActions(),
                LayerType = typeof(WaterConsumer),
                LayerIcon = Resources.Marker_WaterConsumer
            });

            // An entry is marked selected when GetLayerByName returns a non-null layer for its
            // name. Entries whose names it does not find keep their default selection state.
            foreach (LayerHelper layer in lm.AllLayersAvailable)
            {
                if (lm.GetLayerByName(layer.LayerName) != null)
                {
                    layer.LayerSelected = true;
                }
            }
        }
    }
}
