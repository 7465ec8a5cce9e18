using System;
using System.Collections.ObjectModel;
using Cyvovo.Core.Collections;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// The items of a toolstrip or of a toolstrip item. Each item gets the collection's owner as
    /// its parent while it is in the collection. <see cref="Changed"/> is raised after each change;
    /// for Clear it is raised while the items are still held, so listeners can let go of them.
    /// </summary>
    public class UiToolstripItemCollection : Collection<UiToolstripItem>
    {
        private readonly UiItem m_Owner;

        public UiToolstripItemCollection(UiItem owner)
        {
            m_Owner = owner;
        }

        public event EventHandler<UiToolstripItemCollectionChangedArgs> Changed;

        /// <summary>
        /// The first item with the given id, or null.
        /// </summary>
        public UiToolstripItem Find(string id)
        {
            foreach (UiToolstripItem item in this)
            {
                if (item.ID == id)
                {
                    return item;
                }
            }
            return null;
        }

        protected override void InsertItem(int index, UiToolstripItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            base.InsertItem(index, item);
            item.Parent = m_Owner;
            OnChanged(new UiToolstripItemCollectionChangedArgs(CollectionChangeType.Add, item, index));
        }

        protected override void RemoveItem(int index)
        {
            UiToolstripItem item = this[index];
            base.RemoveItem(index);
            if (item.Parent == m_Owner)
            {
                item.Parent = null;
            }
            OnChanged(new UiToolstripItemCollectionChangedArgs(CollectionChangeType.Remove, item, index));
        }

        protected override void SetItem(int index, UiToolstripItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            UiToolstripItem old = this[index];
            base.SetItem(index, item);
            if (old.Parent == m_Owner)
            {
                old.Parent = null;
            }
            item.Parent = m_Owner;
            OnChanged(new UiToolstripItemCollectionChangedArgs(CollectionChangeType.Remove, old, index));
            OnChanged(new UiToolstripItemCollectionChangedArgs(CollectionChangeType.Add, item, index));
        }

        protected override void ClearItems()
        {
            OnChanged(new UiToolstripItemCollectionChangedArgs(CollectionChangeType.Clear, null, -1));
            foreach (UiToolstripItem item in this)
            {
                if (item.Parent == m_Owner)
                {
                    item.Parent = null;
                }
            }
            base.ClearItems();
        }

        protected virtual void OnChanged(UiToolstripItemCollectionChangedArgs e)
        {
            Changed?.Invoke(this, e);
        }
    }
}
