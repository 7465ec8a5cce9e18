using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.Grid
{
    /// <summary>
    /// A grid cell that can span the cells to its right and below it: the covered cells are
    /// replaced by merged cells that show and paint this one (see
    /// <see cref="Cyvovo.Beldalio.Core.UI.Grid.MergableSupporting"/>).
    /// </summary>
    public interface IMergableCell
    {
        /// <summary>The number of columns the cell spans (1 when it spans none).</summary>
        uint ColSpan { get; }

        /// <summary>The number of rows the cell spans (1 when it spans none).</summary>
        uint RowSpan { get; }

        /// <summary>An image drawn at the left of the cell's content.</summary>
        Image Image { get; set; }

        /// <summary>Spans the cell over that many columns and rows; throws when another span is in the way.</summary>
        CellIsMergedEventArgs SpanTo(uint colSpan, uint rowSpan);

        /// <summary>Paints the whole span, for one of the cells it covers.</summary>
        void PaintCell(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState,
            DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts);

        /// <summary>Paints the cell as its grid cell type does, in the given (spanned) bounds.</summary>
        void OriginPaint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState,
            object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts);

        /// <summary>Places the editing control as the grid cell type does, in the given (spanned) bounds.</summary>
        void OriginPositionEditingControl(bool setLocation, bool setSize, Rectangle cellBounds, Rectangle cellClip,
            DataGridViewCellStyle cellStyle, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded,
            bool isFirstDisplayedColumn, bool isFirstDisplayedRow);
    }
}
