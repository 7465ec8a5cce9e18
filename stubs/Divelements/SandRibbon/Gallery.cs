// Stands in for Divelements SandRibbon: a grid of gallery buttons.
using System;
using System.Drawing;
using System.Linq;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>Gallery buttons laid out in rows that wrap at the viewport's width.</summary>
    public class Gallery : ParentWidgetBase
    {
        private Size m_ViewportSize = new Size(200, 60);

        /// <summary>The size of the visible part of the gallery.</summary>
        public Size ViewportSize
        {
            get { return m_ViewportSize; }
            set { m_ViewportSize = value; InvalidateMeasure(); }
        }

        /// <summary>The popup the gallery is shown in, or null.</summary>
        public Popup GetPopupWidget()
        {
            return ParentItem as Popup;
        }

        protected override Size MeasureCore(RenderingContext context)
        {
            var width = m_ViewportSize.Width;
            int x = 0, y = 0, row = 0;
            foreach (var size in Items.Where(i => i.Visible).Select(i => i.Measure(context)))
            {
                if (x > 0 && x + size.Width > width)
                {
                    y += row;
                    x = 0;
                    row = 0;
                }
                x += size.Width;
                row = Math.Max(row, size.Height);
            }
            return new Size(width + Padding.Horizontal, Math.Max(m_ViewportSize.Height, y + row) + Padding.Vertical);
        }

        internal override void Arrange(RenderingContext context, Rectangle bounds)
        {
            Bounds = new Rectangle(bounds.X + Margin.Left, bounds.Y + Margin.Top, Math.Max(0, bounds.Width - Margin.Horizontal), Math.Max(0, bounds.Height - Margin.Vertical));
            var inner = BoundsWithoutPadding;
            int x = inner.X, y = inner.Y, row = 0;
            foreach (var item in Items)
            {
                if (!item.Visible)
                {
                    item.Bounds = Rectangle.Empty;
                    continue;
                }
                var size = item.Measure(context);
                if (x > inner.X && x + size.Width > inner.Right)
                {
                    y += row;
                    x = inner.X;
                    row = 0;
                }
                item.Arrange(context, new Rectangle(x, y, size.Width, size.Height));
                x += size.Width;
                row = Math.Max(row, size.Height);
            }
        }

        protected override void DrawBackground(RenderingContext context)
        {
            context.Graphics.FillRectangle(SystemBrushes.Window, Bounds);
            using (var pen = new Pen(context.Renderer.ColorTable.RibbonComboBorder))
                context.Graphics.DrawRectangle(pen, Bounds.X, Bounds.Y, Bounds.Width - 1, Bounds.Height - 1);
        }
    }
}
