// Stands in for Divelements SandGrid: the fixed sizes every grid lays itself out with.
namespace Divelements.SandGrid.Options
{
    /// <summary>The fixed sizes of the parts of a grid, in pixels.</summary>
    internal static class GridMetrics
    {
        /// <summary>The height of a row of column headers.</summary>
        public const int HeaderHeight = 20;

        /// <summary>How far each level of nested rows is indented, and the width of a tree button or check box column.</summary>
        public const int LevelIndent = 16;

        /// <summary>The smallest height of a row.</summary>
        public const int MinimumRowHeight = 18;
    }
}
