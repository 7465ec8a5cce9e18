// Stands in for Divelements SandRibbon: the ribbon control. Its licence call keeps the key and checks nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>
    /// The ribbon: a strip with the application button, the quick access tool bar and the tabs,
    /// above the selected tab. Tabs of an editing context show only while that context is set.
    /// </summary>
    public class Ribbon : Control
    {
        private static string s_ProductKey;

        private readonly RibbonHeader m_Header;
        private RibbonTab m_SelectedTab;
        private RibbonTab m_RemovedSelection;
        private string m_EditingContext;
        private RibbonManager m_Manager;
        private ApplicationMenu m_ApplicationMenu;

        /// <summary>Keeps the product key; there is no licence behind it.</summary>
        public static void ActivateProduct(string key)
        {
            s_ProductKey = key;
        }

        public Ribbon()
        {
            Tabs = new RibbonTabCollection(this);
            Dock = DockStyle.Top;
            Height = 122;
            m_Header = new RibbonHeader(this) { Dock = DockStyle.Top, Height = 26 };
            Controls.Add(m_Header);
        }

        public event EventHandler SelectedTabChanged;

        /// <summary>Raised when F1 is pressed while a tooltip of the ribbon is shown.</summary>
        public event ToolTipHelpRequestEventHandler ToolTipHelpRequested
        {
            add { m_Header.ToolTipHelpRequested += value; }
            remove { m_Header.ToolTipHelpRequested -= value; }
        }

        public RibbonTabCollection Tabs { get; }

        public EditingContextCollection EditingContexts { get; } = new EditingContextCollection();

        public RibbonManager Manager
        {
            get { return m_Manager; }
            set
            {
                m_Manager = value;
                m_Header.Manager = value;
                foreach (var tab in Tabs)
                    tab.Manager = value;
            }
        }

        public ApplicationMenu ApplicationMenu
        {
            get { return m_ApplicationMenu; }
            set { m_ApplicationMenu = value; m_Header.InvalidateLayout(); }
        }

        public Image ApplicationImage { get; set; }

        public SuperToolTip ApplicationToolTip { get; set; } = new SuperToolTip();

        /// <summary>The quick access tool bar shown beside the application button.</summary>
        public QuickAccessToolBar ToolBar
        {
            get { return m_Header.ToolBar; }
            set { m_Header.ToolBar = value; }
        }

        /// <summary>The tab shown; it must be one of the shown tabs.</summary>
        public RibbonTab SelectedTab
        {
            get { return m_SelectedTab; }
            set
            {
                if (value == m_SelectedTab || value != null && !Tabs.Contains(value))
                    return;
                if (m_SelectedTab != null)
                    m_SelectedTab.Visible = false;
                m_SelectedTab = value;
                if (value != null)
                {
                    value.Visible = true;
                    value.BringToFront();
                    value.InvalidateLayout();
                }
                m_Header.Invalidate();
                SelectedTabChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The tabs shown now: those without a context and those of the context set.</summary>
        internal IEnumerable<RibbonTab> ShownTabs
        {
            get { return Tabs.Where(IsShown); }
        }

        private bool IsShown(RibbonTab tab)
        {
            return string.IsNullOrEmpty(tab.EditingContextReference) || string.Equals(tab.EditingContextReference, m_EditingContext, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The tabs that belong to an editing context.</summary>
        public RibbonTab[] GetTabsInEditingContext(EditingContext context)
        {
            if (context == null)
                return new RibbonTab[0];
            return Tabs.Where(t => string.Equals(t.EditingContextReference, context.Reference, StringComparison.OrdinalIgnoreCase)).ToArray();
        }

        /// <summary>Shows the tabs of the context with this reference (null for none).</summary>
        public void SetEditingContext(string reference, EditingContextSelectionAction action = EditingContextSelectionAction.None)
        {
            m_EditingContext = string.IsNullOrEmpty(reference) ? null : reference;
            if (m_SelectedTab != null && !IsShown(m_SelectedTab))
                SelectedTab = ShownTabs.FirstOrDefault();
            if (action == EditingContextSelectionAction.SelectFirstTab && m_EditingContext != null)
            {
                var first = Tabs.FirstOrDefault(t => string.Equals(t.EditingContextReference, m_EditingContext, StringComparison.OrdinalIgnoreCase));
                if (first != null)
                    SelectedTab = first;
            }
            m_Header.Invalidate();
        }

        /// <summary>The color of a tab's editing context, or empty.</summary>
        internal Color ContextColor(RibbonTab tab)
        {
            if (string.IsNullOrEmpty(tab.EditingContextReference))
                return Color.Empty;
            var context = EditingContexts.FirstOrDefault(c => string.Equals(c.Reference, tab.EditingContextReference, StringComparison.OrdinalIgnoreCase));
            return context == null ? Color.Empty : context.Color;
        }

        internal void TabAdded(RibbonTab tab)
        {
            tab.Manager = m_Manager;
            tab.Dock = DockStyle.Fill;
            tab.Visible = false;
            Controls.Add(tab);
            m_Header.BringToFront();
            if (tab == m_RemovedSelection && IsShown(tab) || m_SelectedTab == null && IsShown(tab))
                SelectedTab = tab;
            if (tab == m_RemovedSelection)
                m_RemovedSelection = null;
            m_Header.Invalidate();
        }

        internal void TabRemoved(RibbonTab tab)
        {
            Controls.Remove(tab);
            if (m_SelectedTab == tab)
            {
                // A tab taken out and put back (as when the tabs are sorted) is selected again.
                m_RemovedSelection = tab;
                m_SelectedTab = null;
                SelectedTab = ShownTabs.FirstOrDefault();
            }
            m_Header.Invalidate();
        }

        /// <summary>Shows the application menu below the application button.</summary>
        internal void ShowApplicationMenu(Rectangle buttonBounds)
        {
            if (m_ApplicationMenu == null)
                return;
            var view = m_ApplicationMenu.BuildView(FindForm());
            var window = PopupWindow.Show(view, m_Header, m_Header.RectangleToScreen(buttonBounds), false, new Size(300, 0));
            window.Closed += (s, e) => ((StripLayout)view.Items[0]).Items.Remove(m_ApplicationMenu);
        }
    }
}
