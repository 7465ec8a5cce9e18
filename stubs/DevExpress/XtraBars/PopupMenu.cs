// Stands in for DevExpress: a menu of bar item links, shown as a Windows Forms context menu.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public class PopupMenu : Component, ISupportInitialize
    {
        private ContextMenuStrip m_shown;

        public PopupMenu()
        {
            ItemLinks = new BarItemLinkCollection(() => { });
            LinksPersistInfo = new LinksInfo(ItemLinks);
        }

        public PopupMenu(IContainer container) : this()
        {
            container?.Add(this);
        }

        public PopupMenu(BarManager manager) : this()
        {
            Manager = manager;
        }

        /// <summary>A designer's initialisation bracket: the menu builds its links when shown, so there is nothing to defer.</summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public string Name { get; set; }

        public object Tag { get; set; }

        public BarManager Manager { get; set; }

        public BarItemLinkCollection ItemLinks { get; private set; }

        public LinksInfo LinksPersistInfo { get; private set; }

        public DefaultBoolean DrawMenuRightIndent { get; set; }

        /// <summary>
        /// Stored only: the shown menu never stretches editors to its width, unlike DevExpress,
        /// which does so when this is true.
        /// </summary>
        public bool AutoFillEditorWidth { get; set; }

        public event CancelEventHandler BeforePopup;

        public event EventHandler CloseUp;

        public BarItemLink AddItem(BarItem item)
        {
            return ItemLinks.Add(item);
        }

        public void AddItems(BarItem[] items)
        {
            ItemLinks.AddRange(items);
        }

        public void ClearLinks()
        {
            ItemLinks.Clear();
        }

        /// <summary>Raises BeforePopup; false when a handler cancels the menu.</summary>
        internal bool RaiseBeforePopup()
        {
            var e = new CancelEventArgs();
            BeforePopup?.Invoke(this, e);
            return !e.Cancel;
        }

        /// <summary>Shows the menu at a screen point.</summary>
        public void ShowPopup(Point screenPoint)
        {
            if (!RaiseBeforePopup()) return;
            HidePopup();
            m_shown = new ContextMenuStrip();
            foreach (var link in ItemLinks)
            {
                if (!link.Visible) continue;
                if (link.BeginGroup && m_shown.Items.Count > 0) m_shown.Items.Add(new ToolStripSeparator());
                m_shown.Items.Add(link.Item.Show(link));
            }
            m_shown.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            m_shown.Show(screenPoint);
        }

        public void HidePopup()
        {
            if (m_shown == null) return;
            m_shown.Close();
            m_shown.Dispose();
            m_shown = null;
        }

        public bool Visible
        {
            get { return m_shown != null && m_shown.Visible; }
        }
    }
}
