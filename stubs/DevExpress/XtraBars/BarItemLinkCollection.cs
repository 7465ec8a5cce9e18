// Stands in for DevExpress: the links of a bar, menu or ribbon group, in order.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraBars
{
    public class BarItemLinkCollection : Collection<BarItemLink>
    {
        private readonly Action m_changed;

        public BarItemLinkCollection(Action changed)
        {
            m_changed = changed;
        }

        public BarItemLink Add(BarItem item)
        {
            return Add(item, false);
        }

        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            // Only button items get their own link class here, and every other item gets a plain
            // BarItemLink. DevExpress gives each kind of item, such as check, edit or sub items,
            // its own link class.
            var link = item is BarButtonItem button ? new BarButtonItemLink(button) : new BarItemLink(item);
            link.BeginGroup = beginGroup;
            Add(link);
            return link;
        }

        public void AddRange(IEnumerable<BarItem> items)
        {
            foreach (var item in items) Add(item);
        }

        public BarItemLink Insert(int index, BarItem item)
        {
            var link = item is BarButtonItem button ? new BarButtonItemLink(button) : new BarItemLink(item);
            Insert(index, link);
            return link;
        }

        /// <summary>Removes every link to the item.</summary>
        public void Remove(BarItem item)
        {
            foreach (var link in this.Where(l => l.Item == item).ToList()) Remove(link);
        }

        public bool Contains(BarItem item)
        {
            return this.Any(l => l.Item == item);
        }

        protected override void InsertItem(int index, BarItemLink item)
        {
            base.InsertItem(index, item);
            if (m_changed != null)
            {
                item.Item.Links.Add(item);
                item.Changed = m_changed;
            }
            m_changed?.Invoke();
        }

        protected override void RemoveItem(int index)
        {
            var link = this[index];
            base.RemoveItem(index);
            if (m_changed != null) link.Item.Links.Remove(link);
            m_changed?.Invoke();
        }

        protected override void ClearItems()
        {
            if (m_changed != null)
                foreach (var link in this) link.Item.Links.Remove(link);
            base.ClearItems();
            m_changed?.Invoke();
        }
    }
}
