using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// A set of selected items that can be read but not changed, such as the current selection
    /// the selection manager hands out. Each object is in the set at most once.
    /// </summary>
    public class ReadOnlySelectionSet : IEnumerable<SelectedItemBase>
    {
        /// <summary>The selected items, in the order they were selected.</summary>
        protected readonly List<SelectedItemBase> m_Items = new List<SelectedItemBase>();

        /// <summary>Initializes a new, empty instance of the <see cref="ReadOnlySelectionSet"/> class.</summary>
        protected ReadOnlySelectionSet()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="ReadOnlySelectionSet"/> class.</summary>
        /// <param name="items">The selected items; the set keeps its own copy.</param>
        public ReadOnlySelectionSet(IEnumerable<SelectedItemBase> items)
        {
            m_Items.AddRange(items);
        }

        /// <summary>Gets the number of selected items.</summary>
        public int Count
        {
            get { return m_Items.Count; }
        }

        /// <summary>Gets the selected objects.</summary>
        public IEnumerable<IObjectBase> AllObjectItems
        {
            get { return m_Items.Select(item => item.ObjectItem); }
        }

        /// <summary>Gets the object selected first; null when the set is empty.</summary>
        public IObjectBase FirstObjectItem
        {
            get { return m_Items.Count == 0 ? null : m_Items[0].ObjectItem; }
        }

        /// <summary>Tells whether an object is selected.</summary>
        /// <param name="objectItem">The object.</param>
        public bool Contains(IObjectBase objectItem)
        {
            return IndexOf(objectItem) >= 0;
        }

        /// <summary>Gets the position of the item that selects an object; -1 when it is not selected.</summary>
        /// <param name="objectItem">The object.</param>
        protected int IndexOf(IObjectBase objectItem)
        {
            if (objectItem == null)
                return -1;

            return m_Items.FindIndex(item => item.ObjectItem != null && item.ObjectItem.Equals(objectItem));
        }

        public IEnumerator<SelectedItemBase> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
