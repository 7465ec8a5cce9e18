namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The codes every command may answer with.
    /// </summary>
    public enum ErrorCodes
    {
        CommandOk = 0,
        CommandNotImplemented = -1
    }
}
