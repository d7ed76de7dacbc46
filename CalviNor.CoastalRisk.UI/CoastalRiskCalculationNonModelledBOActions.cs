/*
 * Supplies the map layer for non-modelled shoreline risk. The layer is fed either from the stored
 * shoreline risks or from the in-memory impact rows it is given. Drawing and query clicks are
 * delegated to an inner modelled-layer object, whose LayerStyle this class replaces with a
 * gradient on the non-modelled scale. Only the data and that scale differ from the modelled layer.
 */
namespace CalviNor.CoastalRisk.UI
{
    using CalviNor.CoastalRisk.Business;
    using CalviNor.CoastalRisk.DAL;
    using CalviNor.CoastalRisk.Domain;
    using CalviNor.GIS.LayerManager.Style;
    using CalviNor.Utils;
    using PT.FrameworkIntegration.DAL;
    using SharpMap.Layers;
    using SharpMap.Styles;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Configuration = CalviNor.CoastalRisk.Business.Configuration;

    /// <summary>
    /// Map layer for non-modelled shoreline contamination risk: the twin of the modelled layer (same data,
    /// drawing and click), coloured by the non-modelled risk value on the non-modelled scale.
    /// </summary>
    public class CoastalRiskCalculationNonModelledBOActions : IBusinessObjectLayerDataActions
    {
        private readonly IList<VesselGeoLocationRiskView> _vesselGeoLocationRiskViews;
        /// <summary>
        /// Field initializers run before the constructor body, so this delegate already exists when
        /// the constructor assigns LayerStyle through it.
        /// </summary>
        private readonly CoastalRiskCalculationModelledBOActions modelled = new CoastalRiskCalculationModelledBOActions();

        public CoastalRiskCalculationNonModelledBOActions()
        {
            // The gradient's minimum, maximum and below/above display flags come from the
            // non-modelled settings of the configuration. Values above the maximum are drawn red,
            // and lines are drawn 3 wide.
            GradientLayerStyle layerStyle = new GradientLayerStyle("Risk", Configuration.CurrentConfiguration.ScaleForNonModelledRiskGradientLayerStyleMinValue, Configuration.CurrentConfiguration.ScaleForNonModelledRiskGradientLayerStyleMaxValue);
            layerStyle.ShowBelowMin = Configuration.CurrentConfiguration.ScaleForNonModelledRiskGradientLayerStyleShowBellowMinValue;
            layerStyle.ShowAboveMax = Configuration.CurrentConfiguration.ScaleForNonModelledRiskGradientLayerStyleShowAboveMaxValue;
            layerStyle.HTMLAboveMaxColor = "Red";
            layerStyle.BaseLineWidth = 3;
            LayerStyle = layerStyle;
        }

        /// <summary>
        /// When views are given, GetDataAction builds its risks from them and never opens a
        /// database session.
        /// </summary>
        public CoastalRiskCalculationNonModelledBOActions(IList<VesselGeoLocationRiskView> vesselGeoLocationRiskViews)
            : this()
        {
            _vesselGeoLocationRiskViews = vesselGeoLocationRiskViews;
        }

        public bool IsVariableLayer
        {
            get { return true; }
        }

        /// <summary>
        /// The style is stored only in the modelled delegate, so GetVectorStyle on that delegate
        /// draws with the non-modelled gradient set here.
        /// </summary>
        public LayerStyle LayerStyle
        {
            get { return modelled.LayerStyle; }
            set { modelled.LayerStyle = value; }
        }

        /// <summary>
        /// One entry per shoreline, the one closest in time to the display time within plus or minus
        /// MaxOffsetFromDisplayTime, from the database or from the views given.
        /// </summary>
        public IList GetDataAction()
        {
            // The window runs symmetrically around the display time. For example, with an offset
            // of 30 minutes and a display time of 12:00 it covers 11:30 to 12:30, both ends
            // included.
            var from = DateTimeManager.Instance.DisplayTime.Add(-DateTimeManager.Instance.MaxOffsetFromDisplayTime);
            var to = DateTimeManager.Instance.DisplayTime.Add(DateTimeManager.Instance.MaxOffsetFromDisplayTime);
            IList<GeoLocationRisk> risks;
            if (_vesselGeoLocationRiskViews == null)
            {
                using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope())
                    risks = new CoastalRiskDAL(scope).GeoLocationRisk.GetByTimeWindow(from, to).ToList();
            }
            else
            {
                // The integrated value taken from each row is the shoreline's summed total, not
                // that vessel's share. The in-memory rows are filtered to the same inclusive
                // window as the database query.
                risks = _vesselGeoLocationRiskViews.Select(risk => new GeoLocationRisk(risk.DateTimeOfRisk, risk.GeoLocation, risk.GeoLocationSumOfIntegratedRiskNonModelled,
                    risk.GeoRiskCollisionShipToShipNonModelled, risk.GeoRiskPortCollisionNonModelled, risk.GeoRiskGroundingNonModelled, risk.GeoRiskDriftGroundingNonModelled,
                    risk.GeoRiskFounderingNonModelled, risk.GeoRiskGroundingDuringNavigationNonModelled))
                    .Where(c => c.DateTime >= from && c.DateTime <= to).ToList();
            }
            // Duration gives the absolute offset, so earlier and later risks compete equally. At a
            // display time of 12:00, a risk at 12:05 wins over one at 11:50. OrderBy is stable, so
            // on a tie the first row in input order is kept.
            return risks.GroupBy(x => x.GeoLocation)
                .Select(g => g.OrderBy(x => (x.DateTime - DateTimeManager.Instance.DisplayTime).Duration()).First())
                .Select(geo => new GeoLocationView(geo.Geometry, geo.GeoLocationRiskValueNonModelled, geo.LabelProperty, geo.GeoLocation.ID)).ToList();
        }

        public void DoQueryLayerAction(IList objects)
        {
            modelled.DoQueryLayerAction(objects);
        }

        public VectorStyle GetVectorStyle(object obj)
        {
            return modelled.GetVectorStyle(obj);
        }

        public bool HasCustomVectorStyle
        {
            get { return true; }
        }
    }
}
