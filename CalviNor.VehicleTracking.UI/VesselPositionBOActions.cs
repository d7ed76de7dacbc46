/*
 * Supplies a map layer with vessel positions, decides how each is drawn, and chooses what opens
 * when positions are queried. The data action reads, in a new session, every vehicle position
 * within the display time plus or minus the allowed offset. It keeps one position per vehicle: the
 * one closest to the display time. A query opens a details window for one position or a vessel
 * list window for several. Each position's style takes its symbol image from the vessel type and
 * the moving state, and turns moving symbols by their course.
 */
using System.Collections;
using System.Collections.Generic;
using SharpMap.Styles;
using SharpMap.Layers;
using System.Linq;
using System.Drawing;
using CalviNor.GIS.LayerManager.Style;
using System.Windows.Forms;
using CalviNor.VehicleTracking.DAL;
using CalviNor.GIS.LayerManager;
using CalviNor.Utils;
using CalviNor.VehicleTracking.Domain;
using CalviNor.VehicleTracking.UI.Properties;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.VehicleTracking.UI
{
    /// <summary>
    /// Layer data actions for the vessel positions
    /// </summary>
    public class VesselPositionBOActions : IBusinessObjectLayerDataActions
    {
        private LayerStyle layerStyle;

        #region Members Implementation Interface

        public bool IsVariableLayer
        {
            get { return true; }
        }

        public LayerStyle LayerStyle { get => layerStyle; set => layerStyle = value; }

        #endregion

        #region Methods Interface

        /// <summary>
        /// Method to get the data to the layer manager.
        /// </summary>
        public IList GetDataAction()
        {
            using (var session = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                var vehicleTrackingDAL = new VehicleTrackingDAL(session);
                // The window is symmetric: with display time 12:00 and an offset of 30 minutes,
                // positions from 11:30 to 12:30 are requested, and ToList reads them before the
                // session is disposed.
                var vesselPositions = vehicleTrackingDAL.VehiclePosition.GetByTimeWindow(DateTimeManager.Instance.DisplayTime.Add(-DateTimeManager.Instance.MaxOffsetFromDisplayTime),
                    DateTimeManager.Instance.DisplayTime.Add(DateTimeManager.Instance.MaxOffsetFromDisplayTime))
                    .ToList();
                
                var latestPositions = new List<VehiclePosition>();

                var latestTimes = from x in vesselPositions
                                  group x by x.Vehicle;

                // Duration is the absolute gap, so a position 4 minutes after the display time
                // beats one 10 minutes before it; an empty window gives an empty list.
                foreach (var group in latestTimes)
                {
                    latestPositions.Add(
                            group.OrderBy(x => (x.UpdateDateTime - DateTimeManager.Instance.DisplayTime).Duration()).First());
                }

                return latestPositions;
            }
        }

        public void DoQueryLayerAction(IList objects)
        {
            // The scope stays open until the dialog closes, since the window works on objects
            // loaded through it.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
            Form detailsForm;
            if (objects.Count == 1)
            {
                var vp = objects[0] as VehiclePosition;
                var vehicleTrackingDAL = new VehicleTrackingDAL(scope);
                // The vessel is read again by ID through this scope instead of using the
                // position's vehicle object.
                var vessel = vehicleTrackingDAL.Vessel.GetByID(vp.Vehicle.ID);

                detailsForm = new DlgVesselDetails(scope, vessel);
            }
            else
            {
                // Several positions, or none, open the list window, which reloads each vessel by
                // ID in its own scope, so only the IDs of these vehicles are used.
                IList<Vessel> vessels = new List<Vessel>();
                foreach (VehiclePosition vp in objects)
                {
                    vessels.Add(vp.Vehicle as Vessel);
                }
                detailsForm = new DlgVessel(vessels);
            }

            using (detailsForm)
            {
                detailsForm.ShowDialog();
            }
            }
        }

        /// <summary>
        /// Method to get the vector style needed to design the object in the map.
        /// </summary>
        public VectorStyle GetVectorStyle(object obj)
        {
            return vesselSymbolProvider((VehiclePosition)obj);
        }

        /// <summary>
        /// Method to select an specific symbol of a vessel
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        private VectorStyle vesselSymbolProvider(VehiclePosition position)
        {
            var vectorStyle = new VectorStyle();

            // Only Underway counts as moving; every other status gets the anchored symbol. Both
            // branches cast the vehicle to Vessel and throw if it is another type.
            if (position.VehicleStatusType == VehiclePosition.VehicleStatusTypes.Underway)
            {
                // Course 90 gives rotation 0 and course 180 gives 90; anchored symbols are not
                // rotated. Moving symbols are also shifted by -2 on x, while anchored ones get no
                // shift.
                vectorStyle.SymbolRotation = (float)(position.Course - 90);
                vectorStyle.Symbol = vesselSymbolUnderway(((Vessel)position.Vehicle).VesselType);
                vectorStyle.SymbolOffset = new PointF(-2, 0);
            }
            else
            {
                vectorStyle.Symbol = vesselSymbolAnchored(((Vessel)position.Vehicle).VesselType);
                vectorStyle.SymbolOffset = new PointF(0, 0);
            }

            return vectorStyle;
        }

        private Image vesselSymbolAnchored(Vessel.VesselTypes vesselType)
        {
            // Cargo, Fishing and Tanker have their own images, and any other type falls back to
            // the unknown symbol; the underway method below follows the same mapping.
            if (vesselType == Vessel.VesselTypes.Cargo)
            {
                return Resources.VesselCargoAnchored;
            }
            else if (vesselType == Vessel.VesselTypes.Fishing)
            {
                return Resources.VesselFishingAnchored;
            }
            else if (vesselType == Vessel.VesselTypes.Tanker)
            {
                return Resources.VesselTankerAnchored;
            }
            else
            {
                return Resources.VesselUnknownAnchored;
            }
        }

        private Image vesselSymbolUnderway(Vessel.VesselTypes vesselType)
        {
            if (vesselType == Vessel.VesselTypes.Cargo)
            {
                return Resources.VesselCargoUnderway;
            }
            else if (vesselType == Vessel.VesselTypes.Fishing)
            {
                return Resources.VesselFishingUnderway;
            }
            else if (vesselType == Vessel.VesselTypes.Tanker)
            {
                return Resources.VesselTankerUnderway;
            }
            else
            {
                return Resources.VesselUnknownUnderway;
            }
        }

        public bool HasCustomVectorStyle
        {
            get { return true; }
        }

        #endregion
    }
}
