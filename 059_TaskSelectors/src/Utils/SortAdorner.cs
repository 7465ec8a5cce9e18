/*
 * Adorner that draws a small black triangle near the right edge of a column header. It points up
 * for an ascending sort and down for a descending one.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace TaskSelectors.Utils
{
    class SortAdorner : Adorner
    {
        // sort clue
        private static Geometry ascGeometry = Geometry.Parse("M 0 4 L 3.5 0 L 7 4 Z");
        /// <summary>
        /// Both triangles are 7 units wide and 4 tall, with one parsed Geometry shared per
        /// direction.
        /// </summary>
        private static Geometry descGeometry = Geometry.Parse("M 0 0 L 3.5 4 L 7 0 Z");

        // sort order
        public ListSortDirection Direction { get; private set; }

        public SortAdorner(UIElement element, ListSortDirection dir)
            : base(element)
        {
            this.Direction = dir;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // Headers narrower than 20 get no arrow. For a 100 by 25 header, the shape is placed
            // at (85, 10): 15 in from the right edge and vertically centred for a height of about
            // 5.
            if (AdornedElement.RenderSize.Width < 20)
                return;

            // x top-right, y middle
            TranslateTransform transform = new TranslateTransform
                    (
                        AdornedElement.RenderSize.Width - 15,
                        (AdornedElement.RenderSize.Height - 5) / 2
                    );

            drawingContext.PushTransform(transform);

            Geometry geometry = ascGeometry;
            if (this.Direction == ListSortDirection.Descending)
                geometry = descGeometry;
            drawingContext.DrawGeometry(Brushes.Black, null, geometry);

            drawingContext.Pop();
        }
    }
}
