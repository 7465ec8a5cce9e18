// Stands in for Divelements SandBar (TD.SandBar): a button of a tool bar.
using System.Windows.Forms;

namespace TD.SandBar
{
    /// <summary>A tool bar button: its image (or text when it has none), which may show as checked.</summary>
    public class ButtonItem : ToolbarItemBase
    {
        private bool m_Checked;

        public bool Checked
        {
            get { return m_Checked; }
            set { m_Checked = value; Sync(); }
        }

        protected override ToolStripItem CreateStripItem()
        {
            return new ToolStripButton();
        }

        protected override void Sync()
        {
            base.Sync();
            if (StripItemCreated is ToolStripButton button)
            {
                button.Checked = m_Checked;
                button.DisplayStyle = Image != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;
                if (string.IsNullOrEmpty(ToolTipText))
                    button.ToolTipText = Text;
            }
        }
    }
}
