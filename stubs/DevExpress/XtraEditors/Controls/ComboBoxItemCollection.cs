// Stands in for DevExpress: the choices of a combo editor.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Controls
{
    public class ComboBoxItemCollection : Collection<object>
    {
        private int m_updateCount;

        /// <summary>Raised after the choices change (once per update block).</summary>
        public event EventHandler Changed;

        public void AddRange(IEnumerable<object> items)
        {
            BeginUpdate();
            foreach (var item in items) Add(item);
            EndUpdate();
        }

        public void BeginUpdate()
        {
            m_updateCount++;
        }

        public void EndUpdate()
        {
            if (m_updateCount > 0 && --m_updateCount == 0) Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void InsertItem(int index, object item)
        {
            base.InsertItem(index, item);
            if (m_updateCount == 0) Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            if (m_updateCount == 0) Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            if (m_updateCount == 0) Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
