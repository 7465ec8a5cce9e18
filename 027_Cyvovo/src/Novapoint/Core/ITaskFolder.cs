namespace Cyvovo.Novapoint.Core
{
    using System;
    using Cyvovo.Beldalio.Core;
    using System.Collections.Generic;

    /// <summary>
    /// A task type that holds other task types: a task folder or a composite task definition.
    /// </summary>
    public interface ITaskFolder : ITaskType
    {
        /// <summary>Gets the task types directly below this folder.</summary>
        IEnumerable<ITaskType> SubTaskTypes { get; }

        /// <summary>Gets the task types deleted from below this folder.</summary>
        IEnumerable<ITaskType> DeletedTaskTypes { get; }

        /// <summary>Gets the number of task types directly below this folder.</summary>
        int SubTaskTypeCount { get; }

        /// <summary>Gets whether the folder or one of its ancestors is restricted.</summary>
        bool IsRestricted { get; }

        /// <summary>Raised when a task type is added below this folder.</summary>
        event EventHandler<QuadriTaskTypeEventArgs> SubTaskTypeAdded;

        /// <summary>Raised when a task type is removed from below this folder.</summary>
        event EventHandler<QuadriTaskTypeEventArgs> SubTaskTypeRemoved;

        /// <summary>Tells whether a child with a tag is allowed a permission.</summary>
        bool IsChildAllowTo(string tag, ChildPermission childPermission);

        /// <summary>Tells whether a task type can be moved into this folder.</summary>
        bool CanMoveInto(ITaskType taskTypeToBeMoved);

        /// <summary>Moves a task type into this folder.</summary>
        bool MoveInto(ITaskType taskTypeToBeMoved);

        /// <summary>Tells whether the clipboard holds task types to paste here.</summary>
        bool CanPasteFromClipboard();

        /// <summary>Pastes the task types on the clipboard into this folder.</summary>
        void PasteFromClipboard();

        /// <summary>Pastes task types given as xml into this folder.</summary>
        void PasteFromString(string xml, bool keepName);

        /// <summary>Creates a task folder below this folder.</summary>
        ITaskFolder CreateTaskFolder(string name);

        /// <summary>Creates a task definition below this folder.</summary>
        QuadriTaskDefinition CreateTaskDefinition(TaskTypeDefinition taskTypeDefinition, string name);

        /// <summary>Creates a composite task definition below this folder.</summary>
        QuadriCompositeTaskDefinition CreateCompositeTaskDefinition(TaskTypeDefinition taskTypeDefinition, string name);

        /// <summary>Gets the task type with an id below this folder, or null.</summary>
        ITaskType GetSubTaskType(int taskTypeID);

        /// <summary>Finds the task type with a name directly below this folder, or null.</summary>
        ITaskType FindSubTaskType(string name);

        /// <summary>Finds the task folder with a name directly below this folder, or null.</summary>
        ITaskFolder FindSubTaskFolder(string name);

        /// <summary>Finds the task folder with a name directly below this folder, restricted ones only if asked.</summary>
        ITaskFolder FindSubTaskFolder(string name, bool includeRestricted);

        /// <summary>Tells whether a task type with a name is directly below this folder.</summary>
        bool ContainsSubTaskType(string name);

        /// <summary>Tells whether a task type is below this folder, directly or (if asked) further down.</summary>
        bool Contains(ITaskType taskType, bool recursive);

        /// <summary>Counts the task definitions below this folder.</summary>
        int CountDefinitions();

        /// <summary>Calls an action for each task type directly below this folder.</summary>
        void ForEachSubTaskType(Action<ITaskType> action);

        /// <summary>Calls an action for each folder below this folder.</summary>
        void ForEachSubFolder(Action<ITaskFolder> action);

        /// <summary>Calls an action for each folder below this folder, deleted ones too if asked.</summary>
        void ForEachSubFolder(Action<ITaskFolder> action, bool traverseDeletedFolders);

        /// <summary>Calls an action for each folder below this folder that is not restricted.</summary>
        void ForEachNonRestrictedSubFolder(Action<ITaskFolder> action);

        /// <summary>Calls an action for each task definition below this folder.</summary>
        void ForEachTaskDefinition(Action<QuadriTaskDefinition> action);

        /// <summary>Copies the task types of another folder into this one, as the copy arguments say.</summary>
        void CopyUsingSelectedMethod(ITaskFolder source, QuadriFeatureIdList quadriFeatureIdList, QuadriModelCopyArgs copyArgs);

        /// <summary>Copies one task type of another folder into this one.</summary>
        void CopySelectedTask(ITaskFolder source, QuadriTaskType selectedTaskType, QuadriFeatureIdList quadriFeatureIdList, QuadriModelCopyArgs copyArgs);

        /// <summary>Creates the successors of the copied tasks.</summary>
        void CreateSuccessors(ITaskFolder source, ITaskFolder destination, QuadriModelCopyArgs copyArgs);

        /// <summary>Points the queries of the tasks below this folder at other ids.</summary>
        void UpdateQueries(QuadriNetElementIdList netElementIdList, QuadriFeatureIdList featureIdList);
    }
}
