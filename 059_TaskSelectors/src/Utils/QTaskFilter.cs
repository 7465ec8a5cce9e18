/*
 * Decides whether one task passes the current filter settings, returning as soon as a rule rejects
 * or accepts the task. Filter applies its checks in order: the selected-only flag, the
 * modification date range, the reservation status flags and finally the text search. Each helper
 * reads only the task and the filter object. The text search runs last and only when a search
 * string is set.
 */
using System;


namespace TaskSelectors.Utils
{
    static class QTaskFilter
    {
        public static bool Filter(QTask task, TaskFilterModelObject taskFilter)
        {
            // Check basic onditions to speed up filtering
            if (task == null)
                return false;

            // A task without a GUID passes every filter, including the flag checks that follow.
            if (string.IsNullOrWhiteSpace(task.GUID))
                return true;

            if (taskFilter.ParamFilter.HasFlag(TaskFilterModelObject.ParamFilters.TASK_IS_SELECTED))
            {
                if (task.IsSelected == false) { return false; }
            }

            // Filter by date
            if (taskFilter.ParamFilter.HasFlag(TaskFilterModelObject.ParamFilters.FROM_TO_DATE))
            {
                // The upper bound is ToDate plus one day and the test uses >, so tasks modified up
                // to and including one full day after ToDate are kept. FromDate is inclusive.
                if (task.DateModified < taskFilter.FromToDate.FromDate || task.DateModified > taskFilter.FromToDate.ToDate.AddDays(1))
                {
                    return false;
                }
            }

            // Filter by reservation status
            if (!ByReservationStatus(task, taskFilter))
                return false;
            
            // Filter by string search
            if (string.IsNullOrEmpty(taskFilter.TextSearchString))
                return true;

            // Reached only with a non-empty search string. The task is kept when any enabled text
            // field matches.
            return BySearchString(task, taskFilter);
        }

        // Filter on search strings
        private static bool BySearchString(QTask task, TaskFilterModelObject taskFilter) 
        {
            // Fields are tried in the order name, path, date, and the first match wins. If no
            // field flag is set, nothing matches and the task is rejected.
            if (taskFilter.TextStringFilter.HasFlag(TaskTextStringFilter.NAME))
            {
                if (IsStringFilterMatch(task.Name, taskFilter))
                    return true;
            }
            if (taskFilter.TextStringFilter.HasFlag(TaskTextStringFilter.PATH))
            {
                if (IsStringFilterMatch(task.Path, taskFilter))
                    return true;
            }
            if (taskFilter.TextStringFilter.HasFlag(TaskTextStringFilter.DATE_AS_STRING))
            {
                // The date is matched in its default ToString form, which depends on the current
                // culture, so a partial date only matches when it is typed in that culture's
                // format.
                if (IsStringFilterMatch(task.DateModified.ToString(), taskFilter))
                    return true;
            }
            return false;
        }

        // Filter on reservation status
        private static bool ByReservationStatus(QTask task, TaskFilterModelObject taskFilter)
        {
            // A task passes only if the flag for its own status is set. Clearing all five status
            // flags therefore rejects every task that has a GUID, and any status outside these
            // five is also rejected.
            if (task.ReservationStatus == QTask.ReservationStatuses.STATUS_0_UNKNOWN && taskFilter.ParamFilter.HasFlag(TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_0_UNKNOWN))
            {
                return true;
            }
            if (task.ReservationStatus == QTask.ReservationStatuses.STATUS_1_ADDED && taskFilter.ParamFilter.HasFlag(TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_1_ADDED))
            {
                return true;
            }
            if (task.ReservationStatus == QTask.ReservationStatuses.STATUS_2_RESERVEDANDMODIFIED && taskFilter.ParamFilter.HasFlag(TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_2_RESERVEDANDMODIFIED))
            {
                return true;
            }
            if (task.ReservationStatus == QTask.ReservationStatuses.STATUS_3_LOCKED && taskFilter.ParamFilter.HasFlag(TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_3_LOCKED))
            {
                return true;
            }
            if (task.ReservationStatus == QTask.ReservationStatuses.STATUS_4_RESERVED && taskFilter.ParamFilter.HasFlag(TaskFilterModelObject.ParamFilters.RESERVATION_STATUS_4_RESERVED))
            {
                return true;
            }
            return false;
        }
        // String filter matching
        private static bool IsStringFilterMatch(string str, TaskFilterModelObject taskFilter)
        {
            // A set regex takes precedence, and TextSearchString is then ignored for this field.
            if (taskFilter.RegexFilter != null)
                return taskFilter.RegexFilter.IsMatch(str);

            // The plain search is a case-insensitive ordinal substring test, so "abc" matches
            // "xABCy".
            return str.IndexOf(taskFilter.TextSearchString, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
