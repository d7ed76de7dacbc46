/*
 * Supplies the modelled shoreline contamination risk layer. GetDataAction gathers geo-location
 * risks within a time window around the display time, either from the database or from a supplied
 * list. For each location it keeps the record nearest that time and turns it into a view carrying
 * the modelled risk value. The gradient style built in the constructor then colours each view's
 * line by that value, and a selected view is outlined. Querying the layer opens a risk dialog for
 * the picked views.
 */
namespace CalviNor.CoastalRisk.UI
{
    using CalviNor.CoastalRisk.Business;
    using CalviNor.CoastalRisk.DAL;
    using CalviNor.CoastalRisk.Domain;
    using CalviNor.GIS.LayerManager.Style;
    using CalviNor.Utils;
    using Configuration = CalviNor.CoastalRisk.Business.Configuration;
    using PT.FrameworkIntegration.DAL;
    using SharpMap.Layers;
    using SharpMap.Styles;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Windows.Forms;

    public class CoastalRiskCalculationModelledBOActions : IBusinessObjectLayerDataActions
    {
        /// <summary>
        /// When this is null, GetDataAction reads risks from the database; otherwise it works only
        /// from this list.
        /// </summary>
        private IList<CalviNor.CoastalRisk.Business.VesselGeoLocationRiskView> _vesselGeoLocationRiskViews = null;
        public CoastalRiskCalculationModelledBOActions()
        {
            // The gradient colours the "Risk" value between the configured modelled minimum and
            // maximum. Both constructors end up with this style, because the list constructor
            // chains to this one.
            GradientLayerStyle layerStyle = new GradientLayerStyle("Risk", Configuration.CurrentConfiguration.ScaleForModelledRiskGradientLayerStyleMinValue, Configuration.CurrentConfiguration.ScaleForModelledRiskGradientLayerStyleMaxValue);
            layerStyle.ShowBelowMin = Configuration.CurrentConfiguration.ScaleForModelledRiskGradientLayerStyleShowBellowMinValue;
            layerStyle.ShowAboveMax = Configuration.CurrentConfiguration.ScaleForModelledRiskGradientLayerStyleShowAboveMaxValue;
            // Red is set as the colour used above the configured maximum.
            layerStyle.HTMLAboveMaxColor = "Red";
            // This width of 3 becomes the pen width in geoLocationRiskSymbolProvider.
            layerStyle.BaseLineWidth = 3;
            LayerStyle = layerStyle;
        }

        public CoastalRiskCalculationModelledBOActions(IList<CalviNor.CoastalRisk.Business.VesselGeoLocationRiskView> vesselGeoLocationRiskViews)
            : this()
        {
            _vesselGeoLocationRiskViews = vesselGeoLocationRiskViews;
        }
        #region Variable Layer Members

        public bool IsVariableLayer
        {
            get { return true; }
        }

        #endregion

        #region IBusinessObjectLayerDataActions Members

        private LayerStyle _layerStyle;
        public LayerStyle LayerStyle
        {
            get { return _layerStyle; }
            set { _layerStyle = value; }
        }

        public IList GetDataAction()
        {
            List<GeoLocationRisk> geoLocationRisks;
            if (_vesselGeoLocationRiskViews == null)
            {
                ICoastalRiskDAL coastalRiskDal;
                using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope())
                {
                    coastalRiskDal = new CoastalRiskDAL(scope);
                    // The window runs from DisplayTime minus MaxOffsetFromDisplayTime to
                    // DisplayTime plus it. For example, 12:00 with a 30-minute offset asks for
                    // 11:30 to 12:30.
                    geoLocationRisks = coastalRiskDal.GeoLocationRisk.GetByTimeWindow(DateTimeManager.Instance.DisplayTime.Add(-DateTimeManager.Instance.MaxOffsetFromDisplayTime), DateTimeManager.Instance.DisplayTime.Add(DateTimeManager.Instance.MaxOffsetFromDisplayTime)).ToList();

                }
            }
            else
            {
                // Each supplied view becomes a GeoLocationRisk carrying both the non-modelled and
                // the modelled figures. The next line keeps only those inside the same window,
                // bounds included.
                IList<CalviNor.CoastalRisk.Domain.GeoLocationRisk> suppliedRisks = _vesselGeoLocationRiskViews.Select(risk => new GeoLocationRisk(risk.DateTimeOfRisk, risk.GeoLocation, risk.GeoLocationSumOfIntegratedRiskNonModelled, risk.GeoRiskCollisionShipToShipNonModelled, risk.GeoRiskPortCollisionNonModelled, risk.GeoRiskGroundingNonModelled, risk.GeoRiskDriftGroundingNonModelled, risk.GeoRiskFounderingNonModelled, risk.GeoRiskGroundingDuringNavigationNonModelled, risk.GeoLocationSumOfIntegratedRiskModelled, risk.GeoRiskCollisionShipToShipModelled, risk.GeoRiskPortCollisionModelled, risk.GeoRiskGroundingModelled, risk.GeoRiskDriftGroundingModelled, risk.GeoRiskFounderingModelled, risk.GeoRiskGroundingDuringNavigationModelled)).ToList();
                geoLocationRisks = suppliedRisks.Where(c => c.DateTime >= DateTimeManager.Instance.DisplayTime.Add(-DateTimeManager.Instance.MaxOffsetFromDisplayTime) && c.DateTime <= DateTimeManager.Instance.DisplayTime.Add(DateTimeManager.Instance.MaxOffsetFromDisplayTime)).ToList();
            }
            IList<GeoLocationRisk> geoListFilter = new List<GeoLocationRisk>();
            // Devolver el mais proximo no tempo

            var risksByGeoLocation = geoLocationRisks.GroupBy(x => x.GeoLocation);

            foreach (var geoLocationGroup in risksByGeoLocation)
            {
                // This keeps the record with the smallest absolute distance from DisplayTime. At
                // 12:00, records at 11:40 and 12:15 give 20 and 15 minutes, so 12:15 wins. OrderBy
                // is stable, so on a tie the record that came first is kept.
                geoListFilter.Add(geoLocationGroup.OrderBy(x => (x.DateTime - DateTimeManager.Instance.DisplayTime).Duration()).First());
            }
            
            // Only the modelled value is passed on, and it is the value the gradient colours.
            IList<GeoLocationView> geoLocationViews = geoListFilter.Select(geo => new GeoLocationView(geo.Geometry, geo.GeoLocationRiskValueModelled, geo.LabelProperty,geo.GeoLocation.ID)).ToList();
            return geoLocationViews as IList;
        }

        public void DoQueryLayerAction(IList objects)
        {
            IList<GeoLocationView> geoLViewModelled = new List<GeoLocationView>();
            if (objects.Count == 1)
            {
                // The as cast turns an object of another type into a null entry instead of
                // throwing.
                GeoLocationView obj = objects[0] as GeoLocationView;

                geoLViewModelled.Add(obj);
            }
            else
            {
                // Cast throws InvalidCastException if any object is not a GeoLocationView. An
                // empty list also takes this path and yields an empty list.
                geoLViewModelled = objects.Cast<GeoLocationView>().Select(gl => gl).ToList();
            }
            // The dialog is shown modally and disposed when it closes.
            Form dlg = new DlgGeoLocationRiskView(geoLViewModelled, DlgGeoLocationRiskView.VulnerabilityIndexTypes.CoastalPollutedIndex, true);
            using (dlg)
            {
                dlg.ShowDialog();
            }
        }

        public VectorStyle GetVectorStyle(object obj)
        {
            // The direct cast throws if obj is not a GeoLocationView.
            return geoLocationRiskSymbolProvider((CalviNor.CoastalRisk.Business.GeoLocationView)obj);
        }

        private VectorStyle geoLocationRiskSymbolProvider(CalviNor.CoastalRisk.Business.GeoLocationView geo)
        {

            VectorStyle vectorStyle = new VectorStyle();

            // If LayerStyle has been replaced with one that is not value-based, the else branch
            // throws instead of drawing.
            IValueBasedLayerStyle valueBasedLayerStyle = LayerStyle as IValueBasedLayerStyle;
            if (valueBasedLayerStyle != null)
            {
                vectorStyle.Line = new Pen(valueBasedLayerStyle.GetColor(geo.Value),
                                           Convert.ToSingle(LayerStyle.BaseLineWidth));

                vectorStyle.Line.StartCap = LineCap.Triangle;
                vectorStyle.Line.EndCap = LineCap.Triangle;
                vectorStyle.Line.DashCap = DashCap.Flat;
            }
            else
            {
                throw new InvalidOperationException("Invalid Layer Style for Non Modelled Geo Location");
            }

            // Selected views get an outline drawn with the shared six-pixel black pen.
            if (geo.IsSelected)
            {
                vectorStyle.EnableOutline = true;
                vectorStyle.Outline = highlightPen;
            }

            return vectorStyle;
        }

        /// <summary>
        /// This static pen is shared by every instance of the class and every style it returns.
        /// </summary>
        private static Pen highlightPen = new Pen(Color.Black, 6);


        public bool HasCustomVectorStyle
        {
            get { return true; }
        }
        #endregion
    }
}
