using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// A generic collection that is bindable to controls and supports
    /// sorting and searching.
    /// </summary>
    /// <typeparam name="T">The type of elements in the list.</typeparam>
    public class SortableBindingList<T> : BindingList<T>
    {
        readonly Dictionary<Type, PropertyComparer<T>> m_Comparers;
        bool m_IsSorted;
        ListSortDirection m_ListSortDirection;
        PropertyDescriptor m_PropertyDescriptor;

        /// <summary>
        /// Creates a new instance of the SortableBindingList class.
        /// </summary>
        public SortableBindingList()
            : base(new List<T>())
        {
            m_Comparers = new Dictionary<Type, PropertyComparer<T>>();
        }

        /// <summary>
        /// Creates a new instance of the SortableBindingList class.
        /// </summary>
        /// <param name="enumeration">A sequence of items to add to the list.</param>
        public SortableBindingList(IEnumerable<T> enumeration)
            : base(new List<T>(enumeration))
        {
            m_Comparers = new Dictionary<Type, PropertyComparer<T>>();
        }

        /// <summary>
        /// Sets the total sequence of items to display.
        /// </summary>
        /// <param name="items">The items in the sequence.</param>
        public void SetAllItems(IEnumerable<T> items)
        {
            if (m_IsSorted)
            {
                // Sorts ascending by the current sort property and reverses afterwards for
                // descending order, so new items keep the user's chosen sort.
                var orderedItems = items.OrderBy(obj => m_PropertyDescriptor.GetValue(obj));
                SetAllItemsInternal(
                    new List<T>(orderedItems), 
                    m_ListSortDirection == ListSortDirection.Descending);
            }
            else
            {
                SetAllItemsInternal(items, reverse: false);
            }
        }

        void SetAllItemsInternal(IEnumerable<T> items, bool reverse)
        {
            // The cast relies on both constructors wrapping a List<T>.
            var itemsList = (List<T>)Items;
            itemsList.Clear();
            itemsList.AddRange(items);
            if (reverse)
            {
                itemsList.Reverse();
            }

            // A single Reset event makes bound controls rebind once, where per-item events would
            // fire once for each item.
            var eventArgs = new ListChangedEventArgs(ListChangedType.Reset, -1);
            OnListChanged(eventArgs);
        }

        /// <summary>
        /// Gets a value indicating whether the list supports sorting.
        /// </summary>
        protected override bool SupportsSortingCore
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the list is sorted.
        /// </summary>
        protected override bool IsSortedCore
        {
            get
            {
                return m_IsSorted;
            }
        }

        /// <summary>
        /// Gets the descriptor used for sorting the list, or null
        /// if the list is not sorted.
        /// </summary>
        protected override PropertyDescriptor SortPropertyCore
        {
            get
            {
                return m_PropertyDescriptor;
            }
        }

        /// <summary>
        /// Gets the direction in which the list is sorted.
        /// </summary>
        protected override ListSortDirection SortDirectionCore
        {
            get
            {
                return m_ListSortDirection;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the list supports searching.
        /// </summary>
        protected override bool SupportsSearchingCore
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Sorts the collection by the specified property in the specified
        /// direction.
        /// </summary>
        /// <param name="prop">The property by which to sort.</param>
        /// <param name="dir">The direction in which to sort.</param>
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection dir)
        {
            m_PropertyDescriptor = prop;
            m_ListSortDirection = dir;
            m_IsSorted = true;
            // OrderBy is stable, so items with equal keys stay in their current relative order
            // before any reversal. A descending sort reverses the whole list, so equal keys then
            // come out in reverse order.
            var orderedItems = Items.OrderBy(obj => prop.GetValue(obj));
            SetAllItemsInternal(
                new List<T>(orderedItems), 
                m_ListSortDirection == ListSortDirection.Descending);
        }

        /// <summary>
        /// Removes sorting from the collection.
        /// </summary>
        protected override void RemoveSortCore()
        {
            m_IsSorted = false;
            // The base properties supply the unsorted defaults, so SortPropertyCore goes back to
            // its unsorted value.
            m_PropertyDescriptor = base.SortPropertyCore;
            m_ListSortDirection = base.SortDirectionCore;

            // The items keep their sorted order; only the sort state is cleared before the Reset.
            var eventArgs = new ListChangedEventArgs(ListChangedType.Reset, -1);
            OnListChanged(eventArgs);
        }

        /// <summary>
        /// Returns the position in the list of the first item whose specified
        /// property value matches the specified key.
        /// </summary>
        /// <param name="prop">
        /// The property to search for, or null if no property of interest
        /// has been specified.
        /// </param>
        /// <param name="key">The value of the specified property to search for.</param>
        /// <returns>
        /// The position in the list of the first item whose specified property
        /// value matches the specified key.
        /// </returns>
        protected override int FindCore(PropertyDescriptor prop, object key)
        {
            // This is a linear scan using object.Equals, so boxed values match by value. Prop must
            // not be null, because it is called directly.
            for (int i = 0, count = Count; i < count; ++i)
            {
                T item = this[i];
                if (Equals(prop.GetValue(item), key))
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
