/*
 * Keeps the current sort column and direction in a TaskOrderByInfo and shows them on screen: an
 * arrow adorner on the sorted grid column header, a check mark on the matching sort menu item, and
 * checks on the ascending and descending menu items. A caller clears the marks with
 * ClearControlsAdoners, points SortByColumnHeader and SortByMenuItem at the new controls, adjusts
 * the direction, then calls SetControlsAdorners. Either control may be null and is then skipped.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Documents;
using TaskSelectors;

namespace TaskSelectors.Utils
{
    /// <summary>
    /// Used to set and clear sort menu and its check mark, and also the sort adorner in tasks gridview Column Headers
    /// The SortBy menu could be either the main menu or added custom sort menu strip
    /// </summary>
    class ControlManagerSortBy
    {
        public TaskOrderByInfo SortByInfo { get; set; }
        public GridViewColumnHeader SortByColumnHeader { get; set; }
        public MenuItem SortByMenuItem { get; set; }
        
        /// <summary>
        /// These are set by the constructor and refreshed by UpdateSortDirectionMenus, which sets
        /// IsChecked on both without a null test, so both must be non-null.
        /// </summary>
        public MenuItem m_sortDirectionAscendingMenuItem;
        public MenuItem m_sortDirectionDescendingMenuItem;

        /// <summary>
        /// Holds only the last adorner added by SetColumnHeaderSortAdorner, and that is the one
        /// RemoveColumnHeaderSortAdoner can take off. Clear before setting again, or an older arrow
        /// stays on its header.
        /// </summary>
        private SortAdorner m_sortAdorner;

        public TaskParamType SortBy
        {
            get
            {
                return this.SortByInfo.OrderBy;
            }
            set
            {
                this.SortByInfo.OrderBy = value;
            }
        }

        public ListSortDirection SortDirection
        {
            get
            {
                return SortByInfo.Direction;
            }
        }

        public ControlManagerSortBy(MenuItem sortDirectionAscendingMenuItem, MenuItem sortDirectionDescendingMenuItem)
        {
            SortByInfo = new TaskOrderByInfo();
            m_sortDirectionAscendingMenuItem = sortDirectionAscendingMenuItem;
            m_sortDirectionDescendingMenuItem = sortDirectionDescendingMenuItem;
        }

        public void ClearControlsAdoners()
        {
            RemoveColumnHeaderSortAdoner();
            RemoveSortMenuCheckedState();
        }

        public void SetDefaultSortDirection()
        {
            SortByInfo.Direction = TaskOrderByInfo.GetDefaultTaskParamOrder(SortByInfo.OrderBy);
        }

        public void SetControlsAdorners()
        {
            SetColumnHeaderSortAdorner();
            SetMenuIsChecked();
            UpdateSortDirectionMenus();
        }

        /// <summary>
        /// Flips the direction only when the other manager holds the same non-NONE column and the
        /// same direction. For example, both at NAME Ascending makes this one NAME Descending. Any
        /// difference leaves this direction unchanged.
        /// </summary>
        public void UpdateSortDirection(ControlManagerSortBy paramsSortBy)
        {
            if(SortByInfo.OrderBy != TaskParamType.NONE &&
                paramsSortBy.SortByInfo.OrderBy == this.SortByInfo.OrderBy && 
                paramsSortBy.SortByInfo.Direction == this.SortByInfo.Direction)
            {
                SortByInfo.SwitchDirection();
            }
        }

        protected void RemoveColumnHeaderSortAdoner()
        {
            if (SortByColumnHeader != null && m_sortAdorner != null && AdornerLayer.GetAdornerLayer(SortByColumnHeader) != null)
            {
                AdornerLayer.GetAdornerLayer(SortByColumnHeader).Remove(m_sortAdorner);
            }
        }

        protected void RemoveSortMenuCheckedState()
        {
            if(SortByMenuItem != null)
            {
                SortByMenuItem.IsChecked = false;
            }
        }

        protected void SetColumnHeaderSortAdorner()
        {
            // When no adorner layer is found for the header, nothing is drawn and m_sortAdorner
            // keeps its previous value.
            if (SortByColumnHeader != null && AdornerLayer.GetAdornerLayer(SortByColumnHeader) != null)
            {
                m_sortAdorner = new SortAdorner(SortByColumnHeader, SortByInfo.Direction);
                AdornerLayer.GetAdornerLayer(SortByColumnHeader).Add(m_sortAdorner);
            }
        }

        protected void SetMenuIsChecked()
        {
            if (SortByMenuItem != null)
            {
                SortByMenuItem.IsChecked = true;
            }
        }
        
        protected void UpdateSortDirectionMenus()
        {
            m_sortDirectionAscendingMenuItem.IsChecked = SortByInfo.Direction == ListSortDirection.Ascending;
            m_sortDirectionDescendingMenuItem.IsChecked = SortByInfo.Direction == ListSortDirection.Descending;
        }
    }    
}
