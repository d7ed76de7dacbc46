/*
 * Wraps the water consumer list for a property grid, where ListConverter shows it under "Water
 * Consumers" and the Name property stays hidden.
 */
using System.ComponentModel;
using CalviNor.Generic;
using CalviNor.HydraulicStructures.Domain;

namespace CalviNor.HydraulicStructures.Business
{
    [TypeConverter(typeof(ListExpandableConverter))]
    public class WaterConsumersHelper
    {
        #region Public Properties

        [Browsable(false)]
        public string Name { get; set; }
        [Description("The water consumers")]
        [DisplayName(@"Water Consumers")]
        [TypeConverter(typeof(ListConverter<WaterConsumer>))]
        public BindingList<WaterConsumer> WaterConsumers { get; set; }

        #endregion
    }
}
