/*
 * Describes a ribbon as collections of application menus, tabs, quick access toolbars and editing
 * contexts, together with the selected tab and an action. The collections are created once and
 * exposed without setters, so callers change their contents rather than replacing them. Selecting
 * a different tab raises SelectedTabChanged, and the Find methods search the tab and
 * application-menu collections linearly in collection order.
 */
using Cyvovo.Core.Actions;
using Cyvovo.Core.Collections;
using System;
using System.Collections.Generic;

namespace Cyvovo.Core.UI
{
	public class UiRibbon : UiToolstrip
	{
		ObservableCollection<UiRibbonApplicationMenu> m_ApplicationMenu = new ObservableCollection<UiRibbonApplicationMenu>();
		ObservableCollection<UiRibbonTab> m_RibbonTabs = new ObservableCollection<UiRibbonTab>();
		ObservableCollection<UiQuickAccessToolbar> m_QuickAccessToolbar = new ObservableCollection<UiQuickAccessToolbar>();
		ObservableCollection<UiRibbonEditingContext> m_RibbonEditingContexts = new ObservableCollection<UiRibbonEditingContext>();

		UiRibbonTab m_SelectedTab;
		ActionBase m_Action;

        public UiRibbon(string text, string id)
            : base(text, id)
        {
            InitializeClassData();
        }

		public UiRibbonTab SelectedRibbonTab
		{
			get { return m_SelectedTab; }
			// Setting the tab that is already selected does nothing; any other value, including
			// null, is stored and raises SelectedTabChanged.
			set
			{
                if (value != m_SelectedTab)
                {
                    m_SelectedTab = value;
                    NotifySelectedTabChanged();
                }
			}
		}

		public ObservableCollection<UiRibbonApplicationMenu> ApplicationMenu
		{
			get { return m_ApplicationMenu; }
		}

		public ObservableCollection<UiRibbonTab> RibbonTabs
		{
			get { return m_RibbonTabs; }
		}

		public ObservableCollection<UiQuickAccessToolbar> QuickAccessToolbar
		{
			get { return m_QuickAccessToolbar; }
		}

		public ActionBase Action
		{
			get { return m_Action; }
			// The action is only stored; unlike SelectedRibbonTab, changing it raises no event.
			set
			{
				if ( m_Action != value )
				{
					m_Action = value;
				}
			}
		}

        public ObservableCollection<UiRibbonEditingContext> EditingContexts
        {
            get { return m_RibbonEditingContexts; }
        }

        public event EventHandler<SelectedTabChangedEventArgs> SelectedTabChanged;

		void InitializeClassData()
		{
		}

        /// <summary>
        /// Sends the newly selected tab, which may be null, in the event arguments.
        /// </summary>
        void NotifySelectedTabChanged()
        {
            if (SelectedTabChanged != null)
            {
                SelectedTabChangedEventArgs eventArgs = new SelectedTabChangedEventArgs(SelectedRibbonTab);
                SelectedTabChanged(this, eventArgs);
            }
        }
        /// <summary>
        /// Returns the first tab whose ID equals id under the culture-sensitive, case-sensitive
        /// string.CompareTo; returns null when id is null or no tab matches.
        /// </summary>
        public UiRibbonTab FindRibbonTab(string id)
        {
            if (id == null)
            {
                return null;
            }

            UiRibbonTab tab = null;
            foreach (UiRibbonTab child in m_RibbonTabs)
            {
                if (child.ID.CompareTo(id) == 0)
                {
                    tab = child;
                    break;
                }
            }

            return tab;
        }

        /// <summary>
        /// Returns only the first tab, in collection order, that reports having the item;
        /// FindAllRibbonTabsForChunkItem returns every such tab.
        /// </summary>
        public UiRibbonTab FindRibbonTabForChunkItem(UiRibbonChunkItem chunkItem)
        {
            foreach (UiRibbonTab tab in m_RibbonTabs)
            {
                if (tab.HasChunkItem(chunkItem))
                {
                    return tab;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns an empty list, not null, when no tab contains the item.
        /// </summary>
        public List<UiRibbonTab> FindAllRibbonTabsForChunkItem(UiRibbonChunkItem chunkItem)
        {
            List<UiRibbonTab> tabs = new List<UiRibbonTab>();
            foreach (UiRibbonTab tab in m_RibbonTabs)
            {
                if (tab.HasChunkItem(chunkItem))
                {
                    tabs.Add(tab);
                }
            }
            return tabs;
        }

        /// <summary>
        /// Uses the same first-match CompareTo rule as FindRibbonTab, over the application menus.
        /// </summary>
        public UiRibbonApplicationMenu FindRibbonApplicationMenu(string id)
        {
            if (id == null)
            {
                return null;
            }

            UiRibbonApplicationMenu appMenu = null;
            foreach (UiRibbonApplicationMenu child in m_ApplicationMenu)
            {
                if (child.ID.CompareTo(id) == 0)
                {
                    appMenu = child;
                    break;
                }
            }

            return appMenu;
        }
	}

    /// <summary>
    /// Carries the tab that was selected when the event was raised; handlers can overwrite it
    /// through the setter.
    /// </summary>
    public class SelectedTabChangedEventArgs : System.EventArgs
    {
        private UiRibbonTab m_RibbonTab;

        public SelectedTabChangedEventArgs(UiRibbonTab tab)
        {
            m_RibbonTab = tab;
        }
        public UiRibbonTab Tab
        {
            get { return m_RibbonTab; }
            set
            {
                m_RibbonTab = value;
            }
        }
    }
}
