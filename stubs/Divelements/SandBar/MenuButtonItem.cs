// Stands in for Divelements SandBar (TD.SandBar): a command of a menu.
using System.Windows.Forms;

namespace TD.SandBar
{
    /// <summary>A menu command: text, image, check mark and shortcut key.</summary>
    public class MenuButtonItem : MenuItemBase
    {
        private bool m_Checked;
        private Shortcut m_Shortcut;

        public MenuButtonItem()
        {
        }

        public MenuButtonItem(string text)
        {
            Text = text;
        }

        public bool Checked
        {
            get { return m_Checked; }
            set { m_Checked = value; Sync(); }
        }

        public Shortcut Shortcut
        {
            get { return m_Shortcut; }
            set { m_Shortcut = value; Sync(); }
        }

        protected override void Sync()
        {
            base.Sync();
            if (StripItemCreated is ToolStripMenuItem item)
            {
                item.Checked = m_Checked;
                var keys = (Keys)m_Shortcut;
                item.ShortcutKeys = ToolStripManager.IsValidShortcut(keys) ? keys : Keys.None;
            }
        }
    }
}
