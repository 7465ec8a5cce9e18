// Stands in for Divelements SandBar (TD.SandBar): the items of a tool bar or menu.
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace TD.SandBar
{
    /// <summary>
    /// The items of a tool bar or menu. The tool strip items that show them are kept in the same
    /// order, with a separator before each item that begins a group.
    /// </summary>
    public class ToolbarItemCollection : Collection<ToolbarItemBase>
    {
        private readonly Func<ToolStripItemCollection> m_Target;

        internal ToolbarItemCollection(Func<ToolStripItemCollection> target)
        {
            m_Target = target;
        }

        protected override void InsertItem(int index, ToolbarItemBase item)
        {
            base.InsertItem(index, item);
            item.GroupChanged += OnGroupChanged;
            Rebuild();
        }

        protected override void SetItem(int index, ToolbarItemBase item)
        {
            this[index].GroupChanged -= OnGroupChanged;
            base.SetItem(index, item);
            item.GroupChanged += OnGroupChanged;
            Rebuild();
        }

        protected override void RemoveItem(int index)
        {
            this[index].GroupChanged -= OnGroupChanged;
            base.RemoveItem(index);
            Rebuild();
        }

        protected override void ClearItems()
        {
            foreach (var item in this)
                item.GroupChanged -= OnGroupChanged;
            base.ClearItems();
            Rebuild();
        }

        private void OnGroupChanged(object sender, EventArgs e)
        {
            Rebuild();
        }

        /// <summary>Lays the tool strip items out again from this list.</summary>
        private void Rebuild()
        {
            var target = m_Target();
            target.Clear();
            for (var i = 0; i < Count; i++)
            {
                if (this[i].BeginGroup && i > 0)
                    target.Add(new ToolStripSeparator());
                target.Add(this[i].StripItem);
            }
        }
    }
}
