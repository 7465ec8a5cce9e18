namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// When the model makes a snapshot of a task and when it lets the snapshot go; given by name
    /// on the command line (-taskloadingmethod).
    /// </summary>
    public enum QuadriTaskLoadingMethod
    {
        /// <summary>A snapshot is made when the task is created and dropped when a reference to it changes.</summary>
        SnapshotOnCreateDisposeOnReferenceChange
    }
}
