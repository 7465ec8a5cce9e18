using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

using structure;
using PriveLia.RockSupport.Properties;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// ShiftLogTabPage adds the ShiftLogDateSelector to the control.
    /// </summary>
    internal class ShiftLogTabPage : TabPage
    {
        #region Members
        ShiftLogDateSelector    m_DateSelector;
        private bool            m_ReadOnly;
        private List<DiaryItem> m_ObjectList;
        // The diary set before the date selector is built, handed to it when it is.
        private Diary           m_Diary;
        
        #endregion
        #region Properties
        /// <summary>
        /// Returns a reference to the date selector
        /// </summary>
        public ShiftLogDateSelector DateSelector { get { return m_DateSelector; } }
        public bool ReadOnly
        {
            get { return this.m_ReadOnly; }
            set 
            { 
                this.m_ReadOnly = value;
                // ReadOnly may be set before OnCreateControl has built the selector; the value is
                // then held in m_ReadOnly and applied when the selector is created.
                if (m_DateSelector != null)
                {
                    m_DateSelector.ReadOnly = m_ReadOnly;
                    this.m_DateSelector.LogPageButtonIsEnabled = !m_ReadOnly;
                }
                this.SetResources();
            }
        }
        #endregion
        #region Events
        public event EventHandler<ShiftLogEventArgs> PropertyChanged;
        public event EventHandler<ShiftLogEventArgs> SelectionChanged;
        #endregion 
        #region Constructors
        public ShiftLogTabPage()
        {
            this.InitializeComponent();
            this.m_ReadOnly = false;
            this.m_ObjectList = new List<DiaryItem>();
        }

        public void FormClosing()
        {
        }
        /// <summary>
        /// The selector shows it; a page not yet created (under Mono a page is created when first
        /// shown) keeps it for the selector it then builds.
        /// </summary>
        public Diary Diary
        {
            set
            {
                m_Diary = value;
                if (m_DateSelector != null)
                    m_DateSelector.Diary = value;
            }
        }
        public void ClearControls()
        {
            Controls.Clear();
        }
        private void OnPropertyChanged(ShiftLogEventArgs args)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, args);
            }
        }
        private void OnSelectionChanged(ShiftLogEventArgs args)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, args);
            }
        }
        /// <summary>
        /// This page belongs to no button group.
        /// </summary>
        public override string ButtonGroupName
        {
            get
            {
                return "None";
            }
        }
        public ShiftLogTabPage(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            this.InitializeComponent();
        }
        #endregion
        #region Methods
        /// <summary>
        /// The RefreshDateSelector method is called when the diary is published (saved) and the
        /// database ids are added to the date selectors
        /// </summary>
        public void RefreshDateSelector()
        {
            // A page never shown has no date selector yet: it fills its grid when it is built.
            if (m_DateSelector == null)
                return;
            // -1 stands for "no selection" when nothing was selected before the refresh.
            int row = -1;
            ShiftLogEventArgs currentArgs = this.m_DateSelector.GetSelectedArgs();
            if (currentArgs != null)
            {
                row = currentArgs.Row;
            }

            // Repopulating the grid loses the selection, so the row is captured beforehand and
            // restored afterwards. The row index is kept rather than the item, so the restored row
            // is the same position in the new list.
            this.m_DateSelector.PopulateTheGrid();

            //select the item that was originally last selected if one exists
            this.m_DateSelector.SelectRow(row, null);
            // The first SelectRow only re-selects by position. The arguments it produces are then
            // passed back so the stored image tags stay with the row.
            currentArgs = this.m_DateSelector.GetSelectedArgs();
            if (currentArgs != null)
            {
                //select the row and carry across the stored tags that tell which 
                //image to use in the grid
                this.m_DateSelector.SelectRow(currentArgs.Row, currentArgs);
            }
        }


        #region Component Designer generated code
        /// <summary> 
        /// Required designer method used by Visual Studio's Windows Forms Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            //
            // This form was created without the designer so there is no GUI code here
            //
        }
        #endregion
        #region Overrides
        /// <summary>
        /// The date selector is built here rather than in the constructor, so it exists only once
        /// the page's handle is created. Its read-only state and caption are copied from whatever
        /// ReadOnly was set to before that point, and it shows the diary set before it.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            SuspendLayout();

            m_DateSelector = new ShiftLogDateSelector();
            m_DateSelector.PropertyChanged += new EventHandler<ShiftLogEventArgs>(m_DateSelector_PropertyChanged);
            m_DateSelector.SelectionChanged += new EventHandler<ShiftLogEventArgs>(m_DateSelector_SelectionChanged);
            m_DateSelector.Dock = DockStyle.Fill;
            m_DateSelector.LogPageButtonIsEnabled = !this.ReadOnly;
            m_DateSelector.ReadOnly = this.ReadOnly;
            if (m_Diary != null)
                m_DateSelector.Diary = m_Diary;
            SetResources();
            Controls.Add(m_DateSelector);
            
            ResumeLayout(false);
        }
        /// <summary>
        /// The caption changes with the read-only state, so this runs from both the ReadOnly setter
        /// and OnCreateControl.
        /// </summary>
        private void SetResources()
        {
            this.Name = "ShiftLogTabPage1";
            if (m_ReadOnly)
            {
                 this.Text = Resource.strTabShiftLogReadOnly;
            }
            else
            {
                this.Text = Resource.strTabShiftLog;
            }
        }
        #endregion
        #region EventHandlers
        /// <summary>
        /// The selector's events are raised again with this page as the sender, so the editor only
        /// needs to subscribe to the tab page.
        /// </summary>
        void m_DateSelector_SelectionChanged(object sender, ShiftLogEventArgs e)
        {
            this.OnSelectionChanged(e);
        }
        void m_DateSelector_PropertyChanged(object sender, ShiftLogEventArgs e)
        {
            this.OnPropertyChanged(e);
        }
        #endregion
        #endregion
    }
}
