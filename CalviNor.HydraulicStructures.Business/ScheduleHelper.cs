/*
 * Wraps the energy tariff schedules for a property grid: ListConverter shows the Schedules list,
 * Name is hidden, and the object expands through ListExpandableConverter.
 */
using System.ComponentModel;
using CalviNor.Generic;
using CalviNor.HydraulicStructures.Domain;

namespace CalviNor.HydraulicStructures.Business
{
    [TypeConverter(typeof(ListExpandableConverter))]
    public class ScheduleHelper
    {
        #region Public Properties

        [Browsable(false)]
        public string Name { get; set; }

        [DisplayName("Energy Tariff Schedules")]
        [Description("The Energy Tariff Schedules")]
        [TypeConverter(typeof(ListConverter<EnergyTariffSchedule>))]
        public BindingList<EnergyTariffSchedule> Schedules { get; set; }

        #endregion
    }
}
