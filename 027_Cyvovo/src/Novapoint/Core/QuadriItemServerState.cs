/*
 * Lists an item's state against the model server as sixteen distinct values, 0 to 15, followed by
 * aliases.
 */
namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The state of a model item against the model server.
    /// </summary>
    public enum QuadriItemServerState
    {
        Normal = 0,
        New,
        Modified,
        Deleted,
        ReadOnly,
        BranchReadOnly,
        Conflicted,
        Released,
        ReservedByCurrentSession,
        SkybarRefOnly,
        TempInserted,
        UpdatedFromServer,
        Upgrade,
        Novaedit,
        SERVER_GENERATED,
        SERVER_DELETED,
        /// <summary>
        /// Aliases take no new number, so ToString may give any name of a value: Added, Created and
        /// Inserted all equal New, 1, and DefaultServer equals SkybarRefOnly, 9.
        /// </summary>
        None = Normal,
        Default = Normal,
        DefaultServer = SkybarRefOnly,
        Empty = Normal,
        NonChanged = Normal,
        Unchanged = Normal,
        Added = New,
        Created = New,
        Inserted = New,
        FEATURE_NEW = New,
        Altered = Modified,
        Updated = Modified,
        FEATURE_UPDATED = Modified,
        FEATURE_DELETED = Deleted
    }
}
