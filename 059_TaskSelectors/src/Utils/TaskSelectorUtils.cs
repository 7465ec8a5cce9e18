/*
 * Keeps task selection in step with a list of selected GUIDs and narrows task lists to reserved
 * tasks.
 */
using System.Collections.Generic;


namespace TaskSelectors.Utils
{
    class TaskSelectorUtils
    {
        public static void UpdateSelectedTaskGuids(List<string> selectedTaskGuids, List<QTask> tasks)
        {
            foreach (QTask task in tasks)
            {
                // This only adds entries, so GUIDs of tasks that are no longer selected stay in
                // the list. A linear FindIndex keeps each GUID from being added twice.
                if (task.IsSelected && selectedTaskGuids.FindIndex((guid) => task.GUID == guid) < 0)
                    selectedTaskGuids.Add(task.GUID);
            }
        }

        public static List<QTask> CreateTaskList(List<QTask> taskChoiceList, bool showOnlyReservedTasks)
        {
            // Here the caller's own list instance is returned, while filtering returns a new list.
            // Changes to the result therefore affect the input only in this case.
            if (!showOnlyReservedTasks)
                return taskChoiceList;

            List<QTask> tmpTasks = new List<QTask>();
            foreach (QTask task in taskChoiceList)
            {
                if (IsReservedStatus(task.ReservationStatus))
                    tmpTasks.Add(task);
            }
            return tmpTasks;
        }

        public static bool IsReservedStatus(QTask.ReservationStatuses reservetionStatus)
        {
            // ADDED, RESERVEDANDMODIFIED and RESERVED count as reserved. UNKNOWN and LOCKED do
            // not.
            return reservetionStatus == QTask.ReservationStatuses.STATUS_1_ADDED || reservetionStatus == QTask.ReservationStatuses.STATUS_2_RESERVEDANDMODIFIED || reservetionStatus == QTask.ReservationStatuses.STATUS_4_RESERVED;
        }
        public static void SetIsSelectedOnTasks(List<QTask> tasks, List<string> selectedTaskGuids)
        {
            foreach (QTask task in tasks)
            {
                // Overwrites the flag in both directions, so a task whose GUID is absent is set to
                // unselected.
                task.IsSelected = selectedTaskGuids.FindIndex((guid) => task.GUID == guid) > -1;
            }
        }
    }
}
