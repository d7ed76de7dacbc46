/*
 * Wraps the channel list for a property grid: Name is hidden there, and the Channels list, shown
 * through ListConverter, is the only visible entry.
 */
using System.ComponentModel;
using CalviNor.Generic;
using CalviNor.HydraulicStructures.Domain;

namespace CalviNor.HydraulicStructures.Business
{
    [TypeConverter(typeof(ListExpandableConverter))]
    public class ChannelHelper
    {
        #region Public Properties

        [Browsable(false)]
        public string Name { get; set; }

        [DisplayName(@"Channels")]
        [Description(@"The channels")]
        [TypeConverter(typeof(ListConverter<Channel>))]
        public BindingList<Channel> Channels { get; set; }

        #endregion
    }
}
