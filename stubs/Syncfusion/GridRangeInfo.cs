// Stand-in for the Syncfusion Windows Forms grid: GridRangeInfo (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// A range of cells: some cells, whole rows, whole columns or the table.
    /// </summary>
    public class GridRangeInfo
    {
        private GridRangeInfo(GridRangeInfoType type, int top, int left, int bottom, int right)
        {
            RangeType = type;
            Top = top;
            Left = left;
            Bottom = bottom;
            Right = right;
        }

        public GridRangeInfoType RangeType { get; private set; }

        public int Top { get; private set; }

        public int Left { get; private set; }

        public int Bottom { get; private set; }

        public int Right { get; private set; }

        public static GridRangeInfo Cell(int row, int col) { return new GridRangeInfo(GridRangeInfoType.Cells, row, col, row, col); }

        public static GridRangeInfo Row(int row) { return Rows(row, row); }

        public static GridRangeInfo Rows(int top, int bottom) { return new GridRangeInfo(GridRangeInfoType.Rows, Math.Min(top, bottom), 0, Math.Max(top, bottom), int.MaxValue); }

        public static GridRangeInfo Col(int col) { return Cols(col, col); }

        public static GridRangeInfo Cols(int left, int right) { return new GridRangeInfo(GridRangeInfoType.Cols, 0, Math.Min(left, right), int.MaxValue, Math.Max(left, right)); }

        public static GridRangeInfo Table() { return new GridRangeInfo(GridRangeInfoType.Table, 0, 0, int.MaxValue, int.MaxValue); }

        public bool Contains(int row, int col)
        {
            return row >= Top && row <= Bottom && col >= Left && col <= Right;
        }

        public override bool Equals(object obj)
        {
            GridRangeInfo other = obj as GridRangeInfo;
            return other != null && other.RangeType == RangeType && other.Top == Top && other.Left == Left && other.Bottom == Bottom && other.Right == Right;
        }

        public override int GetHashCode()
        {
            return (Top * 397) ^ Left ^ (Bottom << 8) ^ (Right << 16) ^ (int)RangeType;
        }

        public override string ToString()
        {
            return RangeType + " R" + Top + "C" + Left + ":R" + Bottom + "C" + Right;
        }
    }
}
