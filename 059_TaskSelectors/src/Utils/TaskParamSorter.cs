/*
 * Compares QTask rows for a sorted list. Set supplies the TaskOrderByInfo holding the column and
 * direction, plus two options. Compare picks the task field to compare, optionally breaks ties,
 * then applies the direction. Strings go through an ordinal comparer, and values go through a
 * Comparer bound to the current UI culture.
 */
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace TaskSelectors.Utils
{
    /// <summary>
    /// Sort the gridview items depending on QTask param and its SortParamType
    /// </summary>
    class TaskParamSorter : IComparer
    {
        Comparer m_comparerByValue;
        OrdinalStringComparer m_comparerByString;

        protected TaskOrderByInfo SortByInfo { get; set; }
        protected bool SortByNameIfEqual { get; set; }
        protected bool UseReletiveDateComparer { get; set; }

        public TaskParamSorter()
        {
            SortByInfo = new TaskOrderByInfo();
            SortByNameIfEqual = false;
            UseReletiveDateComparer = false;
            m_comparerByValue = new Comparer(CultureInfo.CurrentUICulture);
            m_comparerByString = new OrdinalStringComparer(true);
        }

        /// <summary>
        /// Replaces all three settings at once. Until it is called, both options stay false as set
        /// by the constructor.
        /// </summary>
        public void Set(TaskOrderByInfo sortByInfo, bool sortByNameIfEqual, bool useReletiveDateComparer)
        {
            SortByInfo = sortByInfo;
            SortByNameIfEqual = sortByNameIfEqual;
            UseReletiveDateComparer = useReletiveDateComparer;
        }

        public int Compare(object x, object y)
        {
            // With no sort column, every pair compares equal.
            if (this.SortByInfo.OrderBy == TaskParamType.NONE)
            {
                return 0;
            }
            if (x == null && y == null)
            {
                return 0;
            }
            // Nulls come before non-null items in both directions, because the direction is
            // applied only further down.
            if (x == null)
            {
                return -1;
            }
            if (y == null)
            {
                return 1;
            }

            // Any exception makes the pair compare equal. For example, an item that is not a QTask
            // casts to null and throws when its fields are read.
            try
            {
                int returnCompareValue = 0;

                QTask xTask = x as QTask;
                QTask yTask = y as QTask;

                switch (this.SortByInfo.OrderBy)
                {
                    case TaskParamType.NAME:
                        returnCompareValue = m_comparerByString.Compare(xTask.Name, yTask.Name);
                        break;

                    case TaskParamType.PATH:
                        returnCompareValue = m_comparerByString.Compare(xTask.Path, yTask.Path);
                        break;

                    case TaskParamType.RESERVATION_STATUS:
                        returnCompareValue = m_comparerByValue.Compare(QTask.ReservationStatusSortOrder(xTask.ReservationStatus),
                                                                         QTask.ReservationStatusSortOrder(yTask.ReservationStatus));
                        break;

                    case TaskParamType.DATE:
                        returnCompareValue = UseReletiveDateComparer ?
                                                RelativeDateValueConverter.Compare(xTask.DateModified, yTask.DateModified, CultureInfo.CurrentUICulture) :
                                                m_comparerByValue.Compare(xTask.DateModified, yTask.DateModified);
                        break;

                    case TaskParamType.TASK_IS_SELECTED:
                        // Comparing bools puts true above false, so negating puts selected tasks
                        // first in ascending order. For example, (true, false) gives 1, which is
                        // returned as -1.
                        returnCompareValue = m_comparerByValue.Compare(xTask.IsSelected, yTask.IsSelected);
                        if(returnCompareValue != 0)
                        {
                            returnCompareValue = - returnCompareValue;
                        }
                        break;
                    
                    // The combined NAME | PATH value, like any other unlisted value, leaves the
                    // result at 0.
                    case TaskParamType.NAME | TaskParamType.PATH:
                        break;
                }

                // Ties are broken by name, or by path when already sorting by name. This tie-break
                // result is returned before the direction step, so it stays ascending even when
                // the sort is descending.
                if (this.SortByNameIfEqual && returnCompareValue == 0 && this.SortByInfo.OrderBy != TaskParamType.NAME)
                {
                    return m_comparerByString.Compare(xTask.Name, yTask.Name);
                }
                else if (this.SortByNameIfEqual && returnCompareValue == 0 && this.SortByInfo.OrderBy == TaskParamType.NAME)
                {
                    return m_comparerByString.Compare(xTask.Path, yTask.Path);
                }

                if (this.SortByInfo.Direction == System.ComponentModel.ListSortDirection.Ascending)
                    return returnCompareValue;
                else if (this.SortByInfo.Direction == System.ComponentModel.ListSortDirection.Descending)
                    return -returnCompareValue;

                // this should never happen
                return 0;
            }
            catch
            {
                return 0;
            }
        }
    }
}
