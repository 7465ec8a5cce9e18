using System.Collections.Generic;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// A set of selected items that can be changed; each object is in it at most once. Adding
    /// an object that is already in the set puts the new item in the place of the old one.
    /// </summary>
    public class SelectionSet : ReadOnlySelectionSet
    {
        /// <summary>Initializes a new, empty instance of the <see cref="SelectionSet"/> class.</summary>
        public SelectionSet()
        {
        }

        /// <summary>Adds a selected item.</summary>
        /// <param name="item">The item.</param>
        public void Add(SelectedItemBase item)
        {
            if (item == null)
                return;

            int index = IndexOf(item.ObjectItem);
            if (index >= 0)
                m_Items[index] = item;
            else
                m_Items.Add(item);
        }

        /// <summary>Adds the items; an object already in the set takes the new item's place.</summary>
        /// <param name="items">The items.</param>
        public void Merge(IEnumerable<SelectedItemBase> items)
        {
            foreach (SelectedItemBase item in items)
                Add(item);
        }

        /// <summary>Adds an object, selected as a whole.</summary>
        /// <param name="objectItem">The object.</param>
        public void Add(IObjectBase objectItem)
        {
            if (objectItem != null && !Contains(objectItem))
                m_Items.Add(new SelectedItemBase(objectItem));
        }

        /// <summary>Removes an object from the set.</summary>
        /// <param name="objectItem">The object.</param>
        /// <returns>True when it was in the set.</returns>
        public bool Remove(IObjectBase objectItem)
        {
            int index = IndexOf(objectItem);
            if (index < 0)
                return false;

            m_Items.RemoveAt(index);
            return true;
        }

        /// <summary>Empties the set.</summary>
        public void Clear()
        {
            m_Items.Clear();
        }
    }
}
