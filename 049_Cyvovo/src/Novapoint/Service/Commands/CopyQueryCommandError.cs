namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The codes a CopyQueryCommand answers with besides 0.
    /// </summary>
    public enum CopyQueryCommandError
    {
        ErrorCopyingQuery = -1,
        SourceQueryNotFound = -2,
        TargetQueryNotFound = -3
    }
}
