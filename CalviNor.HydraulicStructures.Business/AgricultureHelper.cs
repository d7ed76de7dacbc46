/*
 * Groups a subsystem's irrigation methods and crop groups under one object for a property grid.
 * The grid shows each list through ListConverter and expands the object through
 * ListExpandableConverter.
 */
using System.ComponentModel;
using CalviNor.Generic;
using CalviNor.HydraulicStructures.Domain;

namespace CalviNor.HydraulicStructures.Business
{
    [TypeConverter(typeof(ListExpandableConverter))]
    public class AgricultureHelper
    {
        #region Public Properties

        /// <summary>
        /// Browsable(false) keeps this out of the grid, so only the two lists are shown there.
        /// </summary>
        [Browsable(false)]
        public string Name { get; set; }

        [DisplayName("Irrigation Methods")]
        [Description("Avaliable Irrigation Methods")]
        [TypeConverter(typeof(ListConverter<IrrigationMethod>))]
        public BindingList<IrrigationMethod> IrrigationMethods { get; set; }

        [DisplayName("Crop Groups")]
        [TypeConverter(typeof(ListConverter<CropGroup>))]
        [Description("Exiting Crop Groups")]
        public BindingList<CropGroup> CropGroups { get; set; }

        #endregion
    }
}
