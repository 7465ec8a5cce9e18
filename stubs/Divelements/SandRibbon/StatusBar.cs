// Stands in for Divelements SandRibbon: the status bar at the bottom of the main window.
using System.Collections.Generic;
using System.Drawing;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>A bar docked at the bottom: its main strip on the left, its extended strip on the right.</summary>
    public class StatusBar : WidgetHostControl
    {
        private StatusBarStrip m_MainStrip = new StatusBarStrip();
        private StatusBarStrip m_ExtendedStrip = new StatusBarStrip();

        public StatusBar()
        {
            Dock = System.Windows.Forms.DockStyle.Bottom;
            Height = 24;
        }

        /// <summary>True to draw the size grip at the right end.</summary>
        public bool ShowGripper { get; set; }

        public StatusBarStrip MainStrip
        {
            get { return m_MainStrip; }
            set { m_MainStrip = value ?? new StatusBarStrip(); InvalidateLayout(); }
        }

        public StatusBarStrip ExtendedStrip
        {
            get { return m_ExtendedStrip; }
            set { m_ExtendedStrip = value ?? new StatusBarStrip(); InvalidateLayout(); }
        }

        internal override IEnumerable<WidgetBase> RootWidgets
        {
            get
            {
                yield return m_MainStrip;
                yield return m_ExtendedStrip;
            }
        }

        internal override void ArrangeWidgets(RenderingContext context, Rectangle client)
        {
            var extended = m_ExtendedStrip.Measure(context);
            var grip = ShowGripper ? 14 : 0;
            m_ExtendedStrip.Arrange(context, new Rectangle(client.Right - grip - extended.Width, client.Y, extended.Width, client.Height));
            var main = m_MainStrip.Stretch ? client.Width - grip - extended.Width : System.Math.Min(m_MainStrip.Measure(context).Width, client.Width - grip - extended.Width);
            m_MainStrip.Arrange(context, new Rectangle(client.X, client.Y, main, client.Height));
        }

        internal override void PaintBackground(RenderingContext context)
        {
            using (var brush = new SolidBrush(context.Renderer.ColorTable.RibbonBackground))
                context.Graphics.FillRectangle(brush, ClientRectangle);
            if (ShowGripper)
                System.Windows.Forms.ControlPaint.DrawSizeGrip(context.Graphics, context.Renderer.ColorTable.RibbonBackground, ClientSize.Width - 14, ClientSize.Height - 14, 14, 14);
        }
    }
}
