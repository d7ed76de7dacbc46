/*
 * Wraps the reservoir list for a property grid and implements IDisplay, with Text returning Name,
 * which is null until Name is set. Both Name and Text are hidden from the grid, leaving only the
 * Reservoirs list visible.
 */
using System.ComponentModel;
using CalviNor.Generic;
using CalviNor.HydraulicStructures.Domain;

namespace CalviNor.HydraulicStructures.Business
{
    [TypeConverter(typeof(ListExpandableConverter))]
    public class ReservoirHelper : IDisplay
    {
        #region Public Properties

        [Browsable(false)]
        public string Name { get; set; }

        [DisplayName(@"Reservoirs")]
        [Description(@"The reservoirs")]
        [TypeConverter(typeof(ListConverter<ValleyDamedReservoir>))]
        public BindingList<ValleyDamedReservoir> Reservoirs { get; set; }

        [Browsable(false)]
        public string Text
        {
            get { return Name; }
        }
        #endregion
    }
}
