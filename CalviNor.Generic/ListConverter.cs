/*
 * Lets a property grid expand a sequence of T into read-only children, one per item, and shows the
 * collapsed value as its item count. GetPropertiesSupported turns the expander on, GetProperties
 * wraps each item in an ItemDescriptor made on the fly, and ConvertTo gives the summary text;
 * nothing is written back, since every descriptor ignores sets and resets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace CalviNor.Generic
{
    /// <summary>
    /// Shows a list property in a property grid as an expandable node with one child per item, labelled by the
    /// item's <see cref="IDisplay.Text"/> (or its ToString); the node itself shows the number of items.
    /// </summary>
    public class ListConverter<T> : TypeConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Null, or any value that isn't an IEnumerable of T, expands to no children.
            var items = (value as IEnumerable<T>) ?? Enumerable.Empty<T>();
            // Names run Item0, Item1 and so on by position, so equal items still get distinct
            // descriptors.
            return new PropertyDescriptorCollection(items.Select((item, i) => (PropertyDescriptor)new ItemDescriptor(item, i)).ToArray());
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Count enumerates the sequence, e.g. three items give "3 items".
            if (destinationType == typeof(string) && value is IEnumerable<T>)
                return ((IEnumerable<T>)value).Count() + " items";
            return base.ConvertTo(context, culture, value, destinationType);
        }

        private class ItemDescriptor : PropertyDescriptor
        {
            private readonly T item;

            public ItemDescriptor(T item, int index)
                : base("Item" + index, new Attribute[] { new TypeConverterAttribute(typeof(ListExpandableConverter)) })
            {
                this.item = item;
            }

            public override string DisplayName
            {
                get { return item is IDisplay ? ((IDisplay)item).Text : Convert.ToString(item); }
            }

            public override Type ComponentType { get { return typeof(IEnumerable<T>); } }
            public override bool IsReadOnly { get { return true; } }
            public override Type PropertyType { get { return typeof(T); } }
            public override bool CanResetValue(object component) { return false; }
            /// <summary>
            /// The component is ignored; the value is the item captured when the grid fetched the
            /// properties.
            /// </summary>
            public override object GetValue(object component) { return item; }
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) { }
            public override bool ShouldSerializeValue(object component) { return false; }
        }
    }
}
