/*
 * Lets a text grid cell take part in cell merging by handing its spans, image, painting and
 * editing-control placement to a MergableSupporting helper built around the cell. Paint and
 * PositionEditingControl forward to the helper. OriginPaint and OriginPositionEditingControl keep
 * the base text-cell behaviour callable from outside. PaintCell paints from the cell's own row,
 * value and style. The cell also overrides ValueType so that a cell with no specific type of its
 * own reports its column's type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Beldalio.Core.UI.Grid;

namespace Cyvovo.Novapoint.Core.UI.Grid
{
    /// <summary>
    /// A text cell that can span the cells to its right and below it (<see cref="IMergableCell"/>).
    /// </summary>
    public class MergableDataGridViewTextBoxCell : DataGridViewTextBoxCell, IMergableCell
    {
        /// <summary>
        /// One helper per cell, bound to this instance in the constructor and kept for the cell's
        /// lifetime; it holds the spans and the image.
        /// </summary>
        private readonly MergableSupporting m_Merging;

        public MergableDataGridViewTextBoxCell()
        {
            m_Merging = new MergableSupporting(this);
        }

        /// <summary>
        /// The type of the cell's values: a cell without a type of its own takes its column's, as Windows Forms
        /// gives it (Mono's text cell answers object).
        /// </summary>
        public override Type ValueType
        {
            get
            {
                Type type = base.ValueType;
                // The column's type is used only when the base answers null or object and the cell
                // has a column with a non-null type. For example, a base of object in an Int32
                // column gives Int32, a base of String stays String, and a cell with no column
                // keeps the base answer.
                return (type == null || type == typeof(object)) && OwningColumn?.ValueType != null ? OwningColumn.ValueType : type;
            }
            // The value is stored on the base, so any type other than object set here wins over
            // the column fallback.
            set { base.ValueType = value; }
        }

        public uint ColSpan
        {
            get { return m_Merging.ColSpan; }
        }

        public uint RowSpan
        {
            get { return m_Merging.RowSpan; }
        }

        public Image Image
        {
            get { return m_Merging.Image; }
            set { m_Merging.Image = value; }
        }

        /// <summary>
        /// Forwards the requested spans and returns whatever event arguments the helper produces.
        /// </summary>
        public CellIsMergedEventArgs SpanTo(uint colSpan, uint rowSpan)
        {
            return m_Merging.SpanTo(colSpan, rowSpan);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState,
            object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            m_Merging.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
        }

        public void PaintCell(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState,
            DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // A covered cell paints the owner's whole area: the owner's row, value and style.
            DataGridViewCellStyle style = InheritedStyle;
            // Row, value and error text come from this cell's own properties. The style begins as
            // InheritedStyle and is passed by ref, so formatting may replace it before painting.
            m_Merging.Paint(graphics, clipBounds, cellBounds, RowIndex, cellState, Value, GetFormattedValue(Value, RowIndex, ref style, null, null, DataGridViewDataErrorContexts.Display),
                ErrorText, style, advancedBorderStyle, paintParts);
        }

        public void OriginPaint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState,
            object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // The text is drawn first so the image lies over it.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            // The image is placed at the left edge, centred vertically: a 24-pixel cell with a
            // 16-pixel image puts it 4 pixels below the top, and an image taller than the cell
            // starts above the top.
            if (Image != null)
                graphics.DrawImage(Image, cellBounds.Left, cellBounds.Top + (cellBounds.Height - Image.Height) / 2);
        }

        public override void PositionEditingControl(bool setLocation, bool setSize, Rectangle cellBounds, Rectangle cellClip,
            DataGridViewCellStyle cellStyle, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded,
            bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
        {
            m_Merging.PositionEditingControl(setLocation, setSize, cellBounds, cellClip, cellStyle, singleVerticalBorderAdded, singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);
        }

        public void OriginPositionEditingControl(bool setLocation, bool setSize, Rectangle cellBounds, Rectangle cellClip,
            DataGridViewCellStyle cellStyle, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded,
            bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
        {
            // This is the base text-box placement, reachable here only because the override sends
            // ordinary calls to the helper.
            base.PositionEditingControl(setLocation, setSize, cellBounds, cellClip, cellStyle, singleVerticalBorderAdded, singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);
        }
    }
}
