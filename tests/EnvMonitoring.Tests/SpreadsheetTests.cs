using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using CalviNor.EnvironmentalMonitoring.Business;
using CalviNor.EnvironmentalMonitoring.Domain;
using Xunit;
using static EnvMonitoring.Tests.Workbook;

namespace EnvMonitoring.Tests
{
    public class SpreadsheetTests
    {
        static readonly FieldCampaign Campaign = new FieldCampaign(new DateTime(2014, 3, 1), new DateTime(2014, 3, 31)) { Name = "March" };

        [Fact]
        public void OpenXmlImportsReadStationProfileAndBoatCruiseRowsUntilTheFirstEmptyYear()
        {
            string path = Write(Row(8, 2014, 3, 7, 13, 0, 0, 4.2).Concat(Row(9, 2014, 3, 7, 14, 30, 0, 5.5)).Concat(Row(11, 2014, 3, 8, 0, 0, 0, 9.9)).ToArray(),
                                Row(8, 2014, 3, 7, 13, 0, 0, 1.5, 2, 38.7, -9.1));
            var handler = new OpenXMLHandler();

            var series = handler.LoadFromXLSTimeSeriesValues(path);
            var profile = handler.LoadFromXLSProfileValues(path).Single();
            var cruise = handler.LoadFromXLSBoatCruiseValues(path).Single();

            Assert.Equal(new[] { new DateTime(2014, 3, 7, 13, 0, 0), new DateTime(2014, 3, 7, 14, 30, 0) }, series.Select(v => v.Date));
            Assert.Equal(new[] { 4.2, 5.5 }, series.Select(v => v.ValueFiltered));
            Assert.Equal((1.5, 2.0), (profile.ValueFiltered, profile.DepthFilter));
            Assert.Equal((38.7, -9.1), (cruise.Latitude, cruise.Longitude));

            // A workbook without the profile sheet fails, and the user's culture comes back.
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-PT");
            try
            {
                Assert.Null(handler.LoadFromXLSProfileValues(Write(Row(8, 2014, 3, 7, 13, 0, 0, 4.2))));
                Assert.Equal("pt-PT", Thread.CurrentThread.CurrentCulture.Name);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void MatrixSheetIsReadInTheOldOrNewLayoutWithLimitMarkers()
        {
            double date = new DateTime(2014, 3, 7, 10, 0, 0).ToOADate();
            var oldRow = Row(6, "Alvito", date, "S", null, null, 18.5).Concat(new[] { (Column(14), 6u, (object)"< 0,5 LQ"), (Column(16), 6u, (object)"> 3") });
            var newRow = Row(6, "Alvito", date, "F").Concat(new[] { (Column(34), 6u, (object)17.0), (Column(140), 6u, (object)"x") });
            var handler = new ExcelHandlerTORRENIA();

            var old = handler.LoadMatrixFromXLS(Write(oldRow.ToArray()), Campaign);
            var wide = handler.LoadMatrixFromXLS(Write(newRow.ToArray()), Campaign).Single();

            Assert.Equal(new[] { "18.5", "< 0.5 LQ", "> 3" }, old.Select(v => v.ValueFilteredWithText));
            Assert.Equal(new[] { "temperature", "cot", "cbo5" }, old.Select(v => v.ParameterName));
            Assert.All(old, v => Assert.Equal(("Alvito", "Surface", new DateTime(2014, 3, 7, 10, 0, 0)), (v.MonitoringStationName, v.TimeSeriesTypeName, v.Date)));
            Assert.Equal(("temperature", 17.0, "Background"), (wide.ParameterName, wide.Value, wide.TimeSeriesTypeName));
            Assert.Equal("", handler.ValidateXLSParsedFromMatrix(old));
            Assert.StartsWith("The parsed file have more than one value for the parameter temperature", handler.ValidateXLSParsedFromMatrix(old.Concat(old).ToList()));
        }

        [Fact]
        public void ProfileSheetGivesValuesByDepthAndChemistrySheetOneValuePerRow()
        {
            double date = new DateTime(2014, 3, 7).ToOADate();
            var handler = new ExcelHandlerTORRENIA();

            var profile = handler.LoadProfileFromXLS(Write(Row(5, "Date", "Temperature").Concat(Row(6, date + 0.5, 15.2, null, null, null, null, null, 2.5)).ToArray()), "Alvito", Campaign).Single();
            var chemistry = handler.LoadChemistryFromXLS(Write(Row(6, "Alvito", date, "C", "calcium", "LD 0.2")), Campaign).Single();

            Assert.Equal(("temperature", "Alvito", new DateTime(2014, 3, 7, 12, 0, 0), 15.2, 2.5), (profile.ParameterName, profile.MonitoringStationName, profile.Date, profile.Value, profile.Depth));
            Assert.Equal(("calcium", "Completed_depth", "< 0.2 LD"), (chemistry.ParameterName, chemistry.TimeSeriesTypeName, chemistry.ValueFilteredWithText));
        }
    }
}
