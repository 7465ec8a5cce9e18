// Stands in for DevExpress: the full-window view a ribbon's application button opens: a column of tabs and buttons on the
// left, the selected tab's content on the right.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class BackstageViewControl : Control, ISupportInitialize
    {
        private readonly FlowLayoutPanel m_itemsPane = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 200, FlowDirection = FlowDirection.TopDown, WrapContents = false };
        private readonly Panel m_contentPane = new Panel { Dock = DockStyle.Fill };
        private readonly Button m_backButton = new Button { Text = "\u2190", Width = 190, FlatStyle = FlatStyle.Flat };
        private BackstageViewTabItem m_selectedTab;
        private RibbonControl m_ownerControl;

        public BackstageViewControl()
        {
            Items = new BackstageViewItemCollection(this);
            Visible = false;
            Dock = DockStyle.Fill;
            m_backButton.Click += (s, e) => Close();
            m_itemsPane.Controls.Add(m_backButton);
            base.Controls.Add(m_contentPane);
            base.Controls.Add(m_itemsPane);
        }

        public BackstageViewItemCollection Items { get; private set; }

        /// <summary>Whether the button that closes the view may be used.</summary>
        public bool BackButtonEnabled
        {
            get { return m_backButton.Enabled; }
            set { m_backButton.Enabled = value; }
        }

        /// <summary>
        /// Stored only, as is Office2013StyleOptions: the view is laid out and painted the same
        /// whatever these hold, unlike DevExpress, which draws by them.
        /// </summary>
        public BackstageViewPaintStyle PaintStyle { get; set; }

        public BackstageViewOffice2013StyleOptions Office2013StyleOptions { get; } = new BackstageViewOffice2013StyleOptions();

        public KeyTipManager KeyTipManager { get; } = new KeyTipManager();

        /// <summary>Client controls added here are shown in the content pane when their tab is selected.</summary>
        public new Control.ControlCollection Controls
        {
            get { return m_contentPane.Controls; }
        }

        /// <summary>The ribbon whose application button opens this view.</summary>
        public RibbonControl OwnerControl
        {
            get { return m_ownerControl; }
            set
            {
                m_ownerControl = value;
                if (value != null) value.ApplicationButtonDropDownControl = this;
            }
        }

        public BackstageViewTabItem SelectedTab
        {
            get { return m_selectedTab; }
            set
            {
                if (m_selectedTab == value) return;
                m_selectedTab = value;
                ShowContent();
                SelectedTabChanged?.Invoke(this, new BackstageViewItemEventArgs(value));
            }
        }

        public int SelectedTabIndex
        {
            get { return Items.IndexOf(m_selectedTab); }
            set { SelectedTab = value >= 0 && value < Items.Count ? Items[value] as BackstageViewTabItem : null; }
        }

        public bool IsShown
        {
            get { return Visible; }
        }

        public event EventHandler Shown;

        public event EventHandler Hidden;

        public event BackstageViewItemEventHandler SelectedTabChanged;

        /// <summary>Opens the view over its form.</summary>
        public void ShowPopup()
        {
            var form = m_ownerControl?.FindForm();
            if (Parent == null && form != null) form.Controls.Add(this);
            ShowItems();
            ShowContent();
            Visible = true;
            BringToFront();
            Shown?.Invoke(this, EventArgs.Empty);
        }

        public void Close()
        {
            if (!Visible) return;
            Visible = false;
            Hidden?.Invoke(this, EventArgs.Empty);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            ItemsChanged();
        }

        internal void ItemsChanged()
        {
            if (Visible) ShowItems();
        }

        private void ShowItems()
        {
            m_itemsPane.SuspendLayout();
            foreach (Control c in m_itemsPane.Controls.Cast<Control>().Skip(1).ToList()) c.Dispose();
            foreach (var item in Items.Where(i => i.Visible))
            {
                if (item is BackstageViewItemSeparator)
                {
                    m_itemsPane.Controls.Add(new Label { BorderStyle = BorderStyle.Fixed3D, Height = 2, Width = 190 });
                    continue;
                }
                var button = new Button { Text = item.Caption, Width = 190, Height = 32, Enabled = item.Enabled, FlatStyle = FlatStyle.Flat, TextAlign = ContentAlignment.MiddleLeft };
                if (item == m_selectedTab) button.Font = new Font(button.Font, FontStyle.Bold);
                var pressed = item;
                button.Click += (s, e) => { pressed.PerformClick(); ShowItems(); };
                m_itemsPane.Controls.Add(button);
            }
            m_itemsPane.ResumeLayout(true);
        }

        private void ShowContent()
        {
            foreach (Control c in m_contentPane.Controls) c.Visible = m_selectedTab != null && c == m_selectedTab.ContentControl;
            if (Visible) ShowItems();
        }
    }
}
