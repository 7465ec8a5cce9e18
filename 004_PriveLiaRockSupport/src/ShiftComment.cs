/*
 * Shows and edits one shift of a diary item: its from and to times, its name and a rich-text
 * comment, all written straight back into the shift object as the user edits. The two time pickers
 * use a blank custom format with the OLE automation zero date (30 December 1899, midnight) as the
 * value meaning "no time set". The Load handler configures the comment editor, then fills the
 * controls through UpdateControlValues. That same method runs again whenever ShiftNumber or Shift
 * changes. Setting MultiLog makes the Paint handler draw a notice beside the name box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PriveLiaClassLibrary.Controls;
using PriveLia.RockSupport.Properties;

namespace PriveLia.RockSupport
{
    public class ShiftComment : System.Windows.Forms.UserControl
    {
        int m_ShiftNumber;
        structure.Shift m_Shift;
        /// <summary>
        /// Plain text of the comment editor as of the last change event; the change handler
        /// compares against it to find which character was typed.
        /// </summary>
        string text = "";
        TextEditor m_CommentTextTempEditor;
        bool m_MultiLog = false;
        string m_prefix = "";
        /// <summary>
        /// Set by the picker's TextChanged event and never cleared here, so after any edit the
        /// Leave handler stores the time even when it equals the empty sentinel.
        /// </summary>
        bool m_FromTimeHasChanged = false;
        bool m_ToTimeHasChanged = false;
        private bool m_FirstTimeStartUp = true;

        /// <summary>
        /// Refreshes the controls only when the number actually differs, so assigning the same
        /// value again costs nothing.
        /// </summary>
        internal int ShiftNumber
        {
            get { return m_ShiftNumber; }
            set
            {
                if (value != m_ShiftNumber)
                {
                    m_ShiftNumber = value;
                    UpdateControlValues();
                }
            }
        }

        /// <summary>
        /// Refreshes only when the new value differs from the current one under the != operator.
        /// </summary>
        internal structure.Shift Shift
        {
            get { return m_Shift; }
            set
            {
                if (value != m_Shift)
                {
                    m_Shift = value;
                    UpdateControlValues();
                }
            }
        }

        /// <summary>
        /// Builds a tab-style title from the shift number, with the prefix added in front when it
        /// is not blank.
        /// </summary>
        internal string ShiftText
        {
            get
            {
                if (String.IsNullOrWhiteSpace(m_prefix))
                {
                    return Resource.strShiftLogCommentShiftText + " " + m_ShiftNumber.ToString();
                }
                else
                {
                    // The prefix is cut to at most five characters, e.g. prefix "Abcdefgh" with
                    // number 3 gives "Abcde - " followed by the shift text resource, a space and
                    // "3".
                    return ((m_prefix.Length > 5) ? m_prefix.Substring(0, 5) : m_prefix) + " - " + 
                        Resource.strShiftLogCommentShiftText + " " +
                        m_ShiftNumber.ToString();
                }
            }
        }

        public bool MultiLog
        {
            get { return m_MultiLog; }
            set { m_MultiLog = value; }
        }
        
        /// <summary>
        /// Neither constructor fills the controls; that first happens in the Load handler, after
        /// the editor has been configured.
        /// </summary>
        public ShiftComment(int num, structure.Shift shift)
        {
            m_FirstTimeStartUp = true;
            InitializeComponent();
            m_ShiftNumber = num;
            m_Shift = shift;
            m_MultiLog = false;
        }

        public ShiftComment(int num, string prefix, structure.Shift shift)
        {
            m_FirstTimeStartUp = true;
            InitializeComponent();
            m_ShiftNumber = num;
            m_prefix = prefix;
            m_Shift = shift;
            m_MultiLog = false;
        }

        /// <summary>
        /// Editor styles must be set up before UpdateControlValues assigns the comment Content.
        /// </summary>
        private void ShiftComment_Load(object sender, EventArgs e)
        {
            this.SuspendLayout();
            InitGridStyles();
            m_FromTimeLabel.Text = Resource.strShiftCommentFromTimeLabelText;
            m_ToTimeLabel.Text = Resource.strShiftCommentToTimeLabelText;
            m_NameLabel.Text = Resource.strShiftCommentNameLabelText;

            // Anchors the MultiLog notice 5 pixels to the right of the name box, level with the
            // name label; until Load runs it is (0,0).
            m_ReadOnlyTextPos = new Point(m_NameTextBox.Right + 5, m_NameLabel.Top);

            UpdateControlValues();
            this.ResumeLayout(true);
        }

        /// <summary>
        /// Initalize our grid styles.
        /// </summary>
        bool m_Initalize = true;
        /// <summary>
        /// The style names and fonts are appended to whatever lists the designer resources already
        /// supplied.
        /// </summary>
        void InitGridStyles()
        {
            // add font selections
            m_CommentTextEditor.AllowImageButton = false;
            m_CommentTextEditor.AllowOpen = false;
            m_CommentTextEditor.AllowSave = false;
            m_CommentTextEditor.AllowTextStyleSelection = true;

            // These names and the three fonts below are added in matching order: Normal with Arial
            // 10, H1 with Arial 14 bold, H2 with Arial 12 bold.
            m_CommentTextEditor.FontStyleNames.Add("Normal");
            m_CommentTextEditor.FontStyleNames.Add("H1");
            m_CommentTextEditor.FontStyleNames.Add("H2");

            m_CommentTextEditor.AvailableStyles.Add(new Font("Arial", 10.0F));
            m_CommentTextEditor.AvailableStyles.Add(new Font("Arial", 14.0F, FontStyle.Bold));
            m_CommentTextEditor.AvailableStyles.Add(new Font("Arial", 12.0F,FontStyle.Bold));

            m_CommentTextEditor.BoldCharacter = Resource.strBoldCharacter;
            m_CommentTextEditor.ItalicCharacter = Resource.strItalicCharacter;
            m_CommentTextEditor.UnderlinedCharacter = Resource.strUnderlinedCharacter;
            m_CommentTextEditor.ColorCharacter = Resource.strColorCharacter;

            m_CommentTextEditor.ExpandButtonText = Resource.strExpandButtonText;
            m_CommentTextEditor.CollapseButtonText = Resource.strCollapseButtonText;

            m_CommentTextEditor.TipTextBoldButton = Resource.strTipTextBoldButton;
            m_CommentTextEditor.TipTextItalicButton = Resource.strTipTextItalicButton;
            m_CommentTextEditor.TipTextUnderlineButton = Resource.strTipTextUnderlineButton;
            m_CommentTextEditor.TipTextColorButton = Resource.strTipTextColorButton;
            m_CommentTextEditor.TipTextLeftAlignButton = Resource.strTipTextLeftAlignButton;
            m_CommentTextEditor.TipTextRightAlignButton = Resource.strTipTextRightAlignButton;
            m_CommentTextEditor.TipTextCenterAlignButton = Resource.strTipTextCenterAlignButton;
            m_CommentTextEditor.TipTextFontButton = Resource.strTipTextFontButton;
            m_CommentTextEditor.TipTextBulletButton = Resource.strTipTextBulletButton;
            m_CommentTextEditor.TipTextNumberedButton = Resource.strTipTextNumberedButton;
            m_CommentTextEditor.TipTextCutButton = Resource.strTipTextCutButton;
            m_CommentTextEditor.TipTextCopyButton = Resource.strTipTextCopyButton;
            m_CommentTextEditor.TipTextPasteButton = Resource.strTipTextPasteButton;
            m_CommentTextEditor.TipTextImageButton = Resource.strTipTextImageButton;
            m_CommentTextEditor.TipTextExpandButton = Resource.strTipTextExpandButton;
            m_CommentTextEditor.TipTextCollapsButton = Resource.strTipTextCollapsButton;
            
            // Called last, once every style, character and tooltip setting has been assigned.
            m_CommentTextEditor.LoadStyles();
        }

        /// <summary>
        /// Disables our control (Used when there is no shift on the diary item). Once we 
        /// recover a shift, call UpdateControlValues() to enable it again.
        /// </summary>
        void DisableControl()
        {
            m_FromTimeLabel.Enabled = false;
            m_ToTimeLabel.Enabled = false;
            m_FromTimePicker.Enabled = false;
            m_ToTimePicker.Enabled = false;

            m_NameLabel.Enabled = false;
            m_NameTextBox.Enabled = false;

            m_CommentTextEditor.Enabled = false;
        }

        /// <summary>
        /// Update all the controls based on our currently selected diary item.
        /// </summary>
        void UpdateControlValues()
        {
            // A shift number of -1 is how an empty placeholder control is created, so every input
            // is disabled and nothing is read from the shift.
            if (m_ShiftNumber == -1)
            {
                // thats a pretty good indiciation we're not valid. Disable everything.
                DisableControl();
                return;
            }

            // With no shift the controls keep their previous values.
            if (m_Shift != null)
            {
                // From Time
                if (m_Shift.GetFromDateTime() == DateTime.MinValue)
                {
                    // A single-space custom format makes the picker look empty; the sentinel value
                    // lets the Leave and GotFocus handlers recognise the unset state.
                    m_FromTimePicker.CustomFormat = " ";
                    m_FromTimePicker.Value = DateTime.FromOADate(0);
                }
                else
                {
                    m_FromTimePicker.CustomFormat = "HH:mm";
                    m_FromTimePicker.Value = m_Shift.GetFromDateTime();
                }

                // To Time
                if (m_Shift.GetToDateTime() == DateTime.MinValue)
                {
                    m_ToTimePicker.CustomFormat = " ";
                    m_ToTimePicker.Value = DateTime.FromOADate(0);
                }
                else
                {
                    m_ToTimePicker.CustomFormat = "HH:mm";
                    m_ToTimePicker.Value = m_Shift.GetToDateTime();
                }

                // Name                
                m_NameTextBox.Text = m_Shift.GetName();

                // Shift Comment
                m_CommentTextEditor.Content = m_Shift.GetComment();
                
            }
        }

        /// <summary>
        /// Catches the text_changed event and saves our data to our diary/shift
        /// if it's not the placeholder diaryitem/shift.
        /// </summary>
        private void m_NameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (m_Shift != null)
            {
                m_Shift.SetName(m_NameTextBox.Text);
            }
        }

        /// <summary>
        /// Works out which character the last edit introduced by comparing the editor's new plain
        /// text with the stored copy, then saves the rich-text Content into the shift.
        /// </summary>
        private void textEditor1_CurrentText_Changed()
        {
            if (m_Shift != null)
            {
                int del = 0;
                string delFrom = "";
                bool add = true;
                // Only the shared prefix length, the shorter of the two texts, is scanned; the
                // longer text is treated as the one that gained a character.
                if (m_CommentTextEditor.Text.Length > text.Length)
                {
                    del = text.Length;
                    delFrom = m_CommentTextEditor.Text;
                    add = true;
                }
                else
                {
                    del = m_CommentTextEditor.Text.Length;
                    delFrom = text;
                    add = false;
                }
                
                bool Equal = true;
                char diff = '\0';
                // Example: old "ab", new "a\nb": del is 2, and at i=1 '\n' differs from 'b', so
                // diff becomes '\n'. Deletions and equal-length edits always give '@'.
                for (int i = 0; i < del; i++)
                {
                    if (m_CommentTextEditor.Text[i] != text[i])
                    {
                        if (add)
                            diff = m_CommentTextEditor.Text[i];
                        else
                            diff = '@';
                        Equal = false;
                        break;
                    }
                }
                // With no mismatch in the shared prefix, a longer text means the character was
                // appended, e.g. old "ab", new "abc" gives 'c'.
                if (Equal)
                    if (add)
                        diff = delFrom[delFrom.Length - 1];
                    else diff = '@';
                // A newline switches the text that follows back to the normal style, so a heading
                // style does not carry onto the next line.
                if (diff == '\n')
                {
                    m_CommentTextEditor.TheFollowingTextWillBeUsingNormalStyle();
                }
                
                m_Shift.SetComment(m_CommentTextEditor.Content);
                // Updated after saving so the next change is compared against this state.
                text = m_CommentTextEditor.Text;
            }
        }

        private void m_FromTimePicker_Leave(object sender, EventArgs e)
        {
            // Saves the time when it has been edited or differs from the empty sentinel; otherwise
            // the picker is blanked again after GotFocus showed the HH:mm format.
            if (m_FromTimeHasChanged || m_FromTimePicker.Value != DateTime.FromOADate(0))
            {
                if (m_Shift != null)
                {
                    // on the first load we need to drop out since we've not yet selected a diary.
                    DateTime d = DateTime.Now.Date;
                    d = d.AddHours(m_FromTimePicker.Value.Hour);
                    d = d.AddMinutes(m_FromTimePicker.Value.Minute);
                    m_Shift.SetFromDateTime(d);
                }
            }
            else
            {
                m_FromTimePicker.CustomFormat = " ";            
            }

            
        }

        private void m_FromTimePicker_GotFocus(object sender, EventArgs e)
        {
            // Shows the time format as soon as the user enters the picker, even if it was blank.
            m_FromTimePicker.CustomFormat = "HH:mm";
            
        }

        private void m_FromTimePicker_TextChanged(object sender, EventArgs e)
        {
            m_FromTimeHasChanged = true;
        }

        private void m_ToTimePicker_Leave(object sender, EventArgs e)
        {
            if (m_ToTimeHasChanged || m_ToTimePicker.Value != DateTime.FromOADate(0))
            {
                if (m_Shift != null)
                {
                    // on the first load we need to drop out since we've not yet selected a diary.
                    DateTime d = DateTime.Now.Date;
                    d = d.AddHours(m_ToTimePicker.Value.Hour);
                    d = d.AddMinutes(m_ToTimePicker.Value.Minute);
                    m_Shift.SetToDateTime(d);

                }
            }
            else
            {
                m_ToTimePicker.CustomFormat = " ";
            }

        }

        private void m_ToTimePicker_GotFocus(object sender, EventArgs e)
        {
            m_ToTimePicker.CustomFormat = "HH:mm";
            // An unset to-time starts from the from-time value, so the user edits from the shift
            // start rather than from midnight.
            if (m_ToTimePicker.Value == DateTime.FromOADate(0))
            {
                m_ToTimePicker.Value = m_FromTimePicker.Value;
            }
        }

        private void m_ToTimePicker_TextChanged(object sender, EventArgs e)
        {
            m_ToTimeHasChanged = true;
        }

        private ToolTip m_ToolTip = new ToolTip();

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label m_FromTimeLabel;
        private Label m_ToTimeLabel;
        private Label m_NameLabel;

        Point m_ReadOnlyTextPos;

        private TextBox m_NameTextBox;
        private TextEditor m_CommentTextEditor;
        private DateTimePicker m_FromTimePicker;
        private DateTimePicker m_ToTimePicker;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShiftComment));
            this.m_FromTimeLabel = new System.Windows.Forms.Label();
            this.m_ToTimeLabel = new System.Windows.Forms.Label();
            this.m_NameLabel = new System.Windows.Forms.Label();
            this.m_NameTextBox = new System.Windows.Forms.TextBox();
            this.m_FromTimePicker = new System.Windows.Forms.DateTimePicker();
            this.m_ToTimePicker = new System.Windows.Forms.DateTimePicker();
            this.m_CommentTextEditor = new PriveLiaClassLibrary.Controls.TextEditor();
            this.SuspendLayout();
            // 
            // m_FromTimeLabel
            // 
            resources.ApplyResources(this.m_FromTimeLabel, "m_FromTimeLabel");
            this.m_FromTimeLabel.Name = "m_FromTimeLabel";
            // 
            // m_ToTimeLabel
            // 
            resources.ApplyResources(this.m_ToTimeLabel, "m_ToTimeLabel");
            this.m_ToTimeLabel.Name = "m_ToTimeLabel";
            // 
            // m_NameLabel
            // 
            resources.ApplyResources(this.m_NameLabel, "m_NameLabel");
            this.m_NameLabel.Name = "m_NameLabel";
            // 
            // m_NameTextBox
            // 
            resources.ApplyResources(this.m_NameTextBox, "m_NameTextBox");
            this.m_NameTextBox.Name = "m_NameTextBox";
            this.m_NameTextBox.TextChanged += new System.EventHandler(this.m_NameTextBox_TextChanged);
            // 
            // m_FromTimePicker
            // 
            resources.ApplyResources(this.m_FromTimePicker, "m_FromTimePicker");
            this.m_FromTimePicker.CustomFormat = "HH:mm";
            this.m_FromTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.m_FromTimePicker.Name = "m_FromTimePicker";
            this.m_FromTimePicker.ShowUpDown = true;
            this.m_FromTimePicker.Leave += new System.EventHandler(this.m_FromTimePicker_Leave);
            this.m_FromTimePicker.GotFocus += new System.EventHandler(this.m_FromTimePicker_GotFocus);
            this.m_FromTimePicker.TextChanged += new System.EventHandler(this.m_FromTimePicker_TextChanged);
            // 
            // m_ToTimePicker
            // 
            resources.ApplyResources(this.m_ToTimePicker, "m_ToTimePicker");
            this.m_ToTimePicker.CustomFormat = "HH:mm";
            this.m_ToTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.m_ToTimePicker.Name = "m_ToTimePicker";
            this.m_ToTimePicker.ShowUpDown = true;
            this.m_ToTimePicker.Leave += new System.EventHandler(this.m_ToTimePicker_Leave);
            this.m_ToTimePicker.GotFocus += new System.EventHandler(this.m_ToTimePicker_GotFocus);
            this.m_ToTimePicker.TextChanged += new System.EventHandler(this.m_ToTimePicker_TextChanged);
            // 
            // m_CommentTextEditor
            // 
            resources.ApplyResources(this.m_CommentTextEditor, "m_CommentTextEditor");
            this.m_CommentTextEditor.Name = "m_CommentTextEditor";
            this.m_CommentTextEditor.AllowImageButton = true;
            this.m_CommentTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_CommentTextEditor.AvailableStyles = ((System.Collections.Generic.List<Font>)(resources.GetObject("m_CommentTextEditor.AvailableStyles")));
            this.m_CommentTextEditor.BoldCharacter = "F";
            this.m_CommentTextEditor.CollapseButtonText = null;
            this.m_CommentTextEditor.CollapsTipText = null;
            this.m_CommentTextEditor.Content = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Arial;}" +
    "}\r\n\\viewkind4\\uc1\\pard\\fs23\\par\r\n}\r\n";
            this.m_CommentTextEditor.FontStyleNames = ((System.Collections.Generic.List<string>)(resources.GetObject("m_CommentTextEditor.FontStyleNames")));
            this.m_CommentTextEditor.ItalicCharacter = "K";
            this.m_CommentTextEditor.Location = new System.Drawing.Point(4, 53);
            this.m_CommentTextEditor.Margin = new System.Windows.Forms.Padding(4);
            this.m_CommentTextEditor.Size = new System.Drawing.Size(599, 488);
            this.m_CommentTextEditor.TabIndex = 4;
            this.m_CommentTextEditor.TipTextBoldButton = "Bold";
            this.m_CommentTextEditor.TipTextBulletButton = "Bullet";
            this.m_CommentTextEditor.TipTextCenterAlignButton = "Align Center";
            this.m_CommentTextEditor.TipTextCollapsButton = null;
            this.m_CommentTextEditor.TipTextColorButton = "Colors";
            this.m_CommentTextEditor.TipTextCopyButton = "Copy";
            this.m_CommentTextEditor.TipTextCutButton = "Cut";
            this.m_CommentTextEditor.TipTextExpandButton = "Expand";
            this.m_CommentTextEditor.TipTextFontButton = "Font...";
            this.m_CommentTextEditor.TipTextImageButton = "Insert image";
            this.m_CommentTextEditor.TipTextItalicButton = "Italic";
            this.m_CommentTextEditor.TipTextLeftAlignButton = "Align Left";
            this.m_CommentTextEditor.TipTextNumberedButton = "Numbered";
            this.m_CommentTextEditor.TipTextPasteButton = "Paste";
            this.m_CommentTextEditor.TipTextRightAlignButton = "Align Right";
            this.m_CommentTextEditor.TipTextUnderlineButton = "Underline";
            this.m_CommentTextEditor.CurrentText_Changed += new PriveLiaClassLibrary.Controls.TextEditor.TextIsChanged(this.textEditor1_CurrentText_Changed);
            // 
            // ShiftComment
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_FromTimePicker);
            this.Controls.Add(this.m_ToTimePicker);
            this.Controls.Add(this.m_CommentTextEditor);
            this.Controls.Add(this.m_NameTextBox);
            this.Controls.Add(this.m_FromTimeLabel);
            this.Controls.Add(this.m_NameLabel);
            this.Controls.Add(this.m_ToTimeLabel);
            this.Name = "ShiftComment";
            this.Load += new System.EventHandler(this.ShiftComment_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ShiftComment_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// In a merged multi-log view, draws the resource notice in dark red at the position worked
        /// out in Load.
        /// </summary>
        private void ShiftComment_Paint(object sender, PaintEventArgs e)
        {
            if (MultiLog)
            {
                e.Graphics.DrawString(Resource.strLabelNoShiftEditOnMergedShiftLog, 
                    SystemFonts.DefaultFont, Brushes.DarkRed, m_ReadOnlyTextPos);
            }
        }

        #endregion
        #endregion
    }
}
