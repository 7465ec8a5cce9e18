// Stands in for DevExpress: a bar item that is checked or not; clicking it flips it and raises CheckedChanged.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarCheckItem : BarButtonItem
    {
        private bool m_checked;

        public BarCheckItem()
        {
        }

        public BarCheckItem(BarManager manager, bool check)
        {
            Manager = manager;
            m_checked = check;
        }

        public bool Checked
        {
            get { return m_checked; }
            set
            {
                if (m_checked == value) return;
                m_checked = value;
                UpdateShown();
                CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, Links.Count > 0 ? Links[0] : null));
            }
        }

        /// <summary>
        /// This stub keeps CheckBoxVisibility but never draws by it. DevExpress uses it to place a
        /// check box before or after the caption.
        /// </summary>
        public CheckBoxVisibility CheckBoxVisibility { get; set; }

        public event ItemClickEventHandler CheckedChanged;

        protected override void OnClick(BarItemLink link)
        {
            Checked = !Checked;
            base.OnClick(link);
        }

        protected override void UpdateShown(ToolStripItem item)
        {
            base.UpdateShown(item);
            if (item is ToolStripButton button) button.Checked = Checked;
        }
    }
}
