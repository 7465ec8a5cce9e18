// Stands in for Divelements SandDock (TD.SandDock): the middle area where documents show as tabs.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TD.SandDock
{
    /// <summary>
    /// The area that fills the rest of the form: documents in tab groups. A group splits into two,
    /// side by side or one above the other; an emptied group is joined back.
    /// </summary>
    internal class DocumentContainer : Panel
    {
        private readonly SandDockManager m_Manager;
        private readonly List<ControlLayoutSystem> m_Groups = new List<ControlLayoutSystem>();
        private readonly Button m_ListButton = new Button { Text = "\u25BC", Width = 18, Height = 18, FlatStyle = FlatStyle.Flat, Anchor = AnchorStyles.Top | AnchorStyles.Right };

        public DocumentContainer(SandDockManager manager)
        {
            m_Manager = manager;
            Dock = DockStyle.Fill;
            var first = NewGroup();
            Controls.Add(first.Tabs);
            m_ListButton.Location = new Point(Width - m_ListButton.Width - 2, 1);
            m_ListButton.Click += (s, e) =>
            {
                var group = ActiveGroup;
                m_Manager.RaiseShowActiveFilesList(group.Controls.ToArray(), this, new Point(m_ListButton.Left, m_ListButton.Bottom));
            };
            Controls.Add(m_ListButton);
            m_ListButton.BringToFront();
        }

        /// <summary>The group of the last activated document, else the first group.</summary>
        public ControlLayoutSystem ActiveGroup
        {
            get
            {
                var active = m_Manager.ActiveDocument;
                return active?.LayoutSystem != null && m_Groups.Contains(active.LayoutSystem) ? active.LayoutSystem : m_Groups[0];
            }
        }

        private ControlLayoutSystem NewGroup()
        {
            var group = new ControlLayoutSystem(m_Manager, true);
            group.Tabs.Multiline = m_Manager.DocumentOverflow == DocumentOverflowMode.None;
            group.Emptied += (s, e) => Join(group);
            m_Groups.Add(group);
            return group;
        }

        /// <summary>Moves a document into a new group at a side of its group.</summary>
        public void Split(DockControl document, DockSide side)
        {
            var old = document.LayoutSystem;
            if (old == null || !m_Groups.Contains(old) || old.Controls.Count < 2)
                return;
            var parent = old.Tabs.Parent;
            var split = new SplitContainer
            {
                Dock = DockStyle.Fill,
                Orientation = side == DockSide.Top || side == DockSide.Bottom ? Orientation.Horizontal : Orientation.Vertical
            };
            var group = NewGroup();
            var index = parent.Controls.GetChildIndex(old.Tabs);
            parent.Controls.Remove(old.Tabs);
            var first = side == DockSide.Left || side == DockSide.Top;
            split.Panel1.Controls.Add(first ? group.Tabs : old.Tabs);
            split.Panel2.Controls.Add(first ? old.Tabs : group.Tabs);
            parent.Controls.Add(split);
            parent.Controls.SetChildIndex(split, index);
            old.Remove(document);
            group.Add(document);
            split.SplitterDistance = (split.Orientation == Orientation.Vertical ? split.Width : split.Height) / 2;
            m_ListButton.BringToFront();
        }

        /// <summary>Removes an emptied group (not the last) and lets its neighbour take the space.</summary>
        private void Join(ControlLayoutSystem group)
        {
            if (m_Groups.Count < 2)
                return;
            var panel = group.Tabs.Parent as SplitterPanel;
            if (!(panel?.Parent is SplitContainer split))
                return;
            var other = split.Panel1 == panel ? split.Panel2 : split.Panel1;
            var keep = other.Controls.Cast<Control>().FirstOrDefault();
            var outer = split.Parent;
            var index = outer.Controls.GetChildIndex(split);
            other.Controls.Remove(keep);
            outer.Controls.Remove(split);
            outer.Controls.Add(keep);
            outer.Controls.SetChildIndex(keep, index);
            m_Groups.Remove(group);
            split.Dispose();
            m_ListButton.BringToFront();
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            m_ListButton.Location = new Point(Width - m_ListButton.Width - 2, 1);
        }
    }
}
