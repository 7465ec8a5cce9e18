// Stands in for Divelements SandRibbon: the top strip of the ribbon (application button, tool bar, tabs).
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>Draws the application button, the quick access tool bar and the tab strip, and handles their clicks.</summary>
    internal class RibbonHeader : WidgetHostControl
    {
        private const int ApplicationButtonWidth = 44;
        private readonly Ribbon m_Ribbon;
        private readonly Dictionary<RibbonTab, Rectangle> m_TabBounds = new Dictionary<RibbonTab, Rectangle>();
        private QuickAccessToolBar m_ToolBar = new QuickAccessToolBar();
        private RibbonTab m_HotTab;

        public RibbonHeader(Ribbon ribbon)
        {
            m_Ribbon = ribbon;
        }

        public QuickAccessToolBar ToolBar
        {
            get { return m_ToolBar; }
            set { m_ToolBar = value ?? new QuickAccessToolBar(); InvalidateLayout(); }
        }

        private bool HasApplicationButton
        {
            get { return m_Ribbon.ApplicationMenu != null || m_Ribbon.ApplicationImage != null; }
        }

        private Rectangle ApplicationButtonBounds
        {
            get { return HasApplicationButton ? new Rectangle(2, 2, ApplicationButtonWidth, Height - 4) : Rectangle.Empty; }
        }

        internal override IEnumerable<WidgetBase> RootWidgets
        {
            get { yield return m_ToolBar; }
        }

        /// <summary>The tool bar's and the application menu's shortcuts.</summary>
        internal override IEnumerable<WidgetBase> ShortcutRoots
        {
            get
            {
                yield return m_ToolBar;
                if (m_Ribbon.ApplicationMenu != null)
                    yield return m_Ribbon.ApplicationMenu;
            }
        }

        internal override void ArrangeWidgets(RenderingContext context, Rectangle client)
        {
            var x = HasApplicationButton ? ApplicationButtonWidth + 6 : 2;
            var size = m_ToolBar.Measure(context);
            m_ToolBar.Arrange(context, new Rectangle(x, client.Y, size.Width, client.Height));
        }

        internal override void PaintBackground(RenderingContext context)
        {
            using (var brush = new SolidBrush(context.Renderer.ColorTable.RibbonBackground))
                context.Graphics.FillRectangle(brush, ClientRectangle);
            if (HasApplicationButton)
            {
                var b = ApplicationButtonBounds;
                context.Renderer.DrawStandaloneHighlight(context.Graphics, b, DrawState.Raised);
                if (m_Ribbon.ApplicationImage != null)
                    context.Graphics.DrawImage(m_Ribbon.ApplicationImage, b.X + (b.Width - 16) / 2, b.Y + (b.Height - 16) / 2, 16, 16);
                else
                    TextRenderer.DrawText(context.Graphics, m_Ribbon.Text, Font, b, context.Renderer.ColorTable.Text, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            m_TabBounds.Clear();
            var x = m_ToolBar.Bounds.Right + 12;
            foreach (var tab in m_Ribbon.ShownTabs)
            {
                var width = TextRenderer.MeasureText(context.Graphics, tab.Text, Font).Width + 16;
                var bounds = new Rectangle(x, 3, width, Height - 3);
                m_TabBounds[tab] = bounds;
                context.Renderer.DrawTab(context.Graphics, bounds, tab.Text, Font, tab == m_Ribbon.SelectedTab, tab == m_HotTab, m_Ribbon.ContextColor(tab));
                x += width + 2;
            }
        }

        private RibbonTab TabAt(Point point)
        {
            return m_TabBounds.FirstOrDefault(p => p.Value.Contains(point)).Key;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var tab = TabAt(e.Location);
            if (tab != m_HotTab)
            {
                m_HotTab = tab;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            m_HotTab = null;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            if (HasApplicationButton && ApplicationButtonBounds.Contains(e.Location))
            {
                m_Ribbon.ShowApplicationMenu(ApplicationButtonBounds);
                return;
            }
            var tab = TabAt(e.Location);
            if (tab != null)
                m_Ribbon.SelectedTab = tab;
        }
    }
}
