namespace Cyvovo.Novapoint.Core
{
    using System;

    /// <summary>
    /// Walks of a task folder that other versions call on the folder itself.
    /// </summary>
    public static class TaskFolderWalk
    {
        /// <summary>
        /// Calls <paramref name="action"/> for each task definition below <paramref name="folder"/>, as the folder's own
        /// walk does; with <paramref name="traverseDeletedTasks"/> also for those deleted from below it and its
        /// sub folders (deleted folders included).
        /// </summary>
        public static void ForEachTaskDefinition(this ITaskFolder folder, Action<QuadriTaskDefinition> action, bool traverseDeletedTasks)
        {
            folder.ForEachTaskDefinition(action);
            if (!traverseDeletedTasks)
                return;

            Action<ITaskFolder> deletedOf = parent =>
            {
                foreach (ITaskType deleted in parent.DeletedTaskTypes)
                {
                    QuadriTaskDefinition definition = deleted as QuadriTaskDefinition;
                    if (null != definition)
                        action(definition);
                }
            };
            deletedOf(folder);
            folder.ForEachSubFolder(deletedOf, true);
        }
    }
}
