using System.ComponentModel;
using CalviNor.Generic;

namespace CalviNor.HydraulicStructures.Business
{
    /// <summary>
    /// Lets a property grid show one object as an expandable node labelled with the object's text.
    /// </summary>
    [TypeConverter(typeof(ListExpandableConverter))]
    public class ExpandableObjectWrapper<T> : IDisplay
    {
        public ExpandableObjectWrapper(T value)
        {
            Value = value;
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public T Value { get; set; }

        [Browsable(false)]
        public string Text
        {
            get { return Value == null ? string.Empty : Value.ToString(); }
        }
    }
}
