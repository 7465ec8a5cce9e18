// Stands in for DevExpress: the pages of a tab control.
using System.Collections;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabPageCollection : IEnumerable
    {
        private readonly XtraTabControl m_control;

        internal XtraTabPageCollection(XtraTabControl control)
        {
            m_control = control;
        }

        public int Count
        {
            get { return ((TabControl)m_control).TabPages.Count; }
        }

        public XtraTabPage this[int index]
        {
            get { return (XtraTabPage)((TabControl)m_control).TabPages[index]; }
        }

        public XtraTabPage Add(string text)
        {
            var page = new XtraTabPage { Text = text };
            Add(page);
            return page;
        }

        public void Add(XtraTabPage page)
        {
            ((TabControl)m_control).TabPages.Add(page);
        }

        public void Remove(XtraTabPage page)
        {
            ((TabControl)m_control).TabPages.Remove(page);
        }

        public IEnumerator GetEnumerator()
        {
            return ((TabControl)m_control).TabPages.GetEnumerator();
        }
    }
}
