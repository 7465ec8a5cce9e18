using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Cyvovo.Core.UI.Collections
{
    /// <summary>
    /// A <see cref="BindingList{T}"/> which can be sorted and filtered.
    /// </summary>
    /// <typeparam name="T">Generic type parameter.</typeparam>
    public class SortableBindingList<T> : BindingList<T>, ITypedList
    {
        #region Internal classes

        /// <summary>
        /// Compares items by one property through Comparer&lt;PropertyType&gt;.Default, so the
        /// property type must be comparable by default.
        /// </summary>
        private class PropertyComparer : System.Collections.Generic.IComparer<T>
        {
            private readonly System.Collections.IComparer m_Comparer;
            private int m_Direction = 1;

            public PropertyComparer(PropertyDescriptor pd, ListSortDirection dir)
            {
                PropertyDescriptor = pd;
                // The direction is stored as +1 or -1 and multiplied into the result, so
                // descending simply reverses the order.
                m_Direction = dir == ListSortDirection.Ascending ? 1 : -1;

                var comparerType =
                    typeof (System.Collections.Generic.Comparer<>).MakeGenericType(new Type[]{pd.PropertyType});

                m_Comparer = (System.Collections.IComparer)comparerType.InvokeMember(
                    "Default",
                    System.Reflection.BindingFlags.Static |
                    System.Reflection.BindingFlags.Public |
                    System.Reflection.BindingFlags.GetProperty,
                    null, null, null);
            }

            public int Compare(T a, T b)
            {
                if (a == null || b == null)
                    return (a == null ? -1 : 0) + (b == null ? 1 : 0);

                return m_Direction * m_Comparer.Compare(PropertyDescriptor.GetValue(a), PropertyDescriptor.GetValue(b));
            }

            public PropertyDescriptor PropertyDescriptor { get; set; }

            public ListSortDirection SortDirection
            {
                get
                {
                    return m_Direction == 1 ? ListSortDirection.Ascending : ListSortDirection.Descending;
                }
                set
                {
                    m_Direction = value == ListSortDirection.Ascending ? 1 : -1;
                }
            }
        }

        /// <summary>
        /// Breaks ties by the position each item had before sorting, so equal keys keep their
        /// relative order even though List.Sort is not stable.
        /// </summary>
        private class StableSortComparer : IComparer<T>
        {
            public StableSortComparer(IComparer<T> innerComparer, Dictionary<T, int> originalOrder)
            {
                InnerComparer = innerComparer;
                OriginalOrder = originalOrder;
            }

            public Dictionary<T, int> OriginalOrder { get; }

            public IComparer<T> InnerComparer { get; }

            public int Compare(T x, T y)
            {
                var innerResult = InnerComparer.Compare(x, y);
                if (innerResult != 0)
                    return innerResult;

                if (x == null || y == null)
                    return (x == null ? -1 : 0) + (y == null ? 1 : 0);

                // Our comparer comparse only non-null objects added to the list, so we are safe if we just carry on like this.
                return OriginalOrder[x] - OriginalOrder[y];
            }
        }

        #endregion

        /// <summary>
        /// Comparers are cached per property type, not per property; the cached one is re-pointed
        /// at the requested property before each sort.
        /// </summary>
        private readonly Dictionary<Type, PropertyComparer> m_Comparers;
        private ListSortDirection m_ListSortDirection;
        private PropertyDescriptor m_PropertyDescriptor;
        private bool m_IsSorted;

        /// <summary>
        /// Holds every item while a filter is active; it is empty whenever no filter is applied.
        /// </summary>
        private readonly List<T> m_UnfilteredList = new List<T>();
        private string m_Filter;

        /// <summary>
        /// Default constructor. This should be used in the GUI.
        /// </summary>
        public SortableBindingList() : base(new System.Collections.Generic.List<T>())
        {
            m_Comparers = new Dictionary<Type, PropertyComparer>();
        }

        /// <summary>
        /// Constructor in which you can specify which items should be placed in the list.
        /// </summary>
        /// <param name="entries">The items in this list.</param>
        public SortableBindingList(System.Collections.Generic.IEnumerable<T> entries) : base(new System.Collections.Generic.List<T>(entries))
        {
            m_Comparers = new Dictionary<Type, PropertyComparer>();
        }

        /// <summary>
        /// Replaces all the items in the list with the specified items.
        /// </summary>
        /// <param name="items">The items to replace the old ones with.</param>
        public void SetItems(IEnumerable<T> items)
        {
            // This cast holds because both constructors pass a List<T> to the base class.
            var items1 = (System.Collections.Generic.List<T>)Items;
            items1.Clear();
            items1.AddRange(items);

            // Replacing the items keeps the current sort. Filter is not reapplied here. A bound
            // list is told of the new items by the sort's reset, or by a reset of its own.
            if (m_IsSorted)
                ApplySortCore(m_PropertyDescriptor, m_ListSortDirection);
            else
                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// Gets the/sets a filter.
        /// </summary>
        public string Filter
        {
            get
            {
                return m_Filter;
            }
            set
            {
                if (m_Filter == value)
                    return;

                m_Filter = value;

                // Moving from null to an empty filter with nothing stashed needs no rebuild.
                if (m_Filter == string.Empty && m_UnfilteredList.Count == 0)
                    return; 

                var items = (System.Collections.Generic.List<T>)Items;

                if (string.IsNullOrWhiteSpace(m_Filter))
                {
                    // A blank filter restores the complete stashed list and empties the stash,
                    // giving back the unfiltered state.
                    items.Clear();
                    items.AddRange(m_UnfilteredList);
                    m_UnfilteredList.Clear();
                }
                else
                {
                    // The full list is stashed only when a filter is first applied, so changing
                    // from one filter to another filters the full set again and not the previous
                    // result.
                    if (m_UnfilteredList.Count == 0)
                        m_UnfilteredList.AddRange(items);

                    var searchWords = m_Filter.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
                    items.Clear();
                    foreach (var item in m_UnfilteredList)
                    {
                        // Items that do not implement ITextFilterable always pass the filter.
                        if (!(item is ITextFilterable d) || d.ContainsWords(searchWords))
                            items.Add(item);
                    }
                }

                // Reset tells bound controls to reload everything, since the content was replaced
                // wholesale.
                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance supports sorting.
        /// </summary>
        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is sorted.
        /// </summary>
        protected override bool IsSortedCore
        {
            get { return m_IsSorted; }
        }

        /// <summary>
        /// Gets the sort property.
        /// </summary>
        protected override PropertyDescriptor SortPropertyCore
        {
            get { return m_PropertyDescriptor; }
        }

        /// <summary>
        /// Gets the sort direction.
        /// </summary>
        protected override ListSortDirection SortDirectionCore
        {
            get { return m_ListSortDirection; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance supports searching.
        /// </summary>
        protected override bool SupportsSearchingCore
        {
            get { return true; }
        }

        /// <summary>
        /// Applies the sort.
        /// </summary>
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            if (!m_Comparers.TryGetValue(prop.PropertyType, out var comparer))
            {
                comparer = new PropertyComparer(prop, direction);
                m_Comparers.Add(prop.PropertyType, comparer);
            }

            comparer.PropertyDescriptor = prop;
            comparer.SortDirection = direction;

            // Also perform a stable sort
            StableSortEntries((System.Collections.Generic.List<T>)Items, comparer);
            // The stashed full list is sorted as well, so clearing the filter later keeps the sort
            // order.
            if (m_UnfilteredList.Count != 0)
                StableSortEntries(m_UnfilteredList, comparer);

            m_PropertyDescriptor = prop;
            m_ListSortDirection = direction;
            m_IsSorted = true;

            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// Removes the sort.
        /// </summary>
        protected override void RemoveSortCore()
        {
            m_IsSorted = false;
            // Goes back to the base class's sort property and direction; items already sorted are
            // not put back in their earlier order.
            m_PropertyDescriptor = base.SortPropertyCore;
            m_ListSortDirection = base.SortDirectionCore;

            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// Finds the index.
        /// </summary>
        protected override int FindCore(PropertyDescriptor prop, object key)
        {
            // Searches only the visible, filtered items; a null key never matches because null
            // values are skipped.
            for (var i = 0; i < this.Count; i++)
            {
                var entryVal = prop.GetValue(Items[i]);
                if (entryVal != null && entryVal.Equals(key))
                    return i;
            }

            return -1;
        }

        private void StableSortEntries(System.Collections.Generic.List<T> list, PropertyComparer comparer)
        {
            var originalOrder = new Dictionary<T,int>();
            for (var i = 0; i < list.Count; ++i)
                originalOrder.Add(list[i], i);

            StableSortComparer stablecomparer = new StableSortComparer(comparer, originalOrder);
            list.Sort(stablecomparer);
        }

        /// <summary>
        /// The properties of <typeparamref name="T"/>: a grid binds every row by them, also when the
        /// items are of several classes.
        /// </summary>
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return TypeDescriptor.GetProperties(typeof(T));
        }

        /// <summary>
        /// The name of <typeparamref name="T"/>.
        /// </summary>
        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return typeof(T).Name;
        }
    }
}
