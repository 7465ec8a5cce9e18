// Stands in for Divelements SandRibbon: a titled group of widgets on a ribbon tab.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>
    /// A group of widgets on a tab, with its title below. Large widgets (image above text) take
    /// the whole height; the others are stacked three to a column. A further-options button in
    /// the title raises ShowFurtherOptions.
    /// </summary>
    public class RibbonChunk : StripLayout
    {
        private const int TitleHeight = 16;
        private const int Rows = 3;

        public RibbonChunk()
        {
            Padding = new WidgetEdges(3, 2, 3, 0);
        }

        public RibbonChunk(string text)
            : this()
        {
            Text = text;
        }

        /// <summary>Raised when the further-options button is clicked.</summary>
        public event EventHandler ShowFurtherOptions;

        /// <summary>True to show the further-options button.</summary>
        public bool FurtherOptions { get; set; }

        /// <summary>
        /// Stored only: nothing in this stub shows it, so hovering the further-options button gives
        /// no tooltip, unlike SandRibbon, which shows this tooltip for that button.
        /// </summary>
        public SuperToolTip FurtherOptionsToolTip { get; set; }

        /// <summary>The higher, the later the chunk is collapsed when space runs out.</summary>
        public int Importance { get; set; }

        private Rectangle FurtherOptionsBounds
        {
            get { return new Rectangle(Bounds.Right - 14, Bounds.Bottom - TitleHeight + 2, 12, 12); }
        }

        private static bool IsLarge(WidgetBase widget)
        {
            return widget is Label label && label.Vertical || widget is ParentWidgetBase && !(widget is ButtonGroup) && ((ParentWidgetBase)widget).Direction == LayoutDirection.Vertical;
        }

        /// <summary>
        /// Always measures each visible widget at full size, so this stub never shrinks or
        /// collapses the chunk by Importance when the tab is too narrow, unlike SandRibbon, which
        /// collapses chunks as space runs out.
        /// </summary>
        protected override Size MeasureCore(RenderingContext context)
        {
            int width = 0, column = 0, rows = 0, height = 66;
            foreach (var item in Items.Where(i => i.Visible))
            {
                var size = item.Measure(context);
                if (IsLarge(item))
                {
                    width += column;
                    column = 0;
                    rows = 0;
                    width += size.Width;
                    height = Math.Max(height, size.Height);
                    continue;
                }
                column = Math.Max(column, size.Width);
                if (++rows == Rows)
                {
                    width += column;
                    column = 0;
                    rows = 0;
                }
            }
            width += column;
            var title = TextRenderer.MeasureText(context.Graphics, Text, context.Font).Width + (FurtherOptions ? 16 : 4);
            return new Size(Math.Max(width, title) + Padding.Horizontal, height + TitleHeight + Padding.Vertical);
        }

        internal override void Arrange(RenderingContext context, Rectangle bounds)
        {
            Bounds = new Rectangle(bounds.X + Margin.Left, bounds.Y + Margin.Top, Math.Max(0, bounds.Width - Margin.Horizontal), Math.Max(0, bounds.Height - Margin.Vertical));
            var inner = BoundsWithoutPadding;
            inner.Height -= TitleHeight;
            var rowHeight = inner.Height / Rows;
            int x = inner.X, column = 0, row = 0;
            foreach (var item in Items)
            {
                if (!item.Visible)
                {
                    item.Bounds = Rectangle.Empty;
                    continue;
                }
                var size = item.Measure(context);
                if (IsLarge(item))
                {
                    x += column;
                    column = 0;
                    row = 0;
                    item.Arrange(context, new Rectangle(x, inner.Y, size.Width, inner.Height));
                    x += size.Width;
                    continue;
                }
                item.Arrange(context, new Rectangle(x, inner.Y + row * rowHeight, size.Width, Math.Min(size.Height, rowHeight)));
                column = Math.Max(column, size.Width);
                if (++row == Rows)
                {
                    x += column;
                    column = 0;
                    row = 0;
                }
            }
        }

        protected override void DrawBackground(RenderingContext context)
        {
            context.Renderer.DrawChunk(context.Graphics, Bounds, Text, context.Font, TitleHeight);
            if (FurtherOptions)
            {
                var b = FurtherOptionsBounds;
                context.Graphics.DrawRectangle(SystemPens.ControlDark, b.X, b.Y, b.Width - 1, b.Height - 1);
                context.Graphics.DrawLine(SystemPens.ControlText, b.X + 3, b.Bottom - 4, b.Right - 4, b.Y + 3);
            }
        }

        protected internal override void OnMouseUp(MouseEventArgs e)
        {
            if (FurtherOptions && e.Button == MouseButtons.Left && FurtherOptionsBounds.Contains(e.Location))
                ShowFurtherOptions?.Invoke(this, EventArgs.Empty);
        }
    }
}
