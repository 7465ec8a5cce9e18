// Stands in for Divelements SandDock (TD.SandDock): the area at a side of the form where windows dock.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TD.SandDock
{
    /// <summary>
    /// Docked at one side, it shows a tab group of windows beside a splitter that resizes it.
    /// Collapsed, it shrinks to a strip with one button a window, which brings it back.
    /// </summary>
    internal class DockContainer : Panel
    {
        private const int StripSize = 24;
        private readonly FlowLayoutPanel m_Strip = new FlowLayoutPanel { Dock = DockStyle.Fill, Visible = false };
        private readonly Splitter m_Splitter;
        private bool m_Collapsed;
        private int m_ExpandedSize = 220;

        public DockContainer(SandDockManager manager, DockSide side)
        {
            Side = side;
            Dock = ToDockStyle(side);
            LayoutSystem = new ControlLayoutSystem(manager, false);
            Controls.Add(LayoutSystem.Tabs);
            Controls.Add(m_Strip);
            m_Strip.FlowDirection = side == DockSide.Left || side == DockSide.Right ? FlowDirection.TopDown : FlowDirection.LeftToRight;
            if (side == DockSide.Left || side == DockSide.Right) Width = m_ExpandedSize; else Height = m_ExpandedSize;
            m_Splitter = new Splitter { Dock = Dock, Enabled = manager.AllowDockContainerResize, Width = 4, Height = 4 };
        }

        public DockSide Side { get; }

        public ControlLayoutSystem LayoutSystem { get; }

        public Splitter Splitter
        {
            get { return m_Splitter; }
        }

        /// <summary>True while only the strip of window buttons shows.</summary>
        public bool Collapsed
        {
            get { return m_Collapsed; }
            set
            {
                if (m_Collapsed == value)
                    return;
                var vertical = Side == DockSide.Left || Side == DockSide.Right;
                if (value)
                    m_ExpandedSize = vertical ? Width : Height;
                m_Collapsed = value;
                m_Strip.Controls.Clear();
                if (value)
                {
                    foreach (var control in LayoutSystem.Controls)
                    {
                        var window = control;
                        var button = new Button { Text = window.Text, AutoSize = true, FlatStyle = FlatStyle.Flat };
                        button.Click += (s, e) => { Collapsed = false; window.Activate(); };
                        m_Strip.Controls.Add(button);
                    }
                }
                LayoutSystem.Tabs.Visible = !value;
                m_Strip.Visible = value;
                m_Splitter.Visible = !value && Visible;
                if (vertical) Width = value ? StripSize + 4 : m_ExpandedSize; else Height = value ? StripSize + 4 : m_ExpandedSize;
            }
        }

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            m_Splitter.Visible = Visible && !m_Collapsed;
        }

        private static DockStyle ToDockStyle(DockSide side)
        {
            switch (side)
            {
                case DockSide.Left: return DockStyle.Left;
                case DockSide.Top: return DockStyle.Top;
                case DockSide.Bottom: return DockStyle.Bottom;
                default: return DockStyle.Right;
            }
        }
    }
}
