// Stands in for DevExpress: a control that lays out the items of its root group: each group's title, then its items' controls,
// one under the other.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraLayout
{
    public class LayoutControl : Control, ISupportInitialize
    {
        private readonly FlowLayoutPanel m_panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
        private LayoutControlGroup m_root;
        private int m_initCount;

        public LayoutControl()
        {
            OptionsView = new LayoutControlOptionsView();
            Controls.Add(m_panel);
            Root = new LayoutControlGroup();
        }

        public LayoutControl(bool createDefaultRoot, bool createFixedRoot) : this()
        {
        }

        public LayoutControlOptionsView OptionsView { get; private set; }

        public LayoutControlGroup Root
        {
            get { return m_root; }
            set
            {
                if (m_root != null) m_root.RootOf = null;
                m_root = value;
                if (value != null) value.RootOf = this;
                LayoutChanged();
            }
        }

        public void BeginInit()
        {
            m_initCount++;
        }

        public void EndInit()
        {
            if (m_initCount > 0 && --m_initCount == 0) LayoutChanged();
        }

        internal void LayoutChanged()
        {
            if (m_initCount > 0 || m_root == null) return;
            m_panel.SuspendLayout();
            foreach (Control c in m_panel.Controls.Cast<Control>().ToList())
            {
                if (c.Tag is LayoutControl) c.Dispose();
                else m_panel.Controls.Remove(c);
            }
            Place(m_root, m_root.TextVisible);
            m_panel.ResumeLayout(true);
        }

        /// <summary>
        /// Stacks every visible title, label and control one under the other and ignores MinSize,
        /// MaxSize, ControlAlignment, LayoutMode and group borders; DevExpress instead places items
        /// side by side by their layout positions and sizes and draws the group frames.
        /// </summary>
        private void Place(LayoutControlGroup group, bool showTitle)
        {
            if (!group.Visible) return;
            if (showTitle && !string.IsNullOrEmpty(group.Text))
            {
                var title = new Label { Text = group.Text, AutoSize = true, Tag = this, Font = new Font(Font, group.GroupStyle == GroupStyle.Title ? FontStyle.Bold : FontStyle.Regular) };
                m_panel.Controls.Add(title);
            }
            foreach (var item in group.Items.Where(i => i.Visible))
            {
                if (item is LayoutControlGroup child) Place(child, child.TextVisible);
                else if (item is LayoutControlItem controlItem && controlItem.Control != null)
                {
                    if (controlItem.TextVisible && !string.IsNullOrEmpty(controlItem.Text))
                        m_panel.Controls.Add(new Label { Text = controlItem.Text, AutoSize = true, Tag = this });
                    if (controlItem.FillControlToClientArea) controlItem.Control.Width = Math.Max(controlItem.Control.Width, m_panel.ClientSize.Width - 8);
                    m_panel.Controls.Add(controlItem.Control);
                }
            }
        }
    }
}
