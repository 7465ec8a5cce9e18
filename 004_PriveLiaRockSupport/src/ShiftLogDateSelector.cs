/*
 * Shows a diary's shift log pages as a two-column virtual grid of date and shift count. The user
 * adds a page by typing in the top entry row, changes a page's shift count, deletes a page with
 * the button, and flips the sort order by clicking the header. m_VirtualData is the in-memory copy
 * of the diary's pages: PopulateTheGrid fills it from the diary newest first, the grid's Query
 * handlers read rows straight from it, and Commit writes it back to the diary and reloads it. Grid
 * row 0 is the header, row 1 is the empty entry row, and row r shows m_VirtualData[r - 2]. Load
 * hooks the Query and Save handlers; until then the grid holds only the single header row set in
 * InitGridProperties.
 */
using Syncfusion.Windows.Forms.Grid;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using structure;
using PriveLiaClassLibrary.Source;
using PriveLia.RockSupport.Properties;
using System.Linq;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// UserControl that handles and displays the dates and shift counts
    /// of the shift log pages in a diary
    /// </summary>
    public partial class ShiftLogDateSelector : UserControl
    {
        public event EventHandler<ShiftLogEventArgs> PropertyChanged;
        /// <summary>
        /// Raised with the args of the chosen page, or with null when a round was removed, a page
        /// was deleted, or the entry row or a row past the list is current.
        /// </summary>
        public event EventHandler<ShiftLogEventArgs> SelectionChanged;
        /// <summary>
        /// Raised after the page's DCMRemoveMe has been called but before the page is taken out of
        /// m_VirtualData, so handlers still find it in the list.
        /// </summary>
        public event EventHandler<ShiftLogEventArgs> DeletingItem;

        /// <summary>
        /// Serves both as the grid's column count (date and shift count, column 0 being the hidden
        /// row header) and as the shift count a new page gets when no older page exists.
        /// </summary>
        private readonly int m_ShiftLogColCount = 2;
        private Diary m_Diary;
        /// <summary>
        /// Last shift count set or used; reset to 2 when a deletion leaves the grid with no pages.
        /// </summary>
        private int m_NextShiftLogCount = 2; /* The minimum column count */
        /// <summary>
        /// Working copy of the diary's pages whose order is the display order, so any re-sort must
        /// be followed by a grid refresh to show it.
        /// </summary>
        private List<DiaryItem> m_VirtualData;
        private bool IsFirstTimeStartup;
        /// <summary>
        /// False means newest first, the order PopulateTheGrid produces; each header click flips
        /// it, and true means oldest first.
        /// </summary>
        private bool IsRevertedDirection;
        /// <summary>
        /// Remembered value of LogPageButtonIsEnabled, re-applied whenever a data row becomes
        /// current.
        /// </summary>
        private bool _deleteLogpageButtonEnabled = true;

        /// <summary>
        /// When set, date cells are drawn as plain text instead of a calendar, and every data cell
        /// is marked read only.
        /// </summary>
        public bool ReadOnly
        { get; set; }

        public ShiftLogDateSelector()
        {
            InitializeComponent();

            m_VirtualData = new List<DiaryItem>();
            txtDeletionNote.Text = Resource.strDeletionNote;
        }

        public bool LogPageButtonIsEnabled
        {
            // Keeps the value as well as applying it, so later cell moves that re-enable the
            // button on data rows honour it.
            set { m_DeleteLogpageButton.Enabled = _deleteLogpageButtonEnabled = value; }
        }
        public void FormClosing()
        {
        }

        public Diary Diary
        {
            get { return m_Diary; }
            set
            {
                // The delete button shows when GlobalData reports IsDCM or when the diary has no
                // DCM connections; otherwise the read-only deletion note shows in its place.
                bool dcmConn = false;
                m_Diary = value;
                if (GlobalData.GetSingleton().IsDCM)
                    dcmConn = true;
                else
                {
                    ArrayList conns = new ArrayList();
                    // Outside the IsDCM case the new diary must be non-null, since it is queried
                    // for connections here.
                    m_Diary.GetDCMConnections(conns);
                    if (conns.Count == 0)
                        dcmConn = true;
                }
                m_DeleteLogpageButton.Visible = dcmConn;
                txtDeletionNote.Visible = !dcmConn;
                // Refills m_VirtualData; the grid shows the new pages on its next repaint because
                // cells are fetched on demand.
                PopulateTheGrid();
            }
        }

        /// <summary>
        /// Removes the first round whose number equals blastnum, scanning pages in diary order,
        /// drops its blast symbol from the diary's active reference line and tells listeners the
        /// selection is gone; with no match nothing changes.
        /// </summary>
        public void DeleteRound(string blastnum)
        {
            foreach (DiaryItem item in ShiftWrapperUtil.GetDiaryItems(Diary))
            {
                var rounds = ShiftWrapperUtil.GetRounds(item);
                Round round = null;
                foreach (var r in rounds)
                {
                    if (r.GetRoundNumber() == blastnum)
                    {
                        round = r;
                        break;
                    }
                }

                if (round != null)
                {
                    rounds.Remove(round);
                    
                    Diary.GetActiveRefLine().RemoveBlastSymbol(blastnum);
                    // The edited list is written back to the page as a new ArrayList.
                    item.SetRounds(new ArrayList(rounds.ToArray()));
                    
                    OnSelectionChanged(null);

                    // Stops at the first page with a match, so rounds with the same number on
                    // other pages stay.
                    break;
                }
            }
        }

        /// <summary>
        /// Finds the page holding the round numbered blastnum, optionally moves the grid to that
        /// page's row, and raises SelectionChanged with the page and the round; returns false when
        /// no round matches.
        /// </summary>
        public bool EditBlastSymbol(string blastnum, bool bDoMove)
        {
            bool Editted = false;
            IEnumerable<DiaryItem> diaryItems = ShiftWrapperUtil.GetDiaryItems(Diary);
            foreach (DiaryItem item in diaryItems)
            {
                var rounds = ShiftWrapperUtil.GetRounds(item);
                foreach (Round round in rounds)
                {
                    if (round.GetRoundNumber() == blastnum)
                    {
                        // Check if indicies are valid
                        int gridindex = FindGridRow(item) + 1;
                        // FindGridRow gives the list index plus one, and the extra one here makes
                        // it a grid row: list index 3 gives grid row 5.
                        if (gridindex > 0 & bDoMove)
                        {
                            m_GridControl.Selections.Clear();
                            int colindex = m_GridControl.CurrentCell.ColIndex;
                            // With no current column the count column (2) is used.
                            if (colindex == -1)
                                colindex = m_ShiftLogColCount;
                            // Both moves carry ScrollInView, which makes
                            // m_DateGridControl_CurrentCellMoved return at once, so this method
                            // raises the selection itself below with the round included.
                            m_GridControl.CurrentCell.MoveTo(1, colindex, GridSetCurrentCellOptions.ScrollInView);
                            m_GridControl.CurrentCell.MoveTo(gridindex, colindex, GridSetCurrentCellOptions.ScrollInView);
                        }

                        ShiftLogEventArgs sLEA = new ShiftLogEventArgs(Diary, item, round);
                        OnSelectionChanged(sLEA);
                        Editted = true;
                        break;
                    }
                }
                if (Editted)
                    break;
            }
            return Editted;
        }

        /// <summary>
        /// Matches by calendar day rather than exact time and returns list index plus one, so a
        /// page not in the list gives 0.
        /// </summary>
        private int FindGridRow(DiaryItem di)
        {
            return m_VirtualData.FindIndex(item => item.GetDateTime().ToShortDateString() ==
                di.GetDateTime().ToShortDateString()) + 1;
        }

        /// <summary>
        /// Marks column 0 of iRow as selected, but the args raised come from the current cell,
        /// which this call does not move.
        /// </summary>
        public void SelectRow(int iRow, ShiftLogEventArgs sEA)
        {
            m_GridControl.Model.Selections.Clear();
            m_GridControl.Model.Selections.Add(GridRangeInfo.Cell(iRow, 0));
            ShiftLogEventArgs sEA1 = GetSelectedArgs();
            OnSelectionChanged(sEA1);
        }

        /// <summary>
        /// Returns the current cell's row, or -1 with no current cell, together with its args (null
        /// for header, entry row or rows past the list).
        /// </summary>
        public int GetCurrentRow(out ShiftLogEventArgs sEA)
        {
            ShiftLogEventArgs sEA1 = GetSelectedArgs();
            sEA = sEA1;
            if (m_GridControl.CurrentCell == null)
                return -1;
            else
                return m_GridControl.CurrentCell.RowIndex;
        }

        /// <summary>
        /// Rebuilds m_VirtualData from the diary, newest first; a null diary leaves the list as it
        /// is. Row positions taken before the call must be worked out again afterwards.
        /// </summary>
        public void PopulateTheGrid()
        {
            if (m_Diary != null)
            {
                m_VirtualData.Clear();
                ArrayList list = new ArrayList();
                m_Diary.GetDiaryItems(list);
                foreach (DiaryItem item in list)
                {
                    m_VirtualData.Add(item);
                }
                SortVirtualData();
            }
        }

        /// <summary>
        /// Sorts the virtual data in order of most recent to oldest
        /// </summary>
        private void SortVirtualData()
        {
            // Comparing d2 to d1 reverses the natural order, so later dates come first.
            m_VirtualData.Sort((d1, d2) => { return d2.GetDateTime().CompareTo(d1.GetDateTime()); });
        }

        private void OnPropertyChanged(ShiftLogEventArgs args)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, args);
        }

        private void OnSelectionChanged(ShiftLogEventArgs args)
        {
            if (SelectionChanged != null)
                SelectionChanged(this, args);
        }

        private void OnDeletingItem(ShiftLogEventArgs args)
        {
            // The page's DCMRemoveMe runs before listeners are called; args must carry a non-null
            // DiaryItem.
            args.DiaryItem.DCMRemoveMe();
            if (DeletingItem != null)
                DeletingItem(this, args);
        }

        private void ShiftLogDateSelector_Load(object sender, EventArgs e)
        {
            // Header row and column count are fixed first and the virtual handlers hooked next;
            // from then on row and column counts come from the Query handlers.
            InitGridProperties();
            InitGridCols();
            InitGridEvents();
            PopulateTheGrid();
            m_GridControl.Refresh();
            SizeGridCols();
            // Moving to the first data row without ScrollInView fires CurrentCellMoved, which
            // raises SelectionChanged for the newest page and enables the delete button.
            if (m_VirtualData.Count > 0)
            { m_GridControl.CurrentCell.MoveTo(2, 2); }
            m_GridControl.Refresh();
            this.Refresh();
        }

        private void InitGridCols()
        {
            // Header texts live in row 0 of columns 1 and 2.
            m_GridControl[0, 1].Text = Resource.strShiftLogDateColumnText;
            m_GridControl[0, 1].TextAlign = GridTextAlign.Center;
            m_GridControl[0, 2].Text = Resource.strShiftLogShiftsColumnText;
            m_GridControl[0, 2].TextAlign = GridTextAlign.Center;
        }

        private void InitGridProperties()
        {
            m_GridControl.ListBoxSelectionMode = SelectionMode.One;
            m_GridControl.Cols.Hidden[0] = true; // Hide the row headers * |
            // Only the header is a stored row; once QueryRowCount is hooked the grid adds the
            // entry row and one row per page.
            m_GridControl.RowCount = 1; // We only have 1 row, the header |
            m_GridControl.ColCount = m_ShiftLogColCount;
            m_GridControl.HScroll = false;
            m_GridControl.Model.Options.WrapCell = true;
        }

        private void InitGridEvents()
        {
            m_GridControl.QueryCellInfo += new GridQueryCellInfoEventHandler(m_DateGridControl_QueryCellInfo);
            m_GridControl.QueryRowCount += new GridRowColCountEventHandler(m_DateGridControl_QueryRowCount);
            m_GridControl.QueryColCount += new GridRowColCountEventHandler(m_DateGridControl_QueryColCount);
            m_GridControl.SaveCellInfo += new GridSaveCellInfoEventHandler(m_DateGridControl_SaveCellInfo);
        }

        /// <summary>
        /// Splits the usable width 49 to 51 between the date and count columns: width 204 with no
        /// vertical scrollbar leaves 200, giving 98 and 102.
        /// </summary>
        private void SizeGridCols()
        {
            int iGridWidth = this.m_GridControl.Width;
            iGridWidth -= 4;
            if (m_GridControl.VScrollBar.Enabled == true)
                iGridWidth -= SystemInformation.VerticalScrollBarWidth;
            int iCol1Width;
            m_GridControl.ColWidths[1] = iCol1Width = (int)(iGridWidth / 100.0 * 49);
            m_GridControl.ColWidths[2] = iGridWidth - iCol1Width;
        }

        /// <summary>
        /// Called when an edited cell is committed. Row 1 creates a new page, rows 2 onward change
        /// an existing page, and the header and column 0 are ignored. e.Handled is set at the end
        /// and on a declined count reduction, so the grid keeps no value of its own and redraws
        /// every cell from m_VirtualData; the early returns for unreadable input skip that.
        /// </summary>
        private void m_DateGridControl_SaveCellInfo(object sender, GridSaveCellInfoEventArgs e)
        {
            if (m_VirtualData == null)
                return;

            try
            {
                // Check if cell has been saved to is a valid (i.e. not a header cell!)
                if (e.ColIndex > 0 && e.RowIndex > 0)
                {
                    bool modified = false;
                    bool changeSelection = false;
                    // Stays the current time when the entry is typed in the count column, so that
                    // path uses now as the new page's date.
                    DateTime dt = DateTime.Now;
                    int n = m_NextShiftLogCount;
                    if (e.RowIndex == 1) // New row in the grid
                    {
                        if (e.ColIndex == 1) // The date
                        {
                            // Get the date string
                            dt = GetDateTimeFromString(e.Style.CellValue.ToString());
                            if (dt == DateTime.MinValue)
                                return;
                        }
                        else if (e.ColIndex == 2) // The shift count
                        {
                            n = GetNFromString(e.Style.CellValue.ToString());
                            if (n == -1)
                                return;
                        }

                        // Finds the newest page older than dt. The new page sorts just before it,
                        // so after insertion it sits at that list index and at grid row idx + 2;
                        // m_GridControl_CurrentCellActivated uses that row to send the cursor to
                        // the new page's count cell.
                        int idx = FindIndexOfClosestPriorDate(dt);
                        newRowIndex = idx + 2;
                        // The shift count is copied from that older page, or set to 2 when none
                        // exists, so a count typed into the entry row is replaced here.
                        if (idx >= 0)
                        {
                            n = m_VirtualData[idx].CountShifts();
                        }
                        else
                        {
                            n = m_ShiftLogColCount;
                        }

                        // On success the grid has been reloaded and the current cell moved to the
                        // new page's row.
                        if (CreateNewDiaryItem(dt, n))
                            modified = true;
                    }
                    else if (e.RowIndex < m_VirtualData.Count + 2) // The user is editing an existing cell
                    {
                        // Row r maps to list index r - 2; the bound check above keeps rows past
                        // the last page out.
                        DiaryItem item = m_VirtualData[e.RowIndex - 2];
                        if (e.ColIndex == 1) // The date
                        {
                            dt = GetDateTimeFromString(e.Style.CellValue.ToString());
                            if (ValidateDateTime(dt))
                            {
                                m_GridControl.Refresh();
                                modified = true;
                            }
                        }
                        else if (e.ColIndex == 2) // The Count
                        {
                            n = GetNFromString(e.Style.CellValue.ToString());
                            // Counts from 1 to 4 are accepted.
                            if (ValidateShiftLogCount(n))
                            {
                                // Lowering the count asks for confirmation first; declining marks
                                // the save handled and returns, so the cell shows the old count
                                // again on repaint.
                                if (n < item.CountShifts())
                                {
                                    // This can cause data loss, so ask user to confirm
                                    this.Focus();
                                    DialogResult result = MessageBox.Show(this,
                                        Resource.strShiftLogReduceShiftCount,
                                        Resource.strDialogName,
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question);

                                    if (result != DialogResult.Yes)
                                    {
                                        e.Handled = true;
                                        return;
                                    }
                                }
                                item.SetShiftCount(n);
                                m_NextShiftLogCount = n;
                                modified = true;
                                // Selection is raised again for the current cell so listeners get
                                // the page with its new count.
                                changeSelection = true;
                            }
                            else
                            {
                                RockSupportMessageBox.Show(Resource.strShiftLogValidShiftCountInput);
                            }
                        }
                    }
                    if (modified)
                        m_GridControl.Refresh();
                    if (changeSelection)
                    {
                        ShiftLogEventArgs sEA = GetSelectedArgs();
                        OnSelectionChanged(sEA);
                    }
                }
            }
            catch
            {
            }
            // Any exception above is swallowed, so a failed save still reaches this line and the
            // grid discards the typed value.
            e.Handled = true;
        }

        /// <summary>
        /// Parses an integer with the current culture; on failure shows a message and returns -1,
        /// which callers treat as rejected (a typed -1 also gives -1, but without the message).
        /// </summary>
        private static int GetNFromString(string value)
        {
            int n = -1;
            try
            {
                n = int.Parse(value);
            }
            catch (Exception)
            {
                RockSupportMessageBox.Show(Resource.strShiftLogFailedParsingInt);
            }
            return n;
        }

        /// <summary>
        /// Takes a date time string and tries to convert it
        /// </summary>
        /// <param name="tmp"></param>
        /// <returns></returns>
        private static DateTime GetDateTimeFromString(string tmp)
        {
            // Convert.ToDateTime follows the current culture; an unreadable string shows a message
            // and yields DateTime.MinValue, which the entry-row path treats as a cancel.
            DateTime dt = DateTime.MinValue;
            try
            {
                dt = Convert.ToDateTime(tmp);
            }
            catch (Exception)
            {
                RockSupportMessageBox.Show(Resource.strShiftLogFailedReadingInputDate);
                return DateTime.MinValue;
            }
            return dt;
        }

        /// <summary>
        /// Valid range is 1 to 4 inclusive: 0 and 5 fail, 1 and 4 pass.
        /// </summary>
        private bool ValidateShiftLogCount(int count)
        {
            bool valid = false;
            if (count < 1)
            {
                valid = false;
            }
            else if (count > 4)
            {
                valid = false;
            }
            else
            {
                valid = true;
            }
            return valid;
        }

        /// <summary>
        /// Creates a new Diary Item containing no rounds, maps etc - only the date and the shift count
        /// </summary>
        /// <param name="dt">The date to have rounds / maps added to it in the future</param>
        /// <returns>True if created, else false</returns>
        private bool CreateNewDiaryItem(DateTime dt, int n)
        {
            // Adding is refused when the parent editing form has more than one shift log file,
            // then the count (1 to 4) and the day are checked; each failure shows a message and
            // returns false.
            var geologyEditingForm = ParentForm as GeologyEditingForm;
            if (geologyEditingForm != null && geologyEditingForm.ShiftLogFileNames != null && 1 < geologyEditingForm.ShiftLogFileNames.Count)
            {
                //Do not allow adding the new item to multiple diaries
                MessageBox.Show(geologyEditingForm, Resource.strShiftLogAddDateToMultipleDiariesError, Resource.strShiftLogAddDateToMultipleDiariesHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (!ValidateShiftLogCount(n))
            {
                RockSupportMessageBox.Show(Resource.strShiftLogValidShiftCountInput);
                return false;
            }
                
            if (!ValidateDateTime(dt)) return false;
            // The new page is appended unsorted; Commit writes the list to the diary and reloads
            // it newest first, which puts the page at its sorted position.
            AddToVirtualData(dt, n);
            m_NextShiftLogCount = n;
            Commit();
            PopulateTheGrid();
            // Find the corresponding row of the item just created in the grid
            int gridRow = FindRowFromDate(dt);
            // The typed text in the entry row is dropped, and the current cell goes to column 0 of
            // the new row so that row is current without opening an editor.
            m_GridControl.CurrentCell.CancelEdit();
            m_GridControl.CurrentCell.MoveTo(gridRow, 0);
            m_GridControl.CurrentCell.SetCurrentCellNoActivate(gridRow, 0);
            m_GridControl.Refresh();
            return true;
        }

        /// <summary>
        /// Looks for an exact DateTime match, time included, and returns its grid row (index + 2);
        /// with no match it returns m_VirtualData.Count.
        /// </summary>
        private int FindRowFromDate(DateTime dt)
        {
            int i = 0; // Holds the index in the virtual array
            for (; i < m_VirtualData.Count; i++)
            {
                DateTime dt1 = m_VirtualData[i].GetDateTime();
                if (dt == m_VirtualData[i].GetDateTime())
                {
                    return i + 2; // Grid row index is index + 2
                }
            }
            return i; // Not found :(
        }

        /// <summary>
        /// Finds the index of the closest prior date and time (i.e. older than dt)
        /// </summary>
        /// <param name="dt">The DateTime to search for</param>
        /// <returns>The index of the closest prior date to dt</returns>
        ///
        private int FindIndexOfClosestPriorDate(DateTime dt)
        {
            int iResult = -1; // Indicates that there was no prior DateTime
            // Walks from the end to the start and keeps overwriting iResult, so the lowest index
            // with an older date wins. In the newest-first order that is the nearest older page:
            // with pages on days 10, 5 and 1 and dt on day 7, indices 2 then 1 match and 1 is
            // returned. After a header click has reversed the order, the lowest matching index is
            // the oldest page instead.
            for (int i = m_VirtualData.Count - 1; i >= 0; i--)
            {
                DateTime tmp = m_VirtualData[i].GetDateTime();
                if (dt > tmp)
                {
                    iResult = i;
                }
            }
            return iResult;
        }

        private void AddToVirtualData(DateTime dt, int n)
        {
            AddToVirtualData(dt, n, m_Diary);
        }

        /// <summary>
        /// Builds a page with the date and count, tags each of its shifts with the task name looked
        /// up from parent's diary GUID, and appends it to m_VirtualData.
        /// </summary>
        private void AddToVirtualData(DateTime dt, int n, Diary parent)
        {
            DiaryItem item = new DiaryItem(parent);
            item.SetDateTime(dt); // Set the dateTime, but don't 'save' yet
            item.SetShiftCount(n);

            string taskGuid = parent.GetDiaryGUID();
            string taskName = Structure.GetTaskName(taskGuid);
            ArrayList shifts = new ArrayList();
            item.GetShifts(shifts);
            foreach (Shift shift in shifts)
            {
                shift.SetParentTaskName(taskName);
            }

            m_NextShiftLogCount = n;
            m_VirtualData.Add(item);

            // When parent is not the diary shown here, the page is also queued in the editing form
            // under parent's GUID; through the one-argument overload parent is m_Diary, so this
            // branch is skipped.
            var geologyEditingForm = ParentForm as GeologyEditingForm;
            if (geologyEditingForm != null && taskGuid != this.Diary.GetDiaryGUID())
            {
                //Each item we add to a different diary must be moved to their correct diary later,
                //because only the diary clicked at the creation in GeologyEditingFORM is saved when accepting
                if (!geologyEditingForm.DiaryItemsToBeMovedToCorrectDiary.ContainsKey(taskGuid))
                    geologyEditingForm.DiaryItemsToBeMovedToCorrectDiary[taskGuid] = new ArrayList();
                geologyEditingForm.DiaryItemsToBeMovedToCorrectDiary[taskGuid].Add(item);
            }
        }

        /// <summary>
        /// Commits m_VirtualData back to m_Diary
        /// </summary>
        private void Commit()
        {
            // Writes the whole list into the diary, replacing its items, then reloads
            // m_VirtualData from the diary so order and contents match what was stored.
            ArrayList list = new ArrayList(m_VirtualData.ToArray());
            m_Diary.SetDiaryItems(list);
            PopulateTheGrid();
        }

        /// <summary>
        /// Checks that no shift log already exists for the date
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private bool ValidateDateTime(DateTime dt)
        {
            // Compares short date strings, so the time of day is ignored and two entries on the
            // same day count as duplicates; a duplicate shows a message.
            foreach (DiaryItem item in m_VirtualData)
            {
                if (dt.ToShortDateString() == item.GetDateTime().ToShortDateString())
                {
                    RockSupportMessageBox.Show(Resource.strShiftLogDateEntryDuplicateMessage);
                    return false;
                }
            }
            return true;
        }

        private bool CreateNewDiaryItem(DateTime dt)
        {
            // Uses the default shift count of 2.
            return CreateNewDiaryItem(dt, 2);
        }

        private void m_DateGridControl_QueryColCount(object sender, GridRowColCountEventArgs e)
        {
            // Once the list exists this always reports two columns, column 0 being hidden.
            if (m_VirtualData == null)
            {
                e.Count = 0;
            }
            else
            {
                e.Count = m_ShiftLogColCount;
            }
            e.Handled = true;
        }

        private void m_DateGridControl_QueryRowCount(object sender, GridRowColCountEventArgs e)
        {
            // With 3 pages the count is 4, giving rows 0 to 4: header, entry row, and pages in
            // rows 2 to 4.
            if (m_VirtualData == null)
            {
                e.Count = 0;
            }
            else
            {
                e.Count = m_VirtualData.Count + 1; //+1 for added row in beginning
            }
            e.Handled = true;
        }
        /// <summary>
        /// Supplies each cell's style and value on demand from m_VirtualData. The entry row (row 1)
        /// gets the editable date style but no value; page rows also get alternating backgrounds,
        /// the date and the shift count.
        /// </summary>
        private void m_DateGridControl_QueryCellInfo(object sender, GridQueryCellInfoEventArgs e)
        {
            if (m_VirtualData == null)
                return;

            // An editable date cell is a calendar drop-down holding a DateTime; read-only mode
            // shows a formatted string instead.
            string cellType = "MonthCalendar";
            Type valueType = typeof(DateTime);
            if (ReadOnly)
            {
                cellType = "Text";
                valueType = typeof(string);
            }

            var geologyEditingForm = ParentForm as GeologyEditingForm;
            // With more than one shift log file in the parent form, counts are shown as text
            // followed by a read-only marker.
            bool multipleShiflogDiaries = geologyEditingForm != null && geologyEditingForm.ShiftLogFileNames != null && 1 < geologyEditingForm.ShiftLogFileNames.Count;


            // Start by setting styles on rows other than the new row at the top
            if (e.RowIndex > 0 && e.ColIndex > 0)
            {
                e.Style.BackColor = Color.White;
                e.Style.ReadOnly = ReadOnly;
                if (e.ColIndex == 1)
                {
                    e.Style.CellType = cellType;
                    e.Style.CellValueType = valueType;
                    e.Style.Format = "dd.MM.yyyy";
                    e.Style.HorizontalAlignment = GridHorizontalAlignment.Right;
                    e.Style.ShowButtons = GridShowButtons.ShowCurrentCell;

                }
            }
            // Paint & Style all the LogPage rows
            if (e.RowIndex > 1 && e.ColIndex > 0)
            {
                if (e.RowIndex != 0) // Make sure nothing within the header row is affected
                {
                    // Row 2 and the other even rows get the light blue tint, odd rows stay white.
                    if ((e.RowIndex - 1) % 2 == 0)
                    {
                        e.Style.BackColor = Color.White;
                    }
                    else
                    {
                        e.Style.BackColor = Color.FromArgb(245, 245, 255);
                    }
                }
                
                if (e.ColIndex == 1)
                {
                    e.Style.CellType = cellType;
                    e.Style.CellValueType = valueType;
                    e.Style.Format = "dd.MM.yyyy";
                    e.Style.HorizontalAlignment = GridHorizontalAlignment.Right;
                    e.Style.ShowButtons = GridShowButtons.ShowCurrentCell;
                }
                DiaryItem item;
                if (e.ColIndex == 1)
                {
                    // Row r reads page r - 2; QueryRowCount keeps the row count at the page count
                    // plus one, which bounds r.
                    item = m_VirtualData[e.RowIndex - 2];

                    if (ReadOnly)
                        e.Style.CellValue = item.GetDateTime().ToString("dd.MM.yyyy");
                    else
                        e.Style.CellValue = item.GetDateTime();
                }
                else
                {
                    item = m_VirtualData[e.RowIndex - 2];
                    if (multipleShiflogDiaries)
                    {
                        e.Style.CellType = "Text";
                        e.Style.CellValueType = typeof(string);
                        e.Style.ReadOnly = ReadOnly;
                        e.Style.CellValue = $"{item.CountShifts()} ({Resource.strReadOnly})";
                    }
                    else
                        e.Style.CellValue = item.CountShifts();
                    e.Style.HorizontalAlignment = GridHorizontalAlignment.Center;
                }
            }
        }

        /// <summary>
        /// Gets the args tied to the currently selected GridCell
        /// on the date selector grid
        /// </summary>
        /// <returns>A ShiftLogEventArgs or null if a new row is selected</returns>
        public ShiftLogEventArgs GetSelectedArgs()
        {
            ShiftLogEventArgs args = null;
            // Header (0), entry row (1) and no current cell (-1) give null; an index past the list
            // is caught and also gives null. The args carry no round.
            int iRow = m_GridControl.CurrentCell.RowIndex;
            // Cancel if the new row is the currently selected
            if (iRow != -1 && iRow != 0 && iRow != 1)
            {
                try
                {
                    args = new ShiftLogEventArgs(m_Diary, m_VirtualData[iRow - 2]);
                    args.Row = iRow;
                }
                catch (Exception)
                {
                    // Index out of range
                }
            }
            return args;
        }

        /// <summary>
        /// Gets the args tied to the given row on the date
        /// selector grid
        /// </summary>
        /// <returns>A ShiftLogEventArgs or null if malformed</returns>
        private ShiftLogEventArgs GetSelectedArgsStartup(int r)
        {
            // Works like GetSelectedArgs but for a given row, and adds the page's first round when
            // it has one; row 1 maps to index -1, which the catch turns into null.
            ShiftLogEventArgs args = null;
            if (r != -1 && r != 0)
            {
                try
                {
                    var rounds = ShiftWrapperUtil.GetRounds(m_VirtualData[r - 2]);
                    if (rounds.Count == 0)
                    {
                        args = new ShiftLogEventArgs(m_Diary, m_VirtualData[r - 2]);
                    }
                    else
                    {
                        args = new ShiftLogEventArgs(m_Diary, m_VirtualData[r - 2], rounds[0]);
                    }
                    args.Row = r;
                }
                catch (Exception)
                {
                    // Index out of range
                }
            }
            return args;
        }

        private void m_DeleteLogpageButton_Click(object sender, EventArgs e)
        {
            // The top of the active selected range is taken as the row to delete; the entry row
            // has empty date text and is skipped below.
            GridRangeInfoList gridRangeInfoList = m_GridControl.Selections.GetSelectedRows(true, true);
            if (gridRangeInfoList.Count > 0)
            {
                int iSelectedRow = gridRangeInfoList.ActiveRange.Top;
                if (iSelectedRow > 0 && m_VirtualData.Count > 0)
                {
                    string dateStr = m_GridControl[iSelectedRow, 1].Text;
                    if ("" != dateStr)
                    {
                        string shiftLogDeletionQuestion = string.Format(Resource.strShiftLogDeleteShiftQuestion.Replace("\\n","\n"), dateStr);
                        var geologyEditingForm = ParentForm as GeologyEditingForm;
                        // Deleting is refused with an error when the parent form holds more than
                        // one shift log file.
                        if (geologyEditingForm != null && geologyEditingForm.ShiftLogFileNames != null && 1 < geologyEditingForm.ShiftLogFileNames.Count)
                        {
                            shiftLogDeletionQuestion = Resource.strShiftLogDeleteShiftMultipleDiariesQuestion;
                            MessageBox.Show(ParentForm, shiftLogDeletionQuestion, Resource.strShiftLogDeleteMultipleDateHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        DialogResult result = MessageBox.Show(ParentForm,
                            shiftLogDeletionQuestion,
                            Resource.strShiftLogDeleteShiftHeader,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question);

                        if (result == DialogResult.Yes)
                        {
                            // The page is kept before removal so DeletingItem handlers and the
                            // date recording below still have it.
                            var diaryItem = m_VirtualData[iSelectedRow - 2];
                            OnDeletingItem(new ShiftLogEventArgs(Diary, diaryItem));
                            m_VirtualData.RemoveAt(iSelectedRow - 2);
                            if (geologyEditingForm != null)
                            {
                                //Collect the dates for the shiftlog pages (sub tables) to be deleted from the correct diary files.
                                DateTime dt = diaryItem.GetDateTime();
                                // Packs the date into one integer whose digits read year, month,
                                // day (YYYYMMDD).
                                int iDate = dt.Year * 10000 + dt.Month * 100 + dt.Day;
                                geologyEditingForm.DiaryItemsToBeDeleted.Add(iDate);
                            }
                            OnSelectionChanged(null);
                            // Commit writes the shortened list to the diary and reloads it newest
                            // first.
                            Commit();
                            PopulateTheGrid();
                            m_GridControl.Refresh();
                            // RowCount is the page count plus one, so 1 means no pages remain and
                            // the next new page defaults to two shifts.
                            if (m_GridControl.RowCount == 1)
                            {
                                m_NextShiftLogCount = 2;
                            }
                            // Re-enabled by CurrentCellMoved when the move below lands on a data
                            // row.
                            m_DeleteLogpageButton.Enabled = false;

                            // The reload put pages newest first, so the reversed direction is
                            // restored when it was active.
                            if (m_VirtualData.Count > 1)
                            {
                                if (IsRevertedDirection)
                                {
                                    m_VirtualData.Sort((d1, d2) => { return d1.GetDateTime().CompareTo(d2.GetDateTime()); });
                                }
                                else
                                {
                                    m_VirtualData.Sort((d1, d2) => { return d2.GetDateTime().CompareTo(d1.GetDateTime()); });
                                }
                                m_GridControl.Refresh();
                            }
                            
                            if (m_VirtualData.Count > 0)
                            {
                                // Keeps the same row so the following page moves up under the
                                // cursor, except after deleting the last row: with 3 pages in rows
                                // 2 to 4, deleting row 4 leaves 2 pages, and 2 < 3 moves to row 3.
                                if (m_VirtualData.Count < iSelectedRow - 1)
                                {
                                    m_GridControl.CurrentCell.MoveTo(iSelectedRow - 1, 2);
                                }
                                else
                                {
                                    m_GridControl.CurrentCell.MoveTo(iSelectedRow, 2);
                                }
                                
                            }
                        }
                    }
                }
            }
        }

        private void ShiftLogDateSelector_SizeChanged(object sender, EventArgs e)
        {
            // Column widths follow the control's size.
            SizeGridCols();
        }

        private void m_DateGridControl_CurrentCellMoved(object sender, GridCurrentCellMovedEventArgs e)
        {
            // Moves requested with ScrollInView, as in EditBlastSymbol, are ignored so they raise
            // no selection of their own.
            if (e.Options.ToString().Contains("ScrollInView"))
                return;

            if (m_VirtualData.Count == 0)
            {
                m_DeleteLogpageButton.Enabled = false;
                return;
            }

            // A click on the header row toggles the sort direction; only m_VirtualData is
            // re-sorted, not the diary.
            if (m_GridControl.CurrentCell.RowIndex == 0)
            {
                IsRevertedDirection = !IsRevertedDirection;
                if (IsRevertedDirection)
                {
                    m_VirtualData.Sort((d1, d2) => { return d1.GetDateTime().CompareTo(d2.GetDateTime()); });
                }
                else
                {
                    m_VirtualData.Sort((d1, d2) => { return d2.GetDateTime().CompareTo(d1.GetDateTime()); });
                }

                m_GridControl.Refresh();
            }
            else if (m_GridControl.CurrentCell.RowIndex > 1 && m_GridControl.CurrentCell.RowIndex <= m_VirtualData.Count + 1)
            {
                // Data rows raise their page and apply the stored button state.
                ShiftLogEventArgs sEA = GetSelectedArgs();
                OnSelectionChanged(sEA);
                m_DeleteLogpageButton.Enabled = _deleteLogpageButtonEnabled;
            }
            else
            {
                // The entry row or any row past the list selects nothing and disables deletion.
                m_DeleteLogpageButton.Enabled = false;
                OnSelectionChanged(null);
            }

            if (IsFirstTimeStartup)
            {
                // When set, the first data row is raised as well, together with its first round.
                ShiftLogEventArgs sEA = GetSelectedArgsStartup(2);
                OnSelectionChanged(sEA);
                m_DeleteLogpageButton.Enabled = _deleteLogpageButtonEnabled;
            }

            m_GridControl.Focus();
        }

        private void m_GridControl_Leave(object sender, EventArgs e)
        {
            // Ends an open edit when focus leaves, so the typed value goes through
            // m_DateGridControl_SaveCellInfo.
            m_GridControl.EndEdit();
        }

        /// <summary>
        /// Grid row of the latest count cell activated, or of a just-added page; 0 means none yet.
        /// </summary>
        int newRowIndex = new int();
        /// <summary>
        /// When the count cell of the entry row becomes active and newRowIndex is set, the cursor
        /// is sent on to the count cell of that row; activating any other count cell records its
        /// row in newRowIndex.
        /// </summary>
        private void m_GridControl_CurrentCellActivated(object sender, EventArgs e)
        {
            //Current cell moved to shiftlog count column
            if (2 == m_GridControl.CurrentCell.ColIndex)
            {
                if (1 == m_GridControl.CurrentCell.RowIndex)
                {
                    if (0 != newRowIndex)
                    {
                        m_GridControl.CurrentCell.MoveTo(newRowIndex, 2);
                        m_GridControl.CurrentCell.Activate(newRowIndex, 2);
                    }
                }
                else
                {
                    newRowIndex = m_GridControl.CurrentCell.RowIndex;
                }
            }
        }
    }
}
