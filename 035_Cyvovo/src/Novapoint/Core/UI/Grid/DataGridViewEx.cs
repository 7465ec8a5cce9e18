/*
 * Extends the grid with merged cells, row drag-and-drop with a drop marker, and buffered painting.
 * MergeCell swaps the top-left cell of a block for a mergeable cell and lets it span the block.
 * Mouse presses, clicks, selection and current-cell changes that land on a MergedCell are sent on
 * to its owner cell, and keyboard moves step over the whole span. Row dragging runs from
 * OnMouseDown through OnMouseMove and OnDragOver to OnDragDrop, sharing the m_ drag fields, which
 * are cleared after each drop. Private members of the base DataGridView are reached through
 * reflection handles cached by the static constructor, and WM_PAINT is drawn by MyPaint.
 */
#region using
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Beldalio.Core.UI.Grid;
#endregion

namespace Cyvovo.Novapoint.Core.UI.Grid
{
    
    /// <summary>
    /// All row of a DataGridViewEx control can be drag and dragged.
    /// </summary>
    public class DataGridViewEx : DataGridView
    {
        #region static field for fast speed
        /// <summary>
        /// Reflection handles into private members of the base DataGridView, looked up once per
        /// process by the static constructor. GetField and GetMethod return null when no member has
        /// that name. Only SetPtMouseDownCell checks for null; every other user calls the handle
        /// directly.
        /// </summary>
        static MethodInfo m_convertCellToGridCoordMethod = null;
        static FieldInfo m_ptMouseDownCellField = null;
        static FieldInfo m_sortedColumn = null;
        static FieldInfo m_sortOrder=null;
        static FieldInfo m_ptCurrentCell=null;
        static FieldInfo m_dataGridViewOper=null;
        /// <summary>
        /// Set on each left or middle button release and read through IsMouseDragged: true when the
        /// pointer moved between press and release.
        /// </summary>
        private bool m_isMouseDragged=false;
        /// <summary>
        /// True between a non-right press and the next release. While it is set, GetRealCell is
        /// called with detectMove false, so a press or drag-selection on a span maps to the owner
        /// cell instead of stepping past the span as a key press would.
        /// </summary>
        private bool m_isMouseDown=false;
        /// <summary>
        /// Runs once, before the first DataGridViewEx is created, so that each instance reuses the
        /// same handles.
        /// </summary>
        static DataGridViewEx()
        {
            Type dataGridViewType = typeof(DataGridView);
            m_ptMouseDownCellField = dataGridViewType.GetField("ptMouseDownCell",BindingFlags.Instance | BindingFlags.NonPublic);
            m_sortedColumn = dataGridViewType.GetField("sortedColumn", BindingFlags.Instance | BindingFlags.NonPublic);
            m_sortOrder = dataGridViewType.GetField("sortOrder", BindingFlags.Instance | BindingFlags.NonPublic);
            m_ptCurrentCell = dataGridViewType.GetField("ptCurrentCell",BindingFlags.Instance | BindingFlags.NonPublic);
            m_dataGridViewOper = dataGridViewType.GetField("dataGridViewOper", BindingFlags.Instance | BindingFlags.NonPublic);
            m_convertCellToGridCoordMethod = dataGridViewType.GetMethod("ConvertCellToGridCoord", BindingFlags.Instance | BindingFlags.NonPublic);
        }
        #endregion

        #region Event
        /// <summary>
        /// Raised by OnDragDrop with the pressed row's index, the index of the row under the drop
        /// point (-1 over a header or empty area) and the dragged row object.
        /// </summary>
        public event RowDraggedEventHandler RowDragged;
        /// <summary>
        /// Raised by OnMouseMove just before DoDragDrop with the row being dragged; a handler that
        /// sets cancel to true stops the drag.
        /// </summary>
        public event BeginDragRowEventHandler BeginDragDow;
        /// <summary>
        /// Raised by MergeCell when the owner cell's SpanTo returns event data.
        /// </summary>
        public event DataGridViewCellIsMergedEventHandler CellIsMerged;
        #endregion

        /// <summary>
        /// Empty means no drag is pending. Otherwise this is a DragSize rectangle centred on the
        /// press point: with a 4x4 DragSize and a press at (100,50) it is (98,48,4,4), and the drag
        /// starts once the pointer leaves it.
        /// </summary>
        Rectangle m_dragBoxFromMouseDown = Rectangle.Empty;
        /// <summary>
        /// Row pressed to start a drag, or -1. It is kept only when that row was selected and not
        /// frozen.
        /// </summary>
        int m_rowIndexFromMouseDown = -1;
        /// <summary>
        /// Only holds a value inside OnDragDrop, between the hit test and the RowDragged call.
        /// </summary>
        int m_rowIndexOfItemUnderMouseToDrop = -1;
        /// <summary>
        /// Press position, compared with the release position in OnMouseUp to set m_isMouseDragged.
        /// </summary>
        Point m_mousePosInDown;
        /// <summary>
        /// Row under the pointer during a drag, or null. PaintDragRow draws its arrow at the top
        /// edge of this row, and OnDragOver only acts when the pointer reaches a different row.
        /// </summary>
        DataGridViewRow m_draggingOnRow = null;
        public DataGridViewEx()
        {
            // Double buffering is switched on for every instance. MyPaint buffers WM_PAINT on top
            // of this.
            bool doubleBuffered = this.DoubleBuffered;
            if (doubleBuffered != true) this.DoubleBuffered = true;
        }

        #region public method

        /// <summary>
        /// Indices are inclusive, so (1,2,3,4) spans 3 columns and 3 rows. Callers need right &gt;=
        /// left and bottom &gt;= top: a smaller bound gives a count of 0 or less, and the uint cast
        /// turns a negative count into a huge span.
        /// </summary>
        public void MergeCell(int leftColIndex,int topRowIndex,int rightColIndex, int bottomRowIndex)
        {
            DataGridViewCell currentCell = this[leftColIndex, topRowIndex];
            DataGridViewCell srcCell = null;
            // Only text box and combo box cells can be turned into mergeable cells. Any other cell
            // type makes the method return with nothing changed.
            if (currentCell is IMergableCell == false)
            {
                srcCell = currentCell;
                // Value and Tag are read before the cell is replaced, because the new cell starts
                // empty and the old one leaves the row.
                object val = currentCell.Value;
                object tag = currentCell.Tag;
                if (currentCell is DataGridViewTextBoxCell)
                    currentCell = new MergableDataGridViewTextBoxCell();
                else if (currentCell is DataGridViewComboBoxCell)
                    currentCell = new MergableDataGridViewComboBoxCell();
                else
                    return;
                currentCell.ValueType = srcCell.ValueType;
                currentCell.Value = val;//Important!
                currentCell.Tag = tag;//Important!
                // Setting the cell replaces it in the row. OnRowCellsChanged keeps the row's cell
                // count equal to ColumnCount on a grid that inserts instead.
                this[leftColIndex, topRowIndex] = currentCell;
            }
            IMergableCell cellMerged=(IMergableCell)currentCell;
            CellIsMergedEventArgs e=cellMerged.SpanTo((uint)(rightColIndex-leftColIndex+1),(uint)(bottomRowIndex-topRowIndex+1));
            if (e != null)
            {
                // When a cell was replaced, the old and new cells are paired in the event so
                // handlers can tell which object took its place.
                if (srcCell != null)
                    e.AddCellPair(srcCell, currentCell);
                if (this.CellIsMerged != null)
                    this.CellIsMerged(this, e);
            }
        }
        #endregion

        #region Override or overload Eventhandler
        /// <summary>
        /// Header cells (negative indices) pass through unchanged. For a MergedCell, the args are
        /// rebuilt with the owner's column and row, and the same X and Y. An owner row or column
        /// that is visible but scrolled out of view is made the first displayed one, with layout
        /// suspended while both scroll.
        /// </summary>
        DataGridViewCellMouseEventArgs TranslateCellMouseEventArgs(DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                DataGridViewCell cell = this[e.ColumnIndex, e.RowIndex];
                // If the cell is merged, notify the cell just care the event into owner cell!
                // Otherwise the owner cell will not receive the event.
                if (cell is MergedCell)
                {
                    cell = ((MergedCell)cell).OwnerCell;
                    e = new DataGridViewCellMouseEventArgs(cell.ColumnIndex, cell.RowIndex, e.X, e.Y, e);
                    this.SuspendLayout();
                    if (cell.OwningRow.Displayed == false && cell.OwningRow.Visible == true)
                        FirstDisplayedScrollingRowIndex = cell.RowIndex;
                    if (cell.OwningColumn.Displayed == false && cell.OwningColumn.Visible == true)
                        FirstDisplayedScrollingColumnIndex = cell.ColumnIndex;
                    this.ResumeLayout();
                }
            }
            return e;
        }

        /// <summary>
        /// Called before base.OnCellMouseDown so the base grid's stored press cell matches the
        /// translated args it is about to receive.
        /// </summary>
        private void SetPtMouseDownCell(int colIndex, int rowIndex)
        {
        	// Mono's grid has no such field (it keeps the mouse-down cell its own way): nothing to write there.
        	m_ptMouseDownCellField?.SetValue(this,new Point(colIndex,rowIndex));
        }

        /// <summary>
        /// x and y are offsets inside the cell. The private base method turns them into grid client
        /// coordinates.
        /// </summary>
        Point ConvertCellToGridCoord(int columnIndex,int rowIndex,int x,int y)
        {
            return (Point)m_convertCellToGridCoordMethod.Invoke(this, new Object[] { columnIndex, rowIndex, x, y });
        }

        /// <summary>
        /// A cell set into a row (row.Cells[i] = cell) takes the place of the cell there, as Windows Forms does it;
        /// Mono's cell collection inserts it instead, so the cell it pushed to the right is taken out again.
        /// </summary>
        protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
        {
            base.OnRowsAdded(e);
            // Each new row's cell collection gets the handler. The i < Rows.Count bound stops an
            // index past the end.
            for (int i = e.RowIndex; i < e.RowIndex + e.RowCount && i < Rows.Count; i++)
                Rows[i].Cells.CollectionChanged += OnRowCellsChanged;
        }

        /// <summary>
        /// Example: in a 3-column row, setting cell 1 on an inserting collection gives 4 cells. The
        /// new cell sits at index 1, and the displaced one at index 2 is removed. Where the set
        /// replaces the cell, the count stays at ColumnCount and nothing is removed.
        /// </summary>
        private void OnRowCellsChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            DataGridViewCellCollection cells = (DataGridViewCellCollection)sender;
            DataGridViewCell cell = e.Element as DataGridViewCell;
            if (e.Action == System.ComponentModel.CollectionChangeAction.Add && cell != null && cells.Count > ColumnCount && cell.ColumnIndex + 1 < cells.Count)
                cells.RemoveAt(cell.ColumnIndex + 1);
        }

        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            // The translated args are used for both the stored press cell and the base handler, so
            // editing and selection start on the owner cell.
            DataGridViewCellMouseEventArgs de = TranslateCellMouseEventArgs(e);
            SetPtMouseDownCell(de.ColumnIndex, de.RowIndex);
            base.OnCellMouseDown(de);
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // A click on a MergedCell is moved onto its owner. The offset inside the clicked cell
            // is measured from the column's left edge and the row's top edge, and that offset is
            // turned into grid coordinates relative to the owner cell. Example: a click at
            // (215,70) on a cell at ColumnX 200, RowY 60 becomes offset (15,10) from the owner's
            // corner.
            HitTestInfo hitTestInfo = HitTest(e.X, e.Y);
            if (hitTestInfo.Type != DataGridViewHitTestType.None && hitTestInfo.ColumnIndex >= 0 && hitTestInfo.RowIndex >= 0)
            {
                DataGridViewCell cell = this[hitTestInfo.ColumnIndex, hitTestInfo.RowIndex];
                if (cell is MergedCell)
                {
                    cell = ((MergedCell)cell).OwnerCell;
                    int x = e.X - hitTestInfo.ColumnX;
                    int y = e.Y - hitTestInfo.RowY;
                    Point p=ConvertCellToGridCoord(cell.ColumnIndex, cell.RowIndex, x, y);
                    e = new MouseEventArgs(e.Button,e.Clicks,p.X,p.Y,e.Delta);
                    hitTestInfo = HitTest(e.X, e.Y);

                }
            }
            base.OnMouseClick(e);
        }
        /// <summary>
        /// Rewrites the indices when they address a MergedCell, and returns true when the owner
        /// cell is not on screen, so callers can repaint. If detectMove is set and the current cell
        /// (read from the private ptCurrentCell) is already the owner, the move is taken as a key
        /// step out of the span. Otherwise it is redirected to the owner, if the owner is visible.
        /// Cells that are not MergedCell leave the indices alone and give false.
        /// </summary>
        protected bool GetRealCell(ref int columnIndex, ref int rowIndex, bool detectMove)
        {
            MergedCell mergedCell = this[columnIndex, rowIndex] as MergedCell;
            if (mergedCell != null)
            {
                DataGridViewCell actualSelectedCell = mergedCell.OwnerCell;
                Point previousSelection = (Point)m_ptCurrentCell.GetValue(this);
                int row = previousSelection.Y;
                int col = previousSelection.X;
                // Example for the down branch: an owner at row 4 with RowSpan 3 covers rows 4 to
                // 6. Stepping down lands on row 5, so rowIndex becomes 7, or stays 4 if 7 >=
                // RowCount. Stepping up gives row 3, clamped to 0. Left and right use ColSpan in
                // the same way.
                if (col == actualSelectedCell.ColumnIndex && row == actualSelectedCell.RowIndex && detectMove)
                {
                    // An unchanged column means the move was vertical. Comparing the old row with
                    // the target tells up from down.
                    if (col == columnIndex)//keyboard down or up
                    {
                        if (row > rowIndex)//really up
                        {
                            rowIndex = actualSelectedCell.RowIndex - 1;
                            if (rowIndex < 0) rowIndex = 0;
                        }
                        else
                        {//really down
                            uint rowSpan = ((IMergableCell)actualSelectedCell).RowSpan;
                            rowIndex = actualSelectedCell.RowIndex + (int)((IMergableCell)actualSelectedCell).RowSpan;
                            if (rowIndex >= this.RowCount)
                                rowIndex = actualSelectedCell.RowIndex;
                        }
                    }
                    else
                    {
                        if (col > columnIndex) //really left
                        {
                            columnIndex = actualSelectedCell.ColumnIndex - 1;
                            if (columnIndex < 0) columnIndex = 0;
                        }
                        else
                        {//really right
                            uint colSpan = ((IMergableCell)actualSelectedCell).ColSpan;
                            columnIndex = actualSelectedCell.ColumnIndex + (int)colSpan;
                            if (columnIndex >= this.ColumnCount)
                                columnIndex = actualSelectedCell.ColumnIndex;
                        }
                     }
                }
                else if (actualSelectedCell.Visible)
                {
                    columnIndex = actualSelectedCell.ColumnIndex;
                    rowIndex = actualSelectedCell.RowIndex;
                }
                return !actualSelectedCell.Displayed;
            }
            return false;
        }
        /// <summary>
        /// A deselect is first passed through with the raw indices, so the MergedCell itself is
        /// cleared. It is then repeated with the owner's indices. A select only reaches the base
        /// once, at the mapped position.
        /// </summary>
        protected override void SetSelectedCellCore(int columnIndex, int rowIndex, bool selected)
        {
            if (!selected)
                base.SetSelectedCellCore(columnIndex, rowIndex, selected);

            bool redraw = false;
            if (rowIndex >= 0 && columnIndex >= 0)
                redraw=GetRealCell(ref columnIndex, ref rowIndex, selected && !m_isMouseDown);
            

            // The base call uses the mapped indices. The repaint follows when the owner cell was
            // off screen.
            base.SetSelectedCellCore(columnIndex, rowIndex, selected);
            if (redraw) this.Invalidate();
        }
        // hack into the DataGridView class to ensure our 
        // overridden version of SetCurrentCellAddressCore is called only
        // when appropriate
        protected bool IsInSetCurrentCellAddressCore
        {
            get
            {
                // The private operation flags are a BitVector32, read through reflection on each
                // access.
                System.Object dataGridViewOper = m_dataGridViewOper.GetValue(this);
                BitVector32 v = (BitVector32)dataGridViewOper;
                bool ret = v[0x20000]; // DataGridView.dataGridViewOper_inSetCurrentCellAddressCore
                return ret;
            }
        }
        /// <summary>
        /// Step-over detection runs only for changes not caused by a click and made without the
        /// mouse held down. GetRealCell's return value is not used here, so no repaint follows.
        /// </summary>
        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            if (rowIndex >= 0 && columnIndex >= 0)
                GetRealCell(ref columnIndex, ref rowIndex,!throughMouseClick && !m_isMouseDown);
             return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
        }
        protected override void OnScroll(ScrollEventArgs e)
        {
            base.OnScroll(e);
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // To avioding flick when moving scrollbar, we need to
            // cancel default paint and paint by dobuble-buffer method.
            const int WM_PAINT = 0x000F;
            const int WM_ERASEBKGND = 0x0014;

            // When NativeMethods.User32.IsPresent is false, WM_PAINT falls through to the base
            // handler.
            if (m.Msg == WM_PAINT && NativeMethods.User32.IsPresent)
            {
                MyPaint(ref m);
                return;
            }
            else if (m.Msg == WM_ERASEBKGND)
                return;
            base.WndProc(ref m);
        }
        /// <summary>
        /// Holds the result of the last left or middle button release. Right clicks do not change
        /// it.
        /// </summary>
        public bool IsMouseDragged
        {
            get { return m_isMouseDragged; }
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A right click opens the grid's menu on the cells selected: Windows Forms' grid leaves the
            // selection as it is, Mono's would select the cell clicked.
            if (e.Button == MouseButtons.Right)
                return;
            m_mousePosInDown = e.Location;
            m_isMouseDown = true;
             if (this.AllowDrop)
            {
                // HitTest gives -1 for column headers and empty space, which means no drag
                // candidate.
                m_rowIndexFromMouseDown = HitTest(e.X, e.Y).RowIndex;
                if (m_rowIndexFromMouseDown != -1)
                {
                    DataGridViewRow cr = this.Rows[m_rowIndexFromMouseDown];
                    if (cr.Frozen || !cr.Selected)
                        m_rowIndexFromMouseDown = -1;
                    else
                    {
                        

                        // Remember the point where the mouse down occurred. 
                        // The DragSize indicates the size that the mouse can move 
                        // before a drag event should be started.                
                        Size dragSize = SystemInformation.DragSize;

                        // Create a rectangle using the DragSize, with the mouse position being
                        // at the center of the rectangle.
                        m_dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
                        // The base handler is skipped for a press on a selected row, so the grid
                        // does not act on the press and the selected rows stay selected for the
                        // drag.
                        return;
                    }
                }
                // Any press that cannot start a drag clears an earlier drag box, so a stale
                // rectangle cannot start one.
                if (m_rowIndexFromMouseDown < 0)
                    m_dragBoxFromMouseDown=Rectangle.Empty;
            }
            base.OnMouseDown(e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // If the mouse moves outside the rectangle, start the drag.
            if (this.AllowDrop && (e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // A drag needs the left button held, a pending drag box, and the pointer outside
                // it over a row header (ColumnIndex -1). The row dragged is the pressed row, not
                // the row under the pointer.
                if (m_dragBoxFromMouseDown != Rectangle.Empty&& !m_dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    HitTestInfo hitInfo = HitTest(e.X, e.Y);
                    if (hitInfo != null && hitInfo.RowIndex >= 0 && hitInfo.ColumnIndex == -1)
                    {
                        bool cancel = false;
                        DataGridViewRow cr = this.Rows[m_rowIndexFromMouseDown];
                        if (!cr.Frozen)
                        {
                            if (this.BeginDragDow != null)
                            {
                                this.BeginDragDow(cr, ref cancel);
                            }
                            // If a handler cancels, the drag box stays set and base.OnMouseMove
                            // runs. The next move outside the box asks BeginDragDow again.
                            if (!cancel)
                            {
                                m_draggingOnRow = this.Rows[HitTest(e.X, e.Y).RowIndex];
                                // Proceed with the drag-and-drop, passing in the list item.
                                DragDropEffects dropEffect = this.DoDragDrop(cr, DragDropEffects.Move);
                                m_dragBoxFromMouseDown = Rectangle.Empty;
                                m_rowIndexFromMouseDown = -1;
                                m_rowIndexOfItemUnderMouseToDrop = -1;
                                m_draggingOnRow = null;
                                return;
                            }
                        }
                    }
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            // DragEventArgs carries screen coordinates, so they are turned into client coordinates
            // before the hit test.
            Point gridPoint = this.PointToClient(new Point(drgevent.X, drgevent.Y));
            int idx=HitTest(gridPoint.X, gridPoint.Y).RowIndex;
            // Work is done only when the pointer reaches a new row, so staying over one row causes
            // no repeated scrolling or repainting.
            if (idx >= 0 && (m_draggingOnRow == null || m_draggingOnRow.Index!=idx))
            {
                DataGridViewRow draggingOnRow = this.Rows[idx];
                if (draggingOnRow.Frozen)
                {
                    int firstRow = this.FirstDisplayedScrollingRowIndex;
                    // Over a frozen row with scrolled-off rows between it and the first scrolling
                    // row, the target becomes the row just above the first displayed scrolling row
                    // and the view scrolls up by one. Example: frozen row 0 with first scrolling
                    // row 5 targets row 4 and scrolls to it. With no gap, the target is left
                    // unchanged.
                    if (firstRow > draggingOnRow.Index+1)
                    {
                        draggingOnRow = this.Rows[firstRow - 1];
                        if (!draggingOnRow.Frozen)
                        {
                            m_draggingOnRow = draggingOnRow;
                            this.FirstDisplayedScrollingRowIndex = draggingOnRow.Index;
                        }
                    }
                }
                else
                {
                    int lastRowIdx = this.Rows.GetLastRow(DataGridViewElementStates.Displayed);
                    // Over the last displayed row the view scrolls down one row. With rows 10 to
                    // 19 shown, hovering on 19 makes 11 the first. If the scroll position does not
                    // change, the grid is repainted so the arrow still moves.
                    if (lastRowIdx == idx && lastRowIdx < this.RowCount)
                    {
                        int firstRow = this.FirstDisplayedScrollingRowIndex;
                        m_draggingOnRow = draggingOnRow;
                        if (firstRow + 1 < this.RowCount)
                        {
                            FirstDisplayedScrollingRowIndex = firstRow + 1;
                            if (FirstDisplayedScrollingRowIndex != firstRow + 1)
                                Invalidate();
                        }
                    }
                    else
                    {
                        m_draggingOnRow = draggingOnRow;
                        Invalidate();
                    }
                }
            }
            // The effect is Move whatever data is being dragged.
            drgevent.Effect = DragDropEffects.Move;
            base.OnDragOver(drgevent);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            if (this.AllowDrop)
            {
                Point gridPoint = this.PointToClient(new Point(drgevent.X, drgevent.Y));
                // The drop row comes from the drop point and is -1 over a header or empty area.
                m_rowIndexOfItemUnderMouseToDrop =
                HitTest(gridPoint.X, gridPoint.Y).RowIndex;
                if ((drgevent.Effect == DragDropEffects.Move))
                {
                    // The source index passed on is the one recorded by this grid's own mouse
                    // press, and the row object is read from the drag data.
                    DataGridViewRow dragingRow = drgevent.Data.GetData(typeof(DataGridViewRow)) as DataGridViewRow;
                    if (RowDragged != null)
                        RowDragged( m_rowIndexFromMouseDown, m_rowIndexOfItemUnderMouseToDrop, dragingRow);
                }
                // Drag state is cleared before the base handler, so DragDrop event handlers see no
                // drag in progress.
                m_rowIndexOfItemUnderMouseToDrop = -1;
                m_rowIndexFromMouseDown = -1;
                m_dragBoxFromMouseDown = Rectangle.Empty;
                m_draggingOnRow = null;
              }
            base.OnDragDrop(drgevent);            
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // A press and release at the same point gives false. Any movement in between gives
            // true.
            m_isMouseDragged = m_isMouseDown && !m_mousePosInDown.Equals(e.Location);
            m_isMouseDown = false;
            base.OnMouseUp(e);
        }

        #endregion

        #region Renew
        protected void Redraw()
        {
            // Paints the base grid straight onto the window's Graphics outside WM_PAINT, without
            // the buffer or the drag arrow.
            Graphics g = Graphics.FromHwnd(this.Handle);
            base.OnPaint(new PaintEventArgs(g, this.ClientRectangle));
        }
        protected void PaintDragRow(Graphics g)
        {
            if (this.m_draggingOnRow == null) return;
            // The first pass walks visible frozen rows from the top of the data area, adding each
            // row's height to y. The second pass goes on from the first displayed scrolling row
            // over visible rows. GetFirstRow gives -1 when no row is frozen, which skips the first
            // pass.
            int row = this.Rows.GetFirstRow(DataGridViewElementStates.Frozen | DataGridViewElementStates.Visible);
            int y = ColumnHeadersHeight;
            DataGridViewElementStates state= DataGridViewElementStates.Frozen | DataGridViewElementStates.Visible;
            for(int i=0;i<2;i++)
            {
                while (row != -1)
                {
                    if (row == m_draggingOnRow.Index)
                    {
                        // A 6-pixel triangle at the left edge, centred on the target row's top
                        // boundary. With headers 25 high and one frozen row 22 high, a target on
                        // the first scrolling row puts the tip at (5,47). If the target is not
                        // found in either pass, nothing is drawn.
                        Point[] ptsArrow = { new Point(0, y - 3), new Point(0, y + 3), new Point(5, y) };
                        g.FillPolygon(Brushes.Black, ptsArrow);
                        return;
                    }
                    y += this.Rows[row].Height;
                    row = this.Rows.GetNextRow(row, state);
                }
                row = this.FirstDisplayedScrollingRowIndex;
                state= DataGridViewElementStates.Visible;
            }
            
        }

        protected void MyPaint(ref System.Windows.Forms.Message m)
        {
            IntPtr wParam = IntPtr.Zero;
            bool paintWM_PAINT = false;
                NativeMethods.PAINTSTRUCT ps=new global::Cyvovo.Novapoint.Core.UI.NativeMethods.PAINTSTRUCT();
            HandleRef hWnd = new HandleRef(this, this.Handle);
            bool releaseDC = false;
            try
            {
                Rectangle rect;
                // A zero WParam is a normal WM_PAINT. The BeginPaint and EndPaint pair validates
                // the update region so Windows stops resending the message. Painting then goes to
                // a DC from GetDC, which the finally block releases. A DC passed in WParam is
                // painted on and not released.
                if (m.WParam == IntPtr.Zero)
                {
                    wParam = NativeMethods.User32.BeginPaint(hWnd, ref ps);
                    NativeMethods.User32.EndPaint(hWnd, ref ps);
                    paintWM_PAINT = false;
                    wParam = NativeMethods.User32.GetDC(hWnd);
                    rect = this.ClientRectangle;
                    releaseDC = true;
                }
                else
                {
                    wParam = m.WParam;
                    rect = this.ClientRectangle;
                }
                // The whole client area is painted into the buffer: base content first, then the
                // drop arrow. Render copies it to the DC in one step.
                using (BufferedGraphics bg = BufferedGraphicsManager.Current.Allocate(wParam, this.ClientRectangle))
                {
                    PaintEventArgs pea = new PaintEventArgs(bg.Graphics, rect);
                    base.OnPaint(pea);
                    this.PaintDragRow(bg.Graphics);
                    bg.Render();
                }
            }
            finally
            {
                if (paintWM_PAINT)
                {
                    NativeMethods.User32.EndPaint(hWnd, ref ps); // EndPaint() must always be called once for each call to BeginPaint().                
                }
                if (releaseDC)
                    NativeMethods.User32.ReleaseDC(hWnd, wParam);

            }
        }
        #endregion

        #region override with public
        /// <summary>
        /// Exposes the protected key processing so outside code can feed key events to the grid.
        /// Returns true when the grid handled the key.
        /// </summary>
        public bool ProcessKey(System.Windows.Forms.KeyEventArgs e)
        {
            return this.ProcessDataGridViewKey(e);
        }
        public bool GetSelectionRange(out int startRow, out int endRow, out int startCol, out int endCol)
        {
            int selected;
            return GetSelectionRange(out startRow, out endRow, out startCol, out endCol, out selected);
        }
        /// <summary>
        /// Finds the bounding box of the selected cells, counting only cells that are not
        /// MergedCell. With no selection the starts stay at Int32.MaxValue and the ends at
        /// Int32.MinValue, and false is returned. Example: selected cells at (col 2,row 3) and (col
        /// 4,row 1) give rows 1 to 3 and columns 2 to 4.
        /// </summary>
        public bool GetSelectionRange(out int startRow, out int endRow, out int startCol, out int endCol,out int numSelectedCell)
        {
            startRow = Int32.MaxValue;
            endRow = Int32.MinValue;
            startCol = Int32.MaxValue;
            endCol = Int32.MinValue;
            numSelectedCell = 0;
            foreach (DataGridViewCell cell in this.SelectedCells)
            {
                if (!(cell is MergedCell))
                    numSelectedCell++;
                startRow = System.Math.Min(startRow, cell.RowIndex);
                endRow = System.Math.Max(endRow, cell.RowIndex);
                startCol = System.Math.Min(startCol, cell.ColumnIndex);
                endCol = System.Math.Max(endCol, cell.ColumnIndex);
            }
            return startRow <= endRow;
        }

        public void SetSortState(DataGridViewColumnSortMode sortMode)
        {
            // Every column gets the same SortMode.
            foreach (DataGridViewColumn col in this.Columns)
                col.SortMode=sortMode;
        }
        #endregion


        #region New feature
        /// <summary>
        /// Hides the base CancelEdit instead of overriding it, so it runs only through a
        /// DataGridViewEx reference. After the base cancel, EndEdit with InitialValueRestoration
        /// closes the editing control.
        /// </summary>
        public void CancelEdit()
        {
            base.CancelEdit();
            this.EndEdit(DataGridViewDataErrorContexts.InitialValueRestoration);
        }
        /// <summary>
        /// The setter writes the base grid's private field and does not sort. Like the other new
        /// members, it applies only through a DataGridViewEx reference.
        /// </summary>
        public new DataGridViewColumn SortedColumn
        {
            get
            {
                return base.SortedColumn;
            }
            set
            {
                m_sortedColumn.SetValue(this,value);
            }
        }
        public new SortOrder SortOrder
        {
            get
            {
                return base.SortOrder;
            }
            set
            {
                // Records the order only. No sorting takes place.
                m_sortOrder.SetValue(this, value);
            }
        }

        /// <summary>
        /// The end row is inclusive: an owner cell at row 4 with RowSpan 3 gives rows 4 to 6. Any
        /// cell that is not mergeable gives a single row.
        /// </summary>
        public void GetRowRange(DataGridViewCell cell, out int startRow, out int endRow)
        {
            startRow = cell.RowIndex;
            if (cell is IMergableCell)
                endRow = startRow + (int)((IMergableCell)cell).RowSpan - 1;
            else
                endRow = startRow;
        }

        #endregion

        #region Updated based on repoval faster
        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            base.OnCellValidating(e);
            // Runs after the base handlers. A failed validation during editing cancels the edit
            // only when focus is neither on the grid nor in its editing control.
            if (IsCurrentCellInEditMode && e.Cancel)
            {
                // Basically to support ESC key, so we have to cancel the edit mode when validated failed
                // The IsCurrentCellInEditMode will check the cell value validated or not, while user press ESC key,
                // if currnet editing value is not same as original value, the Framework will check whether the current
                // editing value was validate or not, if not validate, press ESC will correct to first and not cancel
                // the editing state, if validated, press ESC cancel will clear up the errorLayout.
                IntPtr focusWindowHandle = NativeMethods.User32.GetFocus();
                if (focusWindowHandle != this.Handle && !(this.EditingControl != null && this.EditingControl.Handle == focusWindowHandle))
                    this.CancelEdit();
            }
        }
        /// <summary>
        /// Each MergedCell is replaced by its owner cell, and List.Contains removes duplicates. The
        /// order follows SelectedCells, and each check scans the list.
        /// </summary>
        public List<DataGridViewCell> SelectedCellsWithoutMergedOne
        {
            get
            {
                List<DataGridViewCell> selected = new List<DataGridViewCell>();
                foreach (DataGridViewCell cell in this.SelectedCells)
                {
                    MergedCell mergedCell = cell as MergedCell;
                    if (mergedCell != null)
                    {
                        if (!selected.Contains(mergedCell.OwnerCell))
                            selected.Add(mergedCell.OwnerCell);
                    }
                    else if (!selected.Contains(cell))
                        selected.Add(cell);
                }
                return selected;
            }
        }
        /// <summary>
        /// Returns null when nothing is selected, otherwise (column,row) pairs with merged cells
        /// reported as their owners. The pairs are positions, so rows or columns added or removed
        /// before RestoreSelection shift what they point at.
        /// </summary>
        public List<KeyValuePair<Int32, Int32>> SaveSelections()
        {
            if (this.SelectedCells.Count > 0)
            {
                
                List<DataGridViewCell> cells = this.SelectedCellsWithoutMergedOne;
                List<KeyValuePair<Int32, Int32>> selList = new List<KeyValuePair<int, int>>(cells.Count);
                foreach (DataGridViewCell cell in cells)
                {
                    selList.Add(new KeyValuePair<Int32, Int32>(cell.ColumnIndex, cell.RowIndex));
                }
                return selList;
            }
            else
                return null;
        }
        public void RestoreSelection(List<KeyValuePair<Int32, Int32>> selList)
        {
            // The old selection is always cleared, so null leaves nothing selected. Pairs outside
            // the current grid are skipped.
            this.ClearSelection();
            if (selList != null)
            {
                foreach (KeyValuePair<Int32, Int32> pair in selList)
                {
                    if (pair.Key < 0 || pair.Key >= this.ColumnCount ||
                        pair.Value < 0 || pair.Value >= this.RowCount)
                        continue;
                    DataGridViewCell current = this[pair.Key, pair.Value] as DataGridViewCell;
                    current.Selected = true;
                }
            }
        }
        public bool SelectColumn(int startRow, int endRow = -1, int col = -1)
        {
            // An endRow of -1, or one past the end, means the last row. On an empty grid that
            // gives -1, so the method returns false.
            if (endRow == -1 || endRow >= this.RowCount) endRow = this.RowCount - 1;
            if (startRow > endRow)
                return false;
            if(-1==col)
            {
                // A col of -1 takes the current cell's column, and returns false when there is no
                // current cell.
                if (this.CurrentCell == null) return false;
                col = this.CurrentCell.ColumnIndex;
            }
            this.SuspendLayout();
            this.ClearSelection();
            // Selects rows startRow to endRow in one column, with merged cells replaced by their
            // owners. Example: SelectColumn(2) with 10 rows and the current cell in column 3
            // selects (3,2) to (3,9).
            for (int row = startRow; row <= endRow; row++)
            {
                DataGridViewCell cell = this[col, row] as DataGridViewCell;
                MergedCell mergedCell = cell as MergedCell;
                if (mergedCell != null) cell = mergedCell.OwnerCell;
                cell.Selected = true;
            }
            this.ResumeLayout();
            return true;
        }
        public KeyValuePair<Int32, Int32> SaveFirstDisplayCell()
        {
            // The key is the column and the value is the row, as in RestoreFirstDisplayCell.
            return new KeyValuePair<Int32, Int32>(this.FirstDisplayedScrollingColumnIndex, this.FirstDisplayedScrollingRowIndex);
        }
        public void RestoreFirstDisplayCell(KeyValuePair<Int32, Int32> savedPosition)
        {
            // The row is restored before the column. Both go through the clamping setters below.
            this.FirstDisplayedScrollingRowIndex = savedPosition.Value;
            this.FirstDisplayedScrollingColumnIndex = savedPosition.Key;
        }
        public new Int32 FirstDisplayedScrollingColumnIndex
        {
            get
            {
                return base.FirstDisplayedScrollingColumnIndex;
            }
            set
            {
                // Only the upper bound is clamped: with 5 columns, 8 becomes 4. Code in this
                // class, such as OnDragOver and TranslateCellMouseEventArgs, uses this clamped
                // version.
                if (value >= this.ColumnCount)
                    value = this.ColumnCount - 1;
                base.FirstDisplayedScrollingColumnIndex = value;
            }
        }
        public new Int32 FirstDisplayedScrollingRowIndex
        {
            get
            {
                return base.FirstDisplayedScrollingRowIndex;
            }
            set
            {
                // With 10 rows a value of 12 becomes 9. With no rows the value becomes -1 before
                // reaching the base setter.
                if (value >= this.RowCount)
                    value = this.RowCount - 1;
                base.FirstDisplayedScrollingRowIndex = value;
            }
        }

        #endregion
    }
}
