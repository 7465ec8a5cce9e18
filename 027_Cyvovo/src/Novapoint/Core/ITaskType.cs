namespace Cyvovo.Novapoint.Core
{
    using System;

    /// <summary>
    /// A node of a model's task tree: a task folder or a task definition.
    /// </summary>
    public interface ITaskType
    {
        /// <summary>Gets the id of the task type in the model.</summary>
        int TaskTypeID { get; }

        /// <summary>Gets the globally unique id of the task type.</summary>
        Guid GUID { get; }

        /// <summary>Gets or sets the name of the task type.</summary>
        string Name { get; set; }

        /// <summary>Gets or sets the description of the task type.</summary>
        string Description { get; set; }

        /// <summary>Gets the path of the task type in the tree, its folders' names and its own.</summary>
        string Path { get; }

        /// <summary>Gets the folder the task type is in; null for the root folder.</summary>
        ITaskFolder ParentFolder { get; }

        /// <summary>Gets the model the task type belongs to.</summary>
        QuadriModel Model { get; }

        /// <summary>Gets the index of the task tree the task type belongs to.</summary>
        ITaskIndex TaskIndex { get; }

        /// <summary>Gets whether the task type may not be changed.</summary>
        bool ReadOnly { get; }

        /// <summary>Gets whether the task type or a task type below it may not be changed.</summary>
        bool IsBranchReadOnly { get; }

        /// <summary>Gets the name of the user that has locked the task type, or an empty string.</summary>
        string LockedByUser { get; set; }

        /// <summary>Gets whether the task type was created since the model was saved.</summary>
        bool IsNew { get; }

        /// <summary>Gets whether the task type was changed since the model was saved.</summary>
        bool IsUpdated { get; }

        /// <summary>Tells whether the task type can be deleted.</summary>
        bool CanBeDeleted();

        /// <summary>Tells whether the task type can be moved to another folder.</summary>
        bool CanBeMoved();

        /// <summary>Deletes the task type.</summary>
        void Delete();

        /// <summary>Reads the task type again from the model.</summary>
        void Refresh();
    }
}
