using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace CalviNor.Utils
{
    /// <summary>
    /// A BindingList that a grid can sort by clicking a column header: the items are ordered by the value of
    /// the column's property (IComparable values, nulls first). The grid reads the properties of T, so rows of
    /// several subclasses of T show in the same columns; only its browsable ones, as for a binding source typed T, whose
    /// property indexes a grid keeps when the list is replaced by this one (with hidden properties among them, the
    /// columns read their neighbours).
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>, ITypedList
    {
        private bool isSorted;
        private PropertyDescriptor sortProperty;
        private ListSortDirection sortDirection;

        public SortableBindingList() { }

        public SortableBindingList(IEnumerable<T> items) : base(items.ToList()) { }

        protected override bool SupportsSortingCore { get { return true; } }
        protected override bool IsSortedCore { get { return isSorted; } }
        protected override PropertyDescriptor SortPropertyCore { get { return sortProperty; } }
        protected override ListSortDirection SortDirectionCore { get { return sortDirection; } }

        protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
        {
            var sorted = direction == ListSortDirection.Ascending
                ? Items.OrderBy(item => property.GetValue(item), Comparer.Default).ToList()
                : Items.OrderByDescending(item => property.GetValue(item), Comparer.Default).ToList();
            for (int i = 0; i < sorted.Count; i++) Items[i] = sorted[i];

            sortProperty = property;
            sortDirection = direction;
            isSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            isSorted = false;
            sortProperty = null;
        }

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return TypeDescriptor.GetProperties(typeof(T), new Attribute[] { BrowsableAttribute.Yes });
        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return typeof(T).Name;
        }

        private class Comparer : IComparer<object>
        {
            public static readonly Comparer Default = new Comparer();

            public int Compare(object x, object y)
            {
                return System.Collections.Comparer.Default.Compare(x, y);
            }
        }
    }
}
