/*
 * Lets one DataGridView cell cover a block of rows and columns. Each owner cell holds a
 * MergableSupporting. SpanTo checks that the block fits inside the grid and does not overlap
 * another cell's merge. It then replaces every covered cell except the top-left one with a
 * MergedCell that points back to the owner, and returns the replaced pairs in the event args.
 * After that, the owner's painting, editing-control placement and display rectangle are widened to
 * the summed column widths and row heights. Each MergedCell paints by shifting its bounds back to
 * the owner's origin and calling the owner's PaintCell.
 */
using System;
using System.Drawing;
using log4net;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.UI.Grid;

namespace Cyvovo.Beldalio.Core.UI.Grid
{
    /// <summary>
    /// Helper attached to one owner cell. It keeps the current span, the optional left-side image,
    /// and paint data that later Paint calls reuse.
    /// </summary>
    public class MergableSupporting
    {
        private Size m_imageSize;
        /// <summary>
        /// Both spans start at 1, which means an unmerged cell. Paint takes its plain single-cell
        /// path only while both are still 1.
        /// </summary>
        private uint m_colSpan = 1;
        private uint m_rowSpan = 1;

        /// <summary>
        /// The owner cell, which is the top-left cell of the block. All index arithmetic in this
        /// class starts from its RowIndex and ColumnIndex.
        /// </summary>
        private DataGridViewCell m_cell = null;
        /// <summary>
        /// Left and top of the last bounds Paint received for a multi-cell span. They become the
        /// origin of the widened bounds.
        /// </summary>
        private int m_x = 0;
        private int m_y = 0;
        /// <summary>
        /// Copies taken when Paint runs for the owner's own row. They are reused when Paint is
        /// later called with a negative row index. A state of None means nothing has been saved
        /// yet.
        /// </summary>
        private DataGridViewCellStyle m_saveStyle = null;
        private DataGridViewElementStates m_saveState = DataGridViewElementStates.None;
        private Image m_imageValue = null;
        public Image Image
        {
            get
            {
                return m_imageValue;
            }

            set
            {
                // Clearing the image subtracts the stored image's width from the cell's current
                // left padding. For example, a 16-pixel image with left padding 16 goes back to 0.
                if (value == null)
                {
                    if (m_imageValue != null)
                    {
                        var imageWidth = m_imageValue.Width;
                        var oldPadding = m_cell.Style.Padding;
                        m_cell.Style.Padding = new Padding(oldPadding.Left - imageWidth,
                            oldPadding.Top, oldPadding.Right, oldPadding.Bottom);
                    }
                    m_imageValue = null;
                }
                else
                {
                    // Assigning the same image again skips the padding update, so the width is
                    // never applied twice.
                    if (m_imageValue != value)
                    {
                        m_imageValue = value;
                        m_imageSize = value.Size;
                        var oldPadding = m_cell.InheritedStyle.Padding;
                        // The left padding becomes exactly the image width and replaces the
                        // inherited left value rather than adding to it. With inherited padding
                        // (2,1,2,1) and a 16-pixel image, the result is (16,1,2,1), which leaves
                        // room for the image.
                        m_cell.Style.Padding = new Padding(m_imageSize.Width,
                            oldPadding.Top, oldPadding.Right, oldPadding.Bottom);
                    }
                }
            }
        }

        public MergableSupporting(DataGridViewCell cell)
        {
            m_cell = cell;
        }

        /// <summary>
        /// CanMergedToThisCell
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        protected bool CanMergedToThisCell(DataGridViewCell cell)
        {
            // A slot can join this merge if it holds an ordinary cell, holds nothing, or holds a
            // MergedCell whose owner sits at this owner's row and column. A MergedCell belonging
            // to any other merge blocks it.
            if (cell == null) return true;
            var mergedCell = cell as MergedCell;
            return mergedCell == null || (mergedCell.OwnerCell.RowIndex == m_cell.RowIndex &&
                mergedCell.OwnerCell.ColumnIndex == m_cell.ColumnIndex);
        }

        /// <summary>
        /// To check the given span is valid or not?
        /// </summary>
        /// <param name="colSpan"></param>
        /// <param name="rowSpan"></param>
        /// <returns></returns>
        protected bool CanSpanTo(uint colSpan, uint rowSpan)
        {
            // The adds mix int and uint, so they are done in long and a span of 0 cannot wrap. For
            // example, owner row 3 with rowSpan 2 needs RowCount above 4. A span of 0 passes both
            // checks and the empty loops, so it is accepted.
            if (m_cell.RowIndex + rowSpan - 1 >= this.m_cell.DataGridView.RowCount)
                return false;
            if (m_cell.ColumnIndex + colSpan - 1 >= this.m_cell.DataGridView.ColumnCount)
                return false;
            //check space is empty: no cell: OR MergedCell
            for (var rowIndex = 0; rowIndex < rowSpan; rowIndex++)
            {
                var row = m_cell.DataGridView.Rows[m_cell.RowIndex + rowIndex];
                for (var colIndex = 0; colIndex < colSpan; colIndex++)
                {
                    var cell = row.Cells[m_cell.ColumnIndex + colIndex];
                    if (!CanMergedToThisCell(cell))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Span cell
        /// </summary>
        /// <param name="colSpan"></param>
        /// <param name="rowSpan"></param>
        public CellIsMergedEventArgs SpanTo(uint colSpan, uint rowSpan)
        {
            // The spans are stored before any cell is replaced. Paint and the rectangle methods
            // read them right away.
            if (!CanSpanTo(colSpan, rowSpan))
                throw new ArgumentOutOfRangeException("ColSpan-RowSpan", "Cannot span");
            m_rowSpan = rowSpan;
            m_colSpan = colSpan;
            var e = new CellIsMergedEventArgs(m_cell.RowIndex, m_cell.ColumnIndex);
            var dgv = m_cell.DataGridView;
            for (var rowIndex = 0; rowIndex < rowSpan; rowIndex++)
            {
                var row = dgv.Rows[m_cell.RowIndex + rowIndex];
                for (var colIndex = 0; colIndex < colSpan; colIndex++)
                {
                    // The owner stays in place at offset (0,0). Only the other slots in the block
                    // are replaced.
                    if (rowIndex == 0 && colIndex == 0)
                        continue;
                    var cell = row.Cells[m_cell.ColumnIndex + colIndex];
                    // Slots that already hold a MergedCell are kept as they are. CanSpanTo has
                    // already limited those to cells owned by this cell, so re-spanning a block
                    // only adds the newly covered slots.
                    if (cell == null || !(cell is MergedCell))
                    {
                        var mergedCell = new MergedCell(m_cell);
                        // The pair is recorded before the assignment on the next line, so the
                        // event args still hold the original cell that is being replaced.
                        e.AddCellPair(row.Cells[m_cell.ColumnIndex + colIndex], mergedCell);
                        row.Cells[m_cell.ColumnIndex + colIndex] = mergedCell;
                    }
                }
            }
            return e;
        }
        public uint ColSpan
        {
            get { return m_colSpan; }
        }
        public uint RowSpan
        {
            get { return m_rowSpan; }
        }

        public object InheritedStyle { get; private set; }
        public object Style { get; private set; }

        /// <summary>
        /// get Cell Display Rectangle
        /// </summary>
        /// <param name="cutOverflow"></param>
        /// <returns></returns>
        public Rectangle GetCellDisplayRectangle(bool cutOverflow)
        {
            // Starts from the grid's rectangle for the owner alone. The size is then replaced by
            // the sum over every spanned column and row, including hidden ones; for example,
            // column widths 100 and 80 give 180. The result is finally clipped to the grid's
            // client area.
            var rectangle = m_cell.DataGridView.GetCellDisplayRectangle(m_cell.ColumnIndex, m_cell.RowIndex, cutOverflow);
            //update width & height
            int width = 0;
            for (var i = 0; i < ColSpan; i++)
                width += m_cell.DataGridView.Columns[i + m_cell.ColumnIndex].Width;
            int height = 0;
            for (var i = 0; i < RowSpan; i++)
                height += m_cell.DataGridView.Rows[i + m_cell.RowIndex].Height;

            var visibleClipRectangle = m_cell.DataGridView.ClientRectangle;
            rectangle.Width = width;
            rectangle.Height = height;
            rectangle.Intersect(visibleClipRectangle);
            return rectangle;
        }

        /// <summary>
        /// PositionEditingControl
        /// </summary>
        /// <param name="setLocation"></param>
        /// <param name="setSize"></param>
        /// <param name="cellBounds"></param>
        /// <param name="cellClip"></param>
        /// <param name="cellStyle"></param>
        /// <param name="singleVerticalBorderAdded"></param>
        /// <param name="singleHorizontalBorderAdded"></param>
        /// <param name="isFirstDisplayedColumn"></param>
        /// <param name="isFirstDisplayedRow"></param>
        public void PositionEditingControl(bool setLocation, bool setSize, Rectangle cellBounds, Rectangle cellClip,
            DataGridViewCellStyle cellStyle, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded,
            bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
        {
            // Width and height are summed as in GetCellDisplayRectangle, and location is left
            // untouched. Rectangle is a value type, so the widened sizes only reach the forwarded
            // OriginPositionEditingControl call.
            int width = 0;
            for (var i = 0; i < ColSpan; i++)
                width += m_cell.DataGridView.Columns[i + m_cell.ColumnIndex].Width;
            int height = 0;
            for (var i = 0; i < RowSpan; i++)
                height += m_cell.DataGridView.Rows[i + m_cell.RowIndex].Height;
            cellBounds.Width = width;
            cellBounds.Height = height;
            cellClip.Width = width;
            cellClip.Height = height;
            if (m_cell is IMergableCell)
                ((IMergableCell)m_cell).OriginPositionEditingControl(setLocation, setSize, cellBounds, cellClip,
                    cellStyle, singleVerticalBorderAdded, singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);
        }

        /// <summary>
        /// Paint cell
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="clipBounds"></param>
        /// <param name="cellBounds"></param>
        /// <param name="rowIndex"></param>
        /// <param name="cellState"></param>
        /// <param name="value"></param>
        /// <param name="formattedValue"></param>
        /// <param name="errorText"></param>
        /// <param name="cellStyle"></param>
        /// <param name="advancedBorderStyle"></param>
        /// <param name="paintParts"></param>
        public void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, String errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // An unmerged cell is painted by the owner's original routine with the given bounds,
            // and no state is saved.
            if (this.ColSpan == 1 && this.RowSpan == 1)
            {
                if (m_cell is IMergableCell)
                {
                    ((IMergableCell)m_cell).OriginPaint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue,
                        errorText, cellStyle, advancedBorderStyle, paintParts);
                }
                return;
            }
            try
            {
                //We save data for next phase: eg moving cell off the column
                m_x = cellBounds.Left;
                m_y = cellBounds.Top;
                // When the owner's own row is painted, its state and a cloned style are kept for
                // later paints that arrive without a row.
                if (rowIndex == m_cell.RowIndex)
                {
                    m_saveState = cellState;
                    m_saveStyle = (DataGridViewCellStyle)cellStyle.Clone();
                }
                else if (rowIndex < 0)
                {
                    //Span cell via column and row header
                    rowIndex = m_cell.RowIndex;
                    // The Selected bit from the incoming state is added to the saved state and
                    // stays there. The Selected bit actually used for this paint is then taken
                    // from the owner cell's current Selected value.
                    if (m_saveState != 0)
                    {
                        if ((cellState & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                            m_saveState |= DataGridViewElementStates.Selected;
                        cellState = m_saveState;

                        if (!m_cell.Selected)  //[selected & <- ]->mergedcell(MC).selected
                            cellState &= ~DataGridViewElementStates.Selected;
                        else
                            cellState |= DataGridViewElementStates.Selected;
                    }
                    if (m_saveStyle != null)
                        cellStyle = m_saveStyle;
                }

                int width = 0;
                int index;
                // Only displayed columns and rows count here, unlike GetCellDisplayRectangle. This
                // matches MergedCell.ComputeCellBounds, so owner and covered cells agree on the
                // block's size on screen. Rows are counted from rowIndex, which has been replaced
                // by the owner's row when it was negative.
                for (index = 0; index < this.ColSpan; index++)
                {
                    var col = m_cell.DataGridView.Columns[index + m_cell.ColumnIndex];
                    if (col.Displayed)
                        width += col.Width;
                }
                int height = 0;
                for (index = 0; index < this.RowSpan; index++)
                {
                    var row = m_cell.DataGridView.Rows[index + rowIndex];
                    if (row.Displayed)
                        height += row.Height;
                }
                //adjjust cell bounds
                cellBounds = new Rectangle(m_x, m_y, width, height);
                if (m_cell is IMergableCell)
                {
                    ((IMergableCell)m_cell).OriginPaint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue,
                        errorText, cellStyle, advancedBorderStyle, paintParts);
                }
            }
            catch (Exception exc)
            {
                // Any failure while painting is logged through log4net under the method's name,
                // and the exception does not propagate. The cell is then left unpainted for this
                // pass.
                ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().Name);
                m_logger.Error(exc.ToString(), exc);
            }
        }
    }

    /// <summary>
    /// Placeholder that SpanTo puts into each covered slot. It reports the owner's value and
    /// selection, and draws its share of the owner's content.
    /// </summary>
    class MergedCell : DataGridViewCell
    {
        public DataGridViewCell OwnerCell = null;
        public MergedCell(DataGridViewCell cell)
        {
            this.OwnerCell = cell;
        }

        public override Type FormattedValueType
        {
            get
            {
                return typeof(string);
            }
        }

        protected override object GetValue(int rowIndex)
        {
            // Every covered cell reports the owner's value. The row index is ignored.
            return OwnerCell.Value;
        }

        public override bool Selected
        {
            get
            {
                // A covered cell reads as selected when either the owner or the cell itself is
                // selected, so the whole block highlights together.
                return (this.OwnerCell.Selected || base.Selected);
            }
            set
            {
                // Any assignment, including false, selects the owner. This cell's own base
                // selection is left unchanged.
                OwnerCell.Selected = true;
            }
        }

        /// <summary>
        /// Paint cell
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="clipBounds"></param>
        /// <param name="cellBounds"></param>
        /// <param name="rowIndex"></param>
        /// <param name="cellState"></param>
        /// <param name="value"></param>
        /// <param name="formattedValue"></param>
        /// <param name="errorText"></param>
        /// <param name="cellStyle"></param>
        /// <param name="advancedBorderStyle"></param>
        /// <param name="paintParts"></param>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Nothing is drawn unless the owner implements IMergableCell.
            var mergableCell = OwnerCell as IMergableCell;
            if (mergableCell != null)
            {
                this.ComputeCellBounds(ref cellBounds);
                mergableCell.PaintCell(graphics, clipBounds, cellBounds, rowIndex, cellState, advancedBorderStyle, paintParts);
            }
        }

        /// <summary>
        /// ComputeCellBounds
        /// </summary>
        /// <param name="cellBounds"></param>
        protected void ComputeCellBounds(ref Rectangle cellBounds)
        {
            // A negative owner index, for example when the owner is not in a grid row, leaves the
            // bounds as they are.
            int colIndex = this.OwnerCell.ColumnIndex;
            int rowIndex = this.OwnerCell.RowIndex;
            if (colIndex < 0 || rowIndex < 0)
                return;

            int x = 0;
            int y = 0;
            var dgv = this.DataGridView;
            // Sums the displayed columns between the owner and this cell, and does the same for
            // rows. It then shifts the bounds back by that amount, so they start at the owner's
            // top-left. For example, owner at column 2 and this cell at column 4 with widths 60
            // and 40 gives a shift of 100 pixels left.
            for (var i = colIndex; i < this.ColumnIndex; i++)
            {
                var col = dgv.Columns[i];
                if (col.Displayed)
                    x += col.Width;
            }
            for (var i = rowIndex; i < this.RowIndex; i++)
            {
                var row = dgv.Rows[i];
                if (row.Displayed)
                    y += row.Height;
            }
            cellBounds.Offset(-x, -y);
        }

        /// <summary>
        /// Covered cells draw no border of their own, so no grid lines appear inside the merged
        /// block.
        /// </summary>
        protected override void PaintBorder(Graphics graphics, Rectangle clipBounds, Rectangle bounds, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle)
        {
            return;
        }

        /// <summary>
        /// Covered cells draw no error icon; only the owner cell can show one.
        /// </summary>
        protected override void PaintErrorIcon(Graphics graphics, Rectangle clipBounds, Rectangle cellValueBounds, string errorText)
        {
            return;
        }
    }
}
