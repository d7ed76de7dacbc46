/*
 * Supplies the vessel accident risk layer as point symbols. GetDataAction builds vessel risk views
 * from a database window behind the display time, or from a supplied list filtered around it. For
 * each view, the symbol provider maps the risk value to a level through a configured table. It
 * then picks an underway image, rotated to the vessel's course, or an anchored one, and marks
 * selected vessels with a small dot at the centre. Querying the layer opens a dialog listing the
 * picked vessels.
 */
namespace CalviNor.CoastalRisk.UI
{
    using CalviNor.CoastalRisk.Business;
    using CalviNor.CoastalRisk.DAL;
    using CalviNor.CoastalRisk.Domain;
    using CalviNor.CoastalRisk.UI.Properties;
    using CalviNor.GIS.LayerManager.Style;
    using CalviNor.Utils;
    using Configuration = CalviNor.CoastalRisk.Business.Configuration;
    using CalviNor.VehicleTracking.Domain;
    using CalviNor.VehicleTracking.Domain.Context;
    using PT.FrameworkIntegration.DAL;
    using PT.FrameworkIntegration.UI;
    using SharpMap.Layers;
    using SharpMap.Styles;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public class RiskSpillAccidentBOActions : IBusinessObjectLayerDataActions
    {
        /// <summary>
        /// When this is null, GetDataAction loads views from the database; otherwise it builds them
        /// from this list.
        /// </summary>
        private IList<VesselRisk> _vesselRisks = null;
        public RiskSpillAccidentBOActions()
        {
        }

        public RiskSpillAccidentBOActions(IList<VesselRisk> vesselRisk)
        {
            _vesselRisks = vesselRisk;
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
            VesselRiskView vesselRiskWindow = null;
            if (_vesselRisks == null)
            {
                ICoastalRiskDAL coastalRiskDal;
                using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope())
                {
                    coastalRiskDal = new CoastalRiskDAL(scope);
                    // The window reaches back VesselBackWindowMinutes, converted to whole minutes,
                    // from DisplayTime. The session scope is closed before the views are iterated.
                    vesselRiskWindow = new VesselRiskView(DateTimeManager.Instance.DisplayTime, new TimeSpan(0, Convert.ToInt32(Configuration.CurrentConfiguration.VesselBackWindowMinutes), 0));
                }
                IList<VesselRiskView> vesselRiskViews = new List<VesselRiskView>();

                // Each returned view has its Vehicle and its position's Vehicle set to null. These
                // are the same objects held by vesselRiskWindow, so they are changed in place.
                foreach (VesselRiskView view in vesselRiskWindow.VesselRiskViews)
                {
                    view.Vehicle = null;
                    view.VehiclePosition.Vehicle = null;
                    vesselRiskViews.Add(view);
                }
                return vesselRiskViews as IList;
            }
            else
            {
                IList<VesselRiskView> vesselRiskViews = new List<VesselRiskView>();
                foreach (VesselRisk item in _vesselRisks)
                {
                    // Unlike the database path, this window extends both before and after
                    // DisplayTime, bounds included. For example, 12:00 with a 10-minute offset
                    // keeps 11:50 through 12:10. The risk value used is
                    // IntegratedRiskValueNonModelled, and an item with a null VehiclePosition
                    // throws here.
                    if (item.DateTimeOfRisk >= DateTimeManager.Instance.DisplayTime.Add(-DateTimeManager.Instance.MaxOffsetFromDisplayTime) && item.DateTimeOfRisk <= DateTimeManager.Instance.DisplayTime.Add(DateTimeManager.Instance.MaxOffsetFromDisplayTime))
                        vesselRiskViews.Add(new VesselRiskView(item.DateTimeOfRisk, item.IntegratedRiskValueNonModelled, item.VehiclePosition, item.VehiclePosition.VehicleStatusType));
                }

                return vesselRiskViews as IList;
            }
        }

        public void DoQueryLayerAction(IList objects)
        {
            // Cast throws InvalidCastException if any picked object is not a VesselRiskView.
            IList<VesselRiskView> vsl = objects.Cast<VesselRiskView>().Select(obj => obj).ToList();

            Form dlg = new DlgVesselRiskView(vsl, "Vessel Risk");
            using (dlg)
            {
                dlg.ShowDialog();
            }
        }

        public VectorStyle GetVectorStyle(object obj)
        {
            // The direct cast throws if obj is not a VesselRiskView.
            return riskSpillAccidentSymbolProvider((CalviNor.CoastalRisk.Business.VesselRiskView)obj);
        }

        /// <summary>
        /// This static two-pixel pen draws the selection dot and is shared by all instances.
        /// </summary>
        private static Pen highlightPen = new Pen(Color.Black, 2);


        private VectorStyle riskSpillAccidentSymbolProvider(VesselRiskView vesselRisk)
        {
            VectorStyle vectorStyle = new VectorStyle();

            bool onSelect = vesselRisk.IsSelected;
            double vessRiskLevel = getVesselRiskLevel(vesselRisk.RiskValue);

            if (vesselRisk.VehiclePositionStatusType == VehiclePosition.VehicleStatusTypes.Underway)
            {
                // Rotation is course minus 90 degrees, so a course of 90 gives 0 and a course of 0
                // gives -90.
                vectorStyle.SymbolRotation = (float)(vesselRisk.VehiclePosition.Course - 90);
                vectorStyle.Symbol = getVesselRiskSymbolUnderway(vessRiskLevel, onSelect);
                vectorStyle.SymbolOffset = new PointF(-2, 0);
            }
            else
            {
                vectorStyle.Symbol = getVesselRiskSymbolAnchored(vessRiskLevel, onSelect);
                vectorStyle.SymbolOffset = new PointF(0, 0);
            }
            return vectorStyle;
        }

        private double getVesselRiskLevel(double value)
        {
            // The level comes from the configured scale table, and the symbol pickers expect it to
            // be 1 to 5.
            return CoastalRiskHandler.GetValueFromListRelationKeyFromTo(Configuration.CurrentConfiguration.RiskSpillAccidentsShipRepresentationScaleTableRelation, value);
        }

        private Image getVesselRiskSymbolUnderway(double value, bool highlighted)
        {
            Image vesselRisk;
            // Levels are compared by exact equality, so only 1 to 5 pick a coloured image. Any
            // other value, such as 0 or 2.5, falls to the not-defined image.
            if (value == 1)
                vesselRisk = Resources.RiskLevelGreenLightUnderway;
            else if (value == 2)
                vesselRisk = Resources.RiskLevelGreenDarkUnderway;
            else if (value == 3)
                vesselRisk = Resources.RiskLevelYellowUnderway;
            else if (value == 4)
                vesselRisk = Resources.RiskLevelOrangeUnderway;
            else if (value == 5)
                vesselRisk = Resources.RiskLevelRedUnderway;
            else
                vesselRisk = Resources.RiskLevelNotDefinedUnderway;

            if (highlighted)
            {
                using (Graphics g = Graphics.FromImage(vesselRisk))
                {
                    // A 2 by 2 ellipse is drawn at half width and height minus 1. On a 20 by 20
                    // image it starts at (9,9), centring it on (10,10). This draws straight onto
                    // the image object that is returned.
                    g.DrawEllipse(highlightPen, vesselRisk.Width / 2 - 1, vesselRisk.Height / 2 - 1, 2, 2);
                }
            }
            return vesselRisk;
        }

        private Image getVesselRiskSymbolAnchored(double value, bool highlighted)
        {
            Image vesselRisk;
            // This uses the same 1 to 5 mapping as the underway picker, with anchored images.
            if (value == 1)
                vesselRisk = Resources.RiskLevelGreenLightAnchored;
            else if (value == 2)
                vesselRisk = Resources.RiskLevelGreenDarkAnchored;
            else if (value == 3)
                vesselRisk = Resources.RiskLevelYellowAnchored;
            else if (value == 4)
                vesselRisk = Resources.RiskLevelOrangeAnchored;
            else if (value == 5)
                vesselRisk = Resources.RiskLevelRedAnchored;
            else
                vesselRisk = Resources.RiskLevelNotDefinedUnderway;

            if (highlighted)
            {
                using (Graphics g = Graphics.FromImage(vesselRisk))
                {
                    g.DrawEllipse(highlightPen, vesselRisk.Width / 2 - 1, vesselRisk.Height / 2 - 1, 2, 2);
                }
            }
            return vesselRisk;
        }

        public bool HasCustomVectorStyle
        {
            get { return true; }
        }
        #endregion
    }
}
