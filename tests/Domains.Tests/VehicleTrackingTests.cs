using System;
using System.Linq;
using CalviNor.VehicleTracking.DAL;
using CalviNor.VehicleTracking.Domain;
using PT.FrameworkIntegration.DAL;
using Xunit;
using Status = CalviNor.VehicleTracking.Domain.VehiclePosition.VehicleStatusTypes;

namespace Domains.Tests
{
    [Collection("Database")]
    public class VehicleTrackingTests
    {
        static readonly DateTime Day = new DateTime(2021, 3, 4, 10, 0, 0);

        [Fact]
        public void VesselsPositionsAndVoyagesAreQueried()
        {
            var vessel = new Vessel("Aurora", "PT", "263000001", Vessel.VesselTypes.Tanker) { UseVessel = true };
            for (int h = 0; h < 3; h++)
                vessel.AddNewPosition(new VehiclePosition(-9 + h, 38, 10, 90, Status.Underway, Day.AddHours(h)));
            vessel.AddNewVoyage(new VehicleVoyage("Lisboa", Day.AddDays(1), 7.5, Day));
            vessel.AddNewVoyage(new VehicleVoyage("Sines", null, 7, Day.AddHours(-1)));
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(vessel);
                scope.Save(new Vessel("Other", "ES", "224000002"));
            }
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var dal = new VehicleTrackingDAL(scope);
                var stored = dal.Vessel.GetVesselByMMSI("263000001");
                Assert.Equal("Aurora", stored.Name);
                Assert.Equal(-7.0, stored.LastPositionReceived.Longitude);
                Assert.Null(dal.Vessel.GetVesselByMMSI("0"));
                Assert.Equal(new[] { Day.AddHours(2), Day.AddHours(1), Day }, dal.VehiclePosition.GetByVehicle(stored).Select(p => p.UpdateDateTime));
                Assert.Equal(new[] { -8.0, -7.0 }, dal.VehiclePosition.GetByTimeWindow(Day.AddHours(1), Day.AddHours(2)).Select(p => p.Longitude).OrderBy(x => x));
                Assert.Equal(new[] { "Sines", "Lisboa" }, dal.VehicleVoyage.GetByVehicle(stored).Select(v => v.Destination));
                Assert.Equal("Sines", dal.Vessel.GetAllVesselsLastInfoExtended().Single(v => v.MMSI == "263000001").LastVoyageReceived.Destination);
                Assert.Equal(Vessel.VesselTypes.Tanker, dal.Vessel.GetAllVesselsWithoutExtraData().Single(v => v.MMSI == "263000001").VesselType);
                Assert.Equal(new[] { "Aurora" }, dal.Vehicle.GetAllVesselsForRiskCalculation().Select(v => v.Name));
            }
        }

        [Fact]
        public void AisCodesGiveVesselTypesAndStatuses()
        {
            Assert.Equal(Vessel.VesselTypes.Fishing, Vessel.GetTypeFromAIVDMProtocol("30"));
            Assert.Equal(Vessel.VesselTypes.HighSpeed, Vessel.GetTypeFromAIVDMProtocol("49"));
            Assert.Equal(Vessel.VesselTypes.Unknown, Vessel.GetTypeFromAIVDMProtocol("x"));
            Assert.Equal(Status.Moored, VehiclePosition.GetTypeFromAIVDMProtocol(5));
            Assert.Equal(Status.Unknow, VehiclePosition.GetTypeFromAIVDMProtocol(6));
            Assert.Equal(Vessel.VesselTypes.Cargo, Vessel.GetVesselTypeByTypeName(new VesselTypeGroup("Bulk", Vessel.VesselTypes.Cargo).ToString()));
        }

        [Fact]
        public void RemovingTheLastPositionPointsBackToThePreviousOne()
        {
            var vessel = new Vessel("Aurora", "PT", "1");
            var first = new VehiclePosition(1, 1, 0, 0, Status.Anchored, Day) { ID = 1 };
            var second = new VehiclePosition(2, 2, 0, 0, Status.Underway, Day.AddHours(1)) { ID = 2 };
            vessel.AddNewPosition(first);
            vessel.AddNewPosition(second);
            Assert.Equal(new[] { second, first }, vessel.VehiclePositionOrderedList);
            Assert.Equal(2.0, vessel.Geometry.Coordinate.X);
            vessel.RemoveVehiclePosition(second);
            Assert.Same(first, vessel.LastPositionReceived);
            vessel.RemoveVehiclePosition(first);
            Assert.Null(vessel.Geometry);
        }
    }
}
