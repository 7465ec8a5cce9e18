/*
 * Hosts a date field and a tab control that holds one ShiftComment page per shift of the selected
 * diary item. In geologic registration mode it adds a final page for a ShiftRound control.
 * SetSelected and FillTabPanel rebuild the tabs. ShiftComment instances are cached by position and
 * reused across rebuilds, while the TabPage objects are recreated each time. Clear and
 * ClearSelection hide the whole display when no diary item is selected. Most other public members
 * pass straight through to the ShiftRound instance created in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using structure;
using PriveLiaClassLibrary.Source;
using PriveLiaClassLibrary.Controls;
using PriveLia.RockSupport.Properties;

namespace PriveLia.RockSupport
{
    public class ShiftLogControl : UserControl
    {
        ShiftRound m_ShiftRound;
        private DiaryItem m_DiaryItem;
        private System.ComponentModel.IContainer components;
        private TextBox m_DateTextBox;
        private Label m_DateLabel;
        private Label m_ShiftLabel;
        private GroupBox groupBox1;
        private Timer m_ScrollbarHackTimer;
        private TabControl m_ShiftTabControl;
        /// <summary>
        /// Indexed by the shift's position in the diary item; entry i is reused for shift i on
        /// every rebuild.
        /// </summary>
        List<ShiftComment> m_CashedShiftComments = new List<ShiftComment>();

        public ShiftLogControl()
        {
            InitializeComponent();

            // m_ShiftRound must exist before Clear, ClearSelection or the Load handler run, since
            // each of them uses it.
            ReadOnly = false;
            m_ShiftRound = new ShiftRound();
        }

        public void SetBlastItory(String MyBlastItory)
        {
            m_ShiftRound.MyBlastItory = MyBlastItory;
        }

        public void SetRoundAsActiveTab()
        {
            // The ShiftRound page, when present, is always added last, so this selects it.
            m_ShiftTabControl.SelectTab(m_ShiftTabControl.TabPages.Count - 1);
        }

        public ShiftRound ShiftRoundControl
        {
            get { return m_ShiftRound; }
        }


        public bool ReadOnly { get; set; }

        public void InitFaces(ArrayList faces)
        {
            if(m_ShiftRound != null)
            {
                m_ShiftRound.InitFaces(faces);
            }
        }

        /// <summary>
        /// This is a hack caused by Syncfusions DataGridView. We know we're finished when it calls QueryRowCount.
        /// </summary>
        internal void ResetScrollbar()
        {
            m_ScrollbarHackTimer.Start();
        }


        /// <summary>
        /// When the controls are filled with a new datacomponent, we need to update
        /// our gui to reflect that change.
        /// </summary>
        /// <param name="args">DiaryItem to display.</param>
        internal void SetSelected(ShiftLogEventArgs args, bool bMultiLog)
        {
            // Null arguments clear and hide the display; arguments with a null DiaryItem leave the
            // current display unchanged.
            if (args == null)
            {
                Clear();
                return;
            }
            if (args.DiaryItem != null)
            {
                m_DiaryItem = args.DiaryItem;

                m_DateLabel.Enabled = !ReadOnly;
                m_DateTextBox.Enabled = !ReadOnly;

                m_DateTextBox.Text = args.DiaryItem.GetDateTime().ToShortDateString();

                FillTabPanel(args.DiaryItem, bMultiLog);

                // The round control is only enabled and pointed at the selection in geologic
                // registration mode, matching FillTabPanel, which only adds its page in that mode.
                if (GlobalData.GetSingleton().ApplicationMode == (int)structure.Structure.ApplicationModes.GEOLOGIC_REGISTRATION)
                {
                    m_ShiftRound.Enabled = true;
                    m_ShiftRound.ReadOnly = ReadOnly;
                    m_ShiftRound.SetCurrentSelected(args);
                }
            }
        }

        /// <summary>
        /// Reloads what is currently being displayed.
        /// </summary>
        internal void UpdateGrid()
        {
            // With nothing selected, the display is cleared rather than refreshed.
            if (m_DiaryItem == null)
            {
                Clear();
                return;
            }

            m_ShiftRound.RefreshGrid();
        }

        public void ConsolidateGrids()
        {
            m_ShiftRound.ConsolidateGrids();
        }

        /// <summary>
        /// Clear the controls on the dialog.
        /// </summary>
        void Clear()
        {
            m_DateTextBox.Text = string.Empty;

            m_DateLabel.Enabled = false;
            m_DateTextBox.Enabled = false;

            m_ShiftRound.Enabled = false;

            ClearSelection();
        }

        /// <summary>
        /// Fills the tab control with the shiftcomment objects.
        /// </summary>
        /// <param name="di"></param>
        void FillTabPanel(DiaryItem di, bool bMultiLog)
        {
            // Rebuilds every tab from the item's shifts and then restores the previously selected
            // tab as closely as possible.
            if (di == null)
                return;

            ArrayList shifts = new ArrayList();
            di.GetShifts(shifts);

            int selected, count;
            // The tab control stays hidden and its layout suspended while pages are removed and
            // re-added, and is shown again at the end.
            m_ShiftTabControl.Visible = false;
            m_ShiftTabControl.SuspendLayout();

            // Index and count are captured before clearing, because the selection rule at the end
            // compares them.
            selected = m_ShiftTabControl.SelectedIndex;
            count = m_ShiftTabControl.TabCount;

            m_ShiftTabControl.TabPages.Clear();

            m_ShiftLabel.Visible = true;
            m_DateLabel.Visible = true;
            m_DateTextBox.Visible = true;
            m_ShiftTabControl.Visible = true;
            groupBox1.Visible = true;

            GeologyEditingForm theForm = this.ParentForm as GeologyEditingForm;
            // Task-based tab titles are used only when the parent form is a GeologyEditingForm
            // listing more than one shift log file.
            Boolean noDuplicate = 
                theForm != null && 
                theForm.ShiftLogFileNames != null && 
                theForm.ShiftLogFileNames.Count > 1;
            int iShift = 0;
            int RoundOfTask = 0;
            string parent = "";
            string parnetPre = "";
            string prefix = "";

            foreach (Shift shft in shifts)
            {
                parent = shft.GetParentTaskName();
                // RoundOfTask counts consecutive shifts with the same parent task name and
                // restarts at 0 when the name changes, e.g. tasks A, A, B give 0, 1, 0.
                if (parnetPre != parent)
                    RoundOfTask = 0;
                ShiftComment sc = null;
                // A new ShiftComment takes RoundOfTask and the parent name as its number and
                // prefix; a reused one keeps its original prefix, but both get ShiftNumber and
                // Shift reassigned below.
                if (m_CashedShiftComments.Count > iShift)
                {
                    sc = m_CashedShiftComments[iShift];
                }
                else
                {
                    sc = new ShiftComment(RoundOfTask, parent, shft);
                    m_CashedShiftComments.Add(sc);
                }
                sc.ShiftNumber = iShift + 1;
                sc.Shift = shft;
                // A comment is editable only when the control is not ReadOnly and the view is not
                // a merged multi-log.
                sc.Enabled = !ReadOnly;
               
                if (sc.Enabled)
                    sc.Enabled = !(bMultiLog);
                sc.MultiLog = bMultiLog;

                // Example with tasks A, A, B: task titles read "A - Shift 1", "A - Shift 2", "B -
                // Shift 1" (with the resource text in place of "Shift"), while plain titles read
                // "Shift 1", "Shift 2", "Shift 3". Task names are cut to five characters.
                if (!noDuplicate || String.IsNullOrWhiteSpace( parent))
                {
                    prefix  = string.Format("{0} {1}",
                        Resource.strShiftLogCommentShiftText, iShift + 1);
                }
                else
                {
                    prefix = string.Format("{0} - {1} {2}",
                        (parent.Length > 5) ? parent.Substring(0, 5) : parent,
                        Resource.strShiftLogCommentShiftText, RoundOfTask + 1);
                }
                
                // The full parent task name becomes the page tooltip, which shows because
                // ShowToolTips is set in the designer code.
                AddAsPage(sc, prefix, shft.GetParentTaskName());
                ++iShift;
                ++RoundOfTask;
                parnetPre = parent;
            }

            if (GlobalData.GetSingleton().ApplicationMode == (int)structure.Structure.ApplicationModes.GEOLOGIC_REGISTRATION)
            {
                m_ShiftRound.Enabled = true;
                m_ShiftRound.ReadOnly = ReadOnly;
                AddAsPage(m_ShiftRound, m_ShiftRound.RoundText);
            }

            // If the last tab was selected before, the last tab stays selected. Otherwise the old
            // index is kept but capped at the second-to-last tab, e.g. old index 3 with 3 new tabs
            // gives 1.
            if (selected == count - 1)
                m_ShiftTabControl.SelectedIndex = m_ShiftTabControl.TabCount - 1;
            else
                m_ShiftTabControl.SelectedIndex = Math.Min(selected, m_ShiftTabControl.TabCount - 2);
            m_ShiftTabControl.Visible = true;
            m_ShiftTabControl.ResumeLayout(true);
        }

        void AddAsPage(Control ctrl, string text)
        {
            if (ctrl == null)
                return;

            // Tag keeps a reference to the hosted control, and Fill docking makes it take the
            // whole page.
            TabPage page = new TabPage();
            page.Controls.Add(ctrl);
            page.Text = text;
            page.Tag = ctrl;
            ctrl.Dock = DockStyle.Fill;

            m_ShiftTabControl.TabPages.Add(page);
        }

        void AddAsPage(Control ctrl, string text, string tooltip)
        {
            if (ctrl == null)
                return;

            TabPage page = new TabPage();
            page.Controls.Add(ctrl);
            page.Text = text;
            page.Tag = ctrl;
            ctrl.Dock = DockStyle.Fill;
            // Empty or null tooltips are skipped, leaving the page without a tooltip.
            if (!string.IsNullOrEmpty(tooltip))
                page.ToolTipText = tooltip;

            m_ShiftTabControl.TabPages.Add(page);
        }

        /// <summary>
        /// Catches our load event.
        /// </summary>
        void ShiftLog_Load(object sender, EventArgs e)
        {
            m_DateLabel.Text = Resource.strShiftLogDateLabelText;
            // In read-only mode the header label turns red and shows the read-only text resource.
            if (ReadOnly)
            {
                m_ShiftLabel.ForeColor = System.Drawing.Color.Red;
                m_ShiftLabel.Text = Resource.strShiftLogHeaderLabelTextReadOnly;
            }
            else
            {
                m_ShiftLabel.Text = Resource.strShiftLogHeaderLabelText;
            }

            // Before any diary item has been selected, the whole display starts hidden.
            if (m_DiaryItem == null)
            {
                ClearSelection();
            }
        }

        /// <summary>
        /// Use this to clear all parts of the gui.
        /// </summary>
        void ClearSelection()
        {
            m_ShiftRound.Clear();

            m_ShiftTabControl.TabPages.Clear();

            ShiftComment sc = null;
            // Keeps at least one cached ShiftComment. When none exists, one is created with number
            // -1 and no shift, the state UpdateControlValues treats as invalid and disables.
            if (m_CashedShiftComments.Count > 0)
            {
                sc = m_CashedShiftComments[0];
            }
            else
            {
                sc = new ShiftComment(-1,null);
                m_CashedShiftComments.Add(sc);
            }

            m_ShiftLabel.Visible = false;
            m_DateLabel.Visible = false;
            m_DateTextBox.Visible = false;
            m_ShiftTabControl.Visible = false;
            groupBox1.Visible = false;
        }

        public bool Validate()
        {
            return ShiftRoundControl.Validate();
        }

        public void RefreshShiftRoundGrid()
        {
            m_ShiftRound.RefreshVirtualData();
        }

        #region Component Designer generated code
       /// <summary>
       /// Clean up any resources being used.
       /// </summary>
       protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShiftLogControl));
            this.m_DateTextBox = new System.Windows.Forms.TextBox();
            this.m_DateLabel = new System.Windows.Forms.Label();
            this.m_ShiftLabel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_ScrollbarHackTimer = new System.Windows.Forms.Timer(this.components);
            this.m_ShiftTabControl = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // m_DateTextBox
            // 
            resources.ApplyResources(this.m_DateTextBox, "m_DateTextBox");
            this.m_DateTextBox.Name = "m_DateTextBox";
            this.m_DateTextBox.ReadOnly = true;
            // 
            // m_DateLabel
            // 
            resources.ApplyResources(this.m_DateLabel, "m_DateLabel");
            this.m_DateLabel.Name = "m_DateLabel";
            // 
            // m_ShiftLabel
            // 
            resources.ApplyResources(this.m_ShiftLabel, "m_ShiftLabel");
            this.m_ShiftLabel.Name = "m_ShiftLabel";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // m_ShiftTabControl
            // 
            resources.ApplyResources(this.m_ShiftTabControl, "m_ShiftTabControl");
            this.m_ShiftTabControl.Name = "m_ShiftTabControl";
            this.m_ShiftTabControl.SelectedIndex = 0;
            this.m_ShiftTabControl.ShowToolTips = true;
            // 
            // ShiftLogControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_ShiftTabControl);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_ShiftLabel);
            this.Controls.Add(this.m_DateLabel);
            this.Controls.Add(this.m_DateTextBox);
            this.Name = "ShiftLogControl";
            this.Load += new System.EventHandler(this.ShiftLog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
