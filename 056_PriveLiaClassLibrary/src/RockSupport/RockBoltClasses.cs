/*
 * Event data for two UI changes: a tab index change carries the previous grid data source and lets
 * a handler assign a new source and mark the event handled, while a chainage order change carries
 * whether the order is ascending.
 */
using System;

namespace PriveLiaClassLibrary.RockSupport
{
    public class TabControlIndexChangedEventArgs
    {
        private GridDataSource m_PrevDataSource;
        private int m_NewIndex;
        private GridDataSource m_NewDataSource;
        /// <summary>
        /// Starts false and changes only through the Handled setter.
        /// </summary>
        private bool m_Handled;

        /// <summary>
        /// The new data source stays null until a handler assigns NewDataSource.
        /// </summary>
        public TabControlIndexChangedEventArgs(GridDataSource prevDataSource, int newIndex)
        {
            m_PrevDataSource = prevDataSource;
            m_NewIndex = newIndex;
        }

        public int NewIndex
        {
            get { return m_NewIndex; }
        }

        public GridDataSource PrevDataSource
        {
            get { return m_PrevDataSource; }
        }

        public GridDataSource NewDataSource
        {
            set { m_NewDataSource = value; }
        }

        public bool Handled
        {
            get { return m_Handled; }
            set { m_Handled = value; }
        }
    }

    public class ChainageOrderChangedEventArgs : EventArgs
    {
        private bool m_IsAscending;

        public ChainageOrderChangedEventArgs(bool isAscending)
        {
            m_IsAscending = isAscending;
        }

        public bool IsAscending
        {
            get { return m_IsAscending; }
            set { m_IsAscending = value; }
        }
    }
}
