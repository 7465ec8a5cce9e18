// Stands in for Divelements SandRibbon: a widget that holds and lays out other widgets.
using System.Drawing;
using System.Linq;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>A widget holding child widgets, which it lays out in a row or a column.</summary>
    public abstract class ParentWidgetBase : WidgetBase
    {
        protected ParentWidgetBase()
        {
            Items = new WidgetCollection(this);
            Padding = new WidgetEdges(0);
            Margin = new WidgetEdges(0);
        }

        public WidgetCollection Items { get; }

        /// <summary>The direction the children are laid out in.</summary>
        internal virtual LayoutDirection Direction
        {
            get { return LayoutDirection.Horizontal; }
        }

        internal virtual int Spacing
        {
            get { return 0; }
        }

        /// <summary>The bounds of a descendant in the host control's client area.</summary>
        public Rectangle AdjustDescendentBounds(WidgetBase descendant, Rectangle bounds)
        {
            return bounds;
        }

        internal void ChildrenChanged()
        {
            InvalidateMeasure();
        }

        protected override Size MeasureCore(RenderingContext context)
        {
            int along = 0, across = 0, count = 0;
            foreach (var item in Items.Where(i => i.Visible))
            {
                var size = item.Measure(context);
                if (Direction == LayoutDirection.Horizontal) { along += size.Width; across = System.Math.Max(across, size.Height); }
                else { along += size.Height; across = System.Math.Max(across, size.Width); }
                count++;
            }
            along += System.Math.Max(0, count - 1) * Spacing;
            return Direction == LayoutDirection.Horizontal
                ? new Size(along + Padding.Horizontal, across + Padding.Vertical)
                : new Size(across + Padding.Horizontal, along + Padding.Vertical);
        }

        internal override void Arrange(RenderingContext context, Rectangle bounds)
        {
            base.Arrange(context, bounds);
            var inner = BoundsWithoutPadding;
            var pos = Direction == LayoutDirection.Horizontal ? inner.X : inner.Y;
            foreach (var item in Items)
            {
                if (!item.Visible)
                {
                    item.Bounds = Rectangle.Empty;
                    continue;
                }
                var size = item.Measure(context);
                if (Direction == LayoutDirection.Horizontal)
                {
                    item.Arrange(context, new Rectangle(pos, inner.Y, size.Width, inner.Height));
                    pos += size.Width + Spacing;
                }
                else
                {
                    item.Arrange(context, new Rectangle(inner.X, pos, inner.Width, size.Height));
                    pos += size.Height + Spacing;
                }
            }
        }

        internal override void Draw(RenderingContext context)
        {
            base.Draw(context);
            foreach (var item in Items.Where(i => i.Visible && i.Bounds.Width > 0))
                item.Draw(context);
        }

        /// <summary>The deepest visible widget at the point.</summary>
        internal WidgetBase HitTest(Point point)
        {
            foreach (var item in Items.Where(i => i.Visible && i.Bounds.Contains(point)))
            {
                if (item is ParentWidgetBase parent)
                    return parent.HitTest(point) ?? parent;
                return item;
            }
            return null;
        }
    }
}
