// Stands in for Divelements SandBar (TD.SandBar): the area at an edge of a form where tool bars dock.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TD.SandBar
{
    /// <summary>
    /// Docked at an edge of a form, it lays out its tool bars in rows (columns at the left and
    /// right), each bar at its dock line and offset, and takes the room the rows need.
    /// </summary>
    public class ToolBarContainer : Control
    {
        private SandBarManager m_Manager;

        public SandBarManager Manager
        {
            get { return m_Manager; }
            set
            {
                m_Manager = value;
                foreach (var bar in Controls.OfType<ToolBar>())
                    bar.UseRenderer(value);
            }
        }

        private bool Vertical
        {
            get { return Dock == DockStyle.Left || Dock == DockStyle.Right; }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is ToolBar bar)
            {
                bar.UseRenderer(m_Manager);
                bar.SetVertical(Vertical);
            }
            PerformLayout();
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            var bars = Controls.OfType<ToolBar>().Where(b => b.Visible).ToList();
            var position = 0;
            foreach (var line in bars.GroupBy(b => b.DockLine).OrderBy(g => g.Key))
            {
                var thickness = 0;
                var along = 0;
                foreach (var bar in line.OrderBy(b => b.DockOffset))
                {
                    var size = bar.PreferredStripSize;
                    var length = Vertical ? size.Height : size.Width;
                    var depth = Vertical ? size.Width : size.Height;
                    var start = Math.Max(along, bar.DockOffset);
                    bar.Bounds = Vertical ? new Rectangle(position, start, depth, length) : new Rectangle(start, position, length, depth);
                    along = start + length;
                    thickness = Math.Max(thickness, depth);
                }
                position += thickness;
            }
            if (Vertical)
                Width = position;
            else
                Height = position;
        }
    }
}
