// Stands in for DevExpress: the strip along one side of a form that shows the bars docked there.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarDockControl : Panel
    {
        private BarManager m_manager;

        public BarDockControl()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        public BarManager Manager
        {
            get { return m_manager; }
            set
            {
                m_manager = value;
                if (value != null && !value.DockControls.Contains(this)) value.DockControls.Add(this);
                value?.LayoutChanged();
            }
        }

        internal BarDockStyle BarDockStyle
        {
            get
            {
                switch (Dock)
                {
                    case DockStyle.Top: return BarDockStyle.Top;
                    case DockStyle.Bottom: return BarDockStyle.Bottom;
                    case DockStyle.Left: return BarDockStyle.Left;
                    case DockStyle.Right: return BarDockStyle.Right;
                    default: return BarDockStyle.None;
                }
            }
        }

        internal void ShowBars(IEnumerable<Bar> bars)
        {
            SuspendLayout();
            foreach (Control c in Controls.Cast<Control>().ToList()) c.Dispose();
            foreach (var bar in bars.Reverse())
            {
                var strip = bar.CreateToolStrip();
                strip.Dock = Dock == DockStyle.Left || Dock == DockStyle.Right ? DockStyle.Fill : DockStyle.Top;
                if (Dock == DockStyle.Left || Dock == DockStyle.Right) strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
                Controls.Add(strip);
            }
            ResumeLayout(true);
        }
    }
}
