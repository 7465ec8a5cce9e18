using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using PriveLiaClassLibrary.Controls;
using structure;
using Syncfusion.Windows.Forms.Grid;

namespace PriveLiaClassLibrary.RockSupport
{
    public delegate void TabControlIndexChangedDelegate(object sender, TabControlIndexChangedEventArgs args);

    public delegate bool CanCloseRockSupportFormDelegate(RockSupportForm sender);

    /// <summary>
    /// The rock support dialog: one tab for each kind of rock support (named by its controller),
    /// the active kind's entries in a grid that reads and writes them through their data source
    /// (a row past the last adds an entry), the chainage order and the place the dialog was
    /// opened for. OK validates (Validating) and closes to be saved; closing otherwise asks the
    /// controller (CanCloseDelegate), which may ask to save (DoSave).
    /// </summary>
    public class RockSupportForm : Form
    {
        public event TabControlIndexChangedDelegate TabControlIndexChanged;

        public event EventHandler<ChainageOrderChangedEventArgs> ChainageOrderChanged;

        private readonly TabControl m_Tabs;
        private readonly GridControl m_Grid;
        private readonly CheckBox m_chkAscending;
        private readonly Label m_lblPlace;
        private readonly Button m_btnOK;
        private GridDataSource m_ActiveGridDataSource;
        private double m_StartChainage;
        private double m_EndChainage;
        private int m_LeftSectorBoundary;
        private int m_RightSectorBoundary;
        private double m_DrillHoleDepth;
        private bool m_DrillingDirection;
        private bool m_IsReadOnly;

        public RockSupportForm()
        {
            SuspendLayout();
            m_Tabs = new TabControl { Location = new Point(12, 12), Size = new Size(760, 24) };
            m_Tabs.SelectedIndexChanged += (sender, e) => RaiseTabControlIndexChanged();
            m_Grid = new GridControl { Location = new Point(12, 40), Size = new Size(760, 420), NumberedRowHeaders = true };
            m_Grid.QueryRowCount += (sender, e) => { e.Count = m_ActiveGridDataSource == null ? 0 : m_ActiveGridDataSource.RowCount + (m_IsReadOnly ? 0 : 1); e.Handled = true; };
            m_Grid.QueryColCount += (sender, e) => { e.Count = m_ActiveGridDataSource == null ? 0 : m_ActiveGridDataSource.ColumnCount; e.Handled = true; };
            m_Grid.QueryCellInfo += (sender, e) =>
            {
                if (m_ActiveGridDataSource == null)
                    return;
                m_ActiveGridDataSource.QueryStyleAtLocation(m_Grid, e.Style, e.RowIndex, e.ColIndex);
                e.Handled = true;
            };
            m_Grid.SaveCellInfo += (sender, e) =>
            {
                if (m_ActiveGridDataSource == null || m_IsReadOnly)
                    return;
                m_ActiveGridDataSource.SaveStyleAtLocation(m_Grid, e.Style, e.RowIndex, e.ColIndex);
                e.Handled = true;
            };
            m_chkAscending = new CheckBox { Text = "Ascending chainage order", Location = new Point(12, 470), AutoSize = true, Checked = true };
            m_chkAscending.CheckedChanged += (sender, e) =>
            {
                if (ChainageOrderChanged != null)
                    ChainageOrderChanged(this, new ChainageOrderChangedEventArgs(m_chkAscending.Checked));
            };
            m_lblPlace = new Label { Location = new Point(12, 496), Size = new Size(580, 20) };
            m_btnOK = new Button { Text = "OK", Location = new Point(616, 492) };
            m_btnOK.Click += (sender, e) => CloseToSave();
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(697, 492), DialogResult = DialogResult.Cancel };
            ClientSize = new Size(784, 527);
            Controls.AddRange(new Control[] { m_Tabs, m_Grid, m_chkAscending, m_lblPlace, m_btnOK, btnCancel });
            CancelButton = btnCancel;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ResumeLayout(false);
        }

        public RockSupportFormController rockSupportFormController { get; set; }

        public bool IsAutoCad { get; set; }

        public Structure temp_Structure { get; set; }

        public TunnelCrossSection TunnelCrossSection { get; set; }

        public CanCloseRockSupportFormDelegate CanCloseDelegate { get; set; }

        /// <summary>
        /// Set by the controller when the entries are to be saved as the dialog closes.
        /// </summary>
        public bool DoSave { get; set; }

        /// <summary>
        /// Entries can only be looked at: no row to add, nothing written, no OK.
        /// </summary>
        public bool IsReadOnly
        {
            get { return m_IsReadOnly; }
            set
            {
                m_IsReadOnly = value;
                m_btnOK.Enabled = !value;
                RefreshGrid();
            }
        }

        /// <summary>
        /// The tab shown (the kind of rock support the dialog was opened on).
        /// </summary>
        public new int TabIndex
        {
            get { return m_Tabs.SelectedIndex; }
            set
            {
                if (value >= 0 && value < m_Tabs.TabPages.Count)
                    m_Tabs.SelectedIndex = value;
            }
        }

        public double StartChainage
        {
            get { return m_StartChainage; }
            set { m_StartChainage = value; ShowPlace(); }
        }

        public double EndChainage
        {
            get { return m_EndChainage; }
            set { m_EndChainage = value; ShowPlace(); }
        }

        public int LeftSectorBoundary
        {
            get { return m_LeftSectorBoundary; }
            set { m_LeftSectorBoundary = value; ShowPlace(); }
        }

        public int RightSectorBoundary
        {
            get { return m_RightSectorBoundary; }
            set { m_RightSectorBoundary = value; ShowPlace(); }
        }

        public double DrillHoleDepth
        {
            get { return m_DrillHoleDepth; }
            set { m_DrillHoleDepth = value; ShowPlace(); }
        }

        public bool DrillingDirection
        {
            get { return m_DrillingDirection; }
            set { m_DrillingDirection = value; ShowPlace(); }
        }

        public bool AscendingChainageOrder
        {
            get { return m_chkAscending.Checked; }
        }

        /// <summary>
        /// The data source of the tab shown, whose entries the grid shows.
        /// </summary>
        public GridDataSource ActiveGridDataSource
        {
            get { return m_ActiveGridDataSource; }
            set
            {
                m_ActiveGridDataSource = value;
                RefreshGrid();
            }
        }

        public GridControl GridControl
        {
            get { return m_Grid; }
        }

        /// <summary>
        /// The tab's title; tabs are added up to the index.
        /// </summary>
        public void SetTabPageTitle(int index, string text)
        {
            while (m_Tabs.TabPages.Count <= index)
                m_Tabs.TabPages.Add(new TabPage());
            m_Tabs.TabPages[index].Text = text;
            if (m_ActiveGridDataSource == null && m_Tabs.TabPages.Count == 1)
                RaiseTabControlIndexChanged();
        }

        public void RefreshGrid()
        {
            m_Grid.Refresh();
        }

        public void RefreshRow(int row)
        {
            m_Grid.RefreshRange(GridRangeInfo.Row(row));
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            RaiseTabControlIndexChanged();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.Cancel || DialogResult == DialogResult.OK)
                return;
            DoSave = false;
            if (CanCloseDelegate != null && !CanCloseDelegate(this))
            {
                e.Cancel = true;
                return;
            }
            if (!DoSave)
                return;
            if (Validated())
                DialogResult = DialogResult.OK;
            else
                e.Cancel = true;
        }

        private void CloseToSave()
        {
            m_Grid.EndEdit();
            if (!Validated())
                return;
            DoSave = true;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Whether the entries pass the checks of those listening to Validating.
        /// </summary>
        private bool Validated()
        {
            CancelEventArgs args = new CancelEventArgs();
            OnValidating(args);
            return !args.Cancel;
        }

        private void RaiseTabControlIndexChanged()
        {
            if (TabControlIndexChanged != null)
                TabControlIndexChanged(this, new TabControlIndexChangedEventArgs(m_ActiveGridDataSource, m_Tabs.SelectedIndex));
        }

        private void ShowPlace()
        {
            m_lblPlace.Text = string.Format(CultureInfo.CurrentCulture, "Chainage {0:0.000} - {1:0.000}, sectors {2} - {3}, drill hole depth {4:0.00} ({5})",
                m_StartChainage, m_EndChainage, m_LeftSectorBoundary, m_RightSectorBoundary, m_DrillHoleDepth, m_DrillingDirection ? "drilled forward" : "drilled backward");
        }
    }
}
