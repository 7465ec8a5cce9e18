namespace Cyvovo.Novapoint.Core
{
    using System;

    /// <summary>
    /// What a task folder allows the task types below it (see <see cref="ChildPermissionRule"/>); the permissions of
    /// a rule are combined as flags and written by name in the task tree.
    /// </summary>
    [Flags]
    public enum ChildPermission
    {
        /// <summary>Nothing is allowed.</summary>
        None = 0,
        Create = 1 << 0,
        Read = 1 << 1,
        Update = 1 << 2,
        Delete = 1 << 3,
        Insert = 1 << 4,
        Select = 1 << 5,
        Clone = 1 << 6,
        Copy = 1 << 7,
        Move = 1 << 8,
        Remove = 1 << 9,
        Rename = 1 << 10,
        Write = 1 << 11,
        Properties = 1 << 12,
        TaskExecution = 1 << 13,
        Tree = 1 << 14,
        Mandatory = 1 << 15,
        Optional = 1 << 16,
        Singular = 1 << 17,
        Deletable = 1 << 18,
        AdoptNew = 1 << 19,
        Reserve = 1 << 20,
        /// <summary>Everything is allowed.</summary>
        All = ~None,
    }
}
