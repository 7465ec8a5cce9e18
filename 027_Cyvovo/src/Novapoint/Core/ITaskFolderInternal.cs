namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// What the task folder helper needs of the folder it works for, beyond <see cref="ITaskFolder"/>.
    /// </summary>
    internal interface ITaskFolderInternal : ITaskFolder
    {
        /// <summary>Gets the helper that keeps the folder's task types.</summary>
        TaskFolderHelper Helper { get; }

        /// <summary>Gets the index of the task tree, to add and remove task types and executions.</summary>
        IWritableTaskIndex WritableTaskIndex { get; }

        /// <summary>Gets whether the folder is in a composite task definition.</summary>
        bool IsParentComposite { get; }

        /// <summary>Gets the native task type of the folder, reading it from the model if need be.</summary>
        unsafe nvdb.TaskTypeSet* EnsureNativeTaskTypeSet();

        /// <summary>Raises <see cref="ITaskFolder.SubTaskTypeAdded"/>.</summary>
        void OnSubTaskTypeAdded(QuadriTaskTypeEventArgs e);

        /// <summary>Raises <see cref="ITaskFolder.SubTaskTypeRemoved"/>.</summary>
        void OnSubTaskTypeRemoved(QuadriTaskTypeEventArgs e);
    }
}
