using System;
using System.ComponentModel;
using System.Globalization;

namespace CalviNor.Generic
{
    /// <summary>
    /// Shows an object in a property grid as an expandable node labelled with its <see cref="IDisplay.Text"/>.
    /// </summary>
    public class ListExpandableConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is IDisplay) return ((IDisplay)value).Text;
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
