/*
 * Evaluates the vehicle-in-area logical test for a single instant.
 */
using System;
using System.Linq;
using CalviNor.LogicalTests.Domain;
using CalviNor.Utils;
using CalviNor.VehicleTracking.DAL;
using GeoAPI.Geometries;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.VehicleTracking.Business
{
    public sealed partial class VehicleManager
    {
        /// <summary>
        /// True when a vehicle position within MaxOffsetFromDisplayTime of the instant lies inside the area.
        /// </summary>
        private static LogicalTest.Results PerformLogicalVehicleInAreaTest(ISessionScope scope, LogicalItemsInAreaTest logicalTest, IGeometry area, DateTime instant)
        {
            TimeSpan offset = DateTimeManager.Instance.MaxOffsetFromDisplayTime;
            IVehicleTrackingDAL dal = new VehicleTrackingDAL(scope);
            // Any vehicle counts; with an offset of 5 minutes and instant t, positions between t−5
            // and t+5 minutes are checked, and none found gives False.
            bool inside = dal.VehiclePosition.GetByTimeWindow(instant - offset, instant + offset).Any(p => area.Contains(p.Geometry));
            // The result is stored on the test before being returned.
            logicalTest.CurrentResult = inside ? LogicalTest.Results.True : LogicalTest.Results.False;
            return logicalTest.CurrentResult;
        }
    }
}
