// Stands in for DevExpress: a backstage page of recent items: a title, the main panel of items on the left and the content
// of the clicked tab item (or the default content) on the right.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraBars.Ribbon
{
    public class RecentItemControl : Control
    {
        private readonly Label m_title = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 50 };
        private readonly SplitContainer m_split = new SplitContainer { Dock = DockStyle.Fill };
        private RecentStackPanel m_mainPanel;
        private RecentStackPanel m_defaultContentPanel;
        private RecentStackPanel m_shownContent;
        private string m_titleText;
        private int m_splitterPosition = -1;

        public RecentItemControl()
        {
            Controls.Add(m_split);
            Controls.Add(m_title);
            m_split.SizeChanged += (s, e) => PlaceSplitter();
        }

        public string Title
        {
            get { return m_titleText; }
            set { m_titleText = value; m_title.Text = value; }
        }

        public bool ShowTitle
        {
            get { return m_title.Visible; }
            set { m_title.Visible = value; }
        }

        public bool ShowSplitter { get; set; } = true;

        /// <summary>The width of the main panel (0: none shown; unset: the split's own); kept as the control is laid out.</summary>
        public int SplitterPosition
        {
            get { return m_splitterPosition; }
            set { m_splitterPosition = value; PlaceSplitter(); }
        }

        private void PlaceSplitter()
        {
            m_split.Panel1Collapsed = m_splitterPosition == 0;
            if (m_splitterPosition > 0 && m_split.Width > m_splitterPosition + m_split.SplitterWidth)
                m_split.SplitterDistance = m_splitterPosition;
        }

        public BorderStyles BorderStyle { get; set; }

        public RecentAppearances Appearances { get; } = new RecentAppearances();

        public RecentStackPanel MainPanel
        {
            get { return m_mainPanel; }
            set { Watch(ref m_mainPanel, value); }
        }

        public RecentStackPanel DefaultContentPanel
        {
            get { return m_defaultContentPanel; }
            set { Watch(ref m_defaultContentPanel, value); }
        }

        /// <summary>The tab item whose panel is shown, if any.</summary>
        public RecentTabItem SelectedTab { get; private set; }

        private void Watch(ref RecentStackPanel field, RecentStackPanel value)
        {
            if (field != null) field.ItemsChanged -= OnItemsChanged;
            field = value;
            if (field != null) field.ItemsChanged += OnItemsChanged;
            ShowPanels();
        }

        private void OnItemsChanged(object sender, EventArgs e)
        {
            ShowPanels();
        }

        /// <summary>Shows the tab item's panel on the right.</summary>
        public void SelectTab(RecentTabItem tab)
        {
            if (SelectedTab != null) SelectedTab.Selected = false;
            SelectedTab = tab;
            if (tab != null) tab.Selected = true;
            ShowPanels();
        }

        private void ShowPanels()
        {
            // Only the Title and RecentItemControl appearances are applied, and only when the
            // panels are rebuilt; the item appearances, BorderStyle and ShowSplitter are stored
            // but unused here, though DevExpress acts on them.
            m_title.Font = Appearances.Title.Font;
            if (!Appearances.Title.ForeColor.IsEmpty) m_title.ForeColor = Appearances.Title.ForeColor;
            if (!Appearances.RecentItemControl.BackColor.IsEmpty) BackColor = Appearances.RecentItemControl.BackColor;
            m_split.Panel1.Controls.Clear();
            m_split.Panel2.Controls.Clear();
            if (m_mainPanel != null)
            {
                var main = m_mainPanel.CreatePanel();
                foreach (var tab in m_mainPanel.Items.OfType<RecentTabItem>())
                {
                    if (tab.ItemClickHooked) continue;
                    tab.ItemClickHooked = true;
                    tab.ItemClick += (s, e) => SelectTab((RecentTabItem)s);
                }
                m_split.Panel1.Controls.Add(main);
            }
            m_shownContent = SelectedTab?.TabPanel ?? m_defaultContentPanel;
            if (m_shownContent != null) m_split.Panel2.Controls.Add(m_shownContent.CreatePanel());
            m_split.Panel2Collapsed = m_shownContent == null;
        }
    }
}
