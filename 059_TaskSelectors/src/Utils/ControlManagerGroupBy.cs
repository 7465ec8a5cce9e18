/*
 * Tracks which group-by menu item is checked and keeps a TaskOrderByInfo, the grouping field plus
 * its direction, in step with the menus. SetAsCheckedMenuItem handles clicks: choosing a new item
 * moves the check mark and reads the field from that item's Tag, while choosing the checked item
 * again flips the direction. The two direction menu items are only refreshed through
 * UpdateSortDirectionMenus, which SetSortDirection and the toggle path call.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TaskSelectors.Utils
{
    class ControlManagerGroupBy
    {
        /// <summary>
        /// Currently checked group-by item. It is null until the first selection and is compared by
        /// reference to detect a repeat click.
        /// </summary>
        private MenuItem m_groupByMenuItem;
        public MenuItem m_sortDirectionAscendingMenuItem;
        public MenuItem m_sortDirectionDescendingMenuItem;

        TaskOrderByInfo m_groupByInfo;
        /// <summary>
        /// Replacing the info object does not refresh the direction menus, so call
        /// UpdateSortDirectionMenus afterwards to keep them in step.
        /// </summary>
        public TaskOrderByInfo GroupByInfo
        { 
            get
            {
                return m_groupByInfo;
            } 
            set
            {
                m_groupByInfo = value;
            }
        }

        public TaskParamType GroupBy
        {
            get
            {
                return m_groupByInfo.OrderBy;
            }
        }

        public ListSortDirection SortDirection
        {
            get
            {
                return m_groupByInfo.Direction;
            }
        }

        public ControlManagerGroupBy(MenuItem sortDirectionAscendingMenuItem, MenuItem sortDirectionDescendingMenuItem)
        {
            m_groupByInfo = new TaskOrderByInfo();
            m_sortDirectionAscendingMenuItem = sortDirectionAscendingMenuItem;
            m_sortDirectionDescendingMenuItem = sortDirectionDescendingMenuItem;
        }

        public void SetAsCheckedMenuItem(MenuItem menuItem)
        {
            if (menuItem == m_groupByMenuItem)  // Has been selected already, now toggle sort order
            {
                m_groupByInfo.SwitchDirection();
                UpdateSortDirectionMenus();
            }
            else
            {
                // The order matters here because UpdateGroupBy reads m_groupByMenuItem, so the
                // check mark must move first. Choosing a new field leaves the current direction
                // and its menus unchanged.
                UpdateCurrentCheckedMenuItem(menuItem);
                UpdateGroupBy();
            }
        }

        /// <summary>
        /// Looks up the default direction for the current field and applies it through
        /// SetSortDirection, so the menus follow it.
        /// </summary>
        public void SetDefaultSortDirection()
        {
            SetSortDirection(TaskOrderByInfo.GetDefaultTaskParamOrder(m_groupByInfo.OrderBy));
        }

        public void SetSortDirection(ListSortDirection sortDirection)
        {
            m_groupByInfo.Direction = sortDirection;
            UpdateSortDirectionMenus();
        }

        public void UpdateSortDirectionMenus()
        {
            // Both items are set from the same value, so at most one of them ends up checked.
            m_sortDirectionAscendingMenuItem.IsChecked = m_groupByInfo.Direction == ListSortDirection.Ascending;
            m_sortDirectionDescendingMenuItem.IsChecked = m_groupByInfo.Direction == ListSortDirection.Descending;
        }

        protected void UpdateCurrentCheckedMenuItem(MenuItem menuItem)
        {
            // The previous item is unchecked even when menuItem is null, which leaves no item
            // checked in the menu.
            if (m_groupByMenuItem != null)
                m_groupByMenuItem.IsChecked = false;

            if (menuItem == null) // Check if all items has been deselected
                return;

            m_groupByMenuItem = menuItem;
            m_groupByMenuItem.IsChecked = true;
        }

        protected void UpdateGroupBy()
        {
            // The item's Tag must be non-null because its ToString result is the key passed to
            // UtilsConvert. An unrecognised tag yields TaskParamType.NONE.
            m_groupByInfo.OrderBy = m_groupByMenuItem != null ? UtilsConvert.TagStringToTaskParamType(m_groupByMenuItem.Tag.ToString()) : TaskParamType.NONE;
        }
    }
}
