/*
 * Creates one PostgreSQL database for the class through the shared manager and drops it
 * afterwards. Each test saves a small object graph in one session scope and reads it back through
 * a module's DAL in a second scope. The tests cover geographic areas, risk types with dated
 * statuses, logical tests, monitoring stations and visits, and a hydraulic subsystem. They check
 * sort order, lookups by type, name, point or date, and null or empty results when nothing
 * matches.
 */
using System;
using System.Drawing;
using System.Linq;
using CalviNor.BDManager;
using CalviNor.EnvironmentalMonitoring.DAL;
using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.GeographicFeatures.DAL;
using CalviNor.GeographicFeatures.Domain;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.LogicalTests.DAL;
using CalviNor.LogicalTests.Domain;
using CalviNor.RiskManagement.DAL;
using CalviNor.RiskManagement.Domain;
using CalviNor.Shared.Domain;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using PT.FrameworkIntegration.DAL;
using Tests.Common;
using Xunit;
using Point = NetTopologySuite.Geometries.Point;

namespace Domains2.Tests
{
    /// <summary>
    /// xUnit builds this once for the DALTests class and disposes it after its tests. Create leaves
    /// the manager's static connection string pointing at the new database, and Dispose reads that
    /// string back to drop it.
    /// </summary>
    public sealed class DatabaseFixture : IDisposable
    {
        public DatabaseFixture() { TestDatabase.Create("domains2_tests"); }

        public void Dispose() { TestDatabase.Drop(BDManagerBaseClassNH.ConnectionString); }
    }

    public class DALTests : IClassFixture<DatabaseFixture>
    {
        /// <summary>
        /// A unit square with its lower left corner at (x, y), closed by repeating the first
        /// coordinate.
        /// </summary>
        static Polygon Square(double x, double y)
        {
            return new Polygon(new LinearRing(new[] { new Coordinate(x, y), new Coordinate(x + 1, y), new Coordinate(x + 1, y + 1), new Coordinate(x, y + 1), new Coordinate(x, y) }));
        }

        /// <summary>
        /// Every test saves in one scope and queries in another, opened after the first is
        /// disposed.
        /// </summary>
        static ISessionScope Scope() { return BDManagerBaseClass.Instance.NewISessionScope(); }

        [Fact]
        public void GeographicFeaturesQueriesFindAreasByTypeNamePointAndCode()
        {
            using (var scope = Scope())
            {
                scope.Save(new GeoReferenceBase("Lisboa", "1106", GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits, Square(0, 0)));
                scope.Save(new GeoReferenceBase("Amadora", "1115", GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits, Square(5, 0)));
                // Lisboa is saved twice, as a county with code 1106 and as a district with code
                // 11, so lookups by name must also filter by type.
                scope.Save(new GeoReferenceBase("Lisboa", "11", GeoReferenceBase.GeoReferenceBaseTypes.DistrictLimits, Square(0, 0)));
            }
            using (var scope = Scope())
            {
                var dal = new GeographicFeaturesDAL(scope).GeoReferenceBase;
                // Lisboa was saved first, yet the county list is expected back sorted by name.
                Assert.Equal(new[] { "Amadora", "Lisboa" }, dal.GetByGeoReferenceBaseType(GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits).Select(g => g.Name));
                Assert.Equal("11", dal.GetGeoByNameAndByType("Lisboa", GeoReferenceBase.GeoReferenceBaseTypes.DistrictLimits).Description);
                // (5.5, 0.5) lies inside the Amadora square spanning x 5 to 6, while (3, 3) lies
                // inside no saved square and gives null.
                Assert.Equal("Amadora", dal.GetGeoByPointAndType(new Point(5.5, 0.5), GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits).Name);
                Assert.Null(dal.GetGeoByPointAndType(new Point(3, 3), GeoReferenceBase.GeoReferenceBaseTypes.CountyLimits));
                // The unique name is expected as the name followed by the type in parentheses.
                Assert.Equal("Lisboa (CountyLimits)", dal.GetAreaByAreaCode("1106").UniqueName);
            }
        }

        [Fact]
        public void RiskManagementQueriesFindTypesLevelsAreasStatusesAndOutdoorState()
        {
            var day = new DateTime(2021, 7, 1);
            var geo = new GeoReferenceBase("Sintra", "1111", GeoReferenceBase.GeoReferenceBaseTypes.ParishLimits, Square(10, 10));
            using (var scope = Scope())
            {
                var color = new RiskLevelColor(Color.Red);
                scope.Save(color);
                scope.Save(geo);
                var fire = new RiskType("fire") { TypeOfRisk = RiskType.RiskTypes.ForestFireRisk };
                var low = new RiskLevel("Low", 1, color);
                var high = new RiskLevel("High", 2, color);
                // The levels carry the values 1 and 2, and GetRiskLevel(2, ...) below picks High
                // by that value within the forest fire type.
                fire.AddNewStateLevel(low);
                fire.AddNewStateLevel(high);
                var area = new AreaAtRisk(geo, fire);
                fire.AddNewAreaAtRisk(area);
                area.AddNewState(new RiskStatus(day, low));
                // The statuses start at Low on day and at High three days later. Queries expect
                // the latest status not after the date asked for, so day+2 gives Low, day+5 gives
                // High and day-1 gives null.
                area.AddNewState(new RiskStatus(day.AddDays(3), high));
                scope.Save(fire);
                var outdoor = new Outdoor("O1", "sign", new Point(10.5, 10.5), "910000000", false);
                outdoor.AddNewInoperational(new OutdoorInoperational(day));
                // With outages recorded on day and on day+2, GetInoperationalDate is expected to
                // return the later one.
                outdoor.AddNewInoperational(new OutdoorInoperational(day.AddDays(2)));
                scope.Save(outdoor);
            }
            using (var scope = Scope())
            {
                var dal = new RiskManagementDAL(scope);
                var fire = dal.RiskType.GetByType(RiskType.RiskTypes.ForestFireRisk);
                // No flood risk type was saved, so that lookup returns null.
                Assert.Null(dal.RiskType.GetByType(RiskType.RiskTypes.FloodRisk));
                Assert.Equal("High", dal.RiskLevel.GetRiskLevel(2, RiskType.RiskTypes.ForestFireRisk).Name);
                // The area is found by listing the fire type's areas, then looked up again by its
                // geographic reference and risk type.
                var area = dal.AreaAtRisk.GetAreaAtRiskByRiskType(dal.AreaAtRisk.GetAllByRiskType(fire).Single().GeoReferenceBase, RiskType.RiskTypes.ForestFireRisk);
                Assert.Equal("Low", dal.RiskStatus.GetRiskLevelByAreaAndDate(area.GeoReferenceBase, day.AddDays(2)).RiskLevel.Name);
                Assert.Equal("High", dal.RiskStatus.GetRiskLevelByAreaAndDate(area.GeoReferenceBase, day.AddDays(5)).RiskLevel.Name);
                Assert.Null(dal.RiskStatus.GetRiskLevelByAreaAndDate(area.GeoReferenceBase, day.AddDays(-1)));
                Assert.Equal(day.AddDays(2), dal.OutdoorInoperational.GetInoperationalDate(dal.Outdoor.GetAll().Single()).DateInoperational);
            }
        }

        [Fact]
        public void LogicalTestQueriesSplitTestsByKind()
        {
            using (var scope = Scope())
            {
                var sunday = new DayOfWeekTest { Name = "Sunday", DayOfWeek = DayOfWeekTypes.Sunday };
                var level = new WaterLevelInWaterContainer { Name = "Level", WaterContainerName = "Alqueva", WaterLevel = 150, RelationType = WaterLevelInWaterContainer.RelationTypes.MoreThan };
                scope.Save(sunday);
                scope.Save(level);
                // The Or combination of the two tests is expected to render as "(Sunday OR
                // Level)".
                scope.Save(new LogicalCombination(LogicalCombination.LogicalOperators.Or, sunday, level) { Name = "Either" });
                // Duration is stored as an offset from RefDate, here two hours, which the reading
                // side gets back by subtracting RefDate again.
                scope.Save(new LogicalTimeSeriesTest { Name = "Rain", ThresholdValue = 10, Duration = LogicalTimeSeriesTest.RefDate.AddHours(2) });
            }
            using (var scope = Scope())
            {
                var dal = new LogicalTestDAL(scope);
                var combination = dal.GetAllLogicalCombinations().Single();
                Assert.Equal("(Sunday OR Level)", combination.FullTestString);
                Assert.Equal(LogicalTest.LogicalTestTypes.WaterLevelInReservoir, dal.GetAllWaterLevelInWaterContainer().Single().LogicalTestType);
                Assert.Equal(TimeSpan.FromHours(2), ((LogicalTimeSeriesTest)dal.GetAllLogicalTimeSeriesTest().Single()).Duration - LogicalTimeSeriesTest.RefDate);
                // Four tests are saved in all, so excluding the combination leaves three.
                Assert.Equal(3, dal.GetAllExceptThis(combination).Count);
            }
        }

        [Fact]
        public void EnvironmentalMonitoringQueriesFindVisitsStationsParametersAndActiveDownloads()
        {
            using (var scope = Scope())
            {
                var campaign = new FieldCampaign(new DateTime(2020, 5, 1), new DateTime(2020, 5, 3)) { Name = "May" };
                // Only Pisão is given the extra argument 140, which is read back as the Z of its
                // location.
                var station = new InagMonitoringStation("Pisão", "24J/01", 1627580, -7.9, 38.1, 140, false, true);
                var other = new InagMonitoringStation("Alvito", "25J/02", 1627600, -7.95, 38.2, false, true);
                scope.Save(station);
                scope.Save(other);
                scope.Save(campaign);
                // Only Pisão is visited in the campaign, so the visit lookup for Alvito below
                // returns null.
                scope.Save(new VisitedPoint(new DateTime(2020, 5, 2), campaign, station) { Notes = new string('n', 4000) });
                var flow = new InagParameter(4, "Caudal");
                scope.Save(flow);
                // Caudal was saved first, yet the parameters are expected back sorted by name,
                // with Altura before Caudal.
                scope.Save(new InagParameter(1, "Altura"));
                scope.Save(new PeriodicInagDownload(station, flow, true, 24));
                // Both downloads share the flow parameter and 24, but only Pisão's has the true
                // flag, so GetActiveDownload should return just its station, whose InagID is
                // 1627580.
                scope.Save(new PeriodicInagDownload(other, flow, false, 24));
            }
            using (var scope = Scope())
            {
                var dal = new EnvironmentalMonitoringDAL(scope);
                // Stations come back sorted by name, so index 1 is Pisão and index 0 is Alvito in
                // the checks below.
                var stations = dal.InagMonitoringStation.GetSortByName();
                Assert.Equal(new[] { "Alvito", "Pisão" }, stations.Select(s => s.Name));
                Assert.Equal(140, stations[1].Location.Coordinate.Z);
                var campaign = dal.FieldCampaign.GetSortByName().Single();
                Assert.Equal(new DateTime(2020, 5, 2), dal.VisitedPoint.GetByFieldCampaignAndMonitoringStation(campaign, stations[1]).DateOfVisit);
                Assert.Equal(3999, dal.VisitedPoint.GetByFieldCampaignAndMonitoringStation(campaign, stations[1]).Notes.Length);
                Assert.Null(dal.VisitedPoint.GetByFieldCampaignAndMonitoringStation(campaign, stations[0]));
                Assert.Equal(new[] { "Altura", "Caudal" }, dal.InagParameter.GetSortByName().Select(p => p.InagName));
                Assert.Equal(1627580, dal.PeriodicInagDownload.GetActiveDownload().Single().InagMonitoringStation.InagID);
            }
        }

        [Fact]
        public void HydraulicStructuresQueriesFindConnectorsIrrigationUnitsAndCropGroupsOfASubSystem()
        {
            using (var scope = Scope())
            {
                var subSystem = new SubSystem("S", "test");
                var upper = new ValleyDamedReservoir { Name = "Upper", CalculateLevel = true, InitialWaterLevel = 101 };
                // Level 100 maps to volume 0 and level 110 to volume 1000, so
                // GetVolumeFromLevel(105) below is expected to interpolate halfway, to 500.
                upper.AddLevelVolumeRelations(new LevelVolumeRelation(100, 0, 0));
                upper.AddLevelVolumeRelations(new LevelVolumeRelation(110, 1000, 200));
                var reach = new ChannelReach { Name = "R1", Length = 100 };
                var channel = new Channel { Name = "C" };
                channel.AddChannelReach(reach);
                // The plant and the gate run from the reservoir to the reach and the pumping
                // station runs back, which links the two water containers for
                // WaterContainersAreConnected.
                var plant = new PowerPlant { Name = "P", ConnectorType = WaterObjectConnector.ConnectorTypes.PowerPlant, From = upper, To = reach };
                plant.AddTurbine(new Turbine { Name = "T1", NominalFlow = 5 });
                var pumps = new PumpingStation("PS") { ConnectorType = WaterObjectConnector.ConnectorTypes.PumpingStation, From = reach, To = upper };
                var gate = new ManualGate { Name = "G", ConnectorType = WaterObjectConnector.ConnectorTypes.ManualGate, From = upper, To = reach };
                var block = new IrrigationUnit { Name = "B", IrrigationUnitType = IrrigationUnit.IrrigationUnitTypes.Block, Source = upper };
                block.AddSubUnit(new IrrigationUnit { Name = "B1", IrrigationUnitType = IrrigationUnit.IrrigationUnitTypes.SubBlock });
                // Every structure, including the sub-block, is added to the subsystem before a
                // single Save of the subsystem.
                foreach (WaterStructure ws in new WaterStructure[] { upper, channel, reach, plant, pumps, gate, block, block.SubUnits[0] })
                    subSystem.AddWaterStructures(ws);
                scope.Save(subSystem);
                // This group unit is outside the subsystem and has no sub-units, so
                // GetAllSubBlocks on it is expected to be empty.
                scope.Save(new IrrigationUnit { Name = "G", IrrigationUnitType = IrrigationUnit.IrrigationUnitTypes.Group });
                var scenario = new SimulationScenario { Name = "wet" };
                scope.Save(scenario);
                var withNeeds = new CropGroup("Cereals", "Maize");
                withNeeds.AddCrop(new Crop("Maize"));
                withNeeds.AddWaterNeeds(new WaterNeeds(withNeeds, scenario) { WaterNeedsValues = new TimeSeries(new Parameter("needs"), TimeSeries.TimeSeriesTypes.HarmonicCyclic) });
                // The time series' parameter is saved on its own, before the crop group that
                // reaches it through its water needs.
                scope.Save(withNeeds.WaterNeeds[0].WaterNeedsValues.Parameter);
                scope.Save(withNeeds);
                // Olive has no water needs, so GetAllWithWaterNeeds should return only Cereals.
                scope.Save(new CropGroup("Olive", "Olive"));
            }
            using (var scope = Scope())
            {
                var dal = new HydraulicStructuresDAL(scope);
                // Only the power plant and the pumping station are expected, not the manual gate;
                // the names are sorted because the query's order is not asserted.
                Assert.Equal(new[] { "P", "PS" }, dal.WaterObjectConnector.GetAllPowerPlantsAndPumpingStation().Select(c => c.Name).OrderBy(n => n));
                Assert.Equal("B", dal.IrrigationUnit.GetAllBlocks().Single().Name);
                Assert.Equal("B1", dal.IrrigationUnit.GetByType(IrrigationUnit.IrrigationUnitTypes.SubBlock).Single().Name);
                Assert.Equal(new[] { "B1" }, dal.IrrigationUnit.GetAllSubBlocks(dal.IrrigationUnit.GetAllBlocks().Single()).Select(u => u.Name));
                Assert.Empty(dal.IrrigationUnit.GetAllSubBlocks(dal.IrrigationUnit.GetByType(IrrigationUnit.IrrigationUnitTypes.Group).Single()));
                Assert.Equal("Cereals", dal.CropGroup.GetAllWithWaterNeeds().Single().CultureGroup);
                var subSystem = dal.SubSystem.GetAll().Single();
                var upper = subSystem.ValleyDamedReservoirsInSubSystem.Single();
                Assert.Equal(500, upper.GetVolumeFromLevel(105), 6);
                Assert.True(subSystem.WaterContainersAreConnected(upper, subSystem.ChannelReachessInSubSystem.Single()));
                Assert.Equal("T1", subSystem.PowerPlantsInSubSystem.Single().Turbines.Single().Name);
                // The reach read back through the channel must point back to that same channel by
                // name.
                Assert.Equal("C", subSystem.GetChannelByName("C").Reaches.Single().Channel.Name);
            }
        }
    }
}
