/*
 * Wraps the system's logical tests for a property grid, where ListConverter shows them as
 * "Operating Conditions". Name is hidden from the grid, and the object expands through
 * ListExpandableConverter.
 */
using System.ComponentModel;
using CalviNor.Generic;
using CalviNor.LogicalTests.Domain;

namespace CalviNor.HydraulicStructures.Business
{
    [TypeConverter(typeof(ListExpandableConverter))]
    public class OperatingConditionsHelper
    {
        #region Public Properties

        [Browsable(false)]
        public string Name { get; set; }

        [DisplayName("Operating Conditions")]
        [Description("The Operating Conditions of this System")]
        [TypeConverter(typeof(ListConverter<LogicalTest>))]
        public BindingList<LogicalTest> LogicalTests { get; set; }

        #endregion
    }
}
