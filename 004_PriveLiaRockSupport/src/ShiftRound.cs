/*
 * A WinForms user control for editing the rounds of one shift-log diary item and the documents
 * attached to the selected round. SetCurrentSelected stores the selection, and RefreshVirtualData
 * copies the item's rounds into m_VirtualData. Both Syncfusion grids run in virtual mode: they
 * pull row counts and cell values from that list, and from ActiveRound's document collection,
 * through their Query handlers. Edits come back through the SaveCellInfo handlers, which change
 * Round objects, write the list back with CommitVirtualData and raise AddRound, UpdateRound or
 * RemovingRound for outside listeners. PossibleRowChange keeps ActiveRound, the comment box, the
 * file grid and the buttons in step with the current round row. InitFaces must be called before
 * rounds are shown, and the grid handlers are attached only in the Load event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Specialized;

using structure;
using PriveLiaClassLibrary.Source;
using PriveLia.RockSupport.Properties;
// ReSharper disable All

namespace PriveLia.RockSupport
{
    public class ShiftRound : UserControl
    {
        /// <summary>
        /// Win32 message code for a mouse-wheel turn; m_CommentTextbox_MouseWheel sends it to the
        /// parent so the surrounding container scrolls instead of the text box.
        /// </summary>
        public const uint WM_MOUSEWHEEL = 0x020A;

        /// <summary>
        /// Nesting counter for file-grid handlers that can queue add-document errors.
        /// gridFiles_SaveCellInfo and gridFiles_CellClick raise it on entry and lower it on exit,
        /// and CheckForMessages shows queued errors only when it is back at zero.
        /// </summary>
        private int m_Depth;


        /// <summary>
        /// Reference line whose chainage range bounds the From and To columns in
        /// m_GridControl_SaveCellInfo and Validate, and which CreateNewRound builds new rounds
        /// against. It starts null, so it has to be set before those paths run.
        /// </summary>
        public RefLine CurrentRefLine
        {
            get { return m_CurrentRefLine; }
            set { m_CurrentRefLine = value; }
        }

        /// <summary>
        /// Sends a window message synchronously through user32; here it only passes wheel turns on
        /// to the parent control's window handle.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd, uint Msg, long wParam, long lParam);



        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Rounds grid in virtual mode: row 0 holds headers, rows 1..n map to m_VirtualData[row -
        /// 1], and row n + 1 is the empty append row where typing a number in column 1 creates a
        /// round.
        /// </summary>
        private Syncfusion.Windows.Forms.Grid.GridControl m_GridControl;
        /// <summary>
        /// Choice list for the tube/face combo in column 4. FillTubeFaceColList builds it as an
        /// empty first entry followed by one key per face that has a native pointer.
        /// </summary>
        private StringCollection m_TubeFaceStringList = new StringCollection();
        /// <summary>
        /// Display names of the associated-file types. An entry's index is the type number passed
        /// to AddDocument, so a new type must be appended here and in Round together to keep the
        /// indexes aligned.
        /// </summary>
        private StringCollection dropDownTypesFilesList = new StringCollection();

        /// <summary>
        /// Number of visible round columns (number, time, date, tube/face, from, to); column 0 is
        /// the hidden row header.
        /// </summary>
        private readonly int m_RoundsColCount = 6;
        /// <summary>
        /// Rounds of the selected diary item in grid order. It is null after Clear, which makes the
        /// query callbacks report no rows and the save callbacks return early.
        /// </summary>
        private List<Round> m_VirtualData;
        /// <summary>
        /// Faces handed in through InitFaces; they are used for the combo list, for id lookups and
        /// for the blast direction.
        /// </summary>
        private ArrayList m_Faces;
        /// <summary>
        /// Row of gridFiles that the current cell last moved to; ReadValueOfGridFiles shows the
        /// pending type, file name and comment only on this row.
        /// </summary>
        private int m_CurrentRow = -1;
        /// <summary>
        /// One-based grid row to select for the round given to SetCurrentSelected. ShiftRound_Load
        /// applies it when the selection arrived before the control was loaded.
        /// </summary>
        private int m_SelectedRoundRow = -1;
        /// <summary>
        /// Cleared by m_GridControl_SaveCellInfo when a chainage lies outside the reference line
        /// range. While either flag is false the edit is not applied, and QueryCellInfo paints the
        /// recorded cells as errors.
        /// </summary>
        private bool m_DoUpdateToChainage = true;
        private bool m_DoUpdateFromChainage = true;
        /// <summary>
        /// Grid rows whose From chainage (this list) or To chainage (next list) failed the range
        /// check; both lists are cleared when the rounds grid loses focus.
        /// </summary>
        private List<int> m_listOfFaultsFrom = new List<int>();
        private List<int> m_listOfFaultsTo = new List<int>();
        /// <summary>
        /// Shift-log selection that gives access to the diary and the diary item whose rounds are
        /// shown. It is null until SetCurrentSelected runs, and again after Clear or
        /// RevokeSelection.
        /// </summary>
        private ShiftLogEventArgs m_SelectedItem;
        /// <summary>
        /// Root folder passed as the second argument to AddDocument and used as the first part of a
        /// document path in m_ShowDocument_Click; while it is empty, no document is added.
        /// </summary>
        private string m_MyBlastItory = "";
        private bool m_IsFormLoaded;
        /// <summary>
        /// True until RefreshVirtualData has run once with a selection; on that run the first round
        /// becomes active.
        /// </summary>
        private bool m_IsFirstTimeStartup = true;

        /// <summary>
        /// Pending entry for a new document typed into the last row of gridFiles: file name, type
        /// text, comment and type index. All four are reset once the document count changes; m_type
        /// and m_TypeIndex are also reset whenever the current file row changes.
        /// </summary>
        private string m_FileName = "";
        private string m_type = "";
        private string m_comment = "";
        private int m_TypeIndex = -1;
        /// <summary>
        /// Set while a saved round cell reloads the grid, so a save raised during that reload does
        /// not apply an edit a second time.
        /// </summary>
        private bool m_IsSavingCell;

        private RefLine m_CurrentRefLine;

        /// <summary>
        /// flag if real round data was created or not
        /// </summary>
        private bool m_RefreshTheData;
        /// <summary>
        /// Round whose comment and documents are shown. It is null when the rounds grid sits on its
        /// append row or there are no rounds. gridFiles reads this round's document collection on
        /// every query.
        /// </summary>
        private Round m_ActiveRound;
        /// <summary>
        /// Error texts queued from AddDocument failures and shown by CheckForMessages.
        /// </summary>
        private ArrayList m_ErrMsg;
        /// <summary>
        /// When set, the delete-document button stays disabled, both here and in
        /// gridFiles_QueryCellInfo.
        /// </summary>
        private bool m_ReadOnly;
        /// <summary>
        /// Last comment passed through SetComment's first branch, with two newlines appended;
        /// SetComment compares against it to decide between resetting the text box and splitting
        /// into lines.
        /// </summary>
        private string commentTempStorage = "";
        private Button m_DeleteRoundButton;
        private Label m_CommentLabel;
        private TextBox m_CommentTextbox;
        private PriveLiaClassLibrary.Controls.TextEditor m_TextEditor;
        private GroupBox m_GroupFiles;
        private Syncfusion.Windows.Forms.Grid.GridControl gridFiles;
        private Button m_DeleteDocument;
        private Button m_ShowDocument;

        /// <summary>
        /// Wires the wheel handler that passes scrolling on to the parent. The grids' query and
        /// save handlers are attached later, in ShiftRound_Load.
        /// </summary>
        public ShiftRound()
        {
            InitializeComponent();

            m_VirtualData = new List<Round>();

            m_CurrentRefLine = null;

            m_CommentTextbox.MouseWheel += m_CommentTextbox_MouseWheel;
            m_ErrMsg = new ArrayList();
            m_ReadOnly = false;
        }


        /// <summary>
        /// Fills the file-type list and disables editing until a selection arrives. It then
        /// configures both grids and only afterwards attaches their virtual callbacks. Layout is
        /// suspended so the sizing and refreshes are applied in one pass.
        /// </summary>
        private void ShiftRound_Load(object sender, EventArgs e)
        {
            SuspendLayout();
            // Index i of the drop-down list matches type number i in Round, which FindTypeNumber
            // and AddDocument rely on.
            for (int i = 0; i < Round.GetNumberOfFileTypeNames(); i++)
            {
                dropDownTypesFilesList.Add(PriveLiaClassLibrary.Source.TunnelConstructionMessages.MessageFormatDecode(Round.GetLocalisedFileTypeName(i)));
            }

            m_IsFormLoaded = true;

            m_CommentLabel.Text = Resource.strRoundCommentText;
            m_GridControl.Enabled = false;
            gridFiles.Enabled = false;
            m_CommentTextbox.Enabled = false;
            m_DeleteRoundButton.Enabled = false;

            SetComment(String.Empty);

            InitGridProperties();

            InitGridCols();

            SizeGridCols();

            InitGridEvents();

            m_GridControl.Refresh();
            gridFiles.Refresh();

            // A selection made before loading could not move the grid then, so the move happens
            // here; the same row index is also applied to gridFiles.
            if (m_SelectedRoundRow != -1)
            {
                m_GridControl.CurrentCell.MoveTo(m_SelectedRoundRow, 1, Syncfusion.Windows.Forms.Grid.GridSetCurrentCellOptions.ScrollInView);
                m_GridControl.Focus();

                gridFiles.CurrentCell.MoveTo(m_SelectedRoundRow, 1, Syncfusion.Windows.Forms.Grid.GridSetCurrentCellOptions.ScrollInView);
                gridFiles.Focus();
            }

            ResumeLayout(true);
        }

        private void m_CommentTextbox_MouseWheel(object sender, MouseEventArgs e)
        {
            // Passes the wheel on to the parent in three cases: the box is empty, the user scrolls
            // up while the first character is already at the top, or the user scrolls down while
            // the last character is already inside the client area. A short comment that is fully
            // visible therefore scrolls the parent in both directions.
            if (m_CommentTextbox.Text == "" ||
                (e.Delta > 0 && m_CommentTextbox.GetPositionFromCharIndex(0).Y <= 1) ||
                (e.Delta < 0 && m_CommentTextbox.GetPositionFromCharIndex(m_CommentTextbox.Text.Length-1).Y <= m_CommentTextbox.ClientSize.Height))
            {
                // WM_MOUSEWHEEL carries the wheel delta in the high word of wParam, hence the
                // shift by 16; a delta of 120 becomes 0x780000.
                SendMessage((int)this.Parent.Handle, WM_MOUSEWHEEL, e.Delta << 16, 0);
            }
        }

        public string MyBlastItory
        {
            get { return m_MyBlastItory; }
            set
            {
                this.m_MyBlastItory = value;
            }
        }

        private bool DoUpdateToChainage
        {
            get { return m_DoUpdateToChainage; }
            set
            {
                m_DoUpdateToChainage = value;
            }
        }

        private bool DoUpdateFromChainage
        {
            get { return m_DoUpdateFromChainage; }
            set
            {
                m_DoUpdateFromChainage = value;
            }
        }

        private List<int> ListOfFaultsFrom
        {
            get { return m_listOfFaultsFrom; }
            set
            {
                m_listOfFaultsFrom = value;
            }
        }

        private List<int> ListOfFaultsTo
        {
            get { return m_listOfFaultsTo; }
            set
            {
                m_listOfFaultsTo = value;
            }
        }

        private bool IsFirstTimeStartup
        {
            get { return m_IsFirstTimeStartup; }
            set { m_IsFirstTimeStartup = value; }
        }

        public Round ActiveRound
        {
            get { return m_ActiveRound; }
            set { m_ActiveRound = value; }
        }

        /// <summary>
        /// Only the delete-document button is switched here; gridFiles_QueryCellInfo also checks
        /// this flag before it enables that button again.
        /// </summary>
        public bool ReadOnly
        {
            get { return m_ReadOnly; }
            set
            {
                m_ReadOnly = value;
                m_DeleteDocument.Enabled = !m_ReadOnly;
            }
        }


        #region Events to the outside

        /// <summary>
        /// Raised with RoundArgs for removed, changed and newly added rounds. The args carry the
        /// round number, both chainages, the direction flag and the uniqueness result.
        /// </summary>
        internal event EventHandler<RoundArgs> RemovingRound;
        internal event EventHandler<RoundArgs> UpdateRound;
        internal event EventHandler<RoundArgs> AddRound;

        #endregion

        #region Time & date
        /// <summary>
        /// Parses input as a time of day in the given format and keeps the calendar day of curr. It
        /// returns DateTime.MinValue when parsing fails, and UpdateVirtualRow then keeps the old
        /// time.
        /// </summary>
        private DateTime SetTime(DateTime curr, String input, String format)
        {
            DateTime date;
            try
            {
                date = DateTime.ParseExact(input, format, null);
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }

            // Example: curr at 07:00 on some day with input "09:30" gives that same day at
            // 09:30:00.
            date = new DateTime(curr.Year, curr.Month, curr.Day, date.Hour, date.Minute, date.Second);
            return date;
        }

        /// <summary>
        /// Parses input with Convert.ToDateTime under the current culture and keeps the time of day
        /// from curr. On failure it shows an error box and returns DateTime.MinValue, so the caller
        /// keeps the old date.
        /// </summary>
        private DateTime SetDate(DateTime curr, String input, String format)
        {
            DateTime date;
            try
            {
                date = Convert.ToDateTime(input);
            }
            catch (Exception)
            {
                RockSupportMessageBox.Show(Resource.strShiftLogFailedReadingInputDate);
                return DateTime.MinValue;
            }
            // Only year, month and day come from the input; hours, minutes and seconds stay as
            // they were in curr.
            date = new DateTime(date.Year, date.Month, date.Day, curr.Hour, curr.Minute, curr.Second);
            return date;
        }
        #endregion

        /// <summary>
        /// Treats both '.' and ',' in the input as decimal marks by replacing them with the current
        /// culture's separator, then passes the text through RemoveThousandsSeparator before
        /// parsing. On failure it returns double.MinValue, the same value that marks an unset
        /// chainage.
        /// </summary>
        private double GetDouble(String value)
        {
            try
            {
                return Double.Parse(PriveLiaClassLibrary.Forms.CFormManager.RemoveThousandsSeparator(value.Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator).Replace(",", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
            }
            catch (Exception)
            {
                return Double.MinValue;
            }
        }

        /// <summary>
        /// Returns the index of the type display name equal to value. It returns 0 when nothing
        /// matches, so unknown text falls back to the first type.
        /// </summary>
        private int FindTypeNumber(string value)
        {
            for (int row = 0; row < dropDownTypesFilesList.Count; row++)
            {
                if (value == dropDownTypesFilesList[row])
                {
                    return row;
                }
            }

            return 0;
        }

        /// <summary>
        /// Must run before rounds are shown: the face list feeds the tube/face combo, face lookups
        /// and the blast direction, and the foreach loops over it need a non-null list.
        /// </summary>
        public void InitFaces(ArrayList faces)
        {
            m_Faces = faces;
            FillTubeFaceColList();
        }

        /// <summary>
        /// Clears the grid selection and forgets the shift-log selection. Update then does nothing
        /// until SetCurrentSelected is called, but the rows already loaded stay in place.
        /// </summary>
        public void RevokeSelection()
        {
            m_GridControl.Selections.Clear();             
            m_SelectedItem = null;
        }

        /// <summary>
        /// Rebuilds the combo list from scratch. Faces without a native pointer are left out,
        /// matching GetKeyFromFace, which gives them an empty key.
        /// </summary>
        private void FillTubeFaceColList()
        {
            m_TubeFaceStringList = new StringCollection();
            m_TubeFaceStringList.Add(String.Empty);
            foreach(Face face in m_Faces)
            {
            	if(face.GetNativeIntPtr() != IntPtr.Zero)
            	{
                	m_TubeFaceStringList.Add(GetKeyFromFace(face));
            	}
            }
        }

        /// <summary>
        /// Finds a face by id. An id of -1 marks a round with no face and returns null without
        /// searching; an id not in the list also returns null.
        /// </summary>
        private Face GetFace(long id)
        {
            if (-1 == id)
            {
                return null;
            }

            foreach(Face face in m_Faces)
            {
                if(face.GetFaceId() == id)
                {
                    return face;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the text shown in the tube/face column. Tube "T1" with face "N" gives "T1/N", and
        /// with an empty face name it gives just "T1". Null faces and faces without a native
        /// pointer give an empty key.
        /// </summary>
        public static string GetKeyFromFace(Face f)
        {
            if(null == f)
            {
                return String.Empty;
            }

        	if(f.GetNativeIntPtr() != IntPtr.Zero)
        	{
                if ("" == f.GetFaceName())
                {
                    return f.GetTubeName() + f.GetFaceName(); // if no facename we only relay on tubename
                }
                else
                {
                    return f.GetTubeName() + "/" + f.GetFaceName();
                }
        	}
        	
        	return String.Empty;
        }

        /// <summary>
        /// Reverse of GetKeyFromFace over m_Faces: returns the id of the first face with that key,
        /// or -1 when none matches. The empty combo entry maps to -1 unless some face in the list
        /// produces an empty key.
        /// </summary>
        public long GetFaceIdFromString(string key)
        {
            foreach(Face face in m_Faces)
            {
                if(GetKeyFromFace(face) == key)
                {
                    return face.GetFaceId();
                }
            }
            return -1;
        }

        /// <summary>
        /// Maps a face's blast direction to 1 for REVERSE and to -1 otherwise; an unknown id also
        /// gives -1. CreateRoundArgs turns 1 into right = true.
        /// </summary>
        private int GetBlastDirectionFromFaceId(long id)
        {
            foreach(Face face in m_Faces)
            {
                if(face.GetFaceId() == id)
                {
                    return BlastDirection.REVERSE == face.GetBlastDirection() ? 1 : -1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Drops the loaded rounds and disables all editing. With m_VirtualData null, the grids
        /// show no data rows after the refresh.
        /// </summary>
        public void Clear()
        {
            m_SelectedItem = null;
            // Setting the list to null, rather than emptying it, is what the query and save
            // handlers test to report nothing.
            m_VirtualData = null;
            m_GridControl.Enabled = false;
            gridFiles.Enabled = false;
            m_CommentTextbox.Enabled = false;
            m_DeleteRoundButton.Enabled = false;

            SetComment(String.Empty);

            m_GridControl.Refresh();
            gridFiles.Refresh();
        }

        /// <summary>
        /// Reloads rounds from the diary item, but only while a shift-log selection exists.
        /// </summary>
        public void Update()
        {
            if(m_SelectedItem != null)
            {   
                RefreshVirtualData();;
            }
        }

        /// <summary>
        /// Entry point for showing a diary item. It clears the control, stores the selection and
        /// loads the item's rounds. It then moves to the row of args.Round if that round is found,
        /// and finally syncs the comment, file grid and buttons through PossibleRowChange.
        /// </summary>
        public void SetCurrentSelected(ShiftLogEventArgs args)
        {
            Clear();

            m_SelectedItem = args;

            RefreshVirtualData();

            if (args.Round == null)
            {
                // No round was given, so the first data row is selected.
                m_SelectedRoundRow = 1;
            }
            else
            {
                // Matches by round number. The grid row is one more than the list index because
                // row 0 holds the headers, so index 2 becomes row 3.
                int temp = m_VirtualData.FindIndex(delegate(Round item) { return (item.GetRoundNumber() == args.Round.GetRoundNumber()); });

                if (-1 != temp)
                {
                    m_SelectedRoundRow = temp + 1;

                    // Before loading, the grid is not set up yet; ShiftRound_Load performs this
                    // move later from m_SelectedRoundRow.
                    if (m_IsFormLoaded)
                    {
                        m_GridControl.CurrentCell.MoveTo(m_SelectedRoundRow, 1, Syncfusion.Windows.Forms.Grid.GridSetCurrentCellOptions.ScrollInView);
                        m_GridControl.Focus();
                    }
                }

            }

            // Runs even when no row was found, so ActiveRound and the controls reflect wherever
            // the current cell ended up.
            PossibleRowChange();
        }

        /// <summary>
        /// Puts a round comment into the text box without firing TextChanged, which would write it
        /// straight back into the round. The first call stores the comment with two newlines
        /// appended and recurses. The recursive call matches the stored text and splits it into
        /// TextBox lines. For example, "a\nb" is stored as "a\nb\n\n", detected as using single
        /// newlines, counted as 3 separators and shown as the lines "a", "b" and "".
        /// </summary>
        private void SetComment(String comment)
        {
            if (comment != commentTempStorage)
            {
                this.m_CommentTextbox.TextChanged -= this.m_CommentTextbox_TextChanged;

                this.m_CommentTextbox.Text = comment;

                this.m_CommentTextbox.TextChanged += this.m_CommentTextbox_TextChanged;

                // The appended pair gives the last line a separator after it, so HowManyEnters
                // counts that line too; without it, "a\nb" would count 1 and show only "a".
                comment = comment + "\n\n";
                commentTempStorage = comment;
                SetComment(comment);

                return;
            }

            // IndexOfAny matches any single '\n' in either array. The two arrays differ only in
            // how far the scans below step past a match: one character or two.
            char[] checkForEnter = { '\n', '\n' };
            char[] checkForOneEnter = { '\n' };
            bool IsOnlyOneEnter = CheckIfStringDefinitonOfEnterIsOnlyOneChar(comment, checkForOneEnter);
            int count = HowManyEnters(comment, checkForEnter, checkForOneEnter, IsOnlyOneEnter);

            // When no separator is found after position 0, nothing is split and the text box keeps
            // its current text.
            if (count > 0)
            {
                String[] lines = OrganizeTextInToCommentTextBoxLines(comment, checkForEnter, checkForOneEnter, IsOnlyOneEnter, count);

                this.m_CommentTextbox.TextChanged -= this.m_CommentTextbox_TextChanged;

                this.m_CommentTextbox.Lines = lines;

                this.m_CommentTextbox.TextChanged += this.m_CommentTextbox_TextChanged;

            }        
        }

        /// <summary>
        /// Cuts the comment into count pieces at separators, found the same way HowManyEnters finds
        /// them, stepping one or two characters past each. A piece between two adjacent separators
        /// comes out empty. In two-character mode, "a\n\nb\n\n" gives "a" and "b".
        /// </summary>
        private string[] OrganizeTextInToCommentTextBoxLines(String comment, char[] checkForEnter, char[] checkForOneEnter, bool IsOnlyOneEnter, int count)
        {
            int temp = 0;
            int OldTemp = 0;
            int i = 0;
            String[] lines = new String[count];

            while (temp != -1)
            {
                if (IsOnlyOneEnter)
                {
                    temp = comment.IndexOfAny(checkForOneEnter, temp);
                }
                else
                {
                    temp = comment.IndexOfAny(checkForEnter, temp);
                }

                if (temp > 0 || temp == -1)
                {
                    int length = temp - OldTemp;
                    if (-1 == temp)
                    {
                        length = comment.Length - OldTemp;
                    }

                    String tempStringSubstring = comment.Substring(OldTemp, length);
                    if (0 == length)
                    {
                        tempStringSubstring = "";
                    }

                    if (-1 != temp)
                    {
                        if (IsOnlyOneEnter)
                        {
                            ++temp;
                        }
                        else
                        {
                            temp = temp + 2;
                        }

                        OldTemp = temp;
                    }

                    lines.SetValue(tempStringSubstring, i++);

                    // Stops after count pieces so the array is never overrun; any text after the
                    // count-th separator is not added.
                    if (i > count - 1)
                    {
                        temp = -1;
                    }
                }
            }

            return lines;
        }

        /// <summary>
        /// Counts separators from the start of the string until none is left, stepping past each by
        /// one or two characters. A separator at index 0 ends the count, so a text starting with a
        /// newline counts as having none and is left unsplit.
        /// </summary>
        private int HowManyEnters(String comment, char[] checkForEnter, char[] checkForOneEnter, bool IsOnlyOneEnter)
        {
            int count = 0;
            int temp = 0;
            while (temp != -1)
            {
                if (temp >= comment.Length)
                {
                    break;
                }

                if (IsOnlyOneEnter)
                {
                    temp = comment.IndexOfAny(checkForOneEnter, temp);

                    // A match at position 0 is treated as the end of the scan rather than as a
                    // separator.
                    if (temp == 0)
                    {
                        temp = -1;
                    }
                }
                else
                {
                    temp = comment.IndexOfAny(checkForEnter, temp);

                    if (temp == 0)
                    {
                        temp = -1;
                    }
                }

                if (temp > 0)
                {
                    ++count;

                    if (IsOnlyOneEnter)
                    {
                        ++temp;
                    }
                    else
                    {
                        temp = temp + 2;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Decides the separator width. It walks the newlines after index 0, skips over "\n\n"
        /// pairs, and returns true as soon as a newline is followed by another character. A lone
        /// newline at the very end, or a first match at index 0, does not trigger true.
        /// "a\n\nb\n\n" gives false and "a\nb\n\n" gives true.
        /// </summary>
        private bool CheckIfStringDefinitonOfEnterIsOnlyOneChar(String comment, char[] checkForOneEnter)
        {
            bool IsOnlyOneEnter = false;
            int temp = 0;
            while (temp != -1)
            {
                temp = comment.IndexOfAny(checkForOneEnter, temp);

                if (temp > 0)
                {
                    if (comment.Length > temp + 1)
                    {
                        // A doubled newline is skipped as one unit so it is not mistaken for two
                        // single separators.
                        if ('\n' == comment[temp + 1])
                        {
                            temp = temp + 2;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        ++temp;
                    }
                }
                else
                {
                    temp = -1;
                }
            }
            return IsOnlyOneEnter;
        }

        #region Grid

        // Grid init
        private void InitGridEvents()
        {
            // Virtual-mode hooks: the grids hold no cell data themselves, ask these handlers for
            // counts and values, and hand edits back through SaveCellInfo. They are attached only
            // after the grids are configured in ShiftRound_Load.
            m_GridControl.QueryCellInfo += m_GridControl_QueryCellInfo;
            m_GridControl.QueryRowCount += m_GridControl_QueryRowCount;
            m_GridControl.QueryColCount += m_GridControl_QueryColCount;
            m_GridControl.SaveCellInfo += m_GridControl_SaveCellInfo;

            gridFiles.QueryCellInfo += gridFiles_QueryCellInfo;
            gridFiles.QueryRowCount += gridFiles_QueryRowCount;
            gridFiles.QueryColCount += gridFiles_QueryColCount;
            gridFiles.SaveCellInfo += gridFiles_SaveCellInfo;
        }
        /// <summary>
        /// Marks a cell as faulty with an orange background and a tooltip carrying the message.
        /// </summary>
        private void SetStyleError(Syncfusion.Windows.Forms.Grid.GridStyleInfo info, String tiptext)
        {
            info.CellTipText = tiptext;
            info.BackColor = Color.FromArgb(255, 175, 100);
        }
        /// <summary>
        /// Formats one round field for display and validates the number and the time along the way.
        /// The round's dirty flag is reset at the start of every call and set again by any failed
        /// check here or in QueryCellInfo, so it reflects the most recently queried cell.
        /// </summary>
        private String GetColValue(Syncfusion.Windows.Forms.Grid.GridStyleInfo info, Round round, int column)
        {
            String retVal = String.Empty;

            round.Setdirty(false);
            if (column == 1)
            {
                // Editing mode: the number counts as a duplicate only if it occurs more than once
                // in the diary, because the round itself is counted. This call also runs
                // CheckTubeRoundNumberUnique on the active reference line.
                if(!RoundNumberUnique(m_SelectedItem.Diary, round.GetRoundNumber(), false))
                {
                    SetStyleError(info, Resource.strNumberNotUnique);
                    round.Setdirty(true);
                }
                retVal = round.GetRoundNumber();
            }
            else if (column == 2)
            {
                if (round.GetTime() == DateTime.MinValue)
                {
                    SetStyleError(info, Resource.strShiftLogFailedReadingInputTime);
                    round.Setdirty(true);
                }
                retVal = round.GetTime().ToShortTimeString();
            }
            else if (column == 3)
            {
                retVal = round.GetDate().ToShortDateString();
            }
            else if (column == 4)
            {
                retVal = GetKeyFromFace(GetFace(round.GetFaceId()));
            }
            else if (column == 5)
            {
                // Unset chainages are stored as double.MinValue and shown blank; QueryCellInfo
                // then marks the blank cell as a mandatory field.
                if (round.GetFromChainage() < 0)
                {
                    retVal = String.Empty;
                }
                else
                {
                    retVal = round.GetFromChainage().ToString();
                }
            }
            else if (column == 6)
            {
                if (round.GetToChainage() < 0)
                {
                    retVal = String.Empty;
                }
                else
                {
                    retVal = round.GetToChainage().ToString();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Publishes the active round through UpdateRound, reloads all rounds and returns both
        /// grids to the cells they were on. It is called after a document is added or removed, so
        /// listeners and the file grid pick up the change. It requires ActiveRound to be set,
        /// because CreateRoundArgs reads it.
        /// </summary>
        public void UpdateGraphicalGUI()
        {
            int row = m_GridControl.CurrentCell.RowIndex;
            int col = m_GridControl.CurrentCell.ColIndex;
            int rowS = gridFiles.CurrentCell.RowIndex;
            int colS = gridFiles.CurrentCell.ColIndex;

            RoundArgs args = CreateRoundArgs(ActiveRound, true, true);
            OnUpdateRound(args);

            RefreshVirtualData();

            // Positions are restored after the reload because RefreshVirtualData moves the current
            // round cell itself.
            m_GridControl.CurrentCell.MoveTo(row, col);
            gridFiles.Focus();
            gridFiles.CurrentCell.Activate(rowS, colS);
            gridFiles.CurrentCell.MoveTo(rowS, colS);
        }

        /// <summary>
        /// Hides the row-header column of both grids and sets their column counts. The files grid
        /// gets 3 columns here, replacing the count set in InitializeComponent. RowCount starts at
        /// 1, but once the handlers are attached, QueryRowCount decides the real count.
        /// </summary>
        private void InitGridProperties()
        {
            m_GridControl.Cols.Hidden[0] = true;
            m_GridControl.ColCount = m_RoundsColCount;

            m_GridControl.RowCount = 1; // starting size
            m_GridControl.DefaultColWidth = 40;
            m_GridControl.HScroll = false;
            m_GridControl.Model.Options.WrapCell = true;
            //////////////////////////////////////////////////////////////////////////
            gridFiles.Cols.Hidden[0] = true;
            gridFiles.ColCount = 3;

            gridFiles.RowCount = 1; // starting size
            gridFiles.DefaultColWidth = 40;
            gridFiles.HScroll = false;
            gridFiles.Model.Options.WrapCell = true;
       }

        /// <summary>
        /// Header texts go into row 0 of each grid; the resource strings make them follow the UI
        /// language.
        /// </summary>
        private void InitGridCols()
        {
            m_GridControl[0, 1].Text = Resource.strShiftLogRoundNumberColumnText;
            m_GridControl[0, 2].Text = Resource.strShiftLogRoundTimeColumnText;
            m_GridControl[0, 3].Text = Resource.strShiftLogRoundDateColumnText;
            m_GridControl[0, 4].Text = Resource.strShiftLogRoundTubeColumnText;
            m_GridControl[0, 5].Text = Resource.strShiftLogRoundFromColumnText;
            m_GridControl[0, 6].Text = Resource.strShiftLogRoundToColumnText;



            gridFiles[0, 1].Text = Resource.strFilesTypeColumnText;
            gridFiles[0, 2].Text = Resource.strFilesFileNameLocalColumnText;
            gridFiles[0, 3].Text = Resource.strFilesCommentColumnText;

            m_GroupFiles.Text = Resource.strFilesGroupBoxText;
            m_ShowDocument.Text = Resource.strButtonShowDocument;
            m_DeleteDocument.Text = Resource.strButtonDeleteDocument;





        }

        /// <summary>
        /// Splits the grid's inner width into fixed shares of 7, 7, 11, 34 and 20 percent and gives
        /// the last column the remainder, so rounding never leaves a gap. A width of 504 minus 4
        /// for the border gives 500, which yields 35, 35, 55, 170, 100 and 105 pixels.
        /// </summary>
        private void SizeGridCols()
        {
            int colCountTotal = m_GridControl.Width - 4;
            if (m_GridControl.VScrollBar.Enabled)
            {
                colCountTotal -= SystemInformation.VerticalScrollBarWidth;
            }


            int w0, w1, w2, w3, w4, w5;
            m_GridControl.ColWidths[1] = w0 = Convert.ToInt32((colCountTotal/100.0)*7.0);
            m_GridControl.ColWidths[2] = w1 = Convert.ToInt32((colCountTotal/100.0)*7.0);
            m_GridControl.ColWidths[3] = w2 = Convert.ToInt32((colCountTotal/100.0)*11.0);
            m_GridControl.ColWidths[4] = w3 = Convert.ToInt32((colCountTotal/100.0)*34.0);
            m_GridControl.ColWidths[5] = w4 = Convert.ToInt32((colCountTotal/100.0)*20.0);
            // The remainder absorbs rounding from Convert.ToInt32, so the six widths always add up
            // to the available width.
            m_GridControl.ColWidths[6] = w5 = colCountTotal - (w0 + w1 + w2 + w3 + w4);

            //////////////////////////////////////////////////////////////////////////
            int colCountTotalFiles = gridFiles.Width - 4;
            if (gridFiles.VScrollBar.Enabled)
            {
                colCountTotalFiles -= SystemInformation.VerticalScrollBarWidth;
            }

            // The files grid uses 14 and 30 percent, with the remainder going to the comment
            // column; 500 pixels gives 70, 150 and 280.
            int w6, w7, w8;
            gridFiles.ColWidths[1] = w6 = Convert.ToInt32((colCountTotalFiles / 100.0) * 14.0);
            gridFiles.ColWidths[2] = w7 = Convert.ToInt32((colCountTotalFiles / 100.0) * 30.0);
            gridFiles.ColWidths[3] = w8 = colCountTotalFiles - (w6 + w7);
        }


        internal string RoundText
        {
            get { return Resource.strRoundGroupbox1Text; }
        }


        /// <summary>
        /// Reloads m_VirtualData from the selected diary item, enables editing, moves the current
        /// cell one row below its previous position (clamped to the append row) and repaints. It
        /// does nothing without a selection. On its first run with a selection, it activates the
        /// first round and leaves no cell active.
        /// </summary>
        public void RefreshVirtualData()
        {
            if (m_SelectedItem == null)
            {
                return;
            }

            // The target row is one below the current cell and is clamped below so it never goes
            // past the append row; with 3 rounds it is at most 4.
            int row = m_GridControl.CurrentCell.RowIndex + 1;

            // Get same amount of rows
            ArrayList roundItems = new ArrayList();
            // A fresh list is filled with the item's rounds. Adding entries to it or removing them
            // does not change the diary item until CommitVirtualData writes the list back.
            m_SelectedItem.DiaryItem.GetRounds(roundItems);

            m_VirtualData = new List<Round>();
            foreach (Round roundItem in roundItems)
            {
                m_VirtualData.Add(roundItem);
            }

            if(row == -1)
            {
                row = 1;
            }
            else if(row > m_VirtualData.Count + 1)
            {
                row = m_VirtualData.Count + 1;
            }

            this.m_CommentTextbox.Enabled = true;
            gridFiles.Enabled = true;
            m_GridControl.Enabled = true;
            m_GridControl.CurrentCell.MoveTo(row, 0, Syncfusion.Windows.Forms.Grid.GridSetCurrentCellOptions.ScrollInView);
            m_GridControl.Focus();
            m_GridControl.Refresh();

            // Runs once per control instance: it makes the first round active, moves to cell (1,1)
            // and deactivates the current cell.
            if (IsFirstTimeStartup)
            {
                if (m_VirtualData.Count > 0)
                {
                    ActiveRound = m_VirtualData[0];
                    gridFiles.Enabled = true;
                }

                m_GridControl.CurrentCell.MoveTo(1, 1);

                  m_GridControl.CurrentCell.Deactivate(true);
              
                IsFirstTimeStartup = false;
            }


            gridFiles.Refresh();
        }

        /// <summary>
        /// Keeps the delete-round button right-aligned with the rounds grid and recomputes the
        /// column widths for the new size.
        /// </summary>
        private void ShiftRound_SizeChanged(object sender, EventArgs e)
        {
            if (m_GridControl != null && m_DeleteRoundButton != null)
            {
                m_DeleteRoundButton.Location =
                    new Point(
                        m_GridControl.Location.X + (m_GridControl.Width - m_DeleteRoundButton.Width),
                        m_DeleteRoundButton.Location.Y
                    );

                SizeGridCols();
            }
        }

        /// <summary>
        /// Deletes the round in the active selected row after a yes/no confirmation. It runs the
        /// DCM delete when that mode is on, removes blast symbols under the round's number, drops
        /// the round from the list, writes the list back, raises RemovingRound and reloads. The
        /// button is disabled right away and stays off until PossibleRowChange runs again.
        /// </summary>
        private void m_DeleteRoundButton_Click(object sender, EventArgs e)
        {
            GlobalData data = null;

            Syncfusion.Windows.Forms.Grid.GridRangeInfoList list = m_GridControl.Selections.GetSelectedRows(true, true);

            if (m_VirtualData.Count == 0)
            {
                m_DeleteRoundButton.Enabled = false;
                return;
            }

            if (list.Count > 0)
            {
                // A header selection (row 0) falls back to the first round.
                int selectRow = list.ActiveRange.Top;
                if (selectRow == 0)
                {
                    selectRow = 1; // default to first row
                }

                // The append row and any row beyond it have no round to delete.
                if ((selectRow <= m_VirtualData.Count))
                {
                    String roundNumber = m_GridControl[selectRow, 1].Text;

                    // The resource text stores line breaks as a literal backslash-n; they are
                    // turned into real newlines before the round number is formatted in.
                    String messageFormat = Resource.strShiftLogDeleteRoundQuestion.Replace("\\n", "\n");
                    String message = String.Format(messageFormat, roundNumber);
                    DialogResult res = MessageBox.Show(this.ParentForm, message, Resource.strShiftLogDeleteRoundHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question);


                    if (DialogResult.Yes == res)
                    {
                        Round round = m_VirtualData[selectRow - 1];
                        if (null != round)
                        {
                            m_DeleteRoundButton.Enabled = false;
                            // The args are built before removal so they still carry the round's
                            // data; adding=false means the uniqueness check expects the round
                            // itself once.
                            RoundArgs args = CreateRoundArgs(round, false, true);

                            data = GlobalData.GetSingleton();
                            // In DCM mode, the reference line gets its own delete call before the
                            // round leaves the list.
                            if (data.IsDCM)
                            {
                                data.CurrRefLine.DCMDeleteRound(round);
                            }

                            //Remove all snaps to this round

                            GlobalData.GetSingleton().CurrRefLine.RemoveBlastSymbol(round.GetRoundNumber());

                            // The round is removed from the list first, and then the whole list
                            // replaces the diary item's rounds.
                            m_VirtualData.Remove(round);
                            CommitVirtualData();
                            OnRemovingRound(args);
                            RefreshVirtualData();


                        }
                    }
                }
            }
        }

        /// <summary>
        /// Packs a round's number, chainages and direction for the outside events. right is true
        /// when the round has no face (-1); otherwise it is true only for a REVERSE blast
        /// direction. RoundNumberUnique runs with the adding flag, which also notifies the active
        /// reference line.
        /// </summary>
        private RoundArgs CreateRoundArgs(Round aRound, bool adding, bool Update)
        {
            String number = aRound.GetRoundNumber();
            double from = aRound.GetFromChainage();
            double to = aRound.GetToChainage();
            bool right = true;
            long idx = aRound.GetFaceId();
            if (idx != -1)
            {
                right = ((GetBlastDirectionFromFaceId(idx) == 1) ? true : false);
            }

            RoundArgs args = new RoundArgs(number, from, to, right);
            args.Update = Update;
            // A new round is checked with adding=true, an existing one with adding=false; see
            // RoundNumberUnique for how the two modes count.
            args.RoundNumberUnique = RoundNumberUnique(m_SelectedItem.Diary, aRound.GetRoundNumber(), adding);

            return args;
        }

        private void OnRemovingRound(RoundArgs args)
        {
            if (RemovingRound != null)
            {
                RemovingRound(this, args);
            }
        }

        /// <summary>
        /// Lets outside code publish a round: the round becomes the active round and UpdateRound is
        /// raised. Unlike CreateRoundArgs, the direction here comes from GetBlastId (1 means
        /// right), and no uniqueness check is made.
        /// </summary>
        public void UpdateRoundExternalInterface(Round round, bool Update)
        {

            bool right = false;

            if (round.GetBlastId() == 1)
            {
                right = true;
            }


            ActiveRound = round;

            RoundArgs args = new RoundArgs(round.GetRoundNumber(), round.GetFromChainage(),  round.GetToChainage(), right);
            args.Update = Update;

            OnUpdateRound(args);
        }

        private void OnUpdateRound(RoundArgs args)
        {
            if (UpdateRound != null)
            {
                UpdateRound(this, args);
            }
        }

        private void OnAddRound(RoundArgs args)
        {
            if (AddRound != null)
            {
                AddRound(this, args);
            }
        }
        
        public void RefreshGrid()
        {
            RefreshVirtualData();
        }

       

        /// <summary>
        /// Writes the current list back into the diary item as its full round set, inside a Wait
        /// scope over the parent form.
        /// </summary>
        private void CommitVirtualData()
        {
            using (new Wait(this.ParentForm))
            {

                ArrayList virtRounds = new ArrayList(m_VirtualData.ToArray());
                m_SelectedItem.DiaryItem.SetRounds(virtRounds);
            }
        }

        /// <summary>
        /// Builds a round for a number typed into the append row. Both time and date come from the
        /// diary item's date-time.
        /// </summary>
        private Round CreateNewRound(String cellValue)
        {
            Round newRound = new Round(CurrentRefLine, m_SelectedItem.DiaryItem);

            newRound.SetRoundNumber(cellValue);
            newRound.SetTime(m_SelectedItem.DiaryItem.GetDateTime());
            newRound.SetDate(m_SelectedItem.DiaryItem.GetDateTime());
            // Chainages start as double.MinValue, so they show blank, get marked as mandatory and
            // fail Validate until the user enters them.
            newRound.SetFromChainage(double.MinValue);
            newRound.SetToChainage(double.MinValue);
            return newRound;
        }

        /// <summary>
        /// Checks a round number against every round that RoundReport lists for the diary. When
        /// adding, any existing round with that number makes it non-unique. When editing, the round
        /// itself is expected once, and a second match fails. For a number present once, adding
        /// gives false and editing gives true.
        /// </summary>
        public static bool RoundNumberUnique(Diary diary, String number, bool adding)
        {
            int count = 0;

            // Before counting, the active reference line is notified: NotifyTubeRoundInsert when
            // adding, CheckTubeRoundNumberUnique otherwise. Callers therefore trigger these side
            // effects even when they only want the result.
            if (adding)
            {
                // signal that there is a parental control for a new value inserted
                diary.GetActiveRefLine().NotifyTubeRoundInsert(number);
            }
            else
            {
                // verify that no such value exist
                diary.GetActiveRefLine().CheckTubeRoundNumberUnique(number);
            }

            // The count runs over every round RoundReport returns for the diary, not just the
            // rounds of the selected diary item.
            List<RoundItem> rounds = RoundReport.GetRounds(diary);
            foreach (RoundItem item in rounds)
            {
                if (item.Round.GetRoundNumber() == number)
                {
                    count++;
                    if (adding)
                    {
                        if (count > 0)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (count > 1)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }





        /// <summary>
        /// Treats the diary's round at the one-based row as an existing, complete round. It returns
        /// true only when the round has a number and both chainages differ from double.MinValue.
        /// </summary>
        public static bool IsEdit(Diary diary, int row, String enteredValue)
        {
            RoundItem rnd = RoundReport.GetRounds(diary)[row - 1];

            if (rnd.Round.GetRoundNumber().ToString() == "")
            {
                return false;
            }

            if (rnd.Round.GetFromChainage() == double.MinValue)
            {
                return false;
            }

            if (rnd.Round.GetToChainage() == double.MinValue)
            {
                return false;
            }

            return true;


        }

        #endregion

        #region GridCallbacks


        /// <summary>
        /// Syncs the comment box, file grid, delete button and ActiveRound with the current row of
        /// the rounds grid. With no rounds, or on the append row, it clears the active round and
        /// disables the round-specific controls. On a round row, the comment is loaded with
        /// SetComment so it does not echo back into the round.
        /// </summary>
        public void PossibleRowChange()
        {
            m_GridControl.Enabled = true;
            gridFiles.Enabled = true;



            if (m_VirtualData == null || m_VirtualData.Count == 0)
            {
                ActiveRound = null;
                m_CommentTextbox.Enabled = false;
                gridFiles.Enabled = false;
                m_DeleteRoundButton.Enabled = false;
                m_CommentTextbox.Text = string.Empty;
                return;
            }


            int row = m_GridControl.CurrentCell.RowIndex;

            // Rows 0 to Count fall through to the round handling below; anything higher is the
            // append row.
            if ((row <= m_VirtualData.Count))
            {

            }
            else
            {
                m_DeleteRoundButton.Enabled = false;
                gridFiles.Enabled = false;

                ActiveRound = null;

                gridFiles.Refresh();
                m_CommentTextbox.Enabled = false;
                m_CommentTextbox.Text = String.Empty;

                return;
            }

            Round round;
            // Row 0 shows the first round's comment but leaves ActiveRound unchanged; ActiveRound
            // is updated only for data rows.
            if (m_GridControl.CurrentCell.RowIndex == 0)
            {
                round = m_VirtualData[0];
            }
            else
            {
                round = (Round)m_VirtualData[m_GridControl.CurrentCell.RowIndex - 1];

            }

            if (round != null)
            {
                m_CommentTextbox.Enabled = true;
                gridFiles.Enabled = true;
                SetComment(round.GetComment());

                if (m_GridControl.CurrentCell.RowIndex > 0)
                {
                    ActiveRound = m_VirtualData[m_GridControl.CurrentCell.RowIndex - 1];
                }

                gridFiles.Refresh();
            }

            m_DeleteRoundButton.Enabled = true;
        }

        /// <summary>
        /// Applies an edit in the rounds grid to the round list. On the append row, a unique number
        /// in column 1 creates a new round. On a round row, values in columns 4 to 6 are first
        /// range-checked. The value then goes through UpdateVirtualRow, UpdateRound, a blast-symbol
        /// rename on the reference line and a reload. Exceptions inside are swallowed. Once data is
        /// loaded, e.Handled is set at the end, so the grid does not store the value itself.
        /// </summary>
        private void m_GridControl_SaveCellInfo(object sender, Syncfusion.Windows.Forms.Grid.GridSaveCellInfoEventArgs e)
        {
            string roundNumber = "";
            string newRoundCellValue = "";

            if (m_VirtualData == null)
            {
                return;
            }

            Syncfusion.Windows.Forms.Grid.GridControl tempGridControl = sender as Syncfusion.Windows.Forms.Grid.GridControl;

            try
            {
                // Saves raised while another grid view is active are marked as handled and
                // ignored.
                if (null != tempGridControl &&
                    tempGridControl.ActiveGridView.ToString().Contains("ValCfoMopMod"))
                {
                    // the save cell is called from another window
                    e.Handled = true;
                    return;
                }


                if (m_SelectedItem != null && e.ColIndex > 0 && e.RowIndex > 0)
                {
                    // A new round should be created
                    if (e.RowIndex == m_VirtualData.Count + 1)
                    {
                        // Only the number column creates a round; values typed into other columns
                        // of the append row are dropped.
                        if (e.ColIndex == 1)
                        {
                            if (RoundNumberUnique(m_SelectedItem.Diary, e.Style.CellValue.ToString(), true))
                            {
                                // The new round goes into both the list and the diary item before
                                // the whole list is committed. AddRound is raised afterwards, and
                                // then the grid is reloaded.
                                Round newRound = CreateNewRound(e.Style.CellValue.ToString());
                                RoundArgs args = CreateRoundArgs(newRound, true, true);

                                m_VirtualData.Add(newRound);

                                m_SelectedItem.DiaryItem.AddRound(newRound);
                                CommitVirtualData();
                                OnAddRound(args);

                                // While this flag is true, any column-1 save triggered by the
                                // reload skips the duplicate-number message.
                                m_RefreshTheData = true; 
                                RefreshVirtualData();                                

                                SizeGridCols();
                                gridFiles.Refresh();
                            }
                            else
                            {
                                MessageBox.Show(this, Resource.strNumberNotUnique, Resource.strTabShiftLog, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            m_RefreshTheData = false;
                        }
                    }
                    else
                    {
                        // Update the round
                        Round oldRound = null;
                        if ((e.RowIndex - 1) < m_VirtualData.Count)
                        {
                            oldRound = m_VirtualData[e.RowIndex - 1];

                            // Both range flags start true for every edit; the checks below may
                            // clear them.
                            DoUpdateFromChainage = true;
                            DoUpdateToChainage = true;

                            // Remembers a new number so it can be announced to the reference line
                            // after the update.
                            if ((e.ColIndex == 1) && ((object)oldRound.GetRoundNumber() != e.Style.CellValue))
                            {
                                newRoundCellValue = e.Style.CellValue.ToString();
                            }

                        // Chainage range check. It runs only when the value is non-empty, the
                        // saved row is the row of the current cell, DCM mode is off, and the
                        // face's road model path without its extension equals the reference line's
                        // road geometry path. An out-of-range value clears the matching flag and
                        // records the row for error painting.
                        if ((e.ColIndex == 4) || (e.ColIndex == 5) || (e.ColIndex == 6))
                        {
                            try
                            {
                                if (("" != e.Style.CellValue.ToString()) &&
                                    //For a correct behaviour in combo box when using the mouse to
                                    //change the tube/face.
                                    (this.m_GridControl.CurrentCell.RowIndex == e.RowIndex))

                                {
                                    String tube = "";

                                    if (e.ColIndex == 4)
                                    {
                                        tube = e.Style.CellValue.ToString();
                                    }
                                    else
                                    {
                                        // For chainage columns, the face is taken from the
                                        // displayed column 4 text.
                                        tube = m_GridControl[e.RowIndex, 4].Text;
                                    }

                                    ArrayList faces = new ArrayList();
                                    m_SelectedItem.Diary.GetFaces(faces);
                                    foreach (Face face in faces)
                                    {
                                        if (tube == face.GetTubeName() + "/" + face.GetFaceName())
                                        {
                                            if (!GlobalData.GetSingleton().IsDCM)
                                            {
                                                int end = face.GetRoadModelPath().LastIndexOf(".");
                                                string dcmmodelpath = face.GetRoadModelPath().Substring(0, end);

                                                if (CurrentRefLine.GetPathToRoadGeom() == dcmmodelpath)
                                                {
                                                    // Choosing a new face on a row rechecks the
                                                    // chainages already stored on the round against this
                                                    // reference line's range.
                                                    if (e.ColIndex == 4)
                                                    {
                                                        if ("" != this.m_GridControl[e.RowIndex, 5].Text)
                                                        {
                                                            double ch1 = oldRound.GetFromChainage();

                                                            if (ch1 < CurrentRefLine.GetFromChainage() || ch1 > CurrentRefLine.GetToChainage())
                                                            {
                                                                DoUpdateFromChainage = false;
                                                                ListOfFaultsFrom.Add(this.m_GridControl.CurrentCell.RowIndex);
                                                            }
                                                        }
                                                        if ("" != this.m_GridControl[e.RowIndex, 6].Text)
                                                        {
                                                            double ch2 = oldRound.GetToChainage();

                                                            if (ch2 < CurrentRefLine.GetFromChainage() || ch2 > CurrentRefLine.GetToChainage())
                                                            {
                                                                DoUpdateToChainage = false;
                                                                ListOfFaultsTo.Add(this.m_GridControl.CurrentCell.RowIndex);
                                                            }
                                                        }
                                                    }

                                                    // For column 4 the value is a face key; if it does
                                                    // not parse as a number, this conversion throws and
                                                    // the catch below ends the check, with only the
                                                    // stored chainages examined.
                                                    Double chainage = Convert.ToDouble(e.Style.CellValue.ToString());

                                                    if (chainage < CurrentRefLine.GetFromChainage() || chainage > CurrentRefLine.GetToChainage())
                                                    {
                                                        if (e.ColIndex == 5)
                                                        {
                                                            DoUpdateFromChainage = false;
                                                            ListOfFaultsFrom.Add(this.m_GridControl.CurrentCell.RowIndex);
                                                        }
                                                        if (e.ColIndex == 6)
                                                        {
                                                            DoUpdateToChainage = false;
                                                            ListOfFaultsTo.Add(this.m_GridControl.CurrentCell.RowIndex);
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                    }

                                }
                            }
                            catch
                            {
                            }
                        }

                      // The edit is applied only when no chainage failed, no save is already
                      // reloading the grid, and a value exists.
                      if (DoUpdateFromChainage && DoUpdateToChainage &&
                                !m_IsSavingCell && e.Style.CellValue != null)
                            {
                                // Column 1 edits are checked with adding=true, so any existing
                                // round with the typed number, this round included, is rejected
                                // with a message. The check is skipped while a new round is being
                                // reloaded.
                                if(!m_RefreshTheData && e.ColIndex == 1 && !RoundNumberUnique(m_SelectedItem.Diary, e.Style.CellValue.ToString(), true))
                                {
                                        MessageBox.Show(this, Resource.strNumberNotUnique, Resource.strTabShiftLog, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    if (oldRound != null)
                                    {
                                        roundNumber = oldRound.GetRoundNumber();

                                        if (newRoundCellValue == "")
                                        {
                                            newRoundCellValue = roundNumber;
                                        }

                                        UpdateVirtualRow(oldRound, e.Style.CellValue.ToString(), e.ColIndex);

                                        // The args are built after the update but carry the old
                                        // number, so listeners can find the round under the name
                                        // it had before.
                                        RoundArgs args = CreateRoundArgs(oldRound, false, true);
                                        args.RoundNumber = roundNumber;

                                        OnUpdateRound(args);

                                        //Update snaps for moved and renamed rounds
                                        GlobalData.GetSingleton().CurrRefLine.RemoveBlastSymbol(roundNumber);
                                        // Blast symbols under the old number are removed first.
                                        // Then the new number, or the old one again for other
                                        // columns, is announced, so the symbols follow a renamed
                                        // or edited round.
                                        GlobalData.GetSingleton().CurrRefLine.NotifyTubeRoundInsert(newRoundCellValue);

                                        // Guards the reload against nested saves; the finally
                                        // block clears the flag even if the update throws.
                                        m_IsSavingCell = true;
                                        RefreshVirtualData();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                m_IsSavingCell = false;
            }

            // Marking the save as handled tells the grid that the value was taken care of by this
            // handler.
            e.Handled = true;
        }

        private void UpdateGridRow(int row)
        {
            Syncfusion.Windows.Forms.Grid.GridRangeInfo range = Syncfusion.Windows.Forms.Grid.GridRangeInfo.Row(row);
            m_GridControl.RefreshRange(range);
        }

        /// <summary>
        /// Ends any edit in progress in both grids, so pending cell text reaches the SaveCellInfo
        /// handlers before the caller reads or stores data.
        /// </summary>
        public void ConsolidateGrids()
        {
            m_GridControl.CurrentCell.EndEdit();
            gridFiles.CurrentCell.EndEdit();
        }

        /// <summary>
        /// Always reports the fixed six columns, whether or not data is loaded.
        /// </summary>
        private void m_GridControl_QueryColCount(object sender, Syncfusion.Windows.Forms.Grid.GridRowColCountEventArgs e)
        {
            if (m_VirtualData == null)
            {
                e.Count = m_RoundsColCount;
            }
            else
            {
                e.Count = m_RoundsColCount;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Reports one row per round plus the append row, with the headers in row 0. Three rounds
        /// give a count of 4: rows 1 to 3 hold rounds and row 4 takes new input. Null data gives 0.
        /// </summary>
        private void m_GridControl_QueryRowCount(object sender, Syncfusion.Windows.Forms.Grid.GridRowColCountEventArgs e)
        {
            if (m_VirtualData == null)
            {
                e.Count = 0;
            }
            else
            {
                // Horizontal header as well
                e.Count = m_VirtualData.Count + 1;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Supplies the style and value of each cell on demand. It sets alternating row colours,
        /// picks an editor type per column, takes the formatted value from GetColValue, and marks
        /// blank fields and rows in the fault lists as errors. Exceptions are swallowed, so one
        /// failing cell does not stop the query.
        /// </summary>
        private void m_GridControl_QueryCellInfo(object sender, Syncfusion.Windows.Forms.Grid.GridQueryCellInfoEventArgs e)
        {
            // For a number of styles, only set when not exposed in GridTableStyle

            if (m_VirtualData == null)
            {
                return;
            }

            if (e.RowIndex > 0 && e.ColIndex > 0)
            {
                if (e.RowIndex != 0)
                {
                    // Rows 1, 3, 5 and so on are white, and the rows between them are pale blue.
                    if (((e.RowIndex - 1) % 2) == 0)
                    {
                        e.Style.BackColor = Color.White;
                    }
                    else
                    {
                        e.Style.BackColor = Color.FromArgb(245,245,255);
                    }
                }

                // The append row is shown blank; only a number typed into its first column is
                // used.
                if (e.RowIndex == m_VirtualData.Count + 1)
                {
                    e.Style.CellValue = string.Empty; // Do not set any values at all
                    return;
                }

                if ((e.RowIndex - 1) < m_VirtualData.Count)
                {
                    try
                    {
                       Round round = m_VirtualData[e.RowIndex - 1];

                        // Set style settings based
                        if(e.ColIndex == 2)
                        {
                            // Time column: masked input of two digit pairs around a colon, which
                            // UpdateVirtualRow parses as HH:mm.
                            e.Style.CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.MaskEdit;

                            e.Style.MaskEdit.AllowPrompt = true;

                            e.Style.MaskEdit.Mask = "99:99";
                            e.Style.MaskEdit.PaddingCharacter = '_';
                            e.Style.MaskEdit.PromptCharacter = '_';

                            e.Style.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Right;
                        }
                        else if(e.ColIndex == 3)
                        {
                            e.Style.CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.MonthCalendar;
                            e.Style.Format = "dd.MM.yyyy";
                            e.Style.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Right;
                            e.Style.CellValueType = typeof(DateTime);
                            e.Style.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Hide;
                        }
                        else if(e.ColIndex == 4)
                        {
                            // Face column: an exclusive combo limited to m_TubeFaceStringList, so
                            // only an existing face key or the empty entry can be chosen.
                            e.Style.CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ComboBox;
                            e.Style.ChoiceList = m_TubeFaceStringList;
                            e.Style.CellValueType = typeof(string);
                            e.Style.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Hide;
                            e.Style.DropDownStyle = Syncfusion.Windows.Forms.Grid.GridDropDownStyle.Exclusive;
                        }

                        // Set the value
                        e.Style.CellValue = GetColValue(e.Style, round, e.ColIndex);

                        // Validate
                        if(null != round && e.Style.CellValue.ToString() == string.Empty)
                        {
                            // Any blank value, such as an unset chainage or a round without a
                            // face, is marked as a mandatory field.
                            SetStyleError(e.Style, Resource.strMandatoryField);
                            round.Setdirty(true);
                        }

                        // Recorded rows are painted only while the matching flag is still false
                        // from the last save.
                        for (int i = 0; i < ListOfFaultsFrom.Count; i++)
                        {
                            if (e.RowIndex == ListOfFaultsFrom[i])
                            {
                                if (DoUpdateFromChainage == false && 5 == e.ColIndex)
                                {
                                    SetStyleError(e.Style, Resource.strInputValueOutsideActiveTunnelFromChainage);
                                        round.Setdirty(true);
                                }
                            }
                        }
                        for (int i = 0; i < ListOfFaultsTo.Count; i++)
                        {

                            if (e.RowIndex == ListOfFaultsTo[i])
                            {

                                if (DoUpdateToChainage == false && 6 == e.ColIndex)
                                {
                                    SetStyleError(e.Style, Resource.strInputValueOutsideActiveTunnelToChainage);
                                    round.Setdirty(true);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Writes one cell value into the round, chosen by column. Invalid time or date input
        /// leaves the old value. A chainage rejected by the round's setter brings up an error
        /// showing the reference line's DCM chainage range.
        /// </summary>
        private void UpdateVirtualRow(Round updateRow, string value, int col)
        {
            double from = 0.0;
            double to = 0.0;

            // Columns outside 1..6, including the hidden header column, are ignored.
            if (col < 1 || col > m_RoundsColCount)
            {
                return;
            }

            if (col == 1)
            {
                updateRow.SetRoundNumber(value);
            } // RoundNumber

            else if (col == 2) // Time
            {
                DateTime current = updateRow.GetTime();
                // Four digits without a colon are read as hours and minutes, so "0930" becomes
                // "09:30".
                if (value.Length == 4)
                {
                    // Assume HHMM
                    value = String.Format("{0}:{1}", value.Substring(0, 2), value.Substring(2, 2));
                }
                DateTime time = SetTime(current, value, "HH:mm");
                if (time != DateTime.MinValue)
                {
                    updateRow.SetTime(time);
                }
            }
            else if (col == 3) // Date
            {
                DateTime current = updateRow.GetDate();
                DateTime time = SetDate(current, value, "d");
                if (time != DateTime.MinValue)
                {
                    updateRow.SetDate(time);
                }
            }
            else if (col == 4) // Face
            {
                // An unknown key or the empty combo entry gives -1, which leaves the round without
                // a face.
                updateRow.SetFaceId(GetFaceIdFromString(value));
            }
            else if (col == 5) // From
            {
                // The setter reports success as a bool; on false, the DCM range is fetched only to
                // show it in the message.
                if (!updateRow.SetFromChainage(GetDouble(value)))
                {
                    GlobalData gd = GlobalData.GetSingleton();
                    CurrentRefLine.GetDCMChainageNos(ref from, ref to);
                    MessageBox.Show(String.Format(Resource.strErrorRoundChainagesOutOfDCMRange + " ({0} -> {1})", from, to), Resource.strErrHeadGeneral, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (col == 6) // To
            {
                if (!updateRow.SetToChainage(GetDouble(value)))
                {

                    GlobalData gd = GlobalData.GetSingleton();
                    CurrentRefLine.GetDCMChainageNos(ref from, ref to);
                    MessageBox.Show(String.Format(Resource.strErrorRoundChainagesOutOfDCMRange + " ({0} -> {1})", from, to), Resource.strErrHeadGeneral, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// After a click in the time column, the enclosing ShiftLogControl, found by walking up the
        /// parents, resets its scrollbar.
        /// </summary>
        private void m_GridControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (2 == m_GridControl.CurrentCell.ColIndex)
            {
                for (Control ctrl = this.Parent; null != ctrl; ctrl = ctrl.Parent)
                {
                    if (ctrl is ShiftLogControl)
                    {
                        ((ShiftLogControl)ctrl).ResetScrollbar();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Drops the recorded range faults when focus leaves the grid, so later repaints no longer
        /// mark those rows.
        /// </summary>
        private void m_GridControl_Leave(object sender, EventArgs e)
        {
            ListOfFaultsTo.Clear();
            ListOfFaultsFrom.Clear();
        }
      
        #endregion

        /// <summary>
        /// Passes an edit in the files grid on to UpdateVirtualRowGridFiles. The depth counter
        /// brackets the work, so add-document errors queued inside are shown once, by
        /// CheckForMessages, after the outermost handler finishes. Exceptions are swallowed.
        /// </summary>
        private void gridFiles_SaveCellInfo(object sender, Syncfusion.Windows.Forms.Grid.GridSaveCellInfoEventArgs e)
        {
            if (m_VirtualData == null)
            {
                return;
            }

            ++m_Depth;
            Syncfusion.Windows.Forms.Grid.GridControl tempGridControl = sender as Syncfusion.Windows.Forms.Grid.GridControl;

            try
            {
                // skip when the save cell is called from another window
                if (null == tempGridControl ||
                    !tempGridControl.ActiveGridView.ToString().Contains("ValCfoMopMod"))
                {
                    // The header row, the header column and null values are ignored.
                    if (m_SelectedItem != null && e.ColIndex > 0 && e.RowIndex > 0 && e.Style.CellValue != null)
                    {
                        UpdateVirtualRowGridFiles(e.Style.CellValue.ToString(), e.RowIndex, e.ColIndex, e);
                    }
                }
            }
            catch 
            {
            }
            e.Handled = true;

            --m_Depth;
            CheckForMessages();
        }

        /// <summary>
        /// Fixed three columns: type, file name and comment.
        /// </summary>
        private void gridFiles_QueryColCount(object sender, Syncfusion.Windows.Forms.Grid.GridRowColCountEventArgs e)
        {
            if (m_VirtualData == null)
            {
                e.Count = 3;
            }
            else
            {
                e.Count = 3;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Reports one row per document of the active round plus an entry row for a new document.
        /// Two documents give 3: rows 1 and 2 hold documents and row 3 is the entry row. Without
        /// rounds or an active round, the count is 0.
        /// </summary>
        private void gridFiles_QueryRowCount(object sender, Syncfusion.Windows.Forms.Grid.GridRowColCountEventArgs e)
        {
            if (m_VirtualData == null)
            {
                e.Count = 0;
            }
            else if (m_VirtualData.Count > 0)
            {
                if (null == ActiveRound)
                {
                    e.Count = 0;
                }
                else
                {
                    AssociatedFileCollection coll = ActiveRound.GetAssociatedFileCollection();
                    // Horizontal header as well, + 1
                    e.Count = coll.GetNumberOfDocuments() + 1;
                    // plus one for the buffer
                }
            }
            else
            {
                e.Count = 0;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Styles the file cells: an editable type combo whose typed text can define a new type,
        /// and plain text boxes for name and comment. Values come from ReadValueOfGridFiles. The
        /// handler also keeps a current cell on the first document and switches the show and delete
        /// buttons.
        /// </summary>
        private void gridFiles_QueryCellInfo(object sender, Syncfusion.Windows.Forms.Grid.GridQueryCellInfoEventArgs e)
        {
            // For a number of styles, only set when not exposed in GridTableStyle

            if (m_VirtualData == null)
            {
                return;
            }

            if (e.RowIndex > 0 && e.ColIndex > 0)
            {
                if (e.RowIndex != 0)
                {
                    if (((e.RowIndex - 1) % 2) == 0)
                    {
                        e.Style.BackColor = Color.White;
                    }
                    else
                    {
                        e.Style.BackColor = Color.FromArgb(245, 245, 255);
                    }
                }

                if (ActiveRound != null)
                {
                    try
                    {
                        if (e.ColIndex == 1)
                        {
                            // The combo is editable rather than exclusive, so text outside the
                            // list can be typed; ReadValueOfGridFiles registers such text as a new
                            // type.
                            e.Style.CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ComboBox;

                            e.Style.ChoiceList = dropDownTypesFilesList;

                            e.Style.CellValueType = typeof(string);
                            e.Style.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Hide;
                            e.Style.DropDownStyle = Syncfusion.Windows.Forms.Grid.GridDropDownStyle.Editable;
                        }
                        else if (e.ColIndex == 2)
                        {
                            e.Style.CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.OriginalTextBox;

                            e.Style.CellValueType = typeof(string);
                            e.Style.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Hide;
                        }
                        else if (e.ColIndex == 3)
                        {
                            // Comment

                            e.Style.CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.OriginalTextBox;

                            e.Style.CellValueType = typeof(string);
                            e.Style.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Hide;
                        }

                        ReadValueOfGridFiles(e);

                        // With documents present but no current cell, the first document becomes
                        // the current cell.
                        if (1 < gridFiles.RowCount && -1 == gridFiles.CurrentCell.RowIndex)
                        {
                            gridFiles.CurrentCell.MoveTo(1, 0);
                            gridFiles.Refresh(); 
                            gridFiles.Focus();
                        }
                        // The buttons are off on the entry row, without a current row, or when the
                        // rounds grid sits on its append row. Delete also stays off in read-only
                        // mode.
                        if (-1 == gridFiles.CurrentCell.RowIndex ||
                            gridFiles.RowCount == gridFiles.CurrentCell.RowIndex ||
                            m_GridControl.RowCount == m_GridControl.CurrentCell.RowIndex)
                        {
                            m_DeleteDocument.Enabled = false;
                            m_ShowDocument.Enabled = false;
                        }
                        else if (1 < gridFiles.RowCount)
                        {
                            m_DeleteDocument.Enabled = !ReadOnly;
                            m_ShowDocument.Enabled = true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Fills one file cell from the active round's documents at index row - 1. GetDocumentAt0
        /// returns -1 when no document exists there, which is the entry row. In that case the
        /// pending type, name and comment are shown, but only on the row the current cell last
        /// moved to.
        /// </summary>
        private void ReadValueOfGridFiles(Syncfusion.Windows.Forms.Grid.GridQueryCellInfoEventArgs e)
        {
            int type=0;
            int extRetStatus;
            string be_file_type_out = null;
            string blastItory = string.Empty;

            // The active round's dirty flag is reset on every file-cell query.
            ActiveRound.Setdirty(false);

            int row = gridFiles.CurrentCell.RowIndex;
            int col = gridFiles.CurrentCell.ColIndex;

            AssociatedFileCollection associatedFileCollection = ActiveRound.GetAssociatedFileCollection();

            string documentpath_out = null;
            string documentname_out = null;
            string databaseFilename_out = null;
            string dt_creation_time_out = null;
            int state_out = -1;

            // start index - offset by one due to empty first row
            int index = e.RowIndex - 1;

            state_out = associatedFileCollection.GetDocumentAt0(index, 
                                                                out documentpath_out, 
                                                                out documentname_out,
                                                                out be_file_type_out, 
                                                                out databaseFilename_out, 
                                                                out dt_creation_time_out, 
                                                                out extRetStatus);

            if(be_file_type_out != null && be_file_type_out.Length > 0)
            {
                // The type is stored as number text and selects the localised name; an empty type
                // text keeps 0.
                type = int.Parse(be_file_type_out);
            }

            if (-1 != state_out)
            {
                if (e.ColIndex == 1)
                {
                    e.Style.CellValue = PriveLiaClassLibrary.Source.TunnelConstructionMessages.MessageFormatDecode(Round.GetLocalisedFileTypeName(type));
                }
                else if (e.ColIndex == 2)
                {
                    e.Style.CellValue = documentpath_out;
                }
                else if (e.ColIndex == 3)
                {
                    e.Style.CellValue = databaseFilename_out;
                }
            }
            else
            {
                // new data for editing
                if (e.RowIndex == m_CurrentRow)
                {
                    if (e.ColIndex == 1)
                    {
                        try
                        {
                            // A numeric type text above the known count is registered as a type
                            // name. Text that is not a number throws and lands in the catch.
                            // There, if no localised name matches, it is registered as a new type,
                            // added to the combo list and made the pending type index.
                            if (Convert.ToInt32(m_type) > Round.GetNumberOfFileTypeNames())
                            {
                                Round.AddFileTypeName(m_type);
                            }
                        }
                        catch (Exception)
                        {
                            if (m_type != "")
                            {
                                bool inn = false;
                                for (int i = 0; i < Round.GetNumberOfFileTypeNames(); i++)
                                {
                                    if (m_type == PriveLiaClassLibrary.Source.TunnelConstructionMessages.MessageFormatDecode(Round.GetLocalisedFileTypeName(i)))
                                    {
                                        inn = true;
                                    }
                                }
                                if (!inn)
                                {
                                    Round.AddFileTypeName(m_type);
                                    dropDownTypesFilesList.Add(m_type);

                                    m_TypeIndex = Round.GetNumberOfFileTypeNames() - 1;
                                }
                            }
                        }
                        e.Style.CellValue = m_type;
                    }
                    else if (e.ColIndex == 2)
                    {
                        e.Style.CellValue = m_FileName;
                    }
                    else if (e.ColIndex == 3)
                    {
                        e.Style.CellValue = m_comment;
                    }

                }
            }
        }

        /// <summary>
        /// Routes a files-grid edit. For an existing document, only the comment column is written,
        /// and only when GetDocumentAt0 reports a negative status. For the entry row, the value is
        /// kept in the pending fields. Once a type, a file name and MyBlastItory are all present,
        /// AddDocument is called; failures are queued for CheckForMessages, and success republishes
        /// the round.
        /// </summary>
        private void UpdateVirtualRowGridFiles(string value, int row, int col, Syncfusion.Windows.Forms.Grid.GridSaveCellInfoEventArgs e)
        {
            string be_file_type_out = "";
            int ret_status, be_file_type;
            string databaseFilename_out;
            string dt_creation_time_out;

            // Save this round -> change state
            AssociatedFileCollection associatedFileCollection = ActiveRound.GetAssociatedFileCollection();
            int oldNumberOfDocuments = associatedFileCollection.GetNumberOfDocuments();

            string documentpath_out, documentname_out;

            if (-1 != associatedFileCollection.GetDocumentAt0(row - 1, out documentpath_out, out documentname_out, out be_file_type_out, out databaseFilename_out, out dt_creation_time_out, out ret_status))
            {
                if (be_file_type_out != null && be_file_type_out.Length > 0)
                {
                    be_file_type = int.Parse(be_file_type_out);
                }

                // The comment will always be updated, allowing detach
                if (col == 3 && ret_status < 0)
                {
                    associatedFileCollection.SetComment(row - 1, value);
                }
            }
            else
            {
                if (col < 1 || col > 3)
                {
                    return;
                }

                if(col == 1)
                {
                    // Only the entry row, one past the last document, feeds the pending fields.
                    if(e.RowIndex == (associatedFileCollection.GetNumberOfDocuments() + 1))
                    {
                        // Unknown type text maps to index 0 through FindTypeNumber.
                        m_TypeIndex = FindTypeNumber(value);
                        m_type = value;
                    }
                }
                else if(col == 2)
                {
                    if(e.RowIndex == (associatedFileCollection.GetNumberOfDocuments() + 1))
                    {
                        m_FileName = value;
                    }
                }
                else if(col == 3)
                {
                    if(e.RowIndex == (associatedFileCollection.GetNumberOfDocuments() + 1))
                    {
                        m_comment = value;
                    }
                }

                if (-1 != m_TypeIndex && "" != m_FileName && "" != MyBlastItory)
                {
                    // AddDocument returns the stored name through m_FileName, and that name is
                    // written into the current row. A negative result is an error code that
                    // GetResourceAddFileErrorMessage turns into text.
                    ret_status = associatedFileCollection.AddDocument(m_FileName, MyBlastItory, m_TypeIndex, out m_FileName, m_comment);
                    if (ret_status < 0)
                    {
                        m_ErrMsg.Add(GetResourceAddFileErrorMessage(ret_status));
                    }

                    gridFiles[gridFiles.CurrentCell.RowIndex, 2].Text = m_FileName;
                    gridFiles[gridFiles.RowCount, 1].Text = "";

                    if (ret_status >= 0)
                    {
                        UpdateGraphicalGUI();
                    }

                }

                int documents = associatedFileCollection.GetNumberOfDocuments();

                // A changed count means a document was added, so the pending entry is cleared for
                // the next one.
                if(oldNumberOfDocuments != documents)
                {
                    m_FileName = "";
                    m_type = "";
                    m_comment = "";
                    m_TypeIndex = -1;
                }

            }
        }

        #region Comment
        /// <summary>
        /// Writes edits in the comment box into the round of the current grid row; the header and
        /// append rows are ignored. SetComment unhooks this handler while it fills the box, so only
        /// user edits arrive here.
        /// </summary>
        private void m_CommentTextbox_TextChanged(object sender, EventArgs e)
        {
            if (m_VirtualData.Count == 0)
            {
                m_CommentTextbox.Enabled = false;
                gridFiles.Enabled = false;
                m_DeleteRoundButton.Enabled = false;
                return;
            }

            if (m_GridControl.CurrentCell.RowIndex > 0 && m_GridControl.CurrentCell.RowIndex <= m_VirtualData.Count)
            {
                Round curr = m_VirtualData[m_GridControl.CurrentCell.RowIndex - 1];
                if (curr != null)
                {
                    curr.SetComment(m_CommentTextbox.Text);
                }
            }
        }
        #endregion

        /// <summary>
        /// Every move of the current round cell resyncs the comment, file grid and buttons.
        /// </summary>
        private void m_GridControl_CurrentCellMoved(object sender, Syncfusion.Windows.Forms.Grid.GridCurrentCellMovedEventArgs e)
        {
            PossibleRowChange();
        }

        /// <summary>
        /// A click on the file-name cell of the entry row opens a multi-select file dialog and adds
        /// each chosen file with the pending type and comment. A type must be chosen first;
        /// otherwise an error box appears. Errors from AddDocument are queued and shown by
        /// CheckForMessages once the depth counter is back at zero.
        /// </summary>
        private void gridFiles_CellClick(object sender, Syncfusion.Windows.Forms.Grid.GridCellClickEventArgs e)
        {
            ++m_Depth;

            AssociatedFileCollection associatedFileCollection = ActiveRound.GetAssociatedFileCollection();

            if (e.RowIndex == associatedFileCollection.GetNumberOfDocuments() + 1 && 2 == e.ColIndex)
            {
                int oldNumberOfDocuments, extRetStatus;
                oldNumberOfDocuments = associatedFileCollection.GetNumberOfDocuments();
                OpenFileDialog openFileDialog = new OpenFileDialog();

                openFileDialog.Multiselect = true;
                int type = m_TypeIndex;
                if (-1 != type)
                {
                    if (DialogResult.OK != openFileDialog.ShowDialog())
                    {
                        // Leaving early still lowers the depth and flushes any queued messages.
                        --m_Depth;
                        CheckForMessages();
                        return;
                    }



                    for (int k = 0; k < openFileDialog.FileNames.Length; ++k)
                    {
                        if ("" != openFileDialog.FileNames[k] && "" != MyBlastItory)
                        {

                            // The chosen type is restored for every file, because
                            // UpdateGraphicalGUI moves grid cells and a row change in
                            // gridFiles_CurrentCellMoving resets m_TypeIndex.
                            m_TypeIndex = type;

                            extRetStatus = associatedFileCollection.AddDocument(openFileDialog.FileNames[k], MyBlastItory, m_TypeIndex, out m_FileName, m_comment);
                            if (extRetStatus < 0)
                            {
                                m_ErrMsg.Add(GetResourceAddFileErrorMessage(extRetStatus));
                            }


                            gridFiles[gridFiles.CurrentCell.RowIndex, 2].Text = openFileDialog.SafeFileNames[k];


                            UpdateGraphicalGUI();
                        }

                        m_FileName = openFileDialog.FileNames[k];

                        gridFiles[e.RowIndex, e.ColIndex].Text = openFileDialog.SafeFileNames[k];

                        gridFiles.Refresh();
                    }

                    // A changed document count clears the pending entry, as in
                    // UpdateVirtualRowGridFiles.
                    int num = associatedFileCollection.GetNumberOfDocuments();

                    if (oldNumberOfDocuments != num)
                    {

                        m_FileName = "";
                        m_type = "";
                        m_comment = "";

                        m_TypeIndex = -1;
                    }
                }
                else
                {
                    MessageBox.Show(this, Resource.strTypeHaveToBeSelected, Resource.strErrHeadGeneral, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            --m_Depth;
            CheckForMessages();
        }

        /// <summary>
        /// Removes the document of the current file row from the active round's collection,
        /// publishes the round and reloads the grids.
        /// </summary>
        private void m_DeleteDocument_Click(object sender, EventArgs e)
        {
            ActiveRound.GetAssociatedFileCollection().RemoveDocument(gridFiles.CurrentCell.RowIndex - 1, MyBlastItory, true);

            // UpdateRound is invoked directly here rather than through OnUpdateRound.
            UpdateRound(this, CreateRoundArgs(ActiveRound, false, true));
            UpdateGraphicalGUI();
        }

        /// <summary>
        /// Opens the document of the current file row with the program the shell associates with
        /// it. Errors are shown in a message box with their message text.
        /// </summary>
        private void m_ShowDocument_Click(object sender, EventArgs e)
        {
            try
            {
                string be_file_type_out;
                string ashFileName;
                string origFileName;
                string blastItory;
                string be_file_type_be;
                string dt_creation_time;

                AssociatedFileCollection associatedFileCollection = ActiveRound.GetAssociatedFileCollection();

                int index = gridFiles.CurrentCell.RowIndex - 1;

                int ret_status;
                // Out values come in this order: path, name, type number, database file name,
                // creation time. The local names are assigned in that order, so be_file_type_be
                // holds the type.
                associatedFileCollection.GetDocumentAt0(index, out ashFileName, out origFileName, out be_file_type_be, out be_file_type_out, out dt_creation_time, out ret_status);

                string contentFile;
                // A non-negative status gives the collection's content file. Otherwise, when
                // MyBlastItory is blank the second out value is used, and when it is not, a path
                // is built from it.
                if (0 <= ret_status)
                {
                    contentFile = associatedFileCollection.GetDocumentContentFile(index);
                }
                else if(string.IsNullOrWhiteSpace(MyBlastItory))
                {
                    contentFile = origFileName;
                }
                else
                {
                    // Root R, type folder "Photos" and cell text "a.jpg" give R\Photos\a.jpg.
                    contentFile = MyBlastItory + @"\" + Round.GetFileTypeName(int.Parse(be_file_type_be)) + @"\" + gridFiles[gridFiles.CurrentCell.RowIndex, 2].Text;
                }

                System.Diagnostics.Process.Start(contentFile);
            }
            catch (Exception cE)
            {
                MessageBox.Show(cE.Message, cE.HelpLink, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Maps AddDocument error codes -1 to -6 to their messages; any other code yields an empty
        /// text.
        /// </summary>
        public static string GetResourceAddFileErrorMessage(int iStatus)
        {
            switch (iStatus)
            {
                case -1:
                    return Resource.strAssocDocNoSuchFile;
                case -2:
                    return Resource.strAssocDocDirectoryError;
                case -3:
                    return Resource.strAssocDocFileOpenFailed;
                case -4:
                    return Resource.strAssocDocFileExists;
                case -5:
                    return Resource.strAssocDocFileCopyFailed;
                case -6:
                    return Resource.strAssocDocInvalidCharsInFileName;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Shows queued add-document errors once no handler is still running. Only the first queued
        /// message is displayed before the whole queue is cleared, so importing several failing
        /// files reports one error.
        /// </summary>
        private void CheckForMessages()
        {
            if (0 < m_Depth)
            {
                return;
            }
            if (0 < m_ErrMsg.Count)
            {
                MessageBox.Show((string)m_ErrMsg[0], Resource.strAssocDocMessageHeading, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            m_ErrMsg.Clear();
        }

        /// \brief If there is data inside the form
        public bool Validate()
        {
            // With nothing loaded, or without a selection, the form counts as valid.
            if (null == m_VirtualData)
            {
                return true;
            }

            if (null == m_SelectedItem)
            {
                return true;
            }

            // Fails on the first round that has a duplicate number, an unreadable time, no face
            // key, or a From or To chainage that is unset or outside the reference line range.
            // Every round must pass, and CurrentRefLine must be set for the range checks.
            foreach (Round virtualData in m_VirtualData)
            {
                if (!RoundNumberUnique(m_SelectedItem.Diary, virtualData.GetRoundNumber(), false))
                {
                    return false;
                }

                if(virtualData.GetTime() == DateTime.MinValue)
                {
                    return false;
                }

                if (string.IsNullOrWhiteSpace(GetKeyFromFace(GetFace(virtualData.GetFaceId()))))
                {
                    return false;
                }

                double from = virtualData.GetFromChainage();

                if (from == double.MinValue)
                {
                    return false;
                }

                // The range is inclusive: chainages equal to the reference line's From or To pass.
                if (from < CurrentRefLine.GetFromChainage())
                {
                    return false;
                }

                if (from > CurrentRefLine.GetToChainage())
                {
                    return false;
                }

                double to = virtualData.GetToChainage();
                if (to == double.MinValue)
                {
                    return false;
                }

                if (to < CurrentRefLine.GetFromChainage())
                {
                    return false;
                }

                if (to > CurrentRefLine.GetToChainage())
                {
                    return false;
                }
            }

            return true;
        }

    #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer-owned components before the base control is disposed.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShiftRound));
            Syncfusion.Windows.Forms.Grid.GridCellInfo gridCellInfo1 = new Syncfusion.Windows.Forms.Grid.GridCellInfo();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle1 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle2 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle3 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle4 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridCellInfo gridCellInfo2 = new Syncfusion.Windows.Forms.Grid.GridCellInfo();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle5 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle6 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle7 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle8 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            this.m_DeleteRoundButton = new System.Windows.Forms.Button();
            this.m_GridControl = new Syncfusion.Windows.Forms.Grid.GridControl();
            this.m_CommentLabel = new System.Windows.Forms.Label();
            this.m_CommentTextbox = new System.Windows.Forms.TextBox();
            this.m_TextEditor = new PriveLiaClassLibrary.Controls.TextEditor();
            this.m_GroupFiles = new System.Windows.Forms.GroupBox();
            this.gridFiles = new Syncfusion.Windows.Forms.Grid.GridControl();
            this.m_DeleteDocument = new System.Windows.Forms.Button();
            this.m_ShowDocument = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_GridControl)).BeginInit();
            this.m_GroupFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFiles)).BeginInit();
            this.SuspendLayout();
            // 
            // m_DeleteRoundButton
            // 
            resources.ApplyResources(this.m_DeleteRoundButton, "m_DeleteRoundButton");
            this.m_DeleteRoundButton.Name = "m_DeleteRoundButton";
            this.m_DeleteRoundButton.Text = PriveLia.RockSupport.Properties.Resource.strDeleteRoundsButtonText;
            this.m_DeleteRoundButton.UseVisualStyleBackColor = true;
            this.m_DeleteRoundButton.Click += new System.EventHandler(this.m_DeleteRoundButton_Click);
            // 
            // m_GridControl
            // 
            resources.ApplyResources(this.m_GridControl, "m_GridControl");
            gridBaseStyle1.Name = "Header";
            gridBaseStyle1.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle1.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle1.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle1.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle1.StyleInfo.CellType = "Header";
            gridBaseStyle1.StyleInfo.Font.Bold = true;
            gridBaseStyle1.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Control);
            gridBaseStyle1.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
            gridBaseStyle2.Name = "Standard";
            gridBaseStyle2.StyleInfo.Font.Facename = "Tahoma";
            gridBaseStyle2.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Window);
            gridBaseStyle3.Name = "Column Header";
            gridBaseStyle3.StyleInfo.BaseStyle = "Header";
            gridBaseStyle3.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
            gridBaseStyle3.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Control);
            gridBaseStyle4.Name = "Row Header";
            gridBaseStyle4.StyleInfo.BaseStyle = "Header";
            gridBaseStyle4.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Left;
            gridBaseStyle4.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Control);
            this.m_GridControl.BaseStylesMap.AddRange(new Syncfusion.Windows.Forms.Grid.GridBaseStyle[] {
            gridBaseStyle1,
            gridBaseStyle2,
            gridBaseStyle3,
            gridBaseStyle4});
            this.m_GridControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_GridControl.ColCount = 6;
            this.m_GridControl.ColWidthEntries.AddRange(new Syncfusion.Windows.Forms.Grid.GridColWidth[] {
            new Syncfusion.Windows.Forms.Grid.GridColWidth(0, 35)});
            this.m_GridControl.ForeColor = System.Drawing.SystemColors.ControlText;
            gridCellInfo1.Col = -1;
            gridCellInfo1.Row = -1;
            this.m_GridControl.GridCells.AddRange(new Syncfusion.Windows.Forms.Grid.GridCellInfo[] {
            gridCellInfo1});
            this.m_GridControl.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
            this.m_GridControl.Name = "m_GridControl";
            this.m_GridControl.RefreshCurrentCellBehavior = Syncfusion.Windows.Forms.Grid.GridRefreshCurrentCellBehavior.RefreshRow;
            this.m_GridControl.ResizeRowsBehavior = Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.None;
            this.m_GridControl.RowCount = 0;
            this.m_GridControl.RowHeightEntries.AddRange(new Syncfusion.Windows.Forms.Grid.GridRowHeight[] {
            new Syncfusion.Windows.Forms.Grid.GridRowHeight(0, 21)});
            this.m_GridControl.SerializeCellsBehavior = Syncfusion.Windows.Forms.Grid.GridSerializeCellsBehavior.SerializeAsRangeStylesIntoCode;
            this.m_GridControl.SmartSizeBox = false;
            this.m_GridControl.CurrentCellMoved += new Syncfusion.Windows.Forms.Grid.GridCurrentCellMovedEventHandler(this.m_GridControl_CurrentCellMoved);
            this.m_GridControl.Leave += new System.EventHandler(this.m_GridControl_Leave);
            this.m_GridControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_GridControl_MouseUp);
            // 
            // m_CommentLabel
            // 
            resources.ApplyResources(this.m_CommentLabel, "m_CommentLabel");
            this.m_CommentLabel.Name = "m_CommentLabel";
            // 
            // m_CommentTextbox
            // 
            this.m_CommentTextbox.AcceptsReturn = true;
            this.m_CommentTextbox.AcceptsTab = true;
            this.m_CommentTextbox.AllowDrop = true;
            resources.ApplyResources(this.m_CommentTextbox, "m_CommentTextbox");
            this.m_CommentTextbox.Name = "m_CommentTextbox";
            this.m_CommentTextbox.TextChanged += new System.EventHandler(this.m_CommentTextbox_TextChanged);
            // 
            // m_TextEditor
            // 
            resources.ApplyResources(this.m_TextEditor, "m_TextEditor");
            this.m_TextEditor.AllowImageButton = true;
            this.m_TextEditor.AvailableStyles = ((System.Collections.Generic.List<System.Drawing.Font>)(resources.GetObject("m_TextEditor.AvailableStyles")));
            this.m_TextEditor.CollapseButtonText = null;
            this.m_TextEditor.CollapsTipText = null;
            this.m_TextEditor.Content = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Arial;}}" +
    "\r\n\\viewkind4\\uc1\\pard\\fs23\\par\r\n}\r\n";
            this.m_TextEditor.FontStyleNames = ((System.Collections.Generic.List<string>)(resources.GetObject("m_TextEditor.FontStyleNames")));
            this.m_TextEditor.Location = new System.Drawing.Point(0, 0);
            this.m_TextEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.m_TextEditor.Name = "m_TextEditor";
            this.m_TextEditor.Size = new System.Drawing.Size(772, 383);
            this.m_TextEditor.TabIndex = 0;
            this.m_TextEditor.TipTextBoldButton = "Bold";
            this.m_TextEditor.TipTextBulletButton = "Bullet";
            this.m_TextEditor.TipTextCenterAlignButton = "Align Center";
            this.m_TextEditor.TipTextCollapsButton = null;
            this.m_TextEditor.TipTextColorButton = "Colors";
            this.m_TextEditor.TipTextCopyButton = "Copy";
            this.m_TextEditor.TipTextCutButton = "Cut";
            this.m_TextEditor.TipTextExpandButton = "Expand";
            this.m_TextEditor.TipTextFontButton = "Font...";
            this.m_TextEditor.TipTextImageButton = "Insert image";
            this.m_TextEditor.TipTextItalicButton = "Italic";
            this.m_TextEditor.TipTextLeftAlignButton = "Align Left";
            this.m_TextEditor.TipTextNumberedButton = "Numbered";
            this.m_TextEditor.TipTextPasteButton = "Paste";
            this.m_TextEditor.TipTextRightAlignButton = "Align Right";
            this.m_TextEditor.TipTextUnderlineButton = "Underline";
            // 
            // m_GroupFiles
            // 
            resources.ApplyResources(this.m_GroupFiles, "m_GroupFiles");
            this.m_GroupFiles.Controls.Add(this.gridFiles);
            this.m_GroupFiles.Name = "m_GroupFiles";
            this.m_GroupFiles.TabStop = false;
            // 
            // gridFiles
            // 
            resources.ApplyResources(this.gridFiles, "gridFiles");
            gridBaseStyle5.Name = "Header";
            gridBaseStyle5.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle5.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle5.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle5.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle5.StyleInfo.CellType = "Header";
            gridBaseStyle5.StyleInfo.Font.Bold = true;
            gridBaseStyle5.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Control);
            gridBaseStyle5.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
            gridBaseStyle6.Name = "Standard";
            gridBaseStyle6.StyleInfo.Font.Facename = "Tahoma";
            gridBaseStyle6.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Window);
            gridBaseStyle7.Name = "Column Header";
            gridBaseStyle7.StyleInfo.BaseStyle = "Header";
            gridBaseStyle7.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
            gridBaseStyle7.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Control);
            gridBaseStyle8.Name = "Row Header";
            gridBaseStyle8.StyleInfo.BaseStyle = "Header";
            gridBaseStyle8.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Left;
            gridBaseStyle8.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Control);
            this.gridFiles.BaseStylesMap.AddRange(new Syncfusion.Windows.Forms.Grid.GridBaseStyle[] {
            gridBaseStyle5,
            gridBaseStyle6,
            gridBaseStyle7,
            gridBaseStyle8});
            this.gridFiles.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gridFiles.ColCount = 4;
            this.gridFiles.ColWidthEntries.AddRange(new Syncfusion.Windows.Forms.Grid.GridColWidth[] {
            new Syncfusion.Windows.Forms.Grid.GridColWidth(0, 35)});
            this.gridFiles.ForeColor = System.Drawing.SystemColors.ControlText;
            gridCellInfo2.Col = -1;
            gridCellInfo2.Row = -1;
            this.gridFiles.GridCells.AddRange(new Syncfusion.Windows.Forms.Grid.GridCellInfo[] {
            gridCellInfo2});
            this.gridFiles.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
            this.gridFiles.MouseWheelScrollLines = 3;
            this.gridFiles.Name = "gridFiles";
            this.gridFiles.RefreshCurrentCellBehavior = Syncfusion.Windows.Forms.Grid.GridRefreshCurrentCellBehavior.RefreshRow;
            this.gridFiles.ResizeRowsBehavior = Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.None;
            this.gridFiles.RowCount = 0;
            this.gridFiles.RowHeightEntries.AddRange(new Syncfusion.Windows.Forms.Grid.GridRowHeight[] {
            new Syncfusion.Windows.Forms.Grid.GridRowHeight(0, 21)});
            this.gridFiles.SerializeCellsBehavior = Syncfusion.Windows.Forms.Grid.GridSerializeCellsBehavior.SerializeAsRangeStylesIntoCode;
            this.gridFiles.SmartSizeBox = false;
            this.gridFiles.CurrentCellMoving += new Syncfusion.Windows.Forms.Grid.GridCurrentCellMovingEventHandler(this.gridFiles_CurrentCellMoving);
            this.gridFiles.CellClick += new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(this.gridFiles_CellClick);
            // 
            // m_DeleteDocument
            // 
            resources.ApplyResources(this.m_DeleteDocument, "m_DeleteDocument");
            this.m_DeleteDocument.Name = "m_DeleteDocument";
            this.m_DeleteDocument.UseVisualStyleBackColor = true;
            this.m_DeleteDocument.Click += new System.EventHandler(this.m_DeleteDocument_Click);
            // 
            // m_ShowDocument
            // 
            resources.ApplyResources(this.m_ShowDocument, "m_ShowDocument");
            this.m_ShowDocument.Name = "m_ShowDocument";
            this.m_ShowDocument.UseVisualStyleBackColor = true;
            this.m_ShowDocument.Click += new System.EventHandler(this.m_ShowDocument_Click);
            // 
            // ShiftRound
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_ShowDocument);
            this.Controls.Add(this.m_DeleteDocument);
            this.Controls.Add(this.m_GroupFiles);
            this.Controls.Add(this.m_CommentLabel);
            this.Controls.Add(this.m_GridControl);
            this.Controls.Add(this.m_DeleteRoundButton);
            this.Controls.Add(this.m_CommentTextbox);
            this.Name = "ShiftRound";
            this.Load += new System.EventHandler(this.ShiftRound_Load);
            this.SizeChanged += new System.EventHandler(this.ShiftRound_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.m_GridControl)).EndInit();
            this.m_GroupFiles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridFiles)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Moving to a different file row drops the pending type so it does not carry over to
        /// another entry. The handler then records the row that ReadValueOfGridFiles fills with
        /// pending values.
        /// </summary>
        private void gridFiles_CurrentCellMoving(object sender, Syncfusion.Windows.Forms.Grid.GridCurrentCellMovingEventArgs e)
        {
            if (m_CurrentRow != e.RowIndex)
            {
                m_type = "";
                m_TypeIndex = -1;
            }
            m_CurrentRow = e.RowIndex;
        }
    }
}
