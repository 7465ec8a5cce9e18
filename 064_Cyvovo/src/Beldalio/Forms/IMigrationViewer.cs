using System;

namespace Cyvovo.Beldalio.Forms
{
    /// <summary>
    /// Notifies changes made to migration items in a viewer.
    /// </summary>
    interface ITaskMigrationUpdatable
    {
        /// <summary>
        /// Raised when the user changes whether an item is to be upgraded, letting the other viewer
        /// mirror the change.
        /// </summary>
        event EventHandler<TaskMigrationItemArgs> MigrationItemRequireUpgradeChanged;

        event EventHandler<MigrationItemTypeChangedArgs> MigrationItemTypeChanged;
    }

    /// <summary>
    /// Interface for a sub-migration tool viewer interface.
    /// </summary>
    interface ITaskMigrationViewer : ITaskMigrationUpdatable
    {
        // Indicates that the viewer is ready for bind events (TaskMigrationTool).
        // Seems like double coding. But needed to ensure that both viewers are ready for updates
        bool ViewerEnabled { get; set; }

        /// <summary>
        /// The Update and Disable calls below find an item by its TaskID, so it must be added here
        /// first.
        /// </summary>
        void AddTaskMigrationItem(ITaskMigrationItem item);

        void UpdateTaskMigrationItemAction(int TaskID, bool needToUpdate);

        void UpdateTaskMigrationItemStatus(int TaskID, UpdateStatus status);

        void UpdateTaskMigrationItemNote(int TaskID, string note);

        /// <summary>
        /// Takes effect on an item already added under taskID; disable true turns it off and false
        /// turns it back on.
        /// </summary>
        void DisableTaskMigrationItem(int taskID, bool disable);
    }
}
