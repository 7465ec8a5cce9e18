// Stands in for Divelements SandRibbon: the four edge sizes of a widget's margin or padding.
namespace Divelements.SandRibbon
{
    /// <summary>Sizes of the left, top, right and bottom edges.</summary>
    public struct WidgetEdges
    {
        public WidgetEdges(int all)
            : this(all, all, all, all)
        {
        }

        public WidgetEdges(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }

        public int Horizontal
        {
            get { return Left + Right; }
        }

        public int Vertical
        {
            get { return Top + Bottom; }
        }
    }
}
