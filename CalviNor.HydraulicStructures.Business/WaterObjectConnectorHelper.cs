/*
 * Wraps the connectors between water objects for a property grid. ListConverter shows
 * WaterConnectors as "Water Objects Connectors", and Browsable(false) hides Name.
 */
using System.ComponentModel;
using CalviNor.Generic;
using CalviNor.HydraulicStructures.Domain;

namespace CalviNor.HydraulicStructures.Business
{
    [TypeConverter(typeof(ListExpandableConverter))]
    public class WaterObjectConnectorHelper 
    {
        #region Public Properties

        [Browsable(false)]
        public string Name { get; set; }

        [Description("The Connectors for the Water Flow Control")]
        [TypeConverter(typeof(ListConverter<WaterObjectConnector>))]
        [DisplayName("Water Objects Connectors")]
        public BindingList<WaterObjectConnector> WaterConnectors { get; set; }

        #endregion
    }
}
