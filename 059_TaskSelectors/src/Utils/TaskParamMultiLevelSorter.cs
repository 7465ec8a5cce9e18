/*
 * Compares two tasks on several keys in turn, acting as an IComparer for list sorting.
 * TaskSortParam holds one level: the field and direction, the name tie-break flag and the
 * relative-date flag. Compare feeds each level, in list order, to one shared TaskParamSorter and
 * stops at the first non-zero result.
 */
using System.Collections;
using System.Collections.Generic;



namespace TaskSelectors.Utils
{
    struct TaskSortParam
    {
        TaskOrderByInfo m_sortByInfo;
        bool m_sortByNameIfEqual;
        bool m_useRelativeDateComparer;

        public TaskOrderByInfo SortByInfo
        {
            get { return m_sortByInfo; }
            set { m_sortByInfo = value; }
        }

        public bool SortByNameIfEqual
        {
            get { return m_sortByNameIfEqual; }
            set { m_sortByNameIfEqual = value; }
        }

        public bool UseRelativeDateComparer
        {
            get { return m_useRelativeDateComparer; }
            set { m_useRelativeDateComparer = value; }
        }

        public TaskSortParam(TaskOrderByInfo sortByInfo, bool sortByNameIfEqual, bool useRelativeDateComparer)
        {
            m_sortByInfo = sortByInfo;
            m_sortByNameIfEqual = sortByNameIfEqual;
            m_useRelativeDateComparer = useRelativeDateComparer;
        }
    }

    class TaskParamMultiLevelSorter : IComparer
    {
        public List<TaskSortParam> TaskSortParams
        {
            get { return m_taskSortParams; }
        }

        /// <summary>
        /// The order of entries is the sort priority, so the first entry is the primary key.
        /// </summary>
        List<TaskSortParam> m_taskSortParams = new List<TaskSortParam>();
        TaskParamSorter m_taskParamSorter = new TaskParamSorter();

        public int Compare(object x, object y)
        {
            int cc = 0;

            foreach (TaskSortParam taskSortParam in m_taskSortParams)
            {
                // The single sorter is reconfigured for every level on every comparison, so each
                // Compare call changes its settings.
                m_taskParamSorter.Set(taskSortParam.SortByInfo, taskSortParam.SortByNameIfEqual, taskSortParam.UseRelativeDateComparer);
                cc = m_taskParamSorter.Compare(x, y);
                if (cc != 0) return cc;
            }
            // With no levels, or when all levels tie, the result is 0 and the two items count as
            // equal.
            return cc;
        }
    }
}
