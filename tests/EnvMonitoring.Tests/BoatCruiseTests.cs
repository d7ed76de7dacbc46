/*
 * Checks that a boat-cruise sheet is stored as one moving series whose values keep each row's
 * latitude and longitude. A workbook is written and parsed by the OpenXML handler. The parsed
 * values are saved with a freshly stored station and parameter in one scope and reread through a
 * second scope.
 */
using System;
using System.Linq;
using CalviNor.EnvironmentalMonitoring.Business;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;
using Xunit;
using static EnvMonitoring.Tests.Workbook;

namespace EnvMonitoring.Tests
{
    [Collection("Database")]
    public class BoatCruiseTests
    {
        [Fact]
        public void BoatCruiseSheetIsSavedWithThePositionsOfItsRows()
        {
            string path = Write(new (string, uint, object)[0], Row(8, 2014, 5, 2, 10, 0, 0, 17.2, 1, 38.71, -9.14).Concat(Row(9, 2014, 5, 2, 10, 30, 0, 16.8, 3, 38.69, -9.21)).ToArray());
            var values = new OpenXMLHandler().LoadFromXLSBoatCruiseValues(path);
            MonitoringStation station;
            Parameter parameter;
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(station = new MonitoringStation("Tagus cruise", MonitoringStation.MonitoringStationTypes.Hydrometric, new NetTopologySuite.Geometries.Point(-9.1, 38.7)));
                scope.Save(parameter = new Parameter("water temperature", "water temperature"));
                EnvironmentalMonitoringHandler.SaveImportedValuesFromXLS(scope, values, parameter, station);
            }
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var stored = new SharedDAL(scope).MovingTimeSeries.GetByMonitoringStationAndParameter(station, parameter);
                // Ordering by time puts the 10:00 row before the 10:30 row, matching the order of
                // the expected tuples.
                Assert.Equal(new[] { (17.2, 38.71, -9.14), (16.8, 38.69, -9.21) }, stored.Values.OrderBy(v => v.DateTime).Select(v => (v.Value, v.Latitude, v.Longitude)));
            }
        }
    }
}
