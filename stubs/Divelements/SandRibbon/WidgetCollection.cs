// Stands in for Divelements SandRibbon: the child widgets of a parent widget.
using System.Collections.ObjectModel;

namespace Divelements.SandRibbon
{
    /// <summary>The children of a parent widget; each added widget learns its parent.</summary>
    public class WidgetCollection : Collection<WidgetBase>
    {
        private readonly ParentWidgetBase m_Owner;

        internal WidgetCollection(ParentWidgetBase owner)
        {
            m_Owner = owner;
        }

        public void AddRange(WidgetBase[] widgets)
        {
            foreach (var widget in widgets)
                Add(widget);
        }

        protected override void InsertItem(int index, WidgetBase item)
        {
            item.ParentItem = m_Owner;
            base.InsertItem(index, item);
            m_Owner.ChildrenChanged();
        }

        protected override void SetItem(int index, WidgetBase item)
        {
            this[index].ParentItem = null;
            item.ParentItem = m_Owner;
            base.SetItem(index, item);
            m_Owner.ChildrenChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].ParentItem = null;
            base.RemoveItem(index);
            m_Owner.ChildrenChanged();
        }

        protected override void ClearItems()
        {
            foreach (var item in this)
                item.ParentItem = null;
            base.ClearItems();
            m_Owner.ChildrenChanged();
        }
    }
}
