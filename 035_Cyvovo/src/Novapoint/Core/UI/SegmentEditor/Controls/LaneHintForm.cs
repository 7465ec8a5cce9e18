/*
 * Shows a borderless, top-most popup that suggests lane codes while a grid cell is edited, and
 * writes the chosen code into that cell. show stores the grid, cell, code dictionary and editor
 * control, places the popup at the static coordinates, fills the list and shows it owned by the
 * grid. Becoming visible hooks the main form's Deactivate event and registers the form as an
 * application-wide message filter; hiding undoes both and clears the stored references. While
 * visible, PreFilterMessage moves the selection on arrow keys, splices the selected code into the
 * caret's segment on Enter, re-filters on key-up and commits and closes on outside clicks. A
 * nested comparer orders items by a leading number, then by the remaining text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Novapoint.Core.UI.NativeMethods;
using System.Drawing;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;
using DevExpress.XtraGrid.Columns;


namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controls
{
	/// <summary>
    /// 选择车道的输入框
	/// </summary>
	public class LaneHintForm : Form, IMessageFilter
    {
        /// <summary>
        /// Grid that owns the edited cell; set by show and cleared on hide, and PreFilterMessage
        /// handles keys and clicks only while it is non-null.
        /// </summary>
        protected DataGridViewEx m_parentGrid = null;
        protected DataGridViewCell m_editingCell = null;

        /// <summary>
        /// Shared instance, created when the type is first used.
        /// </summary>
        public static LaneHintForm Ins = new LaneHintForm();
        /// <summary>
        /// Inserted between the old value and a double-clicked code, e.g. "A1" plus "B2" gives
        /// "A1|B2".
        /// </summary>
        private const string LaneJointDilimiter = "|";
        private SegmentEditorControl m_control;
        private Dictionary<string, string> m_laneCodes;
        /// <summary>
        /// Static, so a position set through either property applies to any instance; it is read by
        /// the Load handler and by show.
        /// </summary>
        private static int m_top;
        private static int m_left;

        private ListView m_laneSuggestList;
        /// <summary>
        /// Both '|' and '#' split the edited text into segments for filtering and replacement.
        /// </summary>
        private readonly char[] LaneSplitDilimiter = new char[] { '|', '#' };
        private readonly List<string> EmptyLane = new List<string>();
        private string m_currentFilter = null;
        /// <summary>
        /// Master list of every item loaded; ApplyFilter rebuilds the visible list from it, so
        /// items dropped by one filter come back with the next.
        /// </summary>
        private List<ListViewItem> m_lanesItems = new List<ListViewItem>();
        /// <summary>
        /// True only around the Show call, so a Deactivate raised by showing the popup does not
        /// hide it again.
        /// </summary>
        private bool m_onShowing = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public LaneHintForm()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
        }

        public int PositionTop
        {
            set
            {
                m_top = value;
            }
        }
        public int PositionLeft
        {
            set
            {
                m_left = value;
            }
        }

        /// <summary>
        /// Runs on first show and repeats show's list setup from the stored position and codes.
        /// </summary>
        private void LaneHintForm_Load(object sender, EventArgs e)
        {
            this.Top = m_top;
            this.Left = m_left;

            m_laneSuggestList.Items.Clear();
            m_laneSuggestList.Columns.Clear();
            m_laneSuggestList.Columns.Add("Lane");

            m_laneSuggestList.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.HeaderSize);

            loadSuggestedItem(m_laneCodes);
        }

        /// <summary>
        /// Must be called before the popup is used, since the list loading, filtering and
        /// double-click handling all read the grid, cell and control stored here.
        /// </summary>
        public void show(DataGridViewEx gridView, DataGridViewCell editingCell, Dictionary<string, string> laneCodes, SegmentEditorControl control)
        {
            m_parentGrid = gridView;
            m_editingCell = editingCell;
            m_control = control;
            m_laneCodes = laneCodes;

            this.Top = m_top;
            this.Left = m_left;
            
            m_laneSuggestList.Items.Clear();
            m_laneSuggestList.Columns.Clear();
            m_laneSuggestList.Columns.Add("Lane");

            m_laneSuggestList.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.HeaderSize);
            loadSuggestedItem(m_laneCodes);

            this.TopLevel = true;

            // The form is enabled only for the Show call and disabled afterwards; keyboard and
            // mouse input is then handled through PreFilterMessage rather than by the form itself.
            m_onShowing = true;
            this.Enabled = true;
            this.Show(m_parentGrid);
            this.Enabled = false;
            m_onShowing = false;            
        }

        /// <summary>
        /// Requires the editing cell's Tag to be a RefLinkPartLaneCellController. Each dictionary
        /// value becomes the visible item text and its key the item Tag; entries with a null or
        /// empty key are skipped.
        /// </summary>
        public void loadSuggestedItem(Dictionary<string, string> laneCodes)
        {
            RefLinkPartLaneCellController controller = m_editingCell.Tag as RefLinkPartLaneCellController;
            List<string> laneOnMainOrDetailed = NetworkHelper.GetLanesOnMainOrDetailed(controller.RefLinkPart);
                     
            foreach (var lane in laneCodes)
            {
                string laneCode = lane.Key;
                if (string.IsNullOrEmpty(laneCode)) continue;

                ListViewItem item = m_laneSuggestList.Items.Add(lane.Value);
                item.Tag = laneCode;

                m_lanesItems.Add(item);
            }
        }

        public void hideMe()
        {
            if (this.Visible) this.Hide();
        }

        /// <summary>
        /// Acts only on a single selected item: an empty cell takes the code as its value,
        /// otherwise the code is appended after '|'. The editor control is then told of the new
        /// value, the controller re-initialises the cell and the popup hides.
        /// </summary>
        private void m_laneSuggestList_DoubleClick(object sender, EventArgs e)
        {
            if (m_laneSuggestList.SelectedItems.Count == 1)
            {
                ListViewItem selectedItem = m_laneSuggestList.SelectedItems[0];

                RefLinkPartLaneCellController controller = m_editingCell.Tag as RefLinkPartLaneCellController;
                string oldValue = (string)m_editingCell.Value;

                if (controller != null && !string.IsNullOrEmpty((string)selectedItem.Tag))
                {
                    if (string.IsNullOrEmpty(oldValue))
                    {
                        m_editingCell.Value = selectedItem.Tag.ToString();
                    }
                    else
                    {
                        // 不是空的时候，用|将前后两个code分开
                        m_editingCell.Value = string.Format("{0}{1}{2}", oldValue, LaneJointDilimiter, selectedItem.Tag.ToString());
                    }
                }
                m_control.OnApplyLaneValue(m_editingCell);

                controller.InitCell(m_editingCell);

                hideMe();
            }
        }

        /// <summary>
        /// Hiding clears the filter and every stored reference, so show must run again before the
        /// next use.
        /// </summary>
        private void LaneHintForm_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                ApplicationBase.Instance.MainForm.Deactivate += new EventHandler(MainForm_Deactivate);
                System.Windows.Forms.Application.AddMessageFilter(this);
            }
            else
            {
                m_currentFilter = null;
                m_parentGrid = null;
                m_editingCell = null;
                m_control = null;
                m_laneCodes = null;
                // Removing a newly created delegate works because delegates for the same target
                // and method compare equal.
                ApplicationBase.Instance.MainForm.Deactivate -= new EventHandler(MainForm_Deactivate);
                System.Windows.Forms.Application.RemoveMessageFilter(this);
            }
        }

        /// <summary>
        /// Hides the popup when the main form loses activation, unless it is being shown or the
        /// popup itself became the active form.
        /// </summary>
        private void MainForm_Deactivate(object sender, EventArgs e)
        {
            bool isMeOrMyChild = (Form.ActiveForm == this);
            if (!m_onShowing && !isMeOrMyChild) hideMe();
        }

        /// <summary>
        /// True for the form's or the list's own handle, or for a handle whose containing control
        /// is the list.
        /// </summary>
        private bool isMeOrChildren(IntPtr handle)
        {
            if (handle == this.Handle || handle == m_laneSuggestList.Handle)
            {
                return true;
            }
            else
            {
                Control control = Control.FromChildHandle(handle);
                if (control != null && control.Handle == m_laneSuggestList.Handle)
                {
                    return true;
                }
                else return false;
            }
        }

        /// <summary>
        /// Returns the segment between separators that holds the caret. Example: text "A1|B2#C3"
        /// with the caret on index 4 gives sel_s 5 and start 3, so "B2". Returns null when there is
        /// no text box, the text is empty, the caret position cannot be read, or the caret sits
        /// after a trailing separator.
        /// </summary>
        protected string GetFilterString()
        {
            TextBox tb = m_parentGrid.EditingControl as TextBox;
            if (tb != null)
            {
                string text = tb.Text;               
                if (!string.IsNullOrEmpty(text))
                {                    
                    Point caret;
                    if (User32.GetCaretPos(out caret))
                    {
                        int sel_f = tb.GetCharIndexFromPosition(caret);
                        // Clamps the index to the last character, so a caret past the end counts
                        // as being on the final character.
                        if (sel_f >= text.Length) sel_f = text.Length - 1;
                        if (sel_f < 0) sel_f = 0;

                        int sel_s = text.IndexOfAny(LaneSplitDilimiter, sel_f);


                        // When the only separator ahead is the last character and the caret is
                        // right of it, no segment is being typed, so the null result shows every
                        // item.
                        if (sel_s == text.Length - 1)
                        {
                            Point lastIndexPos = tb.GetPositionFromCharIndex(sel_s);
                            if (lastIndexPos.X < caret.X) return null;
                        }

                        // A caret on a separator belongs to the segment on its left: in "A1|B2",
                        // caret on index 2 searches back from index 1 and yields "A1".
                        int searchFrom = (sel_f == sel_s) ? sel_f - 1 : sel_f;
                        int start_s = searchFrom < 0 ? -1 : text.LastIndexOfAny(LaneSplitDilimiter, searchFrom);
                        start_s = start_s + 1;

                        // With no separator ahead the segment runs to the end, e.g. "A1|B2" with
                        // the caret in "B2" gives "B2".
                        if (sel_s < 0) sel_s = text.Length;
                        if (start_s < 0) start_s = 0;

                        string filter = text.Substring(start_s, sel_s - start_s);

                        return filter;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns early when the filter is unchanged ignoring case; String.Compare treats two
        /// nulls as equal. Items whose lowercased text contains the lowercased filter stay, so "b"
        /// keeps both "B2" and "AB"; a null filter keeps all.
        /// </summary>
        protected void ApplyFilter()
        {
            string filterString = GetFilterString();
            if (String.Compare(m_currentFilter, filterString, true) == 0) return; //大小写不敏感
            m_currentFilter = filterString;
            if (m_currentFilter != null) m_currentFilter = m_currentFilter.ToLower(); // all should be compared ignore case

            m_laneSuggestList.SuspendLayout();

            m_laneSuggestList.Items.Clear();
            foreach (ListViewItem item in m_lanesItems)
            {
                if (m_currentFilter == null || item.Text.ToLower().IndexOf(m_currentFilter) >= 0)
                {
                    m_laneSuggestList.Items.Add(item);
                }
            }

            m_laneSuggestList.ResumeLayout();

        }
        /// <summary>
        /// Replaces the caret's segment with the selected code, keeps the text after it and puts
        /// the caret right after the code. Example: "A1|B2#C3" with the caret in "B2" and code "X9"
        /// gives "A1|X9#C3" with the caret at 5. True only when text was written, so Enter is
        /// swallowed just then.
        /// </summary>
        protected bool SetSelectedLane()
        {
            bool isSelected = false;

            if (m_laneSuggestList.SelectedItems.Count == 1)
            {
                ListViewItem selectedItem = m_laneSuggestList.SelectedItems[0];
                string laneCode = selectedItem.Tag as string;
                if (laneCode != null)
                {
                    TextBox tb = m_parentGrid.EditingControl as TextBox;

                    if (tb != null)
                    {
                        int sel_f = 0;
                        string text = tb.Text;

                        Point caret;
                        if (User32.GetCaretPos(out caret))
                        {
                            sel_f = tb.GetCharIndexFromPosition(caret);
                            if (sel_f >= text.Length) sel_f = text.Length - 1;
                            if (sel_f < 0) sel_f = 0;
                        }

                        int start_sel = -1;

                        int sel_s = text.IndexOfAny(LaneSplitDilimiter, sel_f);

                        if (sel_s == text.Length - 1)
                        {
                            Point lastIndexPos = tb.GetPositionFromCharIndex(sel_s);
                            // Caret after a trailing separator: start and end both move past it,
                            // so "A1|" with code "X9" becomes "A1|X9".
                            if (lastIndexPos.X < caret.X) start_sel = sel_s = sel_s + 1;
                        }
                        if (start_sel < 0)
                        {
                            int searchFrom = (sel_f == sel_s) ? sel_f - 1 : sel_f;
                            start_sel = (searchFrom < 0 ? -1 : text.LastIndexOfAny(LaneSplitDilimiter, searchFrom)) + 1;
                        }

                        if (sel_s < 0) sel_s = text.Length;
                        if (start_sel < 0) start_sel = 0;
                        string suffix = text.Substring(sel_s);
                        text = text.Substring(0, start_sel) + laneCode;
                        int postfix = text.Length;
                        text += suffix;
                        tb.Text = text;
                        tb.SelectionStart = postfix;
                        tb.SelectionLength = 0;
                        // Clearing the selection means a second Enter falls through to the grid
                        // instead of inserting again.
                        m_laneSuggestList.SelectedItems.Clear();
                        isSelected = true;
                    }
                }
            }

            return isSelected;
        }

        #region IMessageFilter Members

        
        /// <summary>
        /// Returning true discards the message. Input messages addressed to the popup or its list
        /// are discarded first; everything else is routed only while a grid is attached.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (isMeOrChildren(m.HWnd) && WndMessage.IsInputMsg(m.Msg)) return true;
            if (m_parentGrid != null)
            {
                if (WndMessage.WM_KEYDOWN == m.Msg)
                {
                    if ((IntPtr)EditorKeys.VK_ESCAPE == m.WParam)
                    {
                        // Escape hides the popup but is not consumed, so the grid still receives
                        // it.
                        hideMe();
                    }
                    else
                    {
                        if ((IntPtr)EditorKeys.VK_UP == m.WParam)
                        {
                            // Up with nothing selected selects the last item; at index 0 it does
                            // nothing. It is consumed either way so the grid's current cell does
                            // not move.
                            if (m_laneSuggestList.Items.Count > 0)
                            {
                                if (m_laneSuggestList.SelectedIndices.Count == 0)
                                {
                                    m_laneSuggestList.Items[m_laneSuggestList.Items.Count - 1].Selected = true;
                                }
                                else
                                {
                                    int index = m_laneSuggestList.SelectedIndices[0];
                                    if (index > 0)
                                    {
                                        ListViewItem item = m_laneSuggestList.Items[index - 1];
                                        item.Selected = true;
                                        item.EnsureVisible();
                                    }
                                }
                            }
                            return true;
                        }
                        else
                        {
                            if ((IntPtr)EditorKeys.VK_DOWN == m.WParam)
                            {
                                if (m_laneSuggestList.Items.Count > 0)
                                {
                                    if (m_laneSuggestList.SelectedIndices.Count == 0)
                                    {
                                        // Down with nothing selected selects the first item; on
                                        // the last item it does nothing.
                                        m_laneSuggestList.Items[0].Selected = true;
                                    }
                                    else
                                    {
                                        int index = m_laneSuggestList.SelectedIndices[0];
                                        if (index < m_laneSuggestList.Items.Count - 1)
                                        {
                                            ListViewItem item = m_laneSuggestList.Items[index + 1];
                                            item.Selected = true;
                                            item.EnsureVisible();
                                        }
                                    }
                                }
                                return true;
                            }
                            else
                            {
								if ((IntPtr)EditorKeys.VK_RETURN == m.WParam)
								{
									return SetSelectedLane();
								}
                            }
                        }
                    }
                }
                else if (WndMessage.WM_KEYUP == m.Msg)
                {
                    // If the key ended cell editing the popup closes; otherwise the list is
                    // re-filtered from the new text and caret, skipping Enter and Escape, which
                    // were already handled on key-down.
                    if (!m_parentGrid.IsCurrentCellInEditMode)
                    {
                        hideMe();
                    }
                    else
                    {
                        //不响应
						if ((IntPtr)EditorKeys.VK_RETURN != m.WParam
							&& (IntPtr)EditorKeys.VK_ESCAPE != m.WParam)
						{
                            ApplyFilter();
						}

                    }

                }
                else if (WndMessage.WM_LBUTTONDOWN == m.Msg)
                {
                    // Clicks on the popup or the editing text box may move the caret, so the
                    // filter is recomputed.
                    Control ctrl = m_parentGrid.EditingControl;
                    if (isMeOrChildren(m.HWnd) || (ctrl != null && m.HWnd == ctrl.Handle))
                    {                        
                        ApplyFilter();                          
                    }
                    else
                    {
                        
                        // Commits before hiding, because hiding clears m_control.
                        m_control.CommitEdit();
                        hideMe();
                    }
                    
                }
                
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_laneSuggestList = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // m_laneSuggestList
            // 
            this.m_laneSuggestList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_laneSuggestList.FullRowSelect = true;
            this.m_laneSuggestList.GridLines = true;
            this.m_laneSuggestList.HideSelection = false;
            this.m_laneSuggestList.Location = new System.Drawing.Point(0, 0);
            this.m_laneSuggestList.MultiSelect = false;
            this.m_laneSuggestList.Name = "m_laneSuggestList";
            this.m_laneSuggestList.Size = new System.Drawing.Size(179, 154);
            this.m_laneSuggestList.TabIndex = 0;
            this.m_laneSuggestList.UseCompatibleStateImageBehavior = false;
            this.m_laneSuggestList.View = System.Windows.Forms.View.Details;
            this.m_laneSuggestList.DoubleClick += new System.EventHandler(this.m_laneSuggestList_DoubleClick);
            // 
            // LaneHintForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(179, 154);
            this.Controls.Add(this.m_laneSuggestList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "LaneHintForm";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.LaneHintForm_Load);
            this.VisibleChanged += new System.EventHandler(this.LaneHintForm_VisibleChanged);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Sorts list items column by column in ColumnPriority order; the first non-zero column
        /// result decides. It installs itself as the list's sorter on construction, and
        /// ColumnPriority must be set, for example by recreatePriority, before any sort runs.
        /// </summary>
        public class LaneHintSorter : IComparer
        {
            public int[] ColumnPriority;

            private ListView m_listView = null;
            private CaseInsensitiveComparer m_comparer = new CaseInsensitiveComparer();

            public LaneHintSorter(ListView listView)
            {
                m_listView = listView;
                m_listView.ListViewItemSorter = this;
            }

            /// <summary>
            /// Builds a rotated column order: with 3 columns and start 1 it gives [1, 2, 0].
            /// </summary>
            public void recreatePriority(int start = 0)
            {
                ColumnPriority = new int[m_listView.Columns.Count];
                int count = m_listView.Columns.Count;
                for (int i = 0; i < count; ++i)
                    ColumnPriority[i] = (start + i) % count;
            }

            public int Compare(object x, object y)
            {
                int iFlag = 0;
                ListViewItem xItem = (ListViewItem)x;
                ListViewItem yItem = (ListViewItem)y;

                // Uses only as many priorities as the list still has columns, in case columns
                // changed after the priority array was built.
                int p = System.Math.Min(ColumnPriority.Length, m_listView.Columns.Count);

                for (int i = 0; i < p; ++i)
                {
                    int col = ColumnPriority[i];

                    iFlag = compare(xItem.SubItems[col], yItem.SubItems[col]);

                    if (iFlag != 0)
                    {
                        break;
                    }

                }

                return iFlag;

            }

            /// <summary>
            /// Keeps the result for Ascending and negates it for any other Sorting value.
            /// </summary>
            protected int order(int ascOrder)
            {
                // Ascending 为升序
                if (m_listView.Sorting == SortOrder.Ascending) return ascOrder;
                else return -ascOrder;
            }

            /// <summary>
            /// 比较的时候，如果某个空值，把null放后面
            /// </summary>
            protected int compare(ListViewItem.ListViewSubItem x, ListViewItem.ListViewSubItem y)
            {
                // Null subitems go after non-null ones in ascending order. Otherwise each trimmed
                // text is split into a leading digit run, compared as a number, and the remainder:
                // "9b" comes before "10a" since 9 < 10. Equal numbers compare the remainders
                // case-insensitively, so "2a" comes before "2B". Text with no leading digits
                // counts as 0, so "abc" and "0x" compare "abc" with "x".
                if (x == null)
                {
                    if (y == null) return 0;
                    else return order(1);
                }
                else if (y == null) return order(-1);
                else
                {
                    string sx = x.Text.Trim();
                    string sy = y.Text.Trim();
                    string intString = new string(sx.TakeWhile(c => char.IsDigit(c)).ToArray());
                    string intString2 = new string(sy.TakeWhile(c => char.IsDigit(c)).ToArray());
                    double cx, cy;
                    if (!double.TryParse(intString, out cx)) cx = 0;
                    if (!double.TryParse(intString2, out cy)) cy = 0;
                    if (cx == cy)
                    {
                        sx = sx.Substring(intString.Length);
                        sy = sy.Substring(intString2.Length);

                        int i = m_comparer.Compare(sx, sy);
                        if (i == 0) return 0;
                        else return order(i);
                    }
                    else if (cx > cy) return order(1);
                    else return order(-1);
                }
            }

        }

        
    }   
}
