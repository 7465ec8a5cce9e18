// Stands in for Divelements SandRibbon: a row or column of widgets.
using System.Drawing;
using System.Linq;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>Lays out its widgets in a row or a column, with spacing and justification.</summary>
    public class StripLayout : ParentWidgetBase
    {
        private LayoutDirection m_LayoutDirection;
        private int m_ItemSpacing;

        public StripLayout()
        {
        }

        public StripLayout(WidgetBase[] items)
        {
            Items.AddRange(items);
        }

        public StripLayout(LayoutDirection layoutDirection)
        {
            m_LayoutDirection = layoutDirection;
        }

        public LayoutDirection LayoutDirection
        {
            get { return m_LayoutDirection; }
            set { m_LayoutDirection = value; InvalidateMeasure(); }
        }

        public int ItemSpacing
        {
            get { return m_ItemSpacing; }
            set { m_ItemSpacing = value; InvalidateMeasure(); }
        }

        public ItemJustification ItemJustification { get; set; }

        internal override LayoutDirection Direction
        {
            get { return m_LayoutDirection; }
        }

        internal override int Spacing
        {
            get { return m_ItemSpacing; }
        }

        internal override void Arrange(RenderingContext context, Rectangle bounds)
        {
            base.Arrange(context, bounds);
            if (ItemJustification != ItemJustification.Center && ItemJustification != ItemJustification.Far)
                return;
            var visible = Items.Where(i => i.Visible).ToList();
            if (visible.Count == 0)
                return;
            var inner = BoundsWithoutPadding;
            var used = Direction == LayoutDirection.Horizontal ? visible.Max(i => i.Bounds.Right) - inner.X : visible.Max(i => i.Bounds.Bottom) - inner.Y;
            var free = (Direction == LayoutDirection.Horizontal ? inner.Width : inner.Height) - used;
            if (free <= 0)
                return;
            var shift = ItemJustification == ItemJustification.Center ? free / 2 : free;
            foreach (var item in visible)
                Shift(item, Direction == LayoutDirection.Horizontal ? shift : 0, Direction == LayoutDirection.Vertical ? shift : 0);
        }

        private static void Shift(WidgetBase widget, int dx, int dy)
        {
            var b = widget.Bounds;
            b.Offset(dx, dy);
            widget.Bounds = b;
            if (widget is ParentWidgetBase parent)
                foreach (var child in parent.Items)
                    Shift(child, dx, dy);
        }
    }
}
