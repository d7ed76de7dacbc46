/*
 * Registers the six coastal-risk layers the user can pick from, then marks as selected those whose
 * name matches a layer already on the map. Each entry pairs a display name with the actions object
 * that loads, styles and queries that layer's data. It also records the view type that layer's
 * data takes and the icon shown for it.
 */
namespace CalviNor.CoastalRisk.UI
{
    using CalviNor.CoastalRisk.Business;
    using CalviNor.GIS.LayerManager;
    using SharpMap.Layers;

    public static class BusinessObjectInitializer
    {
        public static void InitializeLayersList(LayerManager lm)
        {
            // Every actions object here is built with its parameterless constructor, so it loads
            // its data from the database. LayerName is also the key used below to match existing
            // map layers, so renaming an entry stops it being re-selected.
            lm.AllLayersAvailable.Add(new LayerHelper() { LayerName = "Environmental Vulnerability Index", LayerActions = new EnvironmentalVulnerabilityIndexBOActions(), LayerType = typeof(GeoLocationView), LayerIcon = Properties.Resources.EnviromentRisk20 });
            lm.AllLayersAvailable.Add(new LayerHelper() { LayerName = "Socio-Economic Vulnerability Index", LayerActions = new SocioEconomicVulnerabilityIndexBOActions(), LayerType = typeof(GeoLocationView), LayerIcon = Properties.Resources.EconomicRisk20 });
            lm.AllLayersAvailable.Add(new LayerHelper() { LayerName = "Ecological Vulnerability Index", LayerActions = new EcologicalVulnerabilityIndexBOActions(), LayerType = typeof(GeoLocationView), LayerIcon = Properties.Resources.EcologicRisk });
            lm.AllLayersAvailable.Add(new LayerHelper() { LayerName = "Shoreline Contamination Risk (non-modelled)", LayerActions = new CoastalRiskCalculationNonModelledBOActions(), LayerType = typeof(GeoLocationView), LayerIcon = Properties.Resources.GeolocationRisk20 });
            lm.AllLayersAvailable.Add(new LayerHelper() { LayerName = "Shoreline Contamination Risk (modelled)", LayerActions = new CoastalRiskCalculationModelledBOActions(), LayerType = typeof(GeoLocationView), LayerIcon = Properties.Resources.GeolocationRisk20 });
            lm.AllLayersAvailable.Add(new LayerHelper() { LayerName = "Vessel Accident Risk", LayerActions = new RiskSpillAccidentBOActions(), LayerType = typeof(VesselRiskView), LayerIcon = Properties.Resources.VesselRisk20 });

            // The loop covers every entry in AllLayersAvailable, including any added before this
            // call. Entries are only ever switched on here, never off.
            foreach (LayerHelper ll in lm.AllLayersAvailable)
            {
                if (lm.GetLayerByName(ll.LayerName) != null)
                {
                    ll.LayerSelected = true;
                }
            }
        }
    }
}
