// Stands in for DevExpress: part of CustomizationListBoxBase.
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Customization
{
    public class CustomizationItems : IEnumerable
    {
        private readonly CustomizationListBoxBase m_list;

        internal CustomizationItems(CustomizationListBoxBase list)
        {
            m_list = list;
        }

        public int Count
        {
            get { return m_list.BaseItems.Count; }
        }

        public object this[int index]
        {
            get { return m_list.BaseItems[index]; }
        }

        public int Add(object item)
        {
            return m_list.BaseItems.Add(item);
        }

        public void AddRange(object[] items)
        {
            m_list.BaseItems.AddRange(items);
        }

        public void Remove(object item)
        {
            m_list.BaseItems.Remove(item);
        }

        public void Clear()
        {
            m_list.BaseItems.Clear();
        }

        public bool Contains(object item)
        {
            return m_list.BaseItems.Contains(item);
        }

        public void BeginUpdate()
        {
            m_list.BeginUpdate();
        }

        public void EndUpdate()
        {
            m_list.EndUpdate();
        }

        public IEnumerator GetEnumerator()
        {
            return m_list.BaseItems.GetEnumerator();
        }
    }
}
