// Stands in for DevExpress: a ribbon: a header with the application button, quick access and page header items, and a tab per
// visible page whose groups show their item links; clicking a link raises the item's ItemClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars.Ribbon.ViewInfo;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonControl : Control, ISupportInitialize
    {
        /// <summary>
        /// The ribbon shows as a WinForms ToolStrip header over a TabControl of pages rather than
        /// DevExpress's own painted ribbon, so its look and sizes differ.
        /// </summary>
        private readonly ToolStrip m_header = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
        private readonly TabControl m_tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly ToolStripButton m_applicationButton = new ToolStripButton("File");
        private readonly List<RibbonPage> m_shownPages = new List<RibbonPage>();
        private RibbonPage m_selectedPage;
        private bool m_showing;
        private int m_initCount;
        private bool m_layoutPending;

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            // Fixed height here; DevExpress sizes the ribbon from its content.
            Height = 140;
            Manager = new RibbonBarManager(this);
            Items = new RibbonBarItems(Manager);
            DefaultPageCategory = new RibbonPageCategory(this);
            PageCategories = new RibbonPageCategoryCollection(this);
            Toolbar = new RibbonQuickAccessToolbar(this);
            PageHeaderItemLinks = new BarItemLinkCollection(LayoutChanged);
            StatusBar = new RibbonStatusBar(this);
            ExpandCollapseItem = new BarButtonItem { Caption = "Minimize the ribbon" };
            SearchEditItem = new BarEditItem();
            ApplicationButtonImageOptions = new BarItemImageOptions();
            m_applicationButton.Click += (s, e) => ShowApplicationButtonContentControl();
            m_tabs.Selecting += OnTabSelecting;
            m_tabs.SelectedIndexChanged += (s, e) => { if (!m_showing) SelectedPage = PageAt(m_tabs.SelectedIndex); };
            m_header.MouseUp += OnHeaderMouseUp;
            Controls.Add(m_tabs);
            Controls.Add(m_header);
        }

        public RibbonBarManager Manager { get; private set; }

        public RibbonBarItems Items { get; private set; }

        public int MaxItemId
        {
            get { return Manager.MaxItemId; }
            set { Manager.MaxItemId = value; }
        }

        /// <summary>The pages of the default category (always shown).</summary>
        public RibbonPageCollection Pages
        {
            get { return DefaultPageCategory.Pages; }
        }

        public RibbonPageCategory DefaultPageCategory { get; private set; }

        public RibbonPageCategoryCollection PageCategories { get; private set; }

        public RibbonQuickAccessToolbar Toolbar { get; private set; }

        public BarItemLinkCollection QuickToolbarItemLinks
        {
            get { return Toolbar.ItemLinks; }
        }

        public BarItemLinkCollection PageHeaderItemLinks { get; private set; }

        public RibbonStatusBar StatusBar { get; set; }

        public BarButtonItem ExpandCollapseItem { get; private set; }

        public BarEditItem SearchEditItem { get; private set; }

        /// <summary>What the application button opens: a BackstageViewControl or a menu. A backstage given here opens over this ribbon's form.</summary>
        public object ApplicationButtonDropDownControl
        {
            get { return m_applicationButtonDropDownControl; }
            set
            {
                m_applicationButtonDropDownControl = value;
                if (value is BackstageViewControl backstage && backstage.OwnerControl != this) backstage.OwnerControl = this;
            }
        }

        private object m_applicationButtonDropDownControl;

        public DefaultBoolean ShowApplicationButton { get; set; }

        /// <summary>
        /// ApplicationButtonKeyTip, ApplicationIcon and Image are only stored; this control's
        /// layout never uses them, so no key tip or icon appears.
        /// </summary>
        public string ApplicationButtonKeyTip { get; set; }

        public string ApplicationButtonText
        {
            get { return m_applicationButton.Text; }
            set { m_applicationButton.Text = value; }
        }

        public BarItemImageOptions ApplicationButtonImageOptions { get; private set; }

        public Image ApplicationIcon { get; set; }

        public Image Image { get; set; }

        /// <summary>
        /// AutoSizeItems, AllowCustomization, ShowItemCaptionsInPageHeader,
        /// ShowToolbarCustomizeItem, ToolbarLocation and RibbonStyle are only stored; this control
        /// always puts the toolbar in the header and ignores the rest, though DevExpress's ribbon
        /// acts on each.
        /// </summary>
        public bool AutoSizeItems { get; set; }

        public bool AllowCustomization { get; set; }

        public bool ShowItemCaptionsInPageHeader { get; set; }

        public bool ShowToolbarCustomizeItem { get; set; } = true;

        public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }

        public RibbonControlStyle RibbonStyle { get; set; }

        public event RibbonCustomizationMenuEventHandler ShowCustomizationMenu;

        public event CustomizeQatMenuEventHandler CustomizeQatMenu;

        public event BarItemCustomDrawEventHandler CustomDrawItem;

        public event EventHandler SelectedPageChanged;

        public event RibbonPageChangingEventHandler SelectedPageChanging;

        /// <summary>The visible pages, in order: the default pages, then those of each visible category.</summary>
        public IList<RibbonPage> TotalPages
        {
            get
            {
                return DefaultPageCategory.Pages
                    .Concat(PageCategories.Where(c => c.Visible).SelectMany(c => c.Pages))
                    .Where(p => p.Visible).ToList();
            }
        }

        public RibbonPage SelectedPage
        {
            get { return m_selectedPage; }
            set
            {
                if (m_selectedPage == value) return;
                var e = new RibbonPageChangingEventArgs(value);
                SelectedPageChanging?.Invoke(this, e);
                if (e.Cancel)
                {
                    ShowSelection();
                    return;
                }
                m_selectedPage = value;
                ShowSelection();
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Opens what the application button opens: the backstage view, or the application menu.</summary>
        public void ShowApplicationButtonContentControl()
        {
            if (ApplicationButtonDropDownControl is BackstageViewControl backstage) backstage.ShowPopup();
            else if (ApplicationButtonDropDownControl is PopupMenu menu) menu.ShowPopup(PointToScreen(new Point(0, m_header.Height)));
        }

        public virtual void HideApplicationButtonContentControl()
        {
            if (ApplicationButtonDropDownControl is BackstageViewControl backstage) backstage.Close();
            else if (ApplicationButtonDropDownControl is PopupMenu menu) menu.HidePopup();
        }

        public void BeginInit()
        {
            m_initCount++;
        }

        public void EndInit()
        {
            if (m_initCount > 0) m_initCount--;
            LayoutChanged();
        }

        /// <summary>Shows the pages, groups and links again (once, after the current change), unless the ribbon
        /// is disposed by then (a change made while its window closes: a tool cancelled at exit).</summary>
        internal void LayoutChanged()
        {
            if (m_initCount > 0 || m_layoutPending) return;
            if (IsHandleCreated)
            {
                m_layoutPending = true;
                BeginInvoke((Action)(() => { m_layoutPending = false; if (!IsDisposed) ShowLayout(); }));
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            ShowLayout();
        }

        private RibbonPage PageAt(int index)
        {
            return index >= 0 && index < m_shownPages.Count ? m_shownPages[index] : null;
        }

        private void OnTabSelecting(object sender, TabControlCancelEventArgs e)
        {
            if (m_showing) return;
            var page = PageAt(e.TabPageIndex);
            var changing = new RibbonPageChangingEventArgs(page);
            SelectedPageChanging?.Invoke(this, changing);
            e.Cancel = changing.Cancel;
        }

        private void ShowSelection()
        {
            int index = m_shownPages.IndexOf(m_selectedPage);
            if (index < 0 || index >= m_tabs.TabCount || m_tabs.SelectedIndex == index) return;
            m_showing = true;
            try { m_tabs.SelectedIndex = index; }
            finally { m_showing = false; }
        }

        private void ShowLayout()
        {
            m_showing = true;
            SuspendLayout();
            try
            {
                ShowHeader();
                var pages = TotalPages;
                m_shownPages.Clear();
                m_shownPages.AddRange(pages);
                foreach (TabPage tab in m_tabs.TabPages.Cast<TabPage>().ToList()) tab.Dispose();
                m_tabs.TabPages.Clear();
                foreach (var page in pages) m_tabs.TabPages.Add(CreateTab(page));
                if (m_selectedPage == null || !pages.Contains(m_selectedPage)) m_selectedPage = pages.FirstOrDefault();
            }
            finally
            {
                m_showing = false;
                ResumeLayout(true);
            }
            ShowSelection();
        }

        private void ShowHeader()
        {
            m_header.Items.Clear();
            m_applicationButton.Visible = ShowApplicationButton != DefaultBoolean.False;
            m_applicationButton.Image = ApplicationButtonImageOptions.Best;
            m_header.Items.Add(m_applicationButton);
            foreach (var link in Toolbar.ItemLinks.Where(l => l.Visible)) m_header.Items.Add(ShowLink(link, true));
            foreach (var link in PageHeaderItemLinks.Where(l => l.Visible))
            {
                var item = ShowLink(link, true);
                item.Alignment = ToolStripItemAlignment.Right;
                m_header.Items.Add(item);
            }
        }

        private TabPage CreateTab(RibbonPage page)
        {
            var tab = new TabPage(page.Text) { Tag = page };
            var groups = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };
            foreach (var group in page.Groups.Where(g => g.Visible))
            {
                var box = new GroupBox { Text = group.Text, Enabled = group.Enabled };
                var strip = new ToolStrip { Location = new Point(3, 16), GripStyle = ToolStripGripStyle.Hidden, AutoSize = true, CanOverflow = false };
                foreach (var link in group.ItemLinks.Where(l => l.Visible))
                {
                    if (link.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                    if (link.Item is BarButtonGroup buttonGroup) strip.Items.AddRange(buttonGroup.ShowButtons());
                    else strip.Items.Add(ShowLink(link, false));
                }
                box.Controls.Add(strip);
                // The box is sized from its strip and its caption: a growing box does not follow a
                // strip whose buttons are measured after it is laid out.
                Size stripSize = strip.GetPreferredSize(Size.Empty);
                box.Size = new Size(Math.Max(stripSize.Width, TextRenderer.MeasureText(group.Text, box.Font).Width) + 8, stripSize.Height + 22);
                groups.Controls.Add(box);
            }
            tab.Controls.Add(groups);
            return tab;
        }

        /// <summary>A strip item for the link, drawn by CustomDrawItem where a handler draws it.</summary>
        private ToolStripItem ShowLink(BarItemLink link, bool inHeader)
        {
            var item = link.Item.Show(link);
            // Its tooltip shows as the ribbon's tooltip controller lets it.
            item.MouseEnter += (s, e) => item.ToolTipText = Manager.GetToolTipController().TextToShow(link.Item.SuperTip, item.ToolTipText);
            if (link.Item.RibbonStyle == RibbonItemStyles.Large && !inHeader)
            {
                item.TextImageRelation = TextImageRelation.ImageAboveText;
                item.ImageScaling = ToolStripItemImageScaling.None;
                if (link.Item.ImageOptions.LargeImage != null) item.Image = link.Item.ImageOptions.LargeImage;
            }
            if (CustomDrawItem != null)
            {
                item.Paint += (s, e) =>
                {
                    var bounds = new Rectangle(Point.Empty, item.Size);
                    var info = link.Item is BarStaticItem ? new RibbonStaticItemViewInfo(link, bounds, inHeader) : new RibbonItemViewInfo(link, bounds, inHeader);
                    CustomDrawItem?.Invoke(this, new BarItemCustomDrawEventArgs(new GraphicsCache(e.Graphics), info));
                };
            }
            item.MouseEnter += (s, e) => Manager.HighlightedLink = link;
            item.MouseLeave += (s, e) => { if (Manager.HighlightedLink == link) Manager.HighlightedLink = null; };
            return item;
        }

        /// <summary>A right click on the header shows the quick access toolbar's menu, less the links its handlers hide.</summary>
        private void OnHeaderMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            // Only items added by ShowCustomizationMenu handlers and the quick access toolbar's
            // items appear; DevExpress also adds its own customization commands, which this
            // control never shows.
            var links = new BarItemLinkCollection(null);
            foreach (var link in Toolbar.ItemLinks) links.Add(new BarItemLink(link.Item));
            var menu = new PopupMenu();
            ShowCustomizationMenu?.Invoke(this, new RibbonCustomizationMenuEventArgs(menu, Manager.HighlightedLink));
            CustomizeQatMenu?.Invoke(this, new CustomizeQatMenuEventArgs(links));
            foreach (var link in links.Where(l => l.Visible)) menu.ItemLinks.Add(link.Item);
            foreach (var link in menu.ItemLinks.ToList().Where(l => !l.Visible)) menu.ItemLinks.Remove(link);
            if (menu.ItemLinks.Count > 0) menu.ShowPopup(m_header.PointToScreen(e.Location));
        }
    }
}
