/*
 * Exercises the validators and the visit lookup lists on objects built in memory, with no database
 * involved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalviNor.EnvironmentalMonitoring.Business;
using CalviNor.EnvironmentalMonitoring.Domain;
using CalviNor.Shared.Domain;
using Xunit;

namespace EnvMonitoring.Tests
{
    public class DomainRulesTests
    {
        [Fact]
        public void ValidatorsNeedCampaignStationDateInsideAndUniqueInagIds()
        {
            var campaign = new FieldCampaign(new DateTime(2014, 3, 1), new DateTime(2014, 3, 31));
            var station = new MonitoringStation("Alvito");
            var parameter = new Parameter("precipitation");

            // Each validator returns the message for the first missing piece, or an empty string
            // when the object passes; the second argument is null throughout.
            Assert.Equal("Field Campaign is not selected", ObjectValidator.ValidateVisitedPoint(new VisitedPoint(new DateTime(2014, 3, 2), station), null));
            Assert.Equal("Monitoring Station is not selected", ObjectValidator.ValidateVisitedPoint(new VisitedPoint(new DateTime(2014, 3, 2), campaign), null));
            Assert.Equal("The date of the visit is outside the Field Campaign", ObjectValidator.ValidateVisitedPoint(new VisitedPoint(new DateTime(2014, 4, 2), campaign, station), null));
            // 18:00 on the campaign's last day still passes, so the end date admits times later in
            // that day.
            Assert.Equal("", ObjectValidator.ValidateVisitedPoint(new VisitedPoint(new DateTime(2014, 3, 31, 18, 0, 0), campaign, station), null));

            // Stands for an already stored entry, linked to a parameter, used as the existing list
            // below.
            var stored = new InagParameter(100744007, "Precipitação horária", parameter);
            Assert.Equal("Parameter is not selected", ObjectValidator.ValidateInagParameter(new InagParameter(1, "x"), new List<InagParameter>()));
            Assert.Equal("An Inag parameter with the same Inag ID already exists", ObjectValidator.ValidateInagParameter(new InagParameter(100744007, "y", parameter), new List<InagParameter> { stored }));
            // Validating the entry that is already in the list gives no duplicate message, so an
            // entry is not reported against itself.
            Assert.Equal("", ObjectValidator.ValidateInagParameter(stored, new List<InagParameter> { stored }));
        }

        [Fact]
        public void VisitDefaultsKeepOneListEntryPerStoredValue()
        {
            // The rain list has one entry fewer than the enum has names.
            Assert.Equal(Enum.GetNames(typeof(VisitedPoint.RainTypes)).Length - 1, VisitedPoint.GetRainTypesValues().Count);
            // The sky list's keys are exactly 0 to 4, in that order.
            Assert.Equal(Enumerable.Range(0, 5), VisitedPoint.GetSkyWeatherTypesValues().Keys.Cast<int>());
        }
    }
}
